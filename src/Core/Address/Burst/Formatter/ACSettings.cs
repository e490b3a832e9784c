using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Address.Burst.Formatter
{
    /// <summary>
    /// The formatter settings the address chunks are built with (Formatter.Settings converts to it).
    /// </summary>
    public class ACSettings
    {
        public bool SplitLines;
        public bool JoinLines;
        public bool DropDepartment;
        public bool DropExtras;
        public bool AllowCountryDrop;
        public bool AllowCountyDrop;
        public bool AllowLocailtyDrop;
        public bool RemoveProviceNoise;
        public bool OfficalStyling;
        public bool UppercasePostalTown;
        public bool RemoveMailingCountry;
        public Styling.CasingType Casing;

        public ACSettings(bool splitLines, bool joinLines, bool dropDepartment, bool dropExtras, bool allowCountryDrop, bool allowCountyDrop, bool allowLocailtyDrop)
        {
            SplitLines = splitLines;
            JoinLines = joinLines;
            DropDepartment = dropDepartment;
            DropExtras = dropExtras;
            AllowCountryDrop = allowCountryDrop;
            AllowCountyDrop = allowCountyDrop;
            AllowLocailtyDrop = allowLocailtyDrop;
        }
    }

    public static class ACSettingsExtensions
    {
        /// <summary>
        /// Makes a chunk of the given type from the text, cased by the settings (none: as supplied);
        /// the postcode keeps its capitals, the post town is upper-cased when the settings ask for it.
        /// </summary>
        public static AddressChunk GetChunk(this string text, AddressChunk.ChunkType type, ACSettings settings)
        {
            if (settings != null)
            {
                if (settings.Casing == Styling.CasingType.CleansedUpper || type == AddressChunk.ChunkType.PostCode
                    || (type == AddressChunk.ChunkType.Towm && settings.UppercasePostalTown))
                    text = text.ToUpper();
                else if (settings.Casing == Styling.CasingType.CleansedNatural)
                    text = text.AddressCase();
            }
            return new AddressChunk(text, type);
        }
    }
}
