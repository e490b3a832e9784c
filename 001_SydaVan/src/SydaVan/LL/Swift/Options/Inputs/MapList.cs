using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace SydaVan.LL.Swift.Options.Inputs
{
    [Description("Expand to change the default Mappings setting for the application.")]
    [Browsable(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MapList
    {
        /// <summary>
        /// The token fields are static, so they are shared by every MapList. XmlSerializer does not
        /// write static fields.
        /// </summary>
        public static string AddressPrefixToken;

        public static string CompanyToken;

        public static string CompanyTokenAlias;

        public static string DPSToken;

        public static string WeightToken;

        public static string NameToken;

        public static string TitleToken;

        public static string ForenameToken;

        public static string SurnameToken;

        public static string AffixToken;

        private List<Map> _maps;

        public List<Map> Maps
        {
            set { _maps = value; }
            get { return _maps; }
        }

        /// <summary>
        /// Throws NullReferenceException while Maps is null.
        /// </summary>
        public Map this[int index]
        {
            get { return _maps[index]; }
            set { _maps[index] = value; }
        }

        /// <summary>
        /// A copy with its own list of the same maps.
        /// </summary>
        public MapList Clone()
        {
            return new MapList { Maps = _maps == null ? null : new List<Map>(_maps) };
        }
    }
}
