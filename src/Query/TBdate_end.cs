/*
 * Builds the lookup content for the meeting-time field by passing the column name "date_end" and
 * one header to mGoogle.GetGoogleStatic; ht is not read.
 */
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Meeting.Query
{
    public class TBdate_end
    {
        public string GetDataInfo(Hashtable ht)
        {
            string tname = "date_end";
            string[] theader = new string[] { "会议时间" };
            string tRet = Sysmis.Special.Query.mGoogle.GetGoogleStatic(tname, theader);
            return tRet;
        }
    }
}
