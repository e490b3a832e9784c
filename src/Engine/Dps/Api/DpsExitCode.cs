namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// Result of a DPS run. The first six numbers are those of BaseExitCode, which
    /// BaseExitConverter casts to this type.
    /// </summary>
    public enum DpsExitCode
    {
        Success = 0,
        InputFileFieldConflict = 1,
        InputFileIOException = 2,
        InputFileMissing = 3,
        InputFormatInvalid = 4,
        UserCancelled = 5,
        /// <summary>
        /// From here on, each value is one more than the previous: CancelledByUser is 6,
        /// SystemSettingsMissing 8 and UserParameterFileError 11. Inserting or reordering a member
        /// renumbers every later exit code that callers see.
        /// </summary>
        CancelledByUser,
        FixedWidthRecordSizeConflict,
        SystemSettingsMissing,
        NoParametersDefined,
        UserParameterFileMissing,
        UserParameterFileError,
        LogFileError,
        Unlicensed,
        LicenceExpired,
        LicenceNotGenuine,
        NoLease,
        AutomationNotLicensed,
        OdbcNotLicencesed,
        NoInput,
        InvalidCharacterInFileRoot,
        InvalidCharacterInClientDescription,
        InvalidChacterInProjectId,
        BurstDatabaseNotFound,
        InterimDbAlreadyExists,
        OutputAlreadyExists,
        SystemFieldNotSpecified,
        MergedOutputFileAlreadyExists,
        MergedUnmatchedOutputFileAlreadyExists,
        ErrorWritingToSQLiteDatabase,
        UnexpectedErrorInBatchProcessor
    }
}
