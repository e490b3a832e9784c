/*
 * Names a structure field and an offset into it. The mapping code adds Offset to the field's
 * address and, unless a subclass supplies a length, subtracts it from the field's length.
 */
using System;

namespace SydaVan.IO.Columns.LegacyFields 
{
    /// <summary>
    /// Summary description for Source.
    /// </summary>
	[Serializable()]
	public class Source 
	{
		internal string _field = null;

        /// <summary>The structure field's name under another name.</summary>
        [System.Xml.Serialization.XmlIgnore]
        public string Text
        {
            get { return Field; }
        }

        public string Field
        {
            get
            {
                return _field;
            }
            set
            {
                _field = value;
            }
        }

        /// <summary>
        /// Zero by default, so a transfer without an offset starts at the field's first character.
        /// </summary>
        internal int _offset = 0;

        public int Offset
        {
            get
            {
                return _offset;
            }
            set
            {
                _offset = value;
            }
        }
	}
}
