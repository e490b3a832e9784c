/*
 * Holds process-wide database configuration in static fields and reads descriptive metadata from a
 * database file beside the executable. Callers set the path and password, then pass a DBSettings
 * to SetDBSettings, which publishes its data path and forwards the password to the Burst database.
 * GetDBInfo opens its own connection and returns the first row of a metadata query as a DBInfo.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;

using ibex4;

namespace SydaVan.Core.PAF.Resources
{
	/// <summary>
	/// Plain record of database metadata; Path is the file the values were read from.
	/// </summary>
	public struct DBInfo
	{
		public string Desc;
		public string BuildDate;
		public string Notice;
		public string ExtraInfo;
		public string VersionNumber;
		public string Path;
		public DBInfo(string desc, string buildDate, string notice, string extraInfo, string versionNumber, string path)
		{
			this.Desc = desc;
			this.BuildDate = buildDate;
			this.Notice = notice;
			this.ExtraInfo = extraInfo;
			this.VersionNumber = versionNumber;
			this.Path = path;
		}

		public override string ToString()
		{
			// The first five fields share one separator, and Path is appended after a different
			// one.
			return Desc + PayloadLoader.GetString(63649) + BuildDate + PayloadLoader.GetString(63649) + Notice + PayloadLoader.GetString(63649) + ExtraInfo + PayloadLoader.GetString(63649) + VersionNumber + PayloadLoader.GetString(63672) + Path;
		}
	}

    public static class Database
	{
		internal static bool LiteMode = false;
		internal static bool IsSealed;
		internal static bool Obfuscated;
		internal static bool IsReady;

		static Database() 
		{
			m_path = null;
			m_password = null;
			Settings = null;
			IsSealed = true;
			Obfuscated = false;
			IsReady = false;
		}

		private static string m_path;
		private static string m_password;
		internal static DBSettings Settings;

		public static void SetBurstPath(string filename)
		{
			SydaVan.Core.Burst.Resources.DB.SetPath(filename);
		}

		/// <summary>
		/// The password reaches the Burst database only if SetPassword was called beforehand; when
		/// it is blank, that database's password is not assigned here.
		/// </summary>
		public static void SetDBSettings(DBSettings dbSettings, bool obfuscate = false, bool lite = false)
		{
			SBSSettings.DataPath = dbSettings.DBPath;

            bool b;

			if (b = !string.IsNullOrWhiteSpace(m_password))
				SydaVan.Core.Burst.Resources.DB.DBPassword = m_password;

			Settings = dbSettings;
			LiteMode = lite;
			Obfuscated = obfuscate;
		}

		/// <summary>
		/// Clear the Organisations and POBox Lookups to release memory
		/// </summary>
		public static void ClearLUPS()
		{
			Static.ClearLookups();
		}

		public static bool Initialised { get { return IsReady; } }

        public static void SetPath(string filename)
		{
			m_path = filename;
        }

		public static string GetPath()
		{
			return m_path;
		}

		public static void SetPassword(string password)
		{
			m_password = password;
		}

		internal static string Password
		{
			get { return m_password; }
		}

		public static DBInfo GetDBInfo()
		{
			// The file name is fixed and resolved against the application's startup folder, not
			// against the configured path.
			string k = System.IO.Path.Combine(Application.StartupPath, PayloadLoader.GetString(59695));

			SQLiteConnection sqlc = null;

			try
			{
				sqlc = new SQLiteConnection(PayloadLoader.GetString(59710) + k + PayloadLoader.GetString(59660), true);
				sqlc.Open();
			}
			catch (Exception ex)
			{
				// Open failures are rethrown with the file path in the message and the original
				// exception as the inner one.
				throw new Exception(PayloadLoader.GetString(59662) + k + PayloadLoader.GetString(59616), ex);
			}

			string sql = PayloadLoader.GetString(59618);
			SQLiteCommand sqlcmd = new SQLiteCommand(sql, sqlc);
			SQLiteDataReader sqlr = sqlcmd.ExecuteReader();

			DBInfo dBInfo;
			try
			{
				// If the query returns no row, reading a column throws, and the catch replaces
				// that with a generic exception that drops the original cause.
				sqlr.Read();
				string desc = Convert.ToString(sqlr[PayloadLoader.GetString(59577)]);

				string buildDate = Convert.ToString(sqlr[PayloadLoader.GetString(59591)]);

				string notice = Convert.ToString(sqlr[PayloadLoader.GetString(59598)]);

				string extraInfo = Convert.ToString(sqlr[PayloadLoader.GetString(59567)]);

				string versionNumber = Convert.ToString(sqlr[PayloadLoader.GetString(59601)]);

				dBInfo = new DBInfo(desc, buildDate, notice, extraInfo, versionNumber, k);
			}
			catch
			{
				throw new Exception(PayloadLoader.GetString(59569));
			}
			return dBInfo;
		}
	}
}
