/*
 * Identifies a project by id, description and client. All three are free strings stored without
 * checks and are null on a new instance. The type names itself as converter, so it appears as an
 * expandable node under "Output".
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.OutputOptions
{

    [Serializable]
    [TypeConverter(typeof(Project))]
    [Category("Output")]
    public class Project : ExpandableObjectConverter
    {
        private string _id;
        private string _description;
        private string _client;

        /// <summary>
        /// A string here, unlike the Guid ids of CIP and AnalysingObjectState, so any text is
        /// accepted.
        /// </summary>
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
