/*
 * Shows two tables of upcoming meetings that have attendees but no log entries yet: company-grade
 * meetings in divtext and department-grade meetings in div1. A user can delete a meeting from
 * either table. On first load, Getmeetingarrange first rebuilds this month's company calendar XML
 * through SaveXml, then queries both tables and renders them as HTML strings. Each row's delete
 * link posts back to IBdel_Click with the meeting id as the event argument. That handler removes
 * the meeting and its attendee rows and re-renders the tables on success. The two open-window
 * anchors get their click scripts on every request.
 */
namespace Meeting.ZX
{
    using Meeting.pubs;
    using Sysmis.Common.Utility;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    using System.Data;
    using System.Text;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
using Sysmis.Data;

    public class Emeetingarrange : Page
    {
        protected HtmlAnchor IBopenwin;
        protected HtmlGenericControl divtext;
        protected HtmlAnchor IBopenwin1;
        protected HtmlGenericControl div1;
        protected LinkButton IBdel;

        /// <summary>
        /// Holds a DataTable in ViewState so it round-trips with the page; this works because
        /// DataTable is serializable.
        /// </summary>
        public System.Data.DataTable dtMeeting
        {
            get
            {
                return (DataTable)this.ViewState["dtMeeting"];
            }
            set
            {
                this.ViewState["dtMeeting"] = value;
            }
        }

        public System.Data.DataTable dtMeetingemp
        {
            get
            {
                return (DataTable)this.ViewState["dtMeetingemp"];
            }
            set
            {
                this.ViewState["dtMeetingemp"] = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.InitData();
            }
            // Each anchor passes one of these grade values to Emeeting.aspx as its a parameter,
            // the same values the grade filters in Getmeetingarrange use. The script is added on
            // every request, postbacks included.
            string type = "公司";
            string type1 = "部门";
            this.IBopenwin.Attributes.Add("onclick", "ShowIframe('会议安排','Emeeting.aspx?a=" + type + "',800,400);return false;");
            this.IBopenwin1.Attributes.Add("onclick", "ShowIframe('会议安排','Emeeting.aspx?a=" + type1 + "',800,400);return false;");
        }

        private void InitData()
        {
            this.Getmeetingarrange();
        }

        private void GetDbData()
        {
        }

        /// <summary>
        /// Returns one meeting's attendee names, each followed by a space: rows A and B give "A B
        /// ", and no rows give an empty string. Getmeetingarrange calls it once per rendered row,
        /// so each row costs one extra query.
        /// </summary>
        public static string aa(string meeting_id)
        {
            string filterth = "a.meeting_id='" + meeting_id + "'";

            string tableth = " meeting a inner join dbo.meetingemp c on a.meeting_id=c.meeting_id";
            DataTable dtth = new DataTable();
            dtth = new Sysmis.Data.eTable("hs", tableth).GetDataSet("c.emp_name", filterth);
            string d = "";
            for (int i = 0; i < dtth.Rows.Count; i++)
            {
                d += dtth.Rows[i]["emp_name"].ToString() + " ";
            }
            return d;
        }
        private void Getmeetingarrange()
        {
            // The calendar XML is regenerated every time the listing is built, before any meeting
            // query runs.
            this.SaveXml();
            // Covers meetings from midnight yesterday up to, but not including, midnight three
            // days ahead: on the 10th that is the 9th through the 12th. The dates are embedded in
            // their current-culture string form. Meetings already present in meetinglog are
            // excluded.
            string filter = "a.date_meeting>= '" + DateTime.Today.AddDays(-1) + "' and a.date_meeting<'" + DateTime.Today.AddDays(3) + "'and a.grade='公司'  and a.meeting_id not in(select meeting_id from dbo.meetinglog) ";


            // The inner join drops meetings with no meetingemp row. Distinct collapses the one row
            // per attendee that the join produces back to one row per meeting.
            string table = " meeting a inner join dbo.meetingemp c on a.meeting_id=c.meeting_id";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", table).GetDataSet("distinct a.meeting_id,a.meet_name,a.place,a.presider,a.hold,a.periods", filter);
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            string com_no = "000011";
            string module = "Meeting";
            string gps = "XING";
            // "XING" plus the month, such as "XING7" in July, is the same name SaveXml saves
            // under, so the link's x value names that file. The t value holds the current tick
            // count and differs on each request.
            string lg = "XING" + month;
            string tick = DateTime.Now.Ticks.ToString();
            string parm = "ip=" + com_no + "&p=" + module + "&j=" + gps + "&x=" + lg + "&t=" + tick;
            StringBuilder sb = new StringBuilder();
            sb.Append("  <table width='100%' align='center' border='0' cellpadding='1' cellspacing='1'>");
            sb.Append("<tr><td  align='center' width='70' background='../images/tbg.gif' height='26'> 会议编号</td>"
                  + "<td align='center'background='../images/tbg.gif'>会议名称</td>"
                  + "<td  align='center' background='../images/tbg.gif'> 地点</td>"
                  + "<td width='80' align='center' background='../images/tbg.gif'>会议主席</td>"
                  + "<td  align='center'width='70' background='../images/tbg.gif'>主办部门</td>"
                  + "<td align='center' background='../images/tbg.gif'>与会人员</td>"

                   + "<td width='100' align='center' background='../images/tbg.gif'>会议周期 <a href='http://app.calendar.example/portal/pub/print.jsp?" + parm + "' target='_blank'>行事历</a> </td>"
                  + " </tr>");

            // Each row's delete link calls __doPostBack with target IBdel and the meeting id as
            // its argument, and IBdel_Click reads that argument back.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Every database value is HTML-encoded. The meeting id inside the inline scripts
                // is JavaScript-string-encoded first and then HTML-encoded, because it sits in a
                // script string inside an HTML attribute.
                sb.Append("<tr><td class='STYLE11'width='70'>" + HttpUtility.HtmlEncode(dt.Rows[i]["meeting_id"].ToString()) + "</td>" +

                   "<td class='STYLE11'  align='left'><a href=''onclick=\"ShowIframe('会议安排','../ZX/Eqmeeting.aspx?a=" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["meeting_id"].ToString())) + "',500,300);return false; \">" + HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) + "</a></td>" +

