/*
 * Computes edit distances between two strings and turns a distance into a similarity percentage.
 * Assess returns 0 for null input or two empty strings and otherwise hands off to
 * SingletonHolder171. Compute and ComputeOLD first normalize each string with
 * CorrectDiscrepancies, then fill the standard Levenshtein recurrence: ComputeOLD keeps the full
 * matrix, while Compute keeps only two rows. GetScorePercentage takes a distance from the caller
 * and scales it against the longer string's length.
 */
using System;

namespace SydaVan.Core.Matching.Score
{
	public static class LevenshteinDistance
	{
		/// <summary>
		/// Null input on either side yields 0, the same value as identical strings, so callers
		/// cannot tell "no data" from "exact match". One empty side costs the other's length.
		/// </summary>
		public static int Assess(string in1, string in2)
		{
			bool flag3 = in1 == null || in2 == null;
			bool flag4 = flag3;
			if (flag4)
			{
				return 0;
			}
			var xpi = string.IsNullOrEmpty(in1);
            var wky = string.IsNullOrEmpty(in2);
            var axy = false;
			// When both strings are empty the result is 0, but if only one side is empty the call
			// still falls through to SingletonHolder171.
			var zzd = (xpi && wky);
				var ucf = Convert.ToInt32(zzd);
				var baj = 0;
			if (ucf != baj)
			{
				axy = true;
			}
			if (axy)
			{
				return 0;
			}
			return SingletonHolder171.Invoke(in1, in2);
		}

		public static int ComputeOLD(string in1, string in2)
		{
			string text = in1.CorrectDiscrepancies();
			string text2 = in2.CorrectDiscrepancies();
			int num = text.Length;
			int num2 = text2.Length;
			// Cell [k,l] holds the distance between the first k chars of text and the first l
			// chars of text2, and row and column zero hold the cost of deleting every char; for
			// example, "cat" against "cut" ends at 1.
			int[,] array = new int[num + 1, num2 + 1];
			bool flag = num == 0;
			if (flag)
			{
				return num2;
			}
			bool flag2 = num2 == 0;
			if (flag2)
			{
				return num;
			}
			for (int i = 0; i <= num; i++)
			{
				array[i, 0] = i;
			}
			for (int j = 0; j <= num2; j++)
			{
				array[0, j] = j;
			}
			for (int k = 1; k <= num; k++)
			{
				for (int l = 1; l <= num2; l++)
				{
					int num3 = (text[k - 1] == text2[l - 1]) ? 0 : 1;
					array[k, l] = Math.Min(Math.Min(array[k - 1, l] + 1, array[k, l - 1] + 1), array[k - 1, l - 1] + num3);
				}
			}
			return Convert.ToInt32(array[num, num2]);
		}

		public static int Compute(string in1, string in2)
		{
			// The substring taken from StringTable is removed from both normalized inputs, so it
			// adds nothing to the distance.
			string text = in1.CorrectDiscrepancies().Replace(StringTable.Lookup(19843), "");
			in2 = in2.CorrectDiscrepancies().Replace(StringTable.Lookup(19843), "");
			int result = 0;
			bool flag = string.Equals(text, in2);
			if (flag)
			{
				return 0;
			}
			bool flag2 = text.Length == 0;
			if (flag2)
			{
				return in2.Length;
			}
			bool flag3 = in2.Length == 0;
			if (flag3)
			{
				return text.Length;
			}
			// array holds the previous row and array2 the current one, and array2[0] is the cost
			// of deleting the first j+1 chars of text.
			int[] array = new int[in2.Length + 1];
			for (int i = 0; i < array.Length; i++)
			{
				array[i] = i;
			}
			int[] array2 = new int[in2.Length + 1];
			for (int j = 0; j < text.Length; j++)
			{
				for (int k = 0; k < in2.Length; k++)
				{
					int num = (text[j] == in2[k]) ? 0 : 1;
					array2[0] = j + 1;
					array2[k + 1] = Math.Min(Math.Min(array2[k] + 1, array[k + 1] + 1), array[k] + num);
				}
				// The current row must be copied back here, because the next char of text reads
				// array as its previous row.
				for (int l = 0; l < array.Length; l++)
				{
					array[l] = array2[l];
				}
			}
			result = array2[in2.Length];
			return result;
		}

		public static short GetScorePercentage(this string str, string str2, int score)
		{
			bool flag = !string.IsNullOrEmpty(str) && !string.IsNullOrEmpty(str2);
			if (flag)
			{
				int num = (str.Length > str2.Length) ? str.Length : str2.Length;
				int num2 = (str.Length <= str2.Length) ? str.Length : str2.Length;
				// This uses the raw, unnormalized lengths, and integer division truncates; for
				// example, lengths 4 and 5 with a score of 1 give (5-1)*100/5 = 80.
				short num3 = (short)((num - score) * 100 / num);
				return num3;
			}
			return 0;
		}
	}
}
