namespace Meeting.ZX
{
    public partial class Eqmeets
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divtext;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
    }
}
