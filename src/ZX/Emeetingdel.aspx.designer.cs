namespace Meeting.ZX
{
    public partial class Emeetingdel
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form2;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDmeeting_idm;
        protected global::System.Web.UI.WebControls.TextBox TBmeeting_idm;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDmeet_name;
        protected global::System.Web.UI.WebControls.TextBox TBmeet_name;
        protected global::System.Web.UI.WebControls.Button IBSearch;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDcontent;
        protected global::System.Web.UI.WebControls.TextBox TBcontent;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_no_log;
        protected global::System.Web.UI.WebControls.TextBox TBemp_no_log;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_name;
        protected global::System.Web.UI.WebControls.TextBox TBemp_name;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdept_no;
        protected global::System.Web.UI.WebControls.TextBox TBdept_no;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdept_name;
        protected global::System.Web.UI.WebControls.TextBox TBdept_name;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDhasten;
        protected global::System.Web.UI.WebControls.RadioButtonList RBLhasten;
        protected global::System.Web.UI.WebControls.GridView GVdetail;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_type;
        protected global::System.Web.UI.WebControls.HiddenField HDflow_no;
        protected global::System.Web.UI.WebControls.HiddenField HDdept_no;
        protected global::System.Web.UI.WebControls.HiddenField HDmeet_id;
        protected global::System.Web.UI.WebControls.HiddenField HDmeet_py;
        protected global::System.Web.UI.WebControls.HiddenField HDpresider;
        protected global::System.Web.UI.WebControls.HiddenField HDperiods;
        protected global::System.Web.UI.WebControls.HiddenField HDgrade;
        protected global::System.Web.UI.WebControls.HiddenField HDhold;
        protected global::System.Web.UI.WebControls.HiddenField HDplace;
        protected global::System.Web.UI.WebControls.HiddenField HDdate_meeting;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_entry;
        protected global::System.Web.UI.WebControls.HiddenField HDcoltype;
        protected global::System.Web.UI.WebControls.HiddenField HDremark;
        protected global::System.Web.UI.WebControls.HiddenField HDnullable;
        protected global::System.Web.UI.WebControls.HiddenField HDinputtype;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_no;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_name;
        protected global::System.Web.UI.WebControls.HiddenField HDsearchstate;
        protected global::System.Web.UI.WebControls.LinkButton GridViewRow;
        protected global::System.Web.UI.WebControls.Button IBSave;
        protected global::System.Web.UI.WebControls.Button IBRest;
        protected global::System.Web.UI.WebControls.Button IBClose;
    }
}
