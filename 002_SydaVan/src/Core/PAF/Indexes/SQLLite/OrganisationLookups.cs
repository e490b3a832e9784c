/*
 * Looks up organisation records by key in a SQLite index file with the ".osi" extension. The
 * constructor opens a shared connection, prepares one reusable query and reads import info from
 * it. Get chooses the key from the postcode type, binds it on that shared command under a lock,
 * and turns the first returned row into an OrganisationItem, or null.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Address;
using SydaVan.Core.Data.SQLLite;
using SydaVan.NorneNia;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public class OrganisationLookups
    {
        private SQLiteCommand cmd;
                        private SQLiteConnection conn;
                private ImportInfo _importInfo;
                private string _filename;
        
        public ImportInfo ImportInfo
        {
            get { return _importInfo ; }
        }

        private object lockObject = new object();
        

        /// <summary>
        /// Leaves the command null, so every Get on this instance returns null.
        /// </summary>
        public OrganisationLookups()
        {

        }

        public OrganisationLookups(string filename)
        {
            try
            {
                _filename = filename;
                // When the current licence is not valid, the connection is authorised in demo mode
                // before any query runs.
                bool demo = !Licensing.IsValid(Licensing.Current);

                this.conn = ConnectionCacheSQLLite.OpenShared("Data Source=" + filename + ".osi", true);
                
                if (demo)
                    SQLiteBackup.AuthoriseSql(conn, Licensing.Current);

                SQLiteBackup.EnableQueryPlanner(conn);


                cmd = SQLiteCommandExtensions.Create("   select * from Orgs where Orgs.OrganisationHash = ? ", conn);
                    _importInfo = ImportInfo.Create(conn);

            }
            catch (Exception ex)
            {
                // Wraps any load failure with the full file path, so the caller sees which index
                // could not be opened.
                throw new Exception("Error Loading PAF Indexes\r\n" + filename + ".osi", ex);
            }

        }


        public OrganisationItem Get(int orgKey, int addressKey, string postCodeType)
        {
            // Skips the query for "S" with a non-positive orgKey: Get(0, 42, "S") returns null,
            // while Get(0, 42, "SM") still queries.
            return orgKey <= 0 && postCodeType == "S" ? null : Get(cmd, orgKey, addressKey, postCodeType);

        }

        protected OrganisationItem Get(SQLiteCommand cmd, int orgKey, int addressKey, string postCodeType)
        {
            // All calls share one command whose parameters are cleared and rebound, so concurrent
            // calls must not overlap.
            lock (lockObject)
            {


                SQLiteDataReader dr;

                // For "SM", the address key is bound instead of the organisation key: orgKey 5
                // with addressKey 42 binds 42.
                int key = postCodeType == "SM" ? addressKey : orgKey;

                if (cmd == null)
                    return null;

                cmd.Parameters.Clear();
                cmd.Parameters.AddWithValue("@OrgKey", key);
                cmd.Parameters.AddWithValue("@PostCodeType", postCodeType);


                dr = cmd.ExecuteReader();
                // Only the first row is read, and no row gives null.
                OrganisationItem results = dr.Read() ? new OrganisationItem(dr) : null;
                 dr.Close();
                 dr.Dispose();

                return results;
            }
        }

        public override string ToString()
        {
            return _filename + " - " + ImportInfo.ToString();
        }

        public class OrganisationItem
        {
            public int ID;
            public int Key;
            public char PostCodeType;
            public string Name;
            public string DepartmentName;

            internal OrganisationItem(SQLiteDataReader dr)
            {
                Key = (int)dr["OrgKey"];

                // Keeps only the first character of the stored type, so "SM" becomes 'S'; an empty
                // string would throw.
                PostCodeType = ((string)dr["PostCodeType"])[0];

                // Database nulls become null rather than an empty string.
                Name = dr["OrganisationName"] == DBNull.Value ? null : dr["OrganisationName"].ToString();

                DepartmentName = dr["DepartmentName"] == DBNull.Value ? null : dr["DepartmentName"].ToString();

            }
        }
    }
}
