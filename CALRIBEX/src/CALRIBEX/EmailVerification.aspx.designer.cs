namespace CALRIBEX
{
    public partial class EmailVerification
    {
        protected global::System.Web.UI.WebControls.Label lblHeading;
        protected global::System.Web.UI.WebControls.GridView gvResult;
    }
}
