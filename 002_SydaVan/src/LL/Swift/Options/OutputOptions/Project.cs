/*
 * Carries three free-text project details for the output options: identifier, description and
 * client. Its own TypeConverter attribute exposes them as an expandable property grid node.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using SydaVan.LL.Swift.Options.Dps.Inputs;


namespace SydaVan.LL.Swift.Options.OutputOptions
{    
    [Serializable]
    [TypeConverter(typeof(Project))]
    [Category("Output")]
    public class Project : ExpandableObjectConverter
    {
        /// <summary>
        /// All three fields start null, and the setters store any string as given, null or empty
        /// included, with no trimming or checks.
        /// </summary>
        private string _id;
        public string Id
        {
            get
            {
                return _id;
            }
            set
            {
                _id = value;
            }
        }

        private string _description;
        public string Description
        {
            get
            {
                return _description;
            }
            set
            {
                _description = value;
            }
        }

        private string _client;
        public string Client
        {
            get
            {
                return _client;
            }
            set
            {
                _client = value;
            }
        }
    }
}
