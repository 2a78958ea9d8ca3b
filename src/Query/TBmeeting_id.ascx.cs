/*
 * Returns the meeting ids from the meeting table that start with the typed text, formatted by
 * mGoogle.GetGoogleList under one title.
 */
using System;
using System.Data;
using System.Collections;
using Sysmis.Data;
using Sysmis.Factory.BLL;

namespace Meeting.Query
{
    public class TBmeeting_id
    {
        public string GetDataInfo(Hashtable ht)
        {
            // The subquery drops every id that already appears in meetinglog, so only meetings
            // with no log entry are offered.
            string strRstItems = "meeting_id like '" + ht["TBmeeting_id"].ToString().Trim().Replace("'", "''") + "%' and meeting_id not in(select meeting_id from dbo.meetinglog)";
            
            DataTable dt = new DataTable();
            dt=((DBTable)new eTable("hs", "meeting")).GetDataSet("meeting_id",strRstItems);
            string[] strTableTitles = { "会议编号"};
            string GoogleList = Sysmis.Special.Query.mGoogle.GetGoogleList(dt, strTableTitles);
            return GoogleList;
        }
    }
   
}
