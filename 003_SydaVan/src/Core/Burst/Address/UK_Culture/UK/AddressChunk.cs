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

        public bool Valid()
        {
            return !string.IsNullOrEmpty(Value);
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
