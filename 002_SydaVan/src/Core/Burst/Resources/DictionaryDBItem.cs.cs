using System;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// Processing object
    /// </summary>
    public class DictionaryDBItem
    {
        /// <summary>
        /// ID of this item
        /// </summary>
        public virtual int ID { get { return int.Parse(this.Fields[0]); } }

        /// <summary>
        /// This item's value
        /// </summary>
        public string Value { get => this.Fields[this.KeyPosition]; }

        /// <summary>
        /// Status of this item
        /// </summary>
        public virtual char Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// When processing returns the 'tidied' value of the column
        /// </summary>
        public virtual string Tidied
        {
            get
            {
                return this.ValueNaturalCased;
            }
        }

        /// <summary>
        /// The columns, in order as they appear in the database
        /// </summary>
        public string[] Fields;

        /// <summary>
        /// The position of the 'value' within the search hierarchy
        /// </summary>
        internal int KeyPosition { get => keyPosition; }

        /// <summary>
        /// The value of the first column in the item, natural cased
        /// </summary>
        public string ValueNaturalCased;

        /// <summary>
        /// The value of the first column in the item, upped cased
        /// </summary>
        public string ValueUpperCased;

        /// <summary>
        /// Whether this item should have the style part of name processing applied to it
        /// </summary>
        public bool IgnoreStyle = false;

        /// <summary>
        /// The dictionary contained within this one
        /// </summary>
        public ResourceDictionary NextItems;
        int keyPosition, fieldsLength;

        char m_status;

        /// <summary>
        /// The name token is the word type cast to a char.
        /// </summary>
        public char NameToken { get => (char)wordType; }
        public char AddressToken { get => addressToken; }
        internal DictionaryType ItemType { get => ourType; }

        internal SydaVan.Core.Burst.Name.Word.WordTypes wordType;
        internal char addressToken;
        internal DictionaryDBItem parentItem;
        internal DictionaryDBSet dbSet;
        DictionaryType ourType;


        public DictionaryDBItem(string[] fields, int keyPosition, int fieldsLength, DictionaryType type)
        {
            // The column count must match exactly; Value and ID index into Fields, so a short row
            // would otherwise fail later with an index error.
            bool condition = fields.Length != fieldsLength;

            if (condition)
                throw new ArgumentException();

            this.keyPosition = keyPosition;
            this.ourType = type;
            this.fieldsLength = fieldsLength;
            // Every item starts with an empty child dictionary of its own type, so NextItems is
            // never null after this constructor.
            NextItems = ResourceDictionary.emptyResource(type);
            this.Fields = fields;

            // Person names and territories use name-style capitalisation; every other dictionary
            // type uses key-style capitalisation.
            bool condition2 = type == DictionaryType.Forename || type == DictionaryType.Surname || type == DictionaryType.Territory;
            if (condition2)
            {
                ValueNaturalCased = Value.ProduceCapitalisedNameToken();
            }
            else
            {
                ValueNaturalCased = Value.ProduceCapitalisedKeyToken();
            }

            // The upper-cased copy is fixed at construction; replacing Fields afterwards leaves
            // ValueNaturalCased and ValueUpperCased describing the old key.
            ValueUpperCased = Value.ToUpper();
        }

        public DictionaryDBItem(string[] fields, int keyPosition, int fieldsLength, DictionaryDBItem Parent, DictionaryType type) : this(fields, keyPosition, fieldsLength, type)
        {
            parentItem = Parent;
        }

        /// <summary>
        /// This constructor sets no fields, so ID, Value and the cased values are unusable until
        /// Fields and the key position are supplied.
        /// </summary>
        public DictionaryDBItem()
        {
        }

        /// <summary>
        /// A null item converts to a null string instead of throwing.
        /// </summary>
        public static implicit operator string(DictionaryDBItem item)
        {
            return (item != null) ? item.Value : null;
        }
    }
}
