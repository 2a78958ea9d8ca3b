/*
 * Drives a meeting application form made of a master record for the meets table and a list of
 * attendees for the meetemp table. The attendee list lives in dtMeetemp in view state and is
 * edited in memory by the detail buttons and by clicks on grid rows. ItemIndex remembers the
 * selected row between requests. Saving inserts the master row, calls Delete on meetemp with a key
 * list holding the meeting id, and then inserts the in-memory list. The search button copies an
 * earlier meeting and its attendees into the form under the current id, which MakeMeetId generates
 * whenever the id box is empty.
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
using System.Web.Services;
using System.Collections.Generic;
using Sysmis.Data;
using Meeting.pubs;
using Sysmis.Common.Utility;
using net2Ctrls;

namespace Meeting.ZX
{
    public partial class Meets : System.Web.UI.Page
    {
        /// <summary>
        /// Kept in view state so it survives postbacks. The as cast turns a missing entry into
        /// null, so the getter yields null until GetDbData has run.
        /// </summary>
        public DataTable dtMeets
        {
            set { this.ViewState["dtMeets"] = value; }
            get { return this.ViewState["dtMeets"] as DataTable; }
        }
        /// <summary>
        /// The attendee list that every detail operation reads and replaces. Each assignment stores
        /// the new table back into view state, and only IBSave_click writes it to the database.
        /// </summary>
        public DataTable dtMeetemp
        {
            set { this.ViewState["dtMeetemp"] = value; }
            get { return this.ViewState["dtMeetemp"] as DataTable; }
        }
        /// <summary>
        /// Index of the selected attendee row. The getter unboxes the view-state entry directly, so
        /// reading it before it has ever been set throws; InitData sets it to 0 on the first
        /// request.
        /// </summary>
        public int ItemIndex
        {
            set { this.ViewState["itemindex"] = value; }
            get { return (int)this.ViewState["itemindex"]; }
        }

        //页面加载
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initial values are loaded only on the first request, while RegControls runs on every
            // request, postbacks included.
            if (!IsPostBack)//不是回发就进入
                InitData();
            RegControls();
            IBClose.Attributes.Add("onclick", "window.close()");
        }

        //页面控件初始化
        private void InitData()
        {
            Sysmis.Common.Utility.Pages.setHeaderInfo(Page, "会议申请");
            // The hidden department number must be filled before GetDbData, because MakeMeetId
            // passes HDdept_no to SheetNo.getSheetNo when it builds an id.
            HDdept_no.Value = MyCookies.getDept_no();
            HDemp_no.Value = MyCookies.getEmp_no();
            TBemp_apply.Text = MyCookies.getEmp_name();

            GetDbData();
            // Gives ItemIndex its first value, so later reads of the getter find an entry.
            ItemIndex = 0;


            // ResetUIValues_meets clears TBmeet_id, which empties the id that GetDbData just
            // generated. MakeMeetId fills it again when a detail is added or a search runs.
            ResetUIValues_meetemp();
            ResetUIValues_meets();
            
         }
        //从数据库取数据，用于初始化页面或者查询数据时调用
        private void GetDbData()
        {
            // Runs first so that both filters below use a non-empty meeting id, generated when the
            // box is empty.
            MakeMeetId();
            //表meets
            string company_filed = "*";
            string company_table = "dbo.meets";
            string company_where = "meet_id = '" + TBmeet_id.Text.Replace("'", "''") + "'";
            dtMeets = new eTable("hs", company_table).GetDataSet(company_filed, company_where);

            //表meetemp
            string employee_filed = "*";
            string employee_table = "dbo.meetemp";
            string employee_where = "meet_id = '" + TBmeet_id.Text.Replace("'", "''") + "'";
            // Loading every column gives dtMeetemp the schema that GetUIvalues_meetemp_update
            // needs, because it fills a NewRow by column name.
            dtMeetemp = new eTable("hs", employee_table).GetDataSet(employee_filed, employee_where);
        }

        //处理明细按钮点击（添加，删除，修改，取消）
        protected void AgencyDetail_Click(object sender, ImageClickEventArgs e)
        {
            ImgBtn imgbtn = sender as ImgBtn;
            // Dispatches on the clicked button's ID. An ID outside the four cases runs no detail
            // action, but the buttons are still reset to mode 0 afterwards, the same mode the DEL
            // branch of GridViewRow_Click uses.
            switch (imgbtn.ID)
            {
                case "IBadd": Detail_add(); break;
                case "IBdel": Detail_del(); break;
                case "IBedit": Detail_edit(); break;
                case "IBeditcancel": Detail_editcancel(); break;
            }
            //按钮状况控制
            BtnState.SetBtnState4(Page, 0);
        }

        //重置
        protected void IBRest_click(object sender, EventArgs e)
        {
            // Clears the meeting id and attendee number and locks the id box. The id stays empty
            // until MakeMeetId runs again.
            TBmeet_id.Text = "";
            TBemp_no.Text = "";
            TBmeet_id.Attributes.Add("readonly", "readonly");
            TBmeet_id.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");

            ResetUIValues_meets();
            ResetUIValues_meetemp();
            String theEvent = Request.Params[postEventArgumentID];
            // Clearing the rows in place keeps dtMeetemp's columns, so later adds still match the
            // schema. The view-state entry must already exist.
            dtMeetemp.Rows.Clear();
            BindGridView(dtMeetemp);
        }

        //保存内容
        protected void IBSave_click(object sender, EventArgs e)
        {

            // Errors from the column validator and from CheckMaster are joined into one text. Any
            // non-empty text blocks the save and is shown as a single message.
            string error = AutoValidator.CheckValue(this.Page, "hs", "meets", GetUIvalues_meets());
            error += CheckMaster();

            if (error != "")
                Sysmis.Common.Utility.Pages.Show(this.Page, error);
            else
            {
                int UIInsert;
                int UIDel;
                // The master row goes in first, and the attendee rows are written only when Insert
                // reports exactly one meets row.
                UIInsert = new Sysmis.Data.eTable("hs", "meets").Insert(GetUIvalues_meets());
                if (UIInsert == 1)
                {
                    // Delete receives "emp_no" and a key list that holds only meet_id. The
                    // in-memory attendee list is inserted after this call.
                    UIDel = new Sysmis.Data.eTable("hs", "meetemp").Delete("emp_no", GetUIValues_key());
                    int UIdel1 = new Sysmis.Data.eTable("hs", "meetemp").Insert(dtMeetemp);
                    // When the attendee insert reports zero rows, the page shows no message at
                    // all.
                    if (UIdel1 > 0)
                    {
                        // Only the rebind and the success message are guarded here. An exception
                        // in them shows 保存失败 even though both inserts have already run.
                        try
                        {
                            BindGridView(dtMeetemp);
                            Sysmis.Common.Utility.Pages.Show(this.Page, "保存成功!");
                            RegControls();
                        }
                        catch
                        {
                            Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");
                        }
                    }
                }
                else Sysmis.Common.Utility.Pages.Show(this.Page, "保存失败!");

            }
        }
        //关闭显示
        protected void IBClose_click(object sender, EventArgs e)
        {
            Response.Write("<script language=javascript>parent.location.reload();</script>");
        }

        //查询
        protected void IBSearch_click()
        {
            GetDbData();

            if (dtMeets != null && dtMeets.Rows.Count > 0)
                SetUIValues_meets(dtMeets.Rows[0]);
            
            if (dtMeetemp.Rows.Count > 0)
                BindGridView(dtMeetemp);
        }

        //添加明细
        protected void Detail_add()
        {
            // Runs before GetUIvalues_meetemp so that the new attendee row carries a meeting id
            // even when the box was empty.
            MakeMeetId();
            string error = AutoValidator.CheckValue(this.Page, "hs", "meetemp", GetUIvalues_meetemp());

            //错误检查
            string error1 = CheckDetail();
            if (error + error1 != "")
                Sysmis.Common.Utility.Pages.Show(this.Page, error + error1);
            else
            {
                // ItemIndex takes the row count before the insert, which is the position a new
                // last row would have: with 3 attendees it becomes 3.
                ItemIndex = dtMeetemp.Rows.Count;
                Sysmis.Common.DataTables.dtEdit.Insert(dtMeetemp, GetUIvalues_meetemp());
                BindGridView(dtMeetemp);
                ResetUIValues_meetemp();
                MakeMeetId();
            }
        }

        //删除明细
        protected void Detail_del()
        {
            // Removes the row at ItemIndex, which was set by the last row click or by Detail_add.
            // Assigning the result back to dtMeetemp also updates the view-state copy.
            dtMeetemp = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetemp, ItemIndex);
            Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetemp, "emp_no");
            BindGridView(dtMeetemp);
            ResetUIValues_meetemp();
        }

        //修改明细
        protected void Detail_edit()
        {
            // The edit path validates and applies a DataRow built with dtMeetemp.NewRow. That row
            // has the table's columns but is not added to the table by this call.
            string error = AutoValidator.CheckValue(this.Page, "hs", "meetemp", GetUIvalues_meetemp_update());
            //错误检查
            string error1 = CheckDetail();
            if (error + error1 != "")
                Sysmis.Common.Utility.Pages.Show(this.Page, error + error1);
            else
            {
                // Replaces the row at ItemIndex, which GridViewRow_Click set when the row was
                // selected.
                dtMeetemp = Sysmis.Common.DataTables.dtEdit.Update(dtMeetemp, ItemIndex, GetUIvalues_meetemp_update());
                BindGridView(dtMeetemp);
                ResetUIValues_meetemp();
            }
        }
        //取消明细
        protected void Detail_editcancel()
        {
            ResetUIValues_meetemp();
        }

        //==============================================================================
        //取得主表的数据
        private SortedList GetUIvalues_meets()
        {
            // Builds the column-to-value list used both by AutoValidator.CheckValue and by the
            // meets insert in IBSave_click.
            SortedList UIvalues = new SortedList();
            UIvalues["meet_id"] = TBmeet_id.Text;
            UIvalues["meet_name"] = TBmeet_name.Text;
            // Refreshes the read-only initials box from the current name as a side effect, so it
            // shows the value being saved. An all-ASCII name such as "AB 12" comes back unchanged.
            TBmeet_py.Text = GetPYString(TBmeet_name.Text);
            UIvalues["meet_py"] = TBmeet_py.Text;
            UIvalues["presider"] = TBpresider.Text;
            UIvalues["periods"] = TBperiods.Text;
            UIvalues["grade"] = TBgrade_meet.Text;
            UIvalues["hold"] = TBhold.Text;
            UIvalues["place"] = TBplace.Text;
            UIvalues["emp_apply"] = TBemp_apply.Text;
            // The saved date_apply is the server's current time at the moment of saving, not the
            // text in TBdate_apply.
            UIvalues["date_apply"] = DateTime.Now;
            UIvalues["remark"] = TBremark.Text;
            return UIvalues;
        }
        //填上主表数据
        private void SetUIValues_meets(DataRow dr)
        {
            TBmeet_name.Text = dr["meet_name"].ToString();
            TBmeet_py.Text = dr["meet_py"].ToString();
            TBpresider.Text = dr["presider"].ToString();
            TBperiods.Text = dr["periods"].ToString();
            TBgrade_meet.Text = dr["grade"].ToString();
            TBhold.Text = dr["hold"].ToString();
            TBplace.Text = dr["place"].ToString();
            TBemp_apply.Text = dr["emp_apply"].ToString();
            // The value goes through its string form and back, so an empty or null date throws.
            // The box shows only the date part.
            TBdate_apply.Text = Convert.ToDateTime(dr["date_apply"].ToString()).ToShortDateString();
            TBremark.Text = dr["remark"].ToString();
        }
        //重置主表
        private void ResetUIValues_meets()
        {
            TBmeet_id.Text = "";
            TBmeet_name.Text = "";
            TBmeet_py.Text = "";
            TBpresider.Text = "";
            // TBperiods is refilled from the query value a on every reset, so the page needs that
            // value in its address.
            TBperiods.Text = Request["a"].ToString();
            TBgrade_meet.Text = "";
            TBhold.Text = "";
            TBplace.Text = "";
            TBemp_apply.Text = MyCookies.getEmp_name();
            TBremark.Text = "";
            TBdate_apply.Text = System.DateTime.Today.ToShortDateString();
        }
        //取得明细数据 一般是UIValues用于插入用
        private SortedList GetUIvalues_meetemp()
        {
            // Detail_add uses this list both to validate the attendee and to insert it into
            // dtMeetemp. For emp_type, the grid shows 1 as 内部 and any other value as 来宾.
            SortedList UIvalues = new SortedList();

            UIvalues["meet_id"] = TBmeet_id.Text;
            UIvalues["emp_type"] = RBLemp_type.SelectedValue; ;
            UIvalues["emp_no"] = TBemp_no.Text;
            UIvalues["emp_name"] = TBemp_name.Text;
            UIvalues["dept_name"] = TBdept_name.Text;
            return UIvalues;
        }

        //取得明细数据 一般是UIRow
        private DataRow GetUIvalues_meetemp_update()
        {
            DataRow UIrow = dtMeetemp.NewRow();

            UIrow["meet_id"] = TBmeet_id.Text;
            UIrow["emp_type"] = RBLemp_type.SelectedValue;
            UIrow["emp_no"] = TBemp_no.Text;
            UIrow["emp_name"] = TBemp_name.Text;
            UIrow["dept_name"] = TBdept_name.Text;

            return UIrow;
        }
        //UI填上数据
        private void SetUIValues_meetemp(DataRow dr)
        {
            RBLemp_type.SelectedValue = dr["emp_type"].ToString();
            TBemp_no.Text = dr["emp_no"].ToString();
            TBemp_name.Text = dr["emp_name"].ToString();
            TBdept_name.Text = dr["dept_name"].ToString();
        }
        //重置明细数据
        private void ResetUIValues_meetemp()
        {
            TBemp_no.Text = "";
            TBemp_name.Text = "";
            TBdept_name.Text = "";
            // Puts the number box back into staff mode: keyup autocomplete fills the number, name
            // and department boxes, and the last two are locked. The type is reset to 1 below to
            // match.
            TBemp_no.CssClass = "igoogle";
            TBemp_no.Attributes.Add("onkeyup", "googleComplete('','TBemp_no,TBemp_name,TBdept_name',200,200,true)");
            TBemp_name.Attributes.Add("readonly", "readonly");
            TBdept_name.Attributes.Add("readonly", "readonly");
            TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
            RBLemp_type.SelectedValue = "1";
        }
        //取得要操作的关键字
        private SortedList GetUIValues_key()
        {
            //受控对象的关键字一般由会议编辑确定，会议编辑在主表
            SortedList UIvalues = new SortedList();
            UIvalues["meet_id"] = TBmeet_id.Text;
            return UIvalues;
        }

        //主表检查
        private string CheckMaster()
        {
            return "";
        }
        //明细检查
        private string CheckDetail()
        {
            return "";
        }
        //==========================================================================

        //以下是设置明细的显示


        //当绑定行数据时产生事件(所绑定的事件可以产生任何你想要产生的操作)
        protected void GVdetail_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //鼠标经过时，行背景色变
                e.Row.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#fcf4c2';this.style.cursor='hand'");
                //鼠标移出时，行背景色变
                e.Row.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                //在这儿定义了单击GridView中的行触发的事件
                e.Row.Attributes.Add("onclick", "javascript:__doPostBack('GridViewRow','GVR" + e.Row.RowIndex.ToString() + "');return false;");
                // The postback argument is a three-letter prefix plus the row index: GVR for a
                // click anywhere on the row, DEL for a right click on the first cell. Row 12 sends
                // GVR12, and GridViewRow_Click splits the argument at position 3.
                e.Row.Cells[0].Attributes.Add("oncontextmenu", "javascript:__doPostBack('GridViewRow','DEL" + e.Row.RowIndex.ToString() + "');return false;");

                // The first cell holds emp_type: 1 is shown as 内部 and anything else as 来宾. This
                // changes only the rendered text, not dtMeetemp.
                e.Row.Cells[0].Text = e.Row.Cells[0].Text == "1" ? "内部" : "来宾";

            }


        }
        //出发选中GridView行事件=======
        protected void GridViewRow_Click(object sender, EventArgs e)
        {
            //获取采集目标行的ID值
            String theEvent = Request.Params[postEventArgumentID];
            // Substring(3) drops the prefix, so DEL4 gives 4. An argument shorter than three
            // characters, or with a non-numeric tail, throws before either branch, and Int16 caps
            // the index at 32767.
            ItemIndex = Convert.ToInt16(theEvent.Substring(3));
            //行被选中
            if (theEvent.Contains("GVR"))
            {
                // The index follows dtMeetemp's row order, which matches the grid because every
                // change to the table rebinds the grid from it.
                SetUIValues_meetemp(dtMeetemp.Rows[ItemIndex]);

                // Type 1 restores staff mode with locked name and department boxes, while type 2
                // unlocks all three boxes. After either branch, the buttons switch to mode 1.
                if (RBLemp_type.SelectedValue.Equals("1"))
                {
                    TBemp_no.CssClass = "igoogle";
                    TBemp_no.Attributes.Add("onkeyup", "googleComplete('','TBemp_no,TBemp_name,TBdept_name',200,200,true)");
                    TBemp_name.Attributes.Add("readonly", "readonly");
                    TBdept_name.Attributes.Add("readonly", "readonly");
                    TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                    TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                }
                if (RBLemp_type.SelectedValue.Equals("2"))
                {
                    TBemp_no.CssClass = "";
                    // A guest has no staff number: the row keeps the number generated for it, and
                    // only a row without one gets a generated number.
                    if (TBemp_no.Text.Trim().Equals(""))
                        TBemp_no.Text = SheetNo.getSheetNo("emp_name", "0000", "00", "00", "0");
                    TBemp_no.Attributes.Remove("readonly");
                    TBemp_name.Attributes.Remove("readonly");
                    TBdept_name.Attributes.Remove("readonly");
                    TBemp_no.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                    TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                    TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                }
                //按钮状况控制
                BtnState.SetBtnState4(Page, 1);
            }
            if (theEvent.Contains("DEL"))
            {
                // The same deletion as Detail_del, reached by right-clicking the first cell. It
                // then resets the buttons to mode 0.
                dtMeetemp = Sysmis.Common.DataTables.dtEdit.Delete(dtMeetemp, ItemIndex);
                Sysmis.Common.DataTables.dtEdit.SetItemInt(dtMeetemp, "emp_no");
                BindGridView(dtMeetemp);
                ResetUIValues_meetemp();

                BtnState.SetBtnState4(Page, 0);
            }
        }

        //绑定数据源
        private void BindGridView(System.Data.DataTable dt)
        {
            GVdetail.DataSource = dt;
            GVdetail.DataBind();
        }

        //控件初始化
        private void RegControls()
        {
            //点击删除按钮的时候会出现确认提示
            ImgBtn vIBdelete = (ImgBtn)this.Page.FindControl("IBdelete");
            // The confirmation is attached only when FindControl finds the control at page level.
            // The cast is direct, so a control with that ID but a different type throws.
            if (vIBdelete != null) vIBdelete.Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            vIBdelete = (ImgBtn)this.Page.FindControl("IBdel");
            if (vIBdelete != null) vIBdelete.Attributes.Add("onclick", "return confirm('确定要删除吗？')");

            // These boxes get their values from code and are marked read-only in the browser on
            // every request.
            TBmeet_id.Attributes.Add("readonly", "readonly");
            TBmeet_py.Attributes.Add("readonly", "readonly");
            TBemp_apply.Attributes.Add("readonly", "readonly");
            TDdate_apply.Attributes.Add("readonly", "readonly");
            TBperiods.Attributes.Add("readonly", "readonly");
        }

        //会议id状态（可修改，不可修改）控制
        private void SetTBmeet_idState()
        {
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
        /// <summary>
        /// 输出汉字拼音首字母
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public  string GetPYString(string str)
        {
            // Printable ASCII from 33 to 126 and the space are kept as they are. Every other
            // character is replaced by what GetPYChar returns, which is a single letter or *.
            string tempStr = "";
            foreach (char c in str)
            {
                if ((int)c >= 33 && (int)c <= 126)
                {//字母和符号原样保留
                    tempStr += c.ToString();
                }
                else if (c == 32)
                {//空格原样保留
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
            array = System.Text.Encoding.Default.GetBytes(c);
            // Builds a two-byte code from the system default ANSI encoding: first byte × 256 +
            // second byte. A character that encodes to one byte gets code 0, which gives "*".
            int i = array.Length < 2 ? 0 : array[0] * 256 + array[1];

            // The bounds are checked in ascending order, so each one is an exclusive upper limit
            // and the first match wins; a code of 0xB0B0 passes the first test and stops at the
            // second, giving a. Codes below the first bound or at or above the last give *, and
            // the letters i, u and v are never returned.
            if (i < 0xB0A1) return "*";
            if (i < 0xB0C5) return "a";
            if (i < 0xB2C1) return "b";
            if (i < 0xB4EE) return "c";
            if (i < 0xB6EA) return "d";
            if (i < 0xB7A2) return "e";
            if (i < 0xB8C1) return "f";
            if (i < 0xB9FE) return "g";
            if (i < 0xBBF7) return "h";
            if (i < 0xBFA6) return "j";
            if (i < 0xC0AC) return "k";
            if (i < 0xC2E8) return "l";
            if (i < 0xC4C3) return "m";
            if (i < 0xC5B6) return "n";
            if (i < 0xC5BE) return "o";
            if (i < 0xC6DA) return "p";
            if (i < 0xC8BB) return "q";
            if (i < 0xC8F6) return "r";
            if (i < 0xCBFA) return "s";
            if (i < 0xCDDA) return "t";
            if (i < 0xCEF4) return "w";
            if (i < 0xD1B9) return "x";
            if (i < 0xD4D1) return "y";
            if (i < 0xD7FA) return "z";
            return "*";
        }




        protected void RBLemp_type_SelectedIndexChanged1(object sender, EventArgs e)
        {
            // Clears TDemp and adds a freshly built TextBox with the ID TBemp_no. Inside this
            // method the local TBemp_no hides the designer field, so the name and department boxes
            // are the only page controls changed here.
            TDemp.Controls.Clear();
            TextBox TBemp_no = new TextBox();
            TBemp_no.ID = "TBemp_no";
            TBemp_no.Attributes.Add("style", "width:100px;");
            TBemp_no.Font.Size = FontUnit.Parse("12px");
            TBemp_no.BorderStyle = BorderStyle.Groove;
            if (RBLemp_type.SelectedValue.Equals("1"))
            {
                TBemp_no.Attributes.Add("onkeyup", "googleComplete('','" + TBemp_no.ID + ",TBemp_name,TBdept_name',200,200,true)");
                TBemp_name.Attributes.Add("readonly", "readonly");
                TBdept_name.Attributes.Add("readonly", "readonly");
                TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "EDF3FA");
                TBemp_no.CssClass = "igoogle";
            }
            // Type 2 gives the new box a generated number and unlocks the name and department
            // boxes for typing.
            if (RBLemp_type.SelectedValue.Equals("2"))
            {
                TBemp_no.Text = SheetNo.getSheetNo("emp_name", "0000", "00", "00", "0");
                TBemp_name.Attributes.Remove("readonly");
                TBdept_name.Attributes.Remove("readonly");
                TBemp_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
                TBdept_name.Style.Add(HtmlTextWriterStyle.BackgroundColor, "FFFFFF");
            }
            TDemp.Controls.Add(TBemp_no);
        }
        //自动编号
        private void MakeMeetId()
        {
            // Only an empty or whitespace-only id is replaced, so an existing id is kept across
            // calls. A new number comes from SheetNo.getSheetNo for meets, using the department
            // number in HDdept_no.
            if (TBmeet_id.Text.Trim().Equals(""))
                TBmeet_id.Text = SheetNo.getSheetNo("meets", HDdept_no.Value);
        }
        private int Agency_search_state(DataTable dtMaster)
        {
            return 0;
        }



        private string GetSummary()
        {
            return "会议申请";
        }

        protected void IBSearch_Click(object sender, EventArgs e)
        {
            // Copies an earlier meeting into the form. MakeMeetId first makes sure the current id
            // exists, and the copied attendees are then moved under that id.
            MakeMeetId();
            // Matches meetings whose name starts with the typed name and whose apply date is on or
            // before the TBdate_apply text, newest first. Only the first result row is used.
            // Because of the inner join, a meeting with no attendees is never found.
            string whereStr = "a.meet_name like'" + TBmeet_name.Text.Replace("'", "''") + "%'"
                              + "and a.date_apply <='"+TBdate_apply.Text.Replace("'", "''")+"'"
                              + "order by date_apply desc";

            string Table = "meets a inner join dbo.meetemp b on a.meet_id=b.meet_id";
            DataTable dt1 = new DataTable();
            dt1 = new Sysmis.Data.eTable("hs", Table).GetDataSet("distinct a.meet_name,a.date_apply,b.meet_id", whereStr);
            // When nothing matches, the form is left unchanged.
            if (dt1 == null || dt1.Rows.Count == 0)
                return;

            string dtwhere = "meet_id ='" + dt1.Rows[0]["meet_id"].ToString().Replace("'", "''") + "'";

            DataTable dt2 = new DataTable();
            dt2 = new Sysmis.Data.eTable("hs", "meetemp").GetDataSet(" meet_id,emp_type,emp_no,emp_name,dept_name",dtwhere);

            DataTable dt3 = new DataTable();
            // Rows[0] is read without a check because the meet_id came from a meets row through
            // the join.
            dt3 = new Sysmis.Data.eTable("hs", "meets").GetDataSet(" meet_id,meet_name,meet_py,presider,periods,grade,hold,place,emp_apply,date_apply,remark", dtwhere);

            TBmeet_name.Text = dt3.Rows[0]["meet_name"].ToString();
            TBmeet_py.Text = dt3.Rows[0]["meet_py"].ToString();
            TBpresider.Text = dt3.Rows[0]["presider"].ToString();
            TBperiods.Text = dt3.Rows[0]["periods"].ToString();
            TBgrade_meet.Text = dt3.Rows[0]["grade"].ToString();
            TBhold.Text = dt3.Rows[0]["hold"].ToString();
            TBplace.Text = dt3.Rows[0]["place"].ToString();
            TBemp_apply.Text = dt3.Rows[0]["emp_apply"].ToString();
            // The apply date becomes today and TBmeet_id is kept, so a later save inserts the copy
            // under the current id.
            TBdate_apply.Text = System.DateTime.Today.ToShortDateString();
            TBremark.Text = dt3.Rows[0]["remark"].ToString();

            // Copy gives a separate table. Every attendee's meet_id is then rewritten to the
            // current id, so the attendees are saved with the new meeting.
            dtMeetemp = dt2.Copy();

            for (int i = 0; i < dtMeetemp.Rows.Count; i++)
            {
                dtMeetemp.Rows[i]["meet_id"] = TBmeet_id.Text;  
            }
            BindGridView(dtMeetemp);
        }

    }
}
