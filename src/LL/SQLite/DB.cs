/*
 * Reads descriptive metadata from the first row of an SQLite database's dps_information table into
 * a DBInfo value that also carries the file path.
 */
using System;
using System.Data.SQLite;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.IO;
using SydaVan;

namespace SydaVan.LL.SQLite
{
/// <summary>
/// Plain value holder; ToString puts the six strings on separate lines in the order Desc,
/// BuildDate, Notice, ExtraInfo, VersionNumber, Path.
/// </summary>
public struct DBInfo
{
  public DBInfo( string desc, string buildDate, string notice, string extraInfo, string versionNumber, string path )
  {
    Desc = desc;
    Notice = notice;
    BuildDate = buildDate;
    VersionNumber = versionNumber;
    ExtraInfo = extraInfo;
    Path = path;

  }
  public string Desc;
  public string BuildDate;
  public string Notice;
  public string ExtraInfo;
  public string VersionNumber;
  public string Path;

  public override string ToString()
  {
  	return $"{Desc}\n{BuildDate}\n{Notice}\n{ExtraInfo}\n{VersionNumber}\n{Path}";
  }
}	
    public static class DB
    {

    	/// <summary>
    	/// An open failure is rethrown as a "not found" exception, with the original kept as the
    	/// inner exception.
    	/// </summary>
    	public static DBInfo GetDBInfo(string dbPath, string DBPassword)
    	{

            SQLiteConnection connection = null;
            try
            {
                connection = new SQLiteConnection( "Data Source=" + dbPath + StringTable.Lookup(37333) );
                connection.Open();
            }
              catch (Exception e)
              {
                throw new Exception($"{dbPath} not found." , e );
              }

	        using (SQLiteDataReader myReader = new SQLiteCommand( "SELECT * FROM dps_information", connection ).ExecuteReader() )
	        {
	        	try
	        	{
			        // Only the first row is read. If the table has no row or any column lookup
			        // fails, the catch replaces the error with a generic exception and the
			        // original is not attached.
			        myReader.Read();
			        string Desc = myReader[StringTable.Lookup(37247)].ToString();
			        string BuildDate = myReader[StringTable.Lookup(37147)].ToString();
			        string Notice = myReader[StringTable.Lookup(37134)].ToString();
			        string ExtraInfo = myReader[StringTable.Lookup(37124)].ToString();
			        string VersionNumber = myReader[StringTable.Lookup(37141)].ToString();
			        return new DBInfo( Desc, BuildDate, Notice, ExtraInfo, VersionNumber, dbPath );
			    }
			    catch 
			    {
                	throw new Exception( "Error loading Data Information.");
			    }
    	    }
    	}	
    }
}
