/*
 * Edits the numbered item list (meetinglog rows) of one meeting, whose id arrives in the request
 * value a. The first load reads the meeting and its items; when the meeting has none, the items of
 * the latest earlier meeting with the same name are copied in and re-pointed at this meeting.
 * Every item edit acts on a DataTable kept in ViewState, and ItemIndex carries the chosen row
 * between postbacks. Grid clicks post GVR or DEL arguments to GridViewRow_Click, and the item
 * buttons go through AgencyDetail_Click. Saving replaces the stored items for the meeting with
 * that table, then writes meeting, attendee and item data to an XML temp file.
 */
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Sysmis.Factory.BLL;
using Sysmis.Data;

namespace Meeting.ZX
{
    public partial class Emeetingdel : System.Web.UI.Page
    {

        /// <summary>
        /// 对应Meeting表
        /// </summary>
        public DataTable dtMeeting
        {
            get { return (DataTable)ViewState["dtMeeting"]; }
            set { ViewState["dtMeeting"] = value; }
        }

        /// <summary>
        /// Holds the item list being edited across postbacks; add, edit, delete and reset change
        /// only this copy, and only IBSave_click writes it to the database.
        /// </summary>
        public DataTable dtMeetinglog
        {
            get { return (DataTable)ViewState["dtMeetinglog"]; }
            set { ViewState["dtMeetinglog"] = value; }
        }

        public string Subject
        {
            get { return (string)ViewState["subject"]; }
            set { ViewState["subject"] = value; }
        }

        public String Meet_name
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

        /// <summary>
        /// 当前分录的项次
        /// </summary>
        public int ItemIndex
        {
            // Zero-based position of the selected item row in dtMeetinglog; InitData sets it to 0
            // on the first load, because the unboxing cast fails while the ViewState entry is
            // still missing.
            get { return (int)ViewState["itemindex"]; }
            set { ViewState["itemindex"] = value; }
        }
        public DataTable dtUserinfo
        {
            get { return (DataTable)ViewState["dtUserinfo"]; }
            set { ViewState["dtUserinfo"] = value; }
        }

