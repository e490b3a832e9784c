using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteColumns : List<SQLiteColumn>, IEnumerable<SQLiteColumn>, IEnumerable, IDisposable
    {

        #region CTOR - DTOR

        public SQLiteColumns(SQLiteMaster master, string tbl_name, SQLiteTable table)
        {
            // Reset first so that a table whose rows all have pk 0 ends with the flag false.
            table.primaryKeyPresent = false;
            // The name is embedded as a quoted literal with single quotes doubled, so O'Brien
            // becomes 'O''Brien'.
            using (var command = new SQLiteCommand("PRAGMA table_info('" + tbl_name?.Replace("'", "''") + "')", master.Database.SQLiteConnection))
            {
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var schema = reader.GetSchemaTable();
                        // The notnull value goes through a string before parsing, and any nonzero
                        // value later reads as "NOT NULL".
                        var info = new SQLiteColumn(Convert.ToString(reader["name"]), Convert.ToString(reader["type"]), Convert.ToInt32(Convert.ToString(reader["notnull"])));
                        Add(info);
                        // pk holds a column's 1-based position in the primary key, so only the
                        // first key column sets the flag; the unboxing cast needs the value to be
                        // boxed as long.
                        if ((long)reader["pk"] == 1)
                        {
                            table.primaryKeyPresent = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Routes the generic interface to List's own enumerator.
        /// </summary>
        IEnumerator<SQLiteColumn> IEnumerable<SQLiteColumn>.GetEnumerator() => GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public void Dispose()
        {
            using (var enumerator = GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var x = enumerator.Current;
                    x.Dispose();
                }
            }
        }

        #endregion

    }

    public class SQLiteColumn : IDisposable
    {
        #region Properties and Fields

        private string name;

        public string Name { get => name; }

        private string typeName;

        public string TypeName { get => typeName; }

        private int notNull;

        /// <summary>
        /// Turns the stored flag into the text used by ToString.
        /// </summary>
        public string NotNull => 0 != notNull ? "NOT NULL" : "NULL";

        #endregion

        #region CTOR and DTOR

        public SQLiteColumn(string name, string type, int notnull)
        {
            typeName = type;
            this.name = name;
            notNull = notnull;
        }

        #endregion

        #region Methods

        public override string ToString()
        {
            // Yields a column definition fragment such as "Id INTEGER NOT NULL".
            return $"{Name} {TypeName} {NotNull}";
        }

        public void Dispose()
        {

        }

        #endregion


    }

    public class SQLiteTables : Dictionary<string, SQLiteTable>, IEnumerable<SQLiteTable>, IEnumerable, IDisposable
    {
        #region Fields and Properties
        private const int DefaultLimit = 5000;

        protected SQLiteMaster m_master;
        #endregion

        #region CTOR and DTOR

        public SQLiteTables(SQLiteMaster master, string type)
        {
            m_master = master;
            Generate(type);
        }

        #endregion

        #region Methods

        private void Generate(string type)
        {
            SQLiteTable table = default;

            // sqlite_master type values include table, index, view and trigger.
            using (var command = new SQLiteCommand("select * from sqlite_master where type = @type", m_master.Database.SQLiteConnection))
            {
                // A null type is bound as an empty string instead of a null parameter.
                command.Parameters.AddWithValue("@type", type ?? string.Empty);

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        table = new SQLiteTable(m_master, Convert.ToString(reader["name"]), Convert.ToString(reader["tbl_name"]), Convert.ToString(reader["sql"]));
                        // Dictionary.Add throws on a repeated name instead of overwriting the
                        // earlier table.
                        Add(table.Name, table);
                    }
                }
            }
        }

        /// <summary>
        /// Makes foreach over this collection yield tables instead of key/value pairs.
        /// </summary>
        public IEnumerator<SQLiteTable> GetEnumerator() => Values.GetEnumerator();

        public void Dispose()
        {
            using (var enumerator = Values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    var x = enumerator.Current;
                    x.Dispose();
                }
            }
        }

        #endregion
    }

}
