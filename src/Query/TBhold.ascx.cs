/*
 * Returns the distinct host department names from DEPT_COST that match the typed text, formatted
 * by mGoogle.GetGoogleList under one title.
 */
using System;
using System.Data;
using System.Collections;
using Sysmis.Data;
using Sysmis.Factory.BLL;

namespace Meeting.Query
{
    public class TBhold
    {
        public string GetDataInfo(Hashtable ht)
        {
            // In SQL, AND binds tighter than OR, so the non-empty ke_name test limits only the
            // dept_no prefix branch. A ke_name prefix match stands on its own.
            string strRstItems ="ke_name<>'' and dept_no like '" + ht["TBhold"].ToString().Trim().Replace("'", "''") + "%' or ke_name like '" + ht["TBhold"].ToString().Trim().Replace("'", "''") + "%'";

            DataTable dt = new DataTable();
            dt = ((DBTable)new eTable("hj","DEPT_COST")).GetDataSet("distinct ke_name", strRstItems);
            string[] strTableTitles = { "主办部门"};
            string GoogleList = Sysmis.Special.Query.mGoogle.GetGoogleList(dt, strTableTitles);
            return GoogleList;
        }
    }
}
