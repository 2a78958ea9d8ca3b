/*
 * Searches users whose text1 to text14 columns start with the typed text. It returns number, name,
 * dept_name and mng_rank through mGoogle.GetGoogleList with four header labels.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBitemholder
    {
        public string GetDataInfo(Hashtable ht)
        {
            // The same escaped prefix is tested against all fourteen columns, and a match in any
            // single column qualifies the row.
            string filter = "a.text1 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text2 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text3 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text4 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text5 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text6 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text7 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text8 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text9 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text10 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text11 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%' or a.text12 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or  a.text13 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'or a.text14 like '" + ht["TBitemholder"].ToString().Trim().Replace("'", "''") + "%'";
            // Full outer joins keep users with no matching form1 or fwmanager row and leave those
            // columns null. The join conditions limit form1 rows to text7 '17', oc_state '4' or
            // '5' and a null del_date, and limit fwmanager rows to mng_rank '15'.
            string table = "  userinfo as a full outer join ldmis2000.dbo.form1 as b on (a.emp_no=b.text32 and a.emp_name=b.text30 and  b.text7='17' and (b.oc_state='4' or b.oc_state='5') and b.del_date is  null) full outer join hj.dbo.fwmanager as c on (a.emp_no=c.emp_no and  c.mng_rank='15' )";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", table).GetDataSet("distinct a.emp_no,a.emp_name,c.dept_name,b.mng_rank", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "员工编号", "员工姓名", "部门中文名称", "主管等级" });
        }
    }
}
