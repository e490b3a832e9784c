/*
 * Loads pipe-separated text files into SQLite tables, inserting one row per input line. A private
 * open step prepares the database: WriteToTable sets up a table of keyNum key columns and
 * OpenNameTable a fixed eight-column table. Each opens the connection, creates the table when a
 * check query returns no row, builds the parameterised insert text in updateLine and allocates the
 * matching SQLiteParameter list. The public writers then call InitiateWriting and bind that list
 * to an insert command. They overwrite its values for each line inside one transaction and close
 * the connection in a finally block once writing starts.
 */
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.IO;
using System.Data.SqlClient;
using SydaVan;
using MySql.Data.MySqlClient;

namespace SydaVan.LL.SQLite
{
	public class CIPWriter
	{
		/// <summary>
		/// Opened by WriteToTable or OpenNameTable and set to null by CloseConnection; every other
		/// member needs it open.
		/// </summary>
		private SQLiteConnection dbcLUPS;
		/// <summary>
		/// One parameter object per insert placeholder, reused for every row: values are reset to
		/// empty strings and refilled before each ExecuteNonQuery.
		/// </summary>
		private List<SQLiteParameter> lstParams;
		/// <summary>
		/// Insert command text built during the open step from ColumnStem and the column and value
		/// lists.
		/// </summary>
		private string updateLine;

		public const string PafPrefix  = "Paf-";
		public const string DpsPrefix  = "Dps-";
		public const string ParseAddressPrefix = "PrA-";
		public const string ParseNamePrefix = "PrN-";
		public const string SuppressPrefix = "Sup-";


		public static string Password = "swiftness";

		/// <summary>
		/// Marker inside a field that NameSeparatorSeparator replaces before the value is stored.
		/// </summary>
		public static string  PipeToken = "<;>";

		/// <summary>
		/// First format argument for both the create and the insert statements.
		/// </summary>
		string ColumnStem = "Col";

		/// <summary>
		/// Number of parameters allocated beyond keyNum; the first field of a line lands at index
		/// KeyCount - 1, after the three version values.
		/// </summary>
		int KeyCount = 4;

		/// <summary>
		/// Opens the database at the path in Vintage and prepares a keyNum-column layout. Each loop
		/// pass appends one column definition, one column name and one value placeholder numbered
		/// from 1, so keyNum 3 yields columns numbered 1, 2 and 3. With keyNum zero or negative the
		/// three lists stay empty strings.
		/// </summary>
		void WriteToTable( int keyNum, string Vintage  )
		{
			string createColumns = "", insertColumns = "", insertValues = "";
			int columnCount;

			dbcLUPS = new SQLiteConnection($"data source={Vintage}");
			dbcLUPS.Open();

			columnCount = keyNum;
			if (columnCount > 0)
			{
				createColumns = StringTable.Lookup(39137);
				insertColumns = StringTable.Lookup(38938);
				insertValues = StringTable.Lookup(39097);
				for (int counter = 0; counter < columnCount; counter++)
				{
					createColumns = createColumns + StringTable.Lookup(39122) + (counter + 1).ToString() + StringTable.Lookup(39134);
					insertColumns = insertColumns + StringTable.Lookup(39392) + (counter + 1).ToString() + StringTable.Lookup(39405);
					insertValues = insertValues + StringTable.Lookup(39423);
				}
			}

			updateLine = String.Format(StringTable.Lookup(39418), ColumnStem, insertColumns, insertValues);

            // The table is created only when the check query returns no row; an existing table is
            // left as it is.
            using (SQLiteTransaction tran1 =  dbcLUPS.BeginTransaction( ) )
            {
            	using (SQLiteCommand myCOmmandz = dbcLUPS.CreateCommand( ))
            	{
            		myCOmmandz.CommandText = StringTable.Lookup(39334);
            		using (SQLiteDataReader myReader = myCOmmandz.ExecuteReader( ))
            		{
		            	if (!myReader.Read())
		            	{
		            		using (SQLiteCommand createCmd = dbcLUPS.CreateCommand( ))
		            		{
		            			createCmd.CommandText = String.Format(StringTable.Lookup(39260), ColumnStem, createColumns);
		            			createCmd.ExecuteNonQuery();
		            		}
		            	}
	            	}
		            tran1.Commit();
            	}
            }

            // Allocates keyNum + KeyCount parameters, so keyNum 3 gives 7; this is the count
            // AddCIPDataToDb checks its indexes against.
            lstParams = new List<SQLiteParameter>(keyNum + KeyCount);
            for (int counter = 0; counter < keyNum + KeyCount; counter++)
            {
            	lstParams.Add( new SQLiteParameter() );
            }
		}

