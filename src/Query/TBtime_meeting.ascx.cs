/*
 * Ignores the passed hashtable and returns the mGoogle.GetGoogleStatic output for the date_meeting
 * field, with one column title.
 */
using System.Collections;
using Sysmis.Factory.BLL;

namespace Meeting.Query
{
    public class TBtime_meeting
    {
        public string GetDataInfo(Hashtable ht)
        {
            string strGoogleItems = "date_meeting";
            string[] strGoogleTitles = 
            {"会议时间"};
            string googleStatic = Sysmis.Special.Query.mGoogle.GetGoogleStatic(strGoogleItems, strGoogleTitles);
            return googleStatic;
        }
    }
}
