/*
 * Holds the scoring helpers behind FuzzyMatch and the conversions between match grades and single
 * letters. MatchStrings calls Guth once in each direction to count differences and turns their sum
 * into a percentage grade. RemoveDuplicates and Perc are the preparation and ratio steps
 * FuzzyMatch uses around that scoring. MatchType is ordered from best (Absolute, 0) to worst
 * (Fail, 7), and Best depends on that order. The char, byte and string converters map each grade
 * to one letter and back, with 255 and '-' as an extra pair, so a sequence of grades can be kept
 * as a short string.
 */
using System;
using System.Linq;
using System.Text;


namespace SydaVan.Core.Matching
{
	public static partial class Fuzzy
	{
		/// <summary>
		/// Guth uses this set to tell letters and digits from other characters when it counts
		/// unmatched positions; it holds only upper-case letters.
		/// </summary>
		static string alphaNum = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		static string flakes = "-', .";

		static bool Flakes(this string a)
		{
			string text = a;
			for (int index = 0; index < text.Length; index++)
			{
				if (flakes.Contains(text[index]))
				{
					return true;
				}
			}

			return false;
		}

		private static void SwapR<T>(ref T left, ref T right)
		{
			T temp = right;
			right = left;
			left = temp;
		}

		/// <summary>
		/// Only adjacent repeats are removed and the comparison is case-sensitive, e.g. "AABBBA"
		/// becomes "ABA"; null or empty input is returned unchanged.
		/// </summary>
		public static string RemoveDuplicates(this string str)
		{
			if (string.IsNullOrEmpty(str))
			{
				return str;
			}

			StringBuilder builder = new StringBuilder(str.Length);
			builder.Append(str[0]);

			for (int index = 1; index < str.Length; index++)
			{
				if (str[index] != str[index - 1])
				{
					builder.Append(str[index]);
				}
			}

			return builder.ToString();
		}

		/// <summary>
		/// Scores both directions and turns the combined differences into a percentage. For
		/// example, lengths 6 and 8 with 2 and 3 differences give 100 - 5*100/14 = 65, which grades
		/// as Dangerous. A score of 100 or more grades as Absolute.
		/// </summary>
		public static Fuzzy.MatchType MatchStrings(string StrA, string StrB)
		{
			int lengthA = StrA.Length;
			int lengthB = StrB.Length;

			int forward = Guth(StrA, StrB);
			// A negative count means too many unmatched characters, so the grade is Fail without
			// scoring the other direction.
			if (forward < 0)
			{
				return Fuzzy.MatchType.Fail;
			}

			int backward = Guth(StrB, StrA);
			if (backward < 0)
			{
				return Fuzzy.MatchType.Fail;
			}

			// Integer division truncates, so 500/14 in the example above becomes 35 before the
			// subtraction.
			int similarity = 100 - (forward + backward) * 100 / (lengthA + lengthB);

			if (similarity < 50)
			{
				return Fuzzy.MatchType.Hazardous;
			}

			if (similarity < 70)
			{
				return Fuzzy.MatchType.Dangerous;
			}

			if (similarity < 85)
			{
				return Fuzzy.MatchType.Blemished;
			}

			if (similarity < 100)
			{
				return Fuzzy.MatchType.NearAbsolute;
			}

			return Fuzzy.MatchType.Absolute;
		}

