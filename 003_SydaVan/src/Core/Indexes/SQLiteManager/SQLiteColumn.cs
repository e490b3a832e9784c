/*
 * Holds one column's name, declared type and not-null flag, all fixed at construction and exposed
 * only through read-only properties and ToString.
 */
using System;

namespace SydaVan.Core.Indexes.SQLiteManager
{
    public class SQLiteColumn : IDisposable
    {
        private string m_name;
        private string m_type;
        private int m_notNull;

        public string Name
        {
            get
            {
                return this.m_name;
            }
        }

        public string TypeName
        {
            get
            {
                return this.m_type;
            }
        }

        public string NotNull
        {
            get
            {
                // Only a flag of exactly 0 selects the first looked-up string, and any nonzero
                // value, not just 1, selects the second.
                return this.m_notNull == 0 ? StringTable.Lookup(19365) : StringTable.Lookup(19356);
            }
        }

        public SQLiteColumn(string name, string type, int notnull)
        {
            this.m_name = name;
            this.m_type = type;
            this.m_notNull = notnull;
        }

        public override string ToString()
        {
            return ToStringFormatter.Format(this);
        }

        /// <summary>
        /// The class holds no resources, so this method is empty.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
