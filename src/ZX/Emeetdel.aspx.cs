/*
 * Edits a meeting application: the master fields of a meets row and its attendee list from
 * meetemp. On the first request the meet id is read from the request parameter "a", both tables
 * are loaded, the text boxes are filled and the attendee table is kept in ViewState. Attendees are
 * added, edited and deleted only in that ViewState table, through the detail buttons and grid-row
 * postbacks, with ItemIndex marking the row in use. Save writes the master with update-then-insert
 * and then writes the attendee rows to the database. The pinyin field is derived from the meeting
 * name, one letter per non-ASCII character.
 */
using Meeting.pubs;
using Sysmis.Common.Utility;
using System;
using System.Data;
using System.Collections;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using net2Ctrls;

namespace Meeting.ZX
{
    public partial class Emeetdel : System.Web.UI.Page
    {
        #region 视图状态
        /// <summary>
        /// 主表数据
        /// </summary>
        public DataTable dtMeets
        {
            // Held in ViewState so the table survives postbacks; it is filled by GetDbData and
            // read back as null if never set.
            get { return (DataTable)ViewState["dtMeets"]; }
            set { ViewState["dtMeets"] = value; }
        }
        /// <summary>
        /// 从表数据
        /// </summary>
        public DataTable dtMeetemp
        {
            // Every detail operation changes this table; the database sees it only when
            // IBSave_click runs.
            get { return (DataTable)ViewState["dtMeetemp"]; }
            set { ViewState["dtMeetemp"] = value; }
        }
        /// <summary>
        /// 从表行号
        /// </summary>
        public int ItemIndex
        {
            get
            {
                // Unboxing a missing entry throws, so ItemIndex must be set first, by Detail_add
                // or GridViewRow_Click, before Detail_del, Detail_edit or a delete postback reads
                // it.
                return (int)ViewState["itemindex"];
            }
            set
            {
                ViewState["itemindex"] = value;
            }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                InitData();
            // Runs on every request, postbacks included, so the confirm prompts and read-only
            // flags are applied each time.
            RegControls();
            IBClose.Attributes.Add("onclick", "javascript:ShowIframe.close");
            // This handler makes the opening window navigate to its own referrer, replacing its
            // current history entry.
            IBClose.Attributes.Add("onclick", "javascript:window.opener.location.replace(window.opener.document.referrer);");
        }

