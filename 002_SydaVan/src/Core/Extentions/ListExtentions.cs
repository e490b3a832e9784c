/*
 * Joins a list's items into one string, putting the separator after each item.
 */
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Extentions
{
  public static class ListExtentions
  {
    public static string ToSeperatedString<T>(this List<T> lst, char separator)
    {
      StringBuilder stringBuilder = new StringBuilder();
      foreach (T obj in lst)
      {
        stringBuilder.Append(obj.ToString());
        stringBuilder.Append(separator);
      }
      // Drops the trailing separator left by the loop; an empty list yields an empty string.
      if (stringBuilder.Length > 0)
        stringBuilder.Remove(stringBuilder.Length - 1, 1);
      return stringBuilder.ToString();
    }
  }
}
