/*
 * Shows one meeting's details and its attendee list. It reads meet_id from query parameter a and
 * queries meets joined with meetemp twice, once for the meeting fields and once for the attendees.
 * Both results are written as HTML-encoded table rows into divtext and div1, on first load only.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using Sysmis.Common.Utility;
using Sysmis.Data;
using Sysmis.Factory.BLL;

namespace Meeting.ZX
{
    public partial class Eqmeets : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                InitData();
        }

        private void InitData()
        {
            Getqmeets();
        }
        private void Getqmeets()
        {
            // Query parameter a is required; without it, ToString throws.
            string meet_id = Request["a"].ToString();
            string strWhere = "a.meet_id ='" + meet_id.Replace("'", "''") + "'";
            string strTablesView = " meets a inner join dbo.meetemp b on a.meet_id=b.meet_id";
            DataTable dt = new DataTable();
            // The join repeats the meeting columns for every attendee, and distinct reduces them
            // to one row. A meeting with no attendees returns no rows, so no details are shown.
            dt= ((DBTable)new eTable("hs", strTablesView)).GetDataSet("distinct a.meet_name,a.meet_py,a.presider,a.periods,a.grade,a.hold,a.place,a.remark", strWhere);
            StringBuilder strSql = new StringBuilder();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // The name and meet_py are written back to back in the same cell.
                strSql.Append("<tr><td class='STYLE14'>会议名称</td><td colspan='3'>" + HttpUtility.HtmlEncode(dt.Rows[i]["meet_name"].ToString()) + HttpUtility.HtmlEncode(dt.Rows[i]["meet_py"].ToString()) + "</td><td class='STYLE14'>会议周期</td><td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["periods"].ToString()) + "</td></tr>");
                strSql.Append("<tr><td class='STYLE14'>会议主席</td><td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["presider"].ToString()) + "</td><td class='STYLE14'>会议等级</td><td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["grade"].ToString()) + "</td><td class='STYLE14'>会议地点</td><td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["place"].ToString()) + "</td></tr>");
                strSql.Append("<tr><td class='STYLE14'>主办部门</td><td width ='90px'>" + HttpUtility.HtmlEncode(dt.Rows[i]["hold"].ToString()) + "</td><td  class='STYLE14'>备注</td><td colspan='3'>" + HttpUtility.HtmlEncode(dt.Rows[i]["remark"].ToString()) + "</td></tr>");
            }
            divtext.InnerHtml = strSql.ToString();
            DataTable dts = new DataTable();
            // Uses the same join and filter, this time selecting the distinct attendee columns;
            // only the name and department are displayed.
            dts = ((DBTable)new eTable("hs", strTablesView)).GetDataSet("distinct b.emp_type,b.emp_no,b.emp_name,b.dept_name", strWhere);
            StringBuilder strSqls = new StringBuilder();
            strSqls.Append("<tr><td class='STYLE15'>参会人员</td><td  class='STYLE15'>部门</td></tr>");
            for (int i = 0; i < dts.Rows.Count; i++)
            {
                strSqls.Append("<tr><td>" + HttpUtility.HtmlEncode(dts.Rows[i]["emp_name"].ToString()) + "</td><td >" + HttpUtility.HtmlEncode(dts.Rows[i]["dept_name"].ToString()) + "</td></tr>");
            }
            div1.InnerHtml = strSqls.ToString();
        }
    }
}
