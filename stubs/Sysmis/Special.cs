// Stand-in for the framework's suggestion lists (Sysmis.Special.Query.mGoogle) and report data
// files (Sysmis.Special.Report.XmlData). The report server reads the XML files this writes.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Text;
using System.Web;

namespace Sysmis.Special.Query
{
    public class mGoogle
    {
        // An HTML table: one header row of titles, one row a suggestion; the client script fills
        // the listed fields, in order, from the cells of the row chosen.
        public static string GetGoogleList(DataTable dt, string[] titles)
        {
            StringBuilder sb = new StringBuilder("<table class='googlelist'><tr>");
            foreach (string title in titles)
                sb.Append("<th>").Append(HttpUtility.HtmlEncode(title)).Append("</th>");
            sb.Append("</tr>");
            foreach (DataRow row in dt.Rows)
            {
                sb.Append("<tr>");
                foreach (object cell in row.ItemArray)
                    sb.Append("<td>").Append(HttpUtility.HtmlEncode(Convert.ToString(cell))).Append("</td>");
                sb.Append("</tr>");
            }
            return sb.Append("</table>").ToString();
        }

        public static string GetGoogleList(DataTable dt)
        {
            string[] titles = new string[dt.Columns.Count];
            for (int i = 0; i < titles.Length; i++)
                titles[i] = dt.Columns[i].ColumnName;
            return GetGoogleList(dt, titles);
        }

        // A fixed list kept in appSettings as "google_<name>", items separated by commas.
        public static string GetGoogleStatic(string name, string[] titles)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add(name);
            foreach (string item in (ConfigurationManager.AppSettings["google_" + name] ?? "").Split(','))
                if (item.Trim() != "")
                    dt.Rows.Add(item.Trim());
            return GetGoogleList(dt, titles);
        }
    }
}

namespace Sysmis.Special.Report
{
    public class XmlData
    {
        // <report folder>/<name>.xml, data with schema.
        public static void SaveTempFile2(DataSet ds, string name)
        {
            string folder = Sysmis.Common.Utility.iPath.GetiPath("pathReport");
            Directory.CreateDirectory(folder);
            ds.WriteXml(Path.Combine(folder, name + ".xml"), XmlWriteMode.WriteSchema);
        }
    }
}

namespace Sysmis.Common.Mails
{
    using System.Net.Mail;

    // The Notes mail server is not rebuilt: each send is written as one .eml file to the mail
    // folder of the settings (a pickup directory).
    public class Sender
    {
        public void Send4notes(string account, string to, string subject, string htmlBody, string attachPaths)
        {
            MailMessage mail = new MailMessage();
            mail.From = new MailAddress(account + "@localhost");
            foreach (string address in to.Split(',', ';'))
                if (address.Trim() != "")
                    mail.To.Add(address.Trim());
            if (mail.To.Count == 0)
                return;
            mail.Subject = subject;
            mail.SubjectEncoding = Encoding.UTF8;
            mail.Body = htmlBody;
            mail.BodyEncoding = Encoding.UTF8;
            mail.IsBodyHtml = true;
            foreach (string file in (attachPaths ?? "").Split(',', ';'))
                if (file.Trim() != "")
                    mail.Attachments.Add(new Attachment(file.Trim()));
            string folder = Sysmis.Common.Utility.iPath.GetiPath("pathMail");
            Directory.CreateDirectory(folder);
            SmtpClient client = new SmtpClient();
            client.DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory;
            client.PickupDirectoryLocation = Path.GetFullPath(folder);
            client.Send(mail);
        }
    }
}
