/*
 * Wraps a five-field name-base record whose value field is the pattern at index 1. It exposes each
 * later field by position and prints the pattern, rule and example joined by colons.
 */
namespace SydaVan.Core.Burst.Resources
{
	using SydaVan.Core.Indexes;
	using SydaVan.Core.Burst.Resources;
    using SydaVan.Core.Burst.Soundex;
    using System;
    using System.Linq;

    public class NameBaseItem : DictionaryDBItem
    {
        public String Pattern { get { return this.Fields[1]; } }
        public String Rule { get { return this.Fields[2]; } }
        public String Example { get { return this.Fields[3]; } }
        public String TimeStamp { get { return this.Fields[4]; } }

        public NameBaseItem(string[] fields) : base(fields, 1, 5, DictionaryType.NameBase ) { }

        public override String ToString()
        {
            // TimeStamp is left out of the text.
            return String.Concat(this.Pattern, ":", this.Rule, ":", this.Example);
        }
    }
}
