/*
 * Lists the SQL Server instances visible on the network by calling the ODBC driver manager in
 * odbc32.dll through P/Invoke. GetServers allocates an environment handle, switches it to ODBC 3
 * behaviour, allocates a connection handle from it, and calls SQLBrowseConnect with only a driver
 * named. The list of servers between the first pair of braces in the reply is cut out and split on
 * commas. Both handles are released in the finally block whether or not the browse succeeds.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
	public class SqlLocator
	{
		const short SQL_HANDLE_ENV = 1;
		const short SQL_HANDLE_DBC = 2;

		const int SQL_ATTR_ODBC_VERSION = 200;

		const int SQL_OV_ODBC3 = 3;

		const short SQL_SUCCESS = 0;
		const short SQL_NEED_DATA = 99;
		const short SQL_MAX_MESSAGE_LENGTH = 1024;

		/// <summary>
		/// Naming only the driver leaves the connection incomplete, so SQLBrowseConnect replies
		/// with the attributes still needed, including the candidate servers.
		/// </summary>
		const string CONNECTION_STRING = "DRIVER=SQL SERVER";

		[DllImport("odbc32.dll")]
		private static extern short SQLAllocHandle(
			short HandleType,
			IntPtr InputHandle,
			out IntPtr OutputHandle);

		[DllImport("odbc32.dll")]
		private static extern short SQLSetEnvAttr(
			IntPtr EnvironmentHandle, 
			int Attribute,
			IntPtr Value,
			int StringLength);

		[DllImport("odbc32.dll")]
		private static extern short SQLFreeHandle(
			short HandleType,
			IntPtr Handle);

		[DllImport("odbc32.dll", CharSet=CharSet.Ansi)]
		private static extern short SQLBrowseConnect(
			IntPtr ConnectionHandle,
			StringBuilder InConnectionString,
			short StringLength1,
			StringBuilder OutConnectionString,
			short BufferLength,
			out short StringLength2Ptr);

		/// <summary>
		/// The constructor is private, so the class is used only through its static method.
		/// </summary>
		private SqlLocator()
		{
			//nop
		}
		/// <summary>
		/// Returns an array of available SQL servers on the network
		/// </summary>
		/// <returns>Sql server array</returns>
		public static string[] GetServers()
		{
			short nRetCode;
			IntPtr ConnectionHandle = IntPtr.Zero;
			IntPtr EnvironmentHandle = IntPtr.Zero;
			StringBuilder InConnect = new StringBuilder(CONNECTION_STRING);
			StringBuilder sb = new StringBuilder(SQL_MAX_MESSAGE_LENGTH);
			short nDataLen = 0;

			int start_pos = 0;
			int end_pos;

			string enumServers = string.Empty;
			string[] servers = null;
			
			try
			{
				//alocate environment handle
				nRetCode = SQLAllocHandle(SQL_HANDLE_ENV, EnvironmentHandle, out EnvironmentHandle);
				if (nRetCode == 0)
				{
					//set the odbc version environment attribute
					nRetCode = SQLSetEnvAttr(EnvironmentHandle, SQL_ATTR_ODBC_VERSION, new IntPtr(SQL_OV_ODBC3), 0);
					if (nRetCode == 0)
					{
						//set the connection handle
						nRetCode = SQLAllocHandle(SQL_HANDLE_DBC, EnvironmentHandle, out ConnectionHandle);
						// Only a SQL_NEED_DATA reply is parsed; any other result leaves
						// enumServers empty, so null is returned.
						if (nRetCode == 0)
							//enumerate any server that is returned
							if (SQL_NEED_DATA == SQLBrowseConnect(ConnectionHandle, InConnect, (short)InConnect.Length, sb, SQL_MAX_MESSAGE_LENGTH, out nDataLen))
							{
								//grow the buffer when the list does not fit
								if (SQL_MAX_MESSAGE_LENGTH < nDataLen)
								{
									// nDataLen holds the length the full list needs, so the buffer
									// grows to it and the browse is repeated.
									sb.Capacity = nDataLen;
									if (SQL_NEED_DATA != SQLBrowseConnect(ConnectionHandle, InConnect, (short)InConnect.Length, sb, nDataLen, out nDataLen))
										throw new Exception("Unable to read the list of Sql servers.");
								}

								enumServers = sb.ToString();
								start_pos = enumServers.IndexOf("{") + 1;
								// end_pos is a length, not an index: for "X={a,b}", '{' at 2 gives
								// start_pos 3, '}' at 6 gives 3, and Substring yields "a,b".
								end_pos = enumServers.IndexOf("}") - start_pos;
								// A start_pos of 0 means no '{' was found, and an end_pos of 0 or
								// less means no '}' or empty braces.
								if (start_pos > 0)
								{
									if (end_pos > 0)
									{
										enumServers = enumServers.Substring(start_pos, end_pos);
									}
									else
									{
										enumServers = string.Empty;
									}

								}
								else
								{
									enumServers = string.Empty;
								}
							}
					}
				}
			}
			catch (Exception ex)
			{
				enumServers = String.Empty;
				throw new Exception("Error while trying to find Sql servers : " + ex.Message);
			}

			finally
			{

				// The connection handle was allocated from the environment, so it is freed first.
				if (ConnectionHandle != IntPtr.Zero)
					SQLFreeHandle(SQL_HANDLE_DBC, ConnectionHandle);

				if (EnvironmentHandle != IntPtr.Zero)
					SQLFreeHandle(SQL_HANDLE_ENV, EnvironmentHandle);
			}

			//Split the list
			if (enumServers.Length > 0)
				servers = enumServers.Split(',');

			// When no server is found, the result is null, not an empty array.
			return servers;
		}
	}
}
