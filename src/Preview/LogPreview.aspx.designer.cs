namespace Meeting.Preview
{
    public partial class LogPreview
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl d123mycontent;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell meeting_id;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell meet_name;
        protected global::System.Web.UI.WebControls.DataList Dlstdetail;
    }
}
