/*
 * Searches payments by member name, payment type and two checkbox filters, binds the result to a
 * grid, and writes column totals into the grid footer. The totals are page fields that
 * gvResult_RowDataBound adds to as each data row binds. The footer binds after the data rows, so
 * by then the totals cover the whole result.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;

namespace SYNODOR
{
    public partial class paymentreport : System.Web.UI.Page
    {
        /// <summary>
        /// Running totals filled during row binding; a new page instance per request starts them at
        /// zero.
        /// </summary>
        int total_count = 0;
        double totalSum = 0;
        int totalKids = 0;
        int totalAdults = 0;
        double donation = 0;
        double tx_amount = 0;
        protected Label lblHeading;
        protected TextBox txtMember;
        protected CheckBox chkPaidByOthers;
        protected CheckBox chkIsPaid;
        protected DropDownList ddlPaymentType;
        protected Button btnSearch;
        protected Button btnEmail;
        protected GridView gvResult;
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            total_count = 0;
            totalSum = 0;
            totalKids = 0;
            totalAdults = 0;
            // The same dropdown value is used for both the payment type and the invitation type
            // filter.
            Logic.connection ConOBJ = new Logic.connection()
            {
                NAME = txtMember.Text,
                PAYMENTTYPE = Convert.ToInt32(ddlPaymentType.SelectedValue),
                SELECTEDYEAR = 2025,
                INVITATION_TYPE=Convert.ToInt32(ddlPaymentType.SelectedValue)
            };
            // The two checkbox states are passed as filter flags to the report query.
            System.Data.DataTable dt = ConOBJ.GetPaymentReport(chkPaidByOthers.Checked, chkIsPaid.Checked);

            gvResult.DataSource = dt;
            gvResult.DataBind();
        }

        protected void btnEmail_Click(object sender, EventArgs e)
        {

        }

        protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                DataRow row = ((DataRowView)e.Row.DataItem).Row;
                if (row != null)
                {
                    total_count = total_count + 1;
                    // An empty Amount counts as 0: rows with "10.5" and "" total 10.5, shown as
                    // $10.50. Adults and kids have no such fallback, so an empty value in either
                    // throws FormatException.
                    totalSum = totalSum + Convert.ToDouble(row["Amount"].ToString()==""?"0":row["Amount"].ToString());
                    totalAdults = totalAdults + Convert.ToInt32(row["Adults"].ToString());
                    totalKids = totalKids + Convert.ToInt32(row["kids"].ToString());
                    donation = donation + Convert.ToDouble(row["donation"].ToString()==""?"0":row["donation"].ToString());
                    tx_amount = tx_amount + Convert.ToDouble(row["tx_amount"].ToString()==""?"0":row["tx_amount"].ToString());
                }
            }
            // Footer cells 1 to 7 receive the label, the row count, kids, adults and three money
            // totals, so the grid needs at least eight columns and a footer row.
            if (e.Row.RowType == DataControlRowType.Footer)
            {
                {
                    e.Row.Cells[1].Text = "Total";
                    e.Row.Cells[2].Text = total_count.ToString();
                    e.Row.Cells[3].Text = totalKids.ToString();
                    e.Row.Cells[4].Text = totalAdults.ToString();
                    // InvariantCulture keeps a dot as the decimal separator whatever the server
                    // culture, with two decimals: 7.5 shows as $7.50.
                    e.Row.Cells[5].Text = "$" + totalSum.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    e.Row.Cells[6].Text = "$" + donation.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                    e.Row.Cells[7].Text = "$" + tx_amount.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
                }
            }
        }
    }
}
