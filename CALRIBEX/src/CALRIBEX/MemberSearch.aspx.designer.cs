namespace CALRIBEX
{
    public partial class MemberSearch
    {
        protected global::System.Web.UI.WebControls.Label lblInformation0;
        protected global::System.Web.UI.WebControls.Label lblInformation;
        protected global::System.Web.UI.WebControls.Label lblIemail;
        protected global::System.Web.UI.WebControls.Label lblIAddress;
        protected global::System.Web.UI.WebControls.Label lblPhoneNumber;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.Label Label3;
        protected global::System.Web.UI.WebControls.TextBox txtFullName;
        protected global::System.Web.UI.WebControls.TextBox txtEmail;
        protected global::System.Web.UI.WebControls.TextBox txtStreet;
        protected global::System.Web.UI.WebControls.TextBox txtAppartment;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.TextBox txtPostalCode;
        protected global::System.Web.UI.WebControls.TextBox txtPhoneNumber;
        protected global::System.Web.UI.WebControls.TextBox txtRequest;
        protected global::System.Web.UI.WebControls.Button btnRequest;
    }
}
