/*
 * Lists the logged items of meetings whose id starts with the typed text, one row per meetinglog
 * entry, with meeting number, item number, name, department and content passed to
 * mGoogle.GetGoogleList.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBmeeting_id_progress
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "a.meeting_id like'" + ht["TBmeeting_id_progress"].ToString().Trim().Replace("'", "''") + "%'";

            string table = "meeting a inner join dbo.meetinglog b on a.meeting_id=b.meeting_id";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", table).GetDataSet("a.meeting_id,b.item_no,a.meet_name,b.dept_name,b.content", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "会议编号", "项次", "会议名称", "责任部门", "交办事项" });
        }
    }
}
