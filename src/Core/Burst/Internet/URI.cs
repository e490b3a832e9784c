/*
 * Parses an address string into a UriBuilder, exposes its parts as read-only strings, and attaches
 * top-level-domain and domain records found in resource dictionaries. The constructor trims the
 * input, may add a looked-up prefix, and then parses it. Every part accessor reads that one
 * builder. The two record fields are set only when a dictionary match is found, so their accessors
 * return null otherwise.
 */
namespace SydaVan.Core.Burst.Internet
{
    using System;
    using SydaVan.Core.Burst.Resources;

    public class URI
    {
        /// <summary>
        /// Created once in the constructor and never replaced; every part accessor reads from it.
        /// </summary>
        private UriBuilder _URIBuilder;
        /// <summary>
        /// Stays null unless the host's last-dot suffix matched a dictionary entry; the TLD
        /// accessors then return null.
        /// </summary>
        internal TLDItem tldItem;
        internal DomainInfoItem domainInfoItem;

        public string Scheme
        {
            get
            {
                return this._URIBuilder.Scheme;
            }
        }

        public string Host
        {
            get
            {
                return this._URIBuilder.Host;
            }
        }

        public string UserName
        {
            get
            {
                return this._URIBuilder.UserName;
            }
        }

        public int Port
        {
            get
            {
                return this._URIBuilder.Port;
            }
        }

        public string Query
        {
            get
            {
                return this._URIBuilder.Query;
            }
        }

        public string Fragment
        {
            get
            {
                return this._URIBuilder.Fragment;
            }
        }

        public string Path
        {
            get
            {
                return this._URIBuilder.Path;
            }
        }

        public string Uri
        {
            get
            {
                // Builds a System.Uri from the builder's current parts on each call.
                return this._URIBuilder.Uri.ToString();
            }
        }

        public string TLD
        {
            get
            {
                string result;
                if (this.tldItem != null)
                    result = this.tldItem.Value;
                else
                    result = null;
                return result;
            }
        }

        public string TLDType
        {
            get
            {
                string result;
                if (this.tldItem != null)
                    result = this.tldItem.Type;
                else
                    result = null;
                return result;
            }
        }

        public string TLDStatus
        {
            get
            {
                string result;
                if (this.tldItem != null)
                    result = this.tldItem.Description;
                else
                    result = null;
                return result;
            }
        }

        public string DomainInfo
        {
            get
            {
                string result;
                if (this.domainInfoItem != null)
                    result = this.domainInfoItem.Description;
                else
                    result = null;
                return result;
            }
        }

        public URI(string uri)
        {
            uri = uri.Trim();

            // If the input has the first looked-up marker but not the second, the third looked-up
            // string is put in front when it is not already the start, before UriBuilder parses
            // the text.
            bool hasMarker = uri.Contains(StringTable.Lookup(24621));
            if (hasMarker && !uri.Contains(StringTable.Lookup(24631)))
            {
                if (!uri.StartsWith(StringTable.Lookup(24632)))
                    uri = StringTable.Lookup(24632) + uri;
            }

            this._URIBuilder = new UriBuilder(uri);

            string host = this._URIBuilder.Host;
            // Both dictionary lookups are skipped when the host lacks the looked-up substring,
            // which leaves both record fields null.
            if (host == null || !host.Contains(StringTable.Lookup(25024)))
                return;

            int dotIndex = host.LastIndexOf('.');
            string tld = host.Substring(dotIndex);
            WordMatch match = ResourceDictionaryLookup.FindMatch(TLDItem.Item.KeyProvider(), tld);
            if (match != null)
                this.tldItem = (TLDItem)match.DBItem;

            // Matches the whole host, whether or not the TLD lookup found anything.
            match = ResourceDictionaryLookup.FindMatch(DomainInfoItem.Item.KeyProvider(), host);
            if (match != null)
                this.domainInfoItem = (DomainInfoItem)match.DBItem;
        }
    }
}
