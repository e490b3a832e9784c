namespace SydaVan.LL.Swift.Fixed
{
	public class Fixed
	{
        #region FILE EXTENSIONS
        public static readonly string clientFieldToken = StringTable.Lookup(93261);
        /// <summary>
        /// suppliedFieldToken and tag_Supplied further down are both looked up with key 93236, so
        /// changing the key of one without the other makes the two values diverge.
        /// </summary>
        public static readonly string suppliedFieldToken = StringTable.Lookup(93236);
        public static readonly string paramsToken = StringTable.Lookup(93622);
        public static readonly string iniExtension = StringTable.Lookup(91833);
        public static readonly string xmlExtension = StringTable.Lookup(91718);
        public static readonly string xslExtension = StringTable.Lookup(91778);
        #endregion

        #region MANIFEST XML SCHEMA
        #region  TAGS
        /// <summary>
        /// The blank-line groups of tags below are only visual; the code enforces no nesting or
        /// grouping between them.
        /// </summary>
        public static readonly string tag_INPUTDEFINITIONSROOT = StringTable.Lookup(91791);
		
		public static readonly string tag_OUTPUT = StringTable.Lookup(91887);
		public static readonly string tag_ID = StringTable.Lookup(91894);
		public static readonly string tag_NAME = StringTable.Lookup(91672);
		public static readonly string tag_QTY = StringTable.Lookup(91685);
		public static readonly string tag_ROOT = StringTable.Lookup(93441);
		public static readonly string tag_OUTPUTS = StringTable.Lookup(93463);

		public static readonly string tag_MODULE = StringTable.Lookup(93268);
		public static readonly string tag_DBID = StringTable.Lookup(93267);
		public static readonly string tag_TOKEN = StringTable.Lookup(91816);
		public static readonly string tag_MODULEDATA = StringTable.Lookup(91830);

		public static readonly string tag_COMMENTS = StringTable.Lookup(93310);
		public static readonly string tag_COMMENT = StringTable.Lookup(93201);

		public static readonly string tag_INPUT = StringTable.Lookup(93531);
		public static readonly string tag_ORDER = StringTable.Lookup(93537);
		public static readonly string tag_TYPE = StringTable.Lookup(91668);
		public static readonly string tag_INPUTS = StringTable.Lookup(91665);

		/// <summary>
		/// tag_FILEPATH here uses key 91871, while DataInfoTag.tag_FILEPATH uses 91911, so the two
		/// same-named fields are separate lookups.
		/// </summary>
		public static readonly string tag_FILEPATH = StringTable.Lookup(91871);
		public static readonly string tag_FORMAT = StringTable.Lookup(91872);

		public static readonly string tag_HEADER = StringTable.Lookup(93557);
		public static readonly string tag_USER = StringTable.Lookup(93560);
		public static readonly string tag_PWD = StringTable.Lookup(93636);
		public static readonly string tag_TABLE = StringTable.Lookup(93645);
		public static readonly string tag_SEPARATOR = StringTable.Lookup(93629);
		public static readonly string tag_DELIMITER = StringTable.Lookup(93511);

		public static readonly string tag_FIELDS = StringTable.Lookup(93209);
		public static readonly string tag_FIELD = StringTable.Lookup(93216);
		public static readonly string tag_LEN = StringTable.Lookup(91694);
		public static readonly string tag_DESCRIPTION = StringTable.Lookup(91690);
		public static readonly string tag_GROUP = StringTable.Lookup(93230);
		/// <summary>
		/// Unlike its neighbours, tag_Supplied is in mixed case, and it shares key 93236 with
		/// suppliedFieldToken.
		/// </summary>
		public static readonly string tag_Supplied = StringTable.Lookup(93236);
		public static readonly string tag_ORIGINAL = StringTable.Lookup(91715);
		public static readonly string tag_POSSRECORDSIZES = StringTable.Lookup(91768);
		public static readonly string tag_RECORDSIZE = StringTable.Lookup(93648);
		public static readonly string tag_SELECTEDRECORDSIZE = StringTable.Lookup(93665);
		public static readonly string tag_OUTCOME = StringTable.Lookup(91889);
		public static readonly string tag_QUESTION = StringTable.Lookup(91897);
		public static readonly string tag_RESULT = StringTable.Lookup(91800);
		public static readonly string tag_OUTCOMES = StringTable.Lookup(91815);
		#endregion
		#endregion
	}
}
