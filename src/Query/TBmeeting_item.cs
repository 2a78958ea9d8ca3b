/*
 * Lists meetinglog entries that match both a meeting-id prefix and an item-number prefix, read
 * from the TBmeeting_id and TBitem_no keys. Both keys must be present, or ToString throws.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBmeeting_item
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "meeting_id like '" + ht["TBmeeting_id"].ToString().Trim().Replace("'", "''") + "%' and item_no like '" + ht["TBitem_no"].ToString().Trim().Replace("'", "''") + "%'";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", "meetinglog").GetDataSet("meeting_id,item_no", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "会议ID", "项次" });
        }
    }
}
