/*
 * Lists and accepts attachment files for one meeting, stored in a subfolder named after the
 * meeting id under pathAttach's Meeting folder. On first load the meeting id and employee number
 * come from query values a and b. The id is kept in a label and the number in ViewState, so both
 * survive the upload postback. An upload is saved to a temp folder first and then moved into the
 * meeting folder. Its name gets the employee number and a hyphen as a prefix, which is also the
 * pattern the listing filters on.
 */
namespace Meeting.Tools
{
    using Sysmis.Common.Utility;
    using System;
    using System.IO;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class Eattach : Page
    {
        private string files_path;
        private string param;
        private string meeting_id;
        /// <summary>
        /// Kept in ViewState because plain fields are reset on every postback, and IBupload_Click
        /// still needs the number to prefix file names.
        /// </summary>
        private string emp_no { get { return (string)ViewState["emp_no"]; } set { ViewState["emp_no"] = value; } }
        private string rootDir = Sysmis.Common.Utility.iPath.GetiPath("pathAttach") + "Meeting\\";
        private string tempDir = Sysmis.Common.Utility.iPath.GetiPath("pathAttach") + "TEMP\\";
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label TBmeeting_id;
        protected FileUpload fileUp;
        protected Button IBupload;
        protected HtmlGenericControl DIVimg;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (!base.IsPostBack)
            {
                this.InitData();
            }
        }

        private void InitData()
        {
            // Both query values are required; without either one the page stays empty.
            if (!string.IsNullOrEmpty(Request.QueryString["a"]) && !string.IsNullOrEmpty(Request.QueryString["b"]))
            {
                param = Request.QueryString["a"].ToString();
                TBmeeting_id.Text = param;
                emp_no = Request.QueryString["b"].ToString();
                this.Getimg();
            }
        }

        private void Getimg()
        {
            meeting_id = TBmeeting_id.Text.ToString();
            files_path = rootDir + meeting_id + "\\";
            if (!IsUnder(rootDir, files_path))
            {
                return;
            }
            if (!Directory.Exists(files_path))
            {
                Directory.CreateDirectory(files_path);
            }
            // Lists only files carrying this employee's prefix, and searches subfolders as well.
            string[] files = Directory.GetFiles(files_path, emp_no + "-*.*", SearchOption.AllDirectories);
            string html = "<table cellspacing='0' cellpadding='0' width='600px'>";
            // Links are built on the current request's host under /SheetAttach/Meeting/ followed
            // by the meeting id.
            string url = "http://" + HttpContext.Current.Request.Url.Host + "/SheetAttach/Meeting/" + meeting_id + "/";
            for (int i = 0; i < files.Length; i++)
            {
                html += "<tr><td>";
                // The link text drops the first six characters of each file name.
                html += "<a href='" + url + Path.GetFileName(files[i]) + "'>" + Path.GetFileName(files[i]).Substring(6) + "</a>";
                html += "</td></tr>";
            }
            html += "</table>";
            DIVimg.InnerHtml = html;
        }

        private string CheckFile()
        {
            return "";
        }

        /// <summary>
        /// Resolves both paths and adds a trailing separator to the root, so a sibling such as
        /// Meeting2\x is not taken to lie under Meeting\. The comparison ignores case.
        /// </summary>
        private static bool IsUnder(string baseDir, string path)
        {
            string root = Path.GetFullPath(baseDir);
            if (!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                root += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(path);
            return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected void IBupload_Click(object sender, System.EventArgs e)
        {
            string msg = this.CheckFile();
            if (msg.Equals(""))
            {
                string fileName = "";
                string tempPath = tempDir + "12345\\";
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
                meeting_id = TBmeeting_id.Text.ToString();
                files_path = rootDir + meeting_id + "\\";
                // Path.GetFileName drops any client-side folder part and the name is lowercased:
                // employee 1001 uploading Report.PDF stores "1001-report.pdf".
                fileName = emp_no + "-" + Path.GetFileName(fileUp.FileName).ToLower();
                // Both the final location and the temp location must resolve inside their folders;
                // otherwise the upload is dropped without a message.
                if (!IsUnder(rootDir, files_path + fileName) || !IsUnder(tempPath, tempPath + fileName))
                {
                    return;
                }
                fileUp.SaveAs(tempPath + fileName);
                string tempFile = tempDir + "12345\\" + fileName;
                if (File.Exists(tempFile))
                {
                    if (!Directory.Exists(files_path))
                    {
                        Directory.CreateDirectory(files_path);
                    }
                    string target = files_path + fileName;
                    // An existing file with the same name is deleted first because File.Move does
                    // not overwrite its destination, so a re-upload replaces the old copy.
                    if (File.Exists(target))
                    {
                        File.Delete(target);
                    }
                    File.Move(tempFile, target);
                    Pages.Show(this.Page, "上传成功！");
                    // Rebuilds the listing so the new file appears after the postback.
                    this.Getimg();
                }
            }
            else
            {
                Pages.Show(this.Page, msg);
            }
        }
    }
}
