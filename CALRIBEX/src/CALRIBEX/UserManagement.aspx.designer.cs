namespace CALRIBEX
{
    public partial class UserManagement
    {
        protected global::System.Web.UI.WebControls.RadioButton rbActive;
        protected global::System.Web.UI.WebControls.RadioButton rbinactive;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.CheckBoxList cbListMembers;
        protected global::System.Web.UI.WebControls.Button btnActive;
        protected global::System.Web.UI.WebControls.Button btnInactive;
        protected global::System.Web.UI.WebControls.Label lblResults;
    }
}
