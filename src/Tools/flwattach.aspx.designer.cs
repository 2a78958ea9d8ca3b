namespace Meeting.Tools
{
    public partial class flwattach
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.FileUpload fileUp;
        protected global::System.Web.UI.WebControls.Button HiddenBtn;
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl content;
        protected global::System.Web.UI.WebControls.Panel Pnl1;
        protected global::System.Web.UI.WebControls.DataList DataList1;
        protected global::System.Web.UI.WebControls.ImageButton IBupload;
        protected global::System.Web.UI.WebControls.ImageButton IBcancle;
        protected global::System.Web.UI.WebControls.HiddenField HDparamEn;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_no;
        protected global::System.Web.UI.WebControls.HiddenField HDfilecount;
    }
}
