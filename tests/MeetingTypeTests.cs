// Meeting types (DESIGN.md section 7 jobs 1-3): ZX/Meetss.aspx, ZX/Emeetdel.aspx, ZX/Eqmeets.aspx.
using System;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using Xunit;

public class MeetingTypeTests
{
    /// <summary>
    /// Takes the last eight digits of the tick count, zero-padded; one tick is 100 ns, so values
    /// repeat every 10^8 ticks, that is every 10 seconds.
    /// </summary>
    internal static string Uid() => (DateTime.Now.Ticks % 100000000).ToString("00000000");

    /// <summary>
    /// Returns the first input tag whose id equals the given id, or an empty string, so callers can
    /// check attributes such as readonly or aspNetDisabled.
    /// </summary>
    internal static string Tag(WebForm w, string id) => Regex.Match(w.Html, "<input[^>]*id=\"" + id + "\"[^>]*>").Value;

    // a saved type with attendees, written straight to the tables (setup for the pages that read one)
    internal static string SeedType(string name, string grade = "公司")
    {
        // "T" plus eight digits gives a nine-character meet_id.
        string id = "T" + Uid();
        Db.Exec($"insert into hs.meets (meet_id, meet_name, meet_py, presider, periods, grade, hold, place, emp_apply, date_apply, remark) values ('{id}', '{name}', 'py', '李四', '周', '{grade}', '行政部', '二号会议室', '测试人', now(), '备注{id}')");
        // The values go in by position: meet_id, emp_type, emp_no, emp_name, dept_name; emp_type 1
        // is shown as 内部 and 2 as 来宾 in the page grids.
        Db.Exec($"insert into hs.meetemp values ('{id}', '1', '10001', '张三', '行政部'), ('{id}', '2', '90001', '来宾甲', '外单位')");
        return id;
    }

    /// <summary>
    /// The a parameter carries the period, which the page copies into TBperiods.
    /// </summary>
    static WebForm Open() => new WebForm().Get("/ZX/Meetss.aspx?a=" + Uri.EscapeDataString("周"));

    /// <summary>
    /// Returns the same WebForm after the IBadd click, so calls can be chained.
    /// </summary>
    static WebForm AddStaff(WebForm w, string no, string name, string dept) =>
        w.Set("TBemp_no", no).Set("TBemp_name", name).Set("TBdept_name", dept).Click("IBadd");

    static WebForm AddGuest(WebForm w, string name, string dept)
    {
        // The radio change has to post back before the fields are filled, because that postback
        // makes the name fields editable and sets the guest number.
        w.Set("RBLemp_type", "2").PostBack("RBLemp_type_1");
        return w.Set("TBemp_name", name).Set("TBdept_name", dept).Click("IBadd");
    }

    [Fact]
    public void Meetss_ApplyForType_SavesMeetsAndAttendees()
    {
        string name = "周例会" + Uid();
        var w = Open();
        Assert.Equal("周", w.Fields["TBperiods"]);
        // The place box is wired to the suggestion script with an empty query name.
        Assert.Contains("googleComplete('', 'TBplace'", WebUtility.HtmlDecode(w.Html));
        w.Set("TBmeet_name", name).Set("TBpresider", "10002").Set("TBgrade_meet", "公司").Set("TBhold", "行政部").Set("TBplace", "一号会议室");
        AddStaff(w, "10001", "张三", "行政部");
        // The meeting id is read only after the first attendee is added, and it must be six
        // digits.
        string id = w.Fields["TBmeet_id"];
        Assert.Matches("^[0-9]{6}$", id);
        AddGuest(w, "客人甲", "外单位");
        // Grid rows read "type|number|name|department"; only the first row is compared exactly,
        // because the guest number is generated.
        Assert.Equal(new[] { "内部|10001|张三|行政部" }, w.Grid().Take(1));
        Assert.StartsWith("来宾|", w.Grid()[1]);

        // Selecting row 0 loads it into the entry fields and enables IBedit.
        w.PostBack("GridViewRow", "GVR0");                 // select the staff row, then edit it
        Assert.Equal("10001", w.Fields["TBemp_no"]);
        Assert.DoesNotContain("aspNetDisabled", Tag(w, "IBedit"));
        w.Set("TBdept_name", "信息部").Click("IBedit");
        Assert.Equal("内部|10001|张三|信息部", w.Grid()[0]);

        w.Click("IBSave");
        Assert.Contains("alert('保存成功!')", w.Html);
        var m = Db.Rows($"select meet_name, meet_py, periods, presider, grade, hold, place from hs.meets where meet_id='{id}'");
        Assert.Equal(1, m.Rows.Count);
        Assert.Equal(name, m.Rows[0]["meet_name"]);
        // For 周例会12345678 the expected meet_py is zlh12345678: Substring(3) drops the three
        // Chinese characters and keeps the digits as they are.
        Assert.Equal("zlh" + name.Substring(3), m.Rows[0]["meet_py"]);
        // Skip(2) leaves out meet_name and meet_py, which are checked above.
        Assert.Equal("周|10002|公司|行政部|一号会议室", string.Join("|", m.Rows[0].ItemArray.Skip(2)));
        var e = Db.Rows($"select emp_type, emp_no, emp_name, dept_name from hs.meetemp where meet_id='{id}' order by emp_type");
        Assert.Equal(2, e.Rows.Count);
        Assert.Equal("1|10001|张三|信息部", string.Join("|", e.Rows[0].ItemArray));
        Assert.Equal("客人甲", e.Rows[1]["emp_name"]);
    }

