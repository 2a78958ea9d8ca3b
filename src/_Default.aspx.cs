/*
 * Makes the ss link open the meeting application page in an iframe dialog and cancel normal
 * navigation.
 */
using System;

using System.Web;
using System.Web.UI;


using Sysmis.Factory.BLL;
namespace Meeting
{
    public partial class _Default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ss.Attributes.Add("onclick", "ShowIframe('会议申请','ZX/Emeeting.aspx?',260,180);return false;");
        }
    }
}
