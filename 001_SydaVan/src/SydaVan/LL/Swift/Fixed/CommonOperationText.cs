/*
 * Collects fixed text strings: null-check messages, progress texts, a message prefix, format
 * templates, a file-name prefix and the tag names of a data section. All are static read-only, so
 * they are shared and cannot be reassigned after type initialisation.
 */
using System.Linq;

namespace SydaVan.LL.Swift.Fixed
{
    public class CommonOperationText
    {
        public static readonly string messageCurrentOperationVersionInstanceIsNull 
                      = "CurrentOperationVersionInstance is null";

        public static readonly string messageContextIsNull 
                      = "Context is null";

        public static readonly string messageOperationVersionInstanceIsNull 
                      = "OperationVersionInstance is null";

        /// <summary>
        /// {0} is a composite-format placeholder, so this text must go through string.Format with
        /// one argument; used as it stands, it prints the braces literally.
        /// </summary>
        public static readonly string messageStartingToRunNamedProcess 
                      = "Starting to run {0}";

        public static readonly string messageMailsortCodeDllRegisterInstance 
                      = "MailMarkDll register new instance";

        public static readonly string messageMailsortCodeRegisterParamsForInstance
                      = "MailMarkDll register params for instance";

        public static readonly string messageMailsortCodeDllStructureChanges 
                      = "MailMarkDll structure_changes";

        public static readonly string messageMailsortCodeDllRegisterStructure 
                      = "MailMarkDll register_structure";

        /// <summary>
        /// Ends in a space, so text appended directly after it stays separated.
        /// </summary>
        public static readonly string messageFromDllMessagePrefix 
                      = "(from DLL) ";


        /// <summary>
        /// Ends in a colon with no space, so any detail appended follows it directly.
        /// </summary>
        public static readonly string messageErrorInLoop 
                      = "ErrorInLoop:";

        /// <summary>
        /// Takes two arguments in order, {0} for the tag and {1} for the section; passing them the
        /// other way round swaps the words in the message.
        /// </summary>
        public static readonly string messageTagCouldNotBeFound 
                      = "{0} tag could not be found in {1} section";

        /// <summary>
        /// Has no separator or extension of its own.
        /// </summary>
        public static readonly string xslTransformationFilePrefix 
                      = "swift";

        #region Tags

        /// <summary>
        /// These tag names are camelCase, unlike the upper-case tags in Fixed, so any
        /// case-sensitive lookup must use exactly this spelling.
        /// </summary>
        public static readonly string messageDataLength            = "dataLength";
        public static readonly string messageClientName            = "clientName";
        public static readonly string messageClientId              = "clientId";
        public static readonly string messageJobDescription        = "jobDescription";
        public static readonly string messageOperationName         = "operationName";
        public static readonly string messageOperationId           = "operationId";

        public static readonly string messageIniFilename           = "iniFilename";
        public static readonly string messageJobDirectory          = "jobDirectory";
        public static readonly string messageInputFileNameAndGuid  = "inputFilenameAndGuid";
        public static readonly string messageOutputFileNameAndGuid = "outputFilenameAndGuid";


        #endregion

        public static readonly string messageCompletedCancelled 
                      = "Completed, Cancelled";

        /// <summary>
        /// {0} takes one argument when passed through string.Format.
        /// </summary>
        public static readonly string messageCompletedSuccessfullyIn 
                      = "Completed successfully in {0}";

        public static readonly string tokenInput 
                      = "Input";

        public static readonly string tokenOutput 
                      = "Output";

    }

}
