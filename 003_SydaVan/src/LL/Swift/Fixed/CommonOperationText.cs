/*
 * Gathers the text used around running an operation into static readonly strings. Each string is
 * read once from StringTable by a fixed integer key when the class is initialized, so every caller
 * shares the same looked-up values instead of calling Lookup itself. The fields are independent:
 * nothing here combines, formats or checks them. If any one lookup throws during type
 * initialization, the whole class stays unusable for the rest of the application domain.
 */
namespace SydaVan.LL.Swift.Fixed
{
    public class CommonOperationText
    {
		/// <summary>
		/// The keys are neither ascending nor contiguous, so the key for a new entry cannot be
		/// inferred from the field before it or after it.
		/// </summary>
		public static readonly string messageCurrentOperationVersionInstanceIsNull = StringTable.Lookup(97468);
		public static readonly string messageContextIsNull = StringTable.Lookup(97885);
		public static readonly string messageOperationVersionInstanceIsNull = StringTable.Lookup(97896);
		public static readonly string messageStartingToRunNamedProcess = StringTable.Lookup(97923);
		public static readonly string messageMailsortCodeDllRegisterInstance = StringTable.Lookup(97975);
		public static readonly string messageMailsortCodeRegisterParamsForInstance = StringTable.Lookup(98094);
		public static readonly string messageMailsortCodeDllStructureChanges = StringTable.Lookup(94439);
		public static readonly string messageMailsortCodeDllRegisterStructure = StringTable.Lookup(97383);
		public static readonly string messageFromDllMessagePrefix = StringTable.Lookup(97294);
		public static readonly string messageErrorInLoop = StringTable.Lookup(98133);
		
		public static readonly string messageTagCouldNotBeFound = StringTable.Lookup(98139);
		
		public static readonly string xslTransformationFilePrefix = StringTable.Lookup(97809);
			
		public static readonly string messageDataLength = StringTable.Lookup(98210);
		
		public static readonly string messageClientName = StringTable.Lookup(98237);
		public static readonly string messageClientId = StringTable.Lookup(98112);
		public static readonly string messageJobDescription = StringTable.Lookup(94349);
		public static readonly string messageOperationName = StringTable.Lookup(94261);
		public static readonly string messageOperationId = StringTable.Lookup(94627);
		public static readonly string messageIniFilename = StringTable.Lookup(94643);
		public static readonly string messageJobDirectory = StringTable.Lookup(98174);
		public static readonly string messageInputFileNameAndGuid = StringTable.Lookup(98063);
		public static readonly string messageOutputFileNameAndGuid = StringTable.Lookup(97746);
		public static readonly string messageCompletedCancelled = StringTable.Lookup(97704);
		public static readonly string messageCompletedSuccessfullyIn = StringTable.Lookup(94535);

		/// <summary>
		/// The two token fields sit apart from the message fields, but they are loaded the same way
		/// and in the same type initialization as every message above.
		/// </summary>
		public static readonly string tokenInput = StringTable.Lookup(94552);
		public static readonly string tokenOutput = StringTable.Lookup(94491);
	}
}
