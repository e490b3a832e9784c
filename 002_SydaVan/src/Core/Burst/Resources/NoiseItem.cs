/*
 * Builds a Noise dictionary entry whose word type is parsed from the enum name in column 2; an
 * unparsable name is reported as a generic exception without its original cause.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class NoiseItem : DictionaryDBItem
    {
        public NoiseItem(string[] fields) : base(fields, 1, 3, DictionaryType.Noise)
        {
            try
            {
                wordType = (Burst.Name.Word.WordTypes)Enum.Parse(typeof(Burst.Name.Word.WordTypes), Fields[2]);
            }
            catch
            {
                throw new Exception("Failed to assign type");
            }
        }

        public override string ToString()
        {
            return Word + ", " + Type;
        }
    }
}