                   "<td class='STYLE11'  align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["place"].ToString()) + "</td>" +

                   "<td class='STYLE11'>" + HttpUtility.HtmlEncode(dt.Rows[i]["presider"].ToString()) + "</td>" +

                   "<td class='STYLE11'width='80' align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["hold"].ToString()) + "</td>" +

                    "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(Emeetingarrange.aa(dt.Rows[i]["meeting_id"].ToString())) + "</td>" +

                   "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(dt.Rows[i]["periods"].ToString()) +

                   "   <a onclick=\"javascript:__doPostBack('IBdel','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["meeting_id"].ToString())) + "')\"><span style='color: rgb(255, 0, 0);'>删除</span></a></td></tr>");

            }
            sb.Append("</table>");

            // Assigned as InnerHtml, so the built markup is rendered as is.
            divtext.InnerHtml = sb.ToString();

            // Uses the same date window and exclusions as the first table, but for the department
            // grade; this table's header has no calendar link.
            string filter1 = "a.date_meeting>= '" + DateTime.Today.AddDays(-1) + "' and a.date_meeting<'" + DateTime.Today.AddDays(3) + "'and a.grade='部门'  and a.meeting_id not in(select meeting_id from dbo.meetinglog)";


            string table1 = " meeting a inner join dbo.meetingemp c on a.meeting_id=c.meeting_id";
            DataTable dt1 = new DataTable();
            dt1 = new Sysmis.Data.eTable("hs", table1).GetDataSet("distinct a.meeting_id,a.meet_name,a.place,a.presider,a.hold,a.periods", filter1);
            StringBuilder sb1 = new StringBuilder();
            sb1.Append("<table width='100%' align='center' border='0' cellpadding='1' cellspacing='1'>");
            sb1.Append("<tr><td  align='center' width='70' background='../images/tbg.gif' height='26'> 会议编号</td>"
                   + "<td align='center'background='../images/tbg.gif'>会议名称</td>"
                   + "<td  align='center' background='../images/tbg.gif'> 地点</td>"
                   + "<td width='80' align='center' background='../images/tbg.gif'>会议主席</td>"
                   + "<td  align='center'width='70' background='../images/tbg.gif'>主办部门</td>"
                   + "<td align='center' background='../images/tbg.gif'>与会人员</td>"

                  + "<td width='100' align='center' background='../images/tbg.gif'>会议周期</td> </tr>");

            for (int j = 0; j < dt1.Rows.Count; j++)
            {
                // The row markup matches the first table, except for an ideographic space before
                // the delete text.
                sb1.Append("<tr><td class='STYLE11' width='70'>" + HttpUtility.HtmlEncode(dt1.Rows[j]["meeting_id"].ToString()) + "</td>" +

                   "<td class='STYLE11' align='left'><a href=''onclick=\"ShowIframe('会议安排','../ZX/Eqmeeting.aspx?a=" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt1.Rows[j]["meeting_id"].ToString())) + "',500,300);return false; \">" + HttpUtility.HtmlEncode(dt1.Rows[j]["meet_name"].ToString()) + "</a></td>" +

                   "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(dt1.Rows[j]["place"].ToString()) + "</td>" +

                   "<td class='STYLE11'>" + HttpUtility.HtmlEncode(dt1.Rows[j]["presider"].ToString()) + "</td>" +

                   "<td class='STYLE11'width='80' align='center'>" + HttpUtility.HtmlEncode(dt1.Rows[j]["hold"].ToString()) + "</td>" +

                       "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(Emeetingarrange.aa(dt1.Rows[j]["meeting_id"].ToString())) + "</td>" +

                   "<td class='STYLE11' align='center'>" + HttpUtility.HtmlEncode(dt1.Rows[j]["periods"].ToString()) +

                   " <a onclick=\"javascript:__doPostBack('IBdel','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt1.Rows[j]["meeting_id"].ToString())) + "')\"><span style='color: rgb(255, 0, 0);'>\u3000删除</span></a></td></tr>");
            }
            sb1.Append("</table>");
            div1.InnerHtml = sb1.ToString();
        }

        /// <summary>
        /// Highlights a data row on hover: onmouseover saves the current background in the
        /// page-global script variable c, and onmouseout restores it. Header and footer rows are
        /// left alone.
        /// </summary>
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
            }
        }

        /// <summary>
        /// Builds a table with one row per day of the current month, filled from this month's
        /// company-grade meetings, and saves it as temporary XML data named "XING" plus the month
        /// number.
        /// </summary>
        private void SaveXml()
        {
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;

            DateTime startdate = new DateTime(year, month, 1);
            DateTime enddate = new DateTime(year, month, DateTime.DaysInMonth(year, month));
            string filter1 = "date_meeting >= '" + startdate + "'and date_meeting <='" + enddate + "' and grade='公司'";

            DataTable dt = new Sysmis.Data.eTable("hs", "meeting").NewTable();
            dt = new Sysmis.Data.eTable("hs", "meeting").GetDataSet("meet_name,date_meeting,hold", filter1);


            int days = DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month);

            string date = "";
            string xingqi = "";
            // The two added columns extend the query's schema, and Clone below copies that schema
            // without rows, so dt2 holds meet_name, date_meeting, hold, date and xingqi.
            DataColumn dtdate = new DataColumn("date");
            DataColumn dtxingqi = new DataColumn("xingqi");
            dt.Columns.Add(dtdate);
            dt.Columns.Add(dtxingqi);

            string da = "";

            DataTable dt2 = dt.Clone();
            for (int i = 1; i < (days + 1); i++)
            {
                DataRow dr = dt2.NewRow();


                DateTime dd = new DateTime(year, month, i);
                // date is the current-culture short date string, and xingqi is the English weekday
                // name from DayOfWeek, such as Monday.
                date = dd.ToShortDateString();
                xingqi = dd.DayOfWeek.ToString();

                dr["date"] = date;
                dr["xingqi"] = xingqi;

                // Days are matched by comparing short date strings. The first meeting on a day
                // fills the row and ends the scan, so a second meeting that day is not shown. A
                // non-matching meeting clears the fields, and a later match overwrites them. With
                // no meetings this month the loop never runs and the fields stay null.
                for (int j = 0; j < dt.Rows.Count; j++)
                {
                    da = Convert.ToDateTime(dt.Rows[j]["date_meeting"]).ToShortDateString();

                    if (da.Equals(date))
                    {
                        dr["date_meeting"] = dt.Rows[j]["date_meeting"].ToString();
                        dr["meet_name"] = dt.Rows[j]["meet_name"].ToString();
                        dr["hold"] = dt.Rows[j]["hold"].ToString();
                        break;
                    }
                    else
                    {
                        dr["meet_name"] = "";
                        dr["date_meeting"] =DBNull.Value;
                        dr["hold"] = "";
                    }

                }
                dt2.Rows.Add(dr);
            }
            DataSet ds = new DataSet();

            dt2.TableName = "meeting";
             // The data set holds a copy of dt2 under the table name meeting.
             ds.Tables.Add(dt2.Copy());

            string aa = "XING" + month;
            Sysmis.Special.Report.XmlData.SaveTempFile2(ds, aa);
        }

        private void BindGridView(DataTable dt)
        {
        }
        /// <summary>
        /// Handles delete-link posts: the meeting id arrives as the __EVENTARGUMENT value, read
        /// through the Page constant postEventArgumentID.
        /// </summary>
        protected void IBdel_Click(object sender, System.EventArgs e)
        {



            string key = Request.Params[postEventArgumentID].ToString();

            SortedList hash = new SortedList();

            hash["meeting_id"] = key;
            // A positive result j decides both whether the listing is rebuilt and which message is
            // shown.
            int j = new Sysmis.Data.eTable("hs", "meeting").Delete(hash);
            // Attendee rows are looked up and deleted whether or not the meeting delete reported
            // success; single quotes in the id are doubled.
            string filter_h = "meeting_id='" + key.Replace("'", "''") + "'";
            DataTable dt_h = new DataTable();
            dt_h = new Sysmis.Data.eTable("hs", "meetingemp").GetDataSet("meeting_id,emp_type,emp_no", filter_h);
            int k = 0;
            if (dt_h.Rows.Count > 0)
            {
                for (int i = 0; i < dt_h.Rows.Count; i++)
                {



                    // The same SortedList is reused: each pass overwrites meeting_id and sets
                    // emp_type and emp_no, so one attendee is deleted by all three values.
                    hash["meeting_id"] = dt_h.Rows[i]["meeting_id"];
                    hash["emp_type"] = dt_h.Rows[i]["emp_type"];
                    hash["emp_no"] = dt_h.Rows[i]["emp_no"];
                    k = new Sysmis.Data.eTable("hs", "meetingemp").Delete(hash);
                }
            }

            if (j > 0)
            {

                // Rebuilds both tables and the calendar XML, so the deleted meeting disappears.
                InitData();
            }
            Pages.Show(this.Page, j > 0 ? "删除成功!" : "删除失败!");
        }
    }
}
