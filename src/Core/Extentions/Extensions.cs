using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace SydaVan.Core.Extentions
{
    /// <summary>
    /// Description: Contains several string extensions for use in .NET
    /// Date: 11/1/08 1800
    /// Modifications:
    ///     DropChars: added two new functions for Dropping chars from a string.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Helper function to check if all the given strings are null or empty
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static bool IsNullOrEmpty(params string[] str)
        {
            // Starts as true, so calling with no arguments returns true.
            bool result = true;

            foreach (var instr in str)
            {
                if (!string.IsNullOrEmpty(instr))
                {
                    result = false;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the rightmost text using the length specified
        /// </summary>
        /// <param name="str">The string to get the text from</param>
        /// <param name="length">The length to get</param>
        /// <returns>The cut off string</returns>
        public static string Right(this string str, int length)
        {
            // Throws ArgumentOutOfRangeException when length is negative or greater than
            // str.Length. With "abcdef" and 2 the start index is 4, which gives "ef".
            return str.Substring(str.Length - length, length);
        }

        /// <summary>
        /// Gets the leftmost text using the length specified
        /// </summary>
        /// <param name="str">The string to get the text from</param>
        /// <param name="length">The length to get</param>
        /// <returns>The cut off string</returns>
        public static string Left(this string str, int length)
        {
            // Throws when length is negative or exceeds the string length, and throws on a null
            // string.
            return str.Substring(0, length);
        }

        /// <summary>
        /// Determines if this string is an Integer
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsInteger(this string s)
        {
            long converted;

            // Accepts anything that parses as a 64-bit value, so text outside the int range still
            // counts as an integer. Null or empty text returns false.
            return (long.TryParse(s, out converted));
        }

        /// <summary>
        /// Returns DBNull.Value if the string is null or empty
        /// </summary>
        /// <param name="str">The string to check</param>
        /// <returns>DBNull.Value if null, the string value otherwise</returns>
        public static object UseDBNull(this string str)
        {
            object result = str;

            if (string.IsNullOrEmpty(str))
            {
                // Only null or empty text becomes DBNull. Whitespace is returned unchanged.
                result = DBNull.Value;
            }

            return result;
        }

        /// <summary>
        /// Removes the chars that are specified into an array of chars from the input string
        /// </summary>
        /// <param name="input">The string from which to remove the chars from</param>
        /// <param name="c">An array of chars to be removed from the input string</param>
        /// <returns>The input string with the chars removed</returns>
        public static string RemoveChars(this string input, char[] c)
        {
            // Splitting on every char in c and joining the pieces with nothing removes each of
            // those chars. For example "a-b.c" with '-' and '.' gives "abc".
            return String.Join(String.Empty, input.Split(c));
        }

        /// <summary>
        /// Drop the characters from the string defined in the input argument, drops can be a string
        /// such as " -.,!@#$%^&*()=[];'\/<>,.?:|}{\"\x5|!_+ €", any visable character +
        /// any non visable character can be passed in ascii format, IE \xA0
        /// </summary>
        /// <param name="str">String To Remove Characters From</param>
        /// <param name="drops">String of Chars To Remove</param>
        /// <returns>Formatted String</returns>
        /// <remarks>usage, string new = old.DropChars(c);</remarks>
        public static string DropChars(this string str, params char[] drops)
        {
            // Null or empty input is returned as is, so null is not turned into an empty string.
            return string.IsNullOrEmpty(str) ? str : string.Concat(str.Split(drops, StringSplitOptions.None));
        }

        /// <summary>
        /// Drop the characters from the string defined in the input argument, drops can be a string
        /// such as " -.,!@#$%^&*()=[];'\/<>,.?:|} {\"\x5|!_+ €", any visable character +
        /// any non visable character can be passed in ascii format, IE \xA0
        /// </summary>
        /// <param name="str">String To Remove Characters From</param>
        /// <param name="drops">String of Chars To Remove</param>
        /// <returns>Formatted String</returns>
        /// <remarks>usage, string new = old.DropChars(c);</remarks>
        public static string DropChars(this string str, string drops)
        {
            // The null check covers only str. A null drops string still throws on ToCharArray.
            return string.IsNullOrEmpty(str) ? str : str.RemoveChars(drops.ToCharArray());
        }
    }

    /// <summary>
    /// Description: Contains list extensions for use in .NET
    /// Date: 11/1/08 1800
    /// </summary>
    public static class ListExtentions
    {
        /// <summary>
        /// Converts a list of items to a string seperated by the given separator
        /// </summary>
        /// <typeparam name="T">The item to be placed into the string</typeparam>
        /// <param name="lst">The list to convert</param>
        /// <param name="separator">The separator placed between the items</param>
        /// <returns>The delimited string</returns>
        public static string ToSeperatedString<T>(this List<T> lst, char separator)
        {
            var builder = new StringBuilder();

            foreach (T o in lst)
            {
                // A null item throws here, because ToString is called on it.
                builder.Append(o.ToString());
                builder.Append(separator);
            }
            // Every item is followed by a separator, so the last character is dropped. For items
            // 1, 2, 3 and ',' the builder holds "1,2,3," and returns "1,2,3". An empty list
            // returns an empty string.
            var trimmedString = builder.Length > 0 ? builder.Remove(builder.Length - 1, 1) : builder;
            return trimmedString.ToString();
        }
    }

    /// <summary>
    /// Description: Collections of array extentions
    /// Date: 11/1/08 1800
    /// </summary>
    public static class ArrayExtentions
    {
        /// <summary>
        /// Returns a true or false if the value exists in the array
        /// </summary>
        /// <typeparam name="T">The array type</typeparam>
        /// <param name="arr">The array to browse</param>
        /// <param name="val">The value to look for</param>
        /// <returns>True if found, false otherwise</returns>
        public static bool Contains<T>(this T[] arr, T val)
            where T : IComparable<T>
        {
            int x = 0;
            bool isFound = false;

            // Scans from index 0 and stops after the first element that compares equal. An empty
            // array returns false, and a null element in a reference-type array throws on
            // CompareTo.
            while (x < arr.Length)
            {
                if (isFound)
                {
                    break;
                }

                isFound = (arr[x].CompareTo(val) == 0);

                x++;
            }

            return isFound;
        }

        /// <summary>
        /// A custom binary search for a given array, the array itself is assumed to be sorted
        /// in ascending order
        /// </summary>
        /// <typeparam name="T">The input array type</typeparam>
        /// <typeparam name="K">The key input type</typeparam>
        /// <param name="inputArray">The input array being binary searched</param>
        /// <param name="key">The key being used in the search</param>
        /// <param name="min">The minumum index to search from</param>
        /// <param name="max">The maximum index to search to</param>
        /// <returns>Returns the index of the key, or -1 if it is not found</returns>
        public static int MyBinarySearch<T, K>(this T[] inputArray, K key, int min = -1, int max = -1) where T : IComparable<K>
        {
            bool first = min == -1;
            // Converts the sentinel -1 into the first index. Any other min is used as given, so a
            // caller passing a real lower bound must keep it within the array.
            while (first)
            {
                min = 0;
                first = false;
            }
            first = max == -1;
            // Converts the sentinel -1 into the last index. For an empty array max becomes -1 and
            // the loop below never runs, so the result is -1.
            while (first)
            {
                max = inputArray.Length - 1;
                first = false;
            }

            while (min <= max)
            {
                // With ascending input, min 0 and max 9 give mid 4. The sum can overflow int only
                // when both bounds are near int.MaxValue.
                int mid = (min + max) / 2;
                T value = inputArray[mid];
                int check = value.CompareTo(key);
                // A comparison of zero ends the search at once. With duplicate keys, any matching
                // index may be returned, not necessarily the first.
                first = check == 0;

                while (first)
                {
                    return mid;
                }
                bool greater = check > 0;
                // A value greater than the key means the key can only lie to the left, so max
                // moves below mid. Otherwise min moves above mid. Either way the range shrinks by
                // at least one, so the loop ends.
                switch (greater == true ? 0 : 1)
                {
                    case 0:
                        max = mid - 1;
                        break;
                    default:
                        min = mid + 1;

                        break;
                }
            }
            return -1;
        }
    }


    /// <summary>
    /// Description: Contains several generic extensions for use in .NET
    /// Date: 11/1/08 1800
    /// </summary>
    public static class GenericExtentions
    {
        /// <summary>
        /// A generic swap function that allows for any type to be swapped
        /// </summary>
        /// <typeparam name="T">The Input type to be swaped</typeparam>
        /// <param name="x">The left value</param>
        /// <param name="y">The right value</param>
        public static void Swap<T>(ref T x, ref T y)
        {
            T temp = x;
            x = y;
            y = temp;
        }
    }
}
