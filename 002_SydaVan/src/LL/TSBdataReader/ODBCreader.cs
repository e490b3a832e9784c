using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Threading.Tasks;

namespace SydaVan.LL.TSBdataReader
{
	/// <summary>
	/// This class takes an odbcDefinition and reads data, and turns it into Datarecords.
	/// </summary>
	public class ODBCreader
	{
		private ODBCDefinition _odbcDefinition;
		private SqlReader _sqlReader;
		private CysalinXmlReader _xmlReader;
		private HeaderRecord _headerRecord;

		private TSBSQLiteReader _slReader;
		private CYSALINMySqlReader _mySqlReader;

		/// <summary>
		/// Defaults to true. Only CheckForUnicodeData consults it to skip work; GetAsDataTable
		/// forwards it to SetMaxWait.
		/// </summary>
		private bool _checkForUnicode = true;

		/// <summary>
		/// This is normally set to true - but for TA input, it must be set to false, as the data has already been check in the Address Loader processes
		/// </summary>
		public bool CheckForUnicode
		{
			set
			{
				_checkForUnicode = value;
			}
		}

		private List<string> _unicodeExamples = new List<string>();

		public List<string> UnicodeExamples
		{
			get
			{
				return _unicodeExamples;
			}
		}
		/// <summary>
		/// Data reader for CYSALIN V2 and 3rd party developers ODBC sources.
		/// </summary>
		/// <param name="odbcDefinition"></param>
		/// <param name="headerRecord"></param>
		public ODBCreader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
		{
			_odbcDefinition = odbcDefinition;
			_headerRecord = headerRecord;
		}

		/// <summary>
		/// Data reader to analyse data in an source
		/// </summary>
		/// <param name="odbcDefinition"></param>
		public ODBCreader(ODBCDefinition odbcDefinition)
		{
			_odbcDefinition = odbcDefinition;
		}

		/// <summary>
		/// Loads numrows of data to a datatable. For SQL sources of millions of records, do not also populate the source.
		/// </summary>
		/// <param name="numrows"></param>
		/// <returns></returns>
		public DataTable GetAsDataTable(int numrows)
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					var reader = _odbcDefinition.ToSQLReader(_headerRecord);
					reader.SetMaxWait(_checkForUnicode);
					return reader.ToDataTable(numrows);

				case ODBCDataType.SQLite:
					var slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					slReader.SetMaxWait(_checkForUnicode);
					return slReader.ToDataTable(numrows);

				case ODBCDataType.Xml:
					var xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					xmlReader.SetMaxWait(_checkForUnicode);
					return xmlReader.ToDataTable(numrows);

