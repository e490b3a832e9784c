/*
 * Loads a hazards word list, from a file path or a SQLite table, and alongside it builds a second
 * hazards-typed dictionary in Exceptions from the same source.
 */
using SydaVan.Constants;
using System;
using System.Data.SQLite;

namespace SydaVan.Core.Burst.Resources
{
    public class HazardsDictionary : ResourceDictionary
    {
        public ResourceDictionary Exceptions;
        public HazardsDictionary(string path) : base(path, DictionaryType.Hazards)
        {
            Exceptions = new ResourceDictionary(path, DictionaryType.Hazards, Environment.NewLine, 2);
        }
        public HazardsDictionary(SQLiteConnection conn1, string table) : base(conn1, table, DictionaryType.Hazards)
        {
            // Reuses the same open connection and table, adding two values taken from Constants
            // for the exceptions lookup.
            Exceptions = new ResourceDictionary(conn1, table, DictionaryType.Hazards, null, Constants.defhazardstableexceptions, Constants.defhazardsexceptionsprefixsuffix);
        }
    }
}
