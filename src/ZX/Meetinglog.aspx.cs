/*
 * Edits the detail entries of one meeting in memory and writes them to the meetinglog table only
 * on save. The first request reads the meeting id from request value a, loads the meeting and its
 * detail rows into view-state tables, and binds the detail grid. The add, edit, delete and cancel
 * buttons all go through AgencyDetail_Click to change dtMeetinglog. Grid clicks arrive through
 * GridViewRow_Click, which sets ItemIndex, and edit and delete act on that index. Save refuses an
 * empty list, then deletes by meeting_id, inserts the whole table and writes an XML snapshot
 * through SaveXml.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections;
using System.Data;
using System.IO;
using Sysmis.Data;
using Sysmis.Factory.BLL;
using Sysmis.Special;
using Sysmis.Special.Report;

namespace Meeting.ZX
{
    /// <summary>
    /// 会议记录
    /// </summary>
    public partial class Meetinglog : System.Web.UI.Page
    {
        #region UI属性
        /// <summary>
        /// 主表的值
        /// </summary>
        public DataTable dtMeeting
        {
            set { this.ViewState["dtMeeting"] = value; }
            get { return this.ViewState["dtMeeting"] as DataTable; }
        }
        /// <summary>
        /// 会议人员的值
        /// </summary>
        public DataTable dtMeetingemp
        {
            set { this.ViewState["dtMeetingemp"] = value; }
            get { return this.ViewState["dtMeetingemp"] as DataTable; }
        }
        /// <summary>
        /// 明细的值
        /// </summary>
        public DataTable dtMeetinglog
        {
            // Held in view state, so every add, edit or delete works on the copy from the previous
            // response until a save writes it out.
            set { this.ViewState["dtMeetinglog"] = value; }
            get { return this.ViewState["dtMeetinglog"] as DataTable; }
        }
        public string Subject
        {
            set { this.ViewState["subject"] = value; }
            get { return this.ViewState["subject"] as string; }
        }
        /// <summary>
        /// 会议主题
        /// </summary>
        public string Meet_name
        {
            set { this.ViewState["meet_name"] = value; }
            get { return this.ViewState["meet_name"] as string; }
        }
        /// <summary>
        /// 会议日期
        /// </summary>
        public string Date_meeting
        {
            set { this.ViewState["date_meeting"] = value; }
            get { return this.ViewState["date_meeting"] as string; }
        }
        /// <summary>
        /// 邮件附件路径
        /// </summary>
        public string Paths
        {
            set { this.ViewState["paths"] = value; }
            get { return this.ViewState["paths"] as string; }
        }
        /// <summary>
        /// 明细选中的行
        /// </summary>
        public int ItemIndex
        {
            set { this.ViewState["itemindex"] = value; }
            // Holds the index of the last clicked grid row, or the row count just before an add.
            // The cast needs a stored value, which InitData supplies as 0.
            get { return (int)this.ViewState["itemindex"] ; }
        }
        /// <summary>
        /// 提交人的职工信息
        /// </summary>
        public DataTable dtUserinfo
        {
            set { this.ViewState["dtUserinfo"] = value; }
            get { return this.ViewState["dtUserinfo"] as DataTable; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            // Only the first request loads from the database. RegControls runs on every request
            // and also sets the read-only attributes.
            if (!IsPostBack) InitData();
            RegControls();
        }

        #region 从cookies文件取得所有用户组织连接数据
        /// <summary>
        /// 表初始
        /// </summary>
        private void InitData()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(this.Page, "会议记录");
       
            HDdept_no.Value = Meeting.pubs.MyCookies.getDept_no();
            HDemp_no.Value = Meeting.pubs.MyCookies.getEmp_no();
            // The user's department, employee number and name come from cookies into hidden
            // fields.
            HDemp_name.Value = Meeting.pubs.MyCookies.getEmp_name();
            // Request value a supplies the meeting id; without it, ToString on the null value
            // throws.
            TBmeeting_idm.Text = Request["a"].ToString();

            GetDbData();

         
            ItemIndex = 0;
            ResetUIValues_meetinglog();
        }
        #endregion

        #region 取单据资料

        /// <summary>
        /// Loads the meeting and its detail rows for the id in TBmeeting_idm, doubling single
        /// quotes inside the SQL literal, and binds the detail to the grid. When no meeting row is
        /// found, the text boxes keep what they had.
        /// </summary>
        private void GetDbData()
        {
       
            string sqlFields = "*", tbName = "dbo.meeting",
                   sqlFilter = "meeting_id = '" + TBmeeting_idm.Text.Replace("'", "''") + "'";

            dtMeeting = new eTable("hs", tbName).GetDataSet(sqlFields, sqlFilter);

            sqlFields = "*";
            tbName = "dbo.meetinglog";
            sqlFilter = "meeting_id = '" + TBmeeting_idm.Text.Replace("'", "''") + "'";
            dtMeetinglog = new eTable("hs", tbName).GetDataSet(sqlFields, sqlFilter);
            BindGridView(dtMeetinglog);

            if (dtMeeting != null && dtMeeting.Rows.Count > 0)
                SetUIValues_meeting(dtMeeting.Rows[0]);
        }

        #endregion

        #region 按扭事件
        /// <summary>
        /// 按钮事件
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">ImageClickEventArgs</param>
        protected void AgencyDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Every detail button shares this handler and is told apart by its control ID. An ID
            // not listed changes nothing but still resets the button state to 0.
            net2Ctrls.ImgBtn imgbtn = sender as net2Ctrls.ImgBtn;
            switch (imgbtn.ID)
            {
                case "IBadd":
                    Detail_add();  //增加记录
                    break;
                case "IBdel":
                    Detail_del();  //删除记录
                    break;
                case "IBedit":
                    Detail_edit(); //修改记录
                    break;
                case "IBeditcancel":
                    Detail_editcancel(); //取消修改
                    break;
            }
            Meeting.pubs.BtnState.SetBtnState4(this.Page, 0);
        }
        /// <summary>
        /// Clears the meeting and entry fields and empties dtMeetinglog in memory only; the
        /// database is untouched until a save.
        /// </summary>
        protected void IBRest_click(object sender, System.EventArgs e)
        {
            ResetUIValues_meeting();
            ResetUIValues_meetinglog();
            dtMeetinglog.Rows.Clear();

            BindGridView(dtMeetinglog);
        }
        protected void IBClose_click(object sender, System.EventArgs e)
        {
            // Writes a script that reloads the parent window's page.
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }

        protected void IBSave_click(object sender, System.EventArgs e)
        {
            string strMessage = CheckMaster();

            // CheckMaster stops a save when dtMeetinglog has no rows.
            if (strMessage != "")
            {
                Sysmis.Common.Utility.Pages.Show(this.Page, strMessage);
                return;
            }

            eTable et1 = new eTable("hs", "meetinglog");
            // A delete keyed by meeting_id runs before the whole in-memory table is inserted, so
            // the stored detail is rewritten from dtMeetinglog rather than updated row by row.
            et1.Delete("item_no", GetUIValues_key());

            eTable et = new eTable("hs", "meetinglog");
            int result = et.Insert(this.dtMeetinglog);
            // When the insert reports no rows, nothing further happens and no message is shown.
            if (result > 0)
            {
                // SaveXml rereads the tables from the database, so it must run after the insert. A
                // failure there, such as the file-name check, shows the failure message after the
                // rows have already been written.
                try
                {
                    //创建XML文件
                    BindGridView(dtMeetinglog);
                    SaveXml();
                    Sysmis.Common.Utility.Pages.Show(this.Page, "保存成功!");

                    ResetUIValues_meetinglog();
                    RegControls();
                }
                catch
                {
                    Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
                }
            }
        }
        /// <summary>
        /// 查询
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">EventArgs</param>
        protected void IBSearch_click(object sender, System.EventArgs e)
        {
        }

        #endregion

        #region 明細資料處理
        /// <summary>
        /// 增加记录到明细
        /// </summary>
        protected void Detail_add()
        {
            // The entry is checked against the meetinglog columns by AutoValidator.CheckValue;
            // CheckDetail adds nothing because it returns an empty string.
            string strMessage = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetinglog", GetUIvalues_meetinglog());
            strMessage += CheckDetail();
            if (strMessage != "") Sysmis.Common.Utility.Pages.Show(this.Page, strMessage);
            else
            {
                // ItemIndex is set to the current count before the list is built, so item_no
                // becomes the count plus one: with two rows, the new one gets 3.
                ItemIndex = dtMeetinglog.Rows.Count;
                Sysmis.Common.DataTables.dtEdit.Insert(this.dtMeetinglog, GetUIvalues_meetinglog());
                BindGridView(dtMeetinglog);
                ResetUIValues_meetinglog();
            }
        }
        /// <summary>
        /// 刪除明细记录
        /// </summary>
        protected void Detail_del()
        {
            // Removes the row at ItemIndex, which is the last clicked or last added row, calls
            // SetItemInt on item_no and rebinds. Only memory changes here.
            dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetinglog, ItemIndex);
            Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetinglog, "item_no");
            BindGridView(dtMeetinglog);

            ResetUIValues_meetinglog();
        }
        /// <summary>
        /// 修改明细记录
        /// </summary>
        protected void Detail_edit()
        {
            // Replaces the row at ItemIndex with one built from the inputs; its item_no is
            // ItemIndex plus one.
            string strMessage = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetinglog", GetUIvalues_meetinglog_update());
            strMessage += CheckDetail();
            if (strMessage != "") Sysmis.Common.Utility.Pages.Show(this.Page, strMessage);
            else
            {
                dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Update(dtMeetinglog, ItemIndex, GetUIvalues_meetinglog_update());
                BindGridView(dtMeetinglog);
                ResetUIValues_meetinglog();
            }
        }
        /// <summary>
        /// 取消修改明细记录
        /// </summary>
        protected void Detail_editcancel()
        {
            ResetUIValues_meetinglog();
        }
        #endregion

        #region 將UI的值集中放置在 SortedList (swValues) 中

        #region 表单单值处理
        /// <summary>
        /// 将UI的值集中放置在 SortedList (swValues) 中
        /// </summary>
        /// <returns></returns>
        private SortedList GetUIvalues_meeting()
        {
            // Gathers the master columns, most of them from hidden fields rather than visible
            // inputs.
            SortedList swValues = new SortedList();
            swValues["meeting_id"] = TBmeeting_idm.Text;
            swValues["meet_name"] = TBmeet_name.Text;
            swValues["meet_id"] = HDmeet_id.Value;
            swValues["meet_py"] = HDmeet_py.Value;
            swValues["presider"] = HDpresider.Value;
            swValues["periods"] = HDperiods.Value;
            swValues["grade"] = HDgrade.Value;
            swValues["hold"] = HDhold.Value;
            swValues["place"] = HDplace.Value;
            swValues["date_meeting"] = HDdate_meeting.Value;
            swValues["emp_entry"] = HDemp_entry.Value;
            swValues["remark"] = HDremark.Value;
            return swValues;
        }

        /// <summary>
        /// 将 DataRow 中的值赋给 UI
        /// </summary>
        /// <param name="dr">DataRow</param>
        private void SetUIValues_meeting(DataRow dr)
        {
            // Only the id and name are shown; the other master columns are not copied to the form.
            TBmeeting_idm.Text = dr["meeting_id"].ToString();
            TBmeet_name.Text = dr["meet_name"].ToString();
        }

        /// <summary>
        /// 清除 UI 中之值
        /// </summary>
        private void ResetUIValues_meeting()
        {
            TBmeeting_idm.Text = "";
            TBmeet_name.Text = "";
        }
        #endregion

        #region 明细单值处理
        /// <summary>
        /// 将UI的值集中放置在 SortedList (swValues) 中
        /// </summary>
        /// <returns></returns>
        private SortedList GetUIvalues_meetinglog()
        {
            SortedList swValues = new SortedList();

            swValues["meeting_id"] = TBmeeting_idm.Text;
            // item_no is converted to Int16, so an ItemIndex above 32766 throws OverflowException.
            swValues["item_no"] = System.Convert.ToInt16(ItemIndex + 1);
            swValues["content"] = TBcontent.Text;
            swValues["emp_no"] = TBemp_no_log.Text;
            swValues["emp_name"] = TBemp_name.Text;
            swValues["dept_no"] = TBdept_no.Text;
            swValues["dept_name"] = TBdept_name.Text;
            // hasten is the selected radio value; ResetUIValues_meetinglog selects 1 after each
            // clear.
            swValues["hasten"] = RBLhasten.SelectedValue;
            return swValues;
        }

        private DataRow GetUIvalues_meetinglog_update()
        {
            // NewRow gives a row with dtMeetinglog's columns but does not add it to the table; the
            // row is passed to dtEdit.Update together with ItemIndex.
            DataRow dr = dtMeetinglog.NewRow();
            dr["meeting_id"] = TBmeeting_idm.Text;
            dr["item_no"] = System.Convert.ToInt16(ItemIndex + 1);
            dr["content"] = TBcontent.Text;
            dr["emp_no"] = TBemp_no_log.Text;
            dr["emp_name"] = TBemp_name.Text;
            dr["dept_no"] = TBdept_no.Text;
            dr["dept_name"] = TBdept_name.Text;
            dr["hasten"] = RBLhasten.SelectedValue;
            return dr;
        }
        /// <summary>
        /// 将 DataRow 中的值赋给 UI
        /// </summary>
        /// <param name="dr">DataRow</param>
        private void SetUIValues_meetinglog(DataRow dr)
        {
            TBcontent.Text = dr["content"].ToString();
            TBemp_no_log.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
            TBdept_no.Text = dr["dept_no"].ToString();
            TBdept_name.Text = dr["dept_name"].ToString();
            // Setting SelectedValue to a value not in the list throws, so a stored hasten must
            // match one of the radio items.
            RBLhasten.SelectedValue = dr["hasten"].ToString();

        }

        /// <summary>
        /// 清除 UI 中之值
        /// </summary>
        private void ResetUIValues_meetinglog()
        {
            TBcontent.Text = "";
            TBemp_no_log.Text = "";
            TBemp_name.Text = "";
            TBdept_no.Text = "";
            TBdept_name.Text = "";
            // Clearing selects hasten 1, which the grid shows as 是.
            RBLhasten.SelectedValue = "1";
        }
        #endregion

        #region 主键的值处理
        /// <summary>
        /// 将UI的值集中放置在 SortedList (swValues) 中
        /// </summary>
        /// <returns></returns>
        private SortedList GetUIValues_key()
        {
            SortedList swValues = new SortedList();
            // Key list holding only meeting_id, used by the delete before each save.
            swValues["meeting_id"] = TBmeeting_idm.Text;
            return swValues;
        }
        #endregion
        #endregion

        #region 显示检查条件


        /// <summary>
        /// 整体数据检查
        /// </summary>
        /// <returns></returns>
        private string CheckMaster()
        {
            // Save requires at least one detail row; otherwise this message is returned and shown.
            if (dtMeetinglog.Rows.Count==0)
                return "没有明细，不能保存！";
            else return "";
        }
        /// <summary>
        /// 检查 CheckDetail
        /// </summary>
        /// <returns></returns>
        private string CheckDetail()
        {
            return "";
        }
        /// <summary>
        /// 检查 CheckDetailadd
        /// </summary>
        /// <returns></returns>
        private string CheckDetailadd()
        {
            return "";
        }

        #endregion
        #region 在 GridView 中填入资料

        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                // A row click posts back GVR plus the index, and a right-click on the first cell
                // posts DEL plus the index.
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");

                // The seventh cell holds hasten: 1 becomes 是 and anything else becomes 否.
                e.Row.Cells[6].Text = e.Row.Cells[6].Text == "1" ? "是" : "否";

    
            }
        }

        protected void GridViewRow_Click(object sender, EventArgs e)
        {
            // postEventArgumentID is Page's name for the posted __EVENTARGUMENT field carrying
            // that argument.
            string indexer = Request.Params[postEventArgumentID].ToString();

            // The three-letter prefix is dropped and the rest parsed, so DEL3 gives ItemIndex 3. A
            // non-numeric remainder throws FormatException.
            ItemIndex = System.Convert.ToInt16(indexer.Substring(3));
            if (indexer.Contains("GVR"))
            {
                // A normal click loads that row into the inputs and sets button state 1, so edit
                // and delete then act on this index.
                SetUIValues_meetinglog(dtMeetinglog.Rows[ItemIndex]);
                Meeting.pubs.BtnState.SetBtnState4(this.Page, 1);
            }

            if (indexer.Contains("DEL"))
            {
                // A right-click removes the row and calls SetItemInt on item_no in memory only;
                // the database changes on the next save.
                dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetinglog, ItemIndex);
                Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetinglog, "item_no");
                BindGridView(dtMeetinglog);

                ResetUIValues_meetinglog();
                Meeting.pubs.BtnState.SetBtnState4(this.Page, 0);
            }
        }

        /// <summary>
        /// Binding again after each change keeps the grid in step with the view-state table.
        /// </summary>
        private void BindGridView(DataTable dt)
        {
            this.GVdetail.DataSource = dt;
            this.GVdetail.DataBind();
        }

        #endregion

        #region 设定检查控件

        /// <summary>
        /// 设定检查控件
        /// </summary> 
        private void RegControls()
        {

            //----------------------------登录单删除 与 明细删除 时要求确认
            net2Ctrls.ImgBtn tbu = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdelete");
            if (tbu != null)
                ((WebControl)tbu).Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            tbu = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdel");
            if (tbu != null)
                ((WebControl)tbu).Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            // The name, employee name and department number boxes are marked readonly in the HTML
            // on every request.
            TBmeet_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_no.Attributes.Add("readonly", "readonly");
        }

        #endregion
        #region 明細資料保存XML檔
        /// <summary>
        /// 写入XML
        /// </summary>
        private void SaveXml()
        {
            // Collects the meeting, its attendee names and its stored detail rows into one DataSet
            // named after the meeting id and hands it to XmlData.SaveTempFile2.
            string col = "emp_name,meeting_id";

            string table1 = "meeting";
            string table2 = "meetingemp";
            string table3 = "meetinglog";
            string where = "meeting_id='" + TBmeeting_idm.Text.Replace("'", "''") + "'";

            DataTable dtmeeting = new eTable("hs", table1).NewTable();
            dtmeeting = new eTable("hs", table1).GetDataSet(where);

            DataTable dtmeetingemp = new DataTable();
            dtmeetingemp = new eTable("hs", table2).GetDataSet(col, where);

            DataTable dtmeetinglog = new eTable("hs", table3).NewTable();
            dtmeetinglog = new eTable("hs", table3).GetDataSet(where);

            string emp_name = "";
            // Names are joined with a trailing comma, so A and B become "A,B,". The result
            // overwrites the first attendee row's emp_name only.
            for (int i = 0; i < dtmeetingemp.Rows.Count; i++)
            {
                emp_name += dtmeetingemp.Rows[i]["emp_name"].ToString() + ",";

            }
            if (dtmeetingemp.Rows.Count > 0)
                dtmeetingemp.Rows[0]["emp_name"] = emp_name;
            DataSet ds = new DataSet();
            dtmeeting.TableName = "meeting";
            // Copies are added because a DataTable can belong to only one DataSet at a time.
            ds.Tables.Add(dtmeeting.Copy());
            dtmeetinglog.TableName = "meetinglog";
            ds.Tables.Add(dtmeetinglog.Copy());
            dtmeetingemp.TableName = "meetingemp";
            ds.Tables.Add(dtmeetingemp.Copy());
            // The file name is LOG, then the id, then MEETING. An id containing any character from
            // Path.GetInvalidFileNameChars throws ArgumentException before anything is written.
            string fileName = "LOG" + TBmeeting_idm.Text + "MEETING";
            if (fileName.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
                throw new ArgumentException("meeting_id");

            XmlData.SaveTempFile2(ds, fileName);
        }
        #endregion
        #region 查询并显示资料
        /// <summary>
        /// AgencySearch_state: 0 初始化
        ///                     1 有记录
        ///                     2 无记录
        /// </summary>
        /// <param name="dtMaster">DataTable</param>
        private int Agency_search_state(DataTable dtMaster)
        {
            // Returns 0 for every table passed in.
            return 0;
        }
        #endregion


        #region 设定打印


        private string GetSummary()
        {
                // Fixed title text, the same as the page header set in InitData.
                return "会议记录";
        }


        #endregion

    }
}
