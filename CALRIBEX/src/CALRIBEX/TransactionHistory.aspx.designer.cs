namespace CALRIBEX
{
    public partial class TransactionHistory
    {
        protected global::System.Web.UI.WebControls.TextBox txtMember;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Label lblSearchResult;
        protected global::System.Web.UI.WebControls.GridView gvResult;
    }
}
