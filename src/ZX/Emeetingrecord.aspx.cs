/*
 * Lists meetings dated from two weeks before today to two days ahead, with links to write, view
 * and edit each meeting's record. It also emails the record of a chosen meeting to its attendees.
 * On the first request Page_Load runs InitData, which calls Getmeetingrecord to query the meetings
 * and write table rows into divtext. Each row's send link posts back with IBmail as target and the
 * meeting id as argument. IBmail_Click checks that the meeting has a meetinglog entry, gathers
 * recipient addresses and sends a body built by CRmailcontent.
 */
using System;
using System.Data;
using Sysmis.Data;
using System.Text;
using System.IO;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using Sysmis.Factory.BLL;

using Sysmis.Common;
using Sysmis.Common.Mails;
using Sysmis.Common.Utility;

namespace Meeting.ZX
{
    public class Emeetingrecord : Page
    {
        public string param1;
        /// <summary>
        /// Receives the table row elements built by Getmeetingrecord; each run replaces its whole
        /// content.
        /// </summary>
        protected HtmlGenericControl divtext;
        protected LinkButton IBmail;
        #region --- 定义 ---

        #region --- Properties ---

        /// <summary>
        /// Each property is kept in the page's view state, so a value survives postbacks of this
        /// page and reads as null until it is first set.
        /// </summary>
        public DataTable dtMeeting
        {
            get { return (DataTable)ViewState["dtMeeting"]; }
            set { ViewState["dtMeeting"] = value; }
        }

        public string Subject
        {
            get { return (string)ViewState["subject"]; }
            set { ViewState["subject"] = value; }
        }

        public string Meet_name
        {
            get { return (string)ViewState["meet_name"]; }
            set { ViewState["meet_name"] = value; }
        }

        public string Date_meeting
        {
            get { return (string)ViewState["date_meeting"]; }
            set { ViewState["date_meeting"] = value; }
        }

        public string Paths
        {
            get { return (string)ViewState["paths"]; }
            set { ViewState["paths"] = value; }
        }

        #endregion

        #endregion

        #region --- 事件 ---

        protected void Page_Load(object sender, EventArgs e)
        {
            // The list is built only on the first request; a postback from a send link does not
            // rebuild it.
            if (!IsPostBack)
            {
                InitData();
            }
        }
        #endregion


        #region --- 方法 ---

        /// <summary>
        /// 初始化user数据
        /// </summary>
        private void InitData()
        {
            Getmeetingrecord();
        }

        private void GetDbData()
        {

        }



