/*
 * Offers static string helpers for a text-matching engine: bracket lookup, character dropping and
 * counting against Set instances, splitting text where letters give way to digits or back, and a
 * tokenizer that records where each word starts. These helpers feed a chain that expands
 * delivery-point ranges. DeliveryPointsFromRanges breaks the input into parts. ExpandPatternPair
 * classifies each end of a range through GetUKNumericPattern and its format table, then
 * ExpandRange enumerates the values. The only shared state is read-only: the bracket table and the
 * fixed salt bytes used by Crypt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Security.Cryptography;
using System.IO;
using System.Text.RegularExpressions;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
    /// <summary>
    /// Stateless helper class, so every member can be called from any thread, apart from whatever
    /// the shared Resources sets and StringTable do.
    /// </summary>
    public static class Functions
    {
        /// <summary>
        /// Pairs of an opening character (column 0) and its closing character (column 1). Some rows
        /// repeat, and only the first match is ever used, so a repeat changes nothing.
        /// </summary>
        private static char[,] bracketChars = new char[16, 2]
		{
		{'(', ')' }, { '<', '>' }, { '[', ']' }, { '{', '}'},
		{ '\'', '\'' }, { '"', '"' }, {'«', '»' }, { '{', '}'},
		{ '‹', '›' }, { '‘', '’' }, { '“', '”' }, { '‹', '›'},
		{'「', '」' }, { '「', '」' }, { '(', ')' }, { '⁅', '⁆'}
		};

        /// <summary>
        /// Number of rows, read from the table so that adding a row needs no other change.
        /// </summary>
        private static int bracketCharCount = bracketChars.GetLength(0);

        /// <summary>
        /// Returns the closing partner for an opening character, for example '(' gives ')', and
        /// returns '\0' when the character opens nothing. Quote rows pair a character with itself,
        /// so a quote is its own partner, while a closing character such as ')' gives '\0'.
        /// </summary>
        public static char IsBracket(char inChar)
        {
            char brace = '\0';

            for (int i = 0; i < bracketCharCount; i++)
            {
                if (inChar == bracketChars[i, 0])
                {
                    brace = bracketChars[i, 1];
                    break;
                }
            }

            return brace;
        }

        public static string ReplaceLast(this string text, string search, string replace)
        {
            int pos = 0;

            pos = text.LastIndexOf(search);
            // Only the last occurrence is replaced, for example "a-b-c".ReplaceLast("-", "+")
            // gives "a-b+c". When search is absent the same string comes back.
            return pos < 0 ? text : text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }


        /// <summary>
        /// Looks the key up in the resource dictionary and returns that item's Tidied form. A null
        /// or empty key, or a key with no entry, comes back unchanged.
        /// </summary>
        public static string GetTidied(this string key, ResourceDictionary dict)
        {
            if (string.IsNullOrEmpty(key) == false)
            {
                DictionaryDBItem item = dict[key];
                if (item != null)
                {
                    return item.Tidied;
                }
            }
            return key;
        }

        /// <summary>
        /// Removes every character found in dropChars, or swaps it for replace when replace is
        /// non-empty. With dropChars {'-'} and replace "_", "a-b" becomes "a_b". With replace null
        /// it becomes "ab".
        /// </summary>
        public static string DropChars(string str, Set dropChars, string replace = null)
        {
            StringBuilder safeChars = new StringBuilder();
            string _str = str;
            char thisChar;

            if (string.IsNullOrEmpty(str) == false)
            {
                // Shortcut that returns the input without building a new string when the Set's
                // string test reports no match.
                if (dropChars.Contains(str) == false)
                {
                    return str;
                }
                for (int i = 0; i < _str.Length; i++)
                {
                    thisChar = _str[i];

                    bool isMatch = dropChars.Contains(thisChar);

                    if (isMatch == true)
                    {
                        // A null or empty replace means the character is simply left out.
                        if (string.IsNullOrEmpty(replace) == false)
                        {
                            safeChars.Append(replace);
                        }
                        continue;
                    }

                    safeChars.Append(thisChar);
                }
                return safeChars.ToString();
            }
            return str;
        }

        /// <summary>
        /// Collapses each run of charToRemove into a single copy and keeps every other character.
        /// For example "a--b---c" with '-' gives "a-b-c".
        /// </summary>
        public static string RemoveDuplicates(string str, char charToRemove)
        {
            StringBuilder sb = new StringBuilder();
            bool wasRemoved = false;
            int pos = 0;


            // Null and one-character strings cannot hold a run, so they come back as they are.
            if (str == null || str.Length < 2)
                return str;

            sb.Length = 0;

            while (pos < str.Length)
            {
                char thisChar = str[pos];
                // wasRemoved is true while inside a run, so only the first character of the run is
                // appended. Any other character ends the run.
                if (thisChar == charToRemove)
                {
                    if (wasRemoved == false)
                    {
                        wasRemoved = true;
                        sb.Append(charToRemove);
                    }
                }
                else
                {
                    if (wasRemoved == true)
                    {
                        wasRemoved = false;
                    }
                    sb.Append(thisChar);
                }
                pos++;
            }

            return sb.ToString();
        }


        /// <summary>
        /// Finds where a leading run of letters or digits ends and returns the index where the rest
        /// of the string starts, or -1 when no change is found or the string is shorter than 2.
        /// With digits in Numerics and letters in Alphas, "12AB" gives 2 from the left. From the
        /// right, 'B' and 'A' are letters and '2' ends the run at index 1, so the +1 adjustment
        /// also gives 2.
        /// </summary>
        public static int PositionOfAlphaCharChange(string str, bool fromRight = false)
        {
            int pos = 0;
            int result = -1;
            bool isFirst = true;
            bool foundAlpha = false;
            char searchChar;

            if (string.IsNullOrEmpty(str) == false && str.Length > 1)
            {
                if (fromRight == false)
                {
                    pos = 0;
                }
                else
                {
                    pos = str.Length - 1;
                }

                // The bound tests cover both directions: the left scan stops past the end and the
                // right scan stops below zero.
                while (pos < str.Length && pos >= 0)
                {
                    searchChar = str[pos];
                    // The run's type is set by the first character only. A first character that is
                    // a letter starts a letter run, and anything else is treated as the start of a
                    // digit run.
                    if (isFirst && Resources.Resources.Alphas.Contains(searchChar))
                    {
                        foundAlpha = true;
                    }
                    else if (foundAlpha && !Resources.Resources.Alphas.Contains(searchChar))
                    {
                        // When scanning from the right the break happens one place left of the
                        // run, so adding 1 gives the first index of the run. This keeps both
                        // directions pointing at the same split index.
                        result = pos + (fromRight ? 1 : 0);
                        break;
                    }
                    else if (!foundAlpha && !Resources.Resources.Numerics.Contains(searchChar))
                    {
                        // A first character that is neither letter nor digit stops the scan at
                        // once, giving 0 from the left.
                        result = pos + (fromRight ? 1 : 0);
                        break;
                    }
                    isFirst = false;
                    if (fromRight == false)
                        pos++;
                    else
                        pos--;
                }
                // result is still -1 here if the loop finished without a break.
                pos = result;
            }
            else
                pos = -1;
            return pos;
        }

        /// <summary>
        /// Splits the string in two where a leading run of alphaSet characters, or of numericSet
        /// characters, ends. Callers can pass other sets, as ExtractNumeric does. Null sets fall
        /// back to the shared Alphas and Numerics.
        /// </summary>
        public static string[] SplitOnAlphaCharChange(string str, Set alphaSet = null, Set numericSet = null)
        {
            string[] splits = null;

            if (alphaSet == null)
            {
                alphaSet = Resources.Resources.Alphas;
            }
            if (numericSet == null)
            {
                numericSet = Resources.Resources.Numerics;
            }

            if (String.IsNullOrEmpty(str))
            {
                // Null or empty input gives a null array rather than an empty one.
                splits = null;
            }
            else if (str.Length < 2)
            {
                splits = new string[1];
                splits[0] = str;
                return splits;
            }
            else
            {
                int pos2 = 0;
                bool foundAlpha = false;
                int foundAnchor = -1;

                while (pos2 < str.Length)
                {
                    // As in PositionOfAlphaCharChange, only index 0 decides whether this is a
                    // letter run.
                    if (pos2 == 0 && alphaSet.Contains(str[pos2]))
                    {
                        foundAlpha = true;
                    }
                    else if (foundAlpha == true && !alphaSet.Contains(str[pos2]))
                    {
                        foundAnchor = pos2;
                        break;
                    }
                    else if (foundAlpha == false && !numericSet.Contains(str[pos2]))
                    {
                        // When index 0 belongs to neither set the anchor is 0, so the result is an
                        // empty first part followed by the whole string.
                        foundAnchor = pos2;
                        break;
                    }
                    pos2++;
                }
                // Example, with digits in numericSet: "12A" splits into "12" and "A". A string
                // made wholly of one run stays as a single part.
                if (foundAnchor > -1)
                {
                    splits = new string[2];
                    splits[0] = str.Substring(0, foundAnchor);
                    splits[1] = str.Substring(foundAnchor);
                    return splits;
                }
                else
                {
                    splits = new string[1];
                    splits[0] = str;
                    return splits;
                }
            }
            return splits;
        }

        public static string SplitOnAlphaCharChange(string str, bool asString)
        {
            string[] splits;
            string retVal;

            splits = SplitOnAlphaCharChange(str);
            // Joins the one or two parts with a separator taken from the string table, so the
            // result shows where the split fell.
            retVal = string.Join(StringTable.Lookup(25492), splits);
            return retVal;
        }

        /// <summary>
        /// Counts the characters of str that belong to set, for example "a1b2" against a set of
        /// digits gives 2.
        /// </summary>
        public static int CountInSet(string str, Set set)
        {
            int numbers = 0;
            string bit;
            int padding = 0;
            char inChar;
            bool match;

            bit = str;
            while (padding < bit.Length)
            {
                inChar = bit[padding];
                match = set.Contains(inChar);
                if (match == true)
                {
                    numbers++;
                }
                padding++;
            }
            return numbers;
        }

        /// <summary>
        /// Same count over a StringBuilder, read in place without making a string.
        /// </summary>
        public static int CountInSet(StringBuilder sb, Set set)
        {
            int numbers = 0;
            int pos = 0;
            bool match;

            while (pos < sb.Length)
            {
                match = set.Contains(sb[pos]);
                if (match == true)
                {
                    numbers++;
                }
                pos++;
            }
            return numbers;
        }

        /// <summary>
        /// True when every character is in Numerics. An empty string gives 0 == 0 and so returns
        /// true.
        /// </summary>
        public static bool NumericsEquivalentOnly(string str)
        {
            return CountInSet(str, Resources.Resources.Numerics) == str.Length;
        }

        public static bool NumericsEquivalentOnly(StringBuilder sb)
        {
            return NumericsEquivalentOnly(sb, sb.Length);
        }

        /// <summary>
        /// Counts against NumericsEquivalent, which is a different set from the one the string
        /// overload uses. It compares with the Length passed in rather than sb.Length, so a caller
        /// can test against a different expected count.
        /// </summary>
        public static bool NumericsEquivalentOnly(StringBuilder sb, int Length)
        {
            return CountInSet(sb, Resources.Resources.NumericsEquivalent) == Length;
        }

        /// <summary>
        /// Returns the first part of the split that, once its '-' and '/' ends are trimmed, is made
        /// only of ASCII digits 0 to 9, parsed as an int. It returns null for null or empty input,
        /// or when no part qualifies. A digit part too long for int makes int.Parse throw.
        /// </summary>
        public static int? ExtractNumeric(string str)
        {
            string[] toDo;
            int pos = 0;
            string toProcess;
            bool isNumericOnly;

            if (string.IsNullOrEmpty(str))
                return null;

            // Passing null for the letter set uses the default Alphas, while the digit side uses
            // NumericsFlats. That run decides where the split falls.
            toDo = SplitOnAlphaCharChange(str, null, Resources.Resources.NumericsFlats);
            while (pos < toDo.Length)
            {
                // Trimming lets parts such as "12-" or "/3" still count as numbers.
                toProcess = toDo[pos].Trim(new char[] { '-', '/' });

                // The Length check keeps an all-trimmed empty part from passing as numeric.
                isNumericOnly = toProcess.Length > 0 && (from c in toProcess where c < '0' || c > '9' select c).Count() == 0;
                if (isNumericOnly == true)
                {
                    return int.Parse(toProcess);
                }

                pos++;
            }
            return null;
        }

        /// <summary>
        /// Tokenizes theString into WordMatch entries, each with its start index in the input.
        /// Characters in split separate words and are dropped, those in Attached end the current
        /// word and stay on its end, and those in Keep become one-character words of their own. A
        /// backslash before a comma gives a literal comma. For example, "a\,b c" with split {' ',
        /// ','} gives "a,b" at 0 and "c" at 5.
        /// </summary>
        public static List<WordMatch> StringSplit(string theString, Set split, Set Keep, Set Attached)
        {
            StringBuilder sb = new StringBuilder();
            int counter = 0;
            int wordStart = 0;
            int pos = 0;
            List<WordMatch> words = new List<WordMatch>();
            char last = '\0';
            char thisChar;

            while (pos < theString.Length)
            {
                thisChar = theString[pos];

                // A split character right after a backslash is not a separator. It drops through
                // to the branches below and is treated as ordinary text.
                if (split.Contains(thisChar) && last != '\\' /* Dont write escape characters in here */)
                {
                    /// Split here
                    if (sb.Length > 0)
                    {
                        words.Add(new WordMatch(sb.ToString(), wordStart));
                        /// Clear our StringBuilder after each write.
                        sb.Remove(0, sb.Length);
                    }
                    // counter moves with pos, so the next word starts one past this separator.
                    wordStart = counter + 1;
                }
                else if (Attached != null && Attached.Contains(thisChar))
                {
                    // The attached character closes the word it joins, for example "ab." with '.'
                    // attached gives "ab." as one word.
                    sb.Append(thisChar);
                    words.Add(new WordMatch(sb.ToString(), wordStart));
                    /// Clear our StringBuilder after each write.
                    sb.Remove(0, sb.Length);
                    wordStart = counter + 1;
                }
                else if (Keep != null && Keep.Contains(thisChar))
                {
                    if (sb.Length > 0)
                    {
                        words.Add(new WordMatch(sb.ToString(), wordStart));
                        /// Clear our StringBuilder after each write.
                        sb.Remove(0, sb.Length);
                    }
                    // Any pending word is written first, then the kept character is emitted at its
                    // own index and the next word starts after it.
                    wordStart = counter;
                    sb.Append(thisChar);
                    words.Add(new WordMatch(sb.ToString(), wordStart));
                    sb.Remove(0, sb.Length);
                    wordStart = counter + 1;
                }
                else
                {
                    // The backslash itself was already appended as a normal character, because a
                    // backslash is not a split character.
                    if (last != '\\' || (last == '\\' && thisChar != ','))/// Dont write escape characters in here
                    {
                        sb.Append(thisChar);
                    }
                    else
                    {
                        // For "\," the stored backslash is overwritten by the comma, so the escape
                        // leaves only the comma in the word.
                        sb[sb.Length - 1] = thisChar;
                    }
                }

                counter++;
                last = thisChar;
                pos++;

            }

            // Writes the trailing word, since no separator follows it.
            if (sb.Length > 0)
            {
                words.Add(new WordMatch(sb.ToString(), wordStart));
            }
            return words;
        }

        /// <summary>
        /// Pairs a token's text with the zero-based index in the input where it starts.
        /// </summary>
        public struct WordMatch
        {
            public string Value;
            public int Index;
            public WordMatch(string thisWord, int pos)
            {
                Value = thisWord;
                Index = pos;
            }
        }

        /// <summary>
        /// Comparison for sorting dictionary items longest Value first, so longer entries are tried
        /// before their shorter prefixes. Items of equal length are ordered by string.Compare in
        /// reverse, so "b" comes before "a".
        /// </summary>
        public static int CompareItemsByLength(DictionaryDBItem x, DictionaryDBItem y)
        {
            int retVal;
            int compareLen;

            retVal = x.Value.Length;
            compareLen = y.Value.Length;

            // The arguments are swapped (y against x) to give descending order by length.
            retVal = compareLen.CompareTo(retVal);
            if (retVal == 0)
            {
                retVal = string.Compare(y.Value, x.Value);
            }
            return retVal;
        }

        /// <summary>
        /// Returns the pattern token of the word's entry in the UK numeric formats table.
        /// ExpandPatternPair reads '#', '@' and '%' from it. A word with no entry, or an entry
        /// without a DBItem, gives a space.
        /// </summary>
        public static char GetUKNumericPattern(string word)
        {
            string data = word;
            SydaVan.Core.Burst.Resources.WordMatch thisWord = Address.UK_Culture.UK.Resources.UKNumericFormats[data];
            char thisChar = '\0';

            if (thisWord == null || thisWord.DBItem == null)
            {
                thisChar = ' ';
                return thisChar;
            }

            UKNumericFormatItem item = (UKNumericFormatItem)thisWord.DBItem;
            thisChar = item.Token;

            return thisChar;
        }

        #region Crypt function
        /// <summary>
        /// Fixed salt used for every call, so a decrypt rebuilds the same key and IV only with
        /// these same bytes.
        /// </summary>
        private static byte[] _saltBytes = new byte[16] /* salt placeholder */;

        /// <summary>
        /// Encrypts or decrypts text with Rijndael, using a key and IV derived from the password.
        /// Encrypting takes the UTF-16 bytes of the text and returns Base64. Decrypting takes
        /// Base64 and returns UTF-16 text. Null input gives null, empty input gives empty, and a
        /// failure while transforming gives null.
        /// </summary>
        public static string Crypt(string s_Data, string s_Password, bool b_Encrypt)
        {
            byte[] ab_Out;
            MemoryStream mss_Loader;
            CryptoStream cs_Encode;
            bool b_Flush = false;

            if (s_Data == null)
            {
                return null;
            }
            if (string.Compare(s_Data, "") == 0)
            {
                return "";
            }

            PasswordDeriveBytes _Password = new PasswordDeriveBytes(s_Password, _saltBytes);
            Rijndael _Encryptor = new RijndaelManaged();
            // The key is read before the IV from the same derivation stream, so this order must
            // match on both sides. Swapping the two calls would change both values and break every
            // decrypt.
            _Encryptor.Key = _Password.GetBytes(32);
            _Encryptor.IV = _Password.GetBytes(16);
            ICryptoTransform ict_Crypter = b_Encrypt ? _Encryptor.CreateEncryptor() : _Encryptor.CreateDecryptor();
            mss_Loader = new MemoryStream();
            cs_Encode = new CryptoStream(mss_Loader, ict_Crypter, CryptoStreamMode.Write);
            // b_Flush is true when decrypting, and it picks the text form of the output below.
            b_Flush = b_Encrypt ? false : true;

            // Base64 decoding runs before the try block, so malformed Base64 input throws rather
            // than returning null.
            ab_Out = b_Encrypt ? Encoding.Unicode.GetBytes(s_Data) : Convert.FromBase64String(s_Data);
            
            try
            {
                cs_Encode.Write(ab_Out, 0, ab_Out.Length);
                // Closing the CryptoStream writes the final padded block, so the MemoryStream
                // holds the full result only after this call.
                cs_Encode.Close();
                if (b_Flush)
                {
                    return Encoding.Unicode.GetString(mss_Loader.ToArray());
                }
                else
                {
                    return Convert.ToBase64String(mss_Loader.ToArray());
                }
            }
            catch
            {
                // A wrong password or a damaged ciphertext usually fails on padding at Close, and
                // that ends up here as null.
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Lazily expands a delivery-point description into single points. A string-table substring
        /// is removed first, then the text is split on ',' and '&amp;'. A part of the form "x-y" is
        /// expanded through ExpandPatternPair, and other parts are returned as they are unless they
        /// equal another string-table entry. Nothing runs until the result is enumerated.
        /// </summary>
        public static IEnumerable<string> DeliveryPointsFromRanges(string i, bool extraStrippedBuilding = false)
        {
            string cleaned = i.Replace(StringTable.Lookup(25224), "");
            string[] parts = cleaned.Split(new char[] { ',', '&' });
            foreach (string k in parts)
            {
                // A part with more than one '-' splits into more than two pieces and gives no
                // points at all.
                if (k.Contains('-'))
                {
                    string[] splits = k.Split(new char[] { '-' });
                    if (splits.Length == 2)
                    {
                        foreach (string point in ExpandPatternPair(splits[0], splits[1], extraStrippedBuilding))
                        {
                            yield return point;
                        }
                    }
                }
                else if (k != StringTable.Lookup(25239))
                {
                    yield return k;
                }
            }
        }

        /// <summary>
        /// True when the two descriptions share at least one delivery point, for example "1-3" and
        /// "3,4" share "3".
        /// </summary>
        public static bool CrossOverRange(string s1, string s2, bool extraStrippedBuilding = false)
        {
            IEnumerable<string> ods1 = DeliveryPointsFromRanges(s1, extraStrippedBuilding);
            IEnumerable<string> ods2 = DeliveryPointsFromRanges(s2, extraStrippedBuilding);
            // ods2 is lazy, so it is expanded again for each element of ods1. Any stops at the
            // first shared point.
            return ods1.Any(x => ods2.Contains(x));
        }

        /// <summary>
        /// Expands one "first-second" pair according to the pattern tokens of both ends. Two '#'
        /// ends give an integer range, and two '@' ends give a character range from each end's
        /// first character. Two '%' ends are split into a number and a suffix and expanded on
        /// whichever side differs. Every other case returns just the two ends.
        /// </summary>
        private static IEnumerable<string> ExpandPatternPair(string firstText, string secondText, bool extraStripped = false)
        {
            char firstPattern = GetUKNumericPattern(firstText);
            char secondPattern = GetUKNumericPattern(secondText);

            if (firstPattern == '#' && secondPattern == '#')
            {
                // Both ends are parsed whole as ints, so "3" and "1" give "1", "2", "3" after
                // ordering.
                foreach (string item in ExpandRange<int>(int.Parse(firstText), int.Parse(secondText), null, false))
                {
                    yield return item;
                }
                yield break;
            }

            if (firstPattern == '@' && secondPattern == '@')
            {
                foreach (string item in ExpandRange<char>(firstText[0], secondText[0], null, false))
                {
                    yield return item;
                }
                yield break;
            }

            if (firstPattern == '%' && secondPattern == '%')
            {
                string[] firstParts = SplitOnAlphaCharChange(firstText);
                string[] secondParts = SplitOnAlphaCharChange(secondText);

                if (firstParts.Length == 2 && secondParts.Length == 2)
                {
                    int firstNumber = int.Parse(firstParts[0]);
                    int secondNumber = int.Parse(secondParts[0]);

                    // Same suffix, different numbers: inverted puts the suffix after each number,
                    // so "1A" and "3A" give "1A", "2A", "3A".
                    if (firstNumber != secondNumber && firstParts[1] == secondParts[1])
                    {
                        foreach (string item in ExpandRange<int>(firstNumber, secondNumber, firstParts[1], true))
                        {
                            yield return item;
                        }
                        yield break;
                    }

                    // Same number, different suffixes: the number becomes a prefix to each letter,
                    // so "12A" and "12C" give "12A", "12B", "12C".
                    if (firstNumber == secondNumber && firstParts[1] != secondParts[1])
                    {
                        // With extraStripped the bare number, here "12", is also returned before
                        // the lettered points.
                        if (extraStripped)
                        {
                            yield return firstParts[0];
                        }
                        foreach (string item in ExpandRange<char>(firstParts[1][0], secondParts[1][0], firstNumber.ToString(), false))
                        {
                            yield return item;
                        }
                        yield break;
                    }
                }
            }

            // Fallback when the ends do not match any handled pattern: both endpoints are returned
            // unexpanded.
            yield return firstText;
            yield return secondText;
        }

        /// <summary>
        /// Returns every value from first to last inclusive as a string, with label as a prefix, or
        /// as a suffix when inverted. The ends are ordered first, so ExpandRange('C', 'A', "12")
        /// gives "12A", "12B", "12C".
        /// </summary>
        private static IEnumerable<string> ExpandRange<T>(T first, T last, string label = null, bool inverted = false) where T : IComparable<T>
        {
            if (label == null)
            {
                label = "";
            }
            OrderPair(ref first, ref last);

            // dynamic allows value++ on a generic T. It works for the int and char used here.
            dynamic value = first;
            while (last.CompareTo(value) >= 0)
            {
                if (!inverted)
                {
                    yield return (string)(label + value.ToString());
                }
                else
                {
                    yield return (string)(value.ToString() + label);
                }
                value++;
            }
        }

        /// <summary>
        /// Swaps a and b when a compares greater, so afterwards a &lt;= b. Equal values are left as
        /// they are.
        /// </summary>
        public static void OrderPair<T>(ref T a, ref T b) where T : IComparable<T>
        {
            if (a.CompareTo(b) > 0)
            {
                T t = a;
                a = b;
                b = t;
            }
        }

        /// <summary>
        /// Identity transform with the same (string, int) signature as FilterNumericPatterns, so
        /// either can be passed where that shape is expected.
        /// </summary>
        public static string DoNothing(string i, int length)
        {
            return i;
        }

        /// <summary>
        /// Rewrites a string as a pattern made from runs of digits and letters. A digit run gives
        /// "[9+]", for example "123" gives "[9+]", and a letter run gives "[Z+]". The '+' is added
        /// from the second character of a run on. Switches between digits and letters inside a run,
        /// and the listed separators, add string-table entries. Any other character makes the whole
        /// result one fixed string-table value. An empty input gives an empty string.
        /// </summary>
        public static string FilterNumericPatterns(string inStr, int length)
        {
            StringBuilder sb;
            bool foundNumeric;
            bool foundAlpha;
            bool foundRepeat;
            int i;
            char c;

            // A single character maps straight to one string-table token. The separator tokens are
            // the same ones used inside longer strings below.
            if (inStr.Length == 1)
            {
                c = inStr[0];
                if (Resources.Resources.Numerics.Contains(c))
                {
                    return StringTable.Lookup(25411);
                }
                if (c == '-')
                {
                    return StringTable.Lookup(25423);
                }
                if (c == '/')
                {
                    return StringTable.Lookup(25450);
                }
                if (c == ',')
                {
                    return StringTable.Lookup(25457);
                }
                if (c == '&')
                {
                    return StringTable.Lookup(25469);
                }
                if (Resources.Resources.Alphas.Contains(c))
                {
                    return StringTable.Lookup(25465);
                }
                return inStr;
            }

            sb = new StringBuilder(inStr.Length * 3);
            foundNumeric = false;
            foundAlpha = false;
            foundRepeat = false;

            for (i = 0; i < inStr.Length; i++)
            {
                c = inStr[i];
                if (Resources.Resources.Numerics.Contains(c))
                {
                    // '[' opens a group only when no run is open, so a switch from letters to
                    // digits stays inside the same group.
                    if (!foundNumeric && !foundAlpha)
                    {
                        sb.Append('[');
                    }

                    // The second digit of a run adds '+' once. Later digits add nothing while
                    // foundRepeat stays set.
                    if (foundNumeric && !foundRepeat)
                    {
                        sb.Append('+');
                        foundRepeat = true;
                    }
                    else if (foundAlpha)
                    {
                        // Digits that follow letters add a string-table marker and reset
                        // foundRepeat, so the new digit run can add its own '+'.
                        sb.Append(StringTable.Lookup(25349));
                        foundRepeat = false;
                    }
                    else if (!foundRepeat)
                    {
                        sb.Append('9');
                        foundRepeat = false;
                    }

                    foundNumeric = true;
                    foundAlpha = false;
                }
                else if (Resources.Resources.Alphas.Contains(c))
                {
                    // An 'F' or 'f' between digits is written as its own marker and clears every
                    // flag, so the digit after it opens a new '[' group.
                    if ((c == 'F' || c == 'f') && foundNumeric && (i < inStr.Length - 1 && Resources.Resources.Numerics.Contains(inStr[i + 1])))
                    {
                        sb.Append(StringTable.Lookup(25345));
                        foundNumeric = false;
                        foundAlpha = false;
                        foundRepeat = false;
                    }
                    else
                    {
                        if (!foundNumeric && !foundAlpha)
                        {
                            sb.Append('[');
                        }

                        if (foundAlpha && !foundRepeat)
                        {
                            sb.Append('+');
                            foundRepeat = true;
                        }
                        else if (foundNumeric)
                        {
                            sb.Append(StringTable.Lookup(25356));
                            foundRepeat = false;
                        }
                        else if (!foundRepeat)
                        {
                            sb.Append('Z');
                        }

                        foundNumeric = false;
                        foundAlpha = true;
                    }
                }
                else if (StringTable.Lookup(25352).Contains(c))
                {
                    // A separator that follows an open run first appends a string-table entry,
                    // then its own token.
                    if (foundAlpha | foundNumeric | foundRepeat)
                    {
                        sb.Append(StringTable.Lookup(25366));
                    }

                    // ':' only appears inside longer strings, because the single-character branch
                    // has no case for it.
                    switch (c)
                    {
                        case '-':
                            sb.Append(StringTable.Lookup(25423));
                            break;
                        case '/':
                            sb.Append(StringTable.Lookup(25450));
                            break;
                        case ':':
                            sb.Append(StringTable.Lookup(25360));
                            break;
                        case ',':
                            sb.Append(StringTable.Lookup(25457));
                            break;
                        case '&':
                            sb.Append(StringTable.Lookup(25469));
                            break;
                    }

                    // After a separator no run is open, so the next digit or letter starts a new
                    // '[' group.
                    foundRepeat = false;
                    foundAlpha = false;
                    foundNumeric = false;
                }
                else
                    return StringTable.Lookup(25374);
            }

            // The bracket closes only when the string ends inside a run. A trailing separator has
            // already reset both flags.
            if (foundAlpha || foundNumeric)
            {
                sb.Append(']');
            }

            return sb.ToString();
        }
    }
}
