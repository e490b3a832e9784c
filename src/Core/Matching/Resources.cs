using System;
using System.Collections.Generic;
using static SydaVan.Core.Burst.Address.Sentence;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.Matching.Score;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.Matching
{
	public static class Resources
	{

		internal static bool AreEquivalentNames(string a, string b)
		{
			if (string.IsNullOrEmpty (a) || string.IsNullOrEmpty (b))
			{
				return false;
			}
			// True only for two-character strings that are each other's reverse, as "AB" and "BA".
			// "AA" also matches "AA".
			if (a.Length == 2 && b.Length == 2 && a[0] == b[1] && b[0] == a[1])
			{
				return true;
			}
			return false;
		}

		internal static bool AreEquivalentLoose(string a, string b)
		{
			if (string.IsNullOrEmpty (a) || string.IsNullOrEmpty (b))
			{
				return false;
			}
			// Either string must be longer than 2 and a must hold one of RegexCharacters, or else
			// b holds one at any length. Only then is the comparison handed to LiteralPattern.MatchesWhole.
			if (((a.Length > 2 || b.Length > 2) && a.IndexOfAny (RegexCharacters) > -1) || b.IndexOfAny (RegexCharacters) > -1)
			{
				return LiteralPattern.MatchesWhole (a, b, false);
			}
			return false;
		}


		/// <summary>
		/// This char[] is used to look for characters that would fuck up a regex
		/// </summary>
		private static char[] RegexCharacters = new char[]
		{
			'&',
			'?',
			'.',
			'-'
		};

		/// <summary>
		/// Optional, archived, default rules for processing fuzzy matches. If applications are starting near empty - these should be taken as base and default
		/// </summary>
		public static MatchRules MatchRules;

		/// <summary>
		/// Style to be reset with commas etc
		/// </summary>
		public static Burst.Address.Styling DefaultStyle;




		/// <summary>
		/// Sets the path location for MatchRules - optional object.
		/// </summary>
		/// <param name="path">Path.</param>
		public static bool SetPath (string path)
		{
			// If Deserialize throws, the exception propagates and DefaultStyle keeps its earlier
			// value, because it is assigned afterwards.
			MatchRules = new MatchRules (path);
			DefaultStyle = new Burst.Address.Styling (true);
			// The method never returns false and reports failure only by throwing.
			return true;
		}
		
		/// <summary>
		/// AD1 field vs. AD2 List
		/// </summary>
		/// <returns>The match.</returns>
		/// <param name="ad1">Ad1.</param>
		/// <param name="ad2list">Ad2list.</param>
		public static Fuzzy.MatchType ListMatch (MatchableAddress.Field ad1, List<MatchableAddress.Field> ad2list)
		{
			// The single field is wrapped in a one-element list so the list rules apply, including
			// Dangerous for an empty ad2list.
			List<MatchableAddress.Field> ll = new List<MatchableAddress.Field> (1);
			ll.Add (ad1);

			return ListMatch (ll, ad2list);
		}
		
		/// <summary>
		/// Compares an ordered, dense, list to another. 
		/// </summary>
		/// <returns>The match.</returns>
		/// <param name="ad1list">Ad1list.</param>
		/// <param name="ad2list">Ad2list.</param>
		public static Fuzzy.MatchType ListMatch (List<MatchableAddress.Field> ad1list, List<MatchableAddress.Field> ad2list)
		{
			// Either list empty gives Dangerous, not Fail, so a missing field is never taken as a
			// mismatch.
			Fuzzy.MatchType ret = Fuzzy.MatchType.Fail;
			
			if ((ad1list.Count == 0 || ad2list.Count == 0))
			{
				if ((ad1list.Count == 0 && ad2list.Count == 0))
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				} else
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				}
			}

			var mr = Fuzzy.MatchType.Fail;

			foreach (MatchableAddress.Field ms in ad1list)
			{
				string s1 = ms;
				
				Fuzzy.MatchType ltemp;
				
				foreach (MatchableAddress.Field ma in ad2list)
				{
					ltemp = Fuzzy.FuzzyMatch (s1, (string)ma, false);
					// The enum is ordered best first, so a lower value is a better match. The best
					// pair across the two lists is kept, and an Absolute pair ends the search
					// early.
					if (ltemp < mr)
						mr = ltemp;
					
					if (mr == Fuzzy.MatchType.Absolute)
					{
						return mr;
					}
				}
			}
			
			ret = mr;
			return ret;
		}

		public static Fuzzy.MatchType ListMatch (string ad1, List<string> ad2list)
		{
			Fuzzy.MatchType ret = Fuzzy.MatchType.Fail;

			List<string> ll = new List<string> (1);
			ll.Add (ad1);

			ret = ListMatch (ll, ad2list);
			return ret;
		}

		public static Fuzzy.MatchType ListMatch (List<string> ad1list, List<string> ad2list)
		{
			Fuzzy.MatchType ret = Fuzzy.MatchType.Fail;
			
			if ((ad1list.Count == 0 || ad2list.Count == 0))
			{
				if ((ad1list.Count == 0 && ad2list.Count == 0))
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				} else
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				}
			}

			var mr = Fuzzy.MatchType.Fail;

			foreach (string ms in ad1list)
			{
				Fuzzy.MatchType ltemp;
				
				foreach (string ma in ad2list)
				{
					// Same best-of-all-pairs rule as the Field overload: lower is better, and an
					// Absolute pair returns at once.
					ltemp = Fuzzy.FuzzyMatch(ms, ma, false);
					if (ltemp < mr)
						mr = ltemp;
					
					if (mr == Fuzzy.MatchType.Absolute)
					{
						return mr;
					}
				}
			}
			
			ret = mr;
			return ret;
		}
		
		/// <summary>
		/// trivial, shallow compare ad1list to ad2list - returns the highest match
		/// </summary>
		/// <param name="ad1list">Ad1list</param>
		/// <param name="ad2list">Ad2list</param>
		public static Fuzzy.MatchType CompoundListMatch (List<MatchableAddress.Field> ad1list, List<MatchableAddress.Field> ad2list, MatchDelegate matchDelegate, bool noInits = true)
		{
			Fuzzy.MatchType ret = Fuzzy.MatchType.Blemished;
			
			if ((ad1list.Count == 0 || ad2list.Count == 0))
			{
				if ((ad1list.Count == 0 && ad2list.Count == 0))
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				} else
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				}
			}

			Tuple<int, AliasScore.ScoreStatus> lowScore = new Tuple<int, AliasScore.ScoreStatus> (int.MaxValue, AliasScore.ScoreStatus.Alias);
			string low1 = null, low2 = null;

			foreach (MatchableAddress.Field f1 in ad1list)
			{
				string s1 = f1;

				foreach (MatchableAddress.Field f2 in ad2list)
				{
					string s2 = f2;

					Tuple<int, AliasScore.ScoreStatus> pairs = AliasScore.CompoundScorer (s1, s2, matchDelegate,noInits: noInits);

					// A zero score ends the search on the first such pair. Its status alone
					// decides the result, and an unlisted status gives Error.
					if (pairs.Item1 == 0)
					{
						switch (pairs.Item2)
						{
							case AliasScore.ScoreStatus.Exact:
								ret = Fuzzy.MatchType.Absolute;
								return ret;
							case AliasScore.ScoreStatus.Initial:
								ret = Fuzzy.MatchType.Blemished;
								return ret;
							case AliasScore.ScoreStatus.Alias:
								ret = Fuzzy.MatchType.Blemished;
								return ret;
							default:
								ret = Fuzzy.MatchType.Error;
								return ret;
						}
					}

					// The strict less-than keeps the first pair found when scores tie.
					if (pairs.Item1 < lowScore.Item1)
					{
						lowScore = pairs;
						low1 = s1;
						low2 = s2;
					}
				}
			}
			// low1 stays null when no pair beat int.MaxValue or when the best s1 was empty. Both
			// cases fall through to Fail.
			if (!string.IsNullOrEmpty (low1))
			{
				// The bands are [0,35) Hazardous, [35,65) Dangerous, [65,90) Blemished and
				// [90,100) NearAbsolute. A score of 72 gives Blemished, and 100 or more gives
				// Fail.
				int score = low1.GetScorePercentage (low2, lowScore.Item1);
				if (score < 35)
				{
					ret = Fuzzy.MatchType.Hazardous;
					return ret;
				}
				if (score < 65)
				{
					ret = Fuzzy.MatchType.Dangerous;
					return ret;
				}
				if (score < 90)
				{
					ret = Fuzzy.MatchType.Blemished;
					return ret;
				}
				if ((score < 100))
				{
					ret = Fuzzy.MatchType.NearAbsolute;
					return ret;
				}
			}
			
			//If we get this far
			ret = Fuzzy.MatchType.Fail;

			return ret;
		}

	}
}
