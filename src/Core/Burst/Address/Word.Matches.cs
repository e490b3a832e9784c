using System.Linq;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using UKMatch = SydaVan.Core.Burst.Address.UK_Culture.UK.Match;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// The members the UK culture calls on an address word that no piece defines: its dictionary
    /// tests (each the UK Match test of that kind), its neighbours and its codes.
    /// </summary>
    public partial class Word
    {
        internal char Char => PatternTypeCode;
        /// <summary>
        /// An empty word gives '\0' rather than an index error.
        /// </summary>
        internal char LastChar => Length == 0 ? '\0' : Text[Length - 1];
        internal string OriginalText => OriginalValue;
        internal Word GetNextWord() => Next;
        internal Word GetPreviousWord() => Previous;
        internal Base.Word getNext() => Next;
        /// <summary>
        /// The country argument is not used; the key is the word's text exactly as it stands.
        /// </summary>
        internal string GetTownKey(UKCountry country) => Text;
        internal Base.Word GetTrigramWord(int words) => Skip(words);
        /// <summary>
        /// PatternTypeCode is also Symbol, so after this call BuildTextFrom joins this word onto
        /// the word before it.
        /// </summary>
        internal void SetFinalTrigrams() => PatternTypeCode = '=';
        /// <summary>
        /// A punctuation word gives the next word past punctuation; any other word gives itself.
        /// </summary>
        internal Word TrimFormattingCharacters() => IsPunctuation ? (Word)GetNextSkipingPunctuation() : this;
        /// <summary>
        /// The type's integer value doubles as the element type, and no previous element is passed,
        /// so the result starts a new chain.
        /// </summary>
        internal Element FindInDictionary(DictionaryType type) => CreateElement(type, (int)type, null);
        /// <summary>
        /// Only a positive result from the And test counts as present.
        /// </summary>
        internal bool ExistsAnd() => UKMatch.And(this) > 0;

        internal int IsNumberFormat() => UKMatch.Numerics(this);
        internal int IsFlat() => UKMatch.Flat(this);
        internal int IsRoom() => UKMatch.Room(this);
        internal int IsTFareInKnown() => UKMatch.TFareKnown(this);
        internal int IsTFareRight() => UKMatch.TFareRight(this);
        internal int IsTFareLeft() => UKMatch.TFareLeft(this);
        internal int IsTown() => UKMatch.Town(this);
        /// <summary>
        /// IsPostTown tests the whole line, while IsTown and IsUKCity run the same single-word town
        /// test.
        /// </summary>
        internal int IsPostTown() => UKMatch.TownWholeLine(this);
        internal int IsUKCity() => UKMatch.Town(this);
        internal bool IsZipFormat() => UKMatch.Zip(this);
        /// <summary>
        /// IsZipToken and IsTrigramFormat make the same call. IsPostcodePart differs only in the
        /// last flag.
        /// </summary>
        internal int IsZipToken() => UKMatch.Zip(this, false, true) ? 1 : 0;
        internal int IsPostcode() => UKMatch.ZipWholeLine(this) ? 1 : 0;
        internal int IsPostcodePart() => UKMatch.Zip(this, false, false) ? 1 : 0;
        /// <summary>
        /// Only a Full postcode state counts. A partial format gives false.
        /// </summary>
        internal bool HasValidPostcode() => UKMatch.GetPostcodeFormatState(Text) == UKMatch.PostCodeStatus.Full;
        internal int IsTrigramFormat() => UKMatch.Zip(this, false, true) ? 1 : 0;
        internal int IsCompanyInformation() => UKMatch.Company(this);
        internal int IsCompany() => UKMatch.CompanyKnown(this);
        internal int IsCompanyEnding() => UKMatch.Company(this);
        internal int IsJobTitleDictionary() => UKMatch.JobTitle(this);
        internal int IsDepartmentInformation() => UKMatch.Department(this);
        internal int IsBuilding() => UKMatch.Building(this);
        internal int IsCourt() => UKMatch.Building(this);
        internal int IsIndustrial() => UKMatch.Industrial(this);
        internal int IsCountry() => UKMatch.Country(this);
        internal int IsCounty() => UKMatch.County(this);
        internal int IsCountyOr() => UKMatch.CountyWholeLine(this);
        internal int IsPOBox() => UKMatch.POBox(this);
        internal int IsPostOffice() => UKMatch.POBox(this);
        internal int IsName() => UKMatch.CareOf(this);
        internal int IsNotToRule() => UKMatch.TokenClash(this);
        internal int IsUkComment() => UKMatch.Lettings(this);
        internal int IsEmail() => Text.IndexOf('@') > 0 ? 1 : 0;
        internal int IsWebFormats() => Text.StartsWith("www.", System.StringComparison.OrdinalIgnoreCase) || Text.Contains("://") ? 1 : 0;
        /// <summary>
        /// Digits are counted anywhere in the text, so spaces and symbols are ignored. For example
        /// "01234 567890" has 11 digits and gives 1.
        /// </summary>
        internal int IsPhoneNumber() => Text.Count(char.IsDigit) >= 10 ? 1 : 0;
        /// <summary>
        /// The text must begin with "07", so a leading space or "+44" fails. It must also hold
        /// exactly 11 digits in all.
        /// </summary>
        internal int IsMobileNumber() => Text.StartsWith("07") && Text.Count(char.IsDigit) == 11 ? 1 : 0;
        /// <summary>
        /// This is the same test as IsPhoneNumber, so every phone number also passes as a fax
        /// number.
        /// </summary>
        internal int IsFaxNumber() => IsPhoneNumber();
        /// <summary>
        /// The "GB" prefix is case-sensitive. Exactly nine digits must follow it, though other
        /// characters may sit among them; "GB123456789" gives 1.
        /// </summary>
        internal int IsVat() => Text.StartsWith("GB") && Text.Skip(2).Count(char.IsDigit) == 9 ? 1 : 0;

        /// <summary>
        /// These Matches members repeat the matching Is* tests, so the two sets cannot give
        /// different results for the same word.
        /// </summary>
        internal int TFareRightMatches() => UKMatch.TFareRight(this);
        internal int TFareKnownMatches() => UKMatch.TFareKnown(this);
        internal int TFareLeftMatches() => UKMatch.TFareLeft(this);
        internal int BuildingMatches() => UKMatch.Building(this);
        internal int IndustrialMatches() => UKMatch.Industrial(this);
        internal int InstitutionalMatches() => UKMatch.Institution(this);
        internal int EstateMatches() => UKMatch.Estate(this);
        internal int PlaceMatches() => UKMatch.Town(this);
        internal int AreaMatches() => UKMatch.Area(this);
        internal int DirectionalMatches() => UKMatch.Directional(this);
        internal int CompassMatches() => UKMatch.Compass(this);
        internal int NumericFormatMatches() => UKMatch.Numerics(this);
    }
}
