/*
 * Points the master page's home link at a member-specific address. It decrypts the member id from
 * the num0 query value, fetches link info for that member and uses the first row's link from the
 * second returned table. When that table is empty it falls back to a fixed site address. Any
 * failure is reported through the errormessage helper instead of surfacing to the user.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace SYNODOR
{
    /// <summary>
    /// Summary description for NotAuthorizedMaster.
    /// </summary>
    public partial class NotAuthorizedM : System.Web.UI.MasterPage
    {
       public Logic.BL errormessage = new Logic.BL("rsvpMaster.master");

       protected void Page_Load(object sender, System.EventArgs e)
       {
           try
           {
               Logic.Encryption encr = new Logic.Encryption();
               // A missing num0 makes ToString throw, so the catch block runs and PostBackUrl is
               // left unset.
               string member_id = encr.Decrypt(HttpUtility.UrlDecode(Request.QueryString["num0"].ToString()), true);

               Logic.connection con = new Logic.connection();
               con.MEMBER_ID = Convert.ToInt32(member_id);

               // Tables[1] is the second table in the returned set; only its first row's link is
               // used.
               DataTable dt = con.GetLinkinfoByMemberID().Tables[1];

               if (dt.Rows.Count > 0)
               {
                   lbtnHome.PostBackUrl = dt.Rows[0]["link"].ToString();
               }
               else
               {
                   lbtnHome.PostBackUrl = "http://community.example/";
               }
           }
           catch (Exception ex)
           {
               errormessage.SendEmailErrorMessage("NotauthorizedMaster.master.aspx_Page_Load " + errormessage.ErrorDetails.ToString(), ex);
           }
       }
    }
}
