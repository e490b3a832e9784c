/*
 * Holds the proxy server, port, credentials and domain as an expandable grid node, and defines
 * five static key strings built from the system field prefix. The keys and the instance properties
 * stand apart: nothing here copies a property into a key or back.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace SydaVan.LL.Proxy
{
    [Serializable]
    [Browsable(true)]
    [Description("Expand to set proxy settings.")]
    [Category("Proxy Settings")]
    [TypeConverter(typeof(ProxySettings))]
    public class ProxySettings : ExpandableObjectConverter
    {
        /// <summary>
        /// Each key is fixed once, when the type initialises, from the system field prefix in force
        /// at that moment. With the default prefix PROXY becomes "[CYSALIN_FIELD_PROXY]".
        /// </summary>
        public static readonly string PROXY = $"{SydaVan.LL.TSBdataReader.SystemFields.DpsSystemFields.SystemFieldPrefix}PROXY]";
        /// <summary>
        /// Each key is the prefix, then the name, then a closing bracket, the same pattern as
        /// PROXY.
        /// </summary>
        public static readonly string PROXYPORT = $"{SydaVan.LL.TSBdataReader.SystemFields.DpsSystemFields.SystemFieldPrefix}PROXYPORT]";
        public static readonly string PROXYPASS = $"{SydaVan.LL.TSBdataReader.SystemFields.DpsSystemFields.SystemFieldPrefix}PROXYPASS]";
        public static readonly string PROXYUSER = $"{SydaVan.LL.TSBdataReader.SystemFields.DpsSystemFields.SystemFieldPrefix}PROXYUSER]";
        public static readonly string PROXYD = $"{SydaVan.LL.TSBdataReader.SystemFields.DpsSystemFields.SystemFieldPrefix}PROXYD]";

        private string _server;
        /// <summary>
        /// Port is kept as text with no numeric check, so empty or non-numeric values are accepted
        /// as given.
        /// </summary>
        private string _port;
        private string _user;
        private string _password;


        public string Server { get => _server; set => _server = value; }

        public string Port { get => _port; set => _port = value; }
        public string User { get => _user; set => _user = value; }
        public string Password { get => _password; set => _password = value; }
        string _domain;

        public string Domain { get => _domain; set => _domain = value; }
    }
}
