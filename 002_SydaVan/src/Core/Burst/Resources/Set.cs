using System;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// This object can be used as a replacement for a string in cases where we want to not pass duplicate characters.  We use this during parsing to optimize Regular Expressions MCHAR matching
    /// </summary>
    public class Set
    {


        private char[] chars;
        /// <summary>
        /// The returned array is the live sorted store, so a caller that writes into it can break
        /// the ordering the lookups rely on.
        /// </summary>
        public char[] CharArray
        {
            get
            {
                return chars;
            }
        }

        /// <summary>
        /// Returns a new instance of the Set class
        /// </summary>
        /// <param name="charSet">The orginal string used to define the original character set</param>
        public Set(string charSet)
        {
            chars = charSet.ToCharArray();
            // Sorting is what lets the & operators use a binary search; any later change to chars
            // must keep the array sorted or lookups will miss characters.
            Array.Sort(chars);
        }

        /// <summary>
        /// Returns a char from the set based on its collating sequence position
        /// </summary>
        public char this[int index]
        {
            get
            {
                // Negative indexes and indexes at or past the length both fall through to the
                // exception below.
                if (index < 0)
                {
                }
                else
                {
                    if (index < chars.Length)
                    {
                        return chars[index];
                    }
                }
                throw new Exception("Invalid index", new Exception(""));
            }
        }

        /// <summary>
        /// Returns a boolean as to whether a char is present within the set
        /// </summary>
        public static bool operator &(Set lhs, char rhs)
        {
            // BinarySearch returns a negative value when the char is absent, so only zero or above
            // means present.
            int result = Array.BinarySearch(lhs.chars, rhs);
            bool found = (result >= 0);
            return found;
        }

        /// <summary>
        /// Returns a boolean as to whether a char is present within the set
        /// </summary>
        public static bool operator &(char lhs, Set rhs)
        {
            bool found = rhs & lhs;
            return found;
        }

        /// <summary>
        /// Returns a boolean as to whether any of the character(s) in the lhs string are present within the set
        /// </summary>
        public static bool operator &(string lhs, Set rhs)
        {
            // Reorders the operands to reach the Set and string overload, which tests for any
            // shared character rather than for the whole string.
            bool found = rhs & lhs;
            return found;
        }

        /// <summary>
        /// Returns a boolean as to whether any of the character(s) in the rhs string are present within the set
        /// </summary>
        public static bool operator &(Set lhs, string rhs)
        {
            // An empty rhs string always yields false, since IndexOfAny finds nothing.
            bool found = rhs.IndexOfAny(lhs.chars) > -1;
            return found;
        }

        /// <summary>
        /// Rebuilds the characters in sorted order, not the order given to the constructor: "cab"
        /// becomes "abc".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(chars.GetLength(0));
            foreach (char c in chars)
            {
                sb.Append(c);
            }
            return sb.ToString();
        }
    }
}
