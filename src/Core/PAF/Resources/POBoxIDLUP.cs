/*
 * Loads an integer-to-string lookup from a SQLite database into memory and holds the process-wide
 * database settings, paths and password. POBoxIDLUP fills its dictionary in Init from one query
 * and then answers Contains and Get from memory only. DB is static state: SetDBSettings, SetPath
 * and SetPassword store values for later readers. GetDBInfo opens a database next to the
 * application and returns the first row of one query as a DBInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

namespace SydaVan.Core.PAF.Resources
{
    [ProtoBuf.ProtoContract]
    public class POBoxIDLUP
    {
        private string m_dbPath;
        private string m_dbPwd;
        /// <summary>
        /// Serialized as member 19, so a deserialized instance has its lookup without Init; the
        /// path and password are not serialized.
        /// </summary>
        [ProtoBuf.ProtoMember(19)]
        public Dictionary<int, string> m_dict = null;
        public POBoxIDLUP() { }

        public POBoxIDLUP(string dbPath, string dbPwd)
        {
            m_dbPath = dbPath;
            m_dbPwd = dbPwd;
        }

        /// <summary>
        /// Init or deserialization must come first: until then m_dict is null and this throws.
        /// </summary>
        public Boolean Contains(int ID) { return m_dict.ContainsKey(ID); }

        public string Get(int ID) { return m_dict.ContainsKey(ID) ? m_dict[ID] : null; }

        public void Init() { Init(null); }

        public void Init(ISplash1 iSplash)
        {
            SQLiteConnection con = new SQLiteConnection(string.Concat(StringTable.Lookup(24303), m_dbPath), true);
            if (!string.IsNullOrEmpty(m_dbPwd)) con.SetPassword(m_dbPwd);
            con.Open();

            // A new dictionary on every call, so calling Init again drops earlier entries.
            m_dict = new Dictionary<int, string>();

            SQLiteCommand cmd = new SQLiteCommand(StringTable.Lookup(24207), con);
            cmd.CommandTimeout = 999;

            SQLiteDataReader reader = cmd.ExecuteReader();
            int c = 0;
            while (reader.Read())
            {
                // Dictionary.Add throws on a repeated ID, which stops the load part way.
                m_dict.Add((int)reader[0], Convert.ToString(reader[1]));

                // The test runs before c is incremented, so the splash updates at the first row
                // (c=0), then at row 50001 (c=50000), row 100001 and so on.
                if (c++ % 50000 == 0)
                {
                    if (iSplash != null) iSplash.Update();
                }
            }

            cmd = null;
            reader = null;
            con.Close();
            con = null;
        }
    }

    /// <summary>The switches a burst can be run with.</summary>
    public enum Key
    {
        TRACK_ADDRESS_FILTER
    }

    public static class DB
    {
        /// <summary>The switches that are on: with TRACK_ADDRESS_FILTER a burst keeps only addresses in the incoming postcode.</summary>
        internal static readonly HashSet<Key> Switches = new HashSet<Key>();
        /// <summary>
        /// The result depends only on the Switches set; settings is not read.
        /// </summary>
        internal static bool Setting(ref Settings settings, Key key) => Switches.Contains(key);
        internal static long TimeThreshold(ref Settings settings) => settings.TimeoutInMilliSeconds;
        /// <summary>A town name as the town index keys it: upper case, single spaces, no punctuation.</summary>
        internal static string GetTownSX(string town) => SydaVan.Core.PAF.Indexes.IndexKeys.NormaliseBuilding(town);

        private static string dbPath;
        private static string dbPassword;

        internal static DBSettings CurrentSettings;

        internal static bool IsLite = false, IsLoaded = true, Obfuscated = false, IsInitialised = false;

        public static void SetBurstPath(string filename)
        {
            SydaVan.Core.Burst.Resources.DB.SetPath(filename);
        }

        /// <summary>
        /// The paths go into SBSSettings; the instance is also kept in CurrentSettings.
        /// </summary>
        public static void SetDBSettings(DBSettings dbSettings, bool obfuscate = false, bool lite = false)
        {
            SBSSettings.DataPath = dbSettings.DBPath;
            SBSSettings.KeyPath = dbSettings.MatchDBLocation;
            // An empty or null BurstDBLocation leaves the previous WorkPath in place.
            if (!string.IsNullOrEmpty(dbSettings.BurstDBLocation)) SBSSettings.WorkPath = dbSettings.BurstDBLocation;

            DB.CurrentSettings = dbSettings;
            DB.IsLite = lite;
            DB.Obfuscated = obfuscate;
        }

        public static void ClearLUPS()
        {
            // IsLoaded starts as true, so lookups are cleared unless something has set it to
            // false.
            if (!DB.IsLoaded) return;
            Static.ClearLookups();
        }

        public static bool Initialised { get { return IsInitialised; } }

        public static void SetPath(string filename) { DB.dbPath = filename; }

        public static string GetPath() { return DB.dbPath; }

        public static void SetPassword(string password) { dbPassword = password; }

        internal static string Password { get { return dbPassword; } }

        public static DBInfo GetDBInfo()
        {
            string desc, buildDate, noticeText, extraInfo, versionNumber;

            // The database file is found relative to the application's base directory, not the
            // working directory.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.Lookup(24416));

            SQLiteConnection conn;
            try
            {
                conn = new SQLiteConnection(string.Concat(StringTable.Lookup(24346), path, StringTable.Lookup(24360)), true);
                conn.Open();
            }
            catch (Exception e)
            {
                // The path goes into the message, and the original error is kept as the inner
                // exception.
                throw new Exception(string.Concat(StringTable.Lookup(24362), path, StringTable.Lookup(20692)), e);
            }

            string sql = StringTable.Lookup(20694);
            SQLiteCommand cmd = new SQLiteCommand(sql, conn);
            SQLiteDataReader reader = cmd.ExecuteReader();
            try
            {
                // Only the first row is used. If there is no row, the column reads throw, and the
                // catch below replaces that error.
                reader.Read();
                desc = Convert.ToString(reader[StringTable.Lookup(20721)]);
                buildDate = Convert.ToString(reader[StringTable.Lookup(20896)]);
                noticeText = Convert.ToString(reader[StringTable.Lookup(20807)]);
                extraInfo = Convert.ToString(reader[StringTable.Lookup(20604)]);
                versionNumber = Convert.ToString(reader[StringTable.Lookup(20913)]);

                return new DBInfo(desc, buildDate, noticeText, extraInfo, versionNumber, path);
            }
            catch
            {
                // Any read failure becomes this one exception; the original error is not attached.
                throw new Exception(StringTable.Lookup(20814));
            }
        }

    }
}
