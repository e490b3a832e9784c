using System.Collections.Generic;
using System.Linq;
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
        public static string AddressPrefixToken = "F";

        public static string CompanyToken = "Company";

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
        /// The input fields mapped to the address lines (AddressPrefixToken 1 to 10), in line
        /// order; for each line the first list that maps it gives the field.
        /// </summary>
        public static List<string> GetAddressFields(List<MapList> mappingList)
        {
            List<string> addressFields = new List<string>();
            for (int line = 1; line <= 10; line++)
            {
                Map map = FirstMapped(mappingList, AddressPrefixToken + line);
                if (map != null)
                    addressFields.Add(map.SourceField);
            }
            return addressFields;
        }

        /// <summary>
        /// The input field mapped to the company by the first list that maps it, or "".
        /// </summary>
        public static string GetCompanyField(List<MapList> mappingList)
        {
            Map map = FirstMapped(mappingList, CompanyToken);
            return map == null ? "" : map.SourceField;
        }

        /// <summary>
        /// The input fields that the lists map to any field, each once, in list and map order.
        /// </summary>
        public static List<string> GetFieldNames(List<MapList> mappingList)
        {
            return mappingList.Where(ml => ml != null && ml.Maps != null).SelectMany(ml => ml.Maps)
                .Where(m => !string.IsNullOrEmpty(m.SourceField)).Select(m => m.SourceField.Trim()).Distinct().ToList();
        }

        private static Map FirstMapped(List<MapList> mappingList, string addressField)
        {
            return mappingList.Where(ml => ml.Maps != null).SelectMany(ml => ml.Maps)
                .FirstOrDefault(m => m.AddressField == addressField && !string.IsNullOrEmpty(m.SourceField));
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
