using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.SQLite;
using SydaVan.Core.LocalisationAndSorting;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Indexes;
using SydaVan.Core.Address.Burst.Formatter;
using ProtoBuf;

namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// Lookup Resource containing the number of households.
    /// From the provided ID this [NumberOfHouseholdsIDLUP] returns the number of households.
    /// </summary>
    [ProtoContract]
    public class NumberOfHouseholdsIDLUP
    {

        /// <summary>
        /// Dictionary based lookup
        /// </summary>
        [ProtoMember(19)]
        public Dictionary<int, ushort> m_dict = null;

        /// <summary>
        /// Path to the .db Lookup
        /// </summary>
        private string m_dbPath;

        /// <summary>
        /// SQLite Password for the Lookup .db file
        /// </summary>
        private string m_dbPwd;

        /// <summary>
        /// Protobuf Constructor
        /// </summary>
        public NumberOfHouseholdsIDLUP()
        {
        }

        /// <summary>
        /// Constructor takes the path to the .db Lookup file
        /// </summary>
        /// <param name="dbPath">Path to the .db Lookup</param>
        /// <param name="dbPwd">SQLite Lookup Password</param>
        public NumberOfHouseholdsIDLUP(string dbPath, string dbPwd)
        {
            m_dbPath = dbPath;
            m_dbPwd = dbPwd;
        }

        /// <summary>
        /// Determine if the ID is present in the lookup
        /// </summary>
        /// <param name="ID">ID to determine on</param>
        /// <returns>true if exists</returns>
        public bool Contains(int ID)
        {
            // Requires Init or protobuf deserialisation to have filled m_dict first, otherwise
            // this throws NullReferenceException.
            return m_dict.ContainsKey(ID);
        }

        /// <summary>
        /// Obtain the number of households for the ID (1 if the ID is not present)
        /// </summary>
        public ushort Get(int ID)
        {
            ushort result = 1;
            if (m_dict.ContainsKey(ID))
            {
                // An ID that is absent, or filtered out by the 'HF' condition when loading, yields
                // 1 rather than 0.
                result = m_dict[ID];
            }
            return result;
        }

        /// <summary>
        /// Initialise the ID Lookup
        /// </summary>
        public void Init()
        {
            Init(null);
        }

        //<summary>
        //Initilaise the ID Lookup
        //</summary>
        //<param name="iSplash">Updates the Splash Screen</param>
        public void Init(ISplash1 iSplash)
        {
            SQLiteConnection connection = null;
            SQLiteCommand command = null;
            SQLiteDataReader reader;
            Int32 count = 0;

            // The dictionary is replaced before the query runs, so calling Init again discards
            // earlier entries rather than merging with them.
            m_dict = new Dictionary<int, ushort>();
            connection = new SQLiteConnection("Data Source=" + m_dbPath, true);
            // A null or empty password opens the file without calling SetPassword.
            if (!string.IsNullOrEmpty(m_dbPwd))
            {
                connection.SetPassword(m_dbPwd);
            }
            connection.Open();
            command = new SQLiteCommand("SELECT * FROM _t0004_NumberOfHouseholds WHERE Relationship = 'HF';", connection);
            // A timeout of 999 seconds allows for the full-table read on large files.
            command.CommandTimeout = 999;
            reader = command.ExecuteReader();
            while (reader.Read())
            {
                // Both columns are unboxed as 32-bit integers; the household count is then
                // narrowed to ushort, so a value of 70000 wraps to 4464. A repeated ID keeps the
                // value from its last row.
                m_dict[(Int32)reader[0]] = (ushort)(Int32)reader[1];
                // The splash screen is refreshed on the first row and then every 50000 rows,
                // keeping the UI responsive during the long load.
                if (count % 50000 == 0 && iSplash != null) iSplash.Update();
                count++;
            }
            // The connection is only closed on success; an exception while reading leaves it open.
            connection.Close();
            connection = null;
            reader = null;
            command = null;
        }
    }

    /// <summary>
    /// Lookup Resource containing compressed data.
    /// From the provided ID this [OrganisationIDLUP] can always return the Name, Type and Organisation_ID.
    /// Large data sets - requiring the SizeBasedLookup
    /// </summary>
    [ProtoContract]
    public class OrganisationIDLUP
    {

        /// <summary>
        /// Size based Lookup
        /// </summary>
        [ProtoMember(16)]
        public SizeBasedLookup Lookup = null;
        /// <summary>
        /// Dictionary based lookup
        /// </summary>
        [ProtoMember(17)]
        public Dictionary<int, int> m_dict = null;

        /// <summary>
        /// Path to the .db Lookup
        /// </summary>
        private string m_dbPath;

        /// <summary>
        /// SQLite Password for the Lookup .db file
        /// </summary>
        private string m_dbPwd;

        /// <summary>
        /// Protobuf Constructor
        /// </summary>
        public OrganisationIDLUP()
        {
        }

        /// <summary>
        /// Constructor takes the path to the .db Lookup file
        /// </summary>
        /// <param name="dbPath">Path to the .db Lookup</param>
        /// <param name="dbPwd">SQLite Lookup Password</param>
        public OrganisationIDLUP(string dbPath, string dbPwd)
        {
            m_dbPath = dbPath;
            m_dbPwd = dbPwd;
        }


        /// <summary>
        /// Determine if the ID is present in the lookup
        /// </summary>
        /// <param name="ID">ID to determine on</param>
        /// <returns>true if exists</returns>
        public bool Contains(int ID)
        {
            // Requires Init or protobuf deserialisation to have run first, otherwise m_dict is
            // null and this throws.
            return m_dict.ContainsKey(ID);
        }

        /// <summary>
        /// Obtain the Organisation information for the ID
        /// </summary>
        public Tuple<string, string, string> Get(int ID)
        {
            if (m_dict.ContainsKey(ID))
            {
                int index = m_dict[ID];
                string value;
                // The dictionary holds an index into Lookup rather than the text itself, so both
                // must come from the same load or deserialisation.
                value = Lookup.Get(index);
                string[] parts = value.Split(new char[] { ',' });
                // Only the first three comma-separated fields are used, so a stored value with
                // fewer than three fields throws IndexOutOfRangeException and a name containing a
                // comma shifts the type and ID along.
                return new Tuple<string, string, string>(parts[0], parts[1], parts[2]);
            }
            // Unknown IDs return null instead of throwing, so callers must check the result.
            return null;
        }

        /// <summary>
        /// Initialise the ID Lookup
        /// </summary>
        public void Init()
        {
            Init(null);
        }

        //<summary>
        //Initilaise the ID Lookup
        //</summary>
        //<param name="iSplash">Updates the Splash Screen</param>
        public void Init(ISplash1 iSplash)
        {
            SQLiteConnection connection = null;
            SQLiteCommand command = null;
            SQLiteDataReader reader;
            Int32 count = 0;
            SQLiteCommand lookupCommand = null;
            SQLiteDataReader lookupReader;

            connection = new SQLiteConnection("Data Source=" + m_dbPath, true);
            if (!string.IsNullOrEmpty(m_dbPwd))
            {
                connection.SetPassword(m_dbPwd);
            }
            connection.Open();

            //Initialise SizeBasedLookup
            lookupCommand = new SQLiteCommand("SELECT * FROM _e0003_SizeBasedLookup;", connection);
            lookupReader = lookupCommand.ExecuteReader();
            // The SizeBasedLookup must be built before the organisation rows are read, because
            // those rows only store indexes into it.
            Lookup = new SizeBasedLookup(127, lookupReader);
            lookupCommand = null;
            lookupReader = null;
            //Now the NameLookup
            command = new SQLiteCommand("SELECT * FROM _t0003_Organisation;", connection);
            command.CommandTimeout = 999;
            reader = command.ExecuteReader();
            m_dict = new Dictionary<int, int>();
            while (reader.Read())
            {
                // The first column is read as a 32-bit integer and the second as a 64-bit integer;
                // the unboxing casts throw InvalidCastException if the stored types differ, and a
                // repeated ID keeps its last row.
                m_dict[(Int32)reader[0]] = (Int32)(long)reader[1];
                if (count % 50000 == 0 && iSplash != null) iSplash.Update();
                count++;
            }
            connection.Close();
            connection = null;
            reader = null;
            command = null;
        }
    }
}
