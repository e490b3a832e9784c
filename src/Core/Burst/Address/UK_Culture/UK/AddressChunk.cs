namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    /// <summary>
    /// One part of an address being formatted (organisation, thoroughfare, postcode …), with its type.
    /// </summary>
    public class AddressChunk
    {
        public enum ChunkType
        {
            Org,
            Dept,
            POBox,
            Extras,
            SubBuildingName,
            BuildingName,
            BuildingNumber,
            DeptTfare,
            TFare,
            DDLocality,
            DLocality,
            Towm,
            County,
            PostCode,
            Country,
            Punctuation
        }

        public string Value;
        public ChunkType Type;

        public AddressChunk(string value, ChunkType type)
        {
            Value = value;
            Type = type;
        }

        public int Length
        {
            get { return Value.Length; }
        }

        /// <summary>
        /// A chunk that is one whole token (no space), such as "12" or "A".
        /// </summary>
        public bool Valid()
        {
            return !string.IsNullOrEmpty(Value) && Value.IndexOf(' ') < 0;
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
