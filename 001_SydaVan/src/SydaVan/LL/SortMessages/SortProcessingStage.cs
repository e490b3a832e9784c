/*
 * Numbers the stages a sort run reports, from -5 to 16. Numeric order does not mark completion:
 * CompletedOK is 9, yet members 10 to 16, UserCancelled among them, sit above it. A check such as
 * stage >= CompletedOK therefore does not single out a finished run.
 */
namespace SydaVan.LL.SortMessages
{
    // Status enums
    public enum SortProcessingStage
    {
        WaitingForAnotherSortToFinish = -5, // sort API waiting in queue
        GenerateMailsortCode = -4,
        LoadingPresort = -3,
        Presort = -2,
        GenerateDPS = -1,
        InitialisingEnvironment = 0,
        WeightAnalysis = 1,
        PopulateTable = 2,
        PreSortTableAdjustment = 3,
        SortRecords = 4,
        PostSortTableAdjustment = 5,
        GenerateOutput = 6,
        GenerateReports = 7,
        UpdateProjectDatabase = 8,
        CompletedOK = 9,
        FieldLengthAnalysis = 10,
        DeterminingDelimiter = 11,
        GetRecordCount = 12,
        AnalyseFormat = 13,
        UserCancelled = 14,                  // Cancel pressed
        BatchGeneratingDps = 15,
        AppendDps = 16
    }
}
