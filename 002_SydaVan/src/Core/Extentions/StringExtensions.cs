/*
 * String helpers for substring shortcuts, an integer check, mapping empty values to DBNull, and
 * character removal.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaVan.Core.Extentions
{
  public static class StringExtensions
  {
    /// <summary>
    /// Returns true only when every argument is null or empty, and also when no arguments are
    /// passed.
    /// </summary>
    public static bool IsNullOrEmpty(params string[] str)
    {
      for (int index = 0; index < str.Length; ++index)
      {
        if (!string.IsNullOrEmpty(str[index]))
          return false;
      }
      return true;
    }

    /// <summary>
    /// Takes the last length characters; a length greater than the string's makes Substring throw.
    /// </summary>
    public static string Right(this string str, int length)
    {
      return str.Substring(str.Length - length, length);
    }

    public static string Left(this string str, int length)
    {
      return str.Substring(0, length);
    }

    /// <summary>
    /// Accepts any value that fits in a long, not only in an int.
    /// </summary>
    public static bool IsInteger(this string s)
    {
      long result;
      return long.TryParse(s, out result);
    }

    public static object UseDBNull(this string str)
    {
      if (string.IsNullOrEmpty(str))
        return (object) DBNull.Value;
      return (object) str;
    }

    public static string RemoveChars(this string input, char[] c)
    {
      return new string(input.ToCharArray().Where<char>((Func<char, bool>) (x => !((IEnumerable<char>) c).Contains<char>(x))).ToArray<char>());
    }

    public static string DropChars(this string str, params char[] drops)
    {
      // Splitting on the drop characters and joining with no separator removes each occurrence of
      // them.
      return string.IsNullOrEmpty(str) ? str : string.Join(string.Empty, str.Split(drops, StringSplitOptions.None));
    }

    public static string DropChars(this string str, string drops)
    {
      return string.IsNullOrEmpty(str) ? str : str.RemoveChars(drops.ToArray());
    }
  }
}
