namespace Meeting.ZX
{
    public partial class Eprogress
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox TBmeeting_idm;
        protected global::System.Web.UI.WebControls.TextBox TBmeet_name;
        protected global::System.Web.UI.WebControls.TextBox TBbegin_date;
        protected global::System.Web.UI.WebControls.TextBox TBend_date;
        protected global::System.Web.UI.WebControls.ImageButton IBsearch;
        protected global::System.Web.UI.WebControls.ImageButton IBpdf;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fakeContainer;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl div1;
    }
}
