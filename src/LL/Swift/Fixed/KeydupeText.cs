/*
 * Collects the fixed token, progress texts, phase names and error messages for key-duplicate
 * processing as static readonly strings. Several are composite format strings, and the caller's
 * string.Format arguments must match their placeholders.
 */
using System.Linq;
using System.Windows.Forms;

namespace SydaVan.LL.Swift.Fixed
{
    public class KeydupeText
    {

        public static readonly string keydupeToken = "#KEYDUPE#";

        // Keydupe phases for output
        public static readonly string keydupeUniquesAndSelects = "Separating uniques and selects...";
        /// <summary>
        /// string.Format with 120 gives "Output unique records...", a new line, a tab, "= 120
        /// uniques" and a closing new line. The drops text below works the same way.
        /// </summary>
        public static readonly string keydupeUniques = "Output unique records...\n\t= {0} uniques\n";
        public static readonly string keydupeSelectsAndDrops = "Separating selects and duplicates...";
        public static readonly string keydupeDrops = "Output duplicate records...\n\t= {0} drops\n";
        /// <summary>
        /// Fifteen phase names in a fixed order, so code that looks up a phase by index depends on
        /// this order. readonly only fixes the array reference; the elements themselves can still
        /// be reassigned.
        /// </summary>
        public static readonly string[] keydupePhaseDescripions = 
        {
            "CreateKeydupeFields",
            "PreProcessKeydups",
            "GenerateInstructions",
            "Sort input out file",
            "ProcessKeydups",
            "OutputKeydupeStats",
            "CreateOutputFilesForKeydups",
            "ProcessOutputFiles",
            "Sorting keydupe output",
            "CreateOutputFilesForSelects",
            "Keydupe extract selects",
            "Keydupe get record count",
            "Sort the keydupe df1",
            "Assigning directory",
            "Creating directory"
        };

        public static readonly string messageInstructingKeydupeDllToStopProcessing =
            "Instructing Keydupe DLL to stop processing...";

        public static readonly string messageErrorInSignalStatus = "Error in Signal status";

        public static readonly string messageInvalidKeydupeOutputs =
            "Invalid number of keydupe outputs, half inputs should be uniques and half - drops.";
        public static readonly string messageGeneratingDbfWithKeys = "Generating DBF to KD with keys";
        public static readonly string messageGeneratingDbfForNameAndClientId =
            "Generating DBF of input comingfrom Name and Client processing to be feed into KD";
        /// <summary>
        /// This message and the next each take one argument in {0}.
        /// </summary>
        public static readonly string messageFailedOnRecordX = "Failed on record {0}";
        public static readonly string messageGeneratedInputDbfToKeydupe =
            "Generated input dbf file for keydupe program: {0}";
        public static readonly string messageUnexpectedCygnusKeyDupeResult =
            "Unexpected return value from CygnusKeyDupe.Utilities.KeyDupe";
        public static readonly string messageUnexpectedExceptionInKeydupeDll =
            "Unexpected exception in KeyDupe dll: {0}";
        public static readonly string messageErrorProcessingKeydupe =
            "Error processing keydupe: {0}";
        public static readonly string messageInsertingOutputRecordsToProjectDatabase = "Inserting output records into project database in batches of {0}";

        /// <summary>
        /// Takes three arguments in the order uniques, drops, totals. Passing fewer than three
        /// makes string.Format throw FormatException.
        /// </summary>
        public static readonly string messageOutputsDefinedForKeydupe =
            "Outputs defined for keydupe...\n\t= {0} uniques\n\t= {1} drops\n\t= {2} totals";
        /// <summary>
        /// {0} is filled with the module id.
        /// </summary>
        public static readonly string messageUnexpectedDataInModuleWitId = "Unexpected data in module with id={0}";
        public static readonly string messageMainOutputName = "Main Output";
        public static readonly string messageRestOutputName = "Rest Output";
    }
}
