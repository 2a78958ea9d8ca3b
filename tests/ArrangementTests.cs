// Arranging meetings (DESIGN.md section 7 jobs 4-6 and 23): ZX/Emeeting.aspx, ZX/Emeetingarrange.aspx,
// ZX/Eqmeeting.aspx and the default page Default.aspx.
using System;
using System.IO;
using System.Net;
using Xunit;
using static MeetingTypeTests;

public class ArrangementTests
{
    /// <summary>
    /// Opens the arrangement form with a=公司 (URL-escaped, as it is not ASCII), enters the meeting
    /// type into TBmeet_idm and clicks IBSearch. The tests below expect that search to fill the
    /// name, the place and the attendee grid from the type.
    /// </summary>
    static WebForm OpenWithType(string meetId)
    {
        var w = new WebForm().Get("/ZX/Emeeting.aspx?a=" + Uri.EscapeDataString("公司"));
        return w.Set("TBmeet_idm", meetId).Click("IBSearch");
    }

    /// <summary>
    /// The scalar is converted to long so that the counts compare with the 0L and 2L the asserts
    /// use, whatever numeric type the query returns.
    /// </summary>
    static long Count(string sql) => Convert.ToInt64(Db.Scalar(sql));

    // an arranged meeting of a seeded type, written straight to the tables
    static string SeedMeeting(string meetId, string name, DateTime at)
    {
        // Meeting numbers the page hands out are six digits, so an id that starts with "A" never
        // collides with one.
        string id = "A" + Uid();
        // A fixed pattern, so the SQL text does not depend on the culture the tests run in.
        string d = at.ToString("yyyy-MM-dd HH:mm:ss");
        Db.Exec($"insert into hs.meeting (meeting_id, meet_id, meet_name, presider, periods, grade, hold, place, date_meeting, date_end, emp_entry) values ('{id}', '{meetId}', '{name}', '李四', '周', '公司', '行政部', '二号会议室', '{d}', '{d}', '王五')");
        // One internal attendee (emp_type 1) and one guest (emp_type 2); the list and view pages
        // are expected to show both.
        Db.Exec($"insert into hs.meetingemp (meeting_id, emp_type, emp_no, emp_name, dept_name) values ('{id}', '1', '10001', '张三', '行政部'), ('{id}', '2', '90001', '来宾甲', '外单位')");
        return id;
    }

    [Fact]
    public void Emeeting_ArrangesFromType_SavesMeetingAndAttendees()
    {
        string name = "安排测试" + Uid();
        string type = SeedType(name);
        // The suggestion handler for TBmeet_idm, queried with the type id and an empty name.
        var hint = new WebForm().Get("/Query/myGoogle.ashx?idGoogle=g_TBmeet_idm&TBmeet_idm=" + type + "&TBmeet_name=");
        // The id cell must come right before the name cell, so the column order is part of what is
        // checked.
        Assert.Contains("<td>" + type + "</td><td>" + name + "</td>", hint.Html);

        var w = OpenWithType(type);
        // Decoded first, so the match holds whether or not the markup writes the quotes as
        // entities.
        Assert.Contains("googleComplete('', 'TBmeet_idm,TBmeet_name'", WebUtility.HtmlDecode(w.Html));
        Assert.Equal(name, w.Fields["TBmeet_name"]);
        Assert.Equal("二号会议室", w.Fields["TBplace"]);
        // Each grid row is kind|emp_no|name|dept, with the internal attendee listed before the
        // guest.
        Assert.Equal(new[] { "内部|10001|张三|行政部", "来宾|90001|来宾甲|外单位" }, w.Grid());
        string day = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd");
        // TBdate_end takes only a time. The asserts below expect the page to join it to
        // TBdate_meeting, so 10:30 is stored as tomorrow 10:30.
        w.Set("TBdate_meeting", day).Set("TBtime_meeting", "09:00").Set("TBdate_end", "10:30").Set("TBemp_entry", "10001").Click("IBSave");
        Assert.Contains("alert('保存成功!')", w.Html);
        string id = w.Fields["TBmeeting_id"];
        // The page assigns the id, which must be six digits, like the numbers SheetNo.getSheetNo
        // formats with "000000".
        Assert.Matches("^[0-9]{6}$", id);

        var m = Db.Rows($"select meet_id, meet_name, date_meeting, date_end, emp_entry from hs.meeting where meeting_id='{id}'");
        Assert.Equal(1, m.Rows.Count);
        Assert.Equal(type, m.Rows[0]["meet_id"]);
        Assert.Equal(DateTime.Parse(day + " 09:00"), m.Rows[0]["date_meeting"]);
        Assert.Equal(DateTime.Parse(day + " 10:30"), m.Rows[0]["date_end"]);
        Assert.Equal("10001", m.Rows[0]["emp_entry"]);
        // Only the two attendees copied from the type are counted, so extra rows for other emp_no
        // values would not matter here.
        Assert.Equal(2L, Count($"select count(*) from hs.meetingemp where meeting_id='{id}' and emp_no in ('10001','90001')"));
    }

