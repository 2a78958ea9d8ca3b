/*
 * Looks up department names in meetemp that start with the typed text. When none match, it falls
 * back to DEPT_COST rows whose dept_no or ke_name starts with it, and returns the string
 * mGoogle.GetGoogleList builds from the rows and one header label.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBdept_name
    {
        public string GetDataInfo(Hashtable ht)
        {
            // Single quotes are doubled so the text stays inside the literal: o'k becomes 'o''k%'.
            string filter = "dept_name like '" + ht["TBdept_name"].ToString().Trim().Replace("'", "''") + "%'";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", "meetemp").GetDataSet("distinct dept_name", filter);
            if (dt.Rows.Count == 0)
            {
                filter = "dept_no like '" + ht["TBdept_name"].ToString().Trim().Replace("'", "''") + "%' or ke_name like '" + ht["TBdept_name"].ToString().Trim().Replace("'", "''") + "%'";
                dt = new Sysmis.Data.eTable("hj", "DEPT_COST").GetDataSet("distinct ke_name", filter);
            }
            return mGoogle.GetGoogleList(dt, new String[] { "部门" });
        }
    }
}
