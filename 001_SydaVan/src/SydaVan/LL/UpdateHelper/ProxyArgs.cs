/*
 * Carries the proxy server string that UpdateCommandParser fills from the command line and that
 * Launcher hands to the update checks.
 */
using System.Security.Cryptography;

namespace SydaVan.LL.UpdateHelper
{
    public class ProxyArgs
    {
        private string SserverField;

        public string Server
        {
            get { return SserverField; }
            set { SserverField = value; }
        }
    }
}
