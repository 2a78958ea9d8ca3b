// Issue 5: meeting files (Emeetingfiles, Eattach), flow-sheet attachments (flwattach) and the
// sheet preview (Previews + uapprove.ascx), each driven through the running site.
// One class: flwattach without `a` clears the TEMP folder of emp 02705, so these run one after another.
using System;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

public class AttachmentTests
{
    /// <summary>
    /// Files saved here are expected to be served under /SheetAttach/, as the link asserts below
    /// show.
    /// </summary>
    static readonly string Attach = Path.Combine(Site.Root, "App_Data", "SheetAttach");
    /// <summary>
    /// Computed once per run as month, day, hour, minute, second and millisecond (13 digits). It
    /// keeps the meeting ids and file names of one run apart from those of earlier runs.
    /// </summary>
    static readonly string Stamp = DateTime.Now.ToString("MMddHHmmssfff");

    /// <summary>
    /// Downloads the text at the URL and blocks until it arrives; the link tests compare file
    /// contents through it.
    /// </summary>
    static string Fetch(string url) => new HttpClient().GetStringAsync(url).Result;

    // a meeting `days` from today with attendees 10001 张三 and 10002 李四
    static string AddMeeting(string id, int days)
    {
        // The ampersand in the name checks that the pages encode it; the time is always 10:00 on
        // the given day.
        Db.Exec($"insert into hs.meeting (meeting_id, meet_id, meet_name, presider, grade, date_meeting) values ('{id}', 'T1', '资料&会{id}', '李四', '公司', '{DateTime.Today.AddDays(days):yyyy-MM-dd} 10:00')");
        Db.Exec($"insert into hs.meetingemp (meeting_id, emp_type, emp_no, emp_name, dept_name) values ('{id}', '1', '10001', '张三', '行政部'), ('{id}', '1', '10002', '李四', '行政部')");
        return id;
    }

    [Fact]
    public void MeetingFiles_WeekMeetingShowsAttendeesFilesAndUploadLinks_TextEncoded()
    {
        // A meeting 3 days ahead, which is inside the seven-day window, and one 9 days ahead,
        // which is outside it.
        string id = AddMeeting("MF" + Stamp, 3), later = AddMeeting("ML" + Stamp, 9);
        string dir = Path.Combine(Attach, "Meeting", id);
        Directory.CreateDirectory(dir);
        // The emp_no prefix ties the file to attendee 10001, so only that attendee's row is
        // expected to get a browse link.
        File.WriteAllText(Path.Combine(dir, "10001-议程.txt"), "议程" + Stamp);
        Db.Exec($"update hs.meetingemp set emp_name='李&四' where meeting_id='{id}' and emp_no='10002'");

        var w = new WebForm().Get("/ZX/Emeetingfiles.aspx");
        Assert.Contains($"__doPostBack('show','{id}')", w.Html);
        Assert.Contains("资料&amp;会" + id, w.Html);
        Assert.DoesNotContain(later, w.Html);   // not within the next seven days

        w.PostBack("show", id);
        // Singleline with a lazy match takes the div2 block up to its first closing table tag.
        var div2 = Regex.Match(w.Html, "<div id=\"div2\".*?</table>", RegexOptions.Singleline).Value;
        // After the show postback, div2 must be visible.
        Assert.StartsWith("<div id=\"div2\" style=\"display:block;\">", div2);
        Assert.Contains("张三", div2);
        Assert.Contains("<td>李&amp;四</td>", div2);
        var link = Regex.Match(div2, "<a href='([^']+)'>浏览</a>").Groups[1].Value;
        Assert.EndsWith($"/SheetAttach/Meeting/{id}/10001-议程.txt", link);
        Assert.Equal("议程" + Stamp, Fetch(link));
        Assert.Single(Regex.Matches(div2, "浏览"));   // 李四 has no files
        // Upload links appear for every attendee, whether or not they have files yet.
        Assert.Contains($"ShowIframe('上传','../Tools/Eattach.aspx?a={id}&b=10001'", div2);
        Assert.Contains($"ShowIframe('上传','../Tools/Eattach.aspx?a={id}&b=10002'", div2);
    }

