namespace SydaVan.LL.SimpleFileAnalysis
{
    /// <summary>
    /// Outcome of analysing one source, carried in SomeStruct.AnalysisResult.
    /// </summary>
    public enum FileAnalysisResult
    {
        AnalysedOK,
        Success,
        EmptyDataFile,
        ErrorInData,
        FieldOverMaxLength,
        IOError,
        TooManyFields,
        UnicodeData
    }
}
