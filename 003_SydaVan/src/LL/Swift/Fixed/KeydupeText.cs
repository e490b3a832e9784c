/*
 * Read-only static strings that callers reach through the class name: a token, four phase labels,
 * an array of phase descriptions and a set of status and error messages. Each field is static
 * readonly, so only a declaration initializer or a static constructor of this class can assign it.
 * Every reader then sees the same shared value.
 */
namespace SydaVan.LL.Swift.Fixed
{
    /// <summary>
    /// Summary description for KeydupeText.
    /// </summary>
    public class KeydupeText
    {
        public static readonly string keydupeToken                                    ;
        public static readonly string keydupeUniquesAndSelects                        ;
        public static readonly string keydupeUniques                                  ;
        public static readonly string keydupeSelectsAndDrops                          ;
        public static readonly string keydupeDrops                                    ;
        /// <summary>
        /// Only the array reference is readonly, not its elements. Any code can replace an entry in
        /// place, and every later reader sees the change.
        /// </summary>
        public static readonly string[] keydupePhaseDescripions                       ;
        public static readonly string messageInstructingKeydupeDllToStopProcessing    ;
        public static readonly string messageErrorInSignalStatus                      ;
        public static readonly string messageInvalidKeydupeOutputs                    ;
        public static readonly string messageGeneratingDbfWithKeys                    ;
        public static readonly string messageGeneratingDbfForNameAndClientId          ;
        public static readonly string messageFailedOnRecordX                          ;
        public static readonly string messageGeneratedInputDbfToKeydupe               ;
        public static readonly string messageUnexpectedCygnusKeyDupeResult            ;
        public static readonly string messageUnexpectedExceptionInKeydupeDll          ;
        public static readonly string messageErrorProcessingKeydupe                   ;
        public static readonly string messageInsertingOutputRecordsToProjectDatabase  ;
        public static readonly string messageOutputsDefinedForKeydupe                 ;
        public static readonly string messageUnexpectedDataInModuleWitId              ;
        public static readonly string messageMainOutputName                           ;
        public static readonly string messageRestOutputName                           ;
    }
}
