/*
 * Reads, writes and deletes INI entries through kernel32, and lists a section's key names. GetKeys
 * owns an unmanaged buffer, frees it in finally, and has MarshalSection split the returned
 * characters into a list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

namespace SydaVan.LL.Inifiles {
	public class MailmarkIni {
		/// <summary>
		/// The imports use default ANSI marshalling, one byte per character, so this byte count
		/// matches the 32767-character size passed to the API.
		/// </summary>
		public const int _maxSectionSize = 32767;

		[DllImport("kernel32", EntryPoint = "WritePrivateProfileString")]
		private static extern long WritePrivateProfileString(string section, string key, string value, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnValue, int size, string filePath);

		[DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
		private static extern int GetPrivateProfileString(string section, string key, string defaultValue, IntPtr returnBuffer, uint size, string filePath);

		public static bool WriteValue(
			string iniFilePath,
			string section,
			string key,
			string value
			) {

			return WritePrivateProfileString(section, key, value, iniFilePath) != 0;
		}

		public static string ReadValue(string iniFilePath, string Section, string Key) {
			StringBuilder returnvalue = new StringBuilder(255);
			GetPrivateProfileString(Section, Key, "", returnvalue, 255, iniFilePath);
			return returnvalue.ToString();
		}

		public static void DeleteSCID(string iniFilePath, string section, string key) {
			// A null value makes the API remove the key rather than write it.
			WritePrivateProfileString(section, key, null, iniFilePath);
		}

		private static List<string> GetKeys(string section, string iniFilePath) {
			List<string> returnvalue = new List<string>();
			IntPtr buffer = Marshal.AllocCoTaskMem(_maxSectionSize);
			try {
				// A null key asks for every key name in the section, each null-terminated, with
				// one more null after the last; the result excludes that final null.
				int bytesReturned = GetPrivateProfileString(section, null, StringTable.Lookup(32985), buffer, 32767u, iniFilePath);
				returnvalue = MarshalSection(buffer, bytesReturned);
			}
			finally {
				Marshal.FreeCoTaskMem(buffer);
			}
			return returnvalue;
		}

		private static List<string> MarshalSection(IntPtr buffer, int bytesReturned) {
			var returnValue = new List<string>();
			if(bytesReturned <= 0)
				return returnValue;
			// Dropping one character removes the last name's own null: for keys "a" and "b", the
			// buffer is "a\0b\0\0", bytesReturned is 4, and "a\0b" splits into "a" and "b".
			string[] tmp = Marshal.PtrToStringAnsi(buffer, bytesReturned - 1).Split('\0');
			int i = 0;
			while(i < tmp.Length) {
				returnValue.Add(tmp[i]);
				i++;
			}
			return returnValue;
		}
	}
}
