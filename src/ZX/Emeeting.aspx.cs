/*
 * Runs an ASP.NET page that creates one meeting session from a stored meets record and writes it,
 * with its attendee list, to the meeting and meetingemp tables. Searching loads the meets record
 * and its default attendees into the form and grid. Attendees are added, edited and removed in an
 * in-memory meetingemp table kept in ViewState between postbacks, along with the meeting, meets
 * and meetemp tables. Saving first ensures a session number, then inserts one meeting row. It then
 * merges the meets record's default attendees into the attendee table and inserts every row,
 * deleting the meeting row again if fewer or more rows are written than the table holds.
 */
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI ;
using System.Web.UI.WebControls ;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls ;

namespace Meeting.ZX
{
    public class Emeeting : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form2;
        protected HtmlTableCell TDmeeting_id;
        protected TextBox TBmeeting_id;
        protected HtmlTableCell TDmeet_idm;
        protected TextBox TBmeet_idm;
        protected Button IBSearch;
        protected HtmlTableCell TDmeet_name;
        protected TextBox TBmeet_name;
        protected HtmlTableCell TDmeet_py;
        protected TextBox TBmeet_py;
        protected HtmlTableCell TDpresider;
        protected TextBox TBpresider;
        protected HtmlTableCell TDperiods;
        protected TextBox TBperiods;
        protected HtmlTableCell TDgrade_meet;
        protected TextBox TBgrade_meet;
        protected HtmlTableCell TDhold;
        protected TextBox TBhold;
        protected HtmlTableCell TDplace;
        protected TextBox TBplace;
        protected HtmlTableCell TDemp_entry;
        protected TextBox TBemp_entry;
        protected HtmlTableCell TDdate_meeting;
        protected TextBox TBdate_meeting;
        protected TextBox TBtime_meeting;
        protected TextBox TBdate_end;
        protected HtmlTableCell TDremark;
        protected TextBox TBremark;
        protected GridView GVdetail;
        protected HiddenField HDemp_type;
        protected HiddenField HDemp_nom;
        protected HiddenField HDemp_namem;
        protected HiddenField HDrpt_file;
        protected HiddenField HDpost;
        protected HiddenField HDdept_name;
        protected HiddenField HDflow_no;
        protected HiddenField HDdept_no;
        protected HiddenField HDcoltype;
        protected HiddenField HDmaxlength;
        protected HiddenField HDnullable;
        protected HiddenField HDinputtype;
        protected HiddenField HDemp_no;
        protected HiddenField HDemp_name;
        protected HiddenField HDemp_apply;
        protected HiddenField HDdate_apply;
        protected HiddenField HDsearchstate;
        protected Button IBSave;
        protected Button IBRest;
        protected Button IBClose;

        /// <summary>
        /// The four DataTables live in ViewState, so they survive postbacks without another
        /// database read; each getter returns null until a value has been stored, and edits to the
        /// returned table persist because the same object stays in ViewState.
        /// </summary>
        public System.Data.DataTable dtMeeting
        {
            get { return (System.Data.DataTable)this.ViewState["dtMeeting"]; }
            set { this.ViewState["dtMeeting"] = value; }
        }
        public System.Data.DataTable dtMeetingemp
        {
            get { return (System.Data.DataTable)this.ViewState["dtMeetingemp"]; }
            set { this.ViewState["dtMeetingemp"] = value; }
        }
        public System.Data.DataTable dtMeets
        {
            get { return (System.Data.DataTable)this.ViewState["dtMeets"]; }
            set { this.ViewState["dtMeets"] = value; }
        }
        public System.Data.DataTable dtMeetemp
        {
            get { return (System.Data.DataTable)this.ViewState["dtMeetemp"]; }
            set { this.ViewState["dtMeetemp"] = value; }
        }
        /// <summary>
        /// Unboxes straight to int, so reading it before anything is stored throws; InitData sets
        /// it to 0 on the first request, before any detail button can run.
        /// </summary>
        public int ItemIndex
        {
            get { return (int)this.ViewState["itemindex"]; }
            set { this.ViewState["itemindex"] = value; }
        }

