/*
 * Stage numbers for a sort, spread over three ranges: -5 to -1 for waiting and preliminary steps,
 * 0 to 9 for initialising through completion, and 10 to 16 for analysis, cancellation and batch
 * DPS stages.
 */
namespace SydaVan.LL.SortMessages {

    /// <summary>
    /// Indicates which stage the sort is currently executing.
    /// </summary>
    public enum SortProcessingStage {

        #region Waiting for another sort to finish

        /// <summary>
        /// The sort process is waiting for another sort to finish! wait till it's finished...
        /// </summary>
        WaitingForAnotherSortToFinish = -5,

        #endregion
        #region Generate Mailsort Code

        GenerateMailsortCode = -4,

        #endregion

        #region load presort

        LoadingPresort = -3,

        #endregion

        #region Presort

        Presort = -2,

        #endregion

        #region Generate DPS

        GenerateDPS = -1,

        #endregion

        #region Initialising Environment stage

        InitialisingEnvironment = 0,

        #endregion

        #region Weight Analysis Stage

        WeightAnalysis = 1,

        #endregion

        #region Populate Table Stage

        PopulateTable = 2,

        #endregion

        #region PreSortTableAdjustment Stage

        PreSortTableAdjustment = 3,

        #endregion

        #region Sorting Records

        SortRecords = 4,

        #endregion

        #region PostSortTableAdjustment Stage

        PostSortTableAdjustment = 5,

        #endregion

        #region GenerateOutput Stage

        GenerateOutput = 6,

        #endregion

        #region GenerateReport Stage

        GenerateReports = 7,

        #endregion

        /// <summary>
        /// Has no region of its own and lies between GenerateReports (7) and CompletedOK (9) by
        /// value.
        /// </summary>
        UpdateProjectDatabase = 8,

        #region CompletedOK Stage

        /// <summary>
        /// CompletedOK is 9 but is not the highest value, so a comparison such as stage &gt;=
        /// CompletedOK also matches FieldLengthAnalysis through AppendDps (10 to 16).
        /// </summary>
        CompletedOK = 9,

        #endregion

        #region Load stage

        FieldLengthAnalysis = 10,

        #endregion

        #region Determining Delimiter
        
        DeterminingDelimiter = 11,
        
        #endregion

        #region PopulateTable Stage 2

        /// <summary>
        /// Filed under a region titled PopulateTable Stage 2, although its value is 12 and
        /// PopulateTable is 2.
        /// </summary>
        GetRecordCount = 12,

        #endregion

        #region AnalysingFormat

        AnalyseFormat = 13,

        #endregion
        #region UserCancelled

        UserCancelled = 14,

        #endregion

        BatchGeneratingDps = 15,
        AppendDps = 16

    }

}
