using Sysmis.Common.Utility;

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
           return string.IsNullOrEmpty(Cookies.GetCookie("login_id"))? "test" : Cookies.GetCookie("login_id");
        }
        /// <summary>
        /// 员工工号
        /// </summary>
        /// <returns></returns>
        public static string getEmp_no()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("emp_no"))? "12345" : Cookies.GetCookie("emp_no");
        }
        /// <summary>
        /// 用户名
        /// </summary>
        /// <returns></returns>
        public static string getEmp_name()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("emp_name"))? "测试人" : Cookies.GetCookie("emp_name");
        }
        /// <summary>
        /// 部门编号
        /// </summary>
        /// <returns></returns>
        public static string getDept_no()
        {
            return string.IsNullOrEmpty(Cookies.GetCookie("dept_no"))? "0000" : Cookies.GetCookie("dept_no");
        }
    }
}
