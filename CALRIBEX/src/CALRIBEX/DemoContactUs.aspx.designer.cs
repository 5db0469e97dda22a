namespace CALRIBEX
{
    public partial class DemoContactUs
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
