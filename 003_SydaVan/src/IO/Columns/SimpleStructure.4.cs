/*
 * Reports whether a column name is one of nine fixed names, matched case-sensitively; the mapping
 * code looks such columns up under a question-mark prefix.
 */
namespace SydaVan.IO.Columns 
{
    /// <summary>
    /// Summary description for CygnusHashField.
    /// </summary>
    public partial class SimpleStructure 
	{
		public static bool CygnusHashField(string fieldName) 
		{
			if (fieldName == "RecNum" || fieldName == "RunNum" || fieldName == "SortNum" || fieldName == "Match" || fieldName == "Hash" || fieldName == "Sequence" || fieldName == "Swiftcode" || fieldName == "RPSEncode" || fieldName == "Barcode") 
				return true;
			else
				return false;
		}
	}
}
