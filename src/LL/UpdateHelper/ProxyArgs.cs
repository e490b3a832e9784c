/*
 * Stores the proxy server string passed at construction and exposes it through a settable
 * property.
 */
namespace SydaVan.LL.UpdateHelper
{
    public class ProxyArgs
    {
        private string _Server = "";
        
        public ProxyArgs( string server, string username, string password, string domain)
        {
            _Server = server;
        }
        public string Server { get => _Server; set => _Server = value; }
    }
}