    [Fact]
    public void Meetss_SearchCopiesEarlierApplication_ResetClears()
    {
        string name = "季度会" + Uid();
        string old = SeedType(name);
        // The seeded application is moved three days back, so a copy dated today shows that the
        // search sets a fresh date_apply.
        Db.Exec($"update hs.meets set date_apply = now() - interval 3 day where meet_id='{old}'");
        // The search runs on the name without its last character, so it has to match a prefix.
        var w = Open().Set("TBmeet_name", name.Substring(0, name.Length - 1)).Click("IBSearch");
        Assert.Equal(name, w.Fields["TBmeet_name"]);
        Assert.Equal("二号会议室", w.Fields["TBplace"]);
        Assert.Equal(DateTime.Today.ToString("yyyy/M/d"), w.Fields["TBdate_apply"]);
        // The copied application gets a new id, so saving it cannot overwrite the earlier one.
        Assert.NotEqual(old, w.Fields["TBmeet_id"]);
        Assert.Equal(new[] { "内部|10001|张三|行政部", "来宾|90001|来宾甲|外单位" }, w.Grid());

        w.Click("IBRest");
        Assert.Equal("", w.Fields["TBmeet_name"]);
        Assert.Equal("", w.Fields["TBplace"]);
        Assert.Empty(w.Grid());
    }

    [Fact]
    public void Meetss_GuestGetsGeneratedNumberAndEditableNames()
    {
        var w = Open();
        // The name box is readonly while the attendee type is staff.
        Assert.Contains("readonly", Tag(w, "TBemp_name"));
        w.Set("RBLemp_type", "2").PostBack("RBLemp_type_1");
        string no = w.Fields["TBemp_no"];
        // A guest gets a five-digit number, while the meeting id has six digits.
        Assert.Matches("^[0-9]{5}$", no);
        Assert.DoesNotContain("readonly", Tag(w, "TBemp_name"));
        Assert.DoesNotContain("readonly", Tag(w, "TBdept_name"));
        w.Set("TBemp_name", "来宾乙").Set("TBdept_name", "外单位").Click("IBadd");
        Assert.Equal("来宾|" + no + "|来宾乙|外单位", w.Grid()[0]);
    }

    [Fact]
    public void Meetss_NameWithACharacterOfOneByte_IsSavedWithStarInitial()
    {
        string name = "Köln周例会" + Uid();
        var w = AddStaff(Open().Set("TBmeet_name", name), "10001", "张三", "行政部");
        string id = w.Fields["TBmeet_id"];
        w.Click("IBSave");
        Assert.Contains("保存成功", w.Html);
        // For Köln周例会 plus the digits, ö becomes '*', K, l and n are kept, and 周例会 becomes zlh;
        // Substring(7) drops those seven characters and keeps the digits.
        Assert.Equal("K*lnzlh" + name.Substring(7), Db.Scalar($"select meet_py from hs.meets where meet_id='{id}'"));
    }

    [Theory]
    [InlineData("/ZX/Meetss.aspx?a=周")]
    [InlineData("/ZX/Emeetdel.aspx?a=T0")]
    [InlineData("/ZX/Emeeting.aspx")]
    [InlineData("/ZX/Emeetinglog.aspx?a=Z0")]
    public void CloseButton_ReloadsTheParentPage(string url)
    {
        // Every listed page has a close button whose postback returns the same parent-reload
        // script.
        var html = new WebForm().Get(url).Click("IBClose").Html;
        Assert.Contains("<script language=javascript>parent.location.reload();</script>", html);
    }

