/*
 * Loads a pipe-delimited text file into a password-protected SQLite table, and reads build details
 * back from a database. WriteNamePipeFile drives the load: CommonStart(string) opens the
 * connection, drops and recreates the table and builds a parameterised INSERT. Each input line
 * then fills the shared Parameters list and is executed inside one transaction, and
 * CloseConnection releases the connection at the end. The Conn, Parameters and CommandText fields
 * carry this state between calls, so a CommonStart overload must run before InitiateWriting or any
 * insert. DB.GetDBInfo opens its own connection and copies the first row of dps_information into a
 * DBInfo.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.LL.SQLite
{
    public class CIPWriter
    {

        /// <summary>
        /// Both CommonStart overloads put this value into their connection string as the database
        /// password.
        /// </summary>
        public static string Password = "Soft Bureau Limited just phoning to say hi :)  We must be bored... again.";
        private SQLiteConnection Conn;
        private List<SQLiteParameter> Parameters;
        private string CommandText;
        /// <summary>
        /// Name of the table that the DROP, CREATE and INSERT statements all target.
        /// </summary>
        private string VariableNames = "Col";
        /// <summary>
        /// Count of the fixed columns ID, Parent, Level and Name, which is added to varCount to
        /// size the parameter list.
        /// </summary>
        private int NumberOfVariables = 4;
        public const string PafPrefix = "Paf-";
        public const string DpsPrefix = "Dps-";
        public const string ParseAddressPrefix = "PrA-";
        public const string ParseNamePrefix = "PrN-";
        public const string SuppressPrefix = "Sup-";

        /// <summary>
        /// This sets up the class so it can start talking to the database
        /// </summary>
        void CommonStart(int varCount, string dbName)
        {
            // Opens with an 8192-byte page size, against 65536 in the other overload.
            Conn = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;Synchronous=off;Page Size=8192;Password={1}", dbName, Password));
            Conn.Open();

            string columns = "";
            string varNames = "";
            string varType = "";
            if (varCount > 0)
            {
                columns = "ID,Parent,Level,Name";
                varNames = "@ID,@Parent,@Level,@Name";
                varType = "'','','',''";
                for (int v = 0; v < varCount; v++)
                {
                    columns += ",a" + (v + 1);
                    varNames += ",@a" + (v + 1);
                    varType += ",''";
                }
            }

            // For example, a varCount of 2 gives the columns "ID,Parent,Level,Name,a1,a2" and the
            // parameter names "@ID,@Parent,@Level,@Name,@a1,@a2", and the VALUES list holds those six
            // names.
            CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", VariableNames, columns, varNames);

            using (SQLiteTransaction t = Conn.BeginTransaction())
            {
                using (SQLiteCommand c = new SQLiteCommand(Conn))
                {
                    c.CommandText = "DROP TABLE IF EXISTS " + VariableNames;
                    // A DROP statement returns no rows, so HasRows is false and the table is
                    // recreated from the BurstAddressIndex.CreateTables template, with {0} as the
                    // table name and {1} as the column list.
                    using (SQLiteDataReader r = c.ExecuteReader())
                    {
                        if (!r.HasRows)
                        {
                            using (SQLiteCommand create = new SQLiteCommand(Conn))
                            {
                                create.CommandText = string.Format(BurstAddressIndex.CreateTables, VariableNames, columns);
                                create.ExecuteNonQuery();
                            }
                        }
                    }
                    t.Commit();
                }
            }
            Parameters = new List<SQLiteParameter>(NumberOfVariables + varCount);
            string[] names = varNames.Split(',');
            // When varCount is 0, varNames stays empty, so Split yields one empty name: the first
            // parameter is named "" and the other three get null names.
            for (int i = 0; i < (NumberOfVariables + varCount); i++)
                Parameters.Add(new SQLiteParameter(i < names.Length ? names[i] : null));

        }


        /// <summary>
        /// This sets up the class, so it can start talking to the database
        /// </summary>
        void CommonStart(string dbName)
        {
            // Uses the fixed eight-column layout: the four base columns plus a1 to a4.
            Conn = new SQLiteConnection(string.Format("Data Source={0};Pooling=true;Synchronous=off;Page Size=65536;Password={1}", dbName, Password));
            Conn.Open();
            int varCount = 8;
            string columns = "ID,Parent,Level,Name,a1,a2,a3,a4";
            string varNames = "@ID,@Parent,@Level,@Name,@a1,@a2,@a3,@a4";
            string varType = "'','','','','','','',''";
            CommandText = string.Format("INSERT INTO {0} ({1}) VALUES ({2})", VariableNames, columns, varNames);
            using (SQLiteTransaction t = Conn.BeginTransaction())
            {
                using (SQLiteCommand c = new SQLiteCommand(Conn))
                {
                    c.CommandText = "DROP TABLE IF EXISTS " + VariableNames;
                    using (SQLiteDataReader r = c.ExecuteReader())
                    {
                        if (!r.HasRows)
                        {
                            using (SQLiteCommand create = new SQLiteCommand(Conn))
                            {
                                // Builds the table from the BurstNamesIndex.CreateTables template
                                // instead of the address one.
                                create.CommandText = string.Format(BurstNamesIndex.CreateTables, VariableNames, columns);
                                create.ExecuteNonQuery();
                            }
                        }
                    }
                    t.Commit();
                }
            }
            Parameters = new List<SQLiteParameter>(varCount);
            string[] names = varNames.Split(',');
            // names holds exactly eight entries, matching varCount, so each parameter gets its
            // @-prefixed column name in INSERT order.
            for (int i = 0; i < varCount; i++)
                Parameters.Add(new SQLiteParameter(names[i]));
        }


        /// <summary>
        /// This starts the writing pipeline going..  
        /// </summary>
        public void InitiateWriting()
        {

            // Resets each value to an empty string and attaches the parameters to a command inside
            // a transaction; both the command and the transaction are disposed when their using
            // blocks end.
            foreach (SQLiteParameter p in Parameters)
                p.Value = "";


            using (SQLiteTransaction t = Conn.BeginTransaction())
            {
                using (SQLiteCommand Cmd = new SQLiteCommand(Conn))
                {
                    Cmd.CommandText = CommandText;

                    foreach (SQLiteParameter p in Parameters)
                        Cmd.Parameters.Add(p);
                }
            }
        }

        /// <summary>
        /// This closes the connection to the database and releases it.
        /// </summary>
        public void CloseConnection()
        {
            // Because the connection string turns pooling on, ClearAllPools is also called so that
            // no pooled connection keeps the database file open.
            Conn.Close();
            Conn.Dispose();
            Conn = null;
            SQLiteConnection.ClearAllPools();
            GC.Collect();
        }

        /// <summary>
        /// Strips every occurrence of PipeToken from a field before it is stored.
        /// </summary>
        private string RemoveBarCodes(string s)
        { return s.Replace(PipeToken, ""); }

        public static string PipeToken = @"ÿ";

        public void WriteNamePipeFile(string dbName, string inputName, string assemblyVersion, string burstDesc, string burstVersion, string burstBuildDate, string burstExtra, string pafDesc, string pafVersion, string pafBuildDate, string pafExtra)
        {
            // CommonStart must come first, because it sets Conn, CommandText and Parameters, and
            // InitiateWriting and the loop below read all three.
            CommonStart(dbName);
            InitiateWriting();

            try
            {
                foreach (SQLiteParameter p in this.Parameters)
                    p.Value = "";

                // All inserts share this one transaction, which is committed only after the whole
                // file is read. An exception skips the Commit, so the inserts are not committed.
                using (SQLiteTransaction t = Conn.BeginTransaction())
                {
                    using (SQLiteCommand cmd = new SQLiteCommand(Conn))
                    {
                        cmd.CommandText = this.CommandText;

                        foreach (SQLiteParameter p in this.Parameters)
                            cmd.Parameters.Add(p);

                        // Each line must hold at least five '|'-separated fields. A shorter line
                        // throws IndexOutOfRangeException, and the finally block still closes the
                        // connection.
                        StreamReader sr = File.OpenText(inputName);
                        string inputLine;

                        while ((inputLine = sr.ReadLine()) != null)
                        {

                            string[] items = inputLine.Split('|');

                            // Clearing the values first means nothing from the previous line can
                            // carry into this row.
                            foreach (SQLiteParameter p in Parameters)
                                p.Value = "";

                            // For example, the line "A|B|C|D|E" stores ID=assemblyVersion,
                            // Parent=burstVersion, Level=pafVersion, Name=A and a1 to a4 = B to E.
                            // Any fields after the fifth are ignored.
                            Parameters[0].Value = assemblyVersion;

                            Parameters[1].Value = burstVersion;
                            Parameters[2].Value = pafVersion;
                            Parameters[3].Value = RemoveBarCodes(items[0]);
                            Parameters[4].Value = RemoveBarCodes(items[1]);
                            Parameters[5].Value = RemoveBarCodes(items[2]);
                            Parameters[6].Value = RemoveBarCodes(items[3]);
                            Parameters[7].Value = RemoveBarCodes(items[4]);

                            cmd.ExecuteNonQuery();

                        }
                        sr.Close();

                    }
                    t.Commit();
                }
            }
            finally
            {
                this.CloseConnection();
            }
        }

    }

    public static class DB
    {
        /// <summary>
        /// Reads the first row of dps_information and returns it as a DBInfo with dbPath attached.
        /// A failure to open the database is wrapped in PAFConnectionException.
        /// </summary>
        public static DBInfo GetDBInfo(string dbPath, string DBPassword)
        {


            var DBI = new DBInfo();

            SQLiteConnection Conn =  null;

            try
            {
                // Pooling is off here, so this connection is not kept in the pool shared with
                // CIPWriter.
                Conn = new SQLiteConnection("Data Source=" + dbPath + ";Pooling=false;Synchronous=off;Password=" + DBPassword);
                Conn.Open();
            }
            catch(Exception e)
            { throw new PAFConnectionException("Error opening PAF DB : " + dbPath, e); }
            // The query runs outside the try blocks, so a missing table throws the SQLite
            // exception directly rather than a wrapped one.
            SQLiteDataReader R = new SQLiteCommand("SELECT * FROM dps_information", Conn).ExecuteReader();

            try
            {
                // On an empty table Read returns false and the first column lookup throws. The
                // same happens for a missing column, and the catch turns either case into
                // NoValuesInDBException.
                R.Read();
                string desc = R["Description"].ToString();
                string buildDate = R["BuildDate"].ToString();
                string notice = R["Notice"].ToString();
                string extraInfo = R["ExtraInfo"].ToString();
                string versionNumber = R["VersionNumber"].ToString();
                DBI = new DBInfo(desc, buildDate, notice, extraInfo, versionNumber, dbPath);
            }
            catch
            {

                throw new NoValuesInDBException("There are no values in the DPS details table, unable to fetch build information");
            }
            return DBI;
        }

    }
    /// <summary>
    /// Holds the build details of one database file, together with its path.
    /// </summary>
    public struct DBInfo
    {
        public string Desc, BuildDate, Notice, ExtraInfo, VersionNumber, Path;
        public DBInfo(string desc, string buildDate, string notice, string extraInfo, string versionNumber, string path)
        { Desc = desc; BuildDate = buildDate; Notice = notice; ExtraInfo = extraInfo; VersionNumber = versionNumber; Path = path; }
        /// <summary>
        /// Joins all six fields with ", " in declaration order, with Path last.
        /// </summary>
        public override string ToString()
        { return Desc + ", " + BuildDate + ", " + Notice + ", " + ExtraInfo + ", " + VersionNumber + ", " + Path; }
    }

}
