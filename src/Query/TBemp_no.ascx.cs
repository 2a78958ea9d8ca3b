/*
 * Looks up employees whose number, name or pydm value starts with the typed text, joining userinfo
 * to department and a01 records. It returns the distinct number, name and department-name rows,
 * formatted by mGoogle.GetGoogleList under three column titles.
 */
using System;
using System.Data;
using System.Collections;
using Sysmis.Data;
using Sysmis.Factory.BLL;

namespace Meeting.Query
{
    public class TBemp_no
    {
        public string GetDataInfo(Hashtable ht)
        {
            // Single quotes are doubled so the text stays inside the SQL literal; for example "
            // O'N " is trimmed and becomes the prefix O''N% in all three tests.
            string strRstItems = "emp_no like '" + ht["TBemp_no"].ToString().Trim().Replace("'", "''") + "%' or emp_name like '" + ht["TBemp_no"].ToString().Trim().Replace("'", "''") + "%'or c.pydm like'" + ht["TBemp_no"].ToString().Trim().Replace("'", "''") + "%'";
            string strTablesView = "userinfo a inner join hj.dbo.dept_cost b on a.dept_no=b.dept_no inner join ldmis2000.dbo.a01 c on a.emp_no = c.A0190";

            DataTable dt = new DataTable();
            dt = ((DBTable)new eTable("james", strTablesView)).GetDataSet("distinct a.emp_no,a.emp_name,b.ke_name", strRstItems);
            string[] strTableTitles = { "员工编号", "员工姓名","部门名称"};
            string GoogleList = Sysmis.Special.Query.mGoogle.GetGoogleList(dt, strTableTitles);
            return GoogleList;
        }
    }
}
