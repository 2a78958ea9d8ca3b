/*
 * Suggests distinct fwmanager employee numbers and names whose emp_no starts with the typed text,
 * returned through mGoogle.GetGoogleList with a single header label.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;
    using System.Data;

    public class TBpresider
    {
        public string GetDataInfo(Hashtable ht)
        {
            string filter = "emp_no like '" + ht["TBpresider"].ToString().Trim().Replace("'", "''") + "%'";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hj", "fwmanager").GetDataSet("distinct emp_no,emp_name", filter);
            return mGoogle.GetGoogleList(dt, new String[] { "员工姓名" });
        }
    }
}
