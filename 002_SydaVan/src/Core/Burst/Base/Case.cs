/*
 * String extension methods that recase and tidy name, address, job, department and company text,
 * plus helpers that trim, collapse or space characters and format UK postcodes. ApplyStyling
 * drives most of the casing. It looks each space-separated word up in the shared
 * StylingDictionary, first under a key for the kind of text and then under a general key. If
 * neither key is found, it falls back to CamelCaseSB. GetStylizedWordProperty picks between stored
 * dictionary forms, these casing methods and the supplied value, based on the Styling casing. The
 * three character sets are read from nameSplitTable by static field initialisers.
 */
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Resources;
using System;
using System.Text;

namespace SydaVan.Core.Burst.Base
{
    public static class Case
    {
        /// <summary>
        /// Lowercases the whole input, then uppercases only the first character and any character
        /// that follows a character in the terrDirs set. The set characters themselves are kept as
        /// lowercased. For example, "MCDONALD", with none of its letters in terrDirs, becomes
        /// "Mcdonald" and then "McDonald" through the Mc rule below.
        /// </summary>
        public static StringBuilder CamelCaseSB(string value)
        {
            var ss = new StringBuilder(value.Length);
            bool isWordStart = true;
            var len = value.Length;
            var lower = value.ToLower();
            for (int index = 0; index < lower.Length; index++)
            {
                var ch = lower[index];
                if (terrDirs.ValueInSet(ch))
                {
                    isWordStart = true;
                    ss.Append(ch);
                }
                else
                {
                    ss.Append(isWordStart ? char.ToUpper(ch) : ch);
                    isWordStart = false;
                }
            }
            // The fix-ups below read ss[2] and ss[len - 2], so inputs of two characters or fewer
            // are returned after the main loop alone.
            if (len <= 2)
                return ss;

            if (ss[0] == 'M' && ss[1] == 'c')
                ss[2] = char.ToUpper(ss[2]);
            // An apostrophe in the second-to-last position forces the final character to
            // lowercase, so "JOHN'S" ends in "'s" whether or not the apostrophe started a new
            // word.
            if (ss[len - 2] == '\'')
                ss[len - 1] = char.ToLower(ss[len - 1]);

            // When IsUpperCase matches, only the second-to-last character is lowered; the last
            // character is left as it is.
            if (IsUpperCase(ref ss))
            {
                ss[len - 2] = char.ToLower(ss[len - 2]);
            }
            return ss;
        }

