/*
 * Reads every row of the Info table over an open SQLite connection into a dictionary keyed by
 * name, one InfoRecord per row. Each record is built from the InfoCount, InfoName and InfoEdition
 * columns. Records compare by count and edition, and they can be summed.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLLite {
    public struct InfoRecord {
        public string Name;
        public string Edition;
        public long Count;

        public InfoRecord(string name, string edition, long count) {
            this.Name = name;
            this.Edition = edition;
            this.Count = count;
        }

        public InfoRecord(SQLiteDataReader r) {
            // Count goes through its string form, so a column value that does not parse as Int64
            // throws FormatException.
            this.Count = Convert.ToInt64 (r[@"InfoCount"].ToString());
            this.Name = r[@"InfoName"].ToString();
            this.Edition = r[@"InfoEdition"].ToString();
        }

        /// <summary>
        /// Name is not compared: two records with equal Count and Edition are equal even under
        /// different names.
        /// </summary>
        /// <summary>One record for two parts of one edition: the first's name and edition, both counts.</summary>
        public static InfoRecord Combine(InfoRecord a, InfoRecord b) { return new InfoRecord(a.Name, a.Edition ?? b.Edition, a.Count + b.Count); }

        /// <summary>
        /// If this record's Edition is null, calling Equals on it throws NullReferenceException.
        /// </summary>
        public bool Equals(InfoRecord obj) {
            return this.Count == obj.Count 
                && this.Edition.Equals (obj.Edition);
        }

        public static bool operator == (InfoRecord x, InfoRecord y) {
            return x.Equals (y);
        }

        public static bool operator != (InfoRecord x, InfoRecord y) {
            return !x.Equals (y);
        }
        /// <summary>
        /// Keeps the left operand's name and edition: {a,e,2} + {b,f,3} gives {a,e,5}. Unlike
        /// Combine, a null left edition stays null.
        /// </summary>
        public static InfoRecord operator + (InfoRecord x, InfoRecord y) {
            return new InfoRecord (x.Name, x.Edition, x.Count + y.Count);
        }

        public override string ToString() {
            return @"Name=" + this.Name + ",Edition=" + this.Edition.ToString() + ", Count=" + this.Count;
        }
    }

    public class ImportInfo : Dictionary<string,InfoRecord> {
        public ImportInfo(SQLiteConnection conn) {
            using(var cmd = new SQLiteCommand(@"SELECT * FROM Info ", conn)) {
                using(var r = cmd.ExecuteReader()) {
                    while(r.Read()) {
                        var record = new InfoRecord (r);
                        // Add throws ArgumentException on a repeated InfoName, so names must be
                        // unique in the table.
                        this.Add (record.Name, record);
                    }
                }
            }
        }

        public override string ToString() {
            // Starts as null, so an empty dictionary returns null. Otherwise every record is
            // followed by a comma, including the last.
            var sRet = (string)null;
            foreach(var entry in this.Values) {
                sRet += entry.ToString() + @","; 
            }

            return sRet;
        }
    }
}
