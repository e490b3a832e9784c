using SydaVan.Core;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Text;
using System;
using System.IO;
using System.Linq;

namespace SydaVan.Core.Burst.Internet
{
    /// <summary>
    /// A parsed URI with its top level domain and domain information.
    /// </summary>
    public class URI
    {
        private UriBuilder _URIBuilder;

        /// <summary>
        /// Both stay null when the lookup finds no match; the TLD and DomainInfo properties then
        /// return null.
        /// </summary>
        internal TLDItem TldItem;
        internal DomainInfoItem DomainInfoItem;

        /// <summary>
        /// Gets the scheme.
        /// </summary>
        /// <value>
        /// The scheme.
        /// </value>
        public string Scheme { get { return _URIBuilder.Scheme; } }
        /// <summary>
        /// Gets the host.
        /// </summary>
        /// <value>
        /// The host.
        /// </value>
        public string Host { get { return _URIBuilder.Host; } }
        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <value>
        /// The name of the user.
        /// </value>
        public string UserName { get { return _URIBuilder.UserName; } }
        /// <summary>
        /// Gets the port.
        /// </summary>
        /// <value>
        /// The port.
        /// </value>
        public int Port { get { return _URIBuilder.Port; } }
        /// <summary>
        /// Gets the query.
        /// </summary>
        /// <value>
        /// The query.
        /// </value>
        public string Query { get { return _URIBuilder.Query; } }
        /// <summary>
        /// Gets the fragment.
        /// </summary>
        /// <value>
        /// The fragment.
        /// </value>
        public string Fragment { get { return _URIBuilder.Fragment; } }
        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>
        /// The path.
        /// </value>
        public string Path { get { return _URIBuilder.Path; } }
        /// <summary>
        /// Gets the URI.
        /// </summary>
        /// <value>
        /// The URI.
        /// </value>
        public string Uri { get { return _URIBuilder.Uri.ToString(); } }

        /// <summary>
        /// Gets the TLD.
        /// </summary>
        /// <value>
        /// The TLD.
        /// </value>
        public string TLD { get { return TldItem != null ? TldItem.TLD : null; } }
        /// <summary>
        /// Gets the type of the TLD.
        /// </summary>
        /// <value>
        /// The type of the TLD.
        /// </value>
        public string TLDType { get { return TldItem != null ? TldItem.TLDType : null; } }
        /// <summary>
        /// Gets the TLD status.
        /// </summary>
        /// <value>
        /// The TLD status.
        /// </value>
        public string TLDStatus { get { return TldItem != null ? TldItem.TLDStatus : null; } }
        /// <summary>
        /// Gets the domain information.
        /// </summary>
        /// <value>
        /// The domain information.
        /// </value>
        public string DomainInfo { get { return DomainInfoItem != null ? DomainInfoItem.Summary : null; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="URI"/> class.
        /// </summary>
        /// <param name="uri">The URI.</param>
        public URI(string uri)
        {
            // Trimming first keeps the scheme check and UriBuilder from seeing stray spaces. A
            // null argument throws here.
            uri = uri.Trim();

            if (uri.Contains("//") && !uri.Contains("http")) { if (!uri.StartsWith("http:")) { uri = "http:" + uri; } }

            // UriBuilder throws UriFormatException on text it cannot parse, so construction fails
            // rather than leaving a half-built object.
            _URIBuilder = new UriBuilder(uri);
            if (_URIBuilder != null)
            {
                // A host without a dot has no top-level domain to look up, so both lookups are
                // skipped and TldItem and DomainInfoItem stay null.
                if (_URIBuilder.Host != null && _URIBuilder.Host.Contains("."))
                {
                    int i = _URIBuilder.Host.LastIndexOf(".");

                    string TLD = _URIBuilder.Host.Substring(i);

                    WordMatch wm;
                    wm = TLDDB.Search(TLD);
                    if (wm != null) { TldItem = (TLDItem)wm.DBItem; }

                    wm = DomainInfoDB.Search(_URIBuilder.Host);
                    if (wm != null) { DomainInfoItem = (DomainInfoItem)wm.DBItem; }
                }
            }
        }
    }
}
