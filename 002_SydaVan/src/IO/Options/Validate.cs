/*
 * Two helpers report whether a string contains any character from a shared forbidden set, one set
 * for file names and one for file roots, stopping at the first match found.
 */
using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace SydaVan.IO.Options;

public static class Validate
{
	public static bool InvalidCharacterPresent(string value)
	{
		// A null value counts as having no invalid characters, so the result is false.
		if (value == null)
		{
			return false;
		}
		char[] iNVALID_FILE_CHARS = SydaVan.LL.Shared.SharedDefinitions.INVALID_FILE_CHARS;
		for (int num3 = 0; num3 < iNVALID_FILE_CHARS.Length; num3++)
		{
			char c = iNVALID_FILE_CHARS[num3];
			if (value.IndexOf(c) >= 0)
			{
				return true;
			}
		}
		return false;
	}

	public static bool InvalidFileRootCharacterPresent(string value)
	{
		char[] iNVALID_FILEROOT_CHARS = SydaVan.LL.Shared.SharedDefinitions.INVALID_FILEROOT_CHARS;
		for (int b = 0; b < iNVALID_FILEROOT_CHARS.Length; b++)
		{
			char c = iNVALID_FILEROOT_CHARS[b];
			if (value.IndexOf(c) != -1)
			{
				return true;
			}
		}
		return false;
	}
}