    [Fact]
    public void Emeeting_NoDate_ShowsMessage_WritesNoMeeting()
    {
        string type = SeedType("无日期" + Uid());
        // The first save has no date and no time at all.
        var w = OpenWithType(type).Set("TBemp_entry", "10001").Click("IBSave");
        Assert.Contains("会议日期不能为空", w.Html);
        // a time without a date is refused as well
        w.Set("TBtime_meeting", "09:00").Set("TBdate_end", "10:00").Click("IBSave");
        Assert.DoesNotContain("保存成功", w.Html);
        // Neither click may leave a meeting of this type behind.
        Assert.Equal(0L, Count($"select count(*) from hs.meeting where meet_id='{type}'"));
    }

    [Fact]
    public void Emeetingarrange_ListsMeetingsTextEncoded_Deletes_WritesCalendarXml()
    {
        // The calendar XML must be written at or after this moment; the start is set two seconds
        // back as a margin.
        DateTime start = DateTime.Now.AddSeconds(-2);
        // The name carries an ampersand, so the list has to show it as &amp;.
        string name = "看板&测试" + Uid(), shown = name.Replace("&", "&amp;");
        string id = SeedMeeting(SeedType(name), name, DateTime.Today.AddDays(1).AddHours(10));
        var w = new WebForm().Get("/ZX/Emeetingarrange.aspx");
        Assert.Contains(">" + shown + "</a>", w.Html);
        Assert.Contains("张三 来宾甲", w.Html);
        Assert.Contains("ShowIframe('会议安排','Emeeting.aspx?a=公司'", WebUtility.HtmlDecode(w.Html));
        // The file name uses the month number without padding, for example XING3.xml in March.
        string xml = Path.Combine(Site.Root, "App_Data", "Report", "XING" + DateTime.Now.Month + ".xml");
        // If the file is missing, GetLastWriteTime returns an early fixed time instead of
        // throwing, so the assert fails and reports the path.
        Assert.True(File.GetLastWriteTime(xml) >= start, xml);

        // Posts back IBdel with the meeting id as its argument.
        w.PostBack("IBdel", id);
        Assert.Contains("删除成功", w.Html);
        Assert.DoesNotContain(shown, w.Html);
        Assert.Equal(0L, Count($"select count(*) from hs.meeting where meeting_id='{id}'"));
        // Deleting a meeting must remove its attendee rows too.
        Assert.Equal(0L, Count($"select count(*) from hs.meetingemp where meeting_id='{id}'"));
    }

    [Fact]
    public void Eqmeeting_ShowsMeetingWithAttendees_TextEncoded()
    {
        string name = "会议&查看" + Uid(), type = SeedType(name);
        // Only the type's attendee row in hs.meetemp gets the ampersand; the meeting's own
        // hs.meetingemp row keeps 外单位. The assert on 外&amp;单位 therefore expects the page to take
        // the department from the type.
        Db.Exec($"update hs.meetemp set dept_name='外&单位' where meet_id='{type}' and emp_no='90001'");
        string id = SeedMeeting(type, name, DateTime.Today.AddDays(2).AddHours(14));
        var w = new WebForm().Get("/ZX/Eqmeeting.aspx?a=" + id);
        Assert.Equal(HttpStatusCode.OK, w.Status);
        Assert.Contains(name.Replace("&", "&amp;"), w.Html);
        Assert.Contains("<td >外&amp;单位</td>", w.Html);
        // Formatted with the test's current culture, so this matches only when the test and the
        // site format dates the same way.
        Assert.Contains(DateTime.Today.AddDays(2).AddHours(14).ToString(), w.Html);
        // 王五 is the emp_entry that SeedMeeting writes.
        Assert.Contains("<td width ='90px'>王五</td>", w.Html);
        Assert.Contains("<td>张三</td>", w.Html);
        Assert.Contains("<td>来宾甲</td>", w.Html);
    }

    [Fact]
    public void Default_LinkOpensArrangementForm()
    {
        var w = new WebForm().Get("/");
        string html = WebUtility.HtmlDecode(w.Html);
        Assert.Contains("src=\"pubs/meeting.js\"", html);
        Assert.Contains("onclick=\"ShowIframe('会议申请','ZX/Emeeting.aspx?',260,180);return false;\"", html);
        // Resolved against the default page's address, the way the browser resolves the link.
        var pop = new WebForm().Get(new Uri(w.Url, "ZX/Emeeting.aspx?").ToString());
        Assert.Equal(HttpStatusCode.OK, pop.Status);
        Assert.True(pop.Fields.ContainsKey("TBmeet_idm"));
    }
}
