namespace SYNODOR
{
    public partial class Search
    {
        protected global::System.Web.UI.WebControls.TextBox txtMember;
        protected global::System.Web.UI.WebControls.TextBox txtMobile;
        protected global::System.Web.UI.WebControls.DropDownList ddlEventType;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Label lblSearchResult;
        protected global::System.Web.UI.WebControls.GridView gvResult;
    }
}
