using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class Postcodes : IPAFIndex
    {
        PostcodeMain _main;
        PostcodeOI _oi;
        PostcodeO _o;

        SydaVan.Core.Indexes.SQLLite.Engine _engine;

        /// <summary>
        /// Create a new instance of the Postcodes class
        /// </summary>
        public Postcodes(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate=false)
        {
            _main = new PostcodeMain(engine, settings, obfuscate);
            _oi = new PostcodeOI(engine, settings, obfuscate);
            _o = new PostcodeO(engine, settings, obfuscate);

            // With a null engine the three tables are still created but never loaded and _engine
            // stays null, so lookups run against unloaded tables.
            if (engine != null)
            {
                _engine = engine;

                ChangeSettings(settings);
            }
        }

        /// <summary>
        /// Reloads all three tables from the given settings; any of them left unloaded would answer
        /// from the old settings.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {
            _main.ChangeSettings(settings);
            _oi.ChangeSettings(settings);
            _o.ChangeSettings(settings);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public SydaVan.Core.Indexes.Sets.IStructuredSet Get(string OutCode)
        {
            // A null or empty outward code returns null rather than an empty set, so callers must
            // check for null.
            if (!string.IsNullOrEmpty(OutCode))
            {
                return _o.Get(OutCode);
            }

            return null;
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet Get(string OutCode, string InCode)
        {
            // An empty or null inward code falls back to the outward-code lookup, so "AB1" with ""
            // gives the same set as Get("AB1").
            if (!string.IsNullOrEmpty(InCode))
            {
                return _oi.Get(OutCode, InCode);
            }
            else
            {
                return Get(OutCode);
            }
        }

        /// <summary>
        /// Used to determine if a PAF Record exists
        /// </summary>
        public bool Contains(string OutCode, string InCode)
        {
            // Existence is checked only against the outward-plus-inward table, never the main
            // table.
            return _oi.Contains(OutCode, InCode);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet GetB(string Building, string OutCode, string InCode)
        {
            // The building value comes first here, unlike the other overloads, and the final
            // argument is always false.
            return _main.GetB(Building, OutCode, InCode, false);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet Get(string OutCode, string Incode, string BuildingNumber, string BuildingName)
        {
            return Get(OutCode, Incode, BuildingNumber, BuildingName, null);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet Get(string OutCode, string BuildingNumber, string BuildingName)
        {
            // No inward code is passed, so the match runs across the whole outward code.
            return Get(OutCode, null, BuildingNumber, BuildingName, null);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet GetO(string OutCode, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            return Get(OutCode, null, BuildingNumber, BuildingName, SubBuildingName);
        }

        /// <summary>
        /// Return a list of Address items for an outoce
        /// </summary>
        public IStructuredSet Get(string OutCode, string Incode, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            return _main.Get(OutCode, Incode, BuildingNumber, BuildingName, SubBuildingName);
        }
        
        /// <summary>
        /// Builds the main table first, then the outward-code table, then the outward-plus-inward
        /// table, all from the same source file with the same options.
        /// </summary>
        public void CreatePostcode(string sourceSQLFile,
                                    string SQLPassword,
                                    bool CompactDB,
                                    SydaVan.Core.Indexes.SQLLite.IndexBase.RecordNotificationHandler eventHandler,
                                    bool lite = false,
                                    bool incAlias = false,
                                    string filter = null)
        {
            _main.Create(sourceSQLFile, SQLPassword, CompactDB, eventHandler, lite, incAlias, filter);
            _o.Create(sourceSQLFile, SQLPassword, CompactDB, eventHandler, lite, incAlias, filter);
            _oi.Create(sourceSQLFile, SQLPassword, CompactDB, eventHandler, lite, incAlias, filter);
        }
    }
}
