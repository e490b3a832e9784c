/*
 * Turns address-like text into tokens, numbers, delivery points and pattern strings, and also
 * offers password-based Rijndael encryption. Range handling runs DeliveryPointsFromRanges, then
 * ExpandRange and finally EnumerateRange. DeliveryPointsFromRanges splits the input on separators
 * and hyphens. ExpandRange classifies each bound through GetUKNumericPattern's dictionary lookup
 * and SplitOnAlphaCharChange. EnumerateRange orders the bounds with OrderPair and yields labelled
 * values. The bracket table and the crypto objects are static fields shared by every caller, and
 * Crypt replaces the crypto objects on each call.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base
{
    public static class Functions
    {
        /// <summary>
        /// IsBracket scans column 0 of this table for the input and returns the paired column-1
        /// character; only the first Len rows are searched.
        /// </summary>
        private static char[,] Brackets;
        private static int Len;
        private static byte[] CryptSalt;
        private static PasswordDeriveBytes CryptKeyBytes;
        private static Rijndael CryptAlgorithm;

        /// <summary>
        /// Returns the partner of the first matching row, or char 0 when no row matches, which
        /// includes the case where Len is zero.
        /// </summary>
        public static char IsBracket(char inChar)
        {
            char ret = (char)0;
            for (int i = 0; i < Len; i++)
            {
                if (inChar == Brackets[i, 0])
                {
                    ret = Brackets[i, 1];
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Only the last occurrence is replaced, e.g. "a-b-c" with "-" → "+" gives "a-b+c"; when
        /// search is absent the original text is returned as is.
        /// </summary>
        public static string ReplaceLast(this string text, string search, string replace)
        {
            int pos;
            if ((pos = text.LastIndexOf(search)) >= 0)
                return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
            else
                return text;
        }

        /// <summary>
        /// The key comes back unchanged when it is null or empty or has no dictionary entry;
        /// otherwise the entry's TidyWord form is returned.
        /// </summary>
        public static string GetTidied(this string key, SydaVan.Core.Burst.Resources.ResourceDictionary dict)
        {
            string ret = key;
            if (!string.IsNullOrEmpty(key))
            {
                var lookup = dict.GetDictionaryItem(key);
                if (lookup != null)
                    ret = lookup.TidyWord();
            }

            return ret;
        }

        /// <summary>
        /// The whole-string InSet test decides whether any work is done; when it fails, or the
        /// input is empty, the input is returned untouched. Each character in the set is dropped,
        /// or swapped for the whole replace string when one is given, so "a.b" with '.' in the set
        /// and replace " " becomes "a b".
        /// </summary>
        public static string DropChars(string str, SydaVan.Core.Burst.Resources.Set dropChars, string replace = null)
        {
            if (!string.IsNullOrEmpty(str) && dropChars.InSet(str))
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
                string oldStr = str;
                for (int i = 0; i < oldStr.Length; i++)
                {
                    char c = oldStr[i];
                    if (!dropChars.InSet(c))
                        sb.Append(c);
                    else if (!string.IsNullOrEmpty(replace))
                        sb.Append(replace);
                }

                return sb.ToString();
            }
            else
                return str;
        }

        /// <summary>
        /// Collapses each run of charToRemove down to a single copy, e.g. "a   b" with ' ' gives "a
        /// b". foundSpace records that the last appended character was charToRemove, so further
        /// copies are skipped until a different character appears. Inputs shorter than two
        /// characters are returned unchanged.
        /// </summary>
        public static string RemoveDuplicates(string str, char charToRemove)
        {
            string ret = str;
            if (!string.IsNullOrEmpty(str) && str.Length >= 2)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder(str.Length);
                char found;
                bool foundSpace = false;
                for (int i = 0; i < str.Length; i++)
                {
                    found = str[i];
                    if (foundSpace)
                    {
                        if (found != charToRemove)
                        {
                            foundSpace = false;
                            sb.Append(found);
                        }
                    }
                    else if (found == charToRemove)
                    {
                        foundSpace = true;
                        sb.Append(charToRemove);
                    }
                    else
                        sb.Append(found);
                }

                ret = sb.ToString();
            }

            return ret;
        }

        /// <summary>
        /// Finds where the leading run (or the trailing run when fromRight) ends. A run that starts
        /// with a letter continues while letters follow; otherwise it continues while digits
        /// follow. Tracing "12AB" from the left, '1' starts a digit run and 'A' breaks it, giving
        /// 2. From the right, 'B' starts a letter run and '2' at index 1 breaks it; i + 1 gives 2,
        /// the start of the trailing letters. Returns -1 when there is no break or the input has
        /// fewer than two characters.
        /// </summary>
        public static int PositionOfAlphaCharChange(string str, bool fromRight = false)
        {
            if (!string.IsNullOrEmpty(str) && str.Length >= 2)
            {
                int i = 0;
                int ret = -1;
                bool found = false;
                bool first = true;
                if (fromRight)
                    i = str.Length - 1;
                while (i >= 0 && i < str.Length)
                {
                    // Only the first examined character can switch the scan into letter mode;
                    // after that the mode is fixed.
                    if (first && str[i].InSet(DictionarySet.Alpha))
                        found = true;
                    else if ((found && !str[i].InSet(DictionarySet.Alpha)) || (!found && !str[i].InSet(DictionarySet.NumericDigits)))
                    {
                        ret = fromRight ? i + 1 : i;
                        break;
                    }
                    first = false;
                    if (fromRight)
                        i = i - 1;
                    else
                        i = i + 1;
                }

                return ret;
            }

            return -1;
        }

        /// <summary>
        /// Same left-to-right run rule as PositionOfAlphaCharChange, but with replaceable sets;
        /// null sets fall back to the dictionary's Alpha and NumericDigits. "12A" gives ["12", "A"]
        /// and "AB12" gives ["AB", "12"]. A string with no break, or of length 1, gives a single
        /// element, and a null or empty string gives null. A first character in neither set breaks
        /// at position 0, giving ["", str].
        /// </summary>
        public static string[] SplitOnAlphaCharChange(string str, SydaVan.Core.Burst.Resources.Set alphaSet = null, SydaVan.Core.Burst.Resources.Set numericSet = null)
        {
            if (alphaSet == null)
                alphaSet = DictionarySet.Alpha;
            if (numericSet == null)
                numericSet = DictionarySet.NumericDigits;
            if (!string.IsNullOrEmpty(str))
            {
                if (str.Length < 2)
                    return new string[] { str };
                else
                {
                    int pos = 0, maxPos = -1;
                    bool found = false;
                    while (pos < str.Length)
                    {
                        if (pos == 0 && str[pos].InSet(alphaSet))
                            found = true;
                        else if ((found && !str[pos].InSet(alphaSet)) || (!found && !str[pos].InSet(numericSet)))
                        {
                            maxPos = pos;
                            break;
                        }
                        pos++;
                    }
                    if (maxPos != -1)
                    {
                        string[] ret = new string[2];
                        ret[0] = str.Substring(0, maxPos);
                        ret[1] = str.Substring(maxPos);
                        return ret;
                    }
                    else
                    {
                        string[] ret = new string[1];
                        ret[0] = str;
                        return ret;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Joins the split parts with the separator string from PayloadLoader, so a split input
        /// comes back as one string.
        /// </summary>
        public static string SplitOnAlphaCharChange(string str, bool asString)
        {
            var ar = SplitOnAlphaCharChange(str, null, null);
            return string.Join(PayloadLoader.GetString(54357), ar);
        }

        /// <summary>
        /// Counts the characters of str that belong to set; str must be non-null.
        /// </summary>
        public static int CountInSet(string str, SydaVan.Core.Burst.Resources.Set set)
        {
            int t = 0;
            string testString = str;
            char c;
            for (int k = 0; k < testString.Length; k++)
            {
                c = testString[k];
                if (set.InSet(c))
                    t++;
            }

            return t;
        }

        public static int CountInSet(System.Text.StringBuilder sb, SydaVan.Core.Burst.Resources.Set set)
        {
            int t = 0;
            for (int k = 0; k < sb.Length; k++)
            {
                if (set.InSet(sb[k]))
                    t++;
            }

            return t;
        }

        /// <summary>
        /// True when every character is a numeric digit; an empty string counts as true because 0
        /// equals the length.
        /// </summary>
        public static bool NumericsEquivalentOnly(string str)
        {
            bool found = (CountInSet(str, DictionarySet.NumericDigits) == str.Length);

            return found;
        }

        public static bool NumericsEquivalentOnly(System.Text.StringBuilder sb)
        {
            return NumericsEquivalentOnly(sb, sb.Length);
        }

        /// <summary>
        /// Tests the builder against the NumericEquivalents set, a different set from the string
        /// overload. It is true when the count of matching characters across the whole builder
        /// equals the given Length.
        /// </summary>
        public static bool NumericsEquivalentOnly(System.Text.StringBuilder sb, int Length)
        {
            bool found = CountInSet(sb, DictionarySet.NumericEquivalents) == Length;

            return found;
        }

        /// <summary>
        /// Splits using NumericRange as the numeric set, strips '-' and '/' from each part's ends,
        /// and parses the first part left holding only digits. For example "12A" gives 12. A digit
        /// run too large for int makes int.Parse throw, and null or empty input gives null.
        /// </summary>
        public static int? ExtractNumeric(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                string[] split = SplitOnAlphaCharChange(str, null, DictionarySet.NumericRange);
                for (int k = 0; k < split.Length; k++)
                {
                    string item = split[k];
                    string part = item.Trim(new char[] { '-', '/' });
                    bool all = part.Length > 0 && NumericsEquivalentOnly(part);
                    if (all)
                        return int.Parse(part);
                }
            }

            return null;
        }

        public static System.Collections.Generic.List<SydaVan.Core.Burst.Base.Functions.WordMatch> StringSplit(string theString, SydaVan.Core.Burst.Resources.Set split, SydaVan.Core.Burst.Resources.Set Keep, SydaVan.Core.Burst.Resources.Set Attached)
        {
            System.Collections.Generic.List<SydaVan.Core.Burst.Base.Functions.WordMatch> ret = new System.Collections.Generic.List<SydaVan.Core.Burst.Base.Functions.WordMatch>();
            System.Text.StringBuilder sb = new System.Text.StringBuilder(theString.Length);
            int s = 0;
            char cc;
            // Starts as a space so the first character is never treated as escaped by a preceding
            // backslash.
            char cLast = (char)32;
            for (int j = 0; j < theString.Length; j++)
            {
                cc = theString[j];
                // A split character right after a backslash is not a split; it falls through to be
                // handled as ordinary text.
                if (split.InSet(cc) && cLast != '\\')
                {
                    if (sb.Length > 0)
                    {
                        ret.Add(new WordMatch(sb.ToString(), s));
                        sb.Remove(0, sb.Length);
                    }
                    // The next token starts after the separator, so Index points at its first
                    // character.
                    s = j + 1;
                }
                else
                {
                    // The attached character closes the current token and becomes its last
                    // character; the next token starts after it.
                    if (Attached != null && Attached.InSet(cc))
                    {
                        sb.Append(cc);
                        ret.Add(new WordMatch(sb.ToString(), s));
                        sb.Remove(0, sb.Length);
                        s = j + 1;
                    }
                    else
                    {
                        if (Keep != null && Keep.InSet(cc))
                        {
                            if (sb.Length > 0)
                            {
                                ret.Add(new WordMatch(sb.ToString(), s));
                                sb.Remove(0, sb.Length);
                            }
                            // The buffered token is flushed first so the kept character's Index is
                            // its own position j.
                            s = j;
                            sb.Append(cc);
                            ret.Add(new WordMatch(sb.ToString(), s));
                            sb.Remove(0, sb.Length);
                            s = j + 1;
                        }
                        else
                        {
                            // A backslash followed by a comma is collapsed by overwriting the
                            // buffered backslash with the comma, so "\," yields a literal ","; a
                            // backslash before any other character is kept.
                            if (cLast != '\\' || (cLast == '\\' && cc != ','))
                                sb.Append(cc);
                            else
                                sb[sb.Length - 1] = cc;
                        }
                    }
                }
                cLast = cc;
            }
            // Flushes the last token, since no separator follows it.
            if (sb.Length > 0)
            {
                ret.Add(new WordMatch(sb.ToString(), s));
            }

            return ret;
        }

        /// <summary>
        /// Sort comparison that puts longer DictionaryWord values first; equal lengths fall back to
        /// reverse ordinal order. For "ABC" against "AB", 2.CompareTo(3) is -1, so "ABC" sorts
        /// ahead.
        /// </summary>
        public static int CompareItemsByLength(SydaVan.Core.Burst.Resources.DictionaryDBItem x, SydaVan.Core.Burst.Resources.DictionaryDBItem y)
        {
            int xLen, yLen, res;
            yLen = y.DictionaryWord.Length;
            xLen = x.DictionaryWord.Length;
            res = yLen.CompareTo(xLen);
            if (res != 0)
                return res;
            res = string.CompareOrdinal(y.DictionaryWord, x.DictionaryWord);
            return res;
        }

        /// <summary>
        /// Tidies the word, looks it up in the UK numeric-format dictionary, and returns the
        /// matched item's pattern character, or ' ' when nothing matches. ExpandRange branches on
        /// the '#', '@' and '%' results.
        /// </summary>
        public static Char GetUKNumericPattern(string word)
        {
            string word_ = word.TidyString(word.Length);
            SydaVan.Core.Burst.Resources.WordMatch match = DictionaryUKNumericFormats.GetDictionaryItemFromString(word_);
            char ret = ' ';
            if (!object.Equals(match, null) && match.DBItem != null)
            {
                var ukNumericPattern = (UKNumericFormatItem)match.DBItem;
                ret = ukNumericPattern.DictionaryWord;
            }

            return ret;
        }

        /// <summary>
        /// Encrypt / Decrypt text. Set b_Encrypt to true to encrypt otherwise set to false to decrypt.
        /// </summary>
        /// <param name="s_Data">Text to encrypt / decrypt.</param>
        /// <param name="s_Password">Password to use.</param>
        /// <param name="b_Encrypt">True to encrypt otherwise false to decrypt.</param>
        /// <returns>The encrypted or decrypted text; null if the data is null or cannot be transformed.</returns>
        public static string Crypt(string s_Data, string s_Password, bool b_Encrypt)
        {
            // Whitespace-only input returns "" before any key derivation. In decrypt mode,
            // malformed Base64 throws from FromBase64String because that call runs before the try
            // block; only failures during the transform give null.
            if (s_Data == null)
                return null;

            if (s_Data.Trim() == "")
                return "";

            // The key bytes and IV are drawn one after the other from the same derivation, 32 then
            // 16 bytes. The same password and salt therefore always give the same key and IV,
            // which decryption depends on. These static fields are replaced on every call.
            CryptKeyBytes = new PasswordDeriveBytes(s_Password, CryptSalt);
            CryptAlgorithm = new RijndaelManaged();
            CryptAlgorithm.Key = CryptKeyBytes.GetBytes(32);
            CryptAlgorithm.IV = CryptKeyBytes.GetBytes(16);
            ICryptoTransform encryptor = (b_Encrypt) ? CryptAlgorithm.CreateEncryptor() : CryptAlgorithm.CreateDecryptor();
            byte[] data;
            if (b_Encrypt)
            {

                data = Encoding.UTF8.GetBytes(s_Data);

            }
            else data = System.Convert.FromBase64String(s_Data);
            // Encrypt mode writes UTF-8 bytes and returns Base64 ciphertext; decrypt mode writes
            // the decoded Base64 and reads the output back as UTF-8.
            MemoryStream msMemory = new MemoryStream();
            CryptoStream csCrypto = new CryptoStream(msMemory, encryptor, CryptoStreamMode.Write);
            bool stage1 = (b_Encrypt == true);
            try
            {
                csCrypto.Write(data, 0, data.Length);
                // FlushFinalBlock writes the padded final block; without it the stream would hold
                // an incomplete result.
                csCrypto.FlushFinalBlock();
                if (stage1)
                {
                    s_Data = Convert.ToBase64String(msMemory.ToArray());
                }
                else s_Data = Encoding.UTF8.GetString(msMemory.ToArray());
            }
            catch
            {
                s_Data = null;
            }

            return s_Data;
        }

        /// <summary>
        /// Lazily yields delivery points. It removes one PayloadLoader string, splits on ',' and
        /// '&amp;', and expands each piece holding exactly one hyphen through ExpandRange.
        /// Hyphenated pieces with more than one hyphen are dropped, and any other piece is yielded
        /// unless it equals a second PayloadLoader string. For example "1-3,5" gives "1", "2", "3",
        /// "5" when both bounds classify as '#'.
        /// </summary>
        public static IEnumerable<string> DeliveryPointsFromRanges(string i, bool extraStrippedBuilding = false)
        {
            var nums = i.Replace(PayloadLoader.GetString(54450), "").Split(new char[] { ',', '&' });
            foreach (var n in nums)
            {
                if (n.Contains('-') == true)
                {
                    var parts = n.Split(new char[] { '-' });
                    if (parts.Length == 2)
                    {
                        foreach (var i_ in Functions.ExpandRange(parts[0], parts[1], extraStrippedBuilding))
                            yield return i_;
                    }
                    continue;
                }
                if (!String.Equals(n, PayloadLoader.GetString(54452)))
                    yield return n;
            }
        }

        /// <summary>
        /// True when the two expanded lists share any point. Both are lazy, so s2Range is expanded
        /// again for each element tested from s1Range.
        /// </summary>
        public static bool CrossOverRange(string s1, string s2, bool extraStrippedBuilding = false)
        {
            var s1Range = Functions.DeliveryPointsFromRanges(s1, extraStrippedBuilding);
            var s2Range = Functions.DeliveryPointsFromRanges(s2, extraStrippedBuilding);

            return s1Range.Any(s => s2Range.Contains(s));
        }

        /// <summary>
        /// Both bounds '#' gives an integer sequence, and both '@' gives a letter sequence from
        /// their first characters. Both '%' splits each bound at its letter/digit break. A shared
        /// letter with different numbers gives "2A", "3A", …, with the label after the number. A
        /// shared number with different letters gives "2A" … "2C", with the number as a prefix. In
        /// that case includeBounds also yields the bare number first. Every other case yields the
        /// two bounds unchanged.
        /// </summary>
        private static IEnumerable<string> ExpandRange(string openMarker, string closeMarker, bool includeBounds = false)
        {
            char startPattern = GetUKNumericPattern(openMarker);
            char endPattern = GetUKNumericPattern(closeMarker);
            if (startPattern == '#' && endPattern == '#')
            {
                foreach (var s in Functions.EnumerateRange<int>(int.Parse(openMarker), int.Parse(closeMarker), null, false))
                    yield return s;
                yield break;
            }
            if (startPattern == '@' && endPattern == '@')
            {
                foreach (var s in Functions.EnumerateRange<char>(openMarker[0], closeMarker[0], null, false))
                    yield return s;
                yield break;
            }
            if (startPattern == '%' && endPattern == '%')
            {
                string[] startParts = SplitOnAlphaCharChange(openMarker, null, null);
                string[] endParts = SplitOnAlphaCharChange(closeMarker, null, null);
                if (startParts.Length == 2 && endParts.Length == 2)
                {
                    int startNumber = int.Parse(startParts[0]);
                    int endNumber = int.Parse(endParts[0]);
                    if (startNumber != endNumber && startParts[1] == endParts[1])
                    {
                        foreach (var s in Functions.EnumerateRange<int>(startNumber, endNumber, startParts[1], true))
                            yield return s;
                        yield break;
                    }
                    if (startNumber == endNumber && startParts[1] != endParts[1])
                    {
                        if (includeBounds)
                            yield return startParts[0];
                        foreach (var s in Functions.EnumerateRange<char>(startParts[1][0], endParts[1][0], startNumber.ToString(), false))
                            yield return s;
                        yield break;
                    }
                }
            }
            yield return openMarker;
            yield return closeMarker;
        }

        /// <summary>
        /// OrderPair puts the bounds in order, so "5"-"3" yields 3, 4, 5, and both ends are always
        /// included. dynamic lets current++ work for both int and char. When inclusive is true the
        /// label is appended after each value; otherwise it is prefixed.
        /// </summary>
        private static IEnumerable<string> EnumerateRange<T0>(T0 start, T0 end, string label = null, bool inclusive = false) where T0 : IComparable<T0>
        {
            if (label == null)
                label = "";
            Functions.OrderPair<T0>(ref start, ref end);
            dynamic current = start;
            while (end.CompareTo(current) >= 0)
            {
                if (!inclusive)
                    yield return (string)(label + current.ToString());
                else
                    yield return (string)(current.ToString() + label);
                current++;
            }
        }

        /// <summary>
        /// Swaps the two values when a compares greater than b, so afterwards a &lt;= b.
        /// </summary>
        public static void OrderPair<T>(ref T a, ref T b) where T : IComparable<T>
        {
            if (a.CompareTo(b) > 0)
            {
                T c = a;
                a = b;
                b = c;
            }
        }

        /// <summary>
        /// Returns the input unchanged and ignores length; it has the same signature as
        /// FilterNumericPatterns.
        /// </summary>
        public static string DoNothing(string i, int length)
        {
            return i;
        }

        /// <summary>
        /// Rewrites a token as a pattern string. A digit run opens '[' and emits '9', a letter run
        /// emits 'Z', and '+' marks a second character of the same run. For example "12" and "123"
        /// both give "[9+]", and "AB" gives "[Z+]". Separators are emitted as fixed PayloadLoader
        /// strings. Any other character makes the whole result a fixed PayloadLoader string.
        /// </summary>
        public static string FilterNumericPatterns(string inStr, int length)
        {
            // A single character is mapped straight to a fixed string instead of being bracketed.
            if (inStr.Length == 1)
            {
                if (inStr[0].InSet(DictionarySet.NumericDigits))
                    return PayloadLoader.GetString(54359);
                else if (inStr[0] == '-')
                    return PayloadLoader.GetString(54315);
                else if (inStr[0] == '/')
                    return PayloadLoader.GetString(54305);
                else if (inStr[0] == ',')
                    return PayloadLoader.GetString(54309);
                else if (inStr[0] == '&')
                    return PayloadLoader.GetString(54329);
                else if (inStr[0].InSet(DictionarySet.Alpha))
                    return PayloadLoader.GetString(54333);
                else
                    return inStr;
            }

            StringBuilder sb = new StringBuilder(inStr.Length * 3);
            bool inNum = false, inAlpha = false, inRepeat = false;
            for (int i = 0; i < inStr.Length; i++)
            {
                char c = inStr[i];
                if (c.InSet(DictionarySet.NumericDigits))
                {
                    if (!inNum && !inAlpha)
                        sb.Append('[');
                    // Only the second digit of a run adds '+'; inRepeat suppresses output for the
                    // third and later digits.
                    if (inNum && !inRepeat)
                    {
                        sb.Append('+');
                        inRepeat = true;
                    }
                    else if (inAlpha)
                    {
                        sb.Append(PayloadLoader.GetString(54321));
                        inRepeat = false;
                    }
                    else if (!inRepeat)
                    {
                        sb.Append('9');
                    }
                    inNum = true;
                    inAlpha = false;
                }
                else if (c.InSet(DictionarySet.Alpha))
                {
                    // An 'F' or 'f' between two digits emits its own string and resets all state,
                    // so the following digit opens a new '['.
                    if ((c == 'F' || c == 'f') && inNum &&
                        (i < inStr.Length - 1) &&
                        inStr[i + 1].InSet(DictionarySet.NumericDigits))
                    {
                        sb.Append(PayloadLoader.GetString(54325));
                        inNum = false;
                        inAlpha = false;
                        inRepeat = false;
                    }
                    else
                    {
                        if (!inNum && !inAlpha)
                            sb.Append('[');
                        if (inAlpha && !inRepeat)
                        {
                            sb.Append('+');
                            inRepeat = true;
                        }
                        else if (inNum)
                        {
                            sb.Append(PayloadLoader.GetString(54326));
                            inRepeat = false;
                        }
                        else if (!inRepeat)
                        {
                            sb.Append('Z');
                        }
                        inNum = false;
                        inAlpha = true;
                    }
                }
                else if (PayloadLoader.GetString(54282).Contains(c))
                {
                    if (inAlpha || inNum || inRepeat)
                        sb.Append(PayloadLoader.GetString(54272));
                    if (c == '-')
                        sb.Append(PayloadLoader.GetString(54315));
                    else if (c == '/')
                        sb.Append(PayloadLoader.GetString(54305));
                    else if (c == ':')
                        sb.Append(PayloadLoader.GetString(54274));
                    else if (c == ',')
                        sb.Append(PayloadLoader.GetString(54309));
                    else if (c == '&')
                        sb.Append(PayloadLoader.GetString(54329));
                    inRepeat = inAlpha = inNum = false;
                }
                else
                    return PayloadLoader.GetString(54278);
            }

            // Closes a run that is still open at the end of the input.
            if (inAlpha || inNum)
                sb.Append(']');

            return sb.ToString();
        }

        /// <summary>
        /// One token from StringSplit: its text and the offset of its first character in the source
        /// string.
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
    }
}
