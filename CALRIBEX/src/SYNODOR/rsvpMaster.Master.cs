/*
 * Master page for RSVP pages. Content pages can read or set the home link button's postback target
 * through UpdateLink, and the first, non-postback load makes that button visible. errormessage is
 * a BL created with this master's file name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace SYNODOR
{
    public partial class rsvpmaster : System.Web.UI.MasterPage
    {
        public Logic.BL errormessage = new Logic.BL("rsvpMaster.master");
        public string UpdateLink
        {
            get { return lbtnHome.PostBackUrl; }
            set
            {

                lbtnHome.PostBackUrl = value;
            }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack == false)
            {
                try
                {
                    lbtnHome.Visible = true;
                }
                catch (Exception ex)
                {
                    lbtnHome.Visible = false;
                }
            }
        }
    }

}
