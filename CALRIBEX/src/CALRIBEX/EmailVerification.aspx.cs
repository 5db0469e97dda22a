/*
 * Fills a grid with the email verification report from Logic.connection.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace CALRIBEX
{
    public partial class EmailVerification : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The query runs only on the first request, so postbacks do not fetch the report
            // again.
            if(!IsPostBack)
            {
                Logic.connection con = new Logic.connection();
                DataTable dt = con.GetEmailVerificationReport();
                gvResult.DataSource = dt;
                gvResult.DataBind();
            }
       

        }

    
    }
}
