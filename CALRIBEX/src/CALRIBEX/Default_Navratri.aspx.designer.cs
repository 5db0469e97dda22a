namespace CALRIBEX
{
    public partial class Default_Navratri
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Image img;
        protected global::System.Web.UI.WebControls.Image Image1;
    }
}
