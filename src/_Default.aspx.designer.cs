namespace Meeting
{
    public partial class _Default
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlAnchor ss;
    }
}