        private void InitData()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(this.Page, "会议申请");
            // HDdept_no later feeds MakeMeetId, so a generated meet id depends on the department
            // value read here.
            HDdept_no.Value = MyCookies.getDept_no();
            HDemp_no.Value = MyCookies.getEmp_no();
            TBemp_apply.Text = MyCookies.getEmp_name();
            GetDbData();
            TBemp_no.CssClass = "igoogle";
            // Each key-up passes the three box ids to the client-side googleComplete function;
            // name and department are read-only while an internal attendee is being entered.
            TBemp_no.Attributes.Add("onkeyup", "googleComplete('','TBemp_no,TBemp_name,TBdept_name',200,200,true)");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            // The value "1" is shown as internal in the grid and any other value as guest, as
            // mapped in GVdetail_RowDataBound.
            RBLemp_type.SelectedValue = "1";
        }
        private void GetDbData()
        {
            // Request["a"] searches the query string, form, cookies and server variables; opening
            // the page without "a" throws on ToString.
            TBmeet_id.Text = Request["a"].ToString();//获取url传送过去的参数。
            #region meets
            string tComm = "*";
            string tTable = "dbo.meets";
            // Quotes are doubled so the id stays one literal; the same filter is reused for
            // meetemp.
            string tFilt = "meet_id = '" + TBmeet_id.Text.Replace("'", "''") + "'";
            dtMeets = new Sysmis.Data.eTable("hs", tTable).GetDataSet(tComm, tFilt);
            #endregion
            #region meetemp
            tComm = "*";
            tTable = "dbo.meetemp";
            tFilt = "meet_id = '" + TBmeet_id.Text.Replace("'", "''") + "'";
            dtMeetemp = new Sysmis.Data.eTable("hs", tTable).GetDataSet(tComm, tFilt);
            #endregion
            if (dtMeets != null && dtMeets.Rows.Count > 0)
                SetUIValues_meets(dtMeets.Rows[0]);
            // The grid is bound only when attendees exist, so a meeting with none leaves it
            // unbound.
            if (dtMeetemp.Rows.Count > 0)
                BindGridView(dtMeetemp);
        }
        #region 明细按钮
        protected void AgencyDetail_Click(object sender, ImageClickEventArgs e)
        {
            // The switch selects the action by control ID. Any other ID does nothing but still
            // resets the button state to mode 0, the mode also used after a row delete; mode 1
            // follows a row selection.
            ImgBtn btn = sender as ImgBtn;
            switch (btn.ID)
            {
                case "IBadd": Detail_add(); break;
                case "IBdel": Detail_del(); break;
                case "IBedit": Detail_edit(); break;
                case "IBeditcancel": Detail_editcancel(); break;
            }
            BtnState.SetBtnState4(this.Page, 0);
        }
        #endregion
        #region 主表按钮
        protected void IBRest_click(object sender, EventArgs e)
        {
            // Clearing the id means the next save generates a fresh one in MakeMeetId. That id
            // matches no stored row, so Update returns 0 and the meeting is inserted.
            TBmeet_id.Text = "";
            TBemp_no.Text = "";
            TBmeet_id.Attributes.Add("readonly", "readonly");
            TBmeet_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");

            ResetUIValues_meets();
            ResetUIValues_meetemp();
            string tQQ = Request.Params[postEventArgumentID].ToString();
            // The ViewState table is emptied in place and rebound, so the cleared list also
            // survives postbacks.
            dtMeetemp.Rows.Clear();
            BindGridView(dtMeetemp);
        }
        protected void IBSave_click(object sender, EventArgs e)
        {
            // The id is generated before validation so both the validator and the stored rows see
            // a non-empty meet_id.
            MakeMeetId();
            string mRet = AutoValidator.CheckValue(this.Page, "hs", "meets", GetUIvalues_meets());
            // Both checks return messages and an empty result means success; CheckMaster always
            // adds nothing.
            mRet += CheckMaster();
            if (mRet != "") { Pages.Show(this.Page, mRet); return; }
            // The stored type is updated (a new one, after reset, inserted); the detail rows are
            // written only when exactly one master row was saved.
            int mRet1 = new Sysmis.Data.eTable("hs", "meets").Update(GetUIvalues_meets(), "meet_name=@meet_name,meet_py=@meet_py,presider=@presider,periods=@periods,grade=@grade,hold=@hold,place=@place,emp_apply=@emp_apply,date_apply=@date_apply,remark=@remark");
            // GetUIvalues_meets is rebuilt on each call, so the insert gets a freshly recomputed
            // pinyin and the current time as date_apply.
            if (mRet1 == 0) mRet1 = new Sysmis.Data.eTable("hs", "meets").Insert(GetUIvalues_meets());

            if (mRet1 == 1)
            {
                // The delete is keyed by the meet_id list from GetUIValues_key, and then every row
                // of the ViewState table is inserted.
                int mRet2 = new Sysmis.Data.eTable("hs", "meetemp").Delete("emp_no", GetUIValues_key());
                int mRet3 = new Sysmis.Data.eTable("hs", "meetemp").Insert(dtMeetemp);
                // When no attendee rows are inserted, for example with an empty list, neither
                // message is shown.
                if (mRet3 > 0)
                {
                    try
                    {
                        BindGridView(dtMeetemp);
                        Pages.Show(this.Page, "保存成功!"); RegControls();
                    }
                    catch
                    {
                        Pages.Show(this.Page, "保存失败!");
                    }
                }
            }
            else Pages.Show(this.Page, "保存失败!");
        }
        protected void IBClose_click(object sender, EventArgs e)
        {

            // The script is written ahead of the page markup and reloads the parent frame.
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }
        /*******
         * 以TBxxx_xxx为基础查询条件项,进行按键查询.  附带锁定功能.
         *******/
        protected void IBSearch_click()
        {
            // HDsearchstate "0" clears both sections, and any other value reloads from the
            // database. GetDbData resets TBmeet_id from parameter "a", so the reload shows the
            // meeting named in the request, not the typed id.
            if (HDsearchstate.Value.Equals("0"))
            {
                ResetUIValues_meetemp();
                ResetUIValues_meets();
            }
            else
            {
                GetDbData();
                if (dtMeets != null && dtMeets.Rows.Count > 0)
                    SetUIValues_meets(dtMeets.Rows[0]);
                if (dtMeetemp.Rows.Count > 0)
                    BindGridView(dtMeetemp);
            }
        }
        #endregion
        #region 明细操作
        /// <summary>
        /// 加明细行
        /// </summary>
        protected void Detail_add()
        {
            // Generating the id first lets a new meeting's attendee rows carry the same meet_id
            // that the master save will use.
            MakeMeetId();
            string mRet = AutoValidator.CheckValue(this.Page, "hs", "emp_no", GetUIvalues_meetemp());
            mRet += CheckDetail();
            if (mRet != "") { Pages.Show(this.Page, mRet); return; }
            // ItemIndex takes the row count before the insert; with three rows present it becomes
            // 3.
            ItemIndex = dtMeetemp.Rows.Count;
            Sysmis.Common.DataTables.dtEdit.Insert(dtMeetemp, GetUIvalues_meetemp());
            BindGridView(dtMeetemp);
            ResetUIValues_meetemp();
        }
        /// <summary>
        /// 删明细行
        /// </summary>
        protected void Detail_del()
        {
            // The returned table is assigned back, so ViewState holds whatever table dtEdit.Delete
            // produces; ItemIndex is the last row selected or added.
            dtMeetemp = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetemp, ItemIndex);
            Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetemp, "emp_no");
            BindGridView(dtMeetemp);
            ResetUIValues_meetemp();
        }
        /// <summary>
        /// 修改明细行
        /// </summary>
        protected void Detail_edit()
        {
            // The edit values come as a detached DataRow shaped like dtMeetemp, which
            // dtEdit.Update applies at ItemIndex.
            string mRet = AutoValidator.CheckValue(this.Page, "hs", "meetemp", GetUIvalues_meetemp_update());
            mRet += CheckDetail();
            if (mRet != "") { Pages.Show(this.Page, mRet); return; }
            dtMeetemp = Sysmis.Common.DataTables.dtEdit.Update(dtMeetemp, ItemIndex, GetUIvalues_meetemp_update());
            BindGridView(dtMeetemp);
            ResetUIValues_meetemp();
        }
        /// <summary>
        /// 退出编辑
        /// </summary>
        protected void Detail_editcancel()
        {
            ResetUIValues_meetemp();
        }
        #endregion
        #region 共用函数
        /// <summary>
        /// 生成主表界面数据.
        /// </summary>
        private SortedList GetUIvalues_meets()
        {
            SortedList tUIvalues = new SortedList();
            tUIvalues["meet_id"] = TBmeet_id.Text;
            tUIvalues["meet_name"] = TBmeet_name.Text;
            // The pinyin is written back to the read-only TBmeet_py, so the user sees it after
            // saving.
            TBmeet_py.Text = GetPYString(TBmeet_name.Text);
            tUIvalues["meet_py"] = TBmeet_py.Text;
            tUIvalues["presider"] = TBpresider.Text;
            tUIvalues["periods"] = TBperiods.Text;
            tUIvalues["grade"] = TBgrade_meet.Text;
            tUIvalues["hold"] = TBhold.Text;
            tUIvalues["place"] = TBplace.Text;
            tUIvalues["emp_apply"] = TBemp_apply.Text;
            // date_apply is the time of the call, not the text in TBdate_apply.
            tUIvalues["date_apply"] = DateTime.Now;
            tUIvalues["remark"] = TBremark.Text;
            return tUIvalues;
        }

        /// <summary>
        /// 设置主表界面数据
        /// </summary>
        private void SetUIValues_meets(DataRow dr)
        {
            TBmeet_id.Text = dr["meet_id"].ToString();
            TBmeet_name.Text = dr["meet_name"].ToString();
            TBmeet_py.Text = dr["meet_py"].ToString();
            TBpresider.Text = dr["presider"].ToString();
            TBperiods.Text = dr["periods"].ToString();
            TBgrade_meet.Text = dr["grade"].ToString();
            TBhold.Text = dr["hold"].ToString();
            TBplace.Text = dr["place"].ToString();
            TBemp_apply.Text = dr["emp_apply"].ToString();
            // The stored date is converted through its string form, so a null date_apply gives an
            // empty string that ToDateTime rejects; the display uses the current culture's short
            // date format.
            TBdate_apply.Text = Convert.ToDateTime(dr["date_apply"].ToString()).ToShortDateString();
            TBremark.Text = dr["remark"].ToString();
        }

        /// <summary>
        /// 重设主表界面
        /// </summary>
        private void ResetUIValues_meets()
        {

            TBmeet_id.Text = "";
            TBmeet_name.Text = "";
            TBmeet_py.Text = "";
            TBpresider.Text = "";
            TBperiods.Text = Request["a"].ToString();
            TBgrade_meet.Text = "";
            TBhold.Text = "";
            TBplace.Text = "";
            TBemp_apply.Text = MyCookies.getEmp_name();
            TBremark.Text = "";
            TBdate_apply.Text = DateTime.Today.ToShortDateString();
        }
        /// <summary>
        /// 生成从表出入数据
        /// </summary>
        private SortedList GetUIvalues_meetemp()
        {
            SortedList tUIvalues = new SortedList();
            tUIvalues["meet_id"] = TBmeet_id.Text;
            tUIvalues["emp_type"] = RBLemp_type.SelectedValue;
            tUIvalues["emp_no"] = TBemp_no.Text;
            tUIvalues["emp_name"] = TBemp_name.Text;
            tUIvalues["dept_name"] = TBdept_name.Text;
            return tUIvalues;
        }
        /// <summary>
        /// 生成从表更新数据
        /// </summary>
        private DataRow GetUIvalues_meetemp_update()
        {
            // NewRow gives a row with the table's columns without adding it, so dtMeetemp must
            // already hold these five columns.
            DataRow newrow = dtMeetemp.NewRow();
            newrow["meet_id"] = TBmeet_id.Text;
            newrow["emp_type"] = RBLemp_type.SelectedValue;
            newrow["emp_no"] = TBemp_no.Text;
            newrow["emp_name"] = TBemp_name.Text;
            newrow["dept_name"] = TBdept_name.Text;
            return newrow;
        }
        /// <summary>
        /// 生成明细界面数据
        /// </summary>
        private void SetUIValues_meetemp(DataRow dr)
        {
            RBLemp_type.SelectedValue = dr["emp_type"].ToString();
            TBemp_no.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
            TBdept_name.Text = dr["dept_name"].ToString();
        }
        /// <summary>
        /// 重设明细界面
        /// </summary>
        private void ResetUIValues_meetemp()
        {
            // Restores internal-attendee mode: empty fields, lookup on key-up, name and department
            // read-only, and type "1".
            TBemp_no.Text = "";
            TBemp_name.Text = "";
            TBdept_name.Text = "";

            TBemp_no.CssClass = "igoogle";
            TBemp_no.Attributes.Add("onkeyup", "googleComplete('','TBemp_no,TBemp_name,TBdept_name',200,200,true)");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            RBLemp_type.SelectedValue = "1";
        }
        /// <summary>
        /// 获得主键值数组
        /// </summary>
        private SortedList GetUIValues_key()
        {
            // Only meet_id is included; IBSave_click passes this list to the meetemp delete.
            SortedList tUIvalues = new SortedList();
            tUIvalues["meet_id"] = TBmeet_id.Text;
            return tUIvalues;
        }

        private string CheckMaster()
        {
            // Always empty, so master validation rests on AutoValidator alone.
            return "";
        }
        private string CheckDetail()
        {
            // Always empty, so detail validation rests on AutoValidator alone.
            return "";
        }
        #endregion
        #region druptobj
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // The previous background colour is kept in the client variable c and restored on
                // mouseout.
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                // A row click posts back to target GridViewRow with argument GVR plus the row
                // index, for example GVR2; a right-click on the first cell sends DEL2 instead.
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");
                // The label replaces only the rendered text, so the bound table keeps the type
                // code.
                e.Row.Cells[0].Text = e.Row.Cells[0].Text == "1" ? "内部" : "来宾";
            }
        }
        protected void GridViewRow_Click(object sender, EventArgs e)
        {
            // postEventArgumentID is the page's __EVENTARGUMENT field, which carries the GVR or
            // DEL string from the row script.
            string strMsg = Request.Params[postEventArgumentID].ToString();
            // Removing the three-letter prefix leaves the index; GVR12 gives 12. Convert.ToInt16
            // throws above 32767.
            ItemIndex = Convert.ToInt16(strMsg.Substring(3));
            if (strMsg.Contains("GVR"))
            {
                
                // The selected row is copied into the detail editor, and the type then sets which
                // fields are editable.
                SetUIValues_meetemp(dtMeetemp.Rows[ItemIndex]);
                
                if (RBLemp_type.SelectedValue.Equals("1"))
                {
                    TBemp_no.CssClass = "igoogle";
                    TBemp_no.Attributes.Add("onkeyup", "googleComplete('','TBemp_no,TBemp_name,TBdept_name',200,200,true)");
                    TBemp_name.Attributes.Add("readonly", "readonly");
                    TBdept_name.Attributes.Add("readonly", "readonly");
                    TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                    TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                }
                // A guest row drops the lookup CSS class so no suggestion list is attached.
                if (RBLemp_type.SelectedValue.Equals("2"))
                {
                    TBemp_no.CssClass = "";
                    // A guest has no employee lookup: the row keeps its number (a generated one only
                    // when it has none) and the name fields become editable.
                    if (TBemp_no.Text.Trim().Equals(""))
                        TBemp_no.Text = SheetNo.getSheetNo("emp_name", "0000", "00", "00", "0");
                    
                    TBemp_no.Attributes.Remove("readonly");
                    TBemp_name.Attributes.Remove("readonly");
                    TBdept_name.Attributes.Remove("readonly");
                    TBemp_no.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                    TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                    TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                }
                // Mode 1 puts the buttons into row-editing state.
                BtnState.SetBtnState4(this.Page, 1);
            }
            if(strMsg.Contains("DEL"))
            {
                // Delete works as in Detail_del, but the index comes straight from the
                // right-clicked row.
                dtMeetemp = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetemp, ItemIndex);
                Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetemp, "emp_no");
                BindGridView(dtMeetemp);
                ResetUIValues_meetemp();
                BtnState.SetBtnState4(this.Page, 0);
            }
        }
        #endregion
        /// <summary>
        /// 绑定GRIDVIEW
        /// </summary>
        /// <param name="dt"></param>
        private void BindGridView(DataTable dt)
        {
            // The grid shows only what was last bound, so every change to dtMeetemp is followed by
            // a rebind.
            this.GVdetail.DataSource = dt;
            this.GVdetail.DataBind();
        }
        #region 页面控件属性设置工具
        /// <summary>
        /// 规定页面各控件属性
        /// </summary>
        private void RegControls()
        {
            /*本页只设置标准工具条按钮.*/
            ImgBtn tToolBtn = (ImgBtn)this.Page.FindControl("IBdelete");
            // Returning the confirm result cancels the click on the client when the user declines;
            // FindControl may return null, so each button is checked.
            if (tToolBtn != null) tToolBtn.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            tToolBtn = (ImgBtn)this.Page.FindControl("IBdel");
            if (tToolBtn != null) tToolBtn.Attributes.Add("onclick", "return confirm('确定要删除吗？')");
            
            /*本页自动生成内容的文本框设为只读.*/
            TBmeet_id.Attributes.Add("readonly", "readonly");
            // These values are generated by the code: the id by SheetNo, the pinyin by
            // GetPYString, and the applicant from MyCookies.
            TBmeet_py.Attributes.Add("readonly", "readonly");
            TBemp_apply.Attributes.Add("readonly", "readonly");
            TDdate_apply.Attributes.Add("readonly", "readonly");
            TBperiods.Attributes.Add("readonly", "readonly");
        }
        private void SetTBmeet_idState()
        {
            // Toggles the id box between editable and read-only; state "0" unlocks it and stores
            // "1", which IBSearch_click treats as reload.
            if (HDsearchstate.Value == "0")
            {
                TBmeet_id.Attributes.Remove("readonly");
                TBmeet_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                HDsearchstate.Value = "1";

            }
            else if (HDsearchstate.Value == "1")
            {
                TBmeet_id.Attributes.Add("readonly", "readonly");
                TBmeet_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                HDsearchstate.Value = "0";
            }

        }
        #region 拼音转换
        public string GetPYString(string str)
        {
            string tempStr = "";
            foreach (char c in str)
            {
                // Printable ASCII 33 to 126 and spaces pass through. Every other character becomes
                // one letter from GetPYChar, so "A" followed by one Chinese character yields two
                // characters. A tab encodes to one byte and becomes "*".
                if ((int)c >= 33 && (int)c <= 126)
                {//字母和符号原样保留
                    tempStr += c.ToString();
                }
                else if (c == ' ')
                {
                    tempStr += c.ToString();
                }
                else
                {//累加拼音声母
                    tempStr += GetPYChar(c.ToString());
                }

            }

            return tempStr;
        }


        /// <summary>
        /// 取单个字符的拼音声母
        /// </summary>
        /// <param name="c">要转换的单个汉字</param>
        /// <returns>拼音声母</returns>
        public static string GetPYChar(string c)
        {
            byte[] array = new byte[2];
            // Encoding.Default is the server's system code page, so the letters depend on that
            // setting.
            array = System.Text.Encoding.Default.GetBytes(c);
            // Two bytes are combined into one code. For example, bytes 200 and 10 give 200*256+10
            // = 51210, which falls in the "q" band below. A character that encodes to one byte gets
            // code 0, which gives "*".
            int i = array.Length < 2 ? 0 : array[0] * 256 + array[1];
            // Codes below the first band, including single-byte characters, give "*".
            if (i < 45217) return "*";
            if (i < 45253)
                return "a";
            if (i < 45761)
                return "b";
            if (i < 46318)
                return "c";
            if (i < 46826)
                return "d";
            if (i < 47010)
                return "e";
            if (i < 47297)
                return "f";
            if (i < 47614)
                return "g";
            if (i < 48119)
                return "h";
            // The bands skip i, u and v, so those letters are never returned.
            if (i < 49062)
                return "j";
            if (i < 49324)
                return "k";
            if (i < 49896)
                return "l";
            if (i < 50371)
                return "m";
            if (i < 50614)
                return "n";
            if (i < 50622)
                return "o";
            if (i < 50906)
                return "p";
            if (i < 51387)
                return "q";
            if (i < 51446)
                return "r";
            if (i < 52218)
                return "s";
            if (i < 52698)
                return "t";
            if (i < 52980)
                return "w";
            if (i < 53689)
                return "x";
            if (i < 54481)
                return "y";
            if (i < 55290)
                return "z";
            // Codes past the last band give "*".
            return "*";

        }
        #endregion

        protected void RBLemp_type_SelectedIndexChanged1(object sender, EventArgs e)
        {
            // The cell's contents are replaced by a new TextBox with the same ID, styled for the
            // type just chosen.
            TDemp.Controls.Clear();
            TextBox tBox = new TextBox();
            tBox.ID = "TBemp_no";
            tBox.Attributes.Add("style","width:100px;");
           
            tBox.Font.Size = FontUnit.Parse("12px");
            tBox.BorderStyle = BorderStyle.Groove;
            if (RBLemp_type.SelectedValue.Equals("1"))
            {
                tBox.Attributes.Add("onkeyup", "googleComplete('','" + tBox.ID + ",TBemp_name,TBdept_name',200,200,true)");
                TBemp_name.Attributes.Add("readonly", "readonly");
                TBdept_name.Attributes.Add("readonly", "readonly");
                TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                tBox.CssClass = "igoogle";
            }
            if (RBLemp_type.SelectedValue.Equals("2"))
            {
                // A guest gets a generated number from SheetNo, and the name and department boxes
                // become editable.
                tBox.Text = SheetNo.getSheetNo("emp_name", "0000", "00", "00", "0");
                TBemp_name.Attributes.Remove("readonly");
                TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                TBdept_name.Attributes.Remove("readonly");
                TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
            }
            TDemp.Controls.Add(tBox);
        }
        #endregion

        #region 是主表的特别函数
        private void MakeMeetId()
        {
            // An id is generated only when the box is blank, so a loaded meeting keeps its id; the
            // number comes from SheetNo with the department in HDdept_no.
            if (this.TBmeet_id.Text.Trim().Equals(""))
                this.TBmeet_id.Text = SheetNo.getSheetNo("meets", HDdept_no.Value);
        }
        private int Agency_search_state(DataTable dtMaster)
        {

            return 0;
        }

        private string GetSummary()
        {
            string tRet;
            tRet = "会议申请";
            return tRet;
        }
        #endregion
    }
}