        /// <summary>
        /// True only when the text has at least three characters, every character before the last
        /// two is in the splitter set, and the last two match one of the splitend pairs exactly.
        /// The match is case-sensitive.
        /// </summary>
        private static bool IsUpperCase(ref StringBuilder sb)
        {
            if (sb.Length < 3) return false;

            var len = sb.Length;
            for (int idx = 0; idx < len - 2; idx++)
            {
                if (sb[idx].ValueInSet(splitter))
                    continue;

                return false;
            }

            // GetUpperBound(0) is 3 for the four pairs, so the loop bound is inclusive.
            for (int id = 0; id <= splitend.GetUpperBound(0); id++)
            {
                if (sb[len - 2] == splitend[id][0] && sb[len - 1] == splitend[id][1])
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Two-character endings tested by IsUpperCase, compared as uppercase pairs.
        /// </summary>
        private static char[][] splitend = new[]
        {
            "BH".ToCharArray(), "MK".ToCharArray(), "PH".ToCharArray(), "PL".ToCharArray()
        };
        /// <summary>
        /// Character sets loaded once, when the class is first used, from the shared split table;
        /// each is chosen by a NameFields value.
        /// </summary>
        private static Resources.Set smcProtect = nameSplitTable.GetSet(NameFields.SurenameMcProtect);
        private static Resources.Set terrDirs = nameSplitTable.GetSet(NameFields.TerritoryDirectional);
        private static Resources.Set splitter = nameSplitTable.GetSet(NameFields.NameSplit);

        public static string CamelCase(this string value) => CamelCaseSB(value).ToString();

        public static string NameCase(this string words) => ApplyStyling(words, 'N', 0);

        public static string AddressCase(this string words) => ApplyStyling(words, 'A', 0);
        public static string AddressCase(this string words, int startIndex) => ApplyStyling(words, 'A', startIndex);

        public static string JobCase(this string words) => ApplyStyling(words, 'J', 0);
        public static string JobCase(this string words, int startIndex) => ApplyStyling(words, 'J', startIndex);

        public static string DeptCase(this string words) => ApplyStyling(words, 'D', 0);
        public static string DeptCase(this string words, int startIndex) => ApplyStyling(words, 'D', startIndex);

        public static string CompanyCase(this string words) => words.CompanyCase(0);

        public static string CompanyCase(this string words, int startIndex)
        {
            // Any dot makes the text a URL candidate. The text is returned fully lowercased only
            // if the abbreviation check, given the first dot's index, also succeeds.
            var ix = words.IndexOf('.');
            var isUrl = ix != -1;

            if (isUrl && Abbreviation.HasAbbreviationInList(NameFields.CompanyAbbr, words, ix))
                return words.ToLower();

            return ApplyStyling(words, 'C', startIndex);
        }

        /// <summary>
        /// Splits on single spaces and restyles each word, then rejoins with single spaces, so the
        /// word count and the spacing are kept. startIndex offsets the word position, so a caller
        /// continuing a longer phrase can stop its first word from being treated as the phrase
        /// start.
        /// </summary>
        private static string ApplyStyling(string words, char dictType, int startIndex)
        {
            var sb = new StringBuilder(words.Length);
            // Consecutive spaces yield empty parts; these fall through to CamelCaseSB, give empty
            // strings, and keep the original spacing.
            var parts = words.Split(new[] { ' ' });
            for (int part = 0; part < parts.Length; part++)
            {
                StylingItem si = null;
                var key = parts[part].ToString().ToUpper();
                // The kind-specific key is the dictType letter, a fixed resource string and the
                // uppercased word; the general key below is tried only if this one is missing.
                var lookup = dictType.ToString() + PayloadLoader.GetString(54475) + key;
                if (Name.Resources.StylingDictionary.ContainsKey(lookup))
                    si = (StylingItem)Name.Resources.StylingDictionary[lookup].DBItem;

                lookup = PayloadLoader.GetString(54477) + key;
                if (null == si && Name.Resources.StylingDictionary.ContainsKey(lookup))
                    si = (StylingItem)Name.Resources.StylingDictionary[lookup].DBItem;

                if (null != si)
                {
                    // Only the overall first word of an entry marked 'U' has its first character
                    // capitalised; every other match is appended exactly as stored.
                    if (part + startIndex == 0 && si.DBType == 'U')
                    {
                        sb.Append(si.Key[0].ToString().ToUpper());
                        if (si.Key.Length > 1)
                            sb.Append(si.Key.Substring(1));
                    }
                    else
                        sb.Append(si.Key);
                }
                else
                {
                    // Unmatched company words of three characters or fewer stay uppercase, so with
                    // no dictionary entries "ABC LIMITED" becomes "ABC Limited".
                    if (dictType == 'C' && !(key.Length > 3))
                        sb.Append(key.ToUpper());
                    else
                        sb.Append(CamelCaseSB(key));
                }

                if (part != parts.Length - 1)
                    sb.Append(' ');
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns null for any casing other than the three handled cases.
        /// </summary>
        public static string GetStylizedWordProperty(this Word w, DictionaryType type, Styling style)
        {
            switch (style.Casing)
            {
                case Styling.CasingType.CleansedUpper:
                case Styling.CasingType.CleansedNatural:
                    // A stored dictionary item is used only when there is no rule match. Affix
                    // items return their Key, uppercased unless the casing is natural.
                    if (w.SurnameOrTerritory[(int)type] != null && w.RuleMatchSet == null)
                    {
                        if (type == DictionaryType.Affix)
                        {
                            var a0 = ((AffixItem)w.SurnameOrTerritory[(int)type].WordItem).Key;
                            var a1 = style.Casing == Styling.CasingType.CleansedNatural ? a0 : a0.ToUpper();
                            return a1;
                        }
                        return style.Casing == Styling.CasingType.CleansedNatural ?
                            w.SurnameOrTerritory[(int)type].WordItem.ValueNaturalCased :
                            w.SurnameOrTerritory[(int)type].WordItem.ValueUpperCased;
                    }
                    // With no usable stored item, surnames and territories are name-cased and
                    // other types camel-cased; upper casing simply uppercases the lookup result.
                    return type == DictionaryType.Surname || type == DictionaryType.Territory ?
                        (style.Casing == Styling.CasingType.CleansedNatural) ?
                            w.LookupResult.NameCase() :
                            w.LookupResult.ToUpper() :
                        (style.Casing == Styling.CasingType.CleansedNatural) ?
                            w.LookupResult.CamelCase() :
                            w.LookupResult.ToUpper();

                case Styling.CasingType.AsSupplied:
                    return w.Value.GetSuppliedWordProperty(w, type);
            }

            return null;
        }

        /// <summary>
        /// Collapses each run of removeChar to a single character, for example "a--b" with '-'
        /// gives "a-b". Input without a doubled removeChar is returned as the same string.
        /// </summary>
        public static string RemoveMultiple(this string thisWord, char removeChar)
        {
            if (thisWord.Contains(new string(new[] { removeChar, removeChar })))
            {
                var sb = new StringBuilder(thisWord.Length - 1);
                var len = 0;
                string s = thisWord;
                var current = 0;
                char cc = ' ';
                char tc;
                for (current = 0; current < s.Length; current++)
                {
                    tc = s[current];
                    // cc holds the last appended character, so a removeChar is skipped only when
                    // it directly repeats the one just written.
                    if (len++ == 0 || tc != removeChar || cc != tc)
                    {
                        sb.Append(tc);
                        cc = tc;
                    }
                }

                return sb.ToString();
            }
            return thisWord;
        }

        /// <summary>
        /// Appends a word while tidying around brackets. thisWord must not be empty, because its
        /// first character is read.
        /// </summary>
        public static void SBAdd(ref StringBuilder sb, string thisWord)
        {
            var identifier = new[] { '(', ')', '[', ']', '{', '}' };
            if (identifier.ValueInSet(thisWord[0]))
            {
                // A word opening with a bracket first strips trailing characters found in a fixed
                // resource string or equal to that bracket.
                TrimRightChars(ref sb, PayloadLoader.GetString(54464) + thisWord[0]);
            }
            // If the buffer's last non-space character is a bracket, trailing spaces are removed.
            // For example, "Smith ( " plus "Jr" gives "Smith (Jr".
            if (thisWord.Length > 1 && identifier.ValueInSet(RightMostNonSpace(ref sb)))
                TrimRightChars(ref sb, ' ');

            sb.Append(thisWord);
        }

        public static char RightMostNonSpace(ref StringBuilder sb)
        {
            if (sb.Length == 0) return '\0';

            for (int cpt = sb.Length - 1; cpt >= 0; cpt--)
            {
                if (sb[cpt] != ' ') return sb[cpt];
            }
            // Reached only when every character is a space, so a space is returned; an empty
            // builder gives '\0' instead.
            return sb[0];
        }

        public static string TrimRightChars(this string inString, string chars)
        {
            var sb = new StringBuilder(inString);
            TrimRightChars(ref sb, chars);
            return sb.ToString();
        }

        /// <summary>
        /// Removes trailing characters while each appears anywhere in chars, so "abc.,," with ".,"
        /// becomes "abc".
        /// </summary>
        public static void TrimRightChars(ref StringBuilder sb, string chars)
        {
            while (sb.Length > 0 && chars.IndexOf(sb[sb.Length - 1]) > -1)
            {
                sb.Remove(sb.Length - 1, 1);
            }
        }

        /// <summary>
        /// Returns the same instance if the last character differs. Otherwise it counts the
        /// trailing run and keeps the first index characters through Left.
        /// </summary>
        public static string TrimRightChars(this string inString, char chars)
        {
            int index = inString.Length;
            if (index <= 0 || inString[index - 1] != chars)
                return inString;

            for (int Cpt = index - 1; Cpt >= 0; Cpt--)
            {
                if (inString[Cpt] != chars)
                    break;

                index--;
            }
            return inString.Left(index);
        }

        /// <summary>
        /// Shortens the builder in one step by setting Length after counting trailing matches.
        /// </summary>
        public static void TrimRightChars(ref StringBuilder sb, char charin)
        {
            var length = sb.Length;
            for (var i = length - 1; i >= 0; i--)
            {
                if (sb[i] != charin)
                    break;
                length--;
            }
            sb.Length = length;
        }
        
        /// <summary>
        /// Puts a space between characters, so "JS" becomes "J S". An empty string gives an empty
        /// string.
        /// </summary>
        public static string AsInitials(this string value)
        {
            // Doubling the length covers the 2n - 1 characters produced.
            var sb = new StringBuilder(value.Length * 2);
            for (int i = 0; i < value.Length; i++)
            {
                sb.Append(value[i]);
                if (i != value.Length - 1)
                    sb.Append(' ');
            }
            return sb.ToString();
        }

        /// <summary>
        /// The output depends on the pattern. An empty pattern, or one with exactly one space,
        /// returns the uppercased input with its own spacing. A pattern of four or fewer non-space
        /// characters returns an empty string. Otherwise the space-free postcode is split into two
        /// groups.
        /// </summary>
        public static string FormatUKZIP(this string ZIP, string ZipPattern)
        {
            var start = ZIP.ToUpper();
            var pre = start.Replace(" ", "");
            var result = "";

            // A postcode starting with a fixed resource prefix is rewritten: its first four
            // characters are replaced by another resource string.
            if (pre.StartsWith(PayloadLoader.GetString(54468)))
                return PayloadLoader.GetString(54491) + pre.Substring(4);

            if (ZipPattern.Length == 0)
                return start;

            var ss = 0;
            for (var i = 0; i < ZipPattern.Length; i++)
            {
                var chr = ZipPattern[i];
                if (chr == ' ')
                    ss++;
            }
            if (ss == 1)
                return start;

            var pattern = ZipPattern.Replace(" ", "");
            if (pattern.Length > 4)
            {
                // The split point comes from characters 1 to 4 of the pattern, not the postcode.
                // For example, "ab12 3cd" becomes "AB123CD", and with a split of 3 it becomes "AB1
                // 23CD".
                var district = pattern.Substring(1, 4);
                int split;
                if (district == PayloadLoader.GetString(54481))
                    split = 2;
                else if (district == PayloadLoader.GetString(54437) ||
                         district == PayloadLoader.GetString(54456) ||
                         district == PayloadLoader.GetString(54463))
                    split = 4;
                else
                    split = 3;

                result = string.Join(" ", new[] { pre.Substring(0, split), pre.Substring(split) });
            }
            return result;
        }

    }
}