    [Fact]
    public void Eattach_UploadStoresEmpNamedFileAndListsLink_SameNameReplaces()
    {
        string id = AddMeeting("ME" + Stamp, 1);
        var w = new WebForm().Get($"/Tools/Eattach.aspx?a={id}&b=10002");
        Assert.Contains(id, w.Html);
        // The upload below must still be stored under 10002, so it may not take the attendee from
        // anything this second request changed.
        new WebForm().Get($"/Tools/Eattach.aspx?a={id}&b=10001");   // another attendee's page, opened meanwhile

        // The extension is upper case here; the stored name and the link text expect it in lower
        // case: 纪要<stamp>.TXT from 10002 becomes 10002-纪要<stamp>.txt.
        w.File("fileUp", "纪要" + Stamp + ".TXT", System.Text.Encoding.UTF8.GetBytes("会议纪要内容")).Click("IBupload");
        Assert.Contains("alert('上传成功！')", w.Html);
        string name = "10002-纪要" + Stamp + ".txt";
        Assert.True(File.Exists(Path.Combine(Attach, "Meeting", id, name)));
        var link = Regex.Match(w.Html, "<a href='([^']+)'>纪要" + Stamp + ".txt</a>").Groups[1].Value;
        Assert.EndsWith($"/SheetAttach/Meeting/{id}/{name}", link);
        Assert.Equal("会议纪要内容", Fetch(link));

        // The same name with a lower-case extension must overwrite the first file, not add a
        // second one.
        w.File("fileUp", "纪要" + Stamp + ".txt", System.Text.Encoding.UTF8.GetBytes("第二稿")).Click("IBupload");
        Assert.Contains("alert('上传成功！')", w.Html);
        Assert.Equal("第二稿", Fetch(link));
        // The folder belongs to this test's fresh meeting, so exactly one file proves the
        // replacement.
        Assert.Single(Directory.GetFiles(Path.Combine(Attach, "Meeting", id)));
    }

    // rows of the seeded sheet Q1-2112-084555
    const string Sheet = "flow_no='Q1' and dept_no='2112' and sheet_no='084555'";

    /// <summary>
    /// Reads the key the page puts in HDparamEn. Because the page is opened without a, each call
    /// also clears 02705's TEMP folder. So it is called only before uploads start or after they are
    /// confirmed.
    /// </summary>
    static string Param() => new WebForm().Get("/Tools/flwattach.aspx").Fields["HDparamEn"];

