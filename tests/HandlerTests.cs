// The handler jobs: field suggestions, in-place progress edit, PDF download, welcome marquee.
using System;
using System.IO;
using System.Net;
using Sysmis.Common.Utility;
using Xunit;

/// <summary>
/// Each fact drives a live handler or page over HTTP and checks the returned HTML, or the database
/// rows it changed.
/// </summary>
public class HandlerTests
{
    /// <summary>
    /// Uses a fresh WebForm for every call, so no cookies or page state carry over from one request
    /// to the next, and returns only the response HTML.
    /// </summary>
    static string Get(string url) => new WebForm().Get(url).Html;

    [Fact]
    public void Suggestions_ListSeededStaffForTypedPrefix_MeetingsWithoutMinutes_StaticListsAndUnknownClass()
    {
        // The handler picks its query from idGoogle ("g_" plus a field name) and reads the typed
        // text from the parameter of that field name; the prefix "zs" must list staff 10001 and
        // leave out the other seeded staff member.
        string staff = Get("/Query/myGoogle.ashx?idGoogle=g_TBemp_no&TBemp_no=zs");
        Assert.Contains("<th>员工编号</th>", staff);
        Assert.Contains("<td>10001</td><td>张三</td><td>行政部</td>", staff);
        Assert.DoesNotContain("李四", staff);

        // An empty typed value still returns the fixed grade list, so that list does not depend on
        // a prefix.
        string grade = Get("/Query/myGoogle.ashx?idGoogle=g_TBgrade_meet&TBgrade_meet=");
        Assert.Contains("<td>公司</td>", grade);
        Assert.Contains("<td>部门</td>", grade);

        // meeting numbers: the meetings whose minutes are still to be written
        string open = MinutesTests.Meeting(MinutesTests.NewId(), "待记录会", 1), done = MinutesTests.Meeting(MinutesTests.NewId(), "已记录会", -1);
        MinutesTests.Item(done, 1, "已有记录");
        Assert.Contains("<td>" + open + "</td>", Get("/Query/myGoogle.ashx?idGoogle=g_TBmeeting_id&TBmeeting_id=" + open));
        // Both lookups type the full meeting id, so an empty result can only come from the minutes
        // filter, not from a prefix mismatch.
        Assert.DoesNotContain("<td>", Get("/Query/myGoogle.ashx?idGoogle=g_TBmeeting_id&TBmeeting_id=" + done));

        // An unknown idGoogle still answers with a single empty row and no data cells.
        string none = Get("/Query/myGoogle.ashx?idGoogle=g_NoSuchClass");
        Assert.DoesNotContain("<td>", none);
        Assert.Contains("<tr></tr>", none);
    }

    [Fact]
    public void ProgressHandler_UpdatesTheColumnOfIdx_OnTheRowOfSeqNoAlone()
    {
        // The id is six digits because the progress handler splits its id parameter after six
        // characters: "{id}1" means meeting {id}, seq_no 1.
        string id = DateTime.Now.ToString("HHmmss");
        // Rows left behind by an earlier run in the same second are removed first.
        Db.Exec($"delete from hs.meetingprogress where meeting_id='{id}'");
        // Rows with seq_no 1 and 2 share item_no 2, so only an update keyed on seq_no leaves row 2
        // untouched.
        Db.Exec($"insert into hs.meetingprogress(meeting_id,item_no,seq_no,progress,emp_no,emp_name) values('{id}',2,1,'未开始','10001','张三'),('{id}',2,2,'未开始','10001','张三'),('{id}',1,3,'未开始','10001','张三')");

        // The idx value selects the column to write: 6 is progress, 7 is emp_no and 8 is emp_name,
        // as the assertions below show.
        Get($"/Ashx/Emeetingprogress.ashx?id={id}1&val={WebUtility.UrlEncode("已完成")}&idx=6");
        Get($"/Ashx/Emeetingprogress.ashx?id={id}1&val=10002&idx=7");
        Get($"/Ashx/Emeetingprogress.ashx?id={id}1&val={WebUtility.UrlEncode("李四")}&idx=8");
        Get($"/Ashx/Emeetingprogress.ashx?id={id}3&val={WebUtility.UrlEncode("三完成")}&idx=6");

        var rows = Db.Rows($"select item_no,seq_no,progress,emp_no,emp_name from hs.meetingprogress where meeting_id='{id}' order by seq_no").Rows;
        Assert.Equal(new object[] { "已完成", "10002", "李四" }, new[] { rows[0]["progress"], rows[0]["emp_no"], rows[0]["emp_name"] });
        Assert.Equal(new object[] { "未开始", "10001", "张三" }, new[] { rows[1]["progress"], rows[1]["emp_no"], rows[1]["emp_name"] });
        Assert.Equal("三完成", rows[2]["progress"]);
    }

    [Fact]
    public void LoadPdf_ReturnsThePlacedFileAsAttachment_AndNothingForAShortId()
    {
        // The folder follows the id: for PD2026X, the first two letters and the next four digits
        // name the two folder levels under App_Data/PDF.
        string dir = Path.Combine(Site.Root, "App_Data", "PDF", "PD", "2026");
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "PD2026X.pdf"), "%PDF-1.4 meeting");

        var r = new WebForm().Get("/Preview/LoadPDF.ashx?a=PD2026X");
        Assert.Equal(HttpStatusCode.OK, r.Status);
        Assert.Equal("%PDF-1.4 meeting", r.Html);
        // The six-character id PD2026 returns an empty body instead of a file or an error page.
        Assert.Equal("", Get("/Preview/LoadPDF.ashx?a=PD2026"));
    }

    [Fact]
    public void Marquee_GreetsTheCookieUser_TodayAndLunarDate()
    {
        string anonymous = Get("/inc/rollmsg_squery.aspx");
        Assert.Contains("您還沒有登錄！", anonymous);
        Assert.Contains("今天是：" + DateTime.Now.ToString("yyyy年MM月dd日"), anonymous);
        // The pattern accepts any lunar date in the years 2000 to 2099, so the test need not
        // compute today's lunar date itself.
        Assert.Matches("農曆：二〇[〇一二三四五六七八九]{2}年[正二三四五六七八九十一臘]+月[初十廿三][一二三四五六七八九十]", anonymous);

        var page = new WebForm();
        // The cookie value is encrypted with the same helper the site uses, and its domain is the
        // test host, so WebForm sends it with the request.
        page.Cookies.Add(new Cookie("userInfo", "emp_name=" + Encrypt.EncryptCookies("张三"), "/", "127.0.0.1"));
        string greeted = page.Get("/inc/rollmsg_squery.aspx").Html;
        Assert.Contains("张三，", greeted);
        Assert.DoesNotContain("您還沒有登錄！", greeted);
    }
}
