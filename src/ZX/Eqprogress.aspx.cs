/*
 * Renders a read-only progress report for one meeting, whose id comes from the query value a. On
 * the first request Page_Load runs InitData, which calls Getqprogress. Getqprogress writes the
 * meeting's name, dates and remark into div1, then writes one row per meetinglog item into
 * divtext. Each item's progress text comes from aa, which runs a separate query for every item.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

namespace Meeting.ZX
{
    public partial class Eqprogress : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack) //不是回发就进入
                InitData();
        }

        private void InitData()
        {
            Getqprogress();
        }

        /// <summary>
        /// Returns the progress text recorded for one item of one meeting, with quotes in both ids
        /// doubled before they go into the filter. When several meetingprogress rows match, the
        /// loop overwrites a on each pass, so the last row returned wins: rows holding 50% then 80%
        /// give 80%. When no row matches, it returns 无.
        /// </summary>
        public static string aa(string meeting_id, string item_no)
        {
            string[] where = { "meeting_id='", meeting_id.Replace("'", "''"), "'and item_no='", item_no.Replace("'", "''"), "'" };
            string whereStr = String.Concat(where);
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", "meetingprogress").GetDataSet(whereStr);
            string a = "";
            if (dt.Rows.Count > 0 && dt != null)
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    a = dt.Rows[i]["progress"].ToString();
                }
            }
            else
            {
                a = "无";
            }
            return a;
        }
        private void Getqprogress()
        {
            // Request["a"] must be present, because a missing value makes ToString throw. The id,
            // with its quotes doubled, is reused in each filter below.
            string mid = Request["a"].ToString().Replace("'", "''");
            string SQL = "meeting_id ='" + mid + "'";
            DataTable dt1 = new DataTable();
            // Rows[0] is read below without a check, so the id must match at least one meeting
            // row.
            dt1 = new Sysmis.Data.eTable("hs", "meeting").GetDataSet("distinct meet_name,date_meeting,date_end,remark", SQL);

            StringBuilder htmlStr = new StringBuilder();

            // Text fields are HTML-encoded before insertion. The two dates go through
            // DateTime.ToString, so their format follows the server's current culture.
            htmlStr.Append("<tr><td>会议名称</td><td>"
                           + HttpUtility.HtmlEncode(Convert.ToString(dt1.Rows[0]["meet_name"]))
                           + "</td><td >会议时间</td><td>"
                           + Convert.ToDateTime(dt1.Rows[0]["date_meeting"]).ToString()
                           + "-"

                           + Convert.ToDateTime(dt1.Rows[0]["date_end"]).ToString()
                           + "</td></tr>");
            htmlStr.Append("<tr><td>备注</td><td colspan='3'>"
                           + HttpUtility.HtmlEncode(Convert.ToString(dt1.Rows[0]["remark"]))
                           + "</td></tr>"
                           );
            div1.InnerHtml = htmlStr.ToString();

            string SQL1 = "a.meeting_id ='" + mid + "'";
            string Table = "meetinglog a inner join dbo.meetingprogress b on a.meeting_id=b.meeting_id and a.item_no=b.item_no";
            DataTable dt2 = new DataTable();
            dt2 = new Sysmis.Data.eTable("hs", Table).GetDataSet(SQL1);

            string SQL2 = "meeting_id ='" + mid + "'";
            DataTable dt3 = new DataTable();
            dt3 = new Sysmis.Data.eTable("hs", "meetinglog").GetDataSet(SQL2);


            StringBuilder htmlStr1 = new StringBuilder();
            htmlStr1.Append("<tr><td>项次</td><td>交办事项</td><td>责任部门</td><td colspan='2'>完成进度</td></tr>"
                            );
            // Writes one table row per meetinglog entry. The progress column comes from aa for the
            // same meeting and item, and shows 无 when nothing is recorded.
            for (int j = 0; j < dt3.Rows.Count; j++)
            {
                htmlStr1.Append("<tr><td >"
                                + HttpUtility.HtmlEncode(Convert.ToString(dt3.Rows[j]["item_no"]))
                                + "</td><td>"
                                + HttpUtility.HtmlEncode(Convert.ToString(dt3.Rows[j]["content"]))
                                + "</td><td>"
                                + HttpUtility.HtmlEncode(Convert.ToString(dt3.Rows[j]["dept_name"]))
                                + "</td><td colspan='2'>"
                                + HttpUtility.HtmlEncode(aa(dt3.Rows[j]["meeting_id"].ToString(), dt3.Rows[j]["item_no"].ToString()))
                                + "</td></tr>");
            }
            divtext.InnerHtml = htmlStr1.ToString();
        }
    }
}
