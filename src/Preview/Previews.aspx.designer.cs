namespace Meeting.Preview
{
    public partial class Previews
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d1mypreview;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d11top;
        protected System.Web.UI.WebControls.Label LBsheet_serial1;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d12mydocument;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d121title;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d122sheet_serial;
        protected System.Web.UI.WebControls.Label LBsheet_serial2;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d123mycontent;
        protected System.Web.UI.WebControls.Table R1Table;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d13attach;
        protected System.Web.UI.HtmlControls.HtmlTableCell TDattach;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d14flw;
        protected System.Web.UI.HtmlControls.HtmlGenericControl DIVflow;
        protected System.Web.UI.HtmlControls.HtmlTableCell TDflow;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d15allnotes;
        protected System.Web.UI.HtmlControls.HtmlGenericControl d16bottom;
        protected System.Web.UI.WebControls.Label LBcreatedate;
    }
}