        /// <summary>
        /// Queries meeting alone, with no join, so each meeting row gives one table row.
        /// </summary>
        private void Getmeetingrecord()
        {
            string sqlCondition;
            DataTable dt;
            // The upper bound is inclusive and the lower exclusive. Run on day D it covers
            // meetings after midnight of D-14 up to midnight of D+2, with dates formatted by the
            // current culture's default DateTime.ToString.
            sqlCondition = "date_meeting<='" + DateTime.Today.AddDays(2) + "'and date_meeting>'" + DateTime.Today.AddDays(-14) + "'";
            dt = new DataTable();
            dt = new eTable("hs", "meeting").GetDataSet("meeting_id,meet_name,date_meeting", sqlCondition);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                #region --D3的连接--
                // ip, p and j are fixed and x wraps the meeting id, so id 105 gives
                // x=LOG105MEETING. t is DateTime.Now.Ticks, so the link differs on every render.
                String ip = "000011", p = "Meeting", j = "LOG", x, t;
                x = "LOG" + dt.Rows[i]["meeting_id"] + "MEETING";
                t = DateTime.Now.Ticks.ToString();
                string getted = "ip=" + ip + "&p=" + p + "&j=" + j + "&x=" + x + "&t=" + t;

                #endregion
                // Columns are id (also the cell's id attribute), name, short date, two 撰写 links
                // opening Emeetingkey and Emeetinglog, a view link plus a 修改 link opening
                // Emeetingdel, and a send link posting the id to IBmail. All popups share the
                // window name myWindow, so a later link loads into an open window of that name.
                sb.Append(@" <tr><td class='STYLE11' width='74' id='" + HttpUtility.HtmlEncode(dt.Rows[i]["meeting_id"].ToString()) + "'>" + HttpUtility.HtmlEncode(dt.Rows[i]["meeting_id"].ToString()) + "</td>" +
                        "<td class='STYLE11' align='left'>" + HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) + "</td>" +
                        "<td class='STYLE11' width='85' align='center'>" + Convert.ToDateTime(dt.Rows[i]["date_meeting"].ToString()).ToShortDateString() + "</td>" +
                       "<td class='STYLE11'> <a href='' onclick=\"window.open('Emeetingkey.aspx?a=" + dt.Rows[i]["meeting_id"] + "', 'myWindow', 'height=70,width=800,left='+(screen.availWidth-800)/2+',top='+(screen.availHeight-150)+',toolbar=no,menubar=no,resizable=no,location=no,status=no,scrollbars=no');return false; \" ><span style='color: rgb(255, 0, 0);'>撰写</span></a></td>" +
                       "<td class='STYLE11'> <a href='' onclick=\"window.open('Emeetinglog.aspx?a=" + dt.Rows[i]["meeting_id"] + "', 'myWindow', 'height=500,width=800,left='+(screen.availWidth-800)/2+',top='+(screen.availHeight-500)+',toolbar=no,menubar=no,resizable=yes,location=no,status=no,scrollbars=yes');return false;\"><span style='color: rgb(255, 0, 0);'>撰写</span></a></td>" +
                "<td class='STYLE11'> <a href='http://app.example/reports/pub/print.jsp?" + getted + "' target='_blank'><span style='color: rgb(255, 0, 0);'>查看</span></a>  <a href=''onclick=\"window.open('Emeetingdel.aspx?a=" + dt.Rows[i]["meeting_id"] + "', 'myWindow', 'height=800,width=1000,left='+(screen.availWidth-800)/2+',top='+(screen.availHeight-800)+',toolbar=no,menubar=no,resizable=yes,location=no,status=no,scrollbars=yes');return false;\"'><span style='color: rgb(255, 0, 0);'>修改</span></a></td>" +
                       "<td class='STYLE11'> <a  onclick=\"javascript:__doPostBack('IBmail','" + dt.Rows[i]["meeting_id"] + "')\" ><span style='color: rgb(255, 0, 0);'>发送</span></a> </td>" +
                    "</tr>");
            }
            divtext.InnerHtml = sb.ToString();
        }

        /// <summary>
        /// Data rows get a yellow tint on hover. onmouseover keeps the old background in the script
        /// variable c, and onmouseout restores it.
        /// </summary>
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            //鼠标移上去变色 
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
            }
        }
        /// <summary>
        /// 发送会议记录
        /// </summary>
        protected void IBmail_Click(object sender, System.EventArgs e)
        {

            // Reads the meeting id from the __EVENTARGUMENT field filled by __doPostBack and
            // doubles quotes before using it in SQL.
            string meeting_id = Request.Params[postEventArgumentID].ToString().Replace("'", "''");
            string sqlCondition = " a.meeting_id='" + meeting_id + "'";
            // The inner join with meetinglog means only meetings with a record qualify. A meeting
            // with several log rows returns several rows.
            string tablequery = " meeting a inner join dbo.meetinglog b on a.meeting_id=b.meeting_id";
            DataTable dt = new DataTable();
            dt = new eTable("hs", tablequery).GetDataSet("a.meeting_id,a.meet_name,a.date_meeting", sqlCondition);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Fires on the last row of each run of equal ids. All rows share the posted id, so
                // three log rows send only at row 2, one mail per click.
                if (i + 1 == dt.Rows.Count || dt.Rows[i]["meeting_id"].ToString() != dt.Rows[i + 1]["meeting_id"].ToString())
                {
                    DataTable objReturn = new DataView(dt.Copy(), "meeting_id='" + meeting_id + "'", "meeting_id", DataViewRowState.CurrentRows).ToTable();
                    #region --判断发送消息--
                    Paths = "";//D3集成路径
                    string meet_name = dt.Rows[i]["meet_name"].ToString();
                    string date_meeting = dt.Rows[i]["date_meeting"].ToString();
                    // Subject is the first 15 characters of the date string followed directly by
                    // the name and 会议记录. A shorter date string makes Substring throw.
                    Subject = date_meeting.Substring(0, 15) + meet_name + "会议记录";
                    Sender mailSender = new Sender();
                    DataTable dtEmailaddress = new DataTable();
                    string sqlCondition2 = " a.emp_no=b.emp_no and a.meeting_id='" + meeting_id + "'";
                    string tablequery3 = " meetingemp a inner join james.dbo.userinfo b on a.emp_no=b.emp_no";
                    // Joins the meeting's attendees to a user table on emp_no, and distinct keeps
                    // one row per address.
                    dtEmailaddress = new eTable("hs", tablequery3).GetDataSet("distinct a.meeting_id,b.email", sqlCondition2);
                    string emailaddress = "";
                    for (int j = 0; j < dtEmailaddress.Rows.Count; j++)
                    {
                        // Builds a comma-joined list with a trailing comma, which is an empty
                        // string when there are no attendees.
                        emailaddress += dtEmailaddress.Rows[j]["email"].ToString() + ",";
                    }
                    // The body from CRmailcontent carries its own link, built with a fresh tick
                    // value.
                    mailSender.Send4notes("hy1", emailaddress, Subject, CRmailcontent(meeting_id), Paths);

                    #endregion
                    Pages.Show(this.Page, "发送成功!");

                }
            }
        }

        /// <summary>
        /// Builds the mail body as a table: a greeting, a line naming the meeting's record, and a
        /// link using the same query-string scheme as the list's view link.
        /// </summary>
        private string CRmailcontent(string meeting_id)
        {
            // Requires a meetinglog entry, matching the join in IBmail_Click, so a row exists when
            // called from there. Rows[0] throws if none does.
            string sqlCondition = " meeting_id  in (select meeting_id from dbo.meetinglog) and meeting_id='" + meeting_id + "'";
            DataTable dt = new DataTable();
            dt = new eTable("hs", "meeting").GetDataSet("meeting_id,meet_name,date_meeting", sqlCondition);
            #region --D3集成路径--
            String ip = "000011", p = "Meeting", j = "LOG", x, t;
            x = "LOG" + meeting_id + "MEETING";
            // t is taken when the mail is built, so it differs from the value in the list page's
            // link.
            t = DateTime.Now.Ticks.ToString();
            string getted = "ip=" + ip + "&p=" + p + "&j=" + j + "&x=" + x + "&t=" + t;
            #endregion

            Table tabContent = new Table();
            tabContent.CellPadding = 2;
            tabContent.CellSpacing = 0;
            tabContent.BorderWidth = 0;
            tabContent.Attributes["style"] += "width:520px;color:#000093;font-size:12px;";

            TableRow tr;
            TableCell td;
            tr = new TableRow();
            td = new TableCell();
            td.Text = @"<span  style='border-bottom:1px solid #666;'>各位领导/同事</span>，大家好!";
            tr.Cells.Add(td);
            tabContent.Rows.Add(tr);

            tr = new TableRow();
            td = new TableCell();
            td.Attributes["style"] += "padding-left:28px;";
            td.Text = "<br>此为<span  style='font-weight:700;'>" + HttpUtility.HtmlEncode(dt.Rows[0]["meet_name"].ToString()) + "</span>会议记录；";
            tr.Cells.Add(td);
            tabContent.Rows.Add(tr);

            tr = new TableRow();
            td = new TableCell();
            td.Attributes["style"] += "padding-left:28px;";
            td.Text = "<a href='http://app.example/reports/pub/print.jsp?" + getted + "'  target='_blank'><span " + "style='color: rgb(255, 0, 0);'>点此查看</span></a>。";
            tr.Cells.Add(td);
            tabContent.Rows.Add(tr);

            StringWriter sw = new StringWriter();
            Html32TextWriter htw = new Html32TextWriter(sw);
            // Renders the table into the StringWriter without adding it to the page, and the
            // caller gets the markup as the mail body.
            tabContent.RenderControl(htw);
            return sw.ToString();
        }

        private void BindGridView(DataTable dt)
        {
        }

        #endregion
    }
}
