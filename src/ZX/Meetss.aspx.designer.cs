namespace Meeting.ZX
{
    public partial class Meets
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDmeet_id;
        protected global::System.Web.UI.WebControls.TextBox TBmeet_id;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDmeet_name;
        protected global::System.Web.UI.WebControls.TextBox TBmeet_name;
        protected global::System.Web.UI.WebControls.Button IBSearch;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDmeet_py;
        protected global::System.Web.UI.WebControls.TextBox TBmeet_py;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDpresider;
        protected global::System.Web.UI.WebControls.TextBox TBpresider;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDperiods;
        protected global::System.Web.UI.WebControls.TextBox TBperiods;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDgrade_meet;
        protected global::System.Web.UI.WebControls.TextBox TBgrade_meet;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDhold;
        protected global::System.Web.UI.WebControls.TextBox TBhold;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_apply;
        protected global::System.Web.UI.WebControls.TextBox TBemp_apply;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDplace;
        protected global::System.Web.UI.WebControls.TextBox TBplace;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdate_apply;
        protected global::System.Web.UI.WebControls.TextBox TBdate_apply;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDremark;
        protected global::System.Web.UI.WebControls.TextBox TBremark;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_type;
        protected global::System.Web.UI.WebControls.RadioButtonList RBLemp_type;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_no;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp;
        protected global::System.Web.UI.WebControls.TextBox TBemp_no;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDemp_name;
        protected global::System.Web.UI.WebControls.TextBox TBemp_name;
        protected global::System.Web.UI.HtmlControls.HtmlTableCell TDdept_name;
        protected global::System.Web.UI.WebControls.TextBox TBdept_name;
        protected global::System.Web.UI.WebControls.GridView GVdetail;
        protected global::System.Web.UI.WebControls.HiddenField HDemp_type;
        protected global::System.Web.UI.WebControls.HiddenField HDflow_no;
        protected global::System.Web.UI.WebControls.HiddenField HDdept_no;
        protected global::System.Web.UI.WebControls.HiddenField HDcoltype;
        protected global::System.Web.UI.WebControls.HiddenField HDmaxlength;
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
