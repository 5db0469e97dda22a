namespace CALRIBEX
{
    public partial class ProcessingEmails
    {
        protected global::System.Web.UI.WebControls.Label lblWelcomeMember;
        protected global::System.Web.UI.WebControls.Label lblStatusUpdate;
    }
}
