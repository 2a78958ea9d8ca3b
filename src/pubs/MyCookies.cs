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
           return string.IsNullOrEmpty(Sysmis.Common.Utility.Cookies.GetCookie("login_id"))? "test" : Sysmis.Common.Utility.Cookies.GetCookie("login_id");
        }
        /// <summary>
        /// 员工工号
        /// </summary>
        /// <returns></returns>
        public static string getEmp_no()
        {
            return string.IsNullOrEmpty(Sysmis.Common.Utility.Cookies.GetCookie("emp_no"))? "12345" : Sysmis.Common.Utility.Cookies.GetCookie("emp_no");
        }
        /// <summary>
        /// 用户名
        /// </summary>
        /// <returns></returns>
        public static string getEmp_name()
        {
            return string.IsNullOrEmpty(Sysmis.Common.Utility.Cookies.GetCookie("emp_name"))? "测试人" : Sysmis.Common.Utility.Cookies.GetCookie("emp_name");
        }
        /// <summary>
        /// 部门编号
        /// </summary>
        /// <returns></returns>
        public static string getDept_no()
        {
            return string.IsNullOrEmpty(Sysmis.Common.Utility.Cookies.GetCookie("dept_no"))? "0000" : Sysmis.Common.Utility.Cookies.GetCookie("dept_no");
        }
    }
}
