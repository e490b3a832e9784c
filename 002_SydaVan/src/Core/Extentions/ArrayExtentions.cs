/*
 * Extension methods that search arrays by CompareTo: a linear scan for membership and an iterative
 * binary search.
 */
using System;

namespace SydaVan.Core.Extentions
{
  public static class ArrayExtentions
  {
    public static bool Contains<T>(this T[] arr, T val) where T : IComparable<T>
    {
      int index = 0;
      while (index < arr.Length && arr[index].CompareTo(val) != 0)
        ++index;
      return index < arr.Length;
    }

    /// <summary>
    /// Expects the array in ascending order; a bound of -1 defaults to that end of the array, and a
    /// result of -1 means the key was not found.
    /// </summary>
    public static int MyBinarySearch<T, K>(this T[] inputArray, K key, int min = -1, int max = -1) where T : IComparable<K>
    {
      if (min == -1)
        min = 0;
      if (max == -1)
        max = inputArray.Length - 1;
      while (min <= max)
      {
        int index = (min + max) / 2;
        T x = inputArray[index];
        int num = x.CompareTo(key);
        if (num == 0)
          return index;
        if (num > 0)
          max = index - 1;
        else
          min = index + 1;
      }
      return -1;
    }
  }
}
