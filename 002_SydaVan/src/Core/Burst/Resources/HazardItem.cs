/*
 * Holds a three-field hazard entry, with its value at index 1 and a one-character status at index
 * 2. Both constructors derive the word type from that status. ToString builds a phrase from the
 * status and word type.
 */
namespace SydaVan.Core.Burst.Resources
{
	using Name;
	using System;

	public class HazardItem : DictionaryDBItem
	{
		/// <summary>
		/// The getter reads the first character of field 2, and the setter writes the character
		/// back as a one-character string.
		/// </summary>
		public override Char Status { get { return this.Fields[2][0]; } set { this.Fields[2] = value.ToString();} }
		
		public HazardItem(string[] fields) : base(fields, value_field:1, field_count:3, DictionaryType.Hazards)
		{
			this.wordType = (Word.WordTypes)this.Status;
		}

        /// <summary>
        /// Builds the three fields itself, leaving field 0 empty.
        /// </summary>
        public HazardItem(string value, Char status) : base( new string[]{ String.Empty, value, status.ToString()}, value_field:1, field_count:3, DictionaryType.Hazards)
        {
            this.wordType = (Word.WordTypes)this.Status;
        }

        public override string ToString()
        {
            var value = this.Value;

            var status_phrase = String.Empty;

            // Status '1' gives "has been reported", or "have been reported" when the value is
            // plural. Statuses not listed keep an empty phrase.
            switch (this.Status)
            {
                case '0':
                    break;

                case '1':
                    status_phrase = this.Value.IsPlural() ? "have" : "has";

                    status_phrase += " been reported";
                    break;

                case '2':
                    status_phrase = "is";
                    status_phrase += " NOT a valid State Abbreviation";

                    break;
            }

            switch (this.wordType)
            {
                case Word.WordTypes.SafeHazard:
                    status_phrase = " " + status_phrase;

                    break;

                default:
                    var type_val = this.wordType.ToString();

                    // For example, "X (T) has been reported"; an empty phrase still leaves a
                    // trailing space.
                    value = String.Concat(this.Value, " (", type_val, ") ", status_phrase);

                    break;
            }
            return value;
        }
    }
}
