/*
 * Reads the current user's login id, employee number, name and department number from cookies. For
 * each one, a null or empty cookie falls back to the appSettings entry whose key is the cookie
 * name prefixed with test_.
 */
using Sysmis.Common.Utility;
using System.Configuration;

namespace Meeting.pubs
{
    /// <summary>
    /// 公用Cookies
    /// </summary>
    public class MyCookies
    {
        /// <summary>
        /// 登录名
        /// </summary>
        /// <returns></returns>
        public static string getLoginID()
        {
           // The cookie is read twice, once for the test and once for the result, and a missing
           // appSettings key makes the method return null.
           return string.IsNullOrEmpty(Cookies.GetCookie("login_id"))? ConfigurationManager.AppSettings["test_login_id"] : Cookies.GetCookie("login_id");
        }
        /// <summary>
        /// 员工工号
        /// </summary>
        /// <returns></returns>
        public static string getEmp_no()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("emp_no"))? ConfigurationManager.AppSettings["test_emp_no"] : Cookies.GetCookie("emp_no");
        }
        /// <summary>
        /// 用户名
        /// </summary>
        /// <returns></returns>
        public static string getEmp_name()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("emp_name"))? ConfigurationManager.AppSettings["test_emp_name"] : Cookies.GetCookie("emp_name");
        }
        /// <summary>
        /// 部门编号
        /// </summary>
        /// <returns></returns>
        public static string getDept_no()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("dept_no"))? ConfigurationManager.AppSettings["test_dept_no"] : Cookies.GetCookie("dept_no");
        }
    }
}
