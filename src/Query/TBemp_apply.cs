/*
 * Returns the distinct employee names whose number, name or pydm code starts with the text stored
 * under the TBemp_apply key, formatted as a one-column list string with a single caption.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

namespace Meeting.Query
{
    public class TBemp_apply
    {
        /// <summary>
        /// 查员工
        /// </summary>
        public string GetDataInfo(Hashtable ht)
        {
            // The same trimmed text, with single quotes doubled, feeds all three prefix tests
            // joined by or; an empty entry turns each test into like '%' and matches every joined
            // row.
            string strSql = "emp_no like '" + ht["TBemp_apply"].ToString().Trim().Replace("'", "''")
                + "%' or emp_name like '" + ht["TBemp_apply"].ToString().Trim().Replace("'", "''") +
                "%'or b.pydm like'" + ht["TBemp_apply"].ToString().Trim().Replace("'", "''") + "%'";
            



            string tableName = "userinfo a inner join ldmis2000.dbo.a01 b on a.emp_no = b.A0190";

            DataTable dtList = new DataTable();

            dtList = new Sysmis.Data.eTable("hrdb", tableName).GetDataSet("distinct a.emp_name",strSql);
            return Sysmis.Special.Query.mGoogle.GetGoogleList(dtList, new string[] { "申请人" });


        }
    }
}
