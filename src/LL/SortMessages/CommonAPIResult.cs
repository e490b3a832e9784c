/*
 * Result codes for common API calls: OK is zero and every error is negative, from -100 downward.
 */
namespace SydaVan.LL.SortMessages {

    public enum CommonAPIResult {
        OK = 0,
        /// <summary>
        /// Errors count down by one from here; from -100 to -141 the names and numbers match
        /// SwiftCmdResult.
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
        /// -142 is AlreadyRunning here but MailmarkIniNotFound in SwiftCmdResult. The next member
        /// is -147, so -143 to -146 have no name here and a cast from those numbers yields an
        /// unnamed value.
        /// </summary>
        AlreadyRunning = -142,
        MMbatchRefTooLong = -147,
        MMbatchRefEmpty = -148,


    }
}