        #region Page_Load
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Only the first request loads from the database; on postbacks the tables come
                // back from ViewState, and reloading here would throw away unsaved item edits.
                InitData();
            }
            // Runs on every request, postbacks included, so the confirm prompts and read-only
            // attributes are present on each rendering.
            RegControls();
        }

        private void InitData()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(this.Page, "会议记录");
            HDdept_no.Value = Meeting.pubs.MyCookies.getDept_no();
            HDemp_no.Value = Meeting.pubs.MyCookies.getEmp_no();
            HDemp_name.Value = Meeting.pubs.MyCookies.getEmp_name();
            // The page needs a request value named a (query string, form, cookie or server
            // variable); without it ToString throws.
            TBmeeting_idm.Text = Request["a"].ToString();
            GetDbData();
            ItemIndex = 0;
        }
        #endregion
        #region DB相关操作
        /// <summary>
        /// 读数据库
        /// </summary>
        private void GetDbData()
        {
            string colsName = "*";
            string tableName = "dbo.meeting";
            string searchStr = "meeting_id = '" + TBmeeting_idm.Text.Replace("'", "''") + "'";

            dtMeeting = new eTable("hs", tableName).GetDataSet(colsName, searchStr);

            string colsNamelog = "*";
            string tableNamelog = "dbo.meetinglog";  
            string searchStrlog = "meeting_id = '" + TBmeeting_idm.Text.Replace("'", "''") + "'";

            dtMeetinglog = new eTable("hs", tableNamelog).GetDataSet(colsNamelog, searchStrlog);

            // Fills the id and name boxes from the first meeting row; the fallback query below
            // filters on TBmeet_name, so it depends on this step having run.
            if (dtMeeting != null && dtMeeting.Rows.Count > 0) SetUIValues_meeting(dtMeeting.Rows[0]);

            if (dtMeetinglog.Rows.Count > 0)
            {
                
                BindGridView(dtMeetinglog);
            }
            else
            {
                // Finds meetings whose name starts with this meeting's name and whose date is
                // before today; the order by clause rides along in the filter string, so the most
                // recent of them comes first.
                string searchStr1 = "meet_name like'" + TBmeet_name.Text.Replace("'", "''") + "%'and date_meeting" + " <'" + System.DateTime.Today + "'order by date_meeting desc";
                DataTable dtmeeting = new DataTable();
                dtmeeting = new eTable("hs", "meeting").GetDataSet("meeting_id,meet_name,date_meeting", searchStr1);
                // No earlier meeting of that name: the minutes start empty.
                if (dtmeeting.Rows.Count == 0) return;
                string searchStr2 = "meeting_id ='" + dtmeeting.Rows[0]["meeting_id"].ToString().Replace("'", "''") + "'";
                DataTable dtmeetinglog1 = new DataTable();
                dtmeetinglog1 = new eTable("hs", "meetinglog").GetDataSet("meeting_id, item_no,content,emp_no,emp_name,dept_no,dept_name,hasten", searchStr2);
                dtMeetinglog = dtmeetinglog1.Copy();
                for (int i = 0; i < dtMeetinglog.Rows.Count; i++)
                {
                    // Each copied row is re-pointed to the current meeting id, so a later save
                    // stores it under this meeting; until then the copies exist only in ViewState.
                    dtMeetinglog.Rows[i]["meeting_id"] = TBmeeting_idm.Text;
                }
                BindGridView(dtMeetinglog);
            }
           
        }
        #endregion
        #region 按钮方法
        protected void AgencyDetail_Click(object sender, ImageClickEventArgs e)
        {
            net2Ctrls.ImgBtn ctrl = sender as net2Ctrls.ImgBtn;
            // Dispatches on the ID of the clicked image button; any other ID does nothing but
            // still reaches the button-state call below.
            switch (ctrl.ID)
            {
                case "IBadd":
                    Detail_add();
                    break;
                case "IBdel":
                    Detail_del();
                    break;
                case "IBedit":
                    Detail_edit();
                    break;
                case "IBeditcancel":
                    Detail_editcancel();
                    break;
            }
            // Button state 0 follows every item action, while GridViewRow_Click sets state 1 after
            // a row is selected for editing.
            Meeting.pubs.BtnState.SetBtnState4(this.Page, 0);
        }
        /// <summary>
        /// 复原
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IBRest_click(object sender, EventArgs e)
        {
            // Clears the header boxes, the entry fields and every in-memory item row; the database
            // is untouched, and CheckMaster then refuses to save the empty list.
            ResetUIValues_meeting();
            ResetUIValues_meetinglog();
            dtMeetinglog.Rows.Clear();
            BindGridView(dtMeetinglog);
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IBSave_click(object sender, EventArgs e)
        {

            // An empty string means the check passed; any other text is shown as the message, and
            // the save stops before the database is touched.
            string str = CheckMaster();
            if (str != "")
            {
                Sysmis.Common.Utility.Pages.Show(this.Page, str);
                return;
            }

            // The key list passed to Delete holds only meeting_id, so the stored items are removed
            // per meeting before the whole in-memory table is inserted, and rows removed in the
            // grid do not come back.
            new eTable("hs", "meetinglog").Delete("item_no",GetUIValues_key() );
            int x = new eTable("hs", "meetinglog").Insert(dtMeetinglog);
            // When Insert reports no rows, no message is shown and the grid is not rebound.
            if (x > 0)
            {


                try
                {
                    BindGridView(dtMeetinglog);
                    // SaveXml runs after the insert because it reads the items back from the
                    // database, not from dtMeetinglog; an exception here shows the failure message
                    // even though the rows are already stored.
                    SaveXml();
                    Sysmis.Common.Utility.Pages.Show(this.Page, "保存成功!");
                    RegControls();

                }
                catch
                {
                    Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
                }
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void IBClose_click(object sender, EventArgs e)
        {
            // Reloads the parent window through an inline script; nothing is saved first.
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }

        #endregion
        #region Detail控制项
        /// <summary>
        /// 分录增加方法
        /// </summary>
        protected void Detail_add()
        {
            // AutoValidator checks the entry values against the meetinglog table; its text and
            // CheckDetail's are concatenated, so any non-empty result blocks the add.
            string result = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetinglog", GetUIvalues_meetinglog());
            result += CheckDetail();
            if (result != "") Sysmis.Common.Utility.Pages.Show(this.Page, result);
            else
            {
                // ItemIndex must move to the row count before GetUIvalues_meetinglog is called
                // again, since item_no is ItemIndex + 1: with 3 rows, ItemIndex becomes 3 and the
                // new row gets item_no 4.
                ItemIndex = dtMeetinglog.Rows.Count;
                Sysmis.Common.DataTables.dtEdit.Insert(dtMeetinglog, GetUIvalues_meetinglog());
                BindGridView(dtMeetinglog);
                ResetUIValues_meetinglog();
            }
        }

        /// <summary>
        /// 分录删除方法
        /// </summary>
        protected void Detail_del()
        {
            // Removes the row at ItemIndex, then passes the item_no column to SetItemInt; the DEL
            // branch of GridViewRow_Click runs the same steps.
            dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetinglog, ItemIndex);
            Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetinglog, "item_no");
            BindGridView(dtMeetinglog);
            ResetUIValues_meetinglog();
        }

        /// <summary>
        /// 分录修改方法
        /// </summary>
        protected void Detail_edit()
        {
            string result = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetinglog", GetUIvalues_meetinglog_update());
            result += CheckDetail();
            if (result != "") Sysmis.Common.Utility.Pages.Show(this.Page, result);
            else
            {
                // Replaces the row at ItemIndex, which GridViewRow_Click set when the row was
                // clicked; the rebuilt row carries item_no ItemIndex + 1.
                dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Update(dtMeetinglog, ItemIndex, GetUIvalues_meetinglog_update());
                BindGridView(dtMeetinglog);
                ResetUIValues_meetinglog();
            }
        }

        /// <summary>
        /// 分录修改取消方法
        /// </summary>
        protected void Detail_editcancel()
        {
            ResetUIValues_meetinglog();
        }

        /// <summary>
        /// 取得对应meeting表的DBvalues
        /// </summary>
        /// <returns></returns>
        private SortedList GetUIvalues_meeting()
        {
            SortedList list = new SortedList();
            list["meeting_id"] = TBmeeting_idm.Text;
            list["meet_name"] = TBmeet_name.Text;
            list["meet_id"] = HDmeet_id.Value;
            list["meet_py"] = HDmeet_py.Value;
            list["presider"] = HDpresider.Value;
            list["periods"] = HDperiods.Value;
            list["grade"] = HDgrade.Value;
            list["hold"] = HDhold.Value;
            list["place"] = HDplace.Value;
            list["date_meeting"] = HDdate_meeting.Value;
            list["emp_entry"] = HDemp_entry.Value;
            list["remark"] = HDremark.Value;
            return list;
        }

        /// <summary>
        /// 设置对应meeting的UIvalues
        /// </summary>
        /// <param name="dr"></param>
        private void SetUIValues_meeting(DataRow dr)
        {
            TBmeeting_idm.Text = dr["meeting_id"].ToString();
            TBmeet_name.Text = dr["meet_name"].ToString();
        }

        /// <summary>
        /// 复原对应meeting的GetUIvalues
        /// </summary>
        private void ResetUIValues_meeting()
        {
            TBmeeting_idm.Text = "";
            TBmeet_name.Text = "";
        }
        private SortedList GetUIvalues_meetinglog()
        {
            SortedList list = new SortedList();
            list["meeting_id"] = TBmeeting_idm.Text;
            // item_no is the one-based position: ItemIndex 0 gives 1 and ItemIndex 4 gives 5;
            // Convert.ToInt16 throws OverflowException once the value passes 32767.
            list["item_no"] = Convert.ToInt16(ItemIndex + 1);
            list["content"] = TBcontent.Text;
            list["emp_no"] = TBemp_no_log.Text;
            list["emp_name"] = TBemp_name.Text;
            list["dept_no"] = TBdept_no.Text;
            list["dept_name"] = TBdept_name.Text;
            list["hasten"] = RBLhasten.SelectedValue;
            return list;
        }
        private DataRow GetUIvalues_meetinglog_update()
        {
            // NewRow gives a row with dtMeetinglog's columns that is not added to the table; it
            // only carries the entry values into dtEdit.Update.
            DataRow list = dtMeetinglog.NewRow();
            list["meeting_id"] = TBmeeting_idm.Text;
            list["item_no"] = Convert.ToInt16(ItemIndex + 1);
            list["content"] = TBcontent.Text;
            list["emp_no"] = TBemp_no_log.Text;
            list["emp_name"] = TBemp_name.Text;
            list["dept_no"] = TBdept_no.Text;
            list["dept_name"] = TBdept_name.Text;
            list["hasten"] = RBLhasten.SelectedValue;
            return list;
        }

        private void SetUIValues_meetinglog(DataRow dr)
        {
            TBcontent.Text = dr["content"].ToString();
            TBemp_no_log.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
            TBdept_no.Text = dr["dept_no"].ToString();
            TBdept_name.Text = dr["dept_name"].ToString();
            // Setting SelectedValue to a value that is not among RBLhasten's items throws
            // ArgumentOutOfRangeException.
            RBLhasten.SelectedValue = dr["hasten"].ToString();
        }

        private void ResetUIValues_meetinglog()
        {
            TBcontent.Text = "";
            TBemp_no_log.Text = "";
            TBemp_name.Text = "";
            TBdept_no.Text = "";
            TBdept_name.Text = "";
            RBLhasten.SelectedValue = "1";
        }
        private SortedList GetUIValues_key()
        {
            SortedList list = new SortedList();
            list["meeting_id"] = TBmeeting_idm.Text;
            return list;
        }

        #endregion
        #region CheckDetail
        private string CheckMaster()
        {
            // Because an empty list is refused here, and the delete in IBSave_click only runs
            // after this check, the stored items of a meeting cannot be cleared to zero from this
            // page.
            if (dtMeetinglog.Rows.Count == 0)
                return "没有明细，不能保存！";
            else return "";

        }
        private string CheckDetail()
        {
            // Adds no item rule beyond AutoValidator; any text returned here would block both add
            // and edit.
            return "";
        }
        private string CheckDetailadd()
        {

            return "";
        }
        #endregion
        #region GVdetail相关方法
        /// <summary>
        /// 绑定GVdetail前的编辑方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Data rows get a hover colour and click scripts; the postback target name matches
                // the GridViewRow LinkButton.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                // A left click posts GVR plus the row index, and a right click on the first cell
                // posts DEL plus the index; both prefixes are three characters, which the
                // Substring(3) in GridViewRow_Click relies on.
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");
                // Cell 6 holds hasten: "1" is shown as the yes text, and any other value, empty
                // included, as the no text.
                e.Row.Cells[6].Text = (e.Row.Cells[6].Text == "1" ? "是" : "否");
            }
        }




        /// <summary>
        /// 行事件方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void GridViewRow_Click(object sender, EventArgs e)
        {
            // postEventArgumentID is the page's __EVENTARGUMENT field name, so this reads the
            // argument written by the row scripts.
            string EventArgument = Request.Params[postEventArgumentID].ToString();
            // Parses the index after the prefix: GVR2 sets ItemIndex to 2, and DEL5 sets it to 5.
            ItemIndex = Convert.ToInt16(EventArgument.Substring(3));
            if (EventArgument.Contains("GVR"))
            {
                // Loads the clicked row into the entry fields so that Detail_edit later updates
                // that same position.
                SetUIValues_meetinglog(dtMeetinglog.Rows[ItemIndex]);
                Meeting.pubs.BtnState.SetBtnState4(this.Page, 1);
            }
            if (EventArgument.Contains("DEL"))
            {
                dtMeetinglog = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetinglog, ItemIndex);
                Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetinglog, "item_no");
                BindGridView(dtMeetinglog);
                ResetUIValues_meetinglog();
                Meeting.pubs.BtnState.SetBtnState4(this.Page, 0);
            }


        }
        #endregion
        #region 显示GridView的方法
        /// <summary>
        /// 绑定GridView
        /// </summary>
        private void BindGridView(DataTable dt)
        {
            GVdetail.DataSource = dt;
            GVdetail.DataBind();
        }

        #endregion
        #region RegJS
        /// <summary>
        /// 注册Javascript
        /// </summary>
        private void RegControls()
        {
            // Each delete button gets a browser confirm; answering no cancels the click's
            // postback.
            net2Ctrls.ImgBtn ctrl = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdelete");
            if (ctrl != null)
                ctrl.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            ctrl = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdel");
            if (ctrl != null)
                ctrl.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            // These three boxes are made read-only in the browser, so the user cannot type into
            // them directly.
            TBmeet_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_no.Attributes.Add("readonly", "readonly");
        
        }
        #endregion
        #region XmlData
        private void SaveXml()
        {
            string searchStr = "meeting_id='" + TBmeeting_idm.Text.Replace("'", "''") + "'";
            DataTable dtmeeting = new eTable("hs", "meeting").NewTable();
            dtmeeting = new eTable("hs", "meeting").GetDataSet(searchStr);
            DataTable dtemp = new DataTable();
            dtemp = new eTable("hs", "meetingemp").GetDataSet("emp_name,meeting_id", searchStr);
            DataTable dtlog = new eTable("hs", "meetinglog").NewTable();
            dtlog = new eTable("hs", "meetinglog").GetDataSet(searchStr);
            string str = "";
            for (int i = 0; i < dtemp.Rows.Count; i++)
            {
                // Joins every attendee name with a trailing comma, so rows A and B give "A,B,";
                // the joined text replaces only the first row's emp_name, and the other rows keep
                // their single names.
                str = str + dtemp.Rows[i]["emp_name"].ToString() + ",";
            }
            if (dtemp.Rows.Count > 0)
                dtemp.Rows[0]["emp_name"] = str;
            DataSet ds = new DataSet();
            dtmeeting.TableName = "meeting";
            // A copy is added rather than the table itself, since a DataTable that already belongs
            // to another DataSet cannot be added to a second one.
            ds.Tables.Add(dtmeeting.Copy());
            dtlog.TableName = "meetinglog";
            ds.Tables.Add(dtlog.Copy());
            dtemp.TableName = "meetingemp";
            ds.Tables.Add(dtemp.Copy());
            string spars = "LOG" + this.TBmeeting_idm.Text + "MEETING";
            Sysmis.Special.Report.XmlData.SaveTempFile2(ds, spars);
        }
        #endregion
        #region 状态变化
        private int Agency_search_state(DataTable dtMaster)
        {
            return 0;
        }
        #endregion
        #region 函数

        #endregion
        private string GetSummary()
        {
            return "会议记录";
        }






        protected void IBSearch_click(object sender, EventArgs e)
        {
            // Reloads the stored items for the id in the box and discards any unsaved edits in
            // dtMeetinglog; an id with no items leaves an empty grid.
            string searchStr2 = "meeting_id ='" + TBmeeting_idm.Text.Replace("'", "''") + "'";
            DataTable dtmeetinglog1 = new DataTable();
            dtmeetinglog1 = new eTable("hs", "meetinglog").GetDataSet("meeting_id, item_no,content,emp_no,emp_name,dept_no,dept_name,hasten", searchStr2);
            dtMeetinglog = dtmeetinglog1.Copy();
            for (int i = 0; i < dtMeetinglog.Rows.Count; i++)
            {
                dtMeetinglog.Rows[i]["meeting_id"] = TBmeeting_idm.Text;
            }
            BindGridView(dtMeetinglog);
        }


    }




}