		/// <summary>
		/// Walks both strings with two cursors, trying a fixed order of one- and two-character
		/// realignments at each mismatch and counting differences. The count is asymmetric:
		/// skipping characters in strB alone is free, while skipping in strA costs. It returns -1
		/// at the second unmatched letter or digit, or at the second unmatched other character.
		/// </summary>
		public static int Guth(string strA, string strB)
		{
			int alphaSkips = 0;
			int otherSkips = 0;
			int differences = 0;
			int posA = 0;
			int posB = 0;
			int lengthA = strA.Length;
			int lengthB = strB.Length;

			while (posA < lengthA && posB < lengthB)
			{
				if (strA[posA] == strB[posB])
				{
					posA++;
					posB++;
				}
				else if (posB + 1 < lengthB && strA[posA] == strB[posB + 1])
				{
					posA++;
					posB += 2;
				}
				else if (posA + 1 < lengthA && strA[posA + 1] == strB[posB])
				{
					posA += 2;
					posB++;
					differences++;
				}
				else if (posA + 1 < lengthA && posB + 1 < lengthB && strA[posA + 1] == strB[posB + 1])
				{
					posA += 2;
					posB += 2;
					differences++;
				}
				else if (posB != 0 && strA[posA] == strB[posB - 1])
				{
					posA++;
				}
				else if (posA != 0 && strA[posA - 1] == strB[posB])
				{
					posB++;
				}
				else if (posB + 2 < lengthB && strA[posA] == strB[posB + 2])
				{
					posA++;
					posB += 3;
				}
				else if (posA + 1 < lengthA && posB + 2 < lengthB && strA[posA + 1] == strB[posB + 2])
				{
					posA += 2;
					posB += 3;
					differences++;
				}
				else if (posA + 2 < lengthA && strA[posA + 2] == strB[posB])
				{
					posA += 3;
					posB++;
					differences += 2;
				}
				else if (posA + 2 < lengthA && posB + 2 < lengthB && strA[posA + 2] == strB[posB + 2])
				{
					posA += 3;
					posB += 3;
					differences += 2;
				}
				else
				{
					// When no realignment fits, the pair counts as one substitution, and each
					// character class tolerates only one such substitution.
					if (alphaNum.Contains(strA[posA]))
					{
						alphaSkips++;
					}
					else
					{
						otherSkips++;
					}

					if (alphaSkips > 1 || otherSkips > 1)
					{
						return -1;
					}

					posA++;
					posB++;
					differences++;
				}
			}

			// Characters left over in strA count as differences, but leftovers in strB are charged
			// only by the reverse call.
			differences += lengthA - posA;

			// A differing first character costs one more difference, even if a realignment already
			// absorbed it.
			if (strA[0] != strB[0])
			{
				differences++;
			}

			return differences;
		}

		/// <summary>
		/// Gives the integer percentage of one's length relative to two's; FuzzyMatch passes the
		/// shorter string first, so the result stays at most 100.
		/// </summary>
		public static int Perc(this string one, string two)
		{
			return one.Length * 100 / two.Length;
		}

		/// <summary>
		/// Because lower enum values are better grades, the smaller value is the best match.
		/// </summary>
		public static Fuzzy.MatchType Best(Fuzzy.MatchType a, Fuzzy.MatchType b)
		{
			return a < b ? a : b;
		}

		public static Fuzzy.MatchType Best(Fuzzy.MatchType a, Fuzzy.MatchType b, Fuzzy.MatchType c)
		{
			Fuzzy.MatchType best = b;
			if (a < b)
			{
				best = a;
			}

			return best < c ? best : c;
		}

		/// <summary>
		/// Maps values 0 to 7 to their letters and 255 to '-'; any other byte becomes the character
		/// with that code, and MatchTypeToByte reverses each of these mappings.
		/// </summary>
		public static char MatchTypeChar(byte mt)
		{
			if (mt == 255)
			{
				return '-';
			}

			switch (mt)
			{
				case 0:
					return 'A';
				case 1:
					return 'N';
				case 2:
					return 'B';
				case 3:
					return 'C';
				case 4:
					return 'D';
				case 5:
					return 'H';
				case 6:
					return 'E';
				case 7:
					return 'F';
				default:
					return Convert.ToChar(mt);
			}
		}

		public static byte MatchTypeToByte(char chr)
		{
			if (chr == '-')
			{
				return 255;
			}

			switch (chr)
			{
				case 'A':
					return 0;
				case 'N':
					return 1;
				case 'B':
					return 2;
				case 'C':
					return 3;
				case 'D':
					return 4;
				case 'H':
					return 5;
				case 'E':
					return 6;
				case 'F':
					return 7;
				default:
					return Convert.ToByte(chr);
			}
		}

		/// <summary>
		/// Produces one letter per grade, in order, so the string has the same length as the array.
		/// </summary>
		public static string MatchTypeToString(byte[] pattern)
		{
			StringBuilder builder = new StringBuilder(pattern.Length);
			foreach (byte matchType in pattern)
			{
				builder.Append(MatchTypeChar(matchType));
			}

			return builder.ToString();
		}

		public static byte[] StringToMatchType(string pattern)
		{
			byte[] result = new byte[pattern.Length];
			int index = 0;
			foreach (char chr in pattern)
			{
				result[index++] = MatchTypeToByte(chr);
			}

			return result;
		}

		/// <summary>
		/// Values run from best to worst, and Clear sits between Blemished and Dangerous.
		/// </summary>
		public enum MatchType : int
		{
			Absolute = 0,
			NearAbsolute = 1,
			Blemished = 2,
			Clear = 3,
			Dangerous = 4,
			Hazardous = 5,
			Error = 6,
			Fail = 7,
		}
	}
}
