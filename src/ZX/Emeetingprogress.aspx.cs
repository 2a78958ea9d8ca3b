/*
 * Edits the progress entries recorded against one meeting's agenda items and saves them as a
 * batch. The rows live in a working DataTable kept in ViewState: search loads them from the
 * meetingprogress table, grid clicks and the image buttons add, change or remove rows in memory
 * through the dtEdit helpers, and only Save writes to the database. Save calls a delete keyed on
 * the meeting id, inserts the whole working table, then writes the meeting, its log and its
 * progress rows to a temporary XML file keyed by meeting id. ItemIndex carries the selected row
 * between postbacks and also sets the seq_no of rows being added or edited.
 */
using Meeting.pubs;
using Sysmis.Common;
using Utility = Sysmis.Common.Utility;
using DataTables = Sysmis.Common.DataTables;
using Sysmis.Common.DataTables;
using Sysmis.Factory.BLL;
using Sysmis.Data;
using Sysmis.Common.Utility;
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Data.SqlClient;
using Sysmis.Special.Report;

namespace Meeting.ZX
{
    public partial class Emeetingprogress : Page
    {
        #region Property
        /// <summary>
        /// The three tables are held in ViewState so that in-memory edits survive postbacks until
        /// Save writes them.
        /// </summary>
        public DataTable dtMeeting
        {
            get { return (DataTable)ViewState["dtMeeting"]; }
            set { ViewState["dtMeeting"] = value; }
        }
        public DataTable dtMeetinglog
        {
            get { return (DataTable)ViewState["dtMeetinglog"]; }
            set { ViewState["dtMeetinglog"] = value; }
        }
        public DataTable dtMeetingprogress
        {
            get { return (DataTable)ViewState["dtMeetingprogress"]; }
            set { ViewState["dtMeetingprogress"] = value; }
        }
        /// <summary>
        /// Index of the selected or newly added row in dtMeetingprogress; the getter casts straight
        /// to int, so it relies on InitData having stored 0 on the first request.
        /// </summary>
        public int ItemIndex
        {
            get { return (int)ViewState["itemindex"]; }
            set { ViewState["itemindex"] = value; }
        }
        #endregion

        #region Page Handle
        protected void Page_Load(object sender, EventArgs e)
        {
            // Data and the row index are set up once; later postbacks work from what ViewState
            // holds.
            if (!IsPostBack) InitData();
            // Runs on every request, after a save as well, so the confirm prompts and readonly
            // fields are added each time the page is built.
            RegControls();
        }
        private void InitData()
        {
            Utility.Pages.setHeaderInfo(this.Page, "执行进度");
            HDdept_no.Value = MyCookies.getDept_no();
            HDemp_no.Value = MyCookies.getEmp_no();
            HDemp_name.Value = MyCookies.getEmp_name();
            // The table is loaded before ItemIndex is set, and the meeting fields are cleared only
            // afterwards, so this first query filters on whatever the meeting id box holds at load
            // time.
            GetDbData();
            ItemIndex = 0;
            ResetUIValues_meeting();
            ResetUIValues_meetingprogress();
        }
        private void GetDbData()
        {
            string fields = "*";
            string tb = "dbo.meetingprogress";
            // Single quotes are doubled before the text is placed in the filter, so an id such as
            // O'B becomes O''B inside the quotes.
            string where = "meeting_id = '" + TBmeeting_id_progress.Text.Replace("'", "''") + "'";
            dtMeetingprogress = new eTable("hs", tb).GetDataSet(fields, where);
        }
        #endregion

        #region Button Events
        protected void AgencyDetail_Click(object sender, ImageClickEventArgs e)
        {
            net2Ctrls.ImgBtn button = sender as net2Ctrls.ImgBtn;
            // Dispatches on the clicked button's ID; an ID not listed does nothing, but the button
            // state below is still reset to 0.
            switch (button.ID)
            {
                case "IBadd": { Detail_add(); break; }
                case "IBdel": { Detail_del(); break; }
                case "IBedit": { Detail_edit(); break; }
                case "IBeditcancel": { Detail_editcancel(); break; }
            }
            BtnState.SetBtnState4(this.Page, 0);
        }

