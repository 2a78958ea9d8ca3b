/*
 * Suggests meeting numbers and names from meeting whose id starts with the typed text, returned
 * through mGoogle.GetGoogleList with two header labels.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBmeeting_idm
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "(meeting_id like '" + ht["TBmeeting_idm"].ToString().Trim().Replace("'", "''") + "%')";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", "meeting").GetDataSet("meeting_id,meet_name", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "会议编号", "会议名称" });
        }
    }
}
