/*
 * Result codes for a sort command. OK is zero and every other member is negative, gathering sort
 * outcomes (-1 to -23) and API errors (-100 to -151) in one numeric space.
 */
namespace SydaVan.LL.SortMessages {

    public enum SwiftCmdResult {
        OK = 0,
        /// <summary>
        /// -1 to -4 carry the same names and numbers as in CygnusSortResult.
        /// </summary>
        AbandonSortation = -1,
        Exception = -2,
        ConversionError = -3,
        Undefined = -4,
        /// <summary>
        /// From here to -23 the names match the positive codes of CygnusSortResult. A code c there
        /// is -(c + 4) here, so PenetrationTooLow is 10 there and -14 here.
        /// </summary>
        InvalidServiceLevel = -5,
        InvalidMinimumSelection = -6,
        InvalidItemWeight = -7,
        InputFileDoesNotExist = -8,
        NoInputFiles = -9,
        InsufficientVolume = -10,
        InvalidMailsort = -11,
        BelowMinimumPostcodeLevel = -12,
        SuspectMailsort = -13,
        PenetrationTooLow = -14,
        NoSortKeysDefined = -15,
        InvalidSortKeyElement = -16,
        UserInterruption = -17,
        ExcessiveSortKey = -18,
        WalksortUnlicensed = -19,
        CBCLevelPreWarning = -20,
        RejectLevelBreached = -21,
        TrayCriteriaNotMet = -22,
        SeedsNotIncluded = -23,
        /// <summary>
        /// -24 to -99 are unused. From -100 to -141 the names and numbers match CommonAPIResult.
        /// </summary>
        UndefinedError = -100,
        UserOptionsNotFound = -101,
        ErrorInOptions = -102,
        XMLparameterFileNotDefined = -103,
        SystemSettingsNotFound = -104,
        FixedWidthReadError = -105,
        FieldCountConflictException = -106,
        FlatFixedRecordSizeInvalidException = -107,
        MultipleInputException = -108,
        LogFileError = -109,
        AutomationNotPermitted = -110,
        SortNotPermitted = -111,
        SortCancelledByUser = -112,
        ServiceNotPermitted = -113,
        DSAreferenceMissing = -114,
        InvalidFileRootChar = -115,
        InvalidClientChar = -116,
        InvalidProjectChar = -117,
        InvalidMailRefChar = -118,
        MailRefMissing = -119,
        ExpiredCollectionDate = -120,
        InputsExceeded = -121,
        NoAddressFields = -122,
        NoPostcodeFields = -123,
        NoTownFields = -124,
        FieldNameError = -125,
        ValidationError = -126,
        FileDeleteError = -127,
        RecordCountError = -128,
        UpdatesRunning = -129,
        InvalidAccountNumber = -130,
        RoyalMailOnlyOption = -131,
        OptionLengthExceeded = -132,
        InvalidSetting = -133,
        NullArgument = -134,
        NullUserOptions = -135,
        SettingNotPermitted = -136,
        CollectionDateError = -137,
        InputDirectoryDoesNotExist = -138,
        UnicodeData = -139,
        InvalidDirectoryChar = -140,
        DirectoryNotFound = -141,
        /// <summary>
        /// -142 means MailmarkIniNotFound here but AlreadyRunning in CommonAPIResult. -143 to -146
        /// exist only here, and -147 and -148 agree in both enums again.
        /// </summary>
        MailmarkIniNotFound = -142,
        NoMailmarkReturnPostcode = -143,
        InvalidSCID = -144,
        InvalidPostcode = -145,
        MailmarkTruncation = -146,
        MMbatchRefTooLong = -147,
        /// <summary>
        /// Three more members follow, at -149, -150 and -151, written with leading commas.
        /// </summary>
        MMbatchRefEmpty = -148
        ,InvalidWhistlPO = -149
        ,InvalidWhistlDummyID = -150
        ,ServiceObsolete = -151

    }
}
