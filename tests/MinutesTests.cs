// Issue 4: meeting notices, minutes (Emeetingnotic, Emeetingrecord, Emeetingkey, Emeetinglog,
// Emeetingdel, LogPreview), each driven through the running site. Meetings are set up directly.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Sysmis.Common.Utility;
using Xunit;

public class MinutesTests
{
    /// <summary>
    /// Outgoing mail is written here as .eml files; the mail tests compare the folder contents
    /// before and after a send.
    /// </summary>
    static readonly string MailDir = Path.Combine(Site.Root, "App_Data", "Mail");

    // a 6-character id (the progress handler takes the first 6 characters of its id as meeting_id)
    internal static string NewId() => "Z" + Guid.NewGuid().ToString("N").Substring(0, 5).ToUpper();

    // a meeting `days` from today at 10:00 with the given attendees (emp_no:name; 9xxxx = guest)
    internal static string Meeting(string id, string name, int days, params string[] emps)
    {
        // The offset counts from today: 0 is today, negative values are past meetings, and every
        // meeting runs from 10:00 to 11:00.
        string day = DateTime.Today.AddDays(days).ToString("yyyy-MM-dd");
        // Every meeting is filed under meet_id T4; the names passed in are what tell the tests'
        // meetings apart.
        Db.Exec($"insert into hs.meeting (meeting_id, meet_id, meet_name, presider, place, date_meeting, date_end, remark) values ('{id}', 'T4', '{name}', '李四', '一号会议室', '{day} 10:00', '{day} 11:00', '备注{id}')");
        foreach (var e in emps)
        {
            // Each attendee is "emp_no:name"; a number starting with 9 is stored as emp_type 2
            // (guest), any other as 1, and dept_name is left empty.
            var p = e.Split(':');
            Db.Exec($"insert into hs.meetingemp (meeting_id, emp_type, emp_no, emp_name, dept_name) values ('{id}', '{(p[0].StartsWith("9") ? "2" : "1")}', '{p[0]}', '{p[1]}', '')");
        }
        return id;
    }

    /// <summary>
    /// Writes one minutes row by position: meeting_id, item_no, content, emp_no, emp_name, dept_no,
    /// dept_name, hasten; hasten "1" shows as 是 in the grids and "0" as 否.
    /// </summary>
    internal static void Item(string id, int no, string content, string emp = "10001", string name = "张三", string dept = "0101", string deptName = "行政部", string hasten = "1") =>
        Db.Exec($"insert into hs.meetinglog values ('{id}', {no}, '{content}', '{emp}', '{name}', '{dept}', '{deptName}', '{hasten}')");

    /// <summary>
    /// Joins each row's columns with '|', so a query with no rows gives an empty array.
    /// </summary>
    internal static string[] Col(string sql) => Db.Rows(sql).Rows.Cast<System.Data.DataRow>().Select(r => string.Join("|", r.ItemArray)).ToArray();

    /// <summary>
    /// Reads the report XML the site writes for minutes, named LOG plus the meeting id plus
    /// MEETING.
    /// </summary>
    internal static string Report(string name) => File.ReadAllText(Path.Combine(Site.Root, "App_Data", "Report", name + ".xml"));

    // fills the fields from the suggestion row that starts with `pick`, as a click in googleComplete's list does
    internal static void Suggest(WebForm w, string query, string fields, string typed, string pick)
    {
        // The field names map by position onto the cells of the chosen suggestion row.
        var names = fields.Split(',');
        var list = new WebForm().Get($"/Query/myGoogle.ashx?idGoogle=g_{query}&{query}={WebUtility.UrlEncode(typed)}").Html;
        // Skip(1) drops the header row; First throws when no row starts with pick, which fails the
        // test at this point.
        var cells = Regex.Matches(list, "<tr>(.*?)</tr>").Cast<Match>().Skip(1)
            .Select(r => Regex.Matches(r.Groups[1].Value, "<td>(.*?)</td>").Cast<Match>().Select(c => WebUtility.HtmlDecode(c.Groups[1].Value)).ToArray())
            .First(c => string.Join("|", c).StartsWith(pick));
        // The chosen row must have at least as many cells as field names, or indexing past its
        // cells throws.
        for (int i = 0; i < names.Length; i++) w.Set(names[i], cells[i]);
    }

