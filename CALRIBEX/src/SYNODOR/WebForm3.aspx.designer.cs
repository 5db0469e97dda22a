namespace SYNODOR
{
    public partial class WebForm3
    {
        protected global::System.Web.UI.WebControls.Label lblHeading;
        protected global::System.Web.UI.WebControls.TextBox txtMember;
        protected global::System.Web.UI.WebControls.CheckBox chkPaidByOthers;
        protected global::System.Web.UI.WebControls.CheckBox chkIsPaid;
        protected global::System.Web.UI.WebControls.DropDownList ddlPaymentType;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Button btnEmail;
        protected global::System.Web.UI.WebControls.Label lblTotalAttendingMembers;
        protected global::System.Web.UI.WebControls.GridView gvResult;
    }
}
