/*
 * Suggests meets whose meet_id starts with the typed text and has no row in meeting yet, returning
 * id and name through mGoogle.GetGoogleList.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBmeet_idm
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "(meet_id like '" + ht["TBmeet_idm"].ToString().Trim().Replace("'", "''") + "%'and meet_id not in(select meet_id from dbo.meeting))";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", "meets").GetDataSet("meet_id,meet_name", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "会议ID", "会议名称" });
        }
    }
}
