namespace CALRIBEX
{
    public partial class AllTransactions
    {
        protected global::System.Web.UI.WebControls.Label lblWelcomeMember;
        protected global::System.Web.UI.WebControls.GridView gvResult;
    }
}