        #region rest
        protected void IBRest_click(object sender, EventArgs e)
        {
            ResetUIValues_meeting();
            ResetUIValues_meetinglog();
            ResetUIValues_meetingprogress();
            // Only the rows are cleared, so the table keeps its columns and later adds still match
            // the grid's schema.
            dtMeetingprogress.Rows.Clear();
            BindGridView(dtMeetingprogress);
        }
        #endregion

        #region save
        protected void IBSave_Click(object sender, EventArgs e)
        {
            string ms = CheckMaster();
            // An empty working table stops the save here, before the delete below can run.
            if (ms != "") { Utility.Pages.Show(this.Page, ms); return; }
            // The key list from GetUIValues_key carries only meeting_id, so the delete is scoped
            // to the current meeting rather than to the selected row.
            new eTable("hs", "meetingprogress").Delete("seq_no", GetUIValues_key());
            int result = new eTable("hs", "meetingprogress").Insert(dtMeetingprogress);
            // A result of 0 or less leaves the page without any message; the grid, the XML file
            // and the controls are updated only after a positive insert count.
            if (result > 0)
            {
                try
                {
                    BindGridView(dtMeetingprogress);
                    SaveXml();
                    Utility.Pages.Show(this.Page, "保存成功!");
                    RegControls();
                }
                catch
                {
                    Utility.Pages.Show(this.Page, "保存失败!");
                }
            }
        }
        #endregion

        #region close
        protected void IBClose_click(object sender, EventArgs e)
        {
            // Reloads the parent window's page instead of this one.
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }
        #endregion

        #region Detail Grid Event
        protected void Detail_add()
        {
            string ms = AutoValidator.CheckValue(this.Page, "hs", "meetingprogress", GetUIvalues_meetingprogress());
            ms += CheckDetail();
            if (ms != "") Utility.Pages.Show(this.Page, ms);
            else
            {
                // ItemIndex is set to the row count before the values are read, so the new row's
                // seq_no is count + 1; with 2 rows it becomes 3.
                ItemIndex = dtMeetingprogress.Rows.Count;
                DataTables.dtEdit.Insert(dtMeetingprogress, GetUIvalues_meetingprogress());
                BindGridView(dtMeetingprogress);
                ResetUIValues_meetingprogress(); //重置文本框
            }
        }
        protected void Detail_del()
        {
            // Removes the row at ItemIndex, then passes seq_no to SetItemInt on the remaining rows
            // before the grid is rebound.
            dtMeetingprogress = DataTables.dtEdit.Delete(dtMeetingprogress, ItemIndex);
            DataTables.dtEdit.SetItemInt(dtMeetingprogress, "seq_no");
            BindGridView(dtMeetingprogress);
            ResetUIValues_meetingprogress(); //重置文本框
        }
        protected void Detail_edit()
        {
            string ms = AutoValidator.CheckValue(this.Page, "hs", "meetingprogress", GetUIvalues_meetingprogress_update());
            ms += CheckDetail();
            if (ms != "") Utility.Pages.Show(this.Page, ms);
            else
            {
                // Replaces the row at ItemIndex with a DataRow built from the same table's schema;
                // seq_no is written again as ItemIndex + 1.
                dtMeetinglog = DataTables.dtEdit.Update(dtMeetingprogress, ItemIndex, GetUIvalues_meetingprogress_update());
                BindGridView(dtMeetingprogress);
                ResetUIValues_meetingprogress(); //重置文本框
            }
        }
        protected void Detail_editcancel()
        {
            ResetUIValues_meetingprogress(); //重置文本框
        }
        #endregion
        #endregion

