namespace CALRIBEX
{
    public partial class Profiel
    {
        protected global::System.Web.UI.WebControls.Label lblHouseHoldName;
        protected global::System.Web.UI.WebControls.Label lblAddress;
        protected global::System.Web.UI.WebControls.Label lblUserName;
        protected global::System.Web.UI.WebControls.LinkButton lbtnChangePassword;
        protected global::System.Web.UI.WebControls.LinkButton lbtnCancel;
        protected global::System.Web.UI.WebControls.TextBox txtNewPassword;
        protected global::System.Web.UI.WebControls.TextBox txtConfirm;
        protected global::System.Web.UI.WebControls.Button btnUpdate;
        protected global::System.Web.UI.WebControls.Button btnCancel;
    }
}
