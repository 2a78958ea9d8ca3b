/*
 * Looks up employees whose number, name or c.pydm starts with the typed text, and returns the
 * distinct pairs of name and department name, formatted as a suggestion list by
 * mGoogle.GetGoogleList.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Sysmis.Data;
using Meeting.pubs;
using Sysmis.Special.Query;

namespace Meeting.Query
{
    public class TBemp_name
    {
        public string GetDataInfo(Hashtable ht)
        {
            // The text under the key TBemp_name is trimmed and its quotes are doubled, then used
            // as a prefix pattern for all three OR-ed columns. A missing key gives null, and
            // ToString then throws.
            string whereStr = "emp_no like '" + ht["TBemp_name"].ToString().Trim().Replace("'", "''")
                              + "%' or emp_name like '" + ht["TBemp_name"].ToString().Trim().Replace("'", "''")
                              + "%'or c.pydm like'" + ht["TBemp_name"].ToString().Trim().Replace("'", "''") + "%'";

            string Table = "userinfo a inner join hj.dbo.dept_cost b on a.dept_no=b.dept_no inner join ldmis2000.dbo.a01 c on a.emp_no = c.A0190";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("empdb", Table).GetDataSet("distinct a.emp_name,b.ke_name", whereStr);
            DataTable dt1 = dt;
            // These captions follow the two selected columns in order: emp_name, then ke_name.
            string[] strName = { "员工姓名", "部门名称"};
            return mGoogle.GetGoogleList(dt1, strName);
        }
    }
}
