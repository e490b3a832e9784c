/*
 * Case-conversion and string-tidying helpers, mostly extension methods on string. The private
 * CamelCase overload splits text on single spaces and looks each upper-cased word up in the
 * styling dictionary, first under a key built from the case-type letter ('N', 'A', 'J', 'D' or
 * 'C') and then under a general key. Words with no styling fall back to CamelCaseSB, which
 * lowercases the word, upcases after delimiters and then patches a few endings. The other helpers
 * collapse repeated characters, trim trailing characters, space out initials, split UK postcodes
 * by a pattern and choose a word's text from a Styling casing option.
 */
using System;
using System.Text;
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Base {
	static public class Case {
		static private Set EnglishSmallWordsSource = new Set("[a][an][off][and][but][for][nor][or][per][plus][the]");
		static private Set PhraseSmallWordsSource = new Set("[a][an][and][but][for][nor][or][plus][the]");
		/// <summary>
		/// Delimiters for CamelCaseSB and WordCanBeUpcased. A character in this set is kept as is
		/// and makes the next character upper case.
		/// </summary>
		static private Set PunctuationDelimiterSource = new Set("[ ][!][\"][%][&][*][+][,][-][.]" + "\u002F" + "[:][;][<][=][>][?][\\][^][_][`][|]");
		static private char[][] RomanNumerals = { "(I)".ToCharArray(), "(II)".ToCharArray(), "(III)".ToCharArray(), "(IV)".ToCharArray() };

		/// <summary>
		/// Traced example: "mcpherson" is lowercased to "mcpherson" and becomes "Mcpherson" after
		/// the word-start rule. The Mc check then upcases index 2, giving "McPherson". The fix-ups
		/// index Result by the input length and only run when that length is over 2.
		/// </summary>
		static public StringBuilder CamelCaseSB(string value) { // cleanses and camelcases
			var Result = new StringBuilder(value.Length);
			bool LastWasSpace = true;
			int TotalLength = value.Length;
			string lowered = value.ToLower();
			for (int i = 0; i < lowered.Length; i++) {
				char c = lowered[i];
				// A space or punctuation character is a word break, so the next character is
				// upcased.
				if (PunctuationDelimiterSource.Contains(c)) {
					LastWasSpace = true;
					Result.Append(c);
					continue;
				}
				if (LastWasSpace) {
					LastWasSpace = false;
					Result.Append(c.ToString().ToUpper());
					continue;
				}
				Result.Append(c);
				LastWasSpace = false;
			}
			if (TotalLength > 2) {
				if (Result[0] == 'M' && Result[1] == 'c') { // McPherson
					Result[2] = char.ToUpper(Result[2]);
				}
				// When the second-to-last character is an apostrophe, the final letter is forced
				// to lower case, so "JAMES'S" comes out as "James's".
				if (Result[TotalLength - 2] == '\'') {
					Result[TotalLength - 1] = char.ToLower(Result[TotalLength - 1]);
				}
				if (WordCanBeUpcased(ref Result)) {
					Result[TotalLength - 2] = char.ToLower(Result[TotalLength - 2]);
				}
			}
			return Result;
		}
		/// <summary>
		/// Returns true only when there are at least three characters, every character before the
		/// last two is a delimiter, and the last two match the first two characters of one
		/// RomanNumerals entry.
		/// </summary>
		static bool WordCanBeUpcased(ref StringBuilder sb) {
			if (sb.Length < 3) {
				return false;
			}
			int SLength = sb.Length;
			for (int w = 0; w < SLength - 2; w++) {
				if (!PunctuationDelimiterSource.Contains(sb[w])) {
					return false;
				}
			}
			for (int c = 0; c < RomanNumerals.Length; c++) {
				if (sb[sb.Length - 2] == RomanNumerals[c][0] && sb[sb.Length - 1] == RomanNumerals[c][1]) {
					return true;
				}
			}
			return false;
		}
		public static string CamelCase(this string value) {
			return CamelCaseSB(value).ToString();
		}
		public static string NameCase(this string words) {
			return CamelCase(words, 'N', 0);
		}
		public static string AddressCase(this string words) {
			return CamelCase(words, 'A', 0);
		}
		public static string AddressCase(this string words, int startIndex) {
			return CamelCase(words, 'A', startIndex);
		}
		public static string JobCase(this string words) {
			return CamelCase(words, 'J', 0);
		}
		public static string JobCase(this string words, int startIndex) {
			return CamelCase(words, 'J', startIndex);
		}
		public static string DeptCase(this string words) {
			return CamelCase(words, 'D', 0);
		}
		public static string DeptCase(this string words, int startIndex) {
			return CamelCase(words, 'D', startIndex);
		}
		public static string CompanyCase(this string words) {
			return words.CompanyCase(0);
		}
		/// <summary>
		/// When the TLD resource reports an entry at the position of the first dot, the whole
		/// string is lowercased and word styling is skipped. With no dot, or no entry there, the
		/// text is cased word by word with case type 'C'.
		/// </summary>
		public static string CompanyCase(this string words, int startIndex) {
			bool test;
			int j = 0;
			string Result;
			j = words.IndexOf('.');
			test = j != -1;
			if (test && Resources.Resources.TLD.ContainsEntryAt(words, j)) {
				Result = words.ToLower();
			} else {
				Result = CamelCase(words, 'C', startIndex);
			}
			return Result;
		}
		/// <summary>
		/// Because Split uses a single space, a double space yields an empty part, which maps to ""
		/// and keeps the spacing. A type-specific key wins over the general key. Traced example for
		/// 'C' with "acme co", assuming no styling entries: "CO" has 2 letters, which is 3 or
		/// fewer, so it stays upper case. "ACME" goes through CamelCaseSB and becomes "Acme",
		/// giving "Acme CO".
		/// </summary>
		static string CamelCase(this string value, char caseType, int startIndex) {
			StringBuilder firstJob = new StringBuilder(value.Length);
			string[] parts = value.Split(new char[] { ' ' });
			var styles = SydaVan.Core.Burst.Name.Resources.stylingDictionary;
			for (int i = 0; i < parts.Length; i++) {
				string copyWord = parts[i].ToUpper();
				StylingItem styling = null;
				string key = caseType.ToString() + StringTable.Lookup(25226) + copyWord;
				if (styles.Contains(key)) {
					styling = (StylingItem)styles[key].DBItem;
				}
				key = StringTable.Lookup(25233) + copyWord;
				if (styling == null && styles.Contains(key)) {
					styling = (StylingItem)styles[key].DBItem;
				}
				if (styling != null) {
					// i + startIndex is 0 only for the first word of the whole text. A caller that
					// has already cased earlier words passes a nonzero startIndex, so a 'U' flag
					// does not upcase a word in the middle of the text.
					if (i + startIndex == 0 && styling.FirstLetterFlag == 'U') {
						firstJob.Append(styling.Value[0].ToString().ToUpper());
						if (styling.Value.Length > 1) {
							firstJob.Append(styling.Value.Substring(1));
						}
					} else {
						firstJob.Append(styling.Value);
					}
				} else if (caseType == 'C' && !(copyWord.Length > 3)) {
					firstJob.Append(copyWord.ToUpper());
				} else {
					firstJob.Append(CamelCaseSB(copyWord));
				}
				if (i != parts.Length - 1) {
					firstJob.Append(' ');
				}
			}
			return firstJob.ToString();
		}
		/// <summary>
		/// Collapses each run of removeChar into a single character, so "a,,,b" with ',' becomes
		/// "a,b". When no doubled pair exists, the input is returned unchanged.
		/// </summary>
		public static string RemoveMultiple(this string thisWord, char removeChar) {
			StringBuilder s;
			char last;
			int c;
			string s0;
			char cur;
			string Result;
			if (thisWord.Contains("" + removeChar + removeChar)) {
				s = new StringBuilder(thisWord.Length - 1);
				last = ' ';
				c = 0;
				s0 = thisWord;
				for (int i = 0; i < s0.Length; i++) {
					cur = s0[i];
					// The c++ == 0 test always keeps the first character. Without it, a leading
					// space would be dropped when removeChar is ' ', because last starts as a
					// space.
					if (c++ == 0 || cur != removeChar || last != cur) {
						s.Append(cur);
						last = cur;
					}
				}
				Result = s.ToString();
				return Result;
			}
			Result = thisWord;
			return Result;
		}
		/// <summary>
		/// thisWord must be non-empty because its first character is read. Leading punctuation
		/// first trims matching trailing characters from sb. A multi-character word after
		/// punctuation also trims trailing spaces before it is appended.
		/// </summary>
		public static void SBAdd(ref StringBuilder sb, string thisWord) {
			if (Name.Resources.Punctuations.Contains(thisWord[0])) {
				TrimRightChars(ref sb, StringTable.Lookup(25251) + thisWord[0]);
			}
			if (thisWord.Length > 1 && Name.Resources.Punctuations.Contains(RightMostNonSpace(ref sb))) {
				TrimRightChars(ref sb, ' ');
			}
			sb.Append(thisWord);
		}
		/// <summary>
		/// Returns the last non-space character. If every character is a space, it returns sb[0],
		/// which is itself a space. An empty builder gives '\0'.
		/// </summary>
		public static char RightMostNonSpace(ref StringBuilder sb) {
			char Result;
			if (sb.Length > 0) {
				int i = sb.Length - 1;
				while (i >= 0) {
					if (sb[i] != ' ') {
						Result = sb[i];
						return Result;
					}
					i--;
				}
				Result = sb[0];
			} else {
				Result = '\0';
			}
			return Result;
		}
		public static string TrimRightChars(this string inString, string chars) {
			StringBuilder sb = new StringBuilder(inString);
			TrimRightChars(ref sb, chars);
			return sb.ToString();
		}
		/// <summary>
		/// Removes characters from the end while each appears anywhere in chars. It stops at the
		/// first one not listed, or when sb is empty.
		/// </summary>
		public static void TrimRightChars(ref StringBuilder sb, string chars) {
			bool stop = false;
			while (!stop && sb.Length > 0) {
				if (chars.IndexOf(sb[sb.Length - 1]) > -1) {
					sb.Remove(sb.Length - 1, 1);
				} else {
					stop = true;
				}
			}
		}
		/// <summary>
		/// When the last character is not the one to trim, the same string instance is returned.
		/// Otherwise the trailing run is cut, so "ab  " with ' ' gives "ab" and "   " gives "".
		/// </summary>
		public static string TrimRightChars(this string inString, char chars) {
			int strLen = inString.Length;
			if (strLen <= 0 || inString[strLen - 1] != chars) {
				return inString;
			}
			while (strLen > 0 && inString[strLen - 1] == chars) {
				strLen--;
			}
			return inString.Substring(0, strLen);
		}
		/// <summary>
		/// Shortens the builder in place by setting Length, instead of removing characters one at a
		/// time.
		/// </summary>
		public static void TrimRightChars(ref StringBuilder sb, char charin) {
			int strLen = sb.Length;
			while (strLen > 0 && sb[strLen - 1] == charin) {
				strLen--;
			}
			sb.Length = strLen;
		}
		public static string AsInitials(this string value) {
			// Each character is followed by one space except the last, so a length of n needs
			// 2n-1: "JS" becomes "J S". The capacity is 2n, so an empty input gives 0, not -1.
			StringBuilder sb = new StringBuilder(value.Length * 2);
			for (int i = 0; i < value.Length; i++) {
				sb.Append(value[i]);
				if (i != value.Length - 1) {
					sb.Append(' ');
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// An empty pattern, or one with exactly one space, returns the upper-cased input as
		/// supplied. A pattern of 4 or fewer characters after stripping gives "".
		/// </summary>
		public static string FormatUKZIP(this string ZIP, string ZipPattern) {
			string result = ZIP.ToUpper();
			string fixedZip = result.Replace(StringTable.Lookup(25158), "");
			string newZip = "";
			string part2;
			string Pattern;
			int spaces = 0;
			int split;
			if (fixedZip.StartsWith(StringTable.Lookup(25152))) {
				newZip = StringTable.Lookup(25165) + fixedZip.Substring(4);
				return newZip;
			}
			if (ZipPattern.Length == 0) {
				return result;
			}
			for (int i = 0; i < ZipPattern.Length; i++) {
				if (ZipPattern[i] == ' ') {
					spaces++;
				}
			}
			if (spaces == 1) {
				return result;
			}
			Pattern = ZipPattern.Replace(StringTable.Lookup(25158), "");
			// Characters 1 to 4 of the stripped pattern pick the split point: 2, 3 or 4, with 3 as
			// the default. With split 3, "AB12CD" is divided into "AB1" and "2CD", and the two
			// parts are joined with the lookup string.
			if (Pattern.Length > 4) {
				part2 = Pattern.Substring(1, 4);
				if (part2 == StringTable.Lookup(25163)) {
					split = 2;
				} else if (part2 == StringTable.Lookup(25168) || part2 == StringTable.Lookup(25181) || part2 == StringTable.Lookup(25178)) {
					split = 3;
				} else if (part2 == StringTable.Lookup(25191) || part2 == StringTable.Lookup(25196) || part2 == StringTable.Lookup(25193)) {
					split = 4;
				} else {
					split = 3;
				}
				newZip = string.Join(StringTable.Lookup(25158), new string[] { fixedZip.Substring(0, split), fixedZip.Substring(split) });
			}
			return newZip;
		}

		/// <summary>
		/// A dictionary match is used only when no rule match set exists. Otherwise surnames and
		/// territories get NameCase, and other types get CamelCase or plain upper case. Casing
		/// values other than the three handled return null.
		/// </summary>
		public static string GetStylizedWordProperty(this Name.Word w, DictionaryType type, Styling style) {
			string returnName;
			switch (style.Casing) {
				case Styling.CasingType.AsSupplied:
					returnName = w.Value;
					break;
				case Styling.CasingType.CleansedUpper:
				case Styling.CasingType.CleansedNatural:
					bool natural = style.Casing == Styling.CasingType.CleansedNatural;
					if (w.MatchSets[(int)type] != null && w.RuleMatchSet == null) {
						if (type == DictionaryType.Affix) {
							string relx = ((AffixItem)w.MatchSets[(int)type].Item).Value;
							returnName = natural ? relx : relx.ToUpper();
						} else if (natural) {
							returnName = w.MatchSets[(int)type].BaseItem.ValueNaturalCased;
						} else {
							returnName = w.MatchSets[(int)type].BaseItem.ValueUpperCased;
						}
					} else if (type == DictionaryType.Surname || type == DictionaryType.Territory) {
						returnName = natural ? w.Text.NameCase() : w.Text.ToUpper();
					} else {
						returnName = natural ? w.Text.CamelCase() : w.Text.ToUpper();
					}
					break;
				default:
					returnName = null;
					break;
			}
			return returnName;
		}
	}
}
