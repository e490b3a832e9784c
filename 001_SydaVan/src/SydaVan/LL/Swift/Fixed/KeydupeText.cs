/*
 * Declares static read-only texts: a token, four names for combinations of uniques, selects and
 * drops, message strings and two output names. None has an initializer here.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class KeydupeText
    {
        public static readonly string keydupeToken;
        public static readonly string keydupeUniquesAndSelects;
        public static readonly string keydupeUniques;
        public static readonly string keydupeSelectsAndDrops;
        public static readonly string keydupeDrops;
        /// <summary>
        /// This is the only array here. readonly stops the array reference from being replaced but
        /// does not stop its elements from being changed, so any code holding it can alter the
        /// shared phase descriptions.
        /// </summary>
        public static readonly string[] keydupePhaseDescripions;
        public static readonly string messageInstructingKeydupeDllToStopProcessing;
        public static readonly string messageErrorInSignalStatus;
        public static readonly string messageInvalidKeydupeOutputs;
        public static readonly string messageGeneratingDbfWithKeys;
        public static readonly string messageGeneratingDbfForNameAndClientId;
        public static readonly string messageFailedOnRecordX;
        public static readonly string messageGeneratedInputDbfToKeydupe;
        public static readonly string messageUnexpectedCygnusKeyDupeResult;
        public static readonly string messageUnexpectedExceptionInKeydupeDll;
        public static readonly string messageErrorProcessingKeydupe;
        public static readonly string messageInsertingOutputRecordsToProjectDatabase;
        public static readonly string messageOutputsDefinedForKeydupe;
        public static readonly string messageUnexpectedDataInModuleWitId;
        public static readonly string messageMainOutputName;
        public static readonly string messageRestOutputName;
    }
}
