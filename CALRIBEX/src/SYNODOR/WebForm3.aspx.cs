/*
 * RSVP report page: the search button fetches a report for the typed name and the chosen type,
 * with the year fixed at 2025, and binds it to a grid. While data rows bind, the head-count
 * columns are summed for every row. Rows whose color is RED are also highlighted and summed a
 * second time, separately. The footer shows the row count and, for each count column, the overall
 * sum less half of the RED rows' sum.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Drawing;

namespace SYNODOR
{
    public partial class WebForm3 : System.Web.UI.Page
    {
        /// <summary>
        /// Index 0 counts rows, and indexes 1 to 5 sum vkids, vAdults, nvkids, nvAdults and Total.
        /// These sums must be zero before binding starts, because the footer reads them after all
        /// data rows.
        /// </summary>
        int[] total = new int[6];
        /// <summary>
        /// Same layout as total but for RED rows only; index 0 is never added to.
        /// </summary>
        int[] totalDouble = new int[6];
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            total[0] = 0;
            total[1] = 0;
            total[2] = 0;
            total[3] = 0;
            total[4] = 0;
            total[5] = 0;


            totalDouble[0] = 0;
            totalDouble[1] = 0;
            totalDouble[2] = 0;
            totalDouble[3] = 0;
            totalDouble[4] = 0;
            totalDouble[5] = 0;


            Logic.connection _con = new Logic.connection();
            _con.NAME = txtMember.Text;
            // The one dropdown value serves as both the event id and the invitation type.
            _con.EVENTID = Convert.ToInt32(ddlPaymentType.SelectedValue);
            _con.SELECTEDYEAR = 2025;

            _con.INVITATION_TYPE = Convert.ToInt32(ddlPaymentType.SelectedValue);
            DataTable dtMemberSearch = _con.GetRSVPReport(chkPaidByOthers.Checked,chkIsPaid.Checked);
            gvResult.DataSource = dtMemberSearch;
            gvResult.DataBind();


        }

        protected void btnEmail_Click(object sender, EventArgs e)
        {

        }

        protected void gvResult_RowDataBound(object sender, GridViewRowEventArgs e)
        {

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
              

                DataRow drv = ((DataRowView)e.Row.DataItem).Row;
                if (drv != null)
                {
                    // A RED row is added to both arrays, once here and again in the unconditional
                    // sums below.
                    if (drv["color"].ToString() == "RED")
                    {
                        e.Row.BackColor = Color.Red;
                        totalDouble[1] = totalDouble[1] + Convert.ToInt32(drv["vkids"].ToString());
                        totalDouble[2] = totalDouble[2] + Convert.ToInt32(drv["vAdults"].ToString());
                        totalDouble[3] = totalDouble[3] + Convert.ToInt32(drv["nvkids"].ToString());
                        totalDouble[4] = totalDouble[4] + Convert.ToInt32(drv["nvAdults"].ToString());
                        totalDouble[5] = totalDouble[5] + Convert.ToInt32(drv["Total"].ToString());
                    }
                    total[0] = total[0] + 1;
                    // An empty or non-numeric cell makes Convert.ToInt32 throw, which stops the
                    // bind.
                    total[1] = total[1] + Convert.ToInt32(drv["vkids"].ToString());
                    total[2] = total[2] + Convert.ToInt32(drv["vAdults"].ToString());
                    total[3] = total[3] + Convert.ToInt32(drv["nvkids"].ToString());
                    total[4] = total[4] + Convert.ToInt32(drv["nvAdults"].ToString());
                    total[5] = total[5] + Convert.ToInt32(drv["Total"].ToString());
                }


            }
            else if (e.Row.RowType == DataControlRowType.Footer)
            {
                e.Row.Cells[1].Text = "Total";
                e.Row.Cells[2].Text = total[0].ToString();
                // Example: vkids total 10 and RED vkids 4 give 10 - 4/2 = 8. Integer division
                // drops any remainder, so RED 5 gives 10 - 2 = 8. The row count in cell 2 is not
                // adjusted for RED rows.
                e.Row.Cells[3].Text = (totalDouble[1] > 0 ? (total[1] - (totalDouble[1] / 2)) : total[1]).ToString();
                e.Row.Cells[4].Text = (totalDouble[2] > 0 ? (total[2] - (totalDouble[2] / 2)) : total[2]).ToString();
                e.Row.Cells[5].Text = (totalDouble[3] > 0 ? (total[3] - (totalDouble[3] / 2)) : total[3]).ToString();
                e.Row.Cells[6].Text = (totalDouble[4] > 0 ? (total[4] - (totalDouble[4] / 2)) : total[4]).ToString();
                e.Row.Cells[7].Text = (totalDouble[5] > 0 ? (total[5] - (totalDouble[5] / 2)) : total[5]).ToString();


            }
        }
    }
}
