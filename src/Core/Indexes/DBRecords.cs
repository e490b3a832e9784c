/*
 * Opens a SQLite connection, setting a password when one is given, and runs a select over all rows
 * of one table, optionally ordered, keeping the reader open in r. Records then streams rows from
 * that shared reader as DBIndexData items, so rows consumed by one enumeration are not seen by
 * another. Dispose closes the reader and connection once reading is done. With phonetics enabled,
 * each row must also have PrimaryKey and SecondaryKey columns.
 */
using System;
using System.Data.SQLite;
using System.Linq;
using System.Collections.Generic;
using SydaVan.Core.Indexes.Compression;


namespace SydaVan.Core.Indexes
{
    public class DBRecords<TID,TValue>
    {


        public DBRecords(string db,string dbPwd,string Table,string orderBy):this(db,dbPwd,Table,false,orderBy){ 
        }

        public DBRecords(string db, string dbPwd, string Table) : this(db, dbPwd, Table, false, "")
        {
        }

        public DBRecords(string db,string dbPwd,string Table,bool usePhonetics):this(db,dbPwd,Table,usePhonetics,"")
        {
        }

        private bool usePhns = false;
        private string _db = null;
        private string _dbPwds = null;
        private SQLiteConnection cn = null;
        public SQLiteDataReader r = null;
        /// <summary>
        /// Any failure while connecting, setting the password or running the query is rethrown as
        /// an Exception naming the database path, with the original as inner exception.
        /// </summary>
        public DBRecords(string db, string dbPwd, string Table, bool usePhonetics, string orderBy)
        {
            try
            {
                usePhns = usePhonetics;
                _db = db;
                cn = new SQLiteConnection("Data Source=" + _db, true);
                _dbPwds = dbPwd;
                if (!string.IsNullOrEmpty(_dbPwds))
                    cn.SetPassword(_dbPwds);
                cn.Open();

                // orderBy must not be null; it is appended as given after "order by", while the
                // table name is double-quoted with inner quotes doubled.
                if(orderBy.Length>0)
                    orderBy = " order by "+orderBy;

                var cmd = new SQLiteCommand("select * from \"" + (Table ?? "").Replace("\"", "\"\"") + "\"" + orderBy, cn);
                cmd.CommandTimeout = 999;
                r = cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                throw new Exception("Loading DB Records; db:" + _db + ", error: ", e);
            }
        }

        /// <summary>
        /// Closes the reader, then the connection; r is set to null, so a second call throws.
        /// </summary>
        public void Dispose()
        {
            r.Close();
            r.Dispose();
            r = null;
            cn.Close();
        }

        public IEnumerable<DBIndexData<TID, TValue>> Records(string idField, params string[] valueFields)
        {
            return Records(idField, true, valueFields);
        }

        public IEnumerable<DBIndexData<TID, TValue>> Records(string idField, bool concatenate, params string[] valueFields)
        {
            if (concatenate)
            {
                // Rows are read lazily, one per MoveNext of the caller's enumeration.
                while (r.Read())
                {
                    if (typeof(TValue) == typeof(string) || typeof(TValue) == typeof(lstring))
                    {
                        // Joins the named fields with single spaces, null fields counting as
                        // empty, then trims spaces at both ends; e.g. "Ann", null, "Lee" builds
                        // "Ann  Lee " and trims to "Ann  Lee".
                        var vv = "";
                        foreach (var f in valueFields)
                            vv = vv + (r[f] == DBNull.Value ? "" : (string)r[f]) + " ";
                        vv = vv.Trim(' ');

                        if (usePhns)
                        {
                            string p = null, s = null;
                            if (r["PrimaryKey"] != DBNull.Value)
                                p = (string)r["PrimaryKey"];
                            if (r["SecondaryKey"] != DBNull.Value)
                                s = (string)r["SecondaryKey"];
                            // The id is converted to TID with Convert.ChangeType; for lstring the
                            // joined text is converted to lstring before boxing.
                            if (typeof(TValue) == typeof(string))
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(r[idField], typeof(TID)), p, s,  (TValue)(object)vv);
                            else
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(r[idField], typeof(TID)), p, s, (TValue)(object)(lstring)vv);
                            p = null;
                            s = null;
                        }
                        else
                        {
                            if (typeof(TValue) == typeof(string))
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(r[idField], typeof(TID)), (TValue)(object)vv);
                            else
                                yield return new DBIndexData<TID, TValue>((TID)Convert.ChangeType(r[idField], typeof(TID)), (TValue)(object)(lstring)vv);

                        }
                        vv = null;
                    }
                    else
                    {
                        TValue indexRaw = default(TValue);
                        // Non-string value types cannot be joined, so exactly one value field is
                        // allowed here.
                        if (valueFields.Length != 1)
                            throw new InvalidCastException("indexing type requires the concatenation flag to be true.");
                        if (r[valueFields[0]] != DBNull.Value)
                            indexRaw = (TValue)r[valueFields[0]];
                        // A null id becomes an empty string, and the id is cast to TID rather than
                        // converted, unlike the string path.
                        var id = r[idField] == DBNull.Value ? "" : r[idField];

                        if (usePhns)
                        {
                            yield return new DBIndexData<TID, TValue>((TID)id, r["PrimaryKey"] as string, r["SecondaryKey"] as string, indexRaw);
                        }
                        else
                        {
                            yield return new DBIndexData<TID, TValue>((TID)id, indexRaw);
                        }
                    }
                }
            }
            else
            {
                // The array is reused for every row; each DBIndexData copies it into its own list,
                // so items already yielded keep their values.
                TValue[] indexRaw = new TValue[valueFields.Length];

                while (r.Read())
                {
                    for (int x = 0; x < valueFields.Length; ++x)
                    {
                        if (r[valueFields[x]] == DBNull.Value)
                            indexRaw[x] = default(TValue);
                        else
                            indexRaw[x] = (TValue)r[valueFields[x]];
                    }
                    // Null value fields have become default(TValue), but the id is cast directly,
                    // with no null handling or conversion.
                    yield return new DBIndexData<TID, TValue>((TID)r[idField], indexRaw);
                }



            }
        }


    }
}
