namespace SydaVan.Engine.Base
{
    /// <summary>
    /// Result of the shared input and output steps. BaseExitConverter casts it to DpsExitCode, so
    /// each member has the number of the DpsExitCode member of the same meaning.
    /// </summary>
    public enum BaseExitCode
    {
        Success = 0,
        FieldConflict = 1,
        InputFileIOException = 2,
        InputFileMissing = 3,
        InputFormatInvalid = 4,
        UserCancelled = 5
    }
}
