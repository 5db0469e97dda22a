namespace CALRIBEX
{
    public partial class Notification
    {
        protected global::System.Web.UI.WebControls.Label lblTask;
        protected global::System.Web.UI.WebControls.HyperLink hlRSVPDiwali;
        protected global::System.Web.UI.WebControls.HyperLink hlDonation;
    }
}
