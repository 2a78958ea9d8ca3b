/*
 * Finds users by the prefix of their number, name or pydm. It returns number, name, department
 * number and department name through mGoogle.GetGoogleList with four header labels.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBemp_no_log
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "emp_no like '" + ht["TBemp_no_log"].ToString().Trim().Replace("'", "''") + "%'or a.emp_name like '" + ht["TBemp_no_log"].ToString().Trim().Replace("'", "''") + "%'or c.pydm like'" + ht["TBemp_no_log"].ToString().Trim().Replace("'", "''") + "%'";
            // Both inner joins must match, so a user without a dept_cost department or an a01
            // record is left out.
            string table = "userinfo a inner join hj.dbo.dept_cost b on a.dept_no=b.dept_no inner join ldmis2000.dbo.a01 c on a.emp_no = c.A0190";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("personnel", table).GetDataSet("distinct a.emp_no,a.emp_name,a.dept_no,b.ke_name", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "员工编号", "员工姓名", "部门编号", "部门名称" });
        }
    }
}
