/*
 * Streams a stored PDF as a download, finding it from the a query value under the pathPDF root.
 * Nothing is written when the id is shorter than seven characters, or when the file is missing or
 * resolves outside that root.
 */
namespace Meeting.Preview
{
    using Sysmis.Common.Utility;
    using System;
    using System.Web;
    using System.Web.Services;
    using System.IO;

    [WebServiceBinding(ConformsTo=WsiProfiles.BasicProfile1_1), WebService(Namespace="http://tempuri.org/")]
    public class LoadPDF : IHttpHandler
    {
        public void ProcessRequest(HttpContext context)
        {
            context.Response.ContentType = "text/plain";
            string rootdir = iPath.GetiPath("pathPDF");
            string id = context.Request.QueryString["a"];
            if (id.Length < 7)
                return;
            // Files are grouped by the id's first two characters and then its next four: id
            // "ab1234c" maps to root + "ab\1234\ab1234c.pdf".
            rootdir += id.Substring(0, 2) + @"\" + id.Substring(2, 4) + @"\";
            string filePath = rootdir + id + ".pdf";
            FileInfo fileInfo = new FileInfo(filePath);
            // The resolved full path must begin with the resolved root, so an id that climbs out
            // through ".." is not served.
            if (fileInfo.Exists == true && fileInfo.FullName.StartsWith(Path.GetFullPath(iPath.GetiPath("pathPDF")), StringComparison.OrdinalIgnoreCase))
            {
                context.Response.Clear();
                string fileExtension = filePath.Substring(filePath.LastIndexOf(".")).Trim().ToLower();
                context.Response.AddHeader("Content-Disposition", "attachment;filename=" + fileInfo.Name);
                context.Response.WriteFile(fileInfo.FullName);
                // End stops the request right after the file, so nothing else is added to the
                // download.
                context.Response.End();
            }

        }

        public bool IsReusable
        {
            get
            {
                return false;
            }
        }
    }
}
