/*
 * Holds one input file's list of Map rows and answers lookups over it: a row is found by its
 * AddressLine token, such as F1 to F10 for address slots or DPS, Weight and Company, and its To
 * value is the input field name while CygnusFieldName is the name reported for it. Static
 * overloads apply the same lookups across several MapLists, where the first list with a populated
 * row usually wins. Cross-check methods compare the lists pairwise and report differing To names
 * for one token through an out message. Lists can be cloned and saved to or loaded from XML.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options.Inputs
{
    /// <summary>
    /// The ExpandableObjectConverter lets a property grid show this object as an expandable node,
    /// with its public properties editable underneath.
    /// </summary>
    [Browsable(true)]
	[Description("Expand to change the default Mappings setting for the application.")]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class MapList
	{
		/// <summary>
		/// Prefix of the address slot tokens; the slot loops below build "F1" to "F10" with a
		/// literal "F" rather than reading this field.
		/// </summary>
		public static string AddressPrefixToken  = "F";
		public static string CompanyToken = "Company";
		public static string CompanyTokenAlias = "CompanyField";
        public static string DPSToken  = "DPS";
        public static string WeightToken = "Weight";
        public static string NameToken = "Name";
        public static string TitleToken = "Title";
        public static string ForenameToken = "Forename";
        public static string SurnameToken = "Surname";
        public static string AffixToken = "Affix";
        
        
        
        /// <summary>
        /// Backing list of rows, shared by reference with whatever list a constructor or the Maps
        /// setter receives.
        /// </summary>
        List<Map> _maps = new List<Map>();

		/// <summary>
		/// Parameterless constructor, which XmlSerializer needs in FromXmlFile to build the object
		/// before filling Maps.
		/// </summary>
		public MapList()
		{
		}

		/// <summary>
		/// Stores the caller's list itself, not a copy, so later changes on either side are seen by
		/// both.
		/// </summary>
		public MapList(List<Map> maps)
		{
			_maps = maps;
		}
		/// <summary>
		/// Counts rows whose To is non-blank after trimming; for rows with To "Town", " " and ""
		/// the result is 1.
		/// </summary>
		public int Defined()
		{
			int ret = 0;
			foreach (Map map in _maps)
			{
				if (map.To.Trim() != "")
					ret++;
			}
			return ret;
		}

		public List<Map> Maps
		{
			set
			{
				_maps = value;
			}
			get
			{
				return _maps;
			}
		}
		/// <summary>
		/// Positional access into the rows; an index outside 0 to Count-1 throws from
		/// List&lt;T&gt;.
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
		/// Linear search comparing AddressLine case-insensitively, so "f3" finds a row stored as
		/// "F3"; the first match wins and null means no row has that token. Nearly every other
		/// method goes through this lookup.
		/// </summary>
		public Map GetByAddressFieldName(string addressFieldName)
		{
			foreach (Map m in _maps)
			{
				if (m.AddressLine.ToLower() == addressFieldName.ToLower())
					return m;
			}
			return null;
		}

		/// <summary>
		/// Returns list of the 'To' names of all address map rows
		/// </summary>
		public List<string> GetAddressFields()
		{
			// Walks slots F1 to F10 in order, so the result keeps slot order and has at most ten
			// names; a slot with no row or an empty To is skipped, while a whitespace-only To is
			// kept, unlike in Defined.
			int cnt = 1;

			List<string> addressFields = new List<string>();
			Map fd;

			while (cnt <= 10)
			{
				fd = GetByAddressFieldName("F" + cnt);
				// TR:31830 Only populated fields are considered as Address fields.
				if (fd != null && fd.To != "")
					addressFields.Add(fd.To);
				cnt++;
			}
			return addressFields;
		}

		public List<string> GetCygnusAddressFields()
		{
			// Same walk as GetAddressFields, but returns each populated slot's CygnusFieldName
			// instead of its To.
			int cnt = 1;

			List<string> addressFields = new List<string>();
			Map fd;

			while (cnt <= 10)
			{
				fd = GetByAddressFieldName("F" + cnt);
				// TR:31830 Only populated fields are considered as Address fields.
				if (fd != null && fd.To != "")
					addressFields.Add(fd.CygnusFieldName);
				cnt++;
			}
			return addressFields;
		}

		public string GetAddressLine(string fieldName)
		{
			// Reverse lookup: exact, case-sensitive match on To, returning the slot token, or ""
			// when nothing matches.
			foreach (Map m in _maps)
			{
				if (m.To == fieldName)
					return m.AddressLine;
			}
			return "";
		}

		public static List<string> GetAddressFields(List<MapList> mappingList)
		{
			// For each slot F1 to F10, the break keeps only the first list, in list order, whose
			// slot is populated, so each slot yields at most one name. Example: list A has F1
			// "Addr1" and F2 empty, list B has F2 "Street"; the result is Addr1, Street.
			int cnt = 1;
			string s;
			List<string> addressFields = new List<string>();

			while (cnt <= 10)
			{
				s = "F" + cnt;
				foreach (MapList ml in mappingList)
				{
					Map f = ml.GetByAddressFieldName(s);
					if (f != null)
					{
						// TR:31830 Only populated fields are considered as Address fields.
						if (f.To != "")
						{
							addressFields.Add(f.To);
							break;
						}
					}
				}
				cnt++;
			}
			return addressFields;
		}

		public static List<string> GetCygnusAddressFields(List<MapList> mappingList)
		{
			// Same first-list-wins walk as the static GetAddressFields, collecting the winning
			// row's CygnusFieldName.
			int cnt = 1;
			string s;
			List<string> addressFields = new List<string>();

			while (cnt <= 10)
			{
				s = "F" + cnt;
				foreach (MapList ml in mappingList)
				{
					Map f = ml.GetByAddressFieldName(s);
					if (f != null)
					{
						// TR:31830 Only populated fields are considered as Address fields.
						if (f.To != "")
						{
							addressFields.Add(f.CygnusFieldName);
							break;
						}
					}
				}
				cnt++;
			}
			return addressFields;
		}

		public static List<string> GetAddressFieldsToUpper(List<MapList> mappingList)
		{
			// Same walk as the static GetAddressFields with each To upper-cased, so "Street"
			// becomes "STREET".
			int cnt = 1;
			string s;
			List<string> addressFields = new List<string>();

			while (cnt <= 10)
			{
				s = "F" + cnt;
				foreach (MapList ml in mappingList)
				{
					Map f = ml.GetByAddressFieldName(s);
					if (f != null)
					{
						// TR:31830 Only populated fields are considered as Address fields.
						if (f.To != "")
						{
							addressFields.Add(f.To.ToUpper());
							break;
						}
					}
				}
				cnt++;
			}
			return addressFields;
		}

		public static List<string> GetAddressFieldsReverseOrder(List<MapList> mappingList)
		{
			// Walks slots F10 down to F1, so for the Addr1/Street example above the result is
			// Street, Addr1.
			int cnt = 10;
			string s;
			List<string> addressFields = new List<string>();

			while (cnt > 0)
			{
				s = "F" + cnt;
				foreach (MapList ml in mappingList)
				{
					Map f = ml.GetByAddressFieldName(s);
					if (f != null)
					{
						// TR:31830 Only populated fields are considered as Address fields.
						if (f.To != "")
						{
							addressFields.Add(f.To);
							break;
						}
					}
				}
				cnt--;
			}
			return addressFields;
		}

		public static List<string> GetCygnusAddressFieldsReverseOrder(List<MapList> mappingList)
		{
			// Reverse-order walk that returns CygnusFieldName values.
			int cnt = 10;
			string s;
			List<string> addressFields = new List<string>();

			while (cnt > 0)
			{
				s = "F" + cnt;
				foreach (MapList ml in mappingList)
				{
					Map f = ml.GetByAddressFieldName(s);
					if (f != null)
					{
						// TR:31830 Only populated fields are considered as Address fields.
						if (f.To != "")
						{
							addressFields.Add(f.CygnusFieldName);
							break;
						}
					}
				}
				cnt--;
			}
			return addressFields;
		}

		public string GetDPSField()
		{
			// Throws when the list has no DPS row at all and returns "" when the row exists with
			// an empty To; the static DPS helpers below call this and so let that exception
			// through.
			Map m = GetByAddressFieldName(DPSToken);
			if (m == null)
				throw new Exception("Map not found");
			if (m.To != "")
				return m.CygnusFieldName;
			return "";
		}

		public static bool AllFilesHaveDPS(List<MapList> mappingList)
		{
			// True for an empty list of lists; otherwise false as soon as one list yields an empty
			// DPS name.
			foreach (MapList ml in mappingList)
			{
				if (string.IsNullOrEmpty(ml.GetDPSField()))
					return false;
			}
			return true;
		}

		public static string GetDPSField(List<MapList> mappingList)
		{
			// Returns the first non-empty DPS name in list order, or "" if none.
			string f = "";

			foreach (MapList ml in mappingList)
			{
				f = ml.GetDPSField();
				if (f != "")
					return f;
			}
			return "";
		}

		public static List<string> GetDPSFieldList(List<MapList> mappingList)
		{
			// One entry per list, in list order, including "" for lists whose DPS row is empty.
			List<string> f = new List<string>();

			foreach (MapList ml in mappingList)
			{
				f.Add(ml.GetDPSField());
			}
			return f;
		}

		public string GetWeightField()
		{

			// Unlike GetDPSField, a missing Weight row returns "" rather than throwing.
			Map m = GetByAddressFieldName(WeightToken);
			if (m == null)
				return "";
			if (m.To != "")
				return m.CygnusFieldName;
			return "";
		}

		public static string GetWeightField(List<MapList> mappingList)
		{
			string f = "";

			foreach (MapList ml in mappingList)
			{
				f = ml.GetWeightField();
				if (f != "")
					return f;
			}
			return "";
		}

		public static bool HasWeightField(List<MapList> mappingList)
		{
			return GetWeightField(mappingList) != "";
		}

		public string GetCompanyField()
		{
			// Returns To, not CygnusFieldName as the DPS and Weight getters do, and throws when no
			// Company row exists.
			Map m = GetByAddressFieldName(CompanyToken);
			if (m == null)
				throw new Exception("Map not found");
			if (m.To != "")
				return m.To;
			return "";
		}

		public string GetField(string token)
		{
			// Returns the raw To for any token, which may be ""; throws with the token in its
			// message when no row exists.
			Map m = GetByAddressFieldName(token);
			if (m == null)
				throw new Exception("Map not found for " + token);
			return m.To;
		}

		public static string GetCompanyField(List<MapList> mappingList)
		{
			string f = "";

			foreach (MapList ml in mappingList)
			{
				f = ml.GetCompanyField();
				if (f != "")
					return f;
			}
			return "";
		}

		public static string GetField(List<MapList> mappingList, string fieldToken)
		{
			// Stops at the first list whose row is non-empty; a list lacking the token's row
			// throws before any later list is checked.
			string f = "";

			foreach (MapList ml in mappingList)
			{
				f = ml.GetField(fieldToken);
				if (f != "")
					return f;
			}
			return "";
		}

		public static List<string> GetFields(List<MapList> mappingList, string[] fieldTokens)
		{
			// Resolves each token through GetField in the given order and skips tokens that
			// resolve to "", so the result can be shorter than fieldTokens.
			List<string> fl = new List<string>();
			string s;
			int x = 0;
			while (x < fieldTokens.Length)
			{
				s = fieldTokens[x];
				string mapFieldName = GetField(mappingList, s);
				if (mapFieldName != "")
				{
					fl.Add(mapFieldName);
				}
				x++;
			}
			return fl;
		}

		public bool CrossCheckAddress(MapList mappings2, out string issue)
		{
			// Compares only slots populated in both lists, using UpperNoSpaces, so a slot
			// populated in just one list passes. The first differing slot ends the walk, fills
			// issue with both To names and the slot, and returns false.
			string fieldName;
			Map sfAddress;
			Map tcAddress;
			int cnt = 1;

			while (cnt <= 10)
			{
				fieldName = "F" + cnt;
				sfAddress = GetByAddressFieldName(fieldName);
				if ((sfAddress != null) && (sfAddress.To != ""))
				{
					tcAddress = mappings2.GetByAddressFieldName(fieldName);
					if ((tcAddress != null) && (tcAddress.To != ""))
					{
						if (sfAddress.UpperNoSpaces != tcAddress.UpperNoSpaces)
						{
							issue = "What the software is user stands at " + sfAddress.To + ",\n" +
								"and the other user is using " + tcAddress.To + " for their address line " + fieldName + ".";
							return false;
						}
					}
				}
				cnt++;
			}
			issue = "";
			return true;
		}

		public static bool CrossCheckAddress(List<MapList> mappingList, out string issue)
		{
			// Pairs each list with itself and every later one: for three lists the pairs are
			// (0,0), (0,1), (0,2), (1,1), (1,2). With fewer than two lists the outer loop never
			// runs and the result is true.
			int cnt;
			int cnt2 = 0;
			while (cnt2 < mappingList.Count - 1)
			{
				cnt = cnt2;
				while (cnt < mappingList.Count)
				{
					if (!mappingList[cnt2].CrossCheckAddress(mappingList[cnt], out issue))
						return false;
					cnt++;
				}
				cnt2++;
			}
			issue = "";
			return true;
		}

		public bool CrossCheckWeight(MapList mappings2, out string issue)
		{
			// Same rule as CrossCheckAddress applied to the single Weight row; the literal
			// "Weight" matches WeightToken.
			string fieldName = "Weight";
			Map m1 = GetByAddressFieldName(fieldName);
			if (m1 != null)
			{
				if (m1.To != "")
				{
					Map m2 = mappings2.GetByAddressFieldName(fieldName);
					if ((m2 != null) && (m2.To != ""))
					{
						if (m1.UpperNoSpaces != m2.UpperNoSpaces)
						{
							issue = "What the software is user stands at " + m1.To + ",\n" +
							"and the other user is using " + m2.To + " for " + fieldName + ".";
							return false;
						}
					}
				}
			}

			issue = "";
			return true;
		}

        public bool CrossCheckDPS(MapList mappings2, out string issue)
        {
            // Same single-row comparison, applied to the DPS row.
            string fieldName = DPSToken;
            Map m1 = GetByAddressFieldName(fieldName);
            if (m1 != null)
            {
                if (m1.To != "")
                {
                    Map m2 = mappings2.GetByAddressFieldName(fieldName);
                    if ((m2 != null) && (m2.To != ""))
                    {
                        if (m1.UpperNoSpaces != m2.UpperNoSpaces)
                        {
                            issue = "What the software is user stands at " + m1.To + ",\n" +
                            "and the other user is using " + m2.To + " for " + fieldName + ".";
                            return false;
                        }
                    }
                }
            }

            issue = "";
            return true;
        }

        public bool CrossCheckCompany(MapList mappings2, out string issue)
		{
			// Same single-row comparison, applied to the Company row.
			string fieldName = CompanyToken;
			Map m1 = GetByAddressFieldName(fieldName);
			if (m1 != null)
			{
				if (m1.To != "")
				{
					Map m2 = mappings2.GetByAddressFieldName(fieldName);
					if ((m2 != null) && (m2.To != ""))
					{
						if (m1.UpperNoSpaces != m2.UpperNoSpaces)
						{
							issue = "What the software is user stands at " + m1.To + ",\n" +
							"and the other user is using " + m2.To + " for " + fieldName + ".";
							return false;
						}
					}
				}
			}

			issue = "";
			return true;
		}

		public static bool CrossCheckWeight(List<MapList> mappingList, out string issue)
		{
			// Same pairwise walk as the static CrossCheckAddress, using the Weight comparison.
			int cnt;
			int cnt2 = 0;
			while (cnt2 < mappingList.Count - 1)
			{
				cnt = cnt2;
				while (cnt < mappingList.Count)
				{
					if (!mappingList[cnt2].CrossCheckWeight(mappingList[cnt], out issue))
						return false;
					cnt++;
				}
				cnt2++;
			}
			issue = "";
			return true;
		}
        public static bool CrossCheckDPS(List<MapList> mappingList, out string issue)
        {
            // Same pairwise walk, using the DPS comparison.
            int cnt;
            int cnt2 = 0;
            while (cnt2 < mappingList.Count - 1)
            {
                cnt = cnt2;
                while (cnt < mappingList.Count)
                {
                    if (!mappingList[cnt2].CrossCheckDPS(mappingList[cnt], out issue))
                        return false;
                    cnt++;
                }
                cnt2++;
            }
            issue = "";
            return true;
        }

        public static bool CrossCheckCompany(List<MapList> mappingList, out string issue)
		{
			// Same pairwise walk, using the Company comparison.
			int cnt;
			int cnt2 = 0;
			while (cnt2 < mappingList.Count - 1)
			{
				cnt = cnt2;
				while (cnt < mappingList.Count)
				{
					if (!mappingList[cnt2].CrossCheckCompany(mappingList[cnt], out issue))
						return false;
					cnt++;
				}
				cnt2++;
			}
			issue = "";
			return true;
		}

		public static int AddressFieldIndex(string fieldName, string prefix)
		{
			// Parses the number after a case-insensitive prefix: ("f12", "F") gives 12, while
			// ("F", "F") fails the length check and ("Fx", "F") fails to parse, both giving -1.
			int num;
			if (fieldName.Length < (prefix.Length + 1))
				return -1;
			if (fieldName.Substring(0, prefix.Length).ToLower() != prefix.ToLower())
				return -1;
			if (int.TryParse(fieldName.Substring(prefix.Length), out num))
				return num;
			return -1;
		}

		public bool AddressFieldNamesOfFormat(char format, out string mapIssue)
		{
			// Passes each populated slot's To name with format to StringUtilities.CheckProfile;
			// the first rejected name ends the walk with a message naming it and its slot.
			int cnt = 1;

			while (cnt <= 10)
			{
				string addressFieldToken = "F" + cnt;
				Map map_field = GetByAddressFieldName(addressFieldToken);
				if (map_field != null && map_field.To != "")
				{
					if (StringUtilities.CheckProfile(map_field.To, format) == false)
					{
						mapIssue = "MAPPING ERROR! The software has detected an imported text file is using an address field, " +
							map_field.To + ", with a different format to the software export settings for " + map_field.AddressLine;
						return false;
					}
				}
				cnt++;
			}

			mapIssue = "";
			return true;
		}

		public static bool AddressFieldNamesOfFormat(char format, List<MapList> mappingList, out string mapIssue)
		{
			// Stops at the first list that fails and passes its message out; an empty list of
			// lists gives true.
			foreach (MapList ml in mappingList)
			{
				if (ml.AddressFieldNamesOfFormat(format, out mapIssue) == false)
					return false;
			}
			mapIssue = "";
			return true;
		}

		/// <summary>
		/// Does this map contain any Address fields?
		/// </summary>
		public bool MapHasAddressFields()
		{
			// Returns on the first populated slot, so at most ten lookups run.
			int cnt = 1;
			Map fd;

			while (cnt <= 10)
			{
				fd = GetByAddressFieldName("F" + cnt);
				if (fd != null && fd.To != "")
					return true;
				cnt++;
			}
			return false;
		}

		public static bool MapsHaveAddressFields(List<MapList> mappingList)
		{
			// Every list must have an address slot; an empty list of lists gives true.
			foreach (MapList ml in mappingList)
			{
				if (!ml.MapHasAddressFields())
					return false;
			}
			return true;
		}

		/// <summary>
		/// The input fields that the lists map to any field, each once, in list and map order.
		/// </summary>
		public static List<string> GetFieldNames(List<MapList> mappingList)
		{
			// Null lists and lists with null Maps are skipped; names are trimmed before Distinct,
			// so " Town" and "Town" count once, while the comparison stays case-sensitive.
			return mappingList.Where(ml => ml != null && ml.Maps != null).SelectMany(ml => ml.Maps)
				.Where(m => m.To.Trim() != "").Select(m => m.To.Trim()).Distinct().ToList();
		}

		public MapList Clone()
		{
			// Builds new Map objects from four values of each row, so editing the clone's rows
			// leaves the original's rows unchanged.
			MapList nm = new MapList();

			foreach (Map map in _maps)
			{
				nm.Maps.Add(new Map(map.To, map.AddressLine, map.Label, map.CygnusFieldName));
			}
			return nm;
		}

		public static void ToXmlFile(MapList mapList, string p)
		{
			// XmlSerializer writes public read/write properties such as Maps; static fields are
			// not written.
			XmlSerializer xs = new XmlSerializer(typeof(MapList));
			var wr = new System.IO.StreamWriter(p);
			xs.Serialize(wr, mapList);
			wr.Close();
		}

		public static MapList FromXmlFile(string filename)
		{
			// Opens the file read-only and returns the deserialized MapList; a missing file throws
			// from FileStream.
			XmlSerializer xs = new XmlSerializer(typeof(MapList));
			System.IO.FileStream read = new System.IO.FileStream(filename, System.IO.FileMode.Open, System.IO.FileAccess.Read);

			MapList mml = (MapList)xs.Deserialize(read);

			read.Close();
			return mml;
		}

		public string GetOfficialFieldName(string fieldname)
		{
			// Exact, case-sensitive match on To, returning that row's CygnusFieldName, or "" when
			// none matches.
			foreach (Map m in _maps)
			{
				if (m.To == fieldname)
					return m.CygnusFieldName;
			}
			return "";
		}

		public string GetCygnusAddressFields(string addressFields)
		{
			// Each comma-separated name, untrimmed, is matched case-insensitively against every
			// row's To, and each match appends a comma plus the upper-cased CygnusFieldName, so
			// repeated matches repeat. Example: "Town,Post" with rows Town→town_c and Post→pc
			// builds ",TOWN_C,PC", and the Substring drops the leading comma to give "TOWN_C,PC".
			string cygnusAddressFields = "";

			foreach (string name in addressFields.Split(',').ToList())
			{
				foreach (Map m in _maps)
				{
					if (m.To.ToLower() == name.ToLower())
						cygnusAddressFields += "," + m.CygnusFieldName.ToUpper();
				}
			}
			if (cygnusAddressFields.Length > 2)
				cygnusAddressFields = cygnusAddressFields.Substring(1, cygnusAddressFields.Length-1);
			return cygnusAddressFields;
		}

        public void CheckMappingCompatability()
        {
            // Only when every row's CygnusFieldName is null, or there are no rows, does it fill
            // each with that row's To; one non-null name leaves all rows untouched.
            bool rv = true;
            foreach (Map map in this.Maps)
            {
                string cygnusFieldName = map.CygnusFieldName;
                if (cygnusFieldName != null)
                    rv = false;
            }

            if (rv)
            {
                foreach (Map map in this.Maps)
                {
                    map.CygnusFieldName = map.To;
                }
            }
        }
    }
}
