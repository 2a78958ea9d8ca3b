namespace Meeting.ZX
{
    public partial class Emeetingfiles
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl divtext;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div2;
        protected global::System.Web.UI.WebControls.HiddenField HDattach;
        protected global::System.Web.UI.WebControls.HiddenField HDshuaxin;
        protected global::System.Web.UI.WebControls.LinkButton show;
    }
}
