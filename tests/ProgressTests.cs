// Issue 4: progress on minute items (Emeetingprogress, Eprogress, Eqprogress) through the running site.
using System;
using System.Linq;
using System.Net;
using Xunit;
using static MinutesTests;

public class ProgressTests
{
    /// <summary>
    /// Inserts one progress row straight into hs.meetingprogress as positional values: meeting id,
    /// item number, sequence number, progress text, employee number and employee name, with a
    /// default employee for callers that name none.
    /// </summary>
    static void Progress(string id, int item, int seq, string text, string emp = "10003", string name = "王五") =>
        Db.Exec($"insert into hs.meetingprogress values ('{id}', {item}, {seq}, '{text}', '{emp}', '{name}')");

    [Fact]
    public void Progress_SearchShowsWhatIsEdited_AddEditDeleteAndSaveReplacesTheRows()
    {
        // Item 2 is given its own employee and department, so grid and page rows can be told apart
        // by item.
        string id = Meeting(NewId(), "进度会", -3, "10001:张三");
        Item(id, 1, "一号事项");
        Item(id, 2, "二号事项", "10003", "王五", "0102", "信息部");
        // Sequence numbers run 1, 2, 3 across both items, and only this row overrides the
        // employee, so the saved emp_no column differs row by row at the end.
        Progress(id, 1, 1, "一号已启动", "10001", "张三");
        Progress(id, 2, 2, "二号已启动");
        Progress(id, 2, 3, "二号过半");

        var w = new WebForm().Get("/ZX/Emeetingprogress.aspx");
        // The check right after expects item 2's content in TBcontent once the suggestion value
        // id|2 is picked.
        Suggest(w, "TBmeeting_id_progress", "TBmeeting_id_progress,TBitem_no,TBmeet_name,TBdept_name,TBcontent", id, id + "|2");
        Assert.Equal("二号事项", w.Fields["TBcontent"]);
        w.Click("IBSearch");
        // Each grid row comes back as cells joined by '|'; the expected list holds all three rows
        // of the meeting, item 1's included, not only item 2's.
        var shown = w.Grid();
        Assert.Equal(new[] { $"{id}|1|1|一号已启动|10001|张三", $"{id}|2|2|二号已启动|10003|王五", $"{id}|2|3|二号过半|10003|王五" }, shown);

        // a row click loads the row shown at that place
        w.PostBack("GridViewRow", "GVR1");
        // GVR1 carries index 1, the second shown row, which is item 2's first progress entry.
        Assert.Equal("二号已启动", w.Fields["TBprogress"]);
        w.Set("TBprogress", "二号已启动并采购").Click("IBedit");
        // An empty progress text is refused with the message; the valid add that follows uses a
        // new employee.
        w.Set("TBprogress", "").Click("IBadd");
        Assert.Contains("完成进度不能为空！", w.Html);
        w.Set("TBprogress", "二号完成").Set("TBemp_no_log", "10004").Set("TBemp_name", "赵六").Click("IBadd");
        // DEL2 removes the row at index 2, the original third entry, and the expected list shows
        // the added row with sequence 3.
        w.PostBack("GridViewRow", "DEL2");
        Assert.Equal(new[] { "1|1|一号已启动", "2|2|二号已启动并采购", "2|3|二号完成" },
            w.Grid().Select(r => string.Join("|", r.Split('|').Skip(1).Take(3))).ToArray());

        // Nothing reaches the table before IBSave; afterwards it holds exactly the three edited
        // rows, with the deleted one gone.
        w.Click("IBSave");
        Assert.Contains("保存成功!", w.Html);
        Assert.Equal(new[] { "1|1|一号已启动|10001", "2|2|二号已启动并采购|10003", "2|3|二号完成|10004" },
            Col($"select item_no, seq_no, progress, emp_no from hs.meetingprogress where meeting_id='{id}' order by seq_no"));
        Assert.Contains("二号完成", Report("PROGRESS" + id));
    }

    [Fact]
    public void Eprogress_OverviewSearchByMeetingAndInPlaceEditShowsAfterReload()
    {
        // The second meeting serves only to show that the meeting-id search filters it out.
        string id = Meeting(NewId(), "总览会", -2, "10001:张三"), other = Meeting(NewId(), "总览会", -4);
        Item(id, 1, "总览事项一");
        Item(id, 2, "总览事项二");
        Item(other, 1, "别的会事项");
        Progress(id, 1, 1, "未开始");

        var w = new WebForm().Get("/ZX/Eprogress.aspx");
        // Before any search the page lists rows of several meetings; item 2 has no progress and
        // still shows, with an empty sequence cell.
        Assert.Contains($"<td>{id}</td><td>1</td><td>1</td><td>总览会</td><td>行政部</td><td>总览事项一</td><td>未开始</td><td>10003</td><td>王五</td>", w.Html);
        Assert.Contains($"<td>{id}</td><td>2</td><td></td><td>总览会</td>", w.Html);
        Assert.Contains(other, w.Html);
        // The page script builds the edit id from cells 0 and 2, the meeting id followed by the
        // sequence number.
        Assert.Contains("'../Ashx/Emeetingprogress.ashx?id=' + encodeURIComponent(tr.cells[0].textContent + tr.cells[2].textContent)", w.Html);

        w.Set("TBbegin_date", "2000/1/1").Set("TBend_date", "2000/1/2").Set("TBmeeting_idm", id).Click("IBsearch");
        Assert.Contains("总览事项二", w.Html);
        Assert.DoesNotContain(other, w.Html);

        // what the in-place edit of the red 完成进度 cell sends
        new WebForm().Get($"/Ashx/Emeetingprogress.ashx?id={id}1&val={WebUtility.UrlEncode("已完成一半")}&idx=6");
        // A fresh session loads the page again, so the new text must come from the stored row.
        Assert.Contains("<td>总览事项一</td><td>已完成一半</td>", new WebForm().Get("/ZX/Eprogress.aspx").Html);
    }

    [Fact]
    public void Eqprogress_ShowsTheMeetingAndEachItemsProgressOrNone()
    {
        string id = Meeting(NewId(), "查看进度会", -1);
        Item(id, 1, "有进度的事项");
        Item(id, 2, "没进度的事项", "10003", "王五", "0102", "信息部");
        Progress(id, 1, 1, "已完成");

        // The meeting id is passed in the query string a.
        var html = new WebForm().Get("/ZX/Eqprogress.aspx?a=" + id).Html;
        Assert.Contains("<td>会议名称</td><td>查看进度会</td>", html);
        Assert.Contains("<td>备注</td><td colspan='3'>备注" + id + "</td>", html);
        Assert.Contains("<td >1</td><td>有进度的事项</td><td>行政部</td><td colspan='2'>已完成</td>", html);
        // An item without any progress row shows the placeholder text in its progress cell.
        Assert.Contains("<td >2</td><td>没进度的事项</td><td>信息部</td><td colspan='2'>无</td>", html);
    }
}
