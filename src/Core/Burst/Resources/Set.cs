/*
 * Holds a sorted character array and tests membership: a single char by binary search, and a
 * string by whether it shares any char with the set. Contains wraps the & operators.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
  public class Set
  {

    public Set(string charSet)
    {
      chars = charSet.ToCharArray();
      // Sorting lets & use BinarySearch, and duplicates are kept, so new Set("aab") has three
      // entries and the indexer gives 'a', 'a', 'b'.
      Array.Sort(chars);
    }

    public char this[int index]
    {
      get
      {
        if (index < 0 || index > (chars.Length - 1))
        {
          throw new ArgumentOutOfRangeException(nameof(index), "index out of range");
        }
        else
        {
          return chars[index];
        }
      }
    }

    public static bool operator &(Set lhs, char rhs)
    {
      int found = Array.BinarySearch(lhs.chars, rhs);
      return found >= 0;
    }

    public static bool operator &(char lhs, Set rhs)
    {
      return rhs & lhs;
    }

    public static bool operator &(string lhs, Set rhs)
    {
      return rhs & lhs;
    }

    public static bool operator &(Set lhs, string rhs)
    {
      // True when any character of rhs is in the set; an empty string gives false.
      return rhs.IndexOfAny(lhs.chars) > -1;
    }

    public char[] CharArray
    {
      // Returns the array that & searches, not a copy, so it must stay sorted for membership tests
      // to work.
      get
      {
        return chars;
      }
    }

    public override string ToString()
    {
      var sb = new System.Text.StringBuilder(chars.GetLength(0));
      char[] cc = chars;
      for (int i = 0; i < cc.Length; i++)
      {
        char c = cc[i];
        sb.Append(c);
      }

      return sb.ToString();
    }

    public static implicit operator char[](Set set)
    {
      return set.chars;
    }
    public bool Contains(char c)
    {
      return this & c;
    }
    public bool Contains(string s)
    {
      return this & s;
    }
    /// <summary>
    /// A set of the characters that the Base64 text encodes (UTF-16).
    /// </summary>
    public static Set FromBase64String(string encoded)
    {
      return new Set(System.Text.Encoding.Unicode.GetString(Convert.FromBase64String(encoded)));
    }
    private char[] chars;
  }
}
