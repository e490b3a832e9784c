/*
 * Holds the proxy server name passed to the constructor, exposed for reading and replacement
 * through the Server property.
 */
namespace SydaVan.LL.UpdateHelper
{
    public class ProxyArgs
    {
        private string _server="";

        public ProxyArgs(string server, string username, string password,string domain)
        {
            this._server=server;
        }

        public string Server
        {
            get {return _server;}
            set {_server=value;}
        }
    }
}
