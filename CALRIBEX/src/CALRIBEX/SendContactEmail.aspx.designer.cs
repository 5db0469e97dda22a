namespace CALRIBEX
{
    public partial class sendContactusemail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
