/*
 * Code-behind with an empty Page_Load, so requests render the page's markup with no server-side
 * setup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Security.Cryptography;
using Logic;

namespace CALRIBEX
{
    public partial class InvitationManagement : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
