namespace SYNODOR
{
    public partial class Security
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
