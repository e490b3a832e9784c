/*
 * Streams the rows of one SQLite table as DBIndexData items. The constructor opens the connection
 * and starts a select whose reader stays open in Reader. Records walks that same reader forward,
 * so an instance yields its rows once, and Dispose closes reader and connection afterwards. Each
 * row becomes an ID plus values, built in one of three ways chosen by the concatenate flag and the
 * value type, with the Primary_Key and Secondary_Key columns added when phonetics are on.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes
{
    public class DBRecords<TID, TValue> {
        /// <summary>
        /// The shorter constructors pass usePhonetics as false and orderBy as empty, which adds no
        /// sort clause.
        /// </summary>
        public DBRecords(string db, string dbPwd, string Table, string orderBy) : this(db, dbPwd, Table, false, orderBy) { }
        public DBRecords(string db, string dbPwd, string Table) : this(db, dbPwd, Table, false, "") { }
        public DBRecords(string db, string dbPwd, string Table, bool usePhonetics) : this(db, dbPwd, Table, usePhonetics, "") { }
        private readonly bool usePhonetics = false;
        public DBRecords(string db, string dbPwd, string Table, bool usePhonetics, string orderBy)
        {
            try {
                this.usePhonetics = usePhonetics;
                this.db = db;
                this.dbPwd = dbPwd;
                conn = new SQLiteConnection($"Data Source={this.db}", true);
                // The password is applied before Open so the connection opens with it; null or
                // empty skips it.
                if (!string.IsNullOrEmpty(this.dbPwd)) conn.SetPassword(this.dbPwd);
                conn.Open();
                // orderBy is inserted unquoted, e.g. "Name desc" gives "select * from `People`
                // order by Name desc".
                if (orderBy.Length > 0) orderBy = $"order by {orderBy}";
                // Backticks in the table name are doubled so it stays one quoted identifier: a`b
                // becomes `a``b`.
                SQLiteCommand cmd = new SQLiteCommand($"select * from `{Table.Replace("`", "``")}` {orderBy}", conn);
                cmd.CommandTimeout = 999;
                // No row is read here; any failure above is rethrown naming the database and
                // table.
                Reader = cmd.ExecuteReader();
            }
            catch (Exception ex) { throw new Exception($"Execute error {db}@`{Table}`", ex); }
        }
        private string db = null;
        private string dbPwd = null;
        private SQLiteConnection conn = null;
        public SQLiteDataReader Reader = null;
        /// <summary>
        /// Closes the reader before its connection; call it only after Records is done, because the
        /// iterator reads from Reader.
        /// </summary>
        public void Dispose()
        {
            Reader.Close();
            Reader.Dispose();
            Reader = null;
            conn.Close();
        }
        public IEnumerable<DBIndexData<TID, TValue>> Records(string idField, params string[] valueFields)
        {
            return Records(idField, true, valueFields);
        }
        /// <summary>
        /// Lazy iterator: each step advances the shared reader one row, and an empty result yields
        /// nothing, so mode errors below surface only at the first row.
        /// </summary>
        public IEnumerable<DBIndexData<TID, TValue>> Records(string idField, bool concatenate, params string[] valueFields)
        {
            while (Reader.Read())
            {
                if (concatenate)
                {
                    Type t = typeof(TValue);
                    // Text mode: each field is appended after a space, with DBNull as empty, then
                    // outer spaces are trimmed; "John", null, "Doe" give " John  Doe", then "John
                    // Doe".
                    if (t.Equals(typeof(string)) || t.Equals(typeof(SydaVan.Core.Indexes.Compression.lstring)))
                    {//concat
                        string result = "";
                        foreach (string item in valueFields)
                        {
                            result += $" {(Reader[item] == DBNull.Value ? "" : (string)Reader[item])}";
                        }
                        result = result.Trim(new char[] { ' ' });

                        // Both key columns must then exist; DBNull in them becomes null.
                        if (usePhonetics)
                        {
                            string primaryKey = null;
                            string secondaryKey = null;
                            if (Reader["Primary_Key"] != DBNull.Value)
                            {
                                primaryKey = (string)Reader["Primary_Key"];
                            }
                            if (Reader["Secondary_Key"] != DBNull.Value)
                            {
                                secondaryKey = (string)Reader["Secondary_Key"];
                            }
                            // The ID goes through Convert.ChangeType, so an integer column can
                            // still fill a string TID.
                            if (t.Equals(typeof(string)))
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(Reader[idField], typeof(TID)), primaryKey, secondaryKey, new TValue[] { (TValue)(object)result });
                            else
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(Reader[idField], typeof(TID)), primaryKey, secondaryKey, new TValue[] { (TValue)(object)(SydaVan.Core.Indexes.Compression.lstring)result });

                            primaryKey = null;
                            secondaryKey = null;
                        }
                        else
                        {
                            if (t.Equals(typeof(string)))
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(Reader[idField], typeof(TID)), new TValue[] { (TValue)(object)result });
                            else
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(Reader[idField], typeof(TID)), new TValue[] { (TValue)(object)(SydaVan.Core.Indexes.Compression.lstring)result });
                        }
                        result = null;
                    }
                    else
                    {//OneAtATime
                        // Single-field mode for other value types: exactly one field is allowed,
                        // its value is cast straight to TValue, and DBNull leaves default(TValue).
                        TValue val = default(TValue);
                        if (valueFields.Length != 1) throw new Exception("Multiple value fields when concatenate value is 'false'.");
                        if (Reader[valueFields[0]] != DBNull.Value)
                            val = (TValue)Reader[valueFields[0]];

                        // A null ID becomes an empty string before the plain cast to TID.
                        object id = Reader[idField] == DBNull.Value ? "" : Reader[idField];
                        if (usePhonetics)
                        {
                            yield return new DBIndexData<TID, TValue>((TID)id, Reader["Primary_Key"] == DBNull.Value ? null : (string)Reader["Primary_Key"], Reader["Secondary_Key"] == DBNull.Value ? null : (string)Reader["Secondary_Key"], val);
                        }
                        else yield return new DBIndexData<TID, TValue>((TID)id, val);

                        {
                            val = default(TValue);
                            id = null;
                        }
                    }
                    t = null;
                }
                else
                {
                    // Raw mode: one value per field in the given order, with DBNull as
                    // default(TValue); the ID is unboxed directly, so its column type must match
                    // TID.
                    TValue[] item = new TValue[valueFields.Length];
                    for (int i = 0; i < valueFields.Length; i++) item[i] = Reader[valueFields[i]] == DBNull.Value ? default(TValue) : (TValue)Reader[valueFields[i]];
                    yield return new DBIndexData<TID, TValue>((TID)Reader[idField], item);
                }
            }
        }
    }
}
