/*
 * Lists meeting items together with their progress records. meetinglog is joined to meeting and
 * left-joined to meetingprogress, and getData renders the rows into an HTML table string placed in
 * fakeContainer. The first load shows meetings of the last 30 days and also binds GridView1. The
 * search button filters by date range or meeting id and replaces only the HTML table, while every
 * request rebuilds the print button's link from the meeting id box.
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
namespace Meeting.ZX
{
    public partial class Eprogress : System.Web.UI.Page
    {
        /// <summary>
        /// The nine captions line up in order with the nine selected columns; getData writes the
        /// headers from this array but the cells from the table's columns, so both lists must
        /// change together.
        /// </summary>
        private string[] myCaption = { "会议编号", "项次", "序号", "会议名称", "责任部门", "交办事项", "完成进度", "责任人", "责任人姓名" };
        /// <summary>
        /// Positions 6 to 8 correspond to c.progress, c.emp_no and c.emp_name in the select list;
        /// their headers get the redColumn class.
        /// </summary>
        private int[] editCols = { 6, 7, 8 };

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

                InitData();

            }
            Regcontrols();
        }
        private void InitData()
        {
            // The date boxes show the last three days, but the first query below uses a 30-day
            // window and ignores them.
            TBbegin_date.Text = System.DateTime.Today.AddDays(-3).ToShortDateString();
            TBend_date.Text = System.DateTime.Today.ToShortDateString();

            string searchStr = "a.date_meeting>='" + System.DateTime.Today.AddDays(-30) + "'";
            // The left join keeps items that have no progress row; their seq_no, progress, emp_no
            // and emp_name come back empty.
            string tableName = "meetinglog b inner join dbo.meeting a on b.meeting_id=a.meeting_id left join dbo.meetingprogress c"
                                + " on b.meeting_id=c.meeting_id and b.item_no=c.item_no";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", tableName).GetDataSet("b.meeting_id,b.item_no,c.seq_no,a.meet_name,b.dept_name,b.content,c.progress,c.emp_no,c.emp_name", searchStr);

            this.fakeContainer.InnerHtml = getData(dt);

            GridView1.DataSource = dt;
            GridView1.DataBind();



        }

        private string getData(DataTable dt)
        {
            StringBuilder strb = new StringBuilder();
            strb.Append("<table id=\"demoTable\" class=\"demoTable\">");
            strb.Append("<tr>");
            bool isEditCol;
            for (int i = 0; i < myCaption.Length; i++)
            {
                isEditCol = false;
                // For example, i = 7 matches editCols[1], so that header is written with the red
                // class.
                for (int j = 0; j < editCols.Length; j++) if (editCols[j] == i) isEditCol = true;
                if (isEditCol) strb.Append("<th class=\"redColumn\">" + myCaption[i] + "</th>");
                else strb.Append("<th>" + myCaption[i] + "</th>");
            }
            strb.Append("</tr>");
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Rows 0, 2, 4 and so on get the grayRows class.
                if (i % 2 == 0) strb.Append("<tr class=\"grayRows\">");
                else strb.Append("<tr>");
                for (int j = 0; j < dt.Columns.Count; j++)
                {
                    // Cell text is trimmed and HTML-encoded, so markup characters in the data show
                    // as plain text.
                    strb.Append("<td>" + HttpUtility.HtmlEncode(dt.Rows[i][j].ToString().Trim()) + "</td>");
                }
                strb.Append("</tr>");
            }
            strb.Append("</table>");
            return strb.ToString();

        }

        /// <summary>
        /// 条件查询
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IBsearch_Click(object sender, ImageClickEventArgs e)
        {
            string begin_date = TBbegin_date.Text;
            string end_date = TBend_date.Text;
            // SQL and binds tighter than or, so this selects rows inside the date range (end date
            // excluded) or rows of the typed meeting id; an empty id box adds meeting_id = ''.
            string searchStr = "a.date_meeting>='" + TBbegin_date.Text.Replace("'", "''") + "'and a.date_meeting<'" + TBend_date.Text.Replace("'", "''") + "'or b.meeting_id='" + TBmeeting_idm.Text.Replace("'", "''") + "'";
            string tableName = "meetinglog b inner join dbo.meeting a on b.meeting_id=a.meeting_id left join dbo.meetingprogress c"
                                + " on b.meeting_id=c.meeting_id and b.item_no=c.item_no";
            DataTable dt = new DataTable();
            dt = new Sysmis.Data.eTable("hs", tableName).GetDataSet("b.meeting_id,b.item_no,c.seq_no,a.meet_name,b.dept_name,b.content,c.progress,c.emp_no,c.emp_name", searchStr);

            // Only the HTML table is replaced; GridView1 is not rebound here.
            this.fakeContainer.InnerHtml = getData(dt);

        }

        private void SaveXml()
        {
            string searchStr = "meeting_id='" + TBmeeting_idm.Text.Replace("'", "''") + "'";
            DataTable dtmeeting = new Sysmis.Data.eTable("hs", "meeting").NewTable();
            dtmeeting = new Sysmis.Data.eTable("hs", "meeting").GetDataSet(searchStr);
            DataTable dtlog = new Sysmis.Data.eTable("hs", "meetinglog").NewTable();
            dtlog = new Sysmis.Data.eTable("hs", "meetinglog").GetDataSet(searchStr);
            DataTable dtemp = new Sysmis.Data.eTable("hs", "meetingprogress").NewTable();
            dtemp = new Sysmis.Data.eTable("hs", "meetingprogress").GetDataSet(searchStr);
            DataSet ds = new DataSet();
            dtmeeting.TableName = "meeting";
            ds.Tables.Add(dtmeeting.Copy());
            dtlog.TableName = "meetinglog";
            ds.Tables.Add(dtlog.Copy());
            dtemp.TableName = "meetingprogress";
            ds.Tables.Add(dtemp.Copy());
            // The key PROGRESS plus the meeting id matches the x parameter built in Regcontrols,
            // which URL-encodes the same id.
            string spars = "PROGRESS" + this.TBmeeting_idm.Text;
            Sysmis.Special.Report.XmlData.SaveTempFile2(ds, spars);
        }
        private void Regcontrols()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(this.Page, "完成进度");
            string param = "000011";
            string p = "Meeting";
            string j = "PROGRESS";
            string x = "PROGRESS" + HttpUtility.UrlEncode(this.TBmeeting_idm.Text);       //xmlname, URL-encoded
            // The tick count makes the query string differ on every rendering.
            string t = DateTime.Now.Ticks.ToString();
            string scriptStr = "ip=" + param + "&p=" + p + "&j=" + j + "&x=" + x + "&t=" + t;
            // The link uses the box value posted with this request, because Regcontrols runs in
            // Page_Load before any click handler.
            this.IBpdf.Attributes.Add("onclick", "window.open('http://print.example/reports/pub/print.jsp?" + scriptStr + "');return false;");

        }
    }
}
