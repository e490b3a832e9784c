/*
 * Scores how alike two names are as a distance, where lower means closer and 0 is a match.
 * CompoundScorer starts from the exact distance, then rewrites both names through an alias
 * dictionary and keeps the smaller distance; only when noInits is false does it fall back to
 * comparing initials. RangeScorer instead runs a corporate check when either name contains an
 * alias-starter character. The alias and initials steps parse names into Sentence objects, mark
 * words with MatchStacks and then read them back. Scorers return the distance with a ScoreStatus
 * naming the step that produced it, or null when either input is null or empty.
 */
using System;
using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.Burst.Resources;
using UK = SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Matching.Score
{

	public static class AliasScore {

		private static Styling styling;

		/// <summary>
		/// A CustomDistance score at or above this counts as the same name and stops further
		/// scoring.
		/// </summary>
		private const int _baseScore = 90;

		/// <summary>
		/// RangeScorer reaches the corporate check only when at least one string contains one of
		/// these characters.
		/// </summary>
		private static char[] aliasStarters;

		public static Tuple<int, ScoreStatus> CompoundScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate, bool noInits = true) {
			Tuple<int, ScoreStatus> result = null;
			int score, distance;
			Sentence sen1, sen2;
			int a;
			bool same;
			
			if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2))
				return result;

			distance = s1.ExactDistance(s2);
			score = s1.CustomDistance(s2, distance);

			result = new Tuple<int, ScoreStatus>(distance, AliasScore.ScoreStatus.Exact);

			same = score >= _baseScore;

			if (same)
				return result;

			sen1 = s1.ToSentence(Styling.Uppercase);
			sen2 = s2.ToSentence(Styling.Uppercase);
			a = AliasScorer(sen1, sen2, matchDelegate);

			// A tie keeps the Exact status, so Alias is reported only when the rewrite strictly
			// lowers the distance.
			if (a < result.Item1)
				result = new Tuple<int, ScoreStatus>(a, AliasScore.ScoreStatus.Alias);

			// Re-scores with the alias distance so a close enough rewrite returns before initials
			// are tried.
			score = s1.CustomDistance(s2, a);

			same = score >= _baseScore;

			if (same)
				return result;

			else if (noInits)
				return result;

			// The sentences already carry alias matches from AliasScorer, and InitScorer marks
			// them again against the company dictionary.
			sen1.ClearStacks();
			sen2.ClearStacks();

			a = InitScorer(sen1, sen2);

			// InitScorer gives only 0 or 100, so a failed initials test leaves the earlier result
			// in place.
			if (a == 0)
				result = new Tuple<int, ScoreStatus>(a, AliasScore.ScoreStatus.Initial);

			return result;
		}

		public static Tuple<int, ScoreStatus> RangeScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate) {
			Tuple<int, ScoreStatus> result = null;
			int score, distance;
			bool same;
			bool companyIsCorporate = false;
			
			if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2))
				return result;

			distance = s1.ExactDistance(s2);
			score = s1.CustomDistance(s2, distance);

			result = new Tuple<int, ScoreStatus>(distance, AliasScore.ScoreStatus.Exact);

			same = score >= _baseScore;

			if (same)
				return result;

			// IndexOfAny returns -1 when no starter is present, so plain names keep the exact
			// result.
			if (s1.IndexOfAny(aliasStarters) <= -1 && s2.IndexOfAny(aliasStarters) <= -1)
				return result;
			companyIsCorporate = AddressUtilities.CompanyIsCorporate(s1, s2, false);

			// A corporate pairing is reported as a full match, distance 0.
			if (companyIsCorporate)
				return new Tuple<int, ScoreStatus>(0, ScoreStatus.Range);

			return result;
		}

		/// <summary>
		/// Uses UK.Match.OrgAlias as the default alias matcher.
		/// </summary>
		public static int AliasScorer(string s1, string s2) {
			return AliasScore.AliasScorer(s1, s2, new Sentence.MatchDelegate(UK.Match.OrgAlias));
		}

		public static int AliasScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate) {
			Sentence sen1 = s1.ToSentence(Styling.Uppercase);
			Sentence sen2 = s2.ToSentence(Styling.Uppercase);

			return AliasScorer(sen1, sen2, matchDelegate);
		}

		public static int AliasScorer(Sentence sen1, Sentence sen2) {
			return AliasScorer(sen1, sen2, new Sentence.MatchDelegate(UK.Match.OrgAlias));

		}

		/// <summary>
		/// Both sentences are changed in place by MatchStacks and ApplyAliasStacks, so a caller
		/// reusing them must clear their stacks first.
		/// </summary>
		public static int AliasScorer(Sentence sen1, Sentence sen2, Sentence.MatchDelegate matchDelegate) {
			sen1.MatchStacks(matchDelegate, DictionaryType.UKAlias, '£');
			sen2.MatchStacks(matchDelegate, DictionaryType.UKAlias, '£');

			sen1.ApplyAliasStacks(AliasScore.styling);
			sen2.ApplyAliasStacks(AliasScore.styling);

			return sen1.ToString(styling).ExactDistance(sen2.ToString(styling));
		}

		public static int InitScorer(string s1, string s2) {
			Sentence sens1 = null, sens2 = null;

			sens1 = s1.ToSentence(Styling.Uppercase);
			sens2 = s2.ToSentence(Styling.Uppercase);

			return InitScorer(sens1, sens2);
		}

		public static int InitScorer(Sentence sen1, Sentence sen2) {
			string[] wordsS1 = null, wordsS2 = null;
			bool matched;

			sen1.MatchStacks(new Sentence.MatchDelegate(UK.Match.Company), DictionaryType.UKCompanyInfomation, 'C');
			sen2.MatchStacks(new Sentence.MatchDelegate(UK.Match.Company), DictionaryType.UKCompanyInfomation, 'C');

			// Each name gets four forms: trimmed text, InitString, initials of '?' words only, and
			// initials of every word.
			wordsS1 = new string[4];
			wordsS2 = new string[4];

			wordsS1[0] = sen1.ToString().Trim();
			wordsS2[0] = sen2.ToString().Trim();

			wordsS1[1] = sen1.InitString();
			wordsS2[1] = sen2.InitString();

			wordsS1[2] = sen1.Inits(false);
			wordsS2[2] = sen2.Inits(false);

			wordsS1[3] = sen1.Inits(true);
			wordsS2[3] = sen2.Inits(true);

			// Any pairing across the two arrays counts, so up to 16 comparisons are made and a
			// full name can match the other side's initials.
			matched = InitCustomPredicate(wordsS1, wordsS2, null);

			if (matched)
				return 0;

			return 100;
		}

		private static bool InitCustomPredicate(string[] a, string[] b, Func<string, string, bool> matchDelegate = null) {
			bool result = false;
			string sBB;
			string sAAA;
			bool bl;
			int c;

			if (matchDelegate == null)
				matchDelegate = (x, y) => x.CheckInitialPredicate(y);

			// Stops at the first matching pair; the result is false only if all pairs fail.
			for(c = 0; c < a.Length; c++) {
				sAAA = a[c];

				for(int d = 0; d < b.Length; d++) {

					sBB = b[d];
					bl = matchDelegate(sAAA, sBB);

					if (bl) {
						result = true;
						break;
					}
				}

				if (result)
					break;
			}
			return result;
		}

		private static bool CheckInitialPredicate(this string a, string b) {
			bool result = false, lengthCheck;

			// Strings shorter than two characters never match. For example, "ABC" against "ABD" is
			// distance 1 and matches, while "A" against "AB" fails the length test.
			lengthCheck = a.Length < 2 || b.Length < 2;

			if (!lengthCheck)
				result = LevenshteinDistance.Assess(a, b) <= 1;

			return result;
		}

		public static string Inits(this string s1, bool useBaseValue = true) {
			Sentence sen1 = null;

			sen1 = s1.ToSentence(Styling.Uppercase);

			// Marks words against the company dictionary first, as InitScorer does, so '?' pattern
			// types are set before initials are taken.
			sen1.MatchStacks(new Sentence.MatchDelegate(UK.Match.Company), DictionaryType.UKCompanyInfomation, 'C');

			return sen1.Inits(useBaseValue);
		}

		private static string Inits(this Sentence a, bool b = true) {
			StringBuilder sb = new StringBuilder(20);
			bool add;

			// Takes the first character of each word, or only of '?' words when b is false; for
			// example, words ALPHA and BETA with b true give "AB".
			foreach(Word aa in a) {
				if (b)
					add = true;
				else
					add = aa.PatternType == '?';

				if (add)
					sb.Append(aa.Value[0]);
			}

			return sb.ToString().ToUpper();
		}

		private static string InitString(this Sentence a) {
			StringBuilder sb = new StringBuilder(20);

			// Only '?' words are kept, each with one loader string removed and another appended
			// before upper-casing.
			foreach (Word d in a) {
				if (d.PatternType == '?')
					sb.Append(d.ToString().Replace(PayloadLoader.GetString(52437), "") + PayloadLoader.GetString(52439));
			}

			return sb.ToString().ToUpper().Trim();
		}

		public enum ScoreStatus {
			Exact = 0,
			Alias = 1,
			Initial = 2,
			Range = 3,
		}
	}
}
