namespace CALRIBEX
{
    public partial class RSVPDiwali
    {
        protected System.Web.UI.WebControls.Label lblWelcomeMember;
        protected System.Web.UI.WebControls.Label lblDonationAmount;
        protected System.Web.UI.WebControls.Button btnPayforOther;
        protected System.Web.UI.WebControls.Label lblPayingFor;
        protected System.Web.UI.WebControls.DropDownList ddlVegAdult;
        protected System.Web.UI.WebControls.DropDownList ddlNonVegAdult;
        protected System.Web.UI.WebControls.CheckBox cbNoAttendie;
        protected System.Web.UI.WebControls.DropDownList ddlVegKid;
        protected System.Web.UI.WebControls.DropDownList ddlNonVegKids;
        protected System.Web.UI.WebControls.Label lblTotalVeg;
        protected System.Web.UI.WebControls.Label lblTotalNonVeg;
        protected System.Web.UI.WebControls.Label lblTotalMembers;
        protected System.Web.UI.WebControls.CheckBox cbDonate;
        protected System.Web.UI.WebControls.RadioButton rb50;
        protected System.Web.UI.WebControls.RadioButton rb100;
        protected System.Web.UI.WebControls.RadioButton rbother;
        protected System.Web.UI.WebControls.TextBox txtOtherAmount;
        protected System.Web.UI.WebControls.Label lblTotalAmount;
        protected System.Web.UI.WebControls.TextBox txtNewEmail;
        protected System.Web.UI.WebControls.TextBox txtcomments;
        protected System.Web.UI.WebControls.RadioButton RadioButton1;
        protected System.Web.UI.WebControls.RadioButton RadioButton2;
        protected System.Web.UI.WebControls.RadioButton RadioButton3;
        protected System.Web.UI.WebControls.Button btnNotAttending;
        protected System.Web.UI.WebControls.CheckBox cbDance;
        protected System.Web.UI.WebControls.CheckBox cbJokes;
        protected System.Web.UI.WebControls.CheckBox cbOther;
        protected System.Web.UI.WebControls.TextBox txtOther;
        protected System.Web.UI.WebControls.TextBox txtGroupDetails;
        protected System.Web.UI.WebControls.TextBox txtCardNumber;
        protected System.Web.UI.WebControls.TextBox txtCVVNumber;
        protected System.Web.UI.WebControls.TextBox txtNameOnCard;
        protected System.Web.UI.WebControls.DropDownList ddlCardType;
        protected System.Web.UI.WebControls.DropDownList ddlExpirtMonth;
        protected System.Web.UI.WebControls.DropDownList ddlExpirtYear;
        protected System.Web.UI.WebControls.TextBox txtStreet;
        protected System.Web.UI.WebControls.TextBox txtAppartment;
        protected System.Web.UI.WebControls.TextBox txtCity;
        protected System.Web.UI.WebControls.DropDownList ddlState;
        protected System.Web.UI.WebControls.TextBox txtPostalCode;
        protected System.Web.UI.WebControls.TextBox txtPhoneNumber;
        protected System.Web.UI.WebControls.Button btnSubmit;
        protected System.Web.UI.WebControls.Label lblResult;
    }
}