        #region UI Editor
        /// <summary>
        /// The meeting and meetinglog helpers fill or read the header fields shown above the
        /// progress grid.
        /// </summary>
        private SortedList GetUIvalues_meeting()
        {
            SortedList dr = new SortedList();
            dr["meeting_id"] = TBmeeting_id_progress.Text;
            dr["meet_name"] = TBmeet_name.Text;
            return dr;
        }
        private void SetUIValues_meeting(DataRow dr)
        {
            TBmeeting_id_progress.Text = dr["meeting_id"].ToString();
            TBmeet_name.Text = dr["meet_name"].ToString();
        }
        private void ResetUIValues_meeting()
        {
            TBmeeting_id_progress.Text = "";
            TBmeet_name.Text = "";
        }
        private SortedList GetUIvalues_meetinglog()
        {
            SortedList dr = new SortedList();
            dr["meeting_id"] = TBmeeting_id_progress.Text;
            dr["item_no"] = TBitem_no.Text;
            dr["content"] = TBcontent.Text;
            dr["dept_name"] = TBdept_name.Text;
            return dr;
        }
        private void SetUIValues_meetinglog(DataRow dr)
        {
            TBmeeting_id_progress.Text = dr["meeting_id"].ToString();
            TBitem_no.Text = dr["item_no"].ToString();
            TBcontent.Text = dr["content"].ToString();
            TBdept_name.Text = dr["dept_name"].ToString();
            TBemp_no_log.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
        }
        /// <summary>
        /// Clears only the four fields it reads; the employee boxes are cleared by
        /// ResetUIValues_meetingprogress.
        /// </summary>
        private void ResetUIValues_meetinglog()
        {
            TBmeeting_id_progress.Text = "";
            TBitem_no.Text = "";
            TBcontent.Text = "";
            TBdept_name.Text = "";
        }
        private SortedList GetUIvalues_meetingprogress()
        {
            SortedList dr = new SortedList();
            dr["meeting_id"] = TBmeeting_id_progress.Text;
            dr["item_no"] = TBitem_no.Text;
            // seq_no is one-based while ItemIndex is zero-based; Convert.ToInt16 throws once
            // ItemIndex + 1 exceeds 32767.
            dr["seq_no"] = Convert.ToInt16(ItemIndex + 1);
            dr["progress"] = TBprogress.Text;
            dr["emp_no"] = TBemp_no_log.Text;
            dr["emp_name"] = TBemp_name.Text;
            return dr;
        }
        private DataRow GetUIvalues_meetingprogress_update()
        {
            // NewRow gives a row with the working table's columns but does not add it to the
            // table.
            DataRow dr = dtMeetingprogress.NewRow();
            dr["meeting_id"] = TBmeeting_id_progress.Text;
            dr["item_no"] = TBitem_no.Text;
            dr["seq_no"] = Convert.ToInt16(ItemIndex + 1);
            dr["progress"] = TBprogress.Text;
            dr["emp_no"] = TBemp_no_log.Text;
            dr["emp_name"] = TBemp_name.Text;
            return dr;
        }
        private void SetUIValues_meetingprogress(DataRow dr)
        {
            TBprogress.Text = dr["progress"].ToString();
            TBemp_no_log.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
        }
        private void ResetUIValues_meetingprogress()
        {
            TBprogress.Text="";
            TBemp_no_log.Text="";
            TBemp_name.Text="";
        }
        private SortedList GetUIValues_key()
        {
            SortedList dr = new SortedList();
            dr["meeting_id"] = TBmeeting_id_progress.Text;
            return dr;
        }
        private string CheckMaster(){
            // Returns a message only for an empty working table; an empty string means the save
            // may go ahead.
            if (dtMeetingprogress.Rows.Count == 0) return "没有明细，不能保存！";
            else return "";
        }
        /// <summary>
        /// Returns an empty string, so the field checks rest on AutoValidator alone.
        /// </summary>
        private string CheckDetail()
        {
            return "";
        }
        private string CheckDetailadd()
        {
            return "";
        }
        #endregion

