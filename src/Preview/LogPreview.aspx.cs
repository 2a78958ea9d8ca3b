/*
 * Shows a read-only preview of one meeting. On the first request the meeting id comes from the
 * encrypted query parameter "a". The meeting row fills two table cells, and the meetinglog rows
 * are bound to the data list, both read with the same meeting_id filter.
 */
using System;
using Sysmis.Common.Utility;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using net2Ctrls;

namespace Meeting.Preview
{
    public partial class LogPreview : System.Web.UI.Page
    {
        private string param = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            // The lookup and binding run only on the first request, not on postbacks.
            if (!IsPostBack) ParamRequest();
            SaveFw2mformycontent();
        }

        private void ParamRequest()
        {
            if (Request.QueryString["a"] != null)
            {
                try
                {
                    // A failed decryption is swallowed; param then keeps its initial value and
                    // InitData still runs.
                    param = Encrypt.DecryptURL(Request.QueryString["a"].ToString());
                }
                catch
                {
                }
               
            }
            else
                param = "MF2112102002";

            InitData();
        }

        private void InitData()
        {
            // Single quotes are doubled so the id stays one string literal in the filter; for
            // example, a'b becomes meeting_id='a''b'. The same filter serves both tables.
            string tfilt = "meeting_id='" + (param ?? string.Empty).Replace("'", "''") + "'";
            DataTable dt = new Sysmis.Data.eTable("hs", "meeting").GetDataSet(tfilt);
            if (dt.Rows.Count > 0)
            {
                // Only the first matching meeting row is shown.
                SetUIvalue(dt.Rows[0]);
            }
            DataTable dt2 = new Sysmis.Data.eTable("hs", "meetinglog").GetDataSet(tfilt);
            if (dt2 != null)
            {
                Dlstdetail.DataSource = dt2;
                Dlstdetail.DataBind();
            }
        }

        private void SaveFw2mformycontent()
        {
            StringWriter tString = new StringWriter();
            Html32TextWriter tWriter = new Html32TextWriter(tString);
            try
            {
                this.d123mycontent.RenderControl(tWriter);//获得控件中生成的html源代码
            }
            catch
            {
               
            }
        }

        /// <summary>
        /// 生成明细界面数据
        /// </summary>
        private void SetUIvalue(DataRow dr)
        {
            if (dr != null)
            {
                meeting_id.InnerText = dr["meeting_id"].ToString();
                this.meet_name.InnerText = dr["meet_name"].ToString();
            }
        }
       
        private static string filter = string.Empty;
    }
}
