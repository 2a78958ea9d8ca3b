namespace Meeting.ZX
{
    public partial class Meetingkey
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDcontent;
        protected global::System.Web.UI.WebControls.TextBox TBcontent;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_name;
        protected global::System.Web.UI.WebControls.TextBox TBemp_name;
        protected global::System.Web.UI.WebControls.Button IBSave;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdept_name;
        protected global::System.Web.UI.WebControls.TextBox TBdept_name;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_type;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_name;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_no_key;
        protected global::System.Web.UI.WebControls.HiddenField HDdept_no_key;
        protected global::System.Web.UI.WebControls.HiddenField HDmeeting_id;
        protected global::System.Web.UI.WebControls.HiddenField HDmeet_name;
        protected global::System.Web.UI.WebControls.HiddenField HDflow_no;
        protected global::System.Web.UI.WebControls.HiddenField HDdept_no;
        protected global::System.Web.UI.WebControls.HiddenField HDcoltype;
        protected global::System.Web.UI.WebControls.HiddenField HDmaxlength;
        protected global::System.Web.UI.WebControls.HiddenField HDnullable;
        protected global::System.Web.UI.WebControls.HiddenField HDinputtype;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_no;
        protected global::System.Web.UI.WebControls.HiddenField HDsearchstate;
    }
}