        /// <summary>
        /// InitData runs only on the first request, so postbacks keep the user's entries and the
        /// ViewState tables; RegControls runs on every request so the confirm prompts and readonly
        /// attributes are present on each rendered page.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.IsPostBack)
                this.InitData();

            this.RegControls();
        }

        #region 页面数据初始化
        // 页面初始化
        private void InitData()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(this.Page, "会议安排");
            this.HDdept_no.Value = Meeting.pubs.MyCookies.getDept_no();
            this.HDemp_no.Value = Meeting.pubs.MyCookies.getEmp_no();
            this.HDemp_name.Value = Meeting.pubs.MyCookies.getEmp_name();

            // Runs before the reset below, so its filters use whatever the two id boxes hold on
            // first load; the reset then blanks the boxes but leaves the loaded tables in
            // ViewState.
            this.GetDbData();

            // Gives ItemIndex a value so Detail_del or Detail_edit can read it before any row has
            // been chosen.
            this.ItemIndex = 0;
            this.ResetUIValues_meeting();
            this.ResetUIValues_meetingemp();

        }

        // 获取数据库数据，并赋予页面控件
        private void GetDbData()
        {
            //---------------------------------Meeting Table -----------------------------
            string strFields1 = "*";
            string strTable1 = "dbo.meeting";
            // Single quotes in the typed id are doubled before being placed in the filter, so an
            // id of A'B becomes meeting_id = 'A''B'.
            string strFilter1 = "meeting_id = '" + this.TBmeeting_id.Text.Replace("'", "''") + "'";
            this.dtMeeting = new Sysmis.Data.eTable("hs", strTable1).GetDataSet(strFields1, strFilter1);
            //--------------------------------Meetingemp Table ---------------------------
            string strFields2 = "*";
            string strTable2 = "dbo.meetingemp";
            string strFilter2 = "meeting_id = '" + this.TBmeeting_id.Text.Replace("'", "''") + "'";
            this.dtMeetingemp = new Sysmis.Data.eTable("hs", strTable2).GetDataSet(strFields2, strFilter2);
            //-----------------------------meets Table ----------------------------------
            string strFields3 = "*";
            string strTable3 = "dbo.meets";
            // The meets and meetemp filters use the meets id box rather than the session id, so
            // these two tables follow whichever meets record is typed in.
            string strFilter3 = "meet_id = '" + this.TBmeet_idm.Text.Replace("'", "''") + "'";
            this.dtMeets = new Sysmis.Data.eTable("hs", strTable3).GetDataSet(strFields3, strFilter3);
            //-----------------------------meetemp Table ----------------------------------
            string strFields4 = "*";
            string strTable4 = "dbo.meetemp";
            string strFilter4 = "meet_id = '" + this.TBmeet_idm.Text.Replace("'", "''") + "'";
            this.dtMeetemp = new Sysmis.Data.eTable("hs", strTable4).GetDataSet(strFields4, strFilter4);
        }
        #endregion 页面数据初始化
        #region 明细：事件驱动(add,del,edit,edit_cancel)
        /// <summary>
        /// The ID of the clicked image button selects the action; an ID outside the four cases
        /// changes nothing in the table, but the button state call below still runs.
        /// </summary>
        protected void AgencyDetail_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            net2Ctrls.ImgBtn imgbtn = sender as net2Ctrls.ImgBtn;
            string cmdName = imgbtn.ID;
            switch (cmdName)
            {
                case "IBadd":
                    this.Detail_add();
                    break;
                case "IBdel":
                    this.Detail_del();
                    break;
                case "IBedit":
                    this.Detail_edit();
                    break;
                case "IBeditcancel":
                    this.Detail_editcancel();
                    break;
            }
            Meeting.pubs.BtnState.SetBtnState4(this.Page, 0);

        }
        #endregion 明细
        #region 主表：事件驱动（保存，复原，关闭）
        /// <summary>
        /// Clears the session id and the selected attendee's number, locks the id box and empties
        /// the in-memory attendee table and the grid, so the next save starts a fresh session with
        /// no attendees beyond the meets defaults.
        /// </summary>
        protected void IBRest_click(object sender, System.EventArgs e)
        {
            this.TBmeeting_id.Text = "";
            this.HDemp_nom.Value = "";
            this.TBmeeting_id.Attributes.Add("readonly", "readonly");
            this.TBmeeting_id.Style.Add (HtmlTextWriterStyle.BackgroundColor, "EDF3FA" );

            this.ResetUIValues_meeting();
            // Clears the rows of the ViewState table itself, so attendees added earlier are
            // dropped from any later save.
            this.dtMeetingemp.Rows.Clear();
            this.BindGridView(dtMeetingemp);

        }
        protected void IBSave_Click(object sender, System.EventArgs e)
        {
            // A session number is assigned before validation, so the validator and the meeting
            // insert both see a filled meeting_id; an id already in the box is kept.
            MakeMeetingId();
            string sMsg = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meeting", this.GetUIvalues_meeting());
            sMsg = sMsg + this.CheckMaster();
            if (sMsg != "")
            {
                Sysmis.Common.Utility.Pages.Show(this.Page, sMsg);
                return;
            }            

            Sysmis.Factory.BLL.DBTable bllMaster = new Sysmis.Data.eTable("hs", "meeting");
            // The meeting row goes in first; a return value other than 1 is treated as a failed
            // save and nothing is written to meetingemp.
            int iValue = bllMaster.Insert(GetUIvalues_meeting());

            if (iValue == 1)
            {  //Meeting表Insert成功后，直接取出会议下参会人员，insert进去
                // Default attendees are read afresh from meetemp for the current meets id, not
                // from the dtMeetemp table loaded by the search.
                string filter = "meet_id = '" + TBmeet_idm.Text.Replace("'", "''") + "'" ;
                System.Data.DataTable dtnew = new System.Data.DataTable();
                dtnew = new Sysmis.Data.eTable("hs", "meetemp").GetDataSet(
                    "emp_type,emp_no,emp_name,dept_name", filter);
                // Merged rows are added to the ViewState table itself, so after a failed save they
                // remain; on a retry the emp_no check keeps them from doubling. For example, if
                // the table holds emp_no 7 and meetemp returns 7 and 9, only 9 is added.
                for (int i = 0; i < dtnew.Rows.Count; i++)
                {
                    // A default attendee already in the list is not added a second time.
                    if (dtMeetingemp.Select("emp_no = '" + dtnew.Rows[i]["emp_no"].ToString().Replace("'", "''") + "'").Length > 0)
                        continue;
                    DataRow drNew = dtMeetingemp.NewRow();
                    drNew["meeting_id"] = this.TBmeeting_id.Text;
                    drNew["emp_type"] = dtnew.Rows[i]["emp_type"].ToString();
                    drNew["emp_no"] = dtnew.Rows[i]["emp_no"].ToString();
                    drNew["emp_name"] = dtnew.Rows[i]["emp_name"].ToString();
                    drNew["dept_name"] = dtnew.Rows[i]["dept_name"].ToString();
                    drNew["post"] = "";
                    drNew["rpt_file"] = "";
                    dtMeetingemp.Rows.Add(drNew);
                }

                bllMaster = new Sysmis.Data.eTable("hs", "meetingemp");
                int iDetail = bllMaster.Insert(dtMeetingemp);
                
                // Unless every attendee row is written, the master row is removed again and the save
                // is reported as failed.
                if (iDetail == dtMeetingemp.Rows.Count)
                {
                    try
                    {
                        BindGridView(dtMeetingemp); 
                        Sysmis.Common.Utility.Pages.Show(this.Page, "保存成功!");
                        this.RegControls();
                    }
                    catch
                    {
                        Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
                    }
                }
                else
                {
                    // The delete is keyed on both meeting_id and meet_id from the form, so the
                    // boxes must still hold the values just inserted.
                    new Sysmis.Data.eTable("hs", "meeting").Delete(GetUIValues_key());
                    Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
                }
                
            }    
            else Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
        }
        protected void IBClose_click(object sender, System.EventArgs e)
        {
            // Writes a script that reloads the parent window, so this page is closed by its
            // containing frame reloading rather than by a server redirect.
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }
        /// <summary>
        /// Reloads all four tables from the current id boxes; the meeting fields are filled from
        /// the first meets row only when one is found.
        /// </summary>
        protected void IBSearch_Click(object sender, EventArgs e)
        {
            this.GetDbData();
            if (dtMeets != null && dtMeets.Rows.Count > 0)
                this.SetUIValues_meets(dtMeets.Rows[0]);
            // The grid shows the meetemp defaults here while dtMeetingemp is left as loaded, so
            // attendees added afterwards are kept in a different table from the one just
            // displayed; the defaults reach meetingemp only through the merge in IBSave_Click.
            if (dtMeetemp.Rows.Count > 0)
                this.BindGridView(dtMeetemp);
        }
        #endregion 主表
        #region 明细按钮事件的实现
        /// <summary>
        /// MakeMeetingId is called here too, so the first added attendee fixes the session number
        /// and every later attendee row and the save reuse it as long as the box is not cleared.
        /// </summary>
        protected void Detail_add()
        {
            MakeMeetingId();
            string sMsg = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetingemp", this.GetUIvalues_meetingemp());
            sMsg = sMsg + this.CheckDetail();
            if (sMsg != "")
            {
                Sysmis.Common.Utility.Pages.Show(this.Page, sMsg);
                return;
            }

            // Set to the current row count before inserting, which is the index the new row will
            // take; with three rows already present, ItemIndex becomes 3 and points at the added
            // attendee.
            this.ItemIndex = dtMeetingemp.Rows.Count;
            Sysmis.Common.DataTables.dtEdit.Insert(dtMeetingemp, this.GetUIvalues_meetingemp());
            BindGridView(dtMeetingemp);
            this.ResetUIValues_meetingemp();
        }
        protected void Detail_del()
        {
            // Removes the row at ItemIndex and stores the returned table back into ViewState; with
            // the initial value 0 and no row chosen, the first attendee is removed.
            dtMeetingemp = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetingemp, this.ItemIndex);
            Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetingemp, "meeting_id");
            this.BindGridView(dtMeetingemp);
            this.ResetUIValues_meetingemp();
        }
        protected void Detail_edit()
        {
            // Validation uses a DataRow created from the attendee table but not added to it; the
            // same row shape is then passed to the update at ItemIndex.
            string strMsg = Sysmis.Common.Utility.AutoValidator.CheckValue(this.Page, "hs", "meetingemp", this.GetUIvalues_meetingemp_update());
            strMsg = strMsg + this.CheckDetail();
            if (strMsg != "")
            {
                Sysmis.Common.Utility.Pages.Show(this.Page, strMsg);
                return;
            }

            dtMeetingemp = Sysmis.Common.DataTables.dtEdit.Update(dtMeetingemp, this.ItemIndex, this.GetUIvalues_meetingemp_update());
            BindGridView(dtMeetingemp);
            this.ResetUIValues_meetingemp();

        }
        protected void Detail_editcancel()
        {
            this.ResetUIValues_meetingemp();
        }
        #endregion 明细

        #region 页面UI值和DataRow之间的数据传送
        /// <summary>
        /// Collects the meeting row from the form for both validation and insert; the keys are
        /// meeting column names, with grade taken from the TBgrade_meet box.
        /// </summary>
        private System.Collections.SortedList GetUIvalues_meeting()
        {
            SortedList slValues = new SortedList();
            slValues["meeting_id"] = this.TBmeeting_id.Text;
            slValues["meet_id"] = this.TBmeet_idm.Text;
            slValues["meet_name"] = this.TBmeet_name.Text;
            slValues["meet_py"] = this.TBmeet_py.Text;
            slValues["presider"] = this.TBpresider.Text;
            slValues["periods"] = this.TBperiods.Text;
            slValues["grade"] = this.TBgrade_meet.Text;
            slValues["hold"] = this.TBhold.Text;
            slValues["place"] = this.TBplace.Text;
            slValues["emp_apply"] = this.HDemp_apply.Value;
            slValues["date_apply"] = this.HDdate_apply.Value;
            // Date and time are joined with a space, so a date text D and time 09:30 give "D
            // 09:30" for the database to parse.
            slValues["date_meeting"] = this.TBdate_meeting.Text + " " + this.TBtime_meeting.Text;
            slValues["emp_entry"] = this.TBemp_entry.Text;
            slValues["remark"] = this.TBremark.Text;
            // The end value reuses the meeting date with the end time box, so a session's end
            // always falls on the same calendar day as its start.
            slValues["date_end"] = this.TBdate_meeting.Text + " " + this.TBdate_end.Text;


            return slValues;
        }
        private void SetUIValues_meeting(System.Data.DataRow dr)
        {
            this.TBmeeting_id.Text = dr["meeting_id"].ToString();
            this.TBmeet_idm.Text = dr["meet_id"].ToString();
            this.TBmeet_name.Text = dr["meet_name"].ToString();
            this.TBmeet_py.Text = dr["meet_py"].ToString();
            this.TBpresider.Text = dr["presider"].ToString();
            this.TBperiods.Text = dr["periods"].ToString();
            this.TBgrade_meet.Text = dr["grade"].ToString();
            this.TBhold.Text = dr["hold"].ToString();
            this.TBplace.Text = dr["place"].ToString();
            this.HDdate_apply.Value = dr["date_apply"].ToString();
            this.HDemp_apply.Value = dr["emp_apply"].ToString();
            this.TBemp_entry.Text = dr["emp_entry"].ToString();
            this.TBremark.Text = dr["remark"].ToString();
            this.TBdate_meeting.Text = Convert.ToDateTime(dr["date_meeting"].ToString()).ToString("yyyy-MM-dd");
            this.TBtime_meeting.Text = Convert.ToDateTime(dr["date_meeting"].ToString()).ToString("HH:mm");
            this.TBdate_end.Text = Convert.ToDateTime(dr["date_end"].ToString()).ToString("HH:mm");
        }


        /// <summary>
        /// Copies the descriptive fields of a meets record into the form and blanks the per-session
        /// fields, so each session found by a search starts with empty entry, remark, date and
        /// times.
        /// </summary>
        private void SetUIValues_meets(System.Data.DataRow dr)
        {
this.TBmeet_idm.Text= dr["meet_id" ].ToString();
this.TBmeet_name.Text= dr["meet_name" ].ToString();
this.TBmeet_py.Text= dr["meet_py" ].ToString();
this.TBpresider.Text= dr["presider" ].ToString();
this.TBperiods.Text= dr["periods" ].ToString();
this.TBgrade_meet.Text= dr["grade" ].ToString();
this.TBhold.Text= dr["hold" ].ToString();
this.TBplace.Text= dr["place"].ToString();
this.HDdate_apply.Value= dr["date_apply" ].ToString();
this.HDemp_apply.Value= dr["emp_apply" ].ToString();
this.TBemp_entry.Text = "";
this.TBremark.Text = "";
this.TBdate_meeting.Text = "";
this.TBtime_meeting.Text = "";
this.TBdate_end.Text = "";
        }

        /// <summary>
        /// Blanks every meeting field, including the session id; the hidden apply fields are left
        /// as they were.
        /// </summary>
        private void ResetUIValues_meeting()
        {
            this.TBmeeting_id.Text = "";
            this.TBmeet_idm.Text = "";
            this.TBmeet_name.Text = "";
            this.TBmeet_py.Text = "";
            this.TBpresider.Text = "";
            this.TBperiods.Text = "";
            this.TBgrade_meet.Text = "";
            this.TBhold.Text = "";
            this.TBplace.Text = "";
            this.TBemp_entry.Text = "";
            this.TBremark.Text = "";
            this.TBdate_meeting.Text = "";
            this.TBtime_meeting.Text = "";
            this.TBdate_end.Text = "";
         }
        //详细界面-----------------------------------------
        private System.Collections.SortedList GetUIvalues_meetingemp()
        {
            // The selected attendee, from the same fields as GetUIvalues_meetingemp_update.
            SortedList slValues = new SortedList();
            slValues["meeting_id"] = TBmeeting_id.Text;
            slValues["emp_type"] = this.HDemp_type.Value;
            slValues["emp_no"] = this.HDemp_nom.Value;
            slValues["emp_name"] = this.HDemp_namem.Value;
            slValues["dept_name"] = this.HDdept_name.Value;
            slValues["post"] = this.HDpost.Value;
            slValues["rpt_file"] = this.HDrpt_file.Value;
            
            return slValues;


        }

        /// <summary>
        /// Returns a detached row from dtMeetingemp.NewRow, so it carries the table's schema but
        /// adding it to the table is left to the caller.
        /// </summary>
        private System.Data.DataRow GetUIvalues_meetingemp_update()
        {
            System.Data.DataRow drNew = dtMeetingemp.NewRow();
            drNew["meeting_id"] = this.TBmeeting_id.Text;
            drNew["emp_type"] = this.HDemp_type.Value;
            drNew["emp_no"] = this.HDemp_nom.Value;
            drNew["emp_name"] = this.HDemp_namem.Value;
            drNew["post"] = this.HDpost.Value;
            drNew["dept_name"] = this.HDdept_name.Value;
            drNew["rpt_file"] = this.HDrpt_file.Value;
            return drNew;

        }

        private void SetUIValues_meetingemp(System.Data.DataRow dr)
        {
            this.HDemp_type.Value = dr["emp_type"].ToString();
            this.HDemp_namem.Value = dr["emp_name"].ToString();
            this.HDemp_nom.Value = dr["emp_no"].ToString();
            this.HDpost.Value = dr["post"].ToString();
            this.HDdept_name.Value = dr["dept_name"].ToString();
            this.HDrpt_file.Value = dr["rpt_file"].ToString();

        }


        private void SetUIValues_meetemp(System.Data.DataRow dr)
        {
            this.HDemp_type.Value = dr["emp_type"].ToString();
            this.HDemp_namem.Value = dr["emp_name"].ToString();
            this.HDemp_nom.Value = dr["emp_no"].ToString();
        }


        /// <summary>
        /// Returns the attendee fields to their starting state after each add, edit, delete or
        /// cancel.
        /// </summary>
        private void ResetUIValues_meetingemp()
        {
            this.HDemp_nom.Value = "";
            this.HDemp_namem.Value = "";
            this.HDpost.Value = "";
            this.HDdept_name.Value = "";
            // Type "1" is the default; GVdetail_RowDataBound shows "1" as the first of its two
            // labels and any other value as the second.
            this.HDemp_type.Value = "1";
            this.HDrpt_file.Value = "";
        }

        /// <summary>
        /// Identifies the meeting row by its session id and meets id, as used to undo a meeting
        /// insert after a short attendee write.
        /// </summary>
        private System.Collections.SortedList GetUIValues_key()
        {
            SortedList slKeys = new SortedList(); ;
            slKeys["meeting_id"] = this.TBmeeting_id.Text;
            slKeys["meet_id"] = this.TBmeet_idm.Text;
            return slKeys;
        }
        #endregion 页面UI值和DataRow之间的数据传送

        #region 数据校验
        private string CheckMaster()
        {

            return "";
        }
        private string CheckDetail()
        {

            return "";
        }
        #endregion

        #region  界面上的一些事件处理
        //GridView 数据绑定时（每绑定一行生成一个行对象）添加鼠标效果和onclick事件
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            // Header and footer rows are skipped, so only data rows get the scripts and the type
            // label.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The row's previous background is saved in a page-global script variable c before
                // highlighting, and restored from it on mouse-out.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                // Clicking a row posts back with target GridViewRow and argument GVR plus the row
                // index, for example GVR2 for the third row; right-clicking the first cell sends
                // DEL plus the index instead.
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");
                // Replaces the raw type code in the first column with a label, so this mapping
                // depends on emp_type being bound in cell 0.
                e.Row.Cells[0].Text = e.Row.Cells[0].Text == "1" ? "内部" : "来宾";
            }
        }
        /// <summary>
        /// Binding directly to the ViewState table means the grid always reflects that table's
        /// current rows and order.
        /// </summary>
        private void BindGridView(System.Data.DataTable dt)
        {
            GVdetail.DataSource = dt;
            GVdetail.DataBind();
        }
        //删除GridView行时，产生提示窗口
        private void RegControls()
        {
            // FindControl on the page returns null when no control of that ID is found at page
            // level, so the confirm prompt is attached only to buttons it finds; the cast needs
            // any control found under that ID to be an ImgBtn.
            net2Ctrls.ImgBtn imgbtn = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdelete");
            if (imgbtn != null)
                imgbtn.Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            imgbtn = (net2Ctrls.ImgBtn)this.Page.FindControl("IBdel");
            if (imgbtn != null)
                imgbtn.Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            // These fields come from the meets record or from MakeMeetingId, so they are locked
            // against typing; entry person, remark, date and time boxes stay editable.
            this.TBmeeting_id.Attributes.Add("readonly", "readonly");
            this.TBmeet_name.Attributes.Add("readonly", "readonly");
            this.TBmeet_py.Attributes.Add("readonly", "readonly");
            this.TBpresider.Attributes.Add("readonly", "readonly");
            this.TBperiods.Attributes.Add("readonly", "readonly");
            this.TBgrade_meet.Attributes.Add("readonly", "readonly");
            this.TBplace.Attributes.Add("readonly", "readonly");
            this.TBhold.Attributes.Add("readonly", "readonly");

        }
        #endregion
        //切换TBmeeting_id的readonly状态
        private void SetTBmeeting_idState()
        {
            if (this.HDsearchstate.Value == "0")
            {

                this.TBmeeting_id.Attributes.Remove("readonly");
                this.TBmeeting_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                this.HDsearchstate.Value = "1";
            }
            else if (this.HDsearchstate.Value == "1")
            {

                this.TBmeeting_id.Attributes.Add("readonly", "readonly");
                this.TBmeeting_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                this.HDsearchstate.Value = "0";
            }
        }


        /// <summary>
        /// Assigns a new number only when the box is blank or whitespace, using the department
        /// number read from the cookie in InitData, so repeated adds and saves keep one session id.
        /// </summary>
        private void MakeMeetingId()
        {
            if (this.TBmeeting_id.Text.Trim().Equals(""))
            {
                this.TBmeeting_id.Text = Sysmis.Common.Utility.SheetNo.getSheetNo("meeting", this.HDdept_no.Value);
            }
        }

        private int Agency_search_state(System.Data.DataTable dtMaster)
        {
            return 0;
        }

        private string GetSummary()
        {
            return "会议安排";
        }
    }
}
