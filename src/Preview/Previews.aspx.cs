/*
 * Renders a read-only preview of one flow sheet from the query value "a", which is decrypted into
 * a key and split into flow, department and sheet numbers. Page_Load runs its steps in a fixed
 * order on every request: the key fields must be set before InitData queries with them, and
 * InitData must fill dtFw2d before ReplyList copies it. The later steps fill the title, serial
 * labels, stored content, attachments, a coloured approval chain and one approval control per past
 * opinion, hiding each section that has nothing to show.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Sysmis.Common.Utility;
using Sysmis.Creator.BLL;
using Sysmis.Data;
using Sysmis.Factory.BLL;
using Sysmis.Special.Flow;
using Sysmis.Special.Flow.eFlow;
using Sysmis.Special.sData.RS.Employee;


namespace Meeting.Preview
{
    public partial class Previews : System.Web.UI.Page
    {
        /// <summary>
        /// Key parts cut from param by InitData; every query and name lookup in the later steps
        /// reads them.
        /// </summary>
        string param = string.Empty;
        string flow_no = string.Empty;
        string dept_no = string.Empty;
        string sheet_no = string.Empty;

        DataTable dtFwtype = new DataTable();
        DataTable dtFw2m = new DataTable();
        DataTable dtFw2d = new DataTable();

        protected void Page_Load(object sender, EventArgs e)
        {
            ParamRequest();
            InitData();
            PageFormat();
            LoadMyContent();
            AttachList();
            FlowList();
            ReplyList();
        }

        void ParamRequest()
        {
            // Without "a" a fixed key is used, so the page still renders one fixed sheet.
            if (Request.QueryString["a"] != null)
            {
                param = Encrypt.DecryptURL(Request.QueryString["a"]);
            }
            else
            {
                param = "R12112200904";
            }
        }

        /// <summary>
        /// Doubles each single quote so a value fits inside a single-quoted SQL literal; for
        /// example O'Neil becomes O''Neil.
        /// </summary>
        static string SqlText(string value)
        {
            return value.Replace("'", "''");
        }

        void InitData()
        {
            // param needs at least 12 characters or Substring throws; a key such as AB1234567890
            // gives flow_no AB, dept_no 1234 and sheet_no 567890.
            flow_no = param.Substring(0, 2);
            dept_no = param.Substring(2, 4);
            sheet_no = param.Substring(6, 6);

            // Each filter is a single-quoted condition built with SqlText; the last two queries
            // match the same flow, department and sheet.
            dtFwtype = new flow_type().GetDataSet(string.Format(@"flow_no='{0}'", SqlText(flow_no)));
            dtFw2m = new fw2m().GetDataSet(string.Format(@"flow_no='{0}' and dept_no='{1}' and sheet_no='{2}'", SqlText(flow_no), SqlText(dept_no), SqlText(sheet_no)));
            dtFw2d = new fw2d().GetDataSet(string.Format(@"flow_no='{0}' and dept_no='{1}' and sheet_no='{2}'", SqlText(flow_no), SqlText(dept_no), SqlText(sheet_no)));
        }

        void PageFormat()
        {
            d1mypreview.Style.Add("width", "630px");
            LBsheet_serial1.Text = flow_no + "-" + dept_no + "-" + sheet_no;
            LBsheet_serial2.Text = LBsheet_serial1.Text;
            d121title.InnerHtml = new flow_type().GetFlow_Name(flow_no);
            d16bottom.Visible = true;
            LBcreatedate.Text = DateTime.Now.ToString();
        }

        void LoadMyContent()
        {
            d123mycontent.InnerHtml = htmIO.LoadContent(flow_no, dept_no, sheet_no);
        }

        /// <summary>
        /// 讀取附件文件
        /// </summary>
        void AttachList()
        {
            var res = new flow_attach().GetAttachList(flow_no, dept_no, sheet_no);
            if (String.IsNullOrEmpty(res.Trim()))
                d13attach.Visible = false;
            else
                TDattach.InnerHtml = res;
        }

        /// <summary>
        /// 讀取審核記錄
        /// </summary>
        void FlowList()
        {
            DataTable dt = new flow().GetFlowList(flow_no, dept_no, sheet_no);

            DataColumn dc = new DataColumn("emp_name");
            dt.Columns.Add(dc);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Row 0 always takes its name from A01.GetEmp_Name; later rows first query the
                // hj/fwmanager table by emp_no and fall back to A01.GetEmp_Name when that returns
                // no row.
                if (i == 0)
                {
                    dt.Rows[0]["emp_name"] = A01.GetEmp_Name(dt.Rows[0]["emp_no"].ToString());
                }
                else
                {
                    eTable etHj = new eTable("hj", "fwmanager");
                    DataTable dtEmp = etHj.GetDataSet(@"emp_no='" + SqlText(dt.Rows[i]["emp_no"].ToString()) + @"'");
                    dt.Rows[i]["emp_name"] = dtEmp.Rows.Count > 0 ? dtEmp.Rows[0]["emp_name"].ToString() : A01.GetEmp_Name(dt.Rows[i]["emp_no"].ToString());
                }
            }
            if (dt.Rows.Count > 0)
            {
                d14flw.Visible = true;
                TDflow.InnerHtml = GetFlowList(dt);
            }
            else
            {
                d14flw.Visible = false;
            }
        }

        void ReplyList()
        {
            // Works on a copy so adding emp_name and later setting the view's RowFilter leave
            // dtFw2d unchanged.
            DataTable dt = dtFw2d.Copy();

            DataColumn dc = new DataColumn("emp_name");
            dt.Columns.Add(dc);

            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (i == 0)
                {
                    dt.Rows[0]["emp_name"] = A01.GetEmp_Name(dt.Rows[0]["emp_no"].ToString());
                }
                else
                {
                    eTable etHj = new eTable("hj", "fwmanager");
                    DataTable dtEmp = etHj.GetDataSet(@"emp_no='" + SqlText(dt.Rows[i]["emp_no"].ToString()) + @"'");
                    dt.Rows[i]["emp_name"] = dtEmp.Rows.Count > 0 ? dtEmp.Rows[0]["emp_name"].ToString() : A01.GetEmp_Name(dt.Rows[i]["emp_no"].ToString());
                }
            }

            if (dt.Rows.Count > 0)
            {
                d15allnotes.Visible = true;
                GetAllNotes(dt);
            }
            else
            {
                d15allnotes.Visible = false;
            }
        }

        /// <summary>
        /// Concatenates one styled name per row in row order, joined by gray arrows: state 0 gray
        /// text, 1 white on blue, 2 white on green, 3 white on red. Any other state adds no name
        /// but still gets an arrow, since the arrow test checks only the index; states 2, 1, 0 give
        /// green, blue, gray names with two arrows.
        /// </summary>
        string GetFlowList(DataTable dt)
        {
            string res = string.Empty;
            int rcount = dt.Rows.Count;
            for (int i = 0; i < rcount; i++)
            {
                string state = dt.Rows[i]["state_no"].ToString();
                if (state == "0")//等待審核
                {
                    res += "<a style='color: gray; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>" + dt.Rows[i]["emp_name"].ToString() + "</a>";
                }
                else
                {
                    if (state == "1")
                    {
                        res += "<a style='color: white; background-color: #0066ff; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>" + dt.Rows[i]["emp_name"].ToString() + "</a>";
                    }
                    if (state == "2")
                    {
                        res += "<a style='color: white; background-color: #009933; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>" + dt.Rows[i]["emp_name"].ToString() + "</a>";
                    }
                    if (state == "3")
                    {
                        res += "<a style='color: white; background-color: #ff3300; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>" + dt.Rows[i]["emp_name"].ToString() + "</a>";
                    }
                }
                if (i < rcount - 1)
                {
                    res += "<a style='color: gray; padding-right: 1px; padding-left: 1px;'>→</a>";
                }
            }
            return res;
        }

        /// <summary>
        /// Rebuilds the opinion panel from scratch: clears it, adds a header label, then adds one
        /// uapprove.ascx control per row whose state_no is not '1'.
        /// </summary>
        void GetAllNotes(DataTable dt)
        {
            d15allnotes.Controls.Clear();
            Label lb = new Label();
            lb.Text = "以下是历史审核意见:";
            lb.ForeColor = System.Drawing.Color.FromName("blue");
            lb.Font.Size = FontUnit.Parse("12px");
            d15allnotes.Controls.Add(lb);

            DataView dv = dt.DefaultView;
            dv.RowFilter = "state_no <> '1'"; //只需顯示每份簽呈的歷史核准記錄,提交時寫入
            int rcount = dv.Count;
            // If every row is filtered out the panel is hidden again, even though ReplyList just
            // made it visible.
            if (rcount == 0) d15allnotes.Visible = false;
            for (int i = 0; i < rcount; i++)
            {
                string emp_name = dv[i]["emp_name"].ToString();
                string state_no = dv[i]["state_no"].ToString();
                // chk_date must parse as a date, or Convert.ToDateTime throws; "g" gives the short
                // date and short time of the current culture.
                string chk_date = Convert.ToDateTime(dv[i]["chk_date"].ToString()).ToString("g");
                string notes = dv[i]["notes"].ToString();
                string run_seq = dv[i]["run_seq"].ToString();
                // Only state 2 reads as agreed; every other remaining state, including 0 and 3, is
                // shown as not agreed.
                string state_name = (state_no == "2") ? "同意" : "不同意";

                // Properties are set by reflection on the loaded control's runtime type, so it
                // must expose writable Emp_no, State_no, Chk_date and Notes properties or
                // GetProperty returns null and SetValue throws; Emp_no receives the display name.
                UserControl ucApprove = (UserControl)LoadControl("../UCtrls/uapprove.ascx");
                Type a = ucApprove.GetType();
                System.Reflection.PropertyInfo PIuser = a.GetProperty("Emp_no");
                PIuser.SetValue(ucApprove, emp_name, null);
                System.Reflection.PropertyInfo PIdate = a.GetProperty("State_no");
                PIdate.SetValue(ucApprove, state_name, null);
                System.Reflection.PropertyInfo PIntname = a.GetProperty("Chk_date");
                PIntname.SetValue(ucApprove, chk_date, null);
                System.Reflection.PropertyInfo PIntno = a.GetProperty("Notes");
                PIntno.SetValue(ucApprove, notes, null);
                d15allnotes.Controls.Add(ucApprove);
            }
        }

    }
}