    [Fact]
    public void Meetss_EmptyName_ShowsMessage_WritesNothing()
    {
        // No meeting name is set, so the save has to fail validation.
        var w = AddStaff(Open(), "10003", "王五", "信息部");
        string id = w.Fields["TBmeet_id"];
        w.Click("IBSave");
        Assert.Contains("会议名称不能为空", w.Html);
        Assert.DoesNotContain("保存成功", w.Html);
        // Both tables stay empty for the id, so the failed save writes neither the type nor its
        // attendees.
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar($"select count(*) from hs.meets where meet_id='{id}'")));
        Assert.Equal(0L, Convert.ToInt64(Db.Scalar($"select count(*) from hs.meetemp where meet_id='{id}'")));
    }

    [Fact]
    public void Meetss_DeletedAttendees_AreGoneFromSavedMeetemp()
    {
        var w = Open().Set("TBmeet_name", "删除测试" + Uid());
        AddStaff(w, "10001", "张三", "行政部");
        AddStaff(w, "10002", "李四", "行政部");
        AddStaff(w, "10003", "王五", "信息部");
        string id = w.Fields["TBmeet_id"];
        // After DEL0 removes row 0 the rows shift up, so GVR1 now points at the third staff member
        // added.
        w.PostBack("GridViewRow", "DEL0");                 // right-click on 张三's type cell
        w.PostBack("GridViewRow", "GVR1").Click("IBdel");  // select 王五, toolbar 删除
        Assert.Equal(new[] { "内部|10002|李四|行政部" }, w.Grid());
        w.Click("IBSave");
        Assert.Contains("保存成功", w.Html);
        var e = Db.Rows($"select emp_no from hs.meetemp where meet_id='{id}'");
        Assert.Equal(new object[] { "10002" }, e.Rows.Cast<System.Data.DataRow>().Select(r => r[0]).ToArray());
    }

    [Fact]
    public void Emeetdel_AmendsTypeAndAttendees_UpdatesMeetsReplacesMeetemp()
    {
        string name = "修改测试" + Uid();
        string id = SeedType(name);
        var w = new WebForm().Get("/ZX/Emeetdel.aspx?a=" + id);
        Assert.Equal(name, w.Fields["TBmeet_name"]);
        Assert.Equal(new[] { "内部|10001|张三|行政部", "来宾|90001|来宾甲|外单位" }, w.Grid());
        // DEL1 removes the guest row, which is the second row in the seeded order.
        w.PostBack("GridViewRow", "DEL1");
        AddStaff(w, "10004", "赵六", "生产部");
        w.Set("TBmeet_name", "Köln" + name).Set("TBplace", "三号会议室").Click("IBSave");
        Assert.Contains("保存成功", w.Html);
        // The expected meet_py is K*ln, then xgcs for 修改测试, then the digits; Substring(4) drops
        // the four Chinese characters.
        Assert.Equal(new[] { $"Köln{name}|K*lnxgcs{name.Substring(4)}|三号会议室" },
            MinutesTests.Col($"select meet_name, meet_py, place from hs.meets where meet_id='{id}'"));   // the one row, updated
        var e = Db.Rows($"select emp_no from hs.meetemp where meet_id='{id}' order by emp_no");
        // The guest is gone and 10004 is present, so meetemp was replaced as a whole, not only
        // appended to.
        Assert.Equal("10001,10004", string.Join(",", e.Rows.Cast<System.Data.DataRow>().Select(r => r[0])));
    }

    [Fact]
    public void Eqmeets_ShowsTypeWithAttendees_TextEncoded()
    {
        // The ampersands in the name and department check that the page HTML-encodes stored text.
        string name = "查看&测试" + Uid();
        string id = SeedType(name);
        Db.Exec($"update hs.meetemp set dept_name='外&单位' where meet_id='{id}' and emp_no='90001'");
        var w = new WebForm().Get("/ZX/Eqmeets.aspx?a=" + id);
        Assert.Equal(HttpStatusCode.OK, w.Status);
        Assert.Contains(name.Replace("&", "&amp;"), w.Html);
        // The department cell is matched together with its exact markup, including the space
        // inside the td tag.
        Assert.Contains("<td >外&amp;单位</td>", w.Html);
        Assert.Contains("二号会议室", w.Html);
        Assert.Contains("<td>张三</td>", w.Html);
        Assert.Contains("<td>来宾甲</td>", w.Html);
    }
}
