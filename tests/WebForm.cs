// Web Forms round trip against the running site (DESIGN.md section 8):
// GET a page, keep its form fields, set values by name, post a button or __doPostBack.
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

/// <summary>
/// Holds one browser session: cookies persist across requests, while Fields and Buttons are rebuilt
/// from every response, so Set calls must come after the Get, Click or PostBack whose page they
/// fill in.
/// </summary>
public class WebForm
{
    /// <summary>
    /// Base address used only while no page has been loaded, that is while Url is null.
    /// </summary>
    public const string Site = "http://127.0.0.1";
    public readonly CookieContainer Cookies = new CookieContainer();
    public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();
    public readonly Dictionary<string, string> Buttons = new Dictionary<string, string>(); // name -> value, "\0image" for image buttons
    public Uri Url;
    public string Html = "";
    public HttpStatusCode Status;
    readonly HttpClient http;
    /// <summary>
    /// Pending uploads keyed by field name; Post empties this after one multipart request.
    /// </summary>
    readonly Dictionary<string, Tuple<string, byte[]>> files = new Dictionary<string, Tuple<string, byte[]>>();
    /// <summary>
    /// The action attribute of the last page's form, resolved against Url when posting; empty posts
    /// back to the same address.
    /// </summary>
    string action = "";

    /// <summary>
    /// The handler shares Cookies, so session cookies set by one response go out with every later
    /// request.
    /// </summary>
    public WebForm() => http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies }) { Timeout = TimeSpan.FromMinutes(3) };

    /// <summary>
    /// A relative url is resolved against the current page, or against the site root before the
    /// first load.
    /// </summary>
    public WebForm Get(string url) => Load(http.GetAsync(new Uri(Url ?? new Uri(Site + "/"), url)).Result);

    // null removes the field (unchecks a box)
    public WebForm Set(string name, string value)
    {
        // Returns this so calls chain, as in Set(...).Set(...).Click(...).
        if (value == null) Fields.Remove(name); else Fields[name] = value; return this;
    }

    // a file for an <input type="file">; the next post goes as multipart/form-data
    public WebForm File(string name, string fileName, byte[] content) { files[name] = Tuple.Create(fileName, content); return this; }

    public WebForm Click(string button)
    {
        var extra = new List<KeyValuePair<string, string>>();
        // An image button is recognised from coordinates, so name.x=1 and name.y=1 are posted; a
        // name missing from Buttons leaves v null and posts the name with an empty value.
        if (Buttons.TryGetValue(button, out var v) && v == "\0image")
        {
            extra.Add(Pair(button + ".x", "1"));
            extra.Add(Pair(button + ".y", "1"));
        }
        else extra.Add(Pair(button, v ?? ""));
        return Post(extra);
    }

    public WebForm PostBack(string target, string argument = "")
    {
        // These hidden fields are what __doPostBack would fill; Load clears them with the other
        // fields once the response arrives.
        Fields["__EVENTTARGET"] = target;
        Fields["__EVENTARGUMENT"] = argument;
        return Post(new List<KeyValuePair<string, string>>());
    }

    static KeyValuePair<string, string> Pair(string k, string v) => new KeyValuePair<string, string>(k, v);

    WebForm Post(List<KeyValuePair<string, string>> extra)
    {
        // Form fields go first and the clicked button's pairs last.
        var all = Fields.Concat(extra).ToList();
        HttpContent body;
        if (files.Count == 0)
            body = new StringContent(string.Join("&", all.Select(p => WebUtility.UrlEncode(p.Key) + "=" + WebUtility.UrlEncode(p.Value))),
                Encoding.UTF8, "application/x-www-form-urlencoded");
        else
        {
            // A fresh random boundary per request, so it cannot match any field text.
            string b = "----wf" + Guid.NewGuid().ToString("N");
            var ms = new System.IO.MemoryStream();
            void W(string t) { var x = Encoding.UTF8.GetBytes(t); ms.Write(x, 0, x.Length); }
            // Multipart parts carry values unencoded, unlike the urlencoded branch.
            foreach (var p in all) W($"--{b}\r\nContent-Disposition: form-data; name=\"{p.Key}\"\r\n\r\n{p.Value}\r\n");
            foreach (var f in files)
            {
                W($"--{b}\r\nContent-Disposition: form-data; name=\"{f.Key}\"; filename=\"{f.Value.Item1}\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                ms.Write(f.Value.Item2, 0, f.Value.Item2.Length);
                W("\r\n");
            }
            W($"--{b}--\r\n");
            body = new ByteArrayContent(ms.ToArray());
            body.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + b);
            // Clearing the files makes the next post urlencoded again unless File is called anew.
            files.Clear();
        }
        // Url serves as the base here, so a page must have been loaded before any post.
        return Load(http.PostAsync(new Uri(Url, action), body).Result);
    }

    WebForm Load(HttpResponseMessage r)
    {
        Status = r.StatusCode;
        // Taken from the request the response answers, which after a redirect is the final
        // address.
        Url = r.RequestMessage.RequestUri;
        Html = r.Content.ReadAsStringAsync().Result;
        Fields.Clear();
        Buttons.Clear();
        // Only the first form is parsed; without one, inputs anywhere in the page are read.
        var form = Regex.Match(Html, @"<form\b([^>]*)>(.*?)</form>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
        string scope = form.Success ? form.Groups[2].Value : Html;
        action = form.Success && Attrs(form.Groups[1].Value).TryGetValue("action", out var a) ? a : "";
        foreach (Match m in Regex.Matches(scope, @"<input\b([^>]*)>", RegexOptions.IgnoreCase))
        {
            var at = Attrs(m.Groups[1].Value);
            // Like a browser, inputs without a name or marked disabled are not submitted.
            if (!at.TryGetValue("name", out var name) || at.ContainsKey("disabled")) continue;
            at.TryGetValue("value", out var value);
            at.TryGetValue("type", out var type);
            switch ((type ?? "text").ToLowerInvariant())
            {
                // Unchecked boxes are left out; a checked one without a value posts "on".
                case "checkbox": case "radio": if (at.ContainsKey("checked")) Fields[name] = value ?? "on"; break;
                case "submit": case "button": Buttons[name] = value ?? ""; break;
                case "image": Buttons[name] = "\0image"; break;
                case "file": case "reset": break;
                default: Fields[name] = value ?? ""; break;
            }
        }
        foreach (Match m in Regex.Matches(scope, @"<select\b([^>]*)>(.*?)</select>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            var at = Attrs(m.Groups[1].Value);
            if (!at.TryGetValue("name", out var name) || at.ContainsKey("disabled")) continue;
            var options = Regex.Matches(m.Groups[2].Value, @"<option\b([^>]*)>(.*?)</option>", RegexOptions.Singleline | RegexOptions.IgnoreCase).Cast<Match>().ToList();
            // The option marked selected wins; otherwise the first option, as a browser shows it.
            var pick = options.FirstOrDefault(o => Attrs(o.Groups[1].Value).ContainsKey("selected")) ?? options.FirstOrDefault();
            if (pick != null)
                Fields[name] = Attrs(pick.Groups[1].Value).TryGetValue("value", out var ov) ? ov : WebUtility.HtmlDecode(pick.Groups[2].Value.Trim());
        }
        foreach (Match m in Regex.Matches(scope, @"<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline | RegexOptions.IgnoreCase))
        {
            var at = Attrs(m.Groups[1].Value);
            if (at.TryGetValue("name", out var name) && !at.ContainsKey("disabled"))
                Fields[name] = WebUtility.HtmlDecode(Regex.Replace(m.Groups[2].Value, @"^\r?\n", ""));
        }
        return this;
    }

    // the text of each data row of a grid, cells joined by '|'
    public string[] Grid(string id = "GVdetail")
    {
        // With no table of that id the match is empty and the result is an empty array.
        var table = Regex.Match(Html, "<table[^>]*id=\"" + id + "\".*?</table>", RegexOptions.Singleline).Value;
        // Skip(1) drops the header row; tags inside each cell are stripped, so "<td><a>x</a></td>"
        // yields "x".
        return Regex.Matches(table, "<tr[^>]*>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>().Skip(1)
            .Select(r => string.Join("|", Regex.Matches(r.Groups[1].Value, "<td[^>]*>(.*?)</td>", RegexOptions.Singleline).Cast<Match>()
                .Select(c => WebUtility.HtmlDecode(Regex.Replace(c.Groups[1].Value, "<[^>]*>", "")).Trim()))).ToArray();
    }

    // attributes of a tag (names lower-cased, values HTML-decoded; a bare attribute maps to itself)
    static Dictionary<string, string> Attrs(string tag)
    {
        var d = new Dictionary<string, string>();
        // Matches a name, then optionally '=' with a double-quoted, single-quoted or bare value.
        foreach (Match m in Regex.Matches(tag, @"([^\s=/>""']+)(?:\s*=\s*(?:""([^""]*)""|'([^']*)'|([^\s>]+)))?"))
        {
            string k = m.Groups[1].Value.ToLowerInvariant();
            // When an attribute repeats, its first occurrence is kept.
            if (d.ContainsKey(k)) continue;
            d[k] = m.Groups[2].Success ? WebUtility.HtmlDecode(m.Groups[2].Value)
                 : m.Groups[3].Success ? WebUtility.HtmlDecode(m.Groups[3].Value)
                 : m.Groups[4].Success ? WebUtility.HtmlDecode(m.Groups[4].Value) : k;
        }
        return d;
    }
}

public static class Site
{
    // the web root, src/ beside tests/
    public static readonly string Root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "src"));
}

// Reads and writes MariaDB to check what a page saved.
public static class Db
{
    /// <summary>
    /// Connects as root with no password; ConvertZeroDateTime turns zero dates into DateTime values
    /// instead of throwing.
    /// </summary>
    public const string Conn = "Server=127.0.0.1;Port=3306;User ID=root;ConvertZeroDateTime=True;AllowUserVariables=True;";

    /// <summary>
    /// Each call opens its own connection and disposes of it before returning.
    /// </summary>
    static T Use<T>(Func<MySqlConnection, T> f) { using (var c = new MySqlConnection(Conn)) { c.Open(); return f(c); } }
    /// <summary>
    /// A database NULL comes back as null rather than DBNull.
    /// </summary>
    public static object Scalar(string sql) => Use(c => { var v = new MySqlCommand(sql, c).ExecuteScalar(); return v is DBNull ? null : v; });
    public static DataTable Rows(string sql) => Use(c => { var t = new DataTable(); new MySqlDataAdapter(sql, c).Fill(t); return t; });
    public static int Exec(string sql) => Use(c => new MySqlCommand(sql, c).ExecuteNonQuery());
}
