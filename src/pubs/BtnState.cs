/*
 * Sets the Enabled flags of fixed, ID-named net2Ctrls.ImgBtn controls on a page from an integer
 * state. SetBtnState drives a 13-button toolbar and then binds the help button to open the help
 * page in an iframe dialog; SetBtnState4 drives four add, delete, edit and cancel buttons. Both
 * look buttons up with Page.FindControl, so every ID must exist on the page as an ImgBtn or the
 * cast or assignment throws.
 */
using System.Web;
using System.Web.UI;

namespace Meeting.pubs
{
    /// <summary>
    /// BtnState 設置各save.aspx按鈕狀態,寫入pubs
    /// 不能用shared確定
    /// </summary>
    public class BtnState
    {
       /// <summary>
       /// Every case sets all 13 buttons, so the result depends only on state and not on earlier
       /// calls. FindControl on the page searches only its own naming container, so buttons nested
       /// in a master page or another naming container are not found.
       /// </summary>
       public  static void SetBtnState(System.Web.UI.Page page,int state)
       {
            // After the switch the help button's onclick is set on every call, returning false so
            // the click opens the help iframe without posting back.
            switch (state)
            {
                // State 0: only save, new, reset, search and help are enabled; submit, print,
                // preview and the rest stay off.
                case 0:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsubmit")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBprint")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsave")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBnew")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBreset")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBwithdraw")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdelete")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBattach")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsearch")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBexcel")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBmail")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBpreview")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBhelp")).Enabled = true;
                    break;

                // State 1: ten buttons are enabled; only withdraw, Excel and mail stay off.
                case 1:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsubmit")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBprint")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsave")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBnew")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBreset")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBwithdraw")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdelete")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBattach")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsearch")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBexcel")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBmail")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBpreview")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBhelp")).Enabled = true;
                    break;

                // State 2: only submit, save, delete and attach are disabled, so withdraw, Excel
                // and mail turn on here.
                case 2:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsubmit")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBprint")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsave")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBnew")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBreset")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBwithdraw")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdelete")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBattach")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsearch")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBexcel")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBmail")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBpreview")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBhelp")).Enabled = true;
                    break;

                // Any other state, negative ones included, leaves only print, reset, search,
                // preview and help enabled.
                default:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsubmit")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBprint")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsave")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBnew")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBreset")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBwithdraw")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdelete")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBattach")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBsearch")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBexcel")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBmail")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBpreview")).Enabled = true; 
                    ((net2Ctrls.ImgBtn)page.FindControl("IBhelp")).Enabled = true;
                    break;
            }
            ((net2Ctrls.ImgBtn)page.FindControl("IBhelp")).Attributes.Add("onclick", "ShowIframe('帮助','../pubs/help.html',500,320);return false");
       }
        /// <summary>
        /// tabmailkind_aspx,回顯瀏覽介面
        /// </summary>
        /// <param name="page"></param>
        /// <param name="state"></param>
        public static void SetBtnState4(System.Web.UI.Page page, int state)
        {
            // State 0 enables add and cancel, state 1 enables delete, edit and cancel, and any
            // other state disables all four; unlike SetBtnState no help handler is bound.
            switch (state)
            {
                case 0:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBadd")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdel")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBedit")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBeditcancel")).Enabled = true;
                    break;

                 case 1:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBadd")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdel")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBedit")).Enabled = true;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBeditcancel")).Enabled = true;
                    break;
              default:
                    ((net2Ctrls.ImgBtn)page.FindControl("IBadd")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBdel")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBedit")).Enabled = false;
                    ((net2Ctrls.ImgBtn)page.FindControl("IBeditcancel")).Enabled = false;
                    break;
            }
        }
    }
}
