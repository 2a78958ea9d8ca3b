namespace Meeting.ZX
{
    public partial class Eqmeeting
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl divtext;
        protected System.Web.UI.HtmlControls.HtmlGenericControl div1;
    }
}
