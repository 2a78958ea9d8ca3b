/*
 * Shows one meeting's details and attendee list, keyed by the request value "a". On the first,
 * non-postback request InitData calls Getqmeeting, which runs two distinct queries over meeting
 * joined to meetemp with the same filter and writes HTML table rows into divtext and div1.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;
using Sysmis.Factory.BLL;
using Sysmis.Data;

namespace Meeting.ZX
{
    public partial class Eqmeeting : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
           
            if (!this.IsPostBack)
                this.InitData();
            
        }
        private void InitData()
        {
                Getqmeeting();
            }
        /// <summary>
        /// 获取发话会议纪要内容
        /// </summary>
        private void Getqmeeting()
        {
            // Request["a"] searches query string, form, cookies and server variables; if no value
            // exists ToString throws. Quotes are doubled so the id fits the single-quoted literal.
            string primaryKey = Request["a"].ToString();
            string wherestr = "a.meeting_id ='" + primaryKey.Replace("'", "''") + "'";

            string tablestr = " meeting a inner join dbo.meetemp b on a.meet_id=b.meet_id";
            DataTable dt = new DataTable();
            // Distinct over meeting columns only collapses the duplicate rows the join yields, one
            // per attendee.
            dt =new eTable("hs", tablestr).GetDataSet("distinct a.meet_name,a.meet_py,a.presider,a.periods,a.grade,a.hold,a.place,a.remark,a.date_meeting,a.date_end,a.emp_entry" , wherestr);


            StringBuilder sb= new StringBuilder();

            
            // Each meeting row adds four table rows of label and value cells; the meeting time
            // cell joins date_meeting and date_end with a dash.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sb.Append("<tr>" + "<td class='STYLE14'>会议名称</td>" + "<td colspan='3'>" +HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) +
                          "</td>" +
                          "<td class='STYLE14'>会议周期</td>"+"<td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["periods"].ToString()) + "</td>" + "</tr>");
                sb.Append("<tr>" + "<td class='STYLE14'>会议主席</td>" + "<td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["presider"].ToString()) +
                          "</td>" +
                          "<td class='STYLE14'>会议等级</td>" + "<td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["grade"].ToString()) + "</td>" +
                          "<td class='STYLE14'>会议地点</td>" + "<td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["place"].ToString()) + "</td>" +
                          "</tr>");
                sb.Append("<tr>" + "<td class='STYLE14'>主办部门</td>" + "<td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["hold"].ToString()) +
                    "</td>" +
                    "<td  class='STYLE14'>会议时间</td>" + "<td colspan='3''>" + dt.Rows[i]["date_meeting"] +
                    "——" + dt.Rows[i]["date_end"].ToString() +"</td>"+
                    "</tr>");
                sb.Append("<tr>" + "<td  class='STYLE14'>会议记录员</td>"+"<td width ='90px'>"+HttpUtility.HtmlEncode(dt.Rows[i]["emp_entry"].ToString())+"</td>"+
                    "<td  class='STYLE14'>备注</td>" + "<td colspan='3'>" + HttpUtility.HtmlEncode(dt.Rows[i]["remark"].ToString()) + "</td>" + "</tr>");
            }
            divtext.InnerHtml = sb.ToString();
            DataTable dtjk = new DataTable();
            // Same join and filter, now listing attendees; distinct on type, number, name and
            // department removes repeats, but only name and department are shown.
            dtjk = new eTable("hs", tablestr).GetDataSet("distinct b.emp_type,b.emp_no,b.emp_name,b.dept_name", wherestr);


            StringBuilder sbjk = new StringBuilder();
            // The header row is always written, so a meeting with no attendees still shows the
            // column titles.
            sbjk.Append("<tr><td class='STYLE15'>参会人员</td><td  class='STYLE15'>部门</td></tr>");

            for (int i = 0; i < dtjk.Rows.Count; i++)
            {
                sbjk.Append("<tr>" + "<td>" + HttpUtility.HtmlEncode(dtjk.Rows[i]["emp_name"].ToString()) + "</td>"+
                            "<td >" +HttpUtility.HtmlEncode(dtjk.Rows[i]["dept_name"].ToString())+"</td>"+
                              "</tr>");
            }
            div1.InnerHtml = sbjk.ToString();
        }
     }
}
