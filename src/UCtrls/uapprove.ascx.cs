/*
 * Shows one approval record. The parent sets the four properties before this control loads, and
 * Page_Load copies them into the labels and the detail cell. Values set after Page_Load has run
 * are not shown on that request.
 */
namespace Meeting.UCtrls
{
    using System;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;

    public class uapprove : UserControl
    {
        private string emp_no;
        private string state_no;
        private string chk_date;
        private string notes;
        protected Label LBemp_no;
        protected Label LBnotes;
        protected Label LBchk_date;
        protected HtmlTableCell TDdetail;

        public string Emp_no
        {
            get
            {
                return this.emp_no;
            }
            set
            {
                this.emp_no = value;
            }
        }

        public string State_no
        {
            get
            {
                return this.state_no;
            }
            set
            {
                this.state_no = value;
            }
        }

        public string Chk_date
        {
            get
            {
                return this.chk_date;
            }
            set
            {
                this.chk_date = value;
            }
        }

        public string Notes
        {
            get
            {
                return this.notes;
            }
            set
            {
                this.notes = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            this.LBemp_no.Text = this.emp_no;
            // The label named LBnotes receives State_no, and the Notes text goes to the TDdetail
            // cell instead.
            this.LBnotes.Text = this.state_no;
            this.LBchk_date.Text = this.chk_date;
            // InnerText HTML-encodes the notes, so any markup in them is shown as text rather than
            // rendered.
            this.TDdetail.InnerText = this.notes;
        }
    }
}
