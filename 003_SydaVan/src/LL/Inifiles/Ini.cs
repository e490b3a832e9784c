/*
 * Reads and writes Windows INI values through the kernel32 profile-string functions, and exposes
 * boolean settings read from an INI path under the program directory. Each setting method rebuilds
 * the program directory from the executable path, builds the path with SingletonHolder503.Combine
 * and "Temp", and passes a fixed section and key to ReadBoolValue. No state is kept between calls,
 * so each call goes back to the file.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace SydaVan.LL.Inifiles {
	public class Ini {
		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnValue, int size, string filePath);

		/// <summary>
		/// The native result is returned as is: nonzero means the write succeeded.
		/// </summary>
		public static long WriteValue(string path, string section, string key, string value) {
			return WritePrivateProfileString(section, key, value, path);
		}

		/// <summary>
		/// The buffer and size are fixed at 255 including the terminating null, so longer values
		/// come back cut to 254 characters; a missing key or file yields the empty default.
		/// </summary>
		public static string ReadValue(string path, string Section, string Key) {
			StringBuilder returnvalue = new StringBuilder(255);

			GetPrivateProfileString(Section, Key, "", returnvalue, 255, path);

			return returnvalue.ToString();
		}

		/// <summary>
		/// Only the exact, case-sensitive strings "True" and "False" are recognised; anything else,
		/// including "true", an empty value or a missing key, reaches the final return.
		/// </summary>
		public static bool ReadBoolValue(string path, string Section, string Key) {
			string value = "", svalue;
			StringBuilder returnvalue = new StringBuilder(255);

			GetPrivateProfileString(Section, Key, value, returnvalue, 255, path);
			svalue = returnvalue.ToString();

			if(svalue == "True")

				return true;

			else if(svalue == "False")

				return false;

			// Fallback for unrecognised or absent values, so "yes" and "" both read as true here.
			return true;
		}

		/// <summary>
		/// Same parsing as the overload above, but an unrecognised value returns defaultValue:
		/// "false" in lower case with defaultValue false gives false.
		/// </summary>
		public static bool ReadBoolValue(string path, string Section, string Key, bool defaultValue) {
			string value = "", svalue;
			StringBuilder returnvalue = new StringBuilder(255);

			GetPrivateProfileString(Section, Key, value, returnvalue, 255, path);
			svalue = returnvalue.ToString();

			if(svalue == "True")

				return true;

			else if(svalue == "False")

				return false;

			return defaultValue;
		}


		/// <summary>
		/// Passes SingletonHolder500.Build two forms of the program directory with "Tables": one
		/// combined with looked-up strings, and one resolved and normalized. The result is then
		/// combined with two more looked-up strings.
		/// </summary>
		public static string TablesDirectory() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			string originalDir = PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var tablesDir = PathCombiner2.Combine(
				SingletonHolder500.Build(
					PathCombiner2.Combine(SingletonHolder503.Combine(currentDir, StringTable.Lookup(36596)), StringTable.Lookup(36601), StringTable.Lookup(36482)),
					originalDir,
					"Tables"),
				StringTable.Lookup(36533),
				StringTable.Lookup(36537)
			);
			
				return tablesDir;
		}

		public static bool DeleteTempFiles() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			// Reads the key ConsoleApplication from the section named "MailingCTL.ini"; a missing
			// value reads as true.
			return ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "MailingCTL.ini", "ConsoleApplication");
		}

		public static bool DPSInstalled() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			return ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "Configure", "DPSInstalled");
		}

		public static bool Singleton() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var singleton = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "XMLOutput", "Singleton");
			return singleton;
		}

		public static bool MailsortAccreditation() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			// The only setting here that passes a default, so a missing or unrecognised
			// Accreditation value gives false rather than true.
			var accreditation = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "Mailsort", "Accreditation", false);
			return accreditation;
		}

		public static bool SuppressCygnusButtons() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var suppressCygnusButtons = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "SortixLite", "SuppressCygnusButtons");
			return suppressCygnusButtons;
		}

		/// <summary>
		/// This returns true unless the file holds exactly "False" for this key.
		/// </summary>
		public static bool SuppressXmlOutput() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var suppressXmlOutput = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "XMLOutput", "SuppressXmlOutput");
			return suppressXmlOutput;
		}

		public static bool SuppressSqliteOutput() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var suppressSqliteOutput = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "SqliteOutput", "SuppressSqliteOutput");
			return suppressSqliteOutput;
		}

		public static bool SingleThreaded() {
			string currentDir = ProgramDirectoryLocator.GetProgramDirectory(DirectoryLocator.GetDirectory(ExecutablePathLocator.GetPath()));
			PathNormalizer.Normalize(PathResolver.Resolve(currentDir));
			var singleThreaded = ReadBoolValue(SingletonHolder503.Combine(currentDir, "Temp"), "SortixLite", "SingleThreaded");
			return singleThreaded;
		}
	}
}
