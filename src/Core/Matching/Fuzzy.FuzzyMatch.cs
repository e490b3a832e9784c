/*
 * Grades how closely two address field values agree, returning a MatchType where a lower value is
 * a better match. The Field overload turns both fields into strings and hands them to the string
 * overload. That overload upper-cases both values and runs a cascade of checks, and the first
 * check that fires decides the grade. In order: empty values, exact equality, prefix or suffix
 * overlap, whole-word containment, a dropped leading letter, and finally MatchStrings scoring
 * after repeated letters are collapsed, with a containment fallback when that score is poor.
 */
using System;
using System.Linq;
using SydaVan.Core.Address;

namespace SydaVan.Core.Matching
{
	public static partial class Fuzzy
{
	/// <summary>
	/// A null field becomes a null string, so it falls into the empty-value checks of the string
	/// overload.
	/// </summary>
	public static Fuzzy.MatchType FuzzyMatch(this MatchableAddress.Field e1, MatchableAddress.Field e2, bool phonetics = false)
{
	return FuzzyMatch(e1 != null ? e1.ToString() : null, e2 != null ? e2.ToString() : null, phonetics);
}

	public static Fuzzy.MatchType FuzzyMatch(this string e1, string e2, bool phonetics = false)
{
	// Two missing values leave nothing to compare, so they grade as Clear rather than as a match
	// or a mismatch.
	if (string.IsNullOrEmpty(e1) && string.IsNullOrEmpty(e2))
	{
		return Fuzzy.MatchType.Clear;
	}

	if (string.IsNullOrEmpty(e1) || string.IsNullOrEmpty(e2))
	{
		return Fuzzy.MatchType.Dangerous;
	}

	// Upper-casing makes every later comparison case-insensitive.
	e1 = e1.ToUpper();
	e2 = e2.ToUpper();

	if (string.Compare(e1, e2) == 0)
	{
		return Fuzzy.MatchType.Absolute;
	}

	if (e1.Length == 1 && e2.Length == 2)
	{
		return Fuzzy.MatchType.Fail;
	}

	if (string.IsNullOrWhiteSpace(e1) || string.IsNullOrWhiteSpace(e2))
	{
		return Fuzzy.MatchType.Fail;
	}

	// After this swap e1 is never longer than e2, which the Substring calls and the Perc ratios
	// below rely on.
	if (e1.Length > e2.Length)
	{
		SwapR<string>(ref e1, ref e2);
	}

	if ((e1.Length > 3 && e2.Contains('-')) || e2.Contains(' '))
	{
		if (e1 == e2.Substring(0, e1.Length) || e1 == e2.Substring(e2.Length - e1.Length, e1.Length))
		{
			return Fuzzy.MatchType.Blemished;
		}
	}

	// Example: "SMITH" against "SMITHSON" gives Perc 5*100/8 = 62, which grades as Blemished.
	if (e1.Length > 4 && e2.Length > 4)
	{
		if (e2.StartsWith(e1) || e2.EndsWith(e1))
		{
			int percentage = e1.Perc(e2);
			if (percentage < 20)
			{
				return Fuzzy.MatchType.Hazardous;
			}

			if (percentage < 50)
			{
				return Fuzzy.MatchType.Dangerous;
			}

			if (percentage < 90)
			{
				return Fuzzy.MatchType.Blemished;
			}

			if (percentage < 100)
			{
				return Fuzzy.MatchType.NearAbsolute;
			}
		}
	}

	// Padding with spaces matches e1 only as a whole word of e2, e.g. "ANN" in "MARY ANN LEE"
	// gives 3*100/12 = 25, which grades as Dangerous.
	if (string.Concat(' ', e2, ' ').Contains(string.Concat(' ', e1, ' ')))
	{
		int wordPercentage = e1.Perc(e2);
		if (wordPercentage < 20)
		{
			return Fuzzy.MatchType.Hazardous;
		}

		if (wordPercentage < 50)
		{
			return Fuzzy.MatchType.Dangerous;
		}

		if (wordPercentage < 90)
		{
			return Fuzzy.MatchType.Blemished;
		}

		if (wordPercentage < 100)
		{
			return Fuzzy.MatchType.NearAbsolute;
		}
	}

	// Dropping the first letter catches a single differing or missing leading letter, e.g. "AMES"
	// against "JAMES": the tail of "JAMES" equals e1, so the grade is Blemished.
	string trimmed = e2.Trim(' ');
	if (e1.Length > 2 && trimmed.Length > 2)
	{
		string tailA = e1.Substring(1);
		string tailB = trimmed.Substring(1);
		if (string.Compare(tailA, trimmed) == 0 || string.Compare(tailB, e1) == 0 || string.Compare(tailA, tailB) == 0)
		{
			return Fuzzy.MatchType.Blemished;
		}
	}

	// Collapsing runs of a letter lets spellings such as "PHILLIPS" and "PHILIPS" become equal, so
	// MatchStrings grades them Absolute.
	e1 = e1.RemoveDuplicates();
	e2 = e2.RemoveDuplicates();

	Fuzzy.MatchType result = MatchStrings(e1, e2);

	// When scoring is poor, containment is tried in both directions, because the collapsing above
	// can change which string is shorter.
	if ((result == Fuzzy.MatchType.Hazardous || result == Fuzzy.MatchType.Error || result == Fuzzy.MatchType.Fail) && e1.Length > 3 && e2.Length > 3)
	{
		if (e2.Contains(e1))
		{
			if ((double)e1.Length / e2.Length > 0.5)
			{
				return Fuzzy.MatchType.Blemished;
			}

			return Fuzzy.MatchType.Hazardous;
		}

		if (e1.Contains(e2))
		{
			if ((double)e2.Length / e1.Length > 0.5)
			{
				return Fuzzy.MatchType.Blemished;
			}

			return Fuzzy.MatchType.Hazardous;
		}
	}

	return result;
}
}
}
