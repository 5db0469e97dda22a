namespace CALRIBEX
{
    public partial class DemoDefault
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