    [Fact]
    public void Flwattach_AddDeleteLimitsAndConfirm()
    {
        // start from a sheet without attachments (earlier runs confirmed some)
        foreach (System.Data.DataRow r in Db.Rows($"select files_name from hj.flow_attach where {Sheet}").Rows)
            File.Delete(Path.Combine(Attach, "Q1", "2112", r[0].ToString()));
        Db.Exec($"delete from hj.flow_attach where {Sheet}");
        // the flow type's limits, not the page's count b nor a fixed 4M
        Db.Exec("update hj.flow_type set attach_seq=2, attach_size=1 where flow_no='Q1'");
        WebForm w;
        // The limits are restored in finally, right after the load, so the page has to read them
        // when it loads. Other tests see 3 and 4 again even if the request throws.
        try { w = new WebForm().Get($"/Tools/flwattach.aspx?a={Param()}&b=5"); }
        finally { Db.Exec("update hj.flow_type set attach_seq=3, attach_size=4 where flow_no='Q1'"); }
        Assert.Contains("此单最多附件数为 2 个，单个附件不超过 1M。", w.Html);
        Assert.Contains("id=\"content\" style=\"display:none;\"", w.Html);

        string a = "报价" + Stamp + ".txt", b = "清单" + Stamp + ".txt";
        // 2048 bytes is expected to show as [2K] and 10 bytes as [10Bytes].
        w.File("fileUp", a, new byte[2048]).Click("HiddenBtn");
        w.File("fileUp", b, new byte[10]).Click("HiddenBtn");
        Assert.Contains(a + " [2K]", w.Html);
        Assert.Contains(b + " [10Bytes]", w.Html);
        string temp = Path.Combine(Attach, "TEMP", "02705");
        // The temporary name is sheet 084555, then the upload's position 1, a dash and the
        // original name.
        Assert.True(File.Exists(Path.Combine(temp, "0845551-" + a)));

        // With the limit at 2, a third upload is refused.
        w.File("fileUp", "third.txt", new byte[5]).Click("HiddenBtn");
        Assert.Contains("alert('你上传的附件数已经达到最大！')", w.Html);

        // Deleting from the list must remove the temporary file as well.
        w.PostBack("DataList1$ctl00$LinkButton1");   // delete the first
        Assert.DoesNotContain(a, w.Html);
        Assert.False(File.Exists(Path.Combine(temp, "0845551-" + a)));

        // One byte over 1M (1048577 bytes) must be rejected and left out of the list.
        w.File("fileUp", "big.txt", new byte[1024 * 1024 + 1]).Click("HiddenBtn");
        Assert.Contains("alert('文件大小超过了1M,请重新选择！')", w.Html);
        Assert.DoesNotContain("big.txt", w.Html);

        // Confirming tells the form two frames up that the sheet now has attachments.
        w.Click("IBupload");
        Assert.Contains("parent.parent.document.getElementById('HDattach').value='attach'", w.Html);
        var rows = Db.Rows($"select item_no, files_name, files_name_old from hj.flow_attach where {Sheet} and emp_upload='02705'");
        Assert.Single(rows.Rows);
        // The remaining file keeps item 2 after the first one was deleted; it is not renumbered.
        Assert.Equal(2, Convert.ToInt32(rows.Rows[0]["item_no"]));
        Assert.Equal("0845552-" + b, rows.Rows[0]["files_name"]);
        // Confirming moves the file out of TEMP into the sheet's Q1/2112 folder.
        Assert.False(File.Exists(Path.Combine(temp, "0845552-" + b)));
        Assert.True(File.Exists(Path.Combine(Attach, "Q1", "2112", "0845552-" + b)));
        Assert.Contains($"/SheetAttach/Q1/2112/0845552-{b}' target='_blank'>{b}</a>",
            new WebForm().Get("/Preview/Previews.aspx?a=" + Param()).Html);
    }

    [Fact]
    public void Previews_ShowsTitleContentAttachmentsChainAndNotes()
    {
        // The sheet's content file is named flow, dept and sheet run together, as
        // htmIO.LoadContent looks for it.
        File.WriteAllText(Path.Combine(Site.Root, "App_Data", "Htm", "Q12112084555.htm"), "<p>申请购买投影仪 " + Stamp + "</p>");
        string file = "0845559" + Stamp + "-型号.txt";
        Directory.CreateDirectory(Path.Combine(Attach, "Q1", "2112"));
        File.WriteAllText(Path.Combine(Attach, "Q1", "2112", file), "型号表");
        // Each doubled backslash in the SQL literal stores one backslash, so files_path is a
        // Windows-style path under Attach. Item 90 keeps the row clear of uploads numbered from 1.
        Db.Exec($"insert into hj.flow_attach (flow_no, dept_no, sheet_no, item_no, files_path, files_name, files_name_old, emp_upload) values ('Q1', '2112', '084555', 90, '{Attach.Replace("\\", "\\\\")}\\\\Q1\\\\2112\\\\', '{file}', '型号{Stamp}.txt', '10001')");
        try
        {
            var h = new WebForm().Get("/Preview/Previews.aspx?a=" + Param()).Html;
            Assert.Contains("<div id=\"d121title\">签呈</div>", h);
            Assert.Contains("Q1-2112-084555", h);
            Assert.Contains("<p>申请购买投影仪 " + Stamp + "</p>", h);
            var link = Regex.Match(h, "<a href='([^']+)' target='_blank'>型号" + Stamp + ".txt</a>").Groups[1].Value;
            // The preview link is site-relative, so Site is put in front of it for the download.
            Assert.Equal($"/SheetAttach/Q1/2112/{file}", link);
            Assert.Equal("型号表", Fetch(WebForm.Site + link));
            var flow = Regex.Match(h, "<td id=\"TDflow\">(.*?)</td>", RegexOptions.Singleline).Value;
            Assert.Contains("background-color: #0066ff; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>周八</a>", flow);
            Assert.Contains("background-color: #009933; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>李四</a>", flow);
            Assert.Contains("background-color: #ff3300; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>王五</a>", flow);
            // one uapprove.ascx per note with state_no other than 1
            Assert.Equal(2, Regex.Matches(h, "_LBemp_no\"").Count);
            Assert.Contains("_LBemp_no\">李四</span>", h);
            Assert.Contains("_LBnotes\">同意</span>", h);
            Assert.Contains("_LBnotes\">不同意</span>", h);
            Assert.Contains("现有设备可以维修，暂不同意采购。", h);
        }
        finally
        {
            // Only this test's row and file are removed, so the sheet's other attachments stay.
            Db.Exec($"delete from hj.flow_attach where {Sheet} and files_name='{file}'");
            File.Delete(Path.Combine(Attach, "Q1", "2112", file));
        }
    }

