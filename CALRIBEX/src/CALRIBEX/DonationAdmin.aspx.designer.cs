namespace CALRIBEX
{
    public partial class DonationAdmin
    {
        protected global::System.Web.UI.WebControls.Label lblWelcomeMember;
        protected global::System.Web.UI.WebControls.Label lblPayingFor;
        protected global::System.Web.UI.WebControls.Label lblMessage;
        protected global::System.Web.UI.WebControls.Label lblDonationAmount;
        protected global::System.Web.UI.WebControls.Button btnPayforOther;
        protected global::System.Web.UI.WebControls.RadioButton rb50;
        protected global::System.Web.UI.WebControls.RadioButton rb100;
        protected global::System.Web.UI.WebControls.RadioButton rbother;
        protected global::System.Web.UI.WebControls.TextBox txtOtherAmount;
        protected global::System.Web.UI.WebControls.TextBox txtNewEmail;
        protected global::System.Web.UI.WebControls.CheckBox CheckBox1;
        protected global::System.Web.UI.WebControls.TextBox txtcomments;
        protected global::System.Web.UI.WebControls.Button btnZeroDonation;
        protected global::System.Web.UI.WebControls.TextBox txtCardNumber;
        protected global::System.Web.UI.WebControls.TextBox txtNameOnCard;
        protected global::System.Web.UI.WebControls.DropDownList ddlCardType;
        protected global::System.Web.UI.WebControls.DropDownList ddlExpirtMonth;
        protected global::System.Web.UI.WebControls.DropDownList ddlExpirtYear;
        protected global::System.Web.UI.WebControls.TextBox txtCVVNumber;
        protected global::System.Web.UI.WebControls.TextBox txtStreet;
        protected global::System.Web.UI.WebControls.TextBox txtAppartment;
        protected global::System.Web.UI.WebControls.TextBox txtCity;
        protected global::System.Web.UI.WebControls.DropDownList ddlState;
        protected global::System.Web.UI.WebControls.TextBox txtPostalCode;
        protected global::System.Web.UI.WebControls.TextBox txtPhoneNumber;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
        protected global::System.Web.UI.WebControls.Button btnRequestforPayment;
        protected global::System.Web.UI.WebControls.Label lblResult;
    }
}
