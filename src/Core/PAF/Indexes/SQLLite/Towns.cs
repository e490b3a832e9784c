/*
 * Looks up sets of address records by town, and by building number, building name or sub-building
 * name within a town, from a SQLite-backed index. The constructor picks the two lookup commands
 * through ChangeSettings, so settings must be applied before any Get call. Town and building keys
 * are normalised with whitespace collapsing and GetTownSX before they reach GetRaw. CreateTown
 * fills the index from a source SQLite database.
 */
using SydaVan.Core.Indexes.SQLLite;
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Data.SQLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class Towns : IndexBase, IPAFIndex
    {
        public Towns(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            ChangeSettings(settings);
            // The extra setup step runs only when the current database settings exist, pass
            // validation and point to an existing file.
            if (Resources.DB.CurrentSettings != null && DatabaseSettingsCheck.IsValidDatabase(Resources.DB.CurrentSettings) && DatabaseFile.Exists(Resources.DB.CurrentSettings))
                SetupObfuscation(this, StringTable.LookupString(3518));
        }
        CommandAndSet m_townCommand;
        CommandAndSet m_buildingCommand;
        /// <summary>
        /// Can be called again later to rebuild both commands.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            string numberSubIntervalWidthInData = "";
            // A width of zero or less leaves the suffix empty, so the commands use the bare string
            // table names.
            bool isNumeric = settings.SubIntervalWidth() > 0;
            if (isNumeric)
            {
                // For a width of 4, the suffix is the string table entry followed by "4". The same
                // suffix goes on both command names.
                numberSubIntervalWidthInData = string.Concat(StringTable.LookupString(3409), (settings.SubIntervalWidth()).ToString());
                SetSubIntervalWidth(settings.SubIntervalWidth());
            }
            // The single-key command, created with column 1 and an interval-tree set, serves
            // town-only lookups through GetRaw(string).
            m_townCommand = CreateCommandAndSet(this, "Building", StringTable.LookupString(3425) + numberSubIntervalWidthInData, 1, SydaVan.Core.Indexes.Sets.StructuredSetType.IntervalTree);
            // The two-key command, created with column 2 and an ordered set, serves the
            // building-within-town lookups in GetRaw(string, string).
            m_buildingCommand = CreateCommandAndSet(this, "PostTown", StringTable.LookupString(3781) + numberSubIntervalWidthInData, 2, SydaVan.Core.Indexes.Sets.StructuredSetType.Ordered);
        }
        public IStructuredSet GetRaw(string Town)
        {
            IStructuredSet r;
            // The cache is tried first. The database command runs only when the cache returns
            // null.
            r = GetCached(Town);
            if (r == null)
                r = GetRaw(m_townCommand, Town);
            return r;
        }
        public IStructuredSet GetRaw(string Building, string Town)
        {
            // The town is passed before the building here, which is the reverse of this method's
            // parameter order.
            return GetRaw(m_buildingCommand, Town, Building);
        }
        public IStructuredSet Get(string Town)
        {
            IStructuredSet r = null;
            // A null or empty town returns null without touching the index.
            bool isIntNull = String.IsNullOrEmpty(Town);
            if (!isIntNull)
                r = GetRaw(Resources.DB.GetTownSX(Regex.Replace(Town, @"\s+", " ")));
            else
                r = null;
            return r;
        }
        public IStructuredSet Get(String Building, String Town)
        {
            // Both keys get the same normalisation as in Get(string). The building is also passed
            // through Clean first.
            string t = Resources.DB.GetTownSX(Regex.Replace(Town, @"\s+", " ")), p = Resources.DB.GetTownSX(Regex.Replace(StructuredSetBase<TokenRecord>.Clean(Building), @"\s+", " "));
            return GetRaw(p, t);
        }
        public IStructuredSet Get(string Town, string BuildingNumber, string BuildingName)
        {
            return Get(Town, BuildingNumber, BuildingName, null);
        }
        public IStructuredSet Get(string Town, string BuildingNumber, string BuildingName, string SubBuildingName, int maxresults = -1)
        {
            IStructuredSet n = null;
            if (Town == null || Town.Length == 0)
                return null;
            bool isNumber = !(String.IsNullOrEmpty(BuildingNumber));
            // Empty strings are turned into null so the checks below only have to test for null.
            if (!isNumber)
                BuildingNumber = null;
            bool isStreet = !(String.IsNullOrEmpty(BuildingName));
            if (!isStreet)
                BuildingName = null;
            bool isSubStreet = !(String.IsNullOrEmpty(SubBuildingName));
            if (!isSubStreet)
                SubBuildingName = null;
            // we do just do a full normalization.
            var subvalue = Resources.DB.GetTownSX(Regex.Replace(Town, @"\s+", " "));
            IStructuredSet building = null;
            if (BuildingNumber != null || BuildingName != null || SubBuildingName != null)
            {
                IStructuredSet theStreet = null, theName = null, theSubName = null;
                if (BuildingNumber != null)
                    theStreet = GetRaw(BuildingNumber, subvalue);
                if (BuildingName != null)
                    theName = GetRaw(Resources.DB.GetTownSX(Regex.Replace(StructuredSetBase<TokenRecord>.Clean(BuildingName), @"\s+", " ")), subvalue);
                if (SubBuildingName != null)
                    theSubName = GetRaw(Resources.DB.GetTownSX(Regex.Replace(StructuredSetBase<TokenRecord>.Clean(SubBuildingName), @"\s+", " ")), subvalue);

                // Number and name results are intersected first. The sub-building result is then
                // intersected in a separate step.
                building = StructuredSetManager.And(theStreet, theName);
                IStructuredSet others = StructuredSetManager.And(building, theSubName);
                // The sub-building narrowing is kept only when it leaves at least one record. For
                // example, if number and name match 3 records and the sub-building intersection is
                // empty, those 3 records are returned.
                bool isCloned = others != null && (others.Count()) > 0;
                if (isCloned)
                {
                    building = others;
                }
                n = building;
            }
            else
            {
                // With no building keys at all, the result is the plain town lookup, including its
                // cache check.
                n = GetRaw(subvalue);
            }
            return n;
        }
        public void CreateTown(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, string filter = null)
        {
            bool hasPassword = !string.IsNullOrEmpty(SQLPassword);
            using var cnn = new SQLiteConnection("Data Source=" + sourceSQLFile + ";Version=3;", true);
            if (hasPassword)
                cnn.SetPassword(SQLPassword);
            cnn.Open();
            // The filter replaces this default query, and it only takes effect on the non-compact
            // path.
            string filterSQL = "Select * from buildings";
            bool isFiltered = filter != null;
            if (isFiltered)
                filterSQL = filter;
            // The compact path ignores the filter, runs a fixed query and then calls BuildIndex.
            // The other path only loads rows.
            if (CompactDB == true)
            {
                using var cmd = new SQLiteCommand(StringTable.LookupString(4030), cnn);
                using var reader = cmd.ExecuteReader();
                // The handler is set before loading so it is in place for LoadFromReader.
                SetNotificationHandler(eventHandler);
                LoadFromReader(reader, StringTable.LookupString(3993), new[] { StringTable.LookupString(3993) });
                BuildIndex(StringTable.LookupString(3993), StringTable.LookupString(4019), new[] { StringTable.LookupString(3993) });
            }
            else
            {
                // The filter query is appended to a string table prefix to form the full command
                // text.
                using var cmd = new SQLiteCommand(StringTable.LookupString(3846) + filterSQL, cnn);
                using var reader = cmd.ExecuteReader();
                SetNotificationHandler(eventHandler);
                LoadFromReader(reader, StringTable.LookupString(3993), new[] { StringTable.LookupString(3993), StringTable.LookupString(1558) });
            }
        }
    }

}
