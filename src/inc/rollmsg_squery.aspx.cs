/*
 * Builds client script for a four-line rotating message box: a greeting from the emp_name cookie
 * and hour, a fixed welcome, today's date and the Chinese lunar date with weekday. RegScript
 * stores the marquee code in script1 and the call to initMarquee in script2, so script2 must be
 * emitted after script1. The helper methods only format strings from the current server time and
 * culture.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


using Meeting.pubs;

using Sysmis.Factory.BLL;
using System.Globalization;

namespace Meeting.inc
{
    public class rollmsg_squery : System.Web.UI.Page
    {
        protected string script1 = string.Empty;
        protected string script2 = string.Empty;
        protected void Page_Load(object sender, EventArgs e)
        {
            RegScript();
        }

        void RegScript()
        {
            // The greeting, whose name part is already HTML-encoded, is JavaScript-string-encoded
            // here because it lands in a single-quoted JS string holding HTML. initMarquee writes
            // the box with message 0 and runs startMarquee every 3000 ms, paused while the mouse
            // is over it; startMarquee wraps marqueeId to 0 after the last message, appends a
            // second div once and afterwards moves the refilled first div to the end, then
            // scrollMarquee lifts it 1 px every 20 ms until scrollTop % 18 is 17, that is 17 px
            // from 0.
            script1 = "<script>\r\n" +
                      "var marqueeContent=new Array();\r\n" +
                      "marqueeContent[0]='<a>" + HttpUtility.JavaScriptStringEncode(WelComeInfo()) + "</a><br>'\r\n" +
                      "marqueeContent[1]='<a>歡迎您使用OA線上作業系統</a><br>'\r\n" +
                      "marqueeContent[2]='<a>今天是：" + GetDateInfo(0) + "</a><br>'\r\n" +
                      "marqueeContent[3]='<a>農曆：" + GetDateInfo(1) + "</a><br>'\r\n" +
                      " \r\n" +
                      "var marqueeInterval=new Array();\r\n" +
                      "var marqueeId=0;\r\n" +
                      "var marqueeDelay=3000;\r\n" +
                      "var marqueeHeight=18;\r\n" +
                      "function initMarquee() {\r\n" +
                      "	var str=marqueeContent[0];\r\n" +
                      "	document.write('<div id=\"marqueeBox\" style=\"overflow:hidden;height:'+marqueeHeight+'px\" onmouseover=\"clearInterval(marqueeInterval[0])\" onmouseout=\"marqueeInterval[0]=setInterval(\\'startMarquee()\\',marqueeDelay)\"><div>'+str+'</div></div>');\r\n" +
                      "	marqueeId++;\r\n" +
                      "	marqueeInterval[0]=setInterval(\"startMarquee()\",marqueeDelay);\r\n" +
                      "	\r\n" +
                      "}\r\n" +
                      "function startMarquee() {\r\n" +
                      "	var str=marqueeContent[marqueeId];\r\n" +
                      "	marqueeId++;\r\n" +
                      "	if(marqueeId>=marqueeContent.length) marqueeId=0;\r\n" +
                      "	if(document.getElementById(\"marqueeBox\").childNodes.length==1) {\r\n" +
                      "		var nextLine=document.createElement('DIV');\r\n" +
                      "		nextLine.innerHTML=str;\r\n" +
                      "		document.getElementById(\"marqueeBox\").appendChild(nextLine);\r\n" +
                      "	}\r\n" +
                      "	else {\r\n" +
                      "		document.getElementById(\"marqueeBox\").childNodes[0].innerHTML=str;\r\n" +
                      "		document.getElementById(\"marqueeBox\").appendChild(document.getElementById(\"marqueeBox\").childNodes[0]);\r\n" +
                      "		document.getElementById(\"marqueeBox\").scrollTop=0;\r\n" +
                      "	}\r\n" +
                      "	clearInterval(marqueeInterval[1]);\r\n" +
                      "	marqueeInterval[1]=setInterval(\"scrollMarquee()\",20);\r\n" +
                      "}\r\n" +
                      "function scrollMarquee() {\r\n" +
                      "	document.getElementById(\"marqueeBox\").scrollTop++;\r\n" +
                      "	if(document.getElementById(\"marqueeBox\").scrollTop%marqueeHeight==(marqueeHeight-1)){\r\n" +
                      "		clearInterval(marqueeInterval[1]);\r\n" +
                      "	}\r\n" +
                      "}\r\n" +
                      "</script>";
            script2 = "<script>initMarquee()</script>";
        }

        string WelComeInfo()
        {
            // A missing cookie leaves emp_name empty, which selects the not-logged-in message
            // below.
            string emp_name = string.IsNullOrEmpty(Cookies.GetCookie("emp_name")) ? "" : Cookies.GetCookie("emp_name");

            string res = "";

            int h = System.DateTime.Now.Hour;
            // Hour 12 counts as morning, 13 to 17 as afternoon and 18 to 23 as evening, so every
            // hour gets one greeting.
            if (h >= 0 && h <= 12) res = "上午好！";
            if (h >= 13 && h <= 17) res = "下午好！";
            if (h >= 18 && h < 24) res = "晚上好！";

            if (string.IsNullOrEmpty(emp_name))
                return res + "您還沒有登錄！";
            else
                return HttpUtility.HtmlEncode(emp_name) + "，" + res;

        }

        string GetDateInfo(int datetype)
        {
            string res = "";
            // 0 selects the Gregorian date, 1 the lunar date; any other value returns an empty
            // string.
            if (datetype == 0)
            {
                res = System.DateTime.Now.ToString("yyyy年MM月dd日");
            }
            if (datetype == 1)
            {
                res = ChineseCalendar();
            }
            return res;

        }

        string ChineseCalendar()
        {
            string[] day = { "初一", "初二", "初三", "初四", "初五", "初六", "初七", "初八", "初九", "初十",
                             "十一", "十二", "十三", "十四", "十五", "十六", "十七", "十八", "十九", "二十",
                             "廿一", "廿二", "廿三", "廿四", "廿五", "廿六", "廿七", "廿八", "廿九", "三十", };
            string[] month = { "正", "二", "三", "四", "五", "六", "七", "八", "九", "十", "十一", "臘" };
            System.Globalization.ChineseLunisolarCalendar cc = new ChineseLunisolarCalendar();
            string y = Convert2ChineseYear(cc.GetYear(System.DateTime.Now));
            int m = 0;
            m = cc.GetMonth(System.DateTime.Now);
            // In a year with a leap month GetMonth counts it as an extra month, returning 1 to 13,
            // and GetLeapMonth gives its number, so months from it onward shift down one. If it
            // returns 7, month 7 (the repeated sixth) shows as 六 and month 13 as 臘.
            int leapMonth = cc.GetLeapMonth(cc.GetYear(System.DateTime.Now));
            if (leapMonth > 0 && m >= leapMonth)
            {
                m--;
            }
            string mm = month[m - 1];
            int d = cc.GetDayOfMonth(System.DateTime.Now);
            // GetDayOfMonth returns 1 to 30 here, indexing the 30 day names.
            string dd = day[d - 1];

            return y + "年" + mm + "月" + dd + "  " + GetWeek(System.DateTime.Now);
        }

        string GetWeek(DateTime datetime)
        {
            // Uses the server's current culture, so the weekday's language follows that culture
            // rather than the lunar text.
            return (System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(datetime.DayOfWeek));
        }

        /// <summary>
        /// Maps each decimal digit to its Chinese numeral by index, so digits 1, 0, 9 become 一〇九.
        /// </summary>
        string Convert2ChineseYear(int year)
        {
            string[] SZ = { "〇", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
            string timestring = year.ToString();//年份用阿拉伯数字轉成字符

            char[] getYear = timestring.ToCharArray();//字符分解為數組
            string myYear = "";
            for (int i = 0; i < getYear.Length; i++)
            {
                int b = Convert.ToInt32(getYear[i].ToString());//取出數組裏的數字
                myYear += SZ[b];
            }

            return myYear.Trim();
        }

    }


}