		/// <summary>
		/// Same sequence as WriteToTable, but with fixed column lists and exactly eight parameters,
		/// matching the indexes 0 to 7 that WriteNamePipeFile fills.
		/// </summary>
		void OpenNameTable( string dbName )
		{
			int paramCount;
			string createColumns, insertColumns, insertValues;

			dbcLUPS = new SQLiteConnection($"data source={dbName}");
			dbcLUPS.Open();

			paramCount = 8;
			createColumns = StringTable.Lookup(39597);
			insertColumns = StringTable.Lookup(39876);
			insertValues = StringTable.Lookup(39581);
			updateLine = String.Format(StringTable.Lookup(39657), ColumnStem, insertColumns, insertValues);

            using (SQLiteTransaction tran1 =  dbcLUPS.BeginTransaction( ) )
            {
            	using (SQLiteCommand myCOmmandz = dbcLUPS.CreateCommand( ))
            	{
            		myCOmmandz.CommandText = StringTable.Lookup(39762);
            		using (SQLiteDataReader myReader = myCOmmandz.ExecuteReader( ))
            		{
		            	if (!myReader.Read())
		            	{
		            		using (SQLiteCommand createCmd = dbcLUPS.CreateCommand( ))
		            		{
		            			createCmd.CommandText = String.Format(StringTable.Lookup(39688), ColumnStem, createColumns);
		            			createCmd.ExecuteNonQuery();
		            		}
		            	}
	            	}
		            tran1.Commit();
            	}
            }

            lstParams = new List<SQLiteParameter>(paramCount);
            for (int counter = 0; counter < paramCount; counter++)
            {
            	lstParams.Add( new SQLiteParameter() );
            }
		}

        /// <summary>
        /// Requires an open connection; calling it again after it has set dbcLUPS to null throws
        /// NullReferenceException. The forced collection and the wait for pending finalizers finish
        /// before it returns, so objects no longer referenced after writing have been finalized by
        /// then.
        /// </summary>
        public void CloseConnection( )
        {

			dbcLUPS.Close( );
			dbcLUPS.Dispose( );
			dbcLUPS = null;
			GC.Collect( );
			GC.WaitForPendingFinalizers( );

        }

		/// <summary>
		/// Replaces every occurrence of PipeToken in a field with a looked-up string; a field
		/// without the token is returned unchanged.
		/// </summary>
		string NameSeparatorSeparator( string keyString)
		{
			return keyString.Replace( CIPWriter.PipeToken, StringTable.Lookup(40117) );
		}
        /// <summary>
        /// Opens the fixed eight-column table in dbName and inserts one row per line of inputName,
        /// all inside one transaction that is committed only after the last line.
        /// </summary>
        public void WriteNamePipeFile( string dbName, string inputName,
                                       string assemblyVersion,
                                       string burstDesc, string burstVersion,
                                       string burstBuildDate, string burstExtra,
                                       string pafDesc, string pafVersion,
                                       string pafBuildDate, string pafExtra )
        {
        OpenNameTable( dbName );
        InitiateWriting( );
        try
        {
			foreach( var lstParam in lstParams )
			{
				lstParam.Value = "";

			}

            using(SQLiteTransaction tran =  dbcLUPS.BeginTransaction( ) )
            {
	            using (SQLiteCommand insertCmd = dbcLUPS.CreateCommand( ))
		        {
		                insertCmd.CommandText = updateLine;
						var lstEnum = lstParams.GetEnumerator();
						while (lstEnum.MoveNext()) {
						    SQLiteParameter myparam = lstEnum.Current;
						    insertCmd.Parameters.Add( myparam );
						}

		        	using (StreamReader sr = new StreamReader( inputName ))
		        	{

					    for (string line = sr.ReadLine(); line != null; line = sr.ReadLine( ))
					    {
					        string[] SetOfFields  = line.Split( new char[] {'|'} ) ;
							foreach( var lstParam in lstParams )
							{
								lstParam.Value = "";
							}
							lstParams[0].Value = assemblyVersion;
							// A line needs at least five pipe-separated fields; fewer throws
							// IndexOutOfRangeException, the transaction is not committed and the
							// finally block still closes the connection. For the line a|b|c|d|e,
							// parameters 3 to 7 receive a to e, and parameters 0 to 2 receive the
							// assembly, burst and PAF versions.
							lstParams[3].Value = NameSeparatorSeparator(SetOfFields[0]);
							lstParams[7].Value = NameSeparatorSeparator(SetOfFields[4]);
							lstParams[5].Value = NameSeparatorSeparator(SetOfFields[2]);
							lstParams[2].Value = pafVersion;
							lstParams[4].Value = NameSeparatorSeparator(SetOfFields[1]);
							lstParams[6].Value = NameSeparatorSeparator(SetOfFields[3]);
							lstParams[1].Value = burstVersion ;

								insertCmd.ExecuteNonQuery();
					    }
					}
				}
				tran.Commit();
			}
            }
            finally
            {
            CloseConnection();
            }

		}


