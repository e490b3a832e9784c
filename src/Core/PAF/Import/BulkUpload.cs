using System;
using System.Data;
using System.Data.SqlClient;

namespace SydaVan.Core.PAF.Import
{
	/// <summary>
	/// Wraps one SqlBulkCopy bound to a single destination table; columns are mapped once at
	/// construction, so later imports must use tables with the same column names.
	/// </summary>
	public class BulkUpload
	{
		private SqlBulkCopy m_SqlBulkCopy;
		public SqlConnection m_SqlConnection;
		public string m_connectionString;

		public BulkUpload(string tableName, DataTable dataTable, SqlConnection conn)
		{
			InitialiseBulkInsert(tableName, dataTable, conn);
		}

		public void InitialiseBulkInsert(string tableName, DataTable dataTable, SqlConnection conn)
		{
			bool flag = conn.State != ConnectionState.Open;
			if (flag)
			{
				conn.Open();
			}
			m_SqlConnection = conn;
			m_SqlBulkCopy = new SqlBulkCopy(conn);
			m_SqlBulkCopy.DestinationTableName = tableName;
			// Rows are sent to the server in batches of 1000.
			m_SqlBulkCopy.BatchSize = 1000;
			AddColumnMappings(dataTable);
		}

		private void AddColumnMappings(DataTable dataTable)
		{
			foreach (DataColumn item in dataTable.Columns)
			{
				// The source name is the column name and the destination name comes from the caption,
				// so each caption must match a destination column name.
				m_SqlBulkCopy.ColumnMappings.Add(item.ColumnName, item.Caption);
			}
		}

		public int BulkImport(DataTable dtInputData)
		{
			bool flag = m_SqlConnection.State != ConnectionState.Open;
			if (flag)
			{
				m_SqlConnection.Open();
			}
			int num = 0;
			try
			{
				this.m_SqlBulkCopy.WriteToServer(dtInputData);
				// Counts the rows of the input table once the write has returned without throwing.
				num = dtInputData.Rows.Count;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			return num;
		}

		/// <summary>
		/// Closes the connection passed to the constructor, so callers cannot reuse it afterwards.
		/// </summary>
		public void EndBulkCopy()
		{
			m_SqlConnection.Close();
			m_SqlBulkCopy.Close();
			m_SqlConnection.Dispose();
		}
	}
}
