/*
 * Reads and writes browser cookies for the current request. One multi-value cookie, named userInfo
 * by default, stores each column of a user row in encrypted form, and GetCookie decrypts a single
 * value back out; simple cookies carry a plain value. Removal works by sending a cookie of the
 * same name that expired a day earlier. ClearCookies adds client script that expires a cookie when
 * the window is being left.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Data;

namespace Meeting.pubs
{
    public class Cookies
    {
        public static bool Exist()
        {
            return Exist("userInfo");
        }
        public static bool Exist(string CookiesName)
        {
            int value;
            if (System.Web.HttpContext.Current.Request.Cookies[CookiesName] == null)
                value = 0;
            else
                value = 1;
            return value == 1;
        }
        public static string GetCookie(string CookieName)
        {
            return GetCookie("userInfo", CookieName);
        }
        public static string GetCookie(string CookiesName, string CookieName)
        {
            if (System.Web.HttpContext.Current.Request.Cookies != null)
            {
                // Both the group cookie and the named value must be present; otherwise, as when
                // Cookies is null, the result is an empty string, which callers cannot tell apart
                // from a stored empty value.
                if (System.Web.HttpContext.Current.Request.Cookies[CookiesName] != null && System.Web.HttpContext.Current.Request.Cookies[CookiesName][CookieName] != null)
                {
                    return Sysmis.Common.Utility.Encrypt.DecryptCookies(System.Web.HttpContext.Current.Request.Cookies[CookiesName][CookieName].ToString());
                }
            }
            return "";
        }
        public static string GetSimpleCookie(string CookieName)
        {
            if (System.Web.HttpContext.Current.Request.Cookies != null)
            {
                if (System.Web.HttpContext.Current.Request.Cookies[CookieName] != null)
                {
                    return System.Web.HttpContext.Current.Request.Cookies[CookieName].Value.ToString();
                }
            }
            return "";
        }
        public static void WriteSimpleCookie(string CookieName, string CookieValue)
        {
            // An existing cookie first gets an expired copy added to the response, then the new
            // one with an eight-hour life; both go into Response.Cookies.
            if (System.Web.HttpContext.Current.Request.Cookies[CookieName] != null)
                delCookie(CookieName);

            System.Web.HttpCookie myCookie = new System.Web.HttpCookie(CookieName);
            myCookie.Value = CookieValue;
            myCookie.Expires = DateTime.Now.AddHours(8);
            System.Web.HttpContext.Current.Response.Cookies.Add(myCookie);
        }
        /// <summary>
        /// 写入cookies
        /// </summary>
        /// <param name="dtUserinfo">userinfo</param>
        public static bool WriteCookies(DataTable dtUserinfo)
        {
            // A null or empty table writes nothing and returns false.
            if (dtUserinfo == null || dtUserinfo.Rows.Count == 0)
                return false;
            else
            {
                System.Web.HttpCookie myCookie = new System.Web.HttpCookie("userInfo");
                try
                {
                    // Each column becomes one value of the cookie, named by the trimmed column
                    // name and taken from row 0 only; later rows are ignored.
                    for (int i = 0; i < dtUserinfo.Columns.Count; i++)
                        myCookie.Values[dtUserinfo.Columns[i].ColumnName.Trim()] =
                            Sysmis.Common.Utility.Encrypt.EncryptCookies(dtUserinfo.Rows[0][dtUserinfo.Columns[i].ColumnName.Trim()].ToString());
                    myCookie.Expires = DateTime.Now.AddHours(8);
                    myCookie.Domain = ".intranet.example" ;
                    System.Web.HttpContext.Current.Response.Cookies.Add(myCookie);
                    return true;
                }
                catch
                {
                    // Any failure while encrypting returns false, and the cookie is not added to
                    // the response.
                    return false;
                }
            }
        }
        /// <summary>
        /// 删除历史Cookies
        /// </summary>
        public static void RemoveCookie(string CookiesName)
        {
            System.Web.HttpCookie cookie = System.Web.HttpContext.Current.Request.Cookies[CookiesName];
            if (cookie != null)
            {
                delCookie(CookiesName);
                // Removing the cookie from the request as well makes Exist and GetCookie report it
                // gone for the rest of this request.
                System.Web.HttpContext.Current.Request.Cookies.Remove(CookiesName);
            }
        }
        /// <summary>
        /// 清除cookies
        /// </summary>
        /// <param name="CookieName">CookieName</param>
        public static void delCookie(string CookieName)
        {
            if (System.Web.HttpContext.Current.Request.Cookies[CookieName] != null)
            {
                System.Web.HttpCookie myCookie = new System.Web.HttpCookie(CookieName);
                // A valueless cookie dated a day back tells the browser to drop it; nothing is
                // sent when the request did not carry the cookie.
                myCookie.Expires = DateTime.Now.AddDays(-1.0);
                System.Web.HttpContext.Current.Response.Cookies.Add(myCookie);
            }
        }

        /// <summary>
        /// 以会话为机制设置cookiename变量，关闭浏览器时删除cookies
        /// </summary>
        /// <param name="CookieName">cookiename</param>
        public static void ClearCookies(Page page, string CookieName)
        {
            string scriptStr = "<script language=javascript>\n";
            scriptStr += "window.onbeforeunload = function(){\n";
            // The cookie is expired only when the pointer is above the page (clientY < 0) within
            // 50 pixels of the right edge, or when Alt is held.
            scriptStr += "if (document.body.offsetWidth-50<event.clientX && event.clientY<0 || event.altKey)\n";
            scriptStr += "delCookie('" + CookieName + "');\n";
            scriptStr += "}\n";
            scriptStr += "function delCookie(name){\n";
            scriptStr += "var exp = new Date();\n";
            scriptStr += "exp.setTime(exp.getTime() - 1);\n";
            scriptStr += "if(name!=null)\n";
            scriptStr += "document.cookie = name + '='+name+';expires='+exp.toGMTString();\n";
            scriptStr += "}\n";
            scriptStr += "</script>";
            // Startup scripts are registered once per page type and key, so a second call on the
            // same page with another CookieName adds nothing.
            page.ClientScript.RegisterStartupScript(page.GetType(), "myCookiesClear", scriptStr);
        }
    }
}
