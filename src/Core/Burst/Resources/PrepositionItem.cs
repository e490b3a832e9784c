/*
 * Wraps one row of string fields from a dictionary table as a preposition entry. Each boolean flag
 * is read fresh on every access by comparing one field (3 to 6) with a string taken from
 * StringTable. The constructor uses the territory and surname flags to choose the entry's word
 * type. ToString joins the value, the tidied form and all four flags into one line.
 */
using System;
using System.Linq;
using WordTypes = SydaVan.Core.Burst.Name.Word.WordTypes;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Summary description for PrepositionItem
    /// </summary>
    public class PrepositionItem : DictionaryDBItem
    {
        /// <summary>
        /// These two simply alias Hyphenated and Joined, so each always returns the same result as
        /// the flag it reads.
        /// </summary>
        public bool IsStandAlone => Hyphenated;
        public bool HasTrailingSpace => Joined;

        public override string Tidied
        {
            get
            {
                return Fields[2];
            }
        }

        public bool Joined
        {
            get
            {
                // string.Equals is ordinal and case-sensitive, and a null field gives false rather
                // than throwing.
                return string.Equals(Fields[3], StringTable.Lookup(27944));
            }
        }

        public bool Hyphenated
        {
            get
            {
                return string.Equals(Fields[4], StringTable.Lookup(27958));
            }
        }

        public bool Surname
        {
            get
            {
                return string.Equals(Fields[5], StringTable.Lookup(27952));
            }
        }

        public bool Territory
        {
            get
            {
                return string.Equals(Fields[6], StringTable.Lookup(28400));
            }
        }

        public static PrepositionItem CreateFromSQLTable(string[] fields) => new PrepositionItem(fields);

        public PrepositionItem(String[] fields)
            : base(fields, 1, 7, DictionaryType.Preposition)
        {
            // Surname is checked after Territory, so a row flagged as both ends up with a surname
            // word type; a row with neither flag keeps whatever word type the base constructor
            // set.
            if (Territory)
            {
                wordType = WordTypes.TeritoryPreposition;
            }

            if (Surname)
            {
                // The prefix is definite only when the contentious dictionary is loaded and holds
                // the word.
                if (Name.Resources.Contentious != null && Name.Resources.Contentious.Contains(Value))
                {
                    wordType = WordTypes.DefinateSurnamePrefix;
                }
                else
                {
                    wordType = WordTypes.SurnamePrefix;
                }
            }
        }

        public override String ToString()
        {
            string output;

            // The same looked-up separator goes between all six parts, and each bool prints as
            // "True" or "False".
            output = string.Concat(Value,
                        StringTable.Lookup(28402),
                        Tidied,
                        StringTable.Lookup(28402),
                        Joined.ToString(),
                        StringTable.Lookup(28402),
                        Hyphenated.ToString(),
                        StringTable.Lookup(28402),
                        Surname.ToString(),
                        StringTable.Lookup(28402),
                        Territory.ToString());

            return output;
        }
    }
}
