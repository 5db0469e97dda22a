namespace CALRIBEX.Demo
{
    public partial class Announcement
    {
        protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
    }
}