				case ODBCDataType.MySQL:
					var myReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					myReader.SetMaxWait(_checkForUnicode);
					return myReader.ToDataTable(numrows);

			}
			// Returns null when the source type has no reader case, such as Oracle, Bespoke or
			// Predefined.
			return null;
		}

		/// <summary>
		/// Return the maximum lengths of the data fields - returns a list of integer lengths by field index
		/// </summary>
		/// <param name="totalrecords"></param>
		/// <returns></returns>
		public List<int> GetMaxFieldLengths(out long totalrecords)
		{
			// These one-off calls build a throwaway reader and never touch the stored reader
			// fields. Sequential reading through ReadDataRecord keeps its place.
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					return _odbcDefinition.ToSQLReader(_headerRecord).MaxFieldLengths(out  totalrecords);

				case ODBCDataType.SQLite:
					return _odbcDefinition.ToSQLiteReader(_headerRecord).MaxFieldLengths(out totalrecords);

				case ODBCDataType.Xml:
					return _odbcDefinition.ToXmlReader(_headerRecord).MaxFieldLengths(out totalrecords);

				case ODBCDataType.MySQL:
					return _odbcDefinition.ToMySqlReader(_headerRecord).MaxFieldLengths(out totalrecords);
			}
			// For Oracle, Bespoke and Predefined sources the count is 0 and the list is null.
			// Callers must handle null before indexing by field.
			totalrecords = 0;
			return null;
		}

		/// <summary>
		/// Do an SQL datatype check on a target - to ensure no overflows when reading and writing from source to target
		/// </summary>
		/// <param name="errormsg"></param>
		/// <returns></returns>
		public bool CheckSQLDataTypes(ref string errormsg)
		{
			// Only SQL and MySQL targets have their schema compared. Every other type reports
			// success, and errormsg is left as passed in.
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					var targetfields = _odbcDefinition.GetSQLSchemaData();
					return targetfields.CompareSchema(ref errormsg);

				case ODBCDataType.MySQL:
					var targetMyfields = _odbcDefinition.GetMySQLSchemaData();
					return targetMyfields.CompareSchema(ref errormsg);

				default:
					return true;
			}


		}


		/// <summary>
		/// Gets the total input records - Sqlreader XML Reader etc
		/// </summary>
		/// <returns></returns>
		public long GetTotalRecords()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					return _odbcDefinition.ToSQLReader(_headerRecord).RecordCount();

				case ODBCDataType.SQLite:
					return _odbcDefinition.ToSQLiteReader(_headerRecord).RecordCount();

				case ODBCDataType.Xml:
					return _odbcDefinition.ToXmlReader(_headerRecord).RecordCount();

				case ODBCDataType.MySQL:
					return _odbcDefinition.ToMySqlReader(_headerRecord).RecordCount();
			}

			// Sources of a type with no case here report zero records.
			return 0;
		}

		/// <summary>
		/// Fieldnames of the source
		/// </summary>
		/// <returns></returns>
		public List<string> GetFieldNames()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					return _odbcDefinition.ToSQLReader(_headerRecord).FieldNames();

				case ODBCDataType.SQLite:
					return _odbcDefinition.ToSQLiteReader(_headerRecord).FieldNames();

				case ODBCDataType.Xml:
					return _odbcDefinition.ToXmlReader(_headerRecord).FieldNames();


				case ODBCDataType.MySQL:
					return _odbcDefinition.ToMySqlReader(_headerRecord).FieldNames();
			}

			// Returns null for source types without a reader, rather than an empty list.
			return null;
		}

		/// <summary>
		/// Get current reader position if any
		/// </summary>
		/// <returns></returns>
		public long Current()
		{
			// Current is 0 both when no record has been read yet and for types without a reader
			// here. A zero does not by itself mean the reader sits at the start.
			var dataType = _odbcDefinition.DataType();
			switch (dataType)
			{
				case (ODBCDataType.SQL):
					if (_sqlReader == null)
						return 0;
					else
						return _sqlReader.Current();

				case ODBCDataType.SQLite:
					if (_slReader == null)
						return 0;
					else
						return _slReader.Current();


				case ODBCDataType.Xml:
					if (_xmlReader == null)
						return 0;
					else
						return _xmlReader.Current();

				case ODBCDataType.MySQL:
					if (_mySqlReader == null)
						return 0;
					else
						return _mySqlReader.Current();


				// These types have no reader in this class, so they fall through to the final
				// return of 0.
				case ODBCDataType.Oracle:
				case ODBCDataType.Bespoke:
				case ODBCDataType.Predefined:
					break;
			}

			return 0;
		}

		/// <summary>
		/// Returns first record of an ODBC data source
		/// </summary>
		/// <returns></returns>
		public DataRecord First()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					// Each call builds a new reader and replaces the stored one. Any position held
					// by an earlier reader is dropped, and Current and ReadDataRecord then follow
					// this new reader.
					_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
					return _sqlReader.First();

				case ODBCDataType.SQLite:
					_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					return _slReader.FirstVector();

				case ODBCDataType.Xml:
					_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					return _xmlReader.First();

				case ODBCDataType.MySQL:
					_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					return _mySqlReader.First();
			}

			// Returns null for unsupported source types, and no reader field is set.
			return null;
		}

		/// <summary>
		/// Returns last record of an ODBC data source
		/// </summary>
		/// <returns></returns>
		public DataRecord Last()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					// As in First, this replaces the stored reader, so later Next calls start from
					// the position this reader is left at after Last.
					_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
					return _sqlReader.Last();

				case ODBCDataType.SQLite:
					_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					return _slReader.LastVector();

				case ODBCDataType.Xml:
					_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					return _xmlReader.Last();

				case ODBCDataType.MySQL:
					_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					return _mySqlReader.Last();
			}

			return null;
		}


		/// <summary>
		/// This is NOT to be used in OOP constructs. Only for VERY small reader data sources
		/// </summary>
		public void CloseReader()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					if (_sqlReader != null)
						_sqlReader.CloseReader();
					break;
				case ODBCDataType.SQLite:
					if (_slReader != null)
						_slReader.CloseReader();
					break;
				case ODBCDataType.Xml:
					if (_xmlReader != null)
						_xmlReader.Close();
					break;

				case ODBCDataType.MySQL:
					if (_mySqlReader != null)
						_mySqlReader.CloseReader();
					break;


				case ODBCDataType.Oracle:
				case ODBCDataType.Bespoke:
				case ODBCDataType.Predefined:
					break;
			}
		}

		/// <summary>
		/// Reads next data record. Can use read .Last to read backwards, sort of.
		/// </summary>
		/// <returns></returns>
		public DataRecord ReadDataRecord()
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					if (_sqlReader == null)
					{
						_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
						return _sqlReader.First();
					}
					return _sqlReader.Next();

				case ODBCDataType.SQLite:
					if (_slReader == null)
					{
						_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
						return _slReader.FirstVector();
					}
					return _slReader.NextVector();

				// Unlike SQL and SQLite, a newly created Xml or MySQL reader goes straight to Next
				// without a First call. The first record returned is whatever Next yields on a
				// fresh reader.
				case ODBCDataType.Xml:
					if (_xmlReader == null)
						_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					return _xmlReader.Next();

				case ODBCDataType.MySQL:
					if (_mySqlReader == null)
						_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					return _mySqlReader.Next();

			}
			// Null here means an unsupported source type. It can also come from a reader that has
			// no further record.
			return null;
		}

		/// <summary>
		/// Reads record recordNumber - SQL dataset required - I avoid using this, really - reader positioning should be used.
		/// If you jump around in this way with an SQL reader, you will need to open another reader or TIMEOUTS will be an issue
		/// </summary>
		/// <param name="recordNumber"></param>
		/// <returns></returns>
		public DataRecord ReadRecordNumber(long recordNumber)
		{
			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					// This reuses the stored reader if there is one, so the jump moves the same
					// reader that ReadDataRecord advances.
					if (_sqlReader == null)
						_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
					return _sqlReader.ReadRecordNumber(recordNumber);

				case ODBCDataType.SQLite:
					// On the first call for SQL and SQLite, the reader is created and First is
					// returned. Every later call returns Next on that same stored reader. Calling
					// First or Last beforehand replaces the stored reader, so reading continues
					// from wherever that new reader was left.
					if (_slReader == null)
						_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					return _slReader.ReadRecordNumber(recordNumber);


				case ODBCDataType.Xml:
					if (_xmlReader == null)
						_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					return _xmlReader.ReadRecordNumber(recordNumber);

				case ODBCDataType.MySQL:
					if (_mySqlReader == null)
						_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					return _mySqlReader.ReadRecordNumber(recordNumber);
			}

			return null;
		}

		/// <summary>
		/// Outputs all records that contain Unicode
		/// </summary>
		/// <param name="rejectsFileName"></param>
		/// <returns></returns>
		public List<int> RejectUnicodeData(string rejectsFileName)
		{
			List<int> unicoderecords = new List<int>();

			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					if (_sqlReader == null)
						_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
					// The examples list is passed by ref, so the reader may replace it.
					// UnicodeExamples returns whatever list is held after this call, not
					// necessarily the original instance.
					unicoderecords = _sqlReader.RejectUnicodeData(rejectsFileName, ref _unicodeExamples);
					break;

				case ODBCDataType.SQLite:
					if (_slReader == null)
						_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					unicoderecords = _slReader.RejectUnicodeData(rejectsFileName, ref _unicodeExamples);
					break;

				case ODBCDataType.Xml:
					if (_xmlReader == null)
						_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					unicoderecords = _xmlReader.RejectUnicodeData(rejectsFileName, ref _unicodeExamples);
					break;

				case ODBCDataType.MySQL:
					if (_mySqlReader == null)
						_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					unicoderecords = _mySqlReader.RejectUnicodeData(rejectsFileName, ref _unicodeExamples);
					break;

			}
			// For source types with no case here, the result is an empty list, never null.
			return unicoderecords;
		}


		/// <summary>
		/// Checks data for unicode within the context of the ODBC data type.
		/// </summary>
		public void CheckForUnicodeData()
		{
			// When the flag has been cleared through CheckForUnicode, no reader is created and
			// nothing is checked.
			if (!_checkForUnicode)
				return;

			switch (_odbcDefinition.DataType())
			{
				case ODBCDataType.SQL:
					if (_sqlReader == null)
						_sqlReader = _odbcDefinition.ToSQLReader(_headerRecord);
					_sqlReader.CheckForUnicode();
					break;

				case ODBCDataType.SQLite:
					if (_slReader == null)
						_slReader = _odbcDefinition.ToSQLiteReader(_headerRecord);
					_slReader.CheckForUnicode();
					break;

				case ODBCDataType.Xml:
					if (_xmlReader == null)
						_xmlReader = _odbcDefinition.ToXmlReader(_headerRecord);
					_xmlReader.CheckForUnicode();
					break;

				case ODBCDataType.MySQL:
					if (_mySqlReader == null)
						_mySqlReader = _odbcDefinition.ToMySqlReader(_headerRecord);
					_mySqlReader.CheckForUnicode();
					break;

			}
		}
		/// <summary>
		/// Tests ability to or create a reader
		/// </summary>
		public void CheckDataSource()
		{
			// This runs on a background task and returns at once. The outcome is only written to
			// debug output, so callers get no result from this method.
			Task.Factory.StartNew(() =>
			{
				if (_odbcDefinition.TestDataSource(this))
					Debug.WriteLine("Reader Opens successfully");
			});

		}
	}
}