    // a sheet of our own (flow Q1, dept 2112), with or without approval steps, no attachments
    static string PreviewOwnSheet(bool steps)
    {
        // The last six characters of Stamp give a six-digit sheet number: 0315142530123 gives
        // 530123.
        string sheet = Stamp.Substring(7), key = $"'Q1', '2112', '{sheet}'";
        // Deleting first leaves exactly one fw2m row for the sheet, even if the same number was
        // used before.
        Db.Exec($"delete from hj.fw2m where flow_no='Q1' and dept_no='2112' and sheet_no='{sheet}'; insert into hj.fw2m (flow_no, dept_no, sheet_no) values ({key})");
        Db.Exec($"delete from hj.flow where flow_no='Q1' and dept_no='2112' and sheet_no='{sheet}'");
        // Step 1 by 02705 has state 1; steps 2 and 3 have state 0 and are still waiting.
        if (steps) Db.Exec($"insert into hj.flow (flow_no, dept_no, sheet_no, run_seq, emp_no, state_no) values ({key}, 1, '02705', '1'), ({key}, 2, '10002', '0'), ({key}, 3, '10005', '0')");
        // The page key is flow, dept and sheet run together and encrypted, for example
        // Q12112530123.
        var h = new WebForm().Get("/Preview/Previews.aspx?a=" + Sysmis.Common.Utility.Encrypt.EncryptURL("Q12112" + sheet)).Html;
        Assert.Contains("Q1-2112-" + sheet, h);
        Assert.Contains("<div id=\"d121title\">签呈</div>", h);
        return h;
    }

    [Fact]
    public void Previews_SheetWithoutAttachmentsHidesAttachmentBlock_StepOfNoManagerNamed()
    {
        var h = PreviewOwnSheet(true);
        // The sheet has no flow_attach rows, so the attachment block must be left out entirely.
        Assert.DoesNotContain("id=\"d13attach\"", h);
        Assert.DoesNotContain("TDattach", h);
        // 李四 is emp 10002, the first waiting step.
        Assert.Contains("color: gray; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>李四</a>", h);   // waiting step
        Assert.Contains("color: gray; padding-top: 2px; padding-right: 2px; padding-left: 2px;'>孙七</a>", h);   // no manager: name from a01
    }

    [Fact]
    public void Previews_SheetWithoutStepsHidesFlowBlock()
    {
        var h = PreviewOwnSheet(false);
        Assert.DoesNotContain("id=\"d14flw\"", h);
        Assert.DoesNotContain("TDflow", h);
        Assert.DoesNotContain("id=\"d15allnotes\"", h);   // no notes either
    }
}
