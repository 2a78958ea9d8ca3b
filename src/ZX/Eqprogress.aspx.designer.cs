namespace Meeting.ZX
{
    public partial class Eqprogress
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divtext;
    }
}
