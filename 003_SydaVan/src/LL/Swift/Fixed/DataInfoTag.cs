namespace SydaVan.LL.Swift.Fixed
{
	public class DataInfoTag
	{
		/// <summary>
		/// FileEnums.DataInfoTags declares fields with these same names but different keys, so the
		/// two classes are not interchangeable.
		/// </summary>
		public static readonly string tag_FILE_TYPE = StringTable.Lookup(92154);
		public static readonly string tag_FILENAME = StringTable.Lookup(96324);
		public static readonly string tag_FILE_FORMAT = StringTable.Lookup(96366);
		public static readonly string tag_DELIMITER = StringTable.Lookup(91969);
		public static readonly string tag_SEPARATOR = StringTable.Lookup(91979);
		public static readonly string tag_FIELD = StringTable.Lookup(91950);
		public static readonly string tag_LENGTH = StringTable.Lookup(91912);
		public static readonly string tag_SQL_QUERY = StringTable.Lookup(91958);
		public static readonly string tag_FILEPATH = StringTable.Lookup(91911);
		public static readonly string tag_STORED_PROCEDURE = StringTable.Lookup(91933);
		public static readonly string tag_TABLE = StringTable.Lookup(91927);
	}
}
