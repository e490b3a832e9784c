/*
 * Wraps SqlBulkCopy to load DataTable rows into one SQL Server table. The constructor opens the
 * connection if needed and maps each column of the given DataTable to a same-named destination
 * column. BulkImport writes whole tables through that mapping, and EndBulkCopy closes the copy and
 * the connection. Calls therefore go: construct, import as often as needed, then end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace SydaVan.Core.PAF.Import
{
	//====================================================
	public class BulkUpload
	{
		private System.Data.SqlClient.SqlBulkCopy bcBulkCopyOperation;

		public SqlConnection m_SqlConnection = null;
		public string m_connectionString = null;

		//----------------------------------------------------
		public BulkUpload(string tableName, DataTable dataTable, SqlConnection conn)
		{
			// Prepare the bulk-copy object
			this.InitialiseBulkInsert(tableName, dataTable, conn);
		}

		//----------------------------------------------------
		public void InitialiseBulkInsert(string tableName, DataTable dataTable, SqlConnection conn)
		{
			// This parses as (State == Open) == false, so Open() runs whenever the state is
			// anything but Open.
			if (conn.State == ConnectionState.Open == false)
			{
				conn.Open();
			}

			m_SqlConnection = conn;

			bcBulkCopyOperation = new SqlBulkCopy(conn);

			bcBulkCopyOperation.DestinationTableName = tableName;
			// The timeout is in seconds, so one WriteToServer call may run about 16.7 minutes
			// before it times out.
			bcBulkCopyOperation.BulkCopyTimeout = 1000; // update per the optimum size required
			CreateBulkCopyMapping(dataTable);
		}

		//----------------------------------------------------
		private void CreateBulkCopyMapping(DataTable dataTable)
		{
			IEnumerator myEnumerator = dataTable.Columns.GetEnumerator();
			while (myEnumerator.MoveNext())
			{
				DataColumn myDataColumn = (DataColumn)myEnumerator.Current;
				// Mapping is by name, so the destination needs columns with these exact names.
				this.bcBulkCopyOperation.ColumnMappings.Add(myDataColumn.ColumnName, myDataColumn.ColumnName);
			}
			myEnumerator = null;
		}

		//----------------------------------------------------
		public int BulkImport(DataTable dtInputData)
		{
			if (m_SqlConnection.State == ConnectionState.Open == false)
			{
				m_SqlConnection.Open();
			}

			int intRows = 0;

			try
			{
				this.bcBulkCopyOperation.WriteToServer(dtInputData);
				// The count comes from the input table once the write succeeds, so an empty table
				// returns 0.
				intRows = dtInputData.Rows.Count;
			}
			catch (System.Exception e)
			{
				throw e;
			}

			return intRows;
		}

		//----------------------------------------------------
		public void EndBulkCopy()
		{
			bcBulkCopyOperation.Close();

			m_SqlConnection.Close();
		}
	}

}