    // the .eml files written since `before` whose body names `text`: (recipients, subject+body)
    static Tuple<string[], string>[] Mails(string[] before, string text) =>
        Directory.GetFiles(MailDir, "*.eml").Except(before).Select(f =>
        {
            // The first blank line separates the headers from the body; any later blank lines are
            // joined back into the body with "\n".
            var parts = Regex.Split(File.ReadAllText(f), "\r?\n\r?\n");
            string head = parts[0], body = string.Join("\n", parts.Skip(1));
            // A base64 body is decoded only after every whitespace character is removed, since the
            // encoded text is wrapped across lines.
            if (head.Contains("Content-Transfer-Encoding: base64")) body = Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Replace(body, @"\s", "")));
            // Reads the To header together with its folded continuation lines, strips spaces and
            // angle brackets, and sorts the addresses so the comparison does not depend on their
            // order.
            var to = Regex.Match(head, @"^To: (.*(?:\r?\n[ \t].*)*)", RegexOptions.Multiline).Groups[1].Value
                .Split(',').Select(a => a.Trim().Trim('<', '>')).OrderBy(a => a).ToArray();
            return Tuple.Create(to, body);
        }).Where(m => m.Item2.Contains(text)).ToArray();

    /// <summary>
    /// Collects the text of each alert('...') call in the page; a message that contains a single
    /// quote would be cut short.
    /// </summary>
    static string[] Alerts(WebForm w) => Regex.Matches(w.Html, @"alert\('([^']*)'\)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

    [Fact]
    public void Notice_ListsTodayAndNextSixDaysWithAttendees()
    {
        // Offsets 0 and 6 fall inside the notice window and 7 falls outside; the meeting one day
        // ahead is dropped only because it gets minutes on the next line.
        string today = Meeting(NewId(), "今日会", 0, "10001:张三", "90001:来宾甲"), soon = Meeting(NewId(), "周内会", 6, "10003:王五"),
               later = Meeting(NewId(), "下周会", 7, "10003:王五"), done = Meeting(NewId(), "已记录会", 1, "10003:王五");
        Item(done, 1, "已有记录");

        var w = new WebForm().Get("/ZX/Emeetingnotic.aspx");
        // Today's meetings are listed in the divtext body and the next six days in div1.
        var todayRows = Regex.Match(w.Html, "<tbody id=\"divtext\">.*?</tbody>", RegexOptions.Singleline).Value;
        var weekRows = Regex.Match(w.Html, "<tbody id=\"div1\">.*?</tbody>", RegexOptions.Singleline).Value;
        // Attendee names appear separated by spaces with a trailing space, and the row's mail link
        // posts back IBmail with the meeting id.
        Assert.Matches(today + "</td>.*今日会.*一号会议室.*李四.*张三 来宾甲 .*__doPostBack\\('IBmail','" + today + "'\\)", todayRows);
        Assert.Matches(soon + "</td>.*周内会.*王五 ", weekRows);
        Assert.DoesNotContain(soon, todayRows);
        Assert.DoesNotContain(later, w.Html);
        Assert.DoesNotContain(done, w.Html);   // meetings with minutes need no notice
    }

    [Fact]
    public void Notice_MailGoesExactlyToTheAttendeesWithAnAddress()
    {
        // 孙七 has no e-mail, 90001 is a guest without a userinfo row
        string id = Meeting(NewId(), "通知会" + Guid.NewGuid().ToString("N").Substring(0, 6), 2, "10001:张三", "10005:孙七", "10003:王五", "90001:来宾甲");
        string name = Db.Scalar($"select meet_name from hs.meeting where meeting_id='{id}'").ToString();
        // The files present before the send are excluded, so mail written by earlier runs cannot
        // match.
        var before = Directory.GetFiles(MailDir, "*.eml");

        var w = new WebForm().Get("/ZX/Emeetingnotic.aspx").PostBack("IBmail", id);
        Assert.Contains("发送成功!", Alerts(w));
        var mail = Assert.Single(Mails(before, name));
        // Only attendees with a userinfo row that holds an address receive the mail, sorted as
        // Mails returns them.
        Assert.Equal(new[] { "wangwu@example.com", "zhangsan@example.com" }, mail.Item1);
        Assert.Contains("请准时参加", mail.Item2);
    }

    [Fact]
    public void Record_ListsRecentMeetingsWithMinuteLinks_AndMailsTheMinutes()
    {
        string name = "纪要会" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // A meeting 13 days back is listed; one 15 days back and one 3 days ahead are not.
        string id = Meeting(NewId(), name, -13, "10002:李四", "10005:孙七"), old = Meeting(NewId(), name, -15), ahead = Meeting(NewId(), name, 3);
        Item(id, 1, "落实预算");
        var before = Directory.GetFiles(MailDir, "*.eml");

        var w = new WebForm().Get("/ZX/Emeetingrecord.aspx");
        Assert.Contains($"window.open('Emeetingkey.aspx?a={id}'", w.Html);
        Assert.Contains($"window.open('Emeetinglog.aspx?a={id}'", w.Html);
        Assert.Contains($"window.open('Emeetingdel.aspx?a={id}'", w.Html);
        Assert.DoesNotContain(old, w.Html);
        Assert.DoesNotContain(ahead, w.Html);

        w.PostBack("IBmail", id);
        Assert.Contains("发送成功!", Alerts(w));
        var mail = Assert.Single(Mails(before, name));
        // Of the two attendees, only the one with an address receives the minutes.
        Assert.Equal(new[] { "lisi@example.com" }, mail.Item1);
        Assert.Contains("会议记录", mail.Item2);
    }

    [Fact]
    public void Key_SavesOneItemWithTheNextNumberAndXml_EmptyContentFails()
    {
        string id = Meeting(NewId(), "逐条会", 0, "10001:张三");
        Item(id, 1, "第一条");

        var w = new WebForm().Get("/ZX/Emeetingkey.aspx?a=" + id);
        w.Set("TBcontent", "第二条：采购投影仪").Set("TBemp_name", "王五").Set("TBdept_name", "信息部").Click("IBSave");
        // The content box is cleared after a successful save, ready for the next item.
        Assert.Equal("", w.Fields["TBcontent"]);
        Assert.Equal(new[] { "1|第一条|张三|行政部|1", "2|第二条：采购投影仪|王五|信息部|1" },
            Col($"select item_no, content, emp_name, dept_name, hasten from hs.meetinglog where meeting_id='{id}' order by item_no"));
        Assert.Contains("第二条：采购投影仪", Report("LOG" + id + "MEETING"));

        // Saving with empty content shows an alert and adds no row, so the count stays at 2.
        w.Set("TBcontent", "").Click("IBSave");
        Assert.Contains("保存失败!", Alerts(w));
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar($"select count(*) from hs.meetinglog where meeting_id='{id}'")));
    }

    [Fact]
    public void Log_AddSelectEditByLookupAndSave_ReplacesTheMinutes_EmptyCannotSave()
    {
        string id = Meeting(NewId(), "纪要编辑会", 0, "10001:张三");
        var w = new WebForm().Get("/ZX/Emeetinglog.aspx?a=" + id);
        Assert.Equal("纪要编辑会", w.Fields["TBmeet_name"]);
        // Saving with an empty grid is refused before anything is written.
        w.Click("IBSave");
        Assert.Contains("没有明细，不能保存！", Alerts(w));

        w.Set("TBcontent", "整理会议室");
        // Typing "ww" and picking the row that starts with 10003 fills the number, name and
        // department fields the way a click in the list would.
        Suggest(w, "TBemp_no_log", "TBemp_no_log,TBemp_name,TBdept_no,TBdept_name", "ww", "10003");
        w.Click("IBadd");
        w.Set("TBcontent", "");
        w.Click("IBadd");
        // The message contains a literal backslash-n, as the page writes it inside the script.
        Assert.Contains("交办事项不能为空！\\n", Alerts(w));
        w.Set("TBcontent", "更新制度").Set("TBemp_no_log", "10001").Set("TBemp_name", "张三").Set("TBdept_no", "0101").Set("TBdept_name", "行政部").Click("IBadd");
        // Grid columns are item_no, content, emp_no, emp_name, dept_no, dept_name and hasten, with
        // hasten shown as 是 or 否.
        Assert.Equal(new[] { "1|整理会议室|10003|王五|0102|信息部|是", "2|更新制度|10001|张三|0101|行政部|是" }, w.Grid());

        w.PostBack("GridViewRow", "GVR0");
        Assert.Equal("整理会议室", w.Fields["TBcontent"]);
        // Setting hasten to 0 before the edit shows 否 in the grid and stores 0 in the database.
        w.Set("TBcontent", "整理二号会议室").Set("RBLhasten", "0").Click("IBedit");
        Assert.Equal("1|整理二号会议室|10003|王五|0102|信息部|否", w.Grid()[0]);

        w.Click("IBSave");
        Assert.Contains("保存成功!", Alerts(w));
        // select * returns exactly the two grid rows, so saving replaces the meeting's minutes
        // rather than adding to them.
        Assert.Equal(new[] { $"{id}|1|整理二号会议室|10003|王五|0102|信息部|0", $"{id}|2|更新制度|10001|张三|0101|行政部|1" },
            Col($"select * from hs.meetinglog where meeting_id='{id}' order by item_no"));
        Assert.Contains("整理二号会议室", Report("LOG" + id + "MEETING"));
        // A fresh page load reads the saved rows back with the same numbering and hasten labels.
        Assert.Equal(new[] { "1|整理二号会议室|10003|王五|0102|信息部|否", "2|更新制度|10001|张三|0101|行政部|是" },
            new WebForm().Get("/ZX/Emeetinglog.aspx?a=" + id).Grid());
    }

    [Fact]
    public void Log_RightClickDeleteRenumbersItemNo()
    {
        string id = Meeting(NewId(), "删除会", 0, "10001:张三");
        var w = new WebForm().Get("/ZX/Emeetinglog.aspx?a=" + id);
        foreach (var c in new[] { "甲", "乙", "丙" }) w.Set("TBcontent", "事项" + c).Click("IBadd");
        // Deleting row 0 renumbers the remaining items from 1, and the save keeps that numbering.
        w.PostBack("GridViewRow", "DEL0");
        // Only item_no and content are compared; the other columns are left at their empty
        // defaults.
        Assert.Equal(new[] { "1|事项乙", "2|事项丙" }, w.Grid().Select(r => string.Join("|", r.Split('|').Take(2))).ToArray());
        w.Click("IBSave");
        Assert.Equal(new[] { "1|事项乙", "2|事项丙" }, Col($"select item_no, content from hs.meetinglog where meeting_id='{id}' order by item_no"));
    }

    [Fact]
    public void Del_MeetingWithMinutesLoadsThem_EditSaveAndSearchReloads()
    {
        string id = Meeting(NewId(), "修改会" + Guid.NewGuid().ToString("N").Substring(0, 6), -1, "10001:张三");
        Item(id, 1, "原事项一");
        Item(id, 2, "原事项二", "10003", "王五", "0102", "信息部", "0");

        var w = new WebForm().Get("/ZX/Emeetingdel.aspx?a=" + id);
        Assert.Equal(new[] { "1|原事项一|10001|张三|0101|行政部|是", "2|原事项二|10003|王五|0102|信息部|否" }, w.Grid());
        w.PostBack("GridViewRow", "GVR1");
        w.Set("TBcontent", "原事项二（已改）").Click("IBedit");
        w.Click("IBSave");
        Assert.Contains("保存成功!", Alerts(w));
        Assert.Equal(new[] { "1|原事项一", "2|原事项二（已改）" }, Col($"select item_no, content from hs.meetinglog where meeting_id='{id}' order by item_no"));

        // A fresh page removes a row only on screen; IBSearch reloads from the database, so the
        // unsaved delete is discarded.
        w = new WebForm().Get("/ZX/Emeetingdel.aspx?a=" + id);
        w.PostBack("GridViewRow", "DEL0");
        Assert.Single(w.Grid());
        w.Click("IBSearch");
        Assert.Equal(2, w.Grid().Length);
    }

    [Fact]
    public void Del_MeetingWithoutMinutesCopiesTheLastEarlierSameNameMeetingsItemsUnderItsOwnId()
    {
        string name = "周例会" + Guid.NewGuid().ToString("N").Substring(0, 6);
        // Both earlier meetings share the name; the one 7 days back is the latest earlier meeting,
        // so its items are copied and the one 14 days back is ignored.
        string older = Meeting(NewId(), name, -14), last = Meeting(NewId(), name, -7), id = Meeting(NewId(), name, 1, "10001:张三");
        Item(older, 1, "很早的事项");
        Item(last, 1, "上周事项一");
        Item(last, 2, "上周事项二", "10003", "王五", "0102", "信息部", "0");

        var w = new WebForm().Get("/ZX/Emeetingdel.aspx?a=" + id);
        Assert.Equal(new[] { "1|上周事项一|10001|张三|0101|行政部|是", "2|上周事项二|10003|王五|0102|信息部|否" }, w.Grid());
        w.Click("IBSave");
        Assert.Equal(new[] { $"{id}|1|上周事项一", $"{id}|2|上周事项二" }, Col($"select meeting_id, item_no, content from hs.meetinglog where meeting_id='{id}' order by item_no"));
        // The source meeting still has its own two items, so the copy went under the new id and
        // moved nothing.
        Assert.Equal(2L, Convert.ToInt64(Db.Scalar($"select count(*) from hs.meetinglog where meeting_id='{last}'")));
        Assert.Contains("上周事项二", Report("LOG" + id + "MEETING"));
    }

    [Fact]
    public void Del_MeetingWithoutMinutesAndNoEarlierSameNameMeeting_OpensEmpty()
    {
        // No attendees are added, so the page must open with an empty grid and no earlier items.
        string id = Meeting(NewId(), "首次会" + Guid.NewGuid().ToString("N").Substring(0, 6), 1);
        var w = new WebForm().Get("/ZX/Emeetingdel.aspx?a=" + id);
        Assert.Equal(HttpStatusCode.OK, w.Status);
        Assert.StartsWith("首次会", w.Fields["TBmeet_name"]);
        Assert.Empty(w.Grid());
    }

    [Fact]
    public void LogPreview_ShowsTheMeetingNameAndItems()
    {
        string id = Meeting(NewId(), "预览会", -2);
        Item(id, 1, "准备<材料>");
        Item(id, 2, "通知各部门", "10003", "王五", "0102", "信息部", "0");

        // The meeting id reaches the preview only in its encrypted form.
        var w = new WebForm().Get("/Preview/LogPreview.aspx?a=" + Encrypt.EncryptURL(id));
        Assert.Contains($"<td id=\"meeting_id\">{id}</td>", w.Html);
        Assert.Contains("<td id=\"meet_name\">预览会</td>", w.Html);
        // Item text is HTML-encoded and each item is numbered "n. " in order.
        Assert.Contains("1. 准备&lt;材料&gt;", w.Html);
        Assert.Contains("2. 通知各部门", w.Html);
    }
}
