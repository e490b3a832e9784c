/*
 * Holds a list of Map entries, each tying a slot name (its AddressField, such as "AddressLine3",
 * "DPS", "weight" or "companyname") to a column name (DatabaseField), a DataType and a
 * Destination. Instance methods find a slot by case-insensitive name and return its column or
 * Destination. Static overloads take a list of MapList objects and either return the first
 * non-empty answer in list order or require every list to pass a check. The cross-check methods
 * compare the DataType of the same slot across every ordered pair of lists. Clone and XML
 * save/load copy or persist the Maps list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
    /// <summary>
    /// These System.ComponentModel attributes let a property grid show the object as an expandable
    /// node with this description.
    /// </summary>
    [Description("Expand to change the default Mappings setting for the application.")]
    [Browsable(true)]
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class MapList
    {
        /// <summary>
        /// Address slot names are built as this prefix plus 1 to 10, for example "AddressLine3";
        /// the public static fields are writable, so changing one changes every later lookup.
        /// </summary>
        public static string AddressPrefixToken = "AddressLine";

        /// <summary>
        /// Looked up by GetCompanyField and CrossCheckCompany.
        /// </summary>
        public static string CompanyToken = "companyname";
        public static string CompanyTokenAlias = "company";

        public static string DPSToken = "DPS";

        public static string WeightToken = "weight";

        public static string NameToken = "name";

        public static string TitleToken = "title";

        public static string ForenameToken = "forename";

        public static string SurnameToken = "surname";

        public static string AffixToken = "affix";

        /// <summary>
        /// Backing list for Maps and the indexer; the list constructor below stores the caller's
        /// list itself, so later changes through either reference are seen by both.
        /// </summary>
        private List<Map> _maps = new List<Map>();

        /// <summary>
        /// XmlSerializer needs this parameterless constructor; FromXmlFile relies on it before
        /// filling Maps.
        /// </summary>
        public MapList() { }

        public MapList(List<Map> maps)
        {
            _maps = maps;
        }

        /// <summary>
        /// Counts entries whose column name is non-blank after trimming, so a whitespace-only
        /// DatabaseField counts as undefined; a null DatabaseField throws on Trim.
        /// </summary>
        public int Defined()
        {
            int count = 0;
            foreach (Map map in _maps)
            {
                if (map.DatabaseField.Trim() != "")
                {
                    count++;
                }
            }
            return count;
        }
        
        /// <summary>
        /// Public get and set make the list the member XmlSerializer writes and reads; setting it
        /// replaces the whole list rather than merging.
        /// </summary>
        public List<Map> Maps
        {
            get { return _maps; }
            set { _maps = value; }
        }

        /// <summary>
        /// Indexes straight into the list, so an index outside 0 to Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Map this[int index]
        {
            get
            {
                return _maps[index];
            }
            set
            {
                _maps[index] = value;
            }
        }

        /// <summary>
        /// Both sides are upper-cased, so "addressline2" finds "AddressLine2"; the first match
        /// wins, later duplicates are never returned, and null means no entry has that slot name.
        /// </summary>
        public Map GetByAddressFieldName(string addressFieldName)
        {
            foreach (Map m in _maps)
            {
                if (m.AddressField.ToUpper() == addressFieldName.ToUpper())
                {
                    return m;
                }
            }
            return null;
        }

        #region Get Methods

        public List<string> GetAddressFields()
        {
            List<string> addressFields = new List<string>();

            for (int i = 1; i < 11; i++)
            {
                Map m = GetByAddressFieldName(AddressPrefixToken + i);

                if (m != null && m.DatabaseField != "")
                {
                    addressFields.Add(m.DatabaseField);
                }
            }

            return addressFields;
        }
        
        /// <summary>
        /// Same slot selection and order as GetAddressFields, but returns each slot's Destination
        /// instead of its column.
        /// </summary>
        public List<string> GetCygnusAddressFields()
        {
            List<string> addressFields = new List<string>();

            for (int i = 1; i < 11; i++)
            {
                Map m = GetByAddressFieldName(AddressPrefixToken + i);

                if (m != null && m.DatabaseField != "")
                {
                    addressFields.Add(m.Destination);
                }
            }

            return addressFields;
        }

        /// <summary>
        /// Reverse lookup from column name to slot name, with an exact case-sensitive comparison;
        /// returns "" when no entry uses that column.
        /// </summary>
        public string GetAddressLine(string fieldName)
        {
            foreach (Map m in _maps)
            {
                if (m.DatabaseField == fieldName)
                {
                    return m.AddressField;
                }
            }
            return "";
        }

        /// <summary>
        /// For each slot number the first list, in list order, with a non-empty column supplies it
        /// and the break stops later lists being read, so the result has at most ten items.
        /// Example: if list A leaves AddressLine1 empty and list B maps it, B's column is used.
        /// </summary>
        public static List<string> GetAddressFields(List<MapList> mappingList)
        {
            
            List<string> addressFields = new List<string>();

            for (int i = 1; i < 11; i++)
            {
                string addressFieldName = AddressPrefixToken + i;

                foreach (MapList ml in mappingList)
                {
                    Map m = ml.GetByAddressFieldName(addressFieldName);

                    if (m != null)
                    {
                        if (m.DatabaseField != "")
                        {
                            addressFields.Add(m.DatabaseField);
                            break;
                        }
                    }                    
                }
            }
            return addressFields;
        
        }

        /// <summary>
        /// Same first-list-wins rule per slot as the static GetAddressFields, returning Destination
        /// values.
        /// </summary>
        public static List<string> GetCygnusAddressFields(List<MapList> mappingList)
        {
            
            List<string> addressFields = new List<string>();

            for (int i = 1; i < 11; i++)
            {
                string addressFieldName = AddressPrefixToken + i;

                foreach (MapList ml in mappingList)
                {
                    Map m = ml.GetByAddressFieldName(addressFieldName);

                    if (m != null)
                    {
                        if (m.DatabaseField != "")
                        {
                            addressFields.Add(m.Destination);
                            break;
                        }
                    }                    
                }
            }
            return addressFields;
        
        }

        /// <summary>
        /// Same as the static GetAddressFields, with each column name upper-cased.
        /// </summary>
        public static List<string> GetAddressFieldsToUpper(List<MapList> mappingList)
        {
            
            List<string> addressFields = new List<string>();

            for (int i = 1; i < 11; i++)
            {
                string addressFieldName = AddressPrefixToken + i;

                foreach (MapList ml in mappingList)
                {
                    Map m = ml.GetByAddressFieldName(addressFieldName);

                    if (m != null)
                    {
                        if (m.DatabaseField != "")
                        {
                            addressFields.Add(m.DatabaseField.ToUpper());
                            break;
                        }
                    }                    
                }
            }
            return addressFields;
        
        }

        /// <summary>
        /// Counts down from 10 to 1, so the highest-numbered mapped slot comes first in the result.
        /// </summary>
        public static List<string> GetAddressFieldsReverseOrder(List<MapList> mappingList)
        {
            
            List<string> addressFields = new List<string>();

            for (int i = 10; i > 0; i--)
            {
                string addressFieldName = AddressPrefixToken + i;

                foreach (MapList ml in mappingList)
                {
                    Map m = ml.GetByAddressFieldName(addressFieldName);

                    if (m != null)
                    {
                        if (m.DatabaseField != "")
                        {
                            addressFields.Add(m.DatabaseField);
                            break;
                        }
                    }                    
                }
            }
            return addressFields;
        
        }

        /// <summary>
        /// Reverse-order walk like GetAddressFieldsReverseOrder, returning Destination values.
        /// </summary>
        public static List<string> GetCygnusAddressFieldsReverseOrder(List<MapList> mappingList)
        {
            
            List<string> addressFields = new List<string>();

            for (int i = 10; i > 0; i--)
            {
                string addressFieldName = AddressPrefixToken + i;

                foreach (MapList ml in mappingList)
                {
                    Map m = ml.GetByAddressFieldName(addressFieldName);

                    if (m != null)
                    {
                        if (m.DatabaseField != "")
                        {
                            addressFields.Add(m.Destination);
                            break;
                        }
                    }                    
                }
            }
            return addressFields;
        
        }

        /// <summary>
        /// An absent DPS slot throws, while a present slot with an empty column returns "", so
        /// callers can tell a missing entry from an unmapped one; a mapped slot yields its
        /// Destination.
        /// </summary>
        public string GetDPSField()
        {
            Map dps = GetByAddressFieldName(DPSToken);

            if (dps == null)
            {
                throw new Exception("No address field defined for the delivery point suffix field.");
            }

            if (dps.DatabaseField != "")
            {
                return dps.Destination;
            }

            return "";
        }

        /// <summary>
        /// Returns false at the first list whose DPS Destination is null or empty; an exception
        /// from a list lacking the DPS slot propagates, and an empty list of lists returns true.
        /// </summary>
        public static bool AllFilesHaveDPS(List<MapList> mappingList)
        {
            foreach (MapList ml in mappingList)
            {
                if (string.IsNullOrEmpty(ml.GetDPSField()))
                {
                    return false;
                }
            }
            return true;
        }
        
        /// <summary>
        /// Returns the first non-blank, trimmed DPS Destination in list order; lists after the
        /// match are never queried, so only earlier lists can raise the missing-slot exception.
        /// </summary>
        public static string GetDPSField(List<MapList> mappingList)
        {
            string DPSTokenLocal = "";
            foreach (MapList ml in mappingList)
            {
                DPSTokenLocal = ml.GetDPSField().Trim();
                if (DPSTokenLocal != "")
                {
                    return DPSTokenLocal;
                }
            }

            return "";
        }

        /// <summary>
        /// Adds one entry per list, empty strings included, so position i always matches
        /// mappingList[i].
        /// </summary>
        public static List<string> GetDPSFieldList(List<MapList> mappingList)
        {
            List<string> DPSfields = new List<string>();
            foreach (MapList ml in mappingList)
            {
                string DPSToken = ml.GetDPSField().Trim();
                DPSfields.Add(DPSToken);
            }

            return DPSfields;
        }
        
        /// <summary>
        /// Unlike GetDPSField, an absent weight slot returns "" rather than throwing.
        /// </summary>
        public string GetWeightField()
        {
            Map weight = GetByAddressFieldName(WeightToken);

            if (weight == null)
            {
                return "";
            }

            if (weight.DatabaseField != "")
            {
                return weight.Destination;
            }

            return "";
        }

        /// <summary>
        /// First non-empty weight Destination in list order, or "" when none has one.
        /// </summary>
        public static string GetWeightField(List<MapList> mappingList)
        {
            string weightField = "";
            foreach (MapList ml in mappingList)
            {
                weightField = ml.GetWeightField();
                if (weightField != "")
                {
                    return weightField;
                }
            }

            return "";
        }

        public static bool HasWeightField(List<MapList> mappingList)
        {
            return (GetWeightField(mappingList) != "");
        }
        
        /// <summary>
        /// Throws when no company slot exists; unlike the DPS and weight getters it returns the
        /// column name, not the Destination.
        /// </summary>
        public string GetCompanyField()
        {
            Map company = GetByAddressFieldName(CompanyToken);

            if (company == null)
            {
                throw new Exception("No address field defined for the company field.");
            }

            if (company.DatabaseField != "")
            {
                return company.DatabaseField;
            }

            return "";
        }

        /// <summary>
        /// Throws when the token has no slot; otherwise returns the column as stored, which may be
        /// empty or whitespace.
        /// </summary>
        public string GetField(string token)
        {
            Map field = GetByAddressFieldName(token);

            if (field == null)
            {
                throw new Exception("No address field defined for token " + token);
            }
            
            return field.DatabaseField;
        }

        /// <summary>
        /// First non-empty company column in list order; a list reached before the match that lacks
        /// the slot throws.
        /// </summary>
        public static string GetCompanyField(List<MapList> mappingList)
        {
            string companyField = "";
            foreach (MapList ml in mappingList)
            {
                companyField = ml.GetCompanyField();
                if (companyField != "")
                {
                    return companyField;
                }
            }

            return "";
        }

        /// <summary>
        /// First non-empty column for the token in list order; any list checked before a match that
        /// lacks the slot throws from GetField.
        /// </summary>
        public static string GetField(List<MapList> mappingList, string fieldToken)
        {
            string field = "";
            foreach (MapList ml in mappingList)
            {
                field = ml.GetField(fieldToken);
                if (field != "")
                {
                    return field;
                }
            }

            return "";
        }

        /// <summary>
        /// Looks each token up across all lists in token order and drops empty results, so the
        /// output can be shorter than fieldTokens and its indexes need not line up with them.
        /// </summary>
        public static List<string> GetFields(List<MapList> mappingList, string[] fieldTokens)
        {
            List<string> fields = new List<string>();

            for (int i = 0; i < fieldTokens.Length; i++)
            {
                string fieldToken = fieldTokens[i];

                string field = GetField(mappingList, fieldToken);

                if (field != "")
                {
                    fields.Add(field);
                }
            }
            
            return fields;
        }
        #endregion

        #region Check Map Methods

        /// <summary>
        /// Checks slots 1 to 10 and compares DataType only where both lists map the slot to a
        /// non-blank column; the comparison ignores case, and the first mismatch sets issue and
        /// returns false.
        /// </summary>
        public bool CrossCheckAddress(MapList mappings2, out string issue)
        {
            for (int i = 1; i <= 10; i++)
            {
                string fieldName = AddressPrefixToken + i;
                
                Map thisAL = GetByAddressFieldName(fieldName);

                if (thisAL != null)
                {
                    if (thisAL.DatabaseField.Trim() != "")
                    {
                        //try to read the equivalent
                        Map otherAL = mappings2.GetByAddressFieldName(fieldName);

                        if (otherAL != null)
                        {
                            if (otherAL.DatabaseField.Trim() != "")
                            {
                                if (thisAL.DataType.ToUpper() != otherAL.DataType.ToUpper())
                                {
                                    issue = "Data type for field '" + thisAL.DatabaseField + "' does not match '" + otherAL.DatabaseField + "' for field name '" + fieldName + "'";
                                    return false;
                                }
                            }
                        }                        
                    }
                }
            }

            // An out parameter must be assigned on every return path, so the success path sets it
            // to empty.
            issue = "";

            return true;

        }

        /// <summary>
        /// Checks every ordered pair, including each list against itself, which always passes, and
        /// both (a, b) and (b, a); three lists make nine calls, and the first failure ends the loop
        /// with that pair's message.
        /// </summary>
        public static bool CrossCheckAddress(List<MapList> mappingList, out string issue)
        {
            for (int ii = 0; ii < mappingList.Count; ii++)
            {
                for (int iii = 0; iii < mappingList.Count; iii++)
                {
                    if (!mappingList[ii].CrossCheckAddress(mappingList[iii], out issue))
                    {
                        return false;
                    }
                }
            }

            issue = "";

            return true;

        }        
        
        /// <summary>
        /// Same rule as CrossCheckAddress for the single weight slot: a check happens only when
        /// both sides map it to a non-blank column.
        /// </summary>
        public bool CrossCheckWeight(MapList mappings2, out string issue)
        {
            string fieldName = WeightToken;

            Map thisAL = GetByAddressFieldName(fieldName);

            if (thisAL != null)
            {
                if (thisAL.DatabaseField.Trim() != "")
                {
                    //try to read the equivalent
                    Map otherAL = mappings2.GetByAddressFieldName(fieldName);

                    if (otherAL != null)
                    {
                        if (otherAL.DatabaseField.Trim() != "")
                        {
                            if (thisAL.DataType.ToUpper() != otherAL.DataType.ToUpper())
                            {
                                issue = "Data type for field '" + thisAL.DatabaseField + "' does not match '" + otherAL.DatabaseField + "' for field name '" + fieldName + "'";
                                return false;
                            }
                        }
                    }                        
                }
            }

            issue = "";

            return true;

        }        
        
        /// <summary>
        /// Same single-slot DataType comparison for the DPS slot.
        /// </summary>
        public bool CrossCheckDPS(MapList mappings2, out string issue)
        {
            string fieldName = DPSToken;

            Map thisAL = GetByAddressFieldName(fieldName);

            if (thisAL != null)
            {
                if (thisAL.DatabaseField.Trim() != "")
                {
                    //try to read the equivalent
                    Map otherAL = mappings2.GetByAddressFieldName(fieldName);

                    if (otherAL != null)
                    {
                        if (otherAL.DatabaseField.Trim() != "")
                        {
                            if (thisAL.DataType.ToUpper() != otherAL.DataType.ToUpper())
                            {
                                issue = "Data type for field '" + thisAL.DatabaseField + "' does not match '" + otherAL.DatabaseField + "' for field name '" + fieldName + "'";
                                return false;
                            }
                        }
                    }                        
                }
            }

            issue = "";

            return true;

        }        
        
        /// <summary>
        /// Same single-slot DataType comparison for the company slot.
        /// </summary>
        public bool CrossCheckCompany(MapList mappings2, out string issue)
        {
            string fieldName = CompanyToken;

            Map thisAL = GetByAddressFieldName(fieldName);

            if (thisAL != null)
            {
                if (thisAL.DatabaseField.Trim() != "")
                {
                    //try to read the equivalent
                    Map otherAL = mappings2.GetByAddressFieldName(fieldName);

                    if (otherAL != null)
                    {
                        if (otherAL.DatabaseField.Trim() != "")
                        {
                            if (thisAL.DataType.ToUpper() != otherAL.DataType.ToUpper())
                            {
                                issue = "Data type for field '" + thisAL.DatabaseField + "' does not match '" + otherAL.DatabaseField + "' for field name '" + fieldName + "'";
                                return false;
                            }
                        }
                    }                        
                }
            }

            issue = "";

            return true;

        }        

        /// <summary>
        /// Pairwise loop over all ordered pairs, as in the static CrossCheckAddress, using
        /// CrossCheckWeight.
        /// </summary>
        public static bool CrossCheckWeight(List<MapList> mappingList, out string issue)
        {
            for (int ii = 0; ii < mappingList.Count; ii++)
            {
                for (int iii = 0; iii < mappingList.Count; iii++)
                {
                    if (!mappingList[ii].CrossCheckWeight(mappingList[iii], out issue))
                    {
                        return false;
                    }
                }
            }

            issue = "";

            return true;

        }        
        
        /// <summary>
        /// Pairwise loop over all ordered pairs using CrossCheckDPS.
        /// </summary>
        public static bool CrossCheckDPS(List<MapList> mappingList, out string issue)
        {
            for (int ii = 0; ii < mappingList.Count; ii++)
            {
                for (int iii = 0; iii < mappingList.Count; iii++)
                {
                    if (!mappingList[ii].CrossCheckDPS(mappingList[iii], out issue))
                    {
                        return false;
                    }
                }
            }

            issue = "";

            return true;

        }        
        

        /// <summary>
        /// Pairwise loop over all ordered pairs using CrossCheckCompany.
        /// </summary>
        public static bool CrossCheckCompany(List<MapList> mappingList, out string issue)
        {
            for (int ii = 0; ii < mappingList.Count; ii++)
            {
                for (int iii = 0; iii < mappingList.Count; iii++)
                {
                    if (!mappingList[ii].CrossCheckCompany(mappingList[iii], out issue))
                    {
                        return false;
                    }
                }
            }

            issue = "";

            return true;

        }        
        
        /// <summary>
        /// Needs at least two characters, an exact, case-sensitive first character, and a remainder
        /// int.TryParse accepts: "F12" passes for 'F', while "f12" and "F" fail; TryParse also
        /// allows a leading sign, so "F-3" passes.
        /// </summary>
        static bool CheckPrefix(string text, char prefix)
        {

            if (text.Length < 2)
            {
                return false;
            }

            if(text[0] != prefix)
            {
                return false;
            }
            
            int myval;
            if(!int.TryParse(text.Substring(1), out myval))
            {
                return false;
            }
            return true;
        }
        
        
        /// <summary>
        /// Matches the prefix without regard to case and returns the trailing integer, so
        /// ("AddressLine7", "AddressLine") gives 7; a name no longer than the prefix, another
        /// prefix, or a non-numeric tail gives -1.
        /// </summary>
        public static int AddressFieldIndex(string fieldName, string prefix)
        {
            int number;

            if (fieldName.Length <= prefix.Length)
            {
                return -1;
            }

            if (fieldName.Substring(0, prefix.Length).ToUpper() != prefix.ToUpper())
            {
                return -1;
            }

            if (int.TryParse(fieldName.Substring(prefix.Length), out number))
            {
                return number;
            }

            return -1;
        }

        /// <summary>
        /// Only checks slots mapped to a non-blank column. The mapped column's name must be the
        /// format char followed by an integer, for example "F3" for 'F'.
        /// </summary>
        public bool AddressFieldNamesOfFormat(char format, out string mapIssue)
        {

            // Slots are checked in order 1 to 10 and only the first bad name is reported.
            for (int i = 1; i < 11; i++)
            {
                Map m = GetByAddressFieldName(AddressPrefixToken + i);

                if (m != null && m.DatabaseField.Trim() != "")
                {
                    if (!CheckPrefix(m.DatabaseField, format))
                    {
                        mapIssue = "Address field name '" + m.DatabaseField + "' is not of the format '" + format + " + integer'";
                        return false;
                    }
                }
            }

            mapIssue = "";
            return true;
        }

        /// <summary>
        /// Stops at the first list that fails and passes that list's message through; an empty list
        /// of lists passes.
        /// </summary>
        public static bool AddressFieldNamesOfFormat(char format, List<MapList> mappingList, out string mapIssue)
        {
            foreach (MapList ml in mappingList)
            {
                if (!ml.AddressFieldNamesOfFormat(format, out mapIssue))
                {
                    return false;
                }
            }

            mapIssue = "";

            return true;
        }
        
        /// <summary>
        /// True as soon as any of slots 1 to 10 has a non-empty column; the test is against ""
        /// without trimming.
        /// </summary>
        public bool MapHasAddressFields()
        {

            for (int i = 1; i < 11; i++)
            {
                Map m = GetByAddressFieldName(AddressPrefixToken + i);

                if (m != null)
                {
                    if (m.DatabaseField != "")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Every list needs at least one mapped address slot; an empty list of lists returns true.
        /// </summary>
        public static bool MapsHaveAddressFields(List<MapList> mappingList)
        {
            foreach (MapList ml in mappingList)
            {
                if (!ml.MapHasAddressFields())
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Utility Methods

        /// <summary>
        /// Builds a new Map for each entry, keeping order and count, so replacing values on the
        /// clone's maps leaves the original's maps untouched.
        /// </summary>
        public MapList Clone()
        {
            MapList newMaps = new MapList();
            foreach (Map m in _maps)
            {
                newMaps.Maps.Add(new Map(m.DatabaseField, m.AddressField, m.DataType, m.Destination));
            }

            return newMaps;
        }

        /// <summary>
        /// File.CreateText creates or overwrites the file at p; XmlSerializer writes only public
        /// instance members, so the Maps list is saved and the static token fields are not.
        /// </summary>
        public static void ToXmlFile(MapList mapList, string p)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MapList));
            TextWriter writer;
            writer = File.CreateText(p);
            serializer.Serialize(writer, mapList);
            writer.Flush();
            writer.Close();
        }

        /// <summary>
        /// Opens the file read-only; a missing file throws from the FileStream constructor, and the
        /// deserializer builds the object with the parameterless constructor before filling Maps.
        /// </summary>
        public static MapList FromXmlFile(string filename)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(MapList));
            FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
            MapList thisMapList = (MapList)serializer.Deserialize(fs);
            fs.Close();
            return thisMapList;
        }

        /// <summary>
        /// Exact, case-sensitive match on column name, returning the first matching entry's
        /// Destination or "" when none matches.
        /// </summary>
        public string GetOfficialFieldName(string fieldname)
        {
            foreach (Map m in _maps)
            {
                if (m.DatabaseField == fieldname)
                {
                    return m.Destination;
                }
            }
            return "";
        }

        /// <summary>
        /// Splits on commas without trimming, so " b" does not match column "b", and compares names
        /// ignoring case; every matching entry adds a comma and its upper-cased Destination. With
        /// maps a to X and b to Y, "a,b" gives ",X,Y", including the leading comma.
        /// </summary>
        public string GetCygnusAddressFields(string addressFields)
        {

            string result = "";

            foreach (string field in addressFields.Split(',').ToList())
            {
                foreach (Map m in _maps)
                {
                    if (m.DatabaseField.ToUpper() == field.ToUpper())
                    {
                        result += "," + m.Destination.ToUpper();
                    }
                }

            }

            return result;
        }

        /// <summary>
        /// The first loop only detects whether any entry has a null Destination; if one does,
        /// AttemptSourceSet is called with its own column on every entry, not just those with a
        /// null Destination.
        /// </summary>
        public void CheckMappingCompatability()
        {

            bool fullCheckCompleted = true;
            foreach (Map m in Maps)
            {
                if (m.Destination == null)
                {
                    fullCheckCompleted = false;
                }
            }

            if (!fullCheckCompleted)
            {
                foreach (Map m in Maps)
                {
                    m.AttemptSourceSet(m.DatabaseField);
                }
            }



        }
        #endregion
    }
}
