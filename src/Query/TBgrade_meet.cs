/*
 * Ignores the passed table and returns mGoogle.GetGoogleStatic's list for the name "grade", with
 * one header label.
 */
namespace Meeting.Query
{
    using Sysmis.Data;
    using Sysmis.Special.Query;
    using System;
    using System.Collections;

    public class TBgrade_meet
    {
        public string GetDataInfo(Hashtable ht)
        {
            string cn = "grade";
            return mGoogle.GetGoogleStatic(cn, new String[] { "会议等级" });
        }
    }
}
