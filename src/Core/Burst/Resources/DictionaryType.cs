/*
 * Numbers the kinds of dictionary used by the burst code. Members are grouped into blocks that
 * start at offsets from DictionaryTypeBoundarys, so each group keeps its own numeric range: base
 * dictionaries around Base, UK dictionaries from UK upwards, and internet data from Internet.
 * Kinds with no table sit at fixed numbers from 1000. UK and Internet are derived from Base, so
 * changing Base shifts every derived member together, while Test, Macro, Undefined and User keep
 * their literal values.
 */
namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// With Base = 1, UK = 100 and Internet = 200, None is -5, SalutRules -4, NameBase -1, Hazards
    /// 0, MissSpell 1 and Abbreviations 12.
    /// </summary>
    public enum DictionaryType
    {
        //Neg
        None = (int)DictionaryTypeBoundarys.Base - 6,
        SalutRules = (int)DictionaryTypeBoundarys.Base - 5,
        Styling = (int)DictionaryTypeBoundarys.Base - 4,
        SocStat = (int)DictionaryTypeBoundarys.Base - 3,
        NameBase = (int)DictionaryTypeBoundarys.Base - 2,
        //Base Dictionaries
        Hazards = (int)DictionaryTypeBoundarys.Base - 1,
        /// <summary>
        /// MissSpell is the only member equal to Base itself; base offsets must stay below +99 to
        /// remain under the first UK value.
        /// </summary>
        MissSpell = (int)DictionaryTypeBoundarys.Base,
        Affix = (int)DictionaryTypeBoundarys.Base + 1,
        Forename = (int)DictionaryTypeBoundarys.Base + 2,
        Noise = (int)DictionaryTypeBoundarys.Base + 3,
        And = (int)DictionaryTypeBoundarys.Base + 4,
        Title = (int)DictionaryTypeBoundarys.Base + 5,
        TitleInformation = (int)DictionaryTypeBoundarys.Base + 6,
        Preposition = (int)DictionaryTypeBoundarys.Base + 7,
        Territory = (int)DictionaryTypeBoundarys.Base + 8,
        Surname = (int)DictionaryTypeBoundarys.Base + 9,
        Contentious = (int)DictionaryTypeBoundarys.Base + 10,
        Abbreviations = (int)DictionaryTypeBoundarys.Base + 11,
        //UK Dicitonaries
        Country = (int)DictionaryTypeBoundarys.UK + 2,
        CountrySpecificInformation = (int)DictionaryTypeBoundarys.UK + 3,
        UKAreaInfomation = (int)DictionaryTypeBoundarys.UK + 4,
        UKBlockInfomation = (int)DictionaryTypeBoundarys.UK + 5,
        UKBuildingInfomation = (int)DictionaryTypeBoundarys.UK + 6,
        UKCompanyInfomation = (int)DictionaryTypeBoundarys.UK + 7,
        UKCompassInfomation = (int)DictionaryTypeBoundarys.UK + 8,
        UKCountyInfomation = (int)DictionaryTypeBoundarys.UK + 9,
        UKDepartmentInfomation = (int)DictionaryTypeBoundarys.UK + 10,
        UKDirectionalInfomation = (int)DictionaryTypeBoundarys.UK + 11,
        UKEstateInfomation = (int)DictionaryTypeBoundarys.UK + 12,
        UKFlatInfomation = (int)DictionaryTypeBoundarys.UK + 13,
        UKFloorInfomation = (int)DictionaryTypeBoundarys.UK + 14,
        UKHouseNumberInfomation = (int)DictionaryTypeBoundarys.UK + 15,
        UKIndustrialDictionary = (int)DictionaryTypeBoundarys.UK + 16,
        UKInstitutionalDictionary = (int)DictionaryTypeBoundarys.UK + 17,
        UKJobTitleDictionary = (int)DictionaryTypeBoundarys.UK + 18,
        UKJoinLinesDictionary = (int)DictionaryTypeBoundarys.UK + 19,
        UKLettingsDictionary = (int)DictionaryTypeBoundarys.UK + 20,
        UKPOBoxDictionary = (int)DictionaryTypeBoundarys.UK + 21,
        UKProvinceDictionary = (int)DictionaryTypeBoundarys.UK + 22,
        UKShireEndingsDictionary = (int)DictionaryTypeBoundarys.UK + 23,
        UKSplitLinesDictionary = (int)DictionaryTypeBoundarys.UK + 24,
        UKTFareJoinDictionary = (int)DictionaryTypeBoundarys.UK + 25,
        UKTFareKnownDictionary = (int)DictionaryTypeBoundarys.UK + 26,
        UKTFareLeftDictionary = (int)DictionaryTypeBoundarys.UK + 27,
        UKTFareRightDictionary = (int)DictionaryTypeBoundarys.UK + 28,
        UKTokenClashDictionary = (int)DictionaryTypeBoundarys.UK + 29,
        UKTownEndingJoinDictionary = (int)DictionaryTypeBoundarys.UK + 30,
        UKTraceElementDictionary = (int)DictionaryTypeBoundarys.UK + 31,
        UKZIPExceptionDictionary = (int)DictionaryTypeBoundarys.UK + 32,
        UKZIPFormatsDictionary = (int)DictionaryTypeBoundarys.UK + 33,
        UKZIPTokensDictionary = (int)DictionaryTypeBoundarys.UK + 34,
        UKTown = (int)DictionaryTypeBoundarys.UK + 35,
        UKCoSign = (int)DictionaryTypeBoundarys.UK + 36,
        UKLevel1 = (int)DictionaryTypeBoundarys.UK + 37,
        UKCountryTraceElement = (int)DictionaryTypeBoundarys.UK + 38,
        UKNumericFormats = (int)DictionaryTypeBoundarys.UK + 39,
        UKCareOf = (int)DictionaryTypeBoundarys.UK + 40,
        UKC4 = (int)DictionaryTypeBoundarys.UK + 41,
        UKCompanyKnown = (int)DictionaryTypeBoundarys.UK + 42,
        UKTownFinder = (int)DictionaryTypeBoundarys.UK + 43,
        UKAlias = (int)DictionaryTypeBoundarys.UK + 44,
        UKAnd = (int)DictionaryTypeBoundarys.UK + 45,
        UKCountryTracePostcode = (int)DictionaryTypeBoundarys.UK + 46,
        UKBFPO = (int)DictionaryTypeBoundarys.UK + 47,
        UKRoomInformation = (int)DictionaryTypeBoundarys.UK + 48,
        UKCompanyEndingDictionary = (int)DictionaryTypeBoundarys.UK + 49,
        UKOrganications = (int)DictionaryTypeBoundarys.UK + 50,
        UKOrganicationsLowercase = (int)DictionaryTypeBoundarys.UK + 51,
        /// <summary>
        /// UKRule at +99 is 199, the last value below Internet; an offset of 100 or more would give
        /// the same value as TLD.
        /// </summary>
        UKRule = (int)DictionaryTypeBoundarys.UK + 99,    
        //Internet Data
        TLD = (int)DictionaryTypeBoundarys.Internet,
        Domain = (int)DictionaryTypeBoundarys.Internet + 1,
        //Test
        Test = 1000,
        //Kinds with no table of their own
        Macro = 1001,
        Undefined = 1002,
        User = 1003,
    }
    /// <summary>
    /// Block starts for DictionaryType. UK is Base + 99 and Internet is UK + 100, so with Base = 1
    /// the boundaries are 1, 100 and 200.
    /// </summary>
    public enum DictionaryTypeBoundarys
    {
        Base = 1,
        UK = Base + 99,
        Internet = UK + 100
    }
}
