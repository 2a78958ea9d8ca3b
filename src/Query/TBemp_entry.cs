/*
 * Suggests user numbers and names whose emp_no, emp_name or pydm starts with the typed text,
 * passing the rows and one header label to mGoogle.GetGoogleList.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBemp_entry
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "a.emp_no like '" + ht["TBemp_entry"].ToString().Trim().Replace("'", "''") + "%'or a.emp_name like '" + ht["TBemp_entry"].ToString().Trim().Replace("'", "''") + "%'or b.pydm like'" + ht["TBemp_entry"].ToString().Trim().Replace("'", "''") + "%'";
            // The inner join keeps only users whose emp_no has a matching A0190 record in a01.
            string table = "userinfo a inner join ldmis2000.dbo.a01 b on a.emp_no = b.A0190";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("personnel", table).GetDataSet("distinct a.emp_no,a.emp_name", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "会议记录员" });
        }
    }
}
