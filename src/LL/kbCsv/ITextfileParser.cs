/*
 * Contract for a text file reader that returns each record as an array of strings, with settable
 * separator, qualifier and leading and trailing whitespace rules.
 */
namespace SydaVan.LL.kbCsv
{
	public interface ITextfileParser
	{
		#region Public Properties (6) 

		bool HasMoreRecords { get; }
		bool PassedFirstRecord { get; set; }
		bool PreserveLeadingWhiteSpace { get; set; }
		bool PreserveTrailingWhiteSpace { get; set; }
        char ValueSeparator { get; set; }
        char ValuesQualifier { get; set; }

        #endregion Public Properties 

        #region Public Methods (4) 

        void Close();
		bool SkipRecord();
		string[] ParseHeaderRecord();
		/// <summary>
		/// A parsed record needs a HeaderRecord, while ParseHeaderRecord itself returns only a
		/// string array.
		/// </summary>
		string[] ParseRecord(HeaderRecord header);		

		#endregion Public Methods 
	}
}
