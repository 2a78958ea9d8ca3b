/*
 * Lists the meetings dated from today to seven days ahead that have no meetinglog entry, as HTML
 * rows in divtext. Clicking a meeting id posts back to the show target with that id as the event
 * argument. show_Click then lists the meeting's attendees in div2. Each attendee gets links to the
 * files under rootDir\meeting_id\ whose names start with their emp_no, plus a link that opens the
 * upload popup.
 */
using System;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;
using Sysmis.Common.Utility;
using Sysmis.Data;
using Sysmis.Factory.BLL;
namespace Meeting.ZX
{
    public partial class Emeetingfiles : System.Web.UI.Page
    {
        /// <summary>
        /// Meeting files are kept in one folder per meeting below this root.
        /// </summary>
        string rootDir = iPath.GetiPath("pathAttach") + @"Meeting\";
        string tempDir = iPath.GetiPath("pathAttach") + @"TEMP\";
        private string rpt_file;
        private string files_path;
        public DataTable dtMeeting
        {
            get { return (DataTable)ViewState["dtMeeting"]; }
            set { ViewState["dtMeeting"] = value; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                InitData();
        }

        private void InitData()
        {
            Getmeetingfiles();
        }
        private void GetDbData()
        {
        }
        private void Getmeetingfiles()
        {
            // Covers today at midnight up to, but not including, midnight seven days later, so
            // seven calendar days counting today.
            string strWheress = "date_meeting>= '" + DateTime.Today + "' and date_meeting<'" + DateTime.Today.AddDays(7) + "'and meeting_id not in(select meeting_id from dbo.meetinglog )"; 

            DataTable dts = new DataTable();
            dts= ((DBTable)new eTable("hs", "meeting")).GetDataSet("meeting_id,meet_name,date_meeting,presider", strWheress);
           
            StringBuilder strSql = new StringBuilder();
            for (int i = 0; i < dts.Rows.Count; i++)
            {
                // Shown values are HTML-encoded. Ids passed as JavaScript arguments are encoded
                // with JavaScriptStringEncode first and then HTML-encoded, because they sit inside
                // an onclick attribute.
                strSql.Append("<tr><td class='STYLE11'><a onclick=\"javascript:__doPostBack('show','" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dts.Rows[i]["meeting_id"].ToString())) + "'); return false;\" >" + HttpUtility.HtmlEncode(dts.Rows[i]["meeting_id"].ToString()) + "</a></td><td class='STYLE11'><a href=''onclick=\"ShowIframe('会议安排','../ZX/Eqmeeting.aspx?a=" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dts.Rows[i]["meeting_id"].ToString())) + "',500,300);return false; \">" + HttpUtility.HtmlEncode(dts.Rows[i]["meet_name"].ToString()) + "</a></td><td class='STYLE11' width='85' align='center'>" + Convert.ToDateTime(dts.Rows[i]["date_meeting"].ToString()).ToShortDateString() + "</td><td class='STYLE11'>" + HttpUtility.HtmlEncode(dts.Rows[i]["presider"].ToString()) + "</td></tr>");
            }
            divtext.InnerHtml = strSql.ToString();
        }
        protected void show_Click(object sender, EventArgs e)
        {
            // postEventArgumentID names the __EVENTARGUMENT field, which carries the meeting id
            // passed to __doPostBack.
            string meeting_id = Request.Params[postEventArgumentID].ToString();
            Getmeeting(meeting_id);
            // div2 is made visible only after Getmeeting has filled it.
            div2.Style.Add("display", "block");
        }
        private void Getmeeting(string meeting_id)
        {
            // Gives one row per meetingemp attendee; a meeting that is in meetinglog gives an
            // empty table and an empty list.
            string strWhere = "a.meeting_id =b.meeting_id and b.meeting_id not in(select meeting_id from dbo.meetinglog ) and a.meeting_id='" + meeting_id.Replace("'", "''") + "'";
            string strTablesView = " meeting a inner join dbo.meetingemp b on a.meeting_id=b.meeting_id";
            DataTable dt = new DataTable();
            dt=((DBTable)new eTable("hs", strTablesView)).GetDataSet("b.meeting_id,b.emp_name,b.emp_no", strWhere);
          
            StringBuilder strSql = new StringBuilder();
            strSql.Append("<table class ='tablelist' cellpadding ='0'  cellspacing ='0'>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Getattach supplies the file links. The upload link opens Eattach.aspx with the
                // meeting id as a and emp_no as b.
                strSql.Append("<tr><td>" + HttpUtility.HtmlEncode(dt.Rows[i]["emp_name"].ToString()) + "</td><td >" + Getattach(dt.Rows[i]["meeting_id"].ToString(), dt.Rows[i]["emp_no"].ToString()) + "&nbsp</td><td><a href='' id='IBattach' runat='server' onclick=\"ShowIframe('上传','../Tools/Eattach.aspx?a=" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["meeting_id"].ToString())) + "&b=" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(dt.Rows[i]["emp_no"].ToString())) + "',390,240);return false;\">上传</a></td></tr>");
            }
            strSql.Append("</table>");
            div2.InnerHtml = strSql.ToString();
        }
        protected void GVdetail_RowDataBound(Object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Highlights data rows only: the old colour is kept in the client variable c and
                // restored on mouseout.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
            }
        }
        private void BindGridView(DataTable dt)
        { 
        }
  
        protected void Button1_Click(object sender, EventArgs e)
        {

        }
        private string Getattach(string meeting_id,string emp_no)
        {
            string flowfile = "";
            files_path = rootDir+meeting_id+"\\";
            // The folder is created when missing, because Directory.GetFiles throws on a folder
            // that doesn't exist; an empty folder simply gives no links.
            if (!Directory.Exists(files_path))
            {
                Directory.CreateDirectory(files_path);
            }
            // Matches names such as 12345-a.doc for emp_no 12345, subfolders included.
            string[] allFiles = Directory.GetFiles(files_path, emp_no + "-*.*", SearchOption.AllDirectories);
            flowfile = emp_no + "-*.*";
       
            string Links = "";
            // Each link is the request host, the /SheetAttach/Meeting/meeting_id/ web path and the
            // bare file name. There is one 浏览 link per file, joined with no separator, and an
            // empty string when there are no files.
            string yuanlink = "http://" + System.Web.HttpContext.Current.Request.Url.Host + "/SheetAttach/Meeting/" +meeting_id+"/";
            for (int i = 0; i < allFiles.Length; i++)
            {
                Links = Links + "<a href='" + yuanlink + Path.GetFileName(allFiles[i]) + "'>浏览</a>";
                SortedList slParams = new SortedList();
              
                slParams["rpt_file"] = flowfile;
            }
            return Links;
        }
    }
}