		/// <summary>
		/// Needs lstParams and dbcLUPS from an Open method. On a fresh instance the foreach throws
		/// a NullReferenceException.
		/// </summary>
        /// <summary>
        /// Writes each line of a pipe-separated file into the capture table of keyNum columns: the
        /// assembly, burst and PAF versions first, then the line's fields.
        /// </summary>
        public void AddCIPDataToDb(string dbName, string inputName, int keyNum, string assemblyVersion,
                                   string burstDesc, string burstVersion, string burstBuildDate, string burstExtra,
                                   string pafDesc, string pafVersion, string pafBuildDate, string pafExtra)
        {
            WriteToTable(keyNum, dbName);
            InitiateWriting();
            try
            {
                using (SQLiteTransaction tran = dbcLUPS.BeginTransaction())
                using (SQLiteCommand insertCmd = dbcLUPS.CreateCommand())
                {
                    insertCmd.CommandText = updateLine;
                    insertCmd.Parameters.AddRange(lstParams.ToArray());
                    foreach (string line in File.ReadLines(inputName))
                    {
                        string[] fields = line.Split('|');
                        // Clearing first keeps values from the previous line out of columns this
                        // line does not reach.
                        foreach (var lstParam in lstParams)
                            lstParam.Value = "";
                        lstParams[0].Value = assemblyVersion;
                        lstParams[1].Value = burstVersion;
                        lstParams[2].Value = pafVersion;
                        // Field i goes to parameter i + 3, stopping at whichever runs out first.
                        // With keyNum 2 there are 6 parameters, so the line x|y|z|w stores x, y
                        // and z at 3 to 5 and drops w. A shorter line leaves the remaining
                        // parameters empty.
                        for (int i = 0; i < fields.Length && i + KeyCount - 1 < lstParams.Count; i++)
                            lstParams[i + KeyCount - 1].Value = NameSeparatorSeparator(fields[i]);
                        insertCmd.ExecuteNonQuery();
                    }
                    tran.Commit();
                }
            }
            finally
            {
                CloseConnection();
            }
        }

		/// <summary>
		/// Resets every parameter value to an empty string and attaches the parameters to a
		/// temporary insert command. Nothing is executed and the transaction is disposed without a
		/// commit, so the database is not changed.
		/// </summary>
		public void InitiateWriting( )
		{

			foreach( var lstParam in lstParams )
			{
				lstParam.Value = "";
			}
            using (SQLiteTransaction tran =  dbcLUPS.BeginTransaction( ) )
            {
	            using (SQLiteCommand insertCmd = dbcLUPS.CreateCommand( ))
		        {
		            insertCmd.CommandText = updateLine;
		            var lstEnum = lstParams.GetEnumerator();
					while (lstEnum.MoveNext()) {
					    SQLiteParameter myparam = lstEnum.Current;
					    insertCmd.Parameters.Add( myparam );
					}
	            }
            }
		}



	}
}
