/*
 * Lists meetings that have no entry in meetinglog in two HTML tables and emails a notice for one
 * chosen meeting. The first table holds meetings later today and the second holds the following
 * days. On the first request Page_Load runs InitData, which calls Getmeetingnotic. Getmeetingnotic
 * queries the meetings, calls aa once per meeting to collect attendee names, and writes the row
 * markup into divtext and div1. Each row's red link posts back with IBmail as target and the
 * meeting id as event argument. IBmail_Click reads that argument, gathers recipients, builds the
 * body through CRmailcontent and sends the notice.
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


using Sysmis.Common;
using Sysmis.Common.Mails;
using Sysmis.Common.Utility;

using Sysmis.Factory.BLL;

namespace Meeting.ZX
{
    public class Emeetingnotic : Page
    {
        /// <summary>
        /// Receives only table row elements for meetings later today; each Getmeetingnotic run
        /// replaces the whole content.
        /// </summary>
        protected HtmlGenericControl divtext;
        /// <summary>
        /// Receives rows for meetings from tomorrow up to six days ahead, built the same way as
        /// divtext.
        /// </summary>
        protected HtmlGenericControl div1;
        /// <summary>
        /// Postback target named in each row's red link; the argument posted with it is the meeting
        /// id.
        /// </summary>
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
            // The lists are built only on the first request; a postback from a notify link does
            // not run the queries again.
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
            Getmeetingnotic();

        }

      
        private void GetDbData()
        {

        }

        /// <summary>
        /// Returns the names of everyone in meetingemp for the meeting, each followed by a space.
        /// Two attendees A and B give "A B ", and no attendee rows give an empty string.
        /// </summary>
        public static string  aa(string  meeting_id)
        {
            string sqlCondition, tablequery;
            // Null becomes empty and each single quote is doubled, so an id a'b ends up inside the
            // literal as a''b.
            sqlCondition = "a.meeting_id='" + (meeting_id ?? "").Replace("'", "''") + "'";
            tablequery = " meeting a inner join dbo.meetingemp c on a.meeting_id=c.meeting_id";
            DataTable dt = new DataTable();
            // Runs one query per call, and Getmeetingnotic calls this once for every listed
            // meeting in both tables.
            dt = new eTable("hs", tablequery).GetDataSet("c.emp_no,c.emp_name", sqlCondition);
            string empNames = "";
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                empNames += dt.Rows[i]["emp_name"].ToString() + " ";
            }
            return empNames;

        }

        /// <summary>
        /// Builds both notice lists with two queries over meeting joined to meetingemp. Each query
        /// excludes meetings that already have a meetinglog row.
        /// </summary>
        private void Getmeetingnotic()
        {

            string sqlCondition,tablequery;
            DataTable dt;
            // Today's window is after today's midnight and before tomorrow's midnight. The dates
            // are concatenated through DateTime's default ToString, so the literal's format
            // follows the current culture.
            sqlCondition = "a.date_meeting> '" + DateTime.Today + "'and a.date_meeting<'" + DateTime.Today.AddDays(1) + "'and a.meeting_id not in(select meeting_id from dbo.meetinglog)";
            // The inner join leaves out meetings with no attendee rows, and distinct in the select
            // list folds the per-attendee duplicates back to one row per meeting.
            tablequery = " meeting a inner join dbo.meetingemp b on a.meeting_id=b.meeting_id";
            dt = new DataTable();
            dt = new eTable("hs", tablequery).GetDataSet("distinct a.meeting_id,a.meet_name,a.place,a.date_meeting,a.presider", sqlCondition);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each row holds id, the name linking to an Eqmeeting popup through ShowIframe,
                // place, date, presider, attendee names from aa, an inert link, and a link whose
                // __doPostBack call sends the meeting id for IBmail. Text fields are HTML-encoded,
                // and the date is parsed and re-emitted through DateTime.ToString.
                sb.Append("<tr>" +
                    "<td class='STYLE11' width='74'> " + HttpUtility.HtmlEncode(dt.Rows[i]["meeting_id"].ToString()) + "</td>" +
                    "<td class='STYLE11'width='85' align='left'>" + "<a href=''" + "onclick=\"ShowIframe('会议安排','../ZX/Eqmeeting.aspx?a=" + dt.Rows[i]["meeting_id"] + "',500,300);return false; \">" + HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) + "</a></td>" +
                    "<td class='STYLE11'  align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["place"].ToString()) + "</td>" +
                    "<td class='STYLE11'>" + Convert.ToDateTime(dt.Rows[i]["date_meeting"].ToString()) + "</td>" +
                    "<td class='STYLE11' align='center'> " + HttpUtility.HtmlEncode(dt.Rows[i]["presider"].ToString()) + "</td>" +
                    "<td class='STYLE11' width='100' align='center'>" + HttpUtility.HtmlEncode(aa(dt.Rows[i]["meeting_id"].ToString())) + "</td>" +
                    "<td class='STYLE11' align='center'>" + "<a href='#'><span style='color: rgb(24,112,160);'>通知</span></a></td>" +
                     "<td class='STYLE11' align='center'>" + "<a onclick=\"javascript:__doPostBack('IBmail','" + dt.Rows[i]["meeting_id"] + "')\"><span style='color: rgb(255, 0, 0);'>通知</span></a></td>" +
                    "</tr>");
            }

            divtext.InnerHtml = sb.ToString();
            // The second window runs from tomorrow's midnight, inclusive, to midnight of today
            // plus seven, exclusive. Run on day D it covers D+1 through D+6, so it does not
            // overlap the first list.
            sqlCondition = "a.date_meeting>= '" + DateTime.Today.AddDays(1) + "' and a.date_meeting<'" + DateTime.Today.AddDays(7) + "'and a.meeting_id not in(select meeting_id from dbo.meetinglog)";
            dt = new DataTable();
            // Reuses tablequery and the same column list, so these rows have the same shape as the
            // first table's.
            dt = new eTable("hs", tablequery).GetDataSet("distinct a.meeting_id,a.meet_name,a.place,a.date_meeting,a.presider", sqlCondition);
            StringBuilder sbb = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                sbb.Append("<tr>" +
                     "<td class='STYLE11' width='74'> " + HttpUtility.HtmlEncode(dt.Rows[i]["meeting_id"].ToString()) + "</td>" +
                     "<td class='STYLE11'width='85' align='left'>" + "<a href=''" + "onclick=\"ShowIframe('会议安排','../ZX/Eqmeeting.aspx?a=" + dt.Rows[i]["meeting_id"] + "',500,300);return false; \">" + HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) + "</a></td>" +
                     "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["place"].ToString()) + "</td>" +
                     "<td class='STYLE11'>" + Convert.ToDateTime(dt.Rows[i]["date_meeting"].ToString()) + "</td>" +
                     "<td class='STYLE11' align='center'> " + HttpUtility.HtmlEncode(dt.Rows[i]["presider"].ToString()) + "</td>" +
                     "<td class='STYLE11' width='100'align='center'>" + HttpUtility.HtmlEncode(aa(dt.Rows[i]["meeting_id"].ToString())) + "</td>" +
                     "<td class='STYLE11' align='center'>" + "<a href='#'><span style='color: rgb(24,112,160);'>通知</span></a></td>" +
                     "<td class='STYLE11' align='center'>" + "<a onclick=\"javascript:__doPostBack('IBmail','" + dt.Rows[i]["meeting_id"] + "')\"><span style='color: rgb(255, 0, 0);'>通知</span></a></td>" +
                     "</tr>");
            }
            // Replaces any earlier content of div1 with the upcoming-days rows.
            div1.InnerHtml = sbb.ToString();
        }


        /// <summary>
        /// Adds hover highlighting to GridView data rows. onmouseover saves the current background
        /// in the script variable c and sets a yellow tint, and onmouseout restores it from c.
        /// Header, footer and other row types are left unchanged.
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



        private void BindGridView(DataTable dt)
        {
        }

        /// <summary>
        /// Sends the meeting notice for the id posted by a row's red link.
        /// </summary>
        protected void IBmail_Click(object sender, System.EventArgs e)
        {
             // postEventArgumentID names the __EVENTARGUMENT form field that __doPostBack fills
             // with the meeting id, and quotes are doubled before the id enters SQL. ToString
             // throws if the field is absent.
             string meeting_id = Request.Params[postEventArgumentID].ToString().Replace("'", "''");
            // Only meetings not yet in meetinglog qualify. For a logged meeting the query returns
            // no rows, so no mail is sent and no message is shown.
            string sqlCondition = " meeting_id not in (select meeting_id from dbo.meetinglog) and meeting_id='" + meeting_id + "'";
            DataTable dt = new DataTable();
            dt = new eTable("hs", "meeting").GetDataSet("meeting_id,meet_name,date_meeting", sqlCondition);
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Acts on the last row of each run of equal meeting_id values, and testing i + 1
                // == Count first keeps Rows[i + 1] in range. Since the query filters to one id,
                // three returned rows skip rows 0 and 1 and send once at row 2.
                if (i + 1 == dt.Rows.Count ||dt.Rows[i]["meeting_id"].ToString() != dt.Rows[i + 1]["meeting_id"].ToString())
                {
                    DataTable objReturn = new DataView(dt.Copy(), "meeting_id='" + meeting_id + "'", "meeting_id", DataViewRowState.CurrentRows).ToTable();
                    #region --判断发送消息--
                    // Paths is reset to empty before each send and passed as the last Send4notes
                    // argument.
                    Paths = "";//D3集成路径
                    string meet_name = dt.Rows[i]["meet_name"].ToString();
                    string date_meeting = dt.Rows[i]["date_meeting"].ToString();
                    // Subject is the first 15 characters of the date's string form, two spaces,
                    // then the name. Substring throws ArgumentOutOfRangeException if that string
                    // is shorter than 15 characters.
                    Subject = date_meeting.Substring(0, 15) +"  "+ meet_name ;
                    Sender mailSender = new Sender();
                    DataTable dtEmailaddress = new DataTable();
                    string sqlCondition2 = " a.emp_no=b.emp_no and a.meeting_id='" + meeting_id + "'";
                    string tablequery2 = " meetingemp a inner join james.dbo.userinfo b on a.emp_no=b.emp_no";
                    // Recipients come from joining the meeting's attendees to a user table on
                    // emp_no, and distinct keeps one row per address.
                    dtEmailaddress = new eTable("hs", tablequery2).GetDataSet("distinct a.meeting_id,b.email", sqlCondition2);
                    string emailaddress = "";
                    for (int j = 0; j < dtEmailaddress.Rows.Count; j++)
                    {
                        // Addresses are comma-joined with a trailing comma, so two attendees give
                        // "first,second," and no attendees give an empty string.
                        emailaddress += dtEmailaddress.Rows[j]["email"].ToString() + ",";
                    }
                    // The body comes from CRmailcontent, which runs the same meeting query again.
                    mailSender.Send4notes("hy1", emailaddress, Subject, CRmailcontent(meeting_id), Paths);
                    #endregion
                    // Shows the success message on this page after the send call returns.
                    Pages.Show(this.Page, "发送成功!");
                    objReturn.Clear();
                    objReturn = dt.Clone();
                }
            }
        }

        /// <summary>
        /// Builds the notice body as a two-row borderless table: a greeting, then an invitation
        /// with the meeting's date prefix and name. The table is rendered to a string through
        /// Html32TextWriter.
        /// </summary>
        private string CRmailcontent(string meeting_id)
        {
            // Uses the same filter as IBmail_Click, so a row exists when called from there. On an
            // empty result Rows[0] below throws.
            string sqlCondition = " meeting_id not in (select meeting_id from dbo.meetinglog) and meeting_id='" + meeting_id + "'";
            DataTable dt = new DataTable();
            dt = new eTable("hs", "meeting").GetDataSet("meeting_id,meet_name,date_meeting", sqlCondition);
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
            // The date text is cut to 15 characters as in the subject, and both parts are
            // HTML-encoded.
            td.Text = "<br>请准时参加<span  style='font-weight:700;'>" + HttpUtility.HtmlEncode(dt.Rows[0]["date_meeting"].ToString().Substring(0, 15)) + "  " + HttpUtility.HtmlEncode(dt.Rows[0]["meet_name"].ToString()) + "</span>，谢谢。";
            tr.Cells.Add(td);
            tabContent.Rows.Add(tr);
            
            StringWriter sw = new StringWriter();
            Html32TextWriter htw = new Html32TextWriter(sw);
            // RenderControl writes the table into the StringWriter without the table being part of
            // the page's control tree.
            tabContent.RenderControl(htw);
            return sw.ToString();
        }

        #endregion
    }
}
