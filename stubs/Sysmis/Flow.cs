// Stand-in for the framework's flow-sheet gateways (tables of the hj database), the sheet
// content store, the staff-name lookup and the toolbar button control.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Web;
using Sysmis.Data;

namespace Sysmis.Creator.BLL
{
    public class flow_type : eTable
    {
        public flow_type() : base("hj", "flow_type") { }

        public string GetFlow_Name(string flow_no)
        {
            DataTable dt = GetDataSet("flow_name", "flow_no='" + flow_no.Replace("'", "''") + "'");
            return dt.Rows.Count > 0 ? dt.Rows[0]["flow_name"].ToString() : "";
        }
    }

    public class fw2m : eTable
    {
        public fw2m() : base("hj", "fw2m") { }
    }

    public class fw2d : eTable
    {
        public fw2d() : base("hj", "fw2d") { }
    }

    public class flow_attach : eTable
    {
        public flow_attach() : base("hj", "flow_attach") { }

        // Links to the sheet's attachments under /SheetAttach/; "" when it has none.
        public string GetAttachList(string flow, string dept, string sheet)
        {
            SortedList keys = new SortedList();
            keys["f"] = flow; keys["d"] = dept; keys["s"] = sheet;
            DataTable dt = Query(conn, "select files_path, files_name, files_name_old from flow_attach where flow_no=@f and dept_no=@d and sheet_no=@s order by item_no", keys);
            string root = Sysmis.Common.Utility.iPath.GetiPath("pathAttach").Replace('\\', '/');
            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                string path = row["files_path"].ToString().Replace('\\', '/');
                if (path.StartsWith(root)) path = path.Substring(root.Length);
                string url = "/SheetAttach/" + (path.TrimStart('/') + "/").TrimStart('/').Replace("//", "/") + row["files_name"];
                sb.Append("<a href='" + HttpUtility.HtmlAttributeEncode(url) + "' target='_blank'>" + HttpUtility.HtmlEncode(row["files_name_old"].ToString()) + "</a><br/>");
            }
            return sb.ToString();
        }
    }
}

namespace Sysmis.Special.Flow.eFlow
{
    public class flow : eTable
    {
        public flow() : base("hj", "flow") { }

        // The sheet's approval steps (emp_no, state_no) in run order.
        public DataTable GetFlowList(string flow_no, string dept_no, string sheet_no)
        {
            SortedList keys = new SortedList();
            keys["f"] = flow_no; keys["d"] = dept_no; keys["s"] = sheet_no;
            return Query(conn, "select run_seq, emp_no, state_no from flow where flow_no=@f and dept_no=@d and sheet_no=@s order by run_seq", keys);
        }
    }
}

namespace Sysmis.Special.Flow
{
    public class htmIO
    {
        // The sheet's saved HTML file, <content folder>/<flow><dept><sheet>.htm; "" when none.
        public static string LoadContent(string flow_no, string dept_no, string sheet_no)
        {
            string file = Path.Combine(Sysmis.Common.Utility.iPath.GetiPath("pathHtm"), flow_no + dept_no + sheet_no + ".htm");
            return File.Exists(file) ? File.ReadAllText(file, Encoding.UTF8) : "";
        }
    }
}

namespace Sysmis.Special.sData.RS.Employee
{
    public class A01
    {
        public static string GetEmp_Name(string emp_no)
        {
            DataTable dt = new eTable("hj", "ldmis2000.a01").GetDataSet("A0101", "A0190='" + emp_no.Replace("'", "''") + "'");
            return dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : "";
        }
    }
}

namespace net2Ctrls
{
    public class ImgBtn : System.Web.UI.WebControls.ImageButton
    {
        // A disabled toolbar button is rendered disabled, so the browser does not click it.
        protected override void AddAttributesToRender(System.Web.UI.HtmlTextWriter writer)
        {
            if (!IsEnabled)
                writer.AddAttribute(System.Web.UI.HtmlTextWriterAttribute.Disabled, "disabled");
            base.AddAttributesToRender(writer);
        }
    }
}
