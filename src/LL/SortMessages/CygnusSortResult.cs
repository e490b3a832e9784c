/*
 * Sort outcome codes: FinishedOk is zero, general failures are -1 to -4, and sort-specific
 * conditions count up from 1.
 */
namespace SydaVan.LL.SortMessages {

    public enum CygnusSortResult {
        Undefined = -4,
        ConversionError = -3,
        Exception = -2,
        AbandonSortation = -1,
        FinishedOk = 0,

        /// <summary>
        /// Later members take 2, 3 and so on up to SeedsNotIncluded at 19. Code c here corresponds
        /// to -(c + 4) in SwiftCmdResult, so PenetrationTooLow is 10 here and -14 there.
        /// </summary>
        InvalidServiceLevel = 1,
        InvalidMinimumSelection,
        InvalidItemWeight,
        InputFileDoesNotExist,
        NoInputFiles,
        InsufficientVolume,
        InvalidMailsort,
        BelowMinimumPostcodeLevel,
        SuspectMailsort,
        PenetrationTooLow,
        NoSortKeysDefined,
        InvalidSortKeyElement,
        UserInterruption,
        ExcessiveSortKey,
        WalksortUnlicensed,
        CBCLevelPreWarning,
        RejectLevelBreached,
        TrayCriteriaNotMet,
        SeedsNotIncluded

    }
}