        #region GridView Events
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Hover colouring and the hand cursor are applied in the browser and need no
                // postback.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                // A row click posts back to the GridViewRow link button with GVR and the row
                // index, such as GVR2; a right click on the first cell sends DEL with the index
                // instead.
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");
            }
        }
        protected void GridViewRow_Click(object sender, EventArgs e)
        {
            // The argument comes from the script added in GVdetail_RowDataBound, a three-letter
            // prefix followed by a row index.
            string eventArgument = Request.Params[postEventArgumentID].ToString();//注意：返回值由js脚本提供
            // Skips the prefix, so GVR2 gives ItemIndex 2; the grid index is used directly as the
            // working table's row index.
            ItemIndex = Convert.ToInt16(eventArgument.Substring(3));
            if (eventArgument.Contains("GVR"))
            {
                // Only the progress and employee fields are loaded from the row, and button state
                // 1 switches the buttons to editing.
                SetUIValues_meetingprogress(dtMeetingprogress.Rows[ItemIndex]);
                BtnState.SetBtnState4(this.Page, 1);
            }
            if (eventArgument.Contains("DEL"))
            {
                // Same steps as Detail_del, plus resetting the buttons to state 0, since a
                // right-click delete arrives without passing through AgencyDetail_Click.
                dtMeetingprogress = DataTables.dtEdit.Delete(dtMeetingprogress, ItemIndex);
                DataTables.dtEdit.SetItemInt(dtMeetingprogress, "seq_no");
                BindGridView(dtMeetingprogress);
                ResetUIValues_meetingprogress(); //重置文本框
                BtnState.SetBtnState4(this.Page, 0);
            }
        }
        private void BindGridView(DataTable dt)
        {
            GVdetail.DataSource = dt;
            GVdetail.DataBind();
        }
        #endregion

        #region Other
        private void RegControls()
        {
            net2Ctrls.ImgBtn button = (net2Ctrls.ImgBtn)Page.FindControl("IBdelete");
            if (button != null) button.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            button = (net2Ctrls.ImgBtn)Page.FindControl("IBdel");
            if (button != null) button.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            // These fields are filled from lookups and rows, so typing in the browser is blocked.
            TBitem_no.Attributes.Add("readonly","readonly");
            TBmeet_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_name.Attributes.Add("readonly", "readonly");
            TBcontent.Attributes.Add("readonly", "readonly");
        }
        #endregion

        #region 保存xml文件
        private void SaveXml()
        {
            // Every table read below is filtered on the same meeting id, with single quotes
            // doubled.
            string workid = "meeting_id='" + TBmeeting_id_progress.Text.Replace("'", "''") + "'";
            DataTable dt0 = new eTable("hs", "meeting").NewTable();
            dt0 = new eTable("hs", "meeting").GetDataSet(workid);
            DataTable dt1 = new eTable("hs", "meetinglog").NewTable();
            dt1 = new eTable("hs", "meetinglog").GetDataSet(workid);
            DataTable dt2 = new eTable("hs", "meetingprogress").NewTable();
            dt2 = new eTable("hs", "meetingprogress").GetDataSet(workid);
            DataSet ds = new DataSet();
            dt0.TableName = "meeting";
            // Copies are added because a DataTable can belong to only one DataSet at a time.
            ds.Tables.Add(dt0.Copy());
            dt1.TableName = "meetinglog";
            ds.Tables.Add(dt1.Copy());
            dt2.TableName = "meetingprogress";
            ds.Tables.Add(dt2.Copy());
            // The file key is the prefix joined to the raw meeting id, so id M01 gives
            // PROGRESSM01.
            string xmlKey = "PROGRESS" + TBmeeting_id_progress.Text;
            XmlData.SaveTempFile2(ds, xmlKey);
        }
        private string GetSummary()
        {
            return "执行进度";
        }
        #endregion

        #region 查询
        protected void IBSearch_click(object sender, EventArgs e)
        {
            // The first query matches both the meeting id and the agenda item number, with quotes
            // doubled in each.
            string where = "meeting_id='" + TBmeeting_id_progress.Text.Replace("'", "''")
                         + "'and item_no='" + TBitem_no.Text.Replace("'", "''") + "'";
            DataTable dt1;
            dt1 = new DataTable();
            dt1 = new eTable("hs", "meetingprogress").GetDataSet("meeting_id,item_no,seq_no,progress,emp_no,emp_name", where);
            // The chosen agenda item's rows are read first; the meeting's rows below replace them.
            dtMeetingprogress = dt1.Copy();
            // The grid is bound here only when the item has rows.
            if (dtMeetingprogress.Rows.Count > 0 )
            {                
                BindGridView(dtMeetingprogress);
            }
            string where1 = "meeting_id='" + TBmeeting_id_progress.Text.Replace("'", "''") + "'";
            DataTable dt2;
            dt2 = new DataTable();
            dt2 = new eTable("hs", "meetingprogress").GetDataSet("meeting_id,item_no,seq_no,progress,emp_no,emp_name", where1);
            // The working table and the grid both hold all of the meeting's rows, so row clicks,
            // edits and saves act on the rows shown.
            dtMeetingprogress = dt2.Copy();
            BindGridView(dtMeetingprogress);
        }
        #endregion


    }
}
