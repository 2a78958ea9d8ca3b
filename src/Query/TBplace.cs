/*
 * Returns a suggestion list of the distinct meeting places in the meets table that start with the
 * text stored under the key "TBplace". The list is formatted by mGoogle.GetGoogleList with one
 * header.
 */
using System;
using System.Data;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web;
using System.Web.Security;
using System.Web.SessionState;
namespace Meeting.Query
{
    public class TBplace
    {
        public string GetDataInfo(Hashtable ht)
        {
            // The key must be present, since calling ToString on a missing Hashtable entry throws.
            // Input Room 1 gives (place like 'Room 1%'), a prefix match with quotes doubled.
            string tfilt = "(place like '" + ht["TBplace"].ToString().Trim().Replace("'", "''") + "%')";
            DataTable tdata = new DataTable();
            tdata = new Sysmis.Data.eTable("hs", "meets").GetDataSet("distinct place", tfilt);
            string[] theader = new string[] { "会议地点" };
            DataTable tshow = tdata;
            string tRet = Sysmis.Special.Query.mGoogle.GetGoogleList(tshow, theader);
            return tRet;
        }
    }
}
