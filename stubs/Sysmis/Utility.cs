// Stand-in for the framework's utility classes (Sysmis.Common.Utility): page messages,
// field validation against the table's columns, sheet numbers, URL/cookie encryption, paths.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MySqlConnector;
using Sysmis.Factory.BLL;

namespace Sysmis.Common.Utility
{
    public class Pages
    {
        public static void Show(Page page, string msg)
        {
            string text = msg.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "").Replace("\n", "\\n");
            page.ClientScript.RegisterStartupScript(page.GetType(), "Show" + text.GetHashCode(), "alert('" + text + "');", true);
        }

        public static void setHeaderInfo(Page page, string title)
        {
            if (page.Header != null)
                page.Header.Title = title;
        }
    }

    public class AutoValidator
    {
        public static string CheckValue(Page page, string conn, string table, SortedList values)
        {
            string msg = "";
            DataTable cols = Columns(conn, table);
            foreach (DataRow col in cols.Rows)
            {
                string name = col["column_name"].ToString();
                if (values.ContainsKey(name))
                    msg += Check(page, col, values[name]);
            }
            return msg;
        }

        public static string CheckValue(Page page, string conn, string table, DataRow row)
        {
            SortedList values = new SortedList(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn dc in row.Table.Columns)
                values[dc.ColumnName] = row[dc];
            return CheckValue(page, conn, table, values);
        }

        static DataTable Columns(string conn, string table)
        {
            string schema = null;
            string[] parts = table.Replace("dbo.", "").Split('.');
            if (parts.Length > 1) schema = parts[0];
            SortedList p = new SortedList();
            p["t"] = parts[parts.Length - 1].Trim();
            p["s"] = schema;
            return DBTable.Query(conn, "select column_name, is_nullable, data_type, character_maximum_length from information_schema.columns"
                + " where table_schema = coalesce(@s, database()) and table_name = @t order by ordinal_position", p);
        }

        static string Check(Page page, DataRow col, object value)
        {
            string text = value == null || value == DBNull.Value ? "" : Convert.ToString(value, CultureInfo.CurrentCulture).Trim();
            string label = Label(page, col["column_name"].ToString());
            string type = col["data_type"].ToString().ToLower();
            if (text == "")
                return col["is_nullable"].ToString() == "NO" ? label + "不能为空！\n" : "";
            if (col["character_maximum_length"] != DBNull.Value && text.Length > Convert.ToInt64(col["character_maximum_length"]))
                return label + "长度不能超过" + col["character_maximum_length"] + "个字符！\n";
            decimal number;
            DateTime date;
            if ((type.Contains("int") || type == "decimal" || type == "double" || type == "float") && !decimal.TryParse(text, out number))
                return label + "必须是数字！\n";
            if ((type.Contains("date") || type == "timestamp") && !(value is DateTime) && !DateTime.TryParse(text, out date))
                return label + "不是正确的日期！\n";
            return "";
        }

        // The field's caption is the text of the page's TD<column> cell, where the page has one.
        static string Label(Page page, string column)
        {
            HtmlTableCell td = page.FindControl("TD" + column) as HtmlTableCell;
            if (td != null)
            {
                string text = "";
                foreach (Control c in td.Controls)
                    if (c is LiteralControl) text += ((LiteralControl)c).Text;
                text = HttpUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(text, "<[^>]*>", "")).Trim().TrimEnd(':', '：', '*').Trim();
                if (text != "") return text;
            }
            return column;
        }
    }

    public class SheetNo
    {
        // The next number of that sheet, 6 characters.
        public static string getSheetNo(string name, string dept)
        {
            return Next(name).ToString("000000");
        }

        // The next number of that sheet, 5 characters (guest staff numbers).
        public static string getSheetNo(string name, string dept, string a, string b, string c)
        {
            return Next(name).ToString("00000");
        }

        static int Next(string name)
        {
            using (MySqlConnection cn = DBTable.Open("hs"))
            using (MySqlTransaction tran = cn.BeginTransaction())
            {
                MySqlCommand cmd = new MySqlCommand("insert into sheetno (sheet_name, dept_no, last_no) values (@n, '', 1) on duplicate key update last_no = last_no + 1", cn, tran);
                cmd.Parameters.AddWithValue("@n", name);
                cmd.ExecuteNonQuery();
                cmd.CommandText = "select last_no from sheetno where sheet_name = @n and dept_no = ''";
                int no = Convert.ToInt32(cmd.ExecuteScalar());
                tran.Commit();
                return no;
            }
        }
    }

    public class Encrypt
    {
        static SymmetricAlgorithm Algorithm()
        {
            Aes aes = Aes.Create();
            byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(ConfigurationManager.AppSettings["encryptKey"]));
            aes.Key = hash;
            aes.IV = MD5.Create().ComputeHash(hash);
            return aes;
        }

        public static string EncryptURL(string text)
        {
            using (SymmetricAlgorithm alg = Algorithm())
            {
                byte[] data = Encoding.UTF8.GetBytes(text);
                data = alg.CreateEncryptor().TransformFinalBlock(data, 0, data.Length);
                return Convert.ToBase64String(data).TrimEnd('=').Replace('+', '-').Replace('/', '_');
            }
        }

        public static string DecryptURL(string text)
        {
            string b64 = text.Replace('-', '+').Replace('_', '/');
            b64 = b64.PadRight(b64.Length + (4 - b64.Length % 4) % 4, '=');
            using (SymmetricAlgorithm alg = Algorithm())
            {
                byte[] data = Convert.FromBase64String(b64);
                return Encoding.UTF8.GetString(alg.CreateDecryptor().TransformFinalBlock(data, 0, data.Length));
            }
        }

        public static string EncryptCookies(string text)
        {
            return EncryptURL(text);
        }

        public static string DecryptCookies(string text)
        {
            return DecryptURL(text);
        }
    }

    public class iPath
    {
        // The appSettings path; "~/" stands for the site's folder.
        public static string GetiPath(string key)
        {
            string path = ConfigurationManager.AppSettings[key];
            if (path.StartsWith("~/"))
                path = HttpRuntime.AppDomainAppPath.TrimEnd('/', '\\') + "/" + path.Substring(2);
            return path;
        }
    }
}
