using System.Net.NetworkInformation;
using System.Web;

namespace Logic
{
    public static class Network
    {
        /// <summary>
        /// Get public IP address for IP call
        /// </summary>
        public static string GetPublicIP()
        {
            // Only valid inside a request; HttpContext.Current is null otherwise.
            return HttpContext.Current.Request.UserHostAddress.ToString();
        }
    }
}
