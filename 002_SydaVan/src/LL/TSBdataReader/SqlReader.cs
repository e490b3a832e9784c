/*
 * Reads a SQL Server source described by an ODBCDefinition, whose ExtractionType decides how each
 * command is built: table and view queries put a PayloadLoader string in front of Query, SQL
 * statements run Query as given, and stored procedures go through GetSqlCommand. Each read opens a
 * new connection kept in _connection, and the active reader lives in _reader, so the record
 * methods (First, ReadDataRecord, ReadRecordNumber, Last) share that state and move _currentRecord
 * forward. Other methods sample rows into DataTables, count records, measure column widths, list
 * field names and check column types or values, closing the reader or connection when they finish.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;

namespace SydaVan.LL.TSBdataReader
{

	public class SqlReader
	{

		/// <summary>
		/// Supplies the connection string, query text, extraction type and stored-procedure
		/// parameters for every command built here.
		/// </summary>
		private ODBCDefinition _odbcDefinition;
		/// <summary>
		/// Shared by ReadDataRecord, MoveNextToReadValues and ReadRecordNumber; several methods
		/// replace it with a new reader from GetDataReader.
		/// </summary>
		private SqlDataReader _reader;
		/// <summary>
		/// Passed to every DataRecord built; stays null when the one-argument constructor is used.
		/// </summary>
		private HeaderRecord _headerRecord;
		/// <summary>
		/// Each method that opens a connection replaces this, so CloseConnection only reaches the
		/// latest one; ReadDataRecord reads its State, so some method must have created it first.
		/// </summary>
		private SqlConnection _connection;
		private long _currentRecord;
		/// <summary>
		/// Number of records read since the last reset: GetDataReader() sets it to 0,
		/// ReadDataRecord adds one per record, and ReadRecordNumber sets it directly.
		/// </summary>
		public long Current
		{
			get
			{
				return _currentRecord;
			}
			set
			{
				_currentRecord = value;
			}
		}

		/// <summary>
		/// Defaults to true; when false, CheckForUnicodeData does nothing.
		/// </summary>
		private bool _checkForUnicode = true;
		public bool CheckForUnicode
        {
			set { _checkForUnicode = value; }
        }

		public SqlReader(ODBCDefinition odbcDefinition, HeaderRecord headerRecord)
		{
			_odbcDefinition = odbcDefinition;
			_headerRecord = headerRecord;
		}
		public SqlReader(ODBCDefinition odbcDefinition)
		{
			_odbcDefinition = odbcDefinition;
		}

		/// <summary>
		/// Runs aTableName as the select text of a SqlDataAdapter, so the table gets its column
		/// schema even when the result has no rows; GetAsDataTable uses this as its fallback.
		/// </summary>
		private DataTable CreateDataTableFromCommand(string aTableName)
		{
			DataTable dt = new DataTable();
			_connection = new SqlConnection(_odbcDefinition.ConnectionString);
			// The using variable is the same object as _connection, so _connection is disposed
			// when the block ends.
			using (SqlConnection connection = _connection)
			{
				try
				{
					var cm = _connection;
					cm.Open();
					using (SqlDataAdapter adapter = new SqlDataAdapter(aTableName, _connection))
					{
						adapter.Fill(dt);
					}
				}
				catch (Exception ex)
				{
					throw new Exception("SqlReader-CreateDataTableFromCommand-FAILED :" + ex.ToString());
				}
			}
			// Also closes any reader left open by an earlier call.
			CloseReader();
			return dt;
		}

		/// <summary>
		/// Fills a table from the stored-procedure command, giving column schema even with no rows;
		/// since the connection is opened before Fill, the adapter leaves it open afterwards.
		/// </summary>
		private DataTable ExtractWithNoHeaders()
		{
			DataTable dt = new DataTable();
			_connection = new SqlConnection(_odbcDefinition.ConnectionString);
			try
			{
                // GetSqlCommand must run after _connection is replaced above so the command binds
                // to this new connection.
                var cm = GetSqlCommand();
				_connection.Open();
				using (SqlDataAdapter adapter = new SqlDataAdapter(cm))
				{
					adapter.Fill(dt);
				}
			}
			catch (Exception ex)
			{
				throw new Exception("SqlReader-ExtractWithNoHeaders-FAILED :" + ex.ToString());
			}
			return dt;
		}

		/// <summary>
		/// Samples up to numrows rows. A result with no columns at all means no first row was
		/// found, and the adapter fallback below then fetches at least the schema, e.g. an empty
		/// view yields a table with its columns and zero rows.
		/// </summary>
		public DataTable GetAsDataTable(int numrows)
		{
			string _sqlQuery = "";
            DataTable topData;
            topData = new DataTable();

			switch (_odbcDefinition.ExtractionType)
			{
				case ODBCExtractionType.Table:
				case ODBCExtractionType.View:
					// The same text is kept in _sqlQuery so the fallback can reuse it.
					_sqlQuery = PayloadLoader.GetString(124782) + _odbcDefinition.Query;
					topData = GetDataTable(_sqlQuery, numrows);
					break;
				case ODBCExtractionType.SqlStatment:
					_sqlQuery = _odbcDefinition.Query;
					topData = GetDataTable(_odbcDefinition.Query, numrows);
					break;
				case ODBCExtractionType.StoredProc:
					topData = ReadTopStoredProc(numrows);
					break;
			}
			// A table with columns but zero rows is returned as it is; only a table with no
			// columns as well triggers the fallback.
			if (topData.Rows.Count == 0 && topData.Columns.Count == 0)
			{
				var odbcType = _odbcDefinition.ExtractionType;
				switch (odbcType)
				{
					case ODBCExtractionType.SqlStatment:
					case ODBCExtractionType.Table:
					case ODBCExtractionType.View:
						topData = CreateDataTableFromCommand(_sqlQuery);
						break;
					case ODBCExtractionType.StoredProc:
						topData = ExtractWithNoHeaders();
						break;
				}
			}
			return topData;
		}

		// Runs the stored procedure and reads at most numrows rows
		private DataTable ReadTopStoredProc(int numrows)
		{
			int rowCount = 0;
			DataTable dt = new DataTable();
			try
			{
				_connection = new SqlConnection(_odbcDefinition.ConnectionString);
				SqlCommand cm = GetSqlCommand();
				_connection.Open();
				SqlDataReader dr = cm.ExecuteReader();
				// Columns are named before any row is read, so a procedure returning no rows still
				// gives its schema.
				for (int i = 0; i < dr.FieldCount; i++)
				{
					dt.Columns.Add(dr.GetName(i));
				}
				// rowCount is tested first so no extra row is read once the limit is reached;
				// numrows of 0 or less gives no rows.
				while (rowCount < numrows && dr.Read())
				{
					DataRow dr2 = dt.NewRow();
					for (int i = 0; i < dr.FieldCount; i++)
					{
						dr2[i] = dr.GetValue(i);
					}
					dt.Rows.Add(dr2);
					rowCount++;
				}
			}
			catch (Exception ex)
			{
				throw new Exception(PayloadLoader.GetString(124730) + _odbcDefinition.Query + ex.ToString());
			}
			finally
			{
				CloseConnection();
			}
			return dt;
		}

		/// <summary>
		/// Runs sqlQuery as given on a new connection. The reader is returned, not stored in
		/// _reader, and _currentRecord is left unchanged.
		/// </summary>
		public SqlDataReader GetDataReader(string sqlQuery)
		{
			SqlDataReader reader;
			try
			{
				_connection = new SqlConnection(_odbcDefinition.ConnectionString);
				SqlCommand command = new SqlCommand(sqlQuery, _connection);
				_connection.Open();
				reader = command.ExecuteReader();
			}
			catch (Exception ex)
			{
				throw new Exception(PayloadLoader.GetString(124483) + ex.ToString());
			}
			return reader;
		}

		/// <summary>
		/// Builds the command for the current ExtractionType on a new connection; table and view
		/// queries use a different PayloadLoader prefix from the one GetAsDataTable uses.
		/// </summary>
		public SqlDataReader GetDataReader()
		{
			SqlCommand command = new SqlCommand();
			SqlDataReader reader;
			try
			{
				_connection = new SqlConnection(_odbcDefinition.ConnectionString);
				switch (_odbcDefinition.ExtractionType)
				{
					case ODBCExtractionType.Table:
					case ODBCExtractionType.View:
						command = new SqlCommand(PayloadLoader.GetString(125292) + _odbcDefinition.Query, _connection);
						break;
					case ODBCExtractionType.SqlStatment:
						command = new SqlCommand(_odbcDefinition.Query, _connection);
						break;
					case ODBCExtractionType.StoredProc:
						// GetSqlCommand reads _connection, so the assignment above must come
						// first.
						command = GetSqlCommand();
						break;
				}
				_connection.Open();
				reader = command.ExecuteReader();
			}
			catch (Exception ex)
			{
				throw new Exception(PayloadLoader.GetString(125263) + ex.ToString());
			}
			// Each new reader starts the record count again.
			_currentRecord = 0L;
			return reader;
		}

		// Builds the stored procedure command with its parameters
		private SqlCommand GetSqlCommand()
		{
			// Binds to whatever _connection holds at call time. Each parameter carries only the
			// name and SqlDbType from its definition.
			SqlCommand cm = new SqlCommand(_odbcDefinition.Query, _connection);
			cm.CommandType = CommandType.StoredProcedure;
			foreach (ParameterDefinition parameterDefinition in _odbcDefinition.ParameterDefinitions)
			{
				SqlParameter parameter = new SqlParameter();
				parameter.ParameterName = parameterDefinition.ParameterName;
				parameter.SqlDbType = parameterDefinition.ParameterType;
				cm.Parameters.Add(parameter);
			}
			return cm;
		}

		// We have an ODCB Def and we will extract it with a limit of X rows
		public DataTable GetDataTable(string query, int numrows)
		{
			DataTable dt;
			DataRecord dataRecord = null;

			dt = new DataTable();
			// This first reader is only used to learn column names from its first row; with no row
			// the table comes back with no columns.
			SqlDataReader dr = GetDataReader();
			if (dr.Read())
			{
				for (int i = 0; i <= dr.FieldCount - 1; i++)
				{
					dt.Columns.Add(dr.GetName(i));
				}
				dr.Close();
				// Closing here before GetDataReader replaces _connection keeps the first
				// connection from staying open with nothing referencing it.
				CloseConnection();
				// A second pass through ReadDataRecord so values get the string conversion of
				// MoveNextToReadValues; the field count matches the columns because the command is
				// the same.
				_reader = GetDataReader();
				int j = 0;
				// j is tested first so a record is not consumed past the limit.
				while (j < numrows && (dataRecord = ReadDataRecord()) != null)
				{
					System.Data.DataRow dr2 = dt.NewRow();
					for (int i = 0; i <= dataRecord.Fields.Count - 1; i++)
					{
						dr2[i] = dataRecord.Fields[i];
					}
					dt.Rows.Add(dr2);
					j = (j + 1);
				}
			}
			CloseConnection();

			return dt;
		}

		/// <summary>
		/// Returns one width per column plus the row count. The first row seeds the list: columns
		/// whose type name matches one of the PayloadLoader groups get fixed widths of 13, 7 or 14
		/// that are never changed later, the others start at the untrimmed length of the first
		/// value. Later rows raise a width to the trimmed length, e.g. "ab " then "abcd" gives 3
		/// then 4.
		/// </summary>
		public List<int> GetMaxFieldLengths(out long totalRecords)
		{
			totalRecords = 0L;
			List<int> maxFieldLengths = new List<int>();
			// Execute a query & read the results.
			SqlDataReader reader = GetDataReader();
			try
			{
				if (reader.Read())
				{
					// read the first record to create column 
					totalRecords = totalRecords + 1L;
					for (int i = 0; i <= (reader.FieldCount - 1); i++)
					{
						string fieldTypeName = reader.GetDataTypeName(i).ToLower();
						if (fieldTypeName == PayloadLoader.GetString(125127) || fieldTypeName == PayloadLoader.GetString(125138) || fieldTypeName == PayloadLoader.GetString(125100))
							maxFieldLengths.Add(13);
						else if (fieldTypeName == PayloadLoader.GetString(125115))
							maxFieldLengths.Add(7);
						else if (fieldTypeName == PayloadLoader.GetString(125106) || fieldTypeName == PayloadLoader.GetString(125069) || fieldTypeName == PayloadLoader.GetString(125769))
							maxFieldLengths.Add(14);
						else
							maxFieldLengths.Add(reader.GetValue(i).ToString().Length);
					}
				}
				// With no rows this loop does not run, leaving an empty list and totalRecords 0.
				while (reader.Read() == true)
				{
					totalRecords = totalRecords + 1L;
					for (int i = 0; i <= (reader.FieldCount - 1); i++)
					{
						int fieldLength;
						string fieldTypeName = reader.GetDataTypeName(i).ToLower();
						// Same type names as the fixed widths above, so those widths are kept.
						if (fieldTypeName == PayloadLoader.GetString(125127) || fieldTypeName == PayloadLoader.GetString(125138) || fieldTypeName == PayloadLoader.GetString(125100)
							|| fieldTypeName == PayloadLoader.GetString(125115)
							|| fieldTypeName == PayloadLoader.GetString(125106) || fieldTypeName == PayloadLoader.GetString(125069) || fieldTypeName == PayloadLoader.GetString(125769))
							continue;
						fieldLength = reader.GetValue(i).ToString().Trim().Length;
						if (fieldLength > maxFieldLengths[i])
						{
							maxFieldLengths[i] = fieldLength;
						}
					}
				}
			}
			catch (Exception e)
			{
				throw new Exception("SqlReader-GetMaxFieldLengths-FAILED :" + e.ToString());
			}
			finally
			{
				// Runs on success and failure alike, so the reader and connection are released
				// before an exception leaves.
				reader.Close();
				CloseConnection();
			}
			return maxFieldLengths;
		}

		/// <summary>
		/// Table, view and SQL-statement sources get a count from one scalar query built with a
		/// PayloadLoader prefix; stored procedures are counted by reading every row. Any other type
		/// returns 0.
		/// </summary>
		public long GetTotalRecords()
		{
			long orecords = 0;
			string sqlstat = "";
			switch (_odbcDefinition.ExtractionType)
			{
				case ODBCExtractionType.Table:
				case ODBCExtractionType.View:
					sqlstat = PayloadLoader.GetString(126385) + _odbcDefinition.Query;
					orecords = GetResultCount(sqlstat);
					break;
				case ODBCExtractionType.SqlStatment:
					sqlstat = PayloadLoader.GetString(126043) + _odbcDefinition.Query;
					orecords = GetResultCount(sqlstat);
					break;
				case ODBCExtractionType.StoredProc:
					orecords = stpCount();
					break;
			}
			return orecords;
		}

		/// <summary>
		/// Reads every row to count them, so the cost grows with the size of the result.
		/// </summary>
		private long stpCount()
		{
			SqlDataReader mysqlreader = GetDataReader();
			long ocounts = 0;
			try
			{
				while (mysqlreader.Read() == true)
				{
					ocounts = ocounts + 1L;
				}
			}
			catch (Exception e)
			{
				throw new Exception("SqlReader-stpCount-FAILED :" + e.ToString());
			}
			finally
			{
				mysqlreader.Close();
				CloseConnection();
			}
			return ocounts;
		}

		/// <summary>
		/// The scalar must arrive as a boxed int; a null or any other type throws and is wrapped.
		/// </summary>
		private long GetResultCount(string a_query)
		{
			long mycount = 0;
			try
			{
				// Get the connection
				_connection = new SqlConnection(_odbcDefinition.ConnectionString);
				_connection.Open();
				SqlCommand executer = new SqlCommand(a_query, _connection);
				mycount = (int)executer.ExecuteScalar();
			}
			catch (Exception ex2)
			{
				throw new Exception("SqlReader-GetResultCount-FAILED :" + ex2.ToString());
			}
			finally
			{
				_connection.Close();
			}
			return mycount;
		}

		/// <summary>
		/// Tables and views get names from a metadata query; other sources take the column names of
		/// a one-row sample, and the GetAsDataTable fallback still supplies names when there are no
		/// rows.
		/// </summary>
		public List<string> GetFieldNames()
		{
			List<string> fieldNamesList = new List<string>();
			switch (_odbcDefinition.ExtractionType)
			{
				case ODBCExtractionType.Table:
				case ODBCExtractionType.View:
					fieldNamesList = GetFieldNamesFromSQL();
					break;
				default:
					var ds = GetAsDataTable(1);
					foreach(System.Data.DataColumn dc in ds.Columns)
                    {
						fieldNamesList.Add(dc.ColumnName);
                    }
					break;
			}
			return fieldNamesList;
		}

		private List<string> GetFieldNamesFromSQL()
		{
			List<string> oList = new List<string>();
			try
			{
				SqlDataReader osqlReader = GetDataReader(PayloadLoader.GetString(126856) + _odbcDefinition.Query);
				while (osqlReader.Read() == true)
				{
					// Only the first column of each row is kept, one name per row.
					oList.Add(osqlReader.GetValue(0).ToString());
				}
				CloseConnection();
				CloseReader();
			}
			catch (Exception e)
			{
				throw new Exception("SqlReader-GetFieldNamesFromSQL: " + e.ToString());
			}
			return oList;
		}

		public DataRecord First()
		{
			SqlReader osqlreader = this;
			// osqlreader is this object, so this sets the shared _reader and restarts reading from
			// the first record even in the middle of a read.
			osqlreader._reader = GetDataReader();
			// Set to 0 before reading, and ReadDataRecord adds one, so after First Current is 1.
			_currentRecord = 0L;
			return ReadDataRecord();
		}

		/// <summary>
		/// Rereads the whole result and keeps the last record. With no rows it returns a DataRecord
		/// holding only the header, not null as ReadDataRecord would; Current ends equal to the row
		/// count, e.g. 3 for three rows.
		/// </summary>
		public DataRecord Last()
		{
			DataRecord tdr = new DataRecord(_headerRecord);
			try
			{
				_currentRecord = 0L;
				_reader = GetDataReader();
				while (_reader.Read() == true)
				{
					List<string> tdrValueList = MoveNextToReadValues();
					tdr = new DataRecord(_headerRecord, tdrValueList);
					_currentRecord = _currentRecord + 1L;
				}
				CloseConnection();
			}
			catch (Exception ex)
			{
				CloseConnection();
				throw new Exception("SqlReader-Last: " + ex.ToString());
			}
			return tdr;
		}

		/// <summary>
		/// Returns the next record, or null at the end of the data.
		/// </summary>
		public DataRecord ReadDataRecord()
		{
			bool endOfData = true;
			DataRecord odr = new DataRecord(_headerRecord);
			try
			{
				// _connection must already exist. If it is closed, a new reader starts over from
				// the first record and Current goes back to 0, so reading after CloseConnection
				// begins again.
				if (_connection.State == ConnectionState.Closed)
					_reader = GetDataReader();

				List<string> odrValueList = new List<string>();
				if (_reader.Read() == true)
				{
					odrValueList = MoveNextToReadValues();
					odr = new DataRecord(_headerRecord, odrValueList);
					_currentRecord = _currentRecord + 1;
					endOfData = false;
				}
			}
			catch (Exception e)
			{
				CloseConnection();
				throw new Exception("SqlReader-ReadDataRecord: " + e.ToString());
			}
			if (endOfData)
			{
				return null;
			}
			return odr;
		}

		/// <summary>
		/// Stops on the first column whose type name matches one of three PayloadLoader strings,
		/// throwing a message that carries its type and column name.
		/// </summary>
		public void CheckForUnicodeData()
		{
			if (_checkForUnicode)
			{
				_reader = GetDataReader();
				for (int i = 0; i < _reader.FieldCount; i++)
				{
					string fieldTypeName = _reader.GetDataTypeName(i);
					string sqlType = fieldTypeName.ToLower();
					if (sqlType == PayloadLoader.GetString(126614) || sqlType == PayloadLoader.GetString(126572) || sqlType == PayloadLoader.GetString(70128))
					{
						throw new Exception(PayloadLoader.GetString(70134) + fieldTypeName + _reader.GetName(i));
					}
				}
			}
		}

		/// <summary>
		/// Record numbers start at 1; for example, if records 2 and 5 hold a character above 255
		/// the method returns [2, 5]. Each rejected record is appended to rejectsFilename as one
		/// joined line of wrapped fields.
		/// </summary>
		public List<int> RejectUnicodeData(string rejectsFilename, ref List<string> unicodeExamplesList)
		{
			unicodeExamplesList.Clear();
			List<int> rejectedLineNumbers = new List<int>();
			int recordCounter = 0;
			// ReadDataRecord sees the connection this call just opened, so it reads from this new
			// reader rather than opening another.
			_reader = GetDataReader();
			DataRecord odr = ReadDataRecord();
			while (odr != null)
			{
				recordCounter++;
				for (int i = 0; i <= (odr.Fields.Count - 1); i++)
				{
					if (ContainsUnicodeCharacter(odr.Fields[i]))
					{
						List<string> unicodeStringList = new List<string>();
						foreach (string field in odr.Fields)
						{
							// Each field has one PayloadLoader string replaced by another and is
							// then wrapped in the first.
							string tmpString = field.Replace(PayloadLoader.GetString(69905), PayloadLoader.GetString(69907));
							unicodeStringList.Add(PayloadLoader.GetString(69905) + tmpString + PayloadLoader.GetString(69905));
						}
						string unicodeString = string.Join(PayloadLoader.GetString(69908), unicodeStringList);
						rejectedLineNumbers.Add(recordCounter);
						StreamWriter rejectsOut = new StreamWriter(rejectsFilename, true);
						rejectsOut.WriteLine(unicodeString);
						rejectsOut.Close();
						// keep the first rejected records as examples
						if (rejectedLineNumbers.Count < 4)
							unicodeExamplesList.Add(unicodeString);
						// Stops at the first matching field so each record is written once.
						break;
					}
				}
				odr = ReadDataRecord();
			}
			CloseConnection();
			return rejectedLineNumbers;
		}

		/// <summary>
		/// Only the first row is checked; with no rows it returns true. Each flagged column adds a
		/// formatted entry with its type name, column name and a reason string to errormsg, whose
		/// opening text depends on the extraction type.
		/// </summary>
		public bool CheckSQLDataTypes(ref string errormsg)
		{
			bool goodTypes = true;
			if (_odbcDefinition.ExtractionType == ODBCExtractionType.SqlStatment)
				errormsg = PayloadLoader.GetString(69641);
			else
				errormsg = PayloadLoader.GetString(70653) + _odbcDefinition.Query;

			_reader = GetDataReader();
			string messageFormat = PayloadLoader.GetString(70288);

			if (_reader.Read() == true)
			{
				for (int counter = 0; counter <= _reader.FieldCount - 1; counter++)
				{
					var fieldtype = _reader.GetDataTypeName(counter);
					// Compares the runtime type of the value with a type resolved by name; an
					// unresolved name gives null, which never matches.
					if (_reader.GetValue(counter).GetType() == Type.GetType(PayloadLoader.GetString(70147)))
					{
						errormsg = errormsg + string.Format(messageFormat, _reader.GetDataTypeName(counter), _reader.GetName(counter), PayloadLoader.GetString(70161));
						goodTypes = false;
					}
					else
					{
						string sqlType = fieldtype.ToLower();
						if (sqlType == PayloadLoader.GetString(71151) || sqlType == PayloadLoader.GetString(71159) || sqlType == PayloadLoader.GetString(71111))
						{
							errormsg = errormsg + string.Format(messageFormat, _reader.GetDataTypeName(counter), _reader.GetName(counter), PayloadLoader.GetString(70161));
							goodTypes = false;
						}
						else if (sqlType == PayloadLoader.GetString(71091))
						{
							errormsg = errormsg + string.Format(messageFormat, _reader.GetDataTypeName(counter), _reader.GetName(counter), PayloadLoader.GetString(71044));
							goodTypes = false;
						}
					}
				}
			}
			CloseReader();
			CloseConnection();
			return goodTypes;
		}

		/// <summary>
		/// Must be called after a successful Read. Yields one string per column, in order: some
		/// type groups are replaced by fixed strings, decimal-like types get a prefix plus
		/// GetDecimal, and one type is formatted through GetDateTimeOffset.
		/// </summary>
		private List<string> MoveNextToReadValues()
		{
			List<string> valueList = new List<string>();
			for (int i = 0; i <= (_reader.FieldCount - 1); i++)
			{
				var fieldTypeName = _reader.GetDataTypeName(i);
				bool valueMissing = true;
				string typeName = fieldTypeName.ToLower();
				if (typeName == PayloadLoader.GetString(70735) || typeName == PayloadLoader.GetString(70739) || typeName == PayloadLoader.GetString(70704))
				{
					valueList.Add(PayloadLoader.GetString(71573));
					valueMissing = false;
				}
				else if (typeName == PayloadLoader.GetString(70815))
				{
					valueList.Add(PayloadLoader.GetString(71581));
					valueMissing = false;
				}
				else if (typeName == PayloadLoader.GetString(70661) || typeName == PayloadLoader.GetString(70683) || typeName == PayloadLoader.GetString(70674))
				{
					valueList.Add(_reader.GetValue(i).ToString());
					valueMissing = false;
				}
				else if (typeName == PayloadLoader.GetString(70910))
				{
					// A database null comes back as DBNull, whose ToString is empty, so nulls in
					// these guarded branches fall through and become "" below.
					if (_reader.GetValue(i) != null && _reader.GetValue(i).ToString() != "")
					{
						valueList.Add(PayloadLoader.GetString(71656) + _reader.GetDecimal(i));
						valueMissing = false;
					}
				}
				else if (typeName == PayloadLoader.GetString(70852))
				{
					if (_reader.GetValue(i) != null && _reader.GetValue(i).ToString() != "")
					{
						valueList.Add(PayloadLoader.GetString(71673) + _reader.GetDecimal(i));
						valueMissing = false;
					}
				}
				else if (typeName == PayloadLoader.GetString(70879))
				{
					if (_reader.GetValue(i) != null && _reader.GetValue(i).ToString() != "")
					{
						valueList.Add(PayloadLoader.GetString(71621) + _reader.GetDecimal(i));
						valueMissing = false;
					}
				}
				else if (typeName == PayloadLoader.GetString(70836))
				{
					if (_reader.GetValue(i) != null && _reader.GetValue(i).ToString() != "")
					{
						valueList.Add(PayloadLoader.GetString(71597) + _reader.GetDecimal(i));
						valueMissing = false;
					}
				}
				else if (typeName == PayloadLoader.GetString(70798))
				{
					if (_reader.GetValue(i) != null && _reader.GetValue(i).ToString() != "")
					{
						valueList.Add(_reader.GetDateTimeOffset(i).ToString(PayloadLoader.GetString(71565)));
						valueMissing = false;
					}
				}
				else
				{
					// Values whose runtime type matches the named type are replaced by the same
					// fixed string used in the first branch.
					if (_reader.GetValue(i).GetType() == Type.GetType(PayloadLoader.GetString(71567)))
						valueList.Add(PayloadLoader.GetString(71573));
					else
						valueList.Add(_reader.GetValue(i).ToString());
					valueMissing = false;
				}
				if (valueMissing)
					valueList.Add("");
			}
			return valueList;
		}

		/// <summary>
		/// The row number counts from 1: 3 calls Read three times and returns the third row.
		/// _reader must already exist; 0 or a number past the end leaves no current row, so reading
		/// values throws and is wrapped.
		/// </summary>
		public DataRecord ReadRecordNumber(long recordNumber)
		{
			DataRecord odr = new DataRecord(_headerRecord);
			try
			{
				_reader.Close();
				CloseConnection();
				_reader = GetDataReader();
				for (int i = 0; i < recordNumber; i++)
				{
					_reader.Read();
				}
				List<string> odrValueList = MoveNextToReadValues();
				odr = new DataRecord(_headerRecord, odrValueList);
				// Matches the convention of First, where Current is 1 after the first record.
				_currentRecord = recordNumber;
			}
			catch (Exception e)
			{
				CloseConnection();
				throw new Exception(PayloadLoader.GetString(71976) + e.ToString());
			}
			return odr;
		}

		/// <summary>
		/// Does nothing when there is no reader or it is already closed.
		/// </summary>
		public void CloseReader()
		{
			if ((_reader != null))
			{
				if (!_reader.IsClosed)
				{
					_reader.Close();
				}
			}

		}

		/// <summary>
		/// _connection must already exist; only an open connection is closed.
		/// </summary>
		private void CloseConnection()
		{
			if (_connection.State == ConnectionState.Open)
			{
				_connection.Close();
			}
		}

		// Generates a string representation of a byte array 
		private string toStringx(Byte[] ba)
		{
			int i;
			string oStr = "";
			// Appends each byte's decimal text with no separator, e.g. {1, 23} gives "123", so
			// different arrays can produce the same string.
			for (i = 0; i <= ba.Length - 1; i++)
			{
				oStr = oStr + ba[i].ToString();
			}
			return oStr;
		}

		public bool ContainsUnicodeCharacter(string input)
		{
			// True when any character code is above 255; an empty string gives false, and a null
			// input makes Any throw ArgumentNullException.
			return input.Any(c => c > 255);
		}
	}
}
