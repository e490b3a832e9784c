/*
 * Compares address fields and strings and grades the outcome as a MatchType. The shared MatchRules
 * and DefaultStyle are loaded by SetPath. The ListMatch overloads wrap a single value in a
 * one-item list, pair items of one list with items of the other through StringTools.Match, and
 * keep the best result. CompoundListMatch instead scores each pair with AliasScore and maps the
 * best score to a MatchType through strength bands. Two small helpers test two-letter
 * transpositions and hyphenated values.
 */
using static SydaVan.Core.Matching.Fuzzy;
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Sentence;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.Matching.Score;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace SydaVan.Core.Matching
{
    [Localizable(false)]
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    [SuppressMessage("ReSharper", "PossibleMultipleEnumeration")]
	public static class Resources
	{
		/// <summary>
		/// Only the hyphen counts as a separator for IsPlausibleMatchWithSeparators.
		/// </summary>
		private static char[] Separators = new char[]
		{
			'-'
		};

        /// <summary>
        /// Null until SetPath loads it from the XML at the given path.
        /// </summary>
        public static MatchRules MatchRules;

        public static Styling DefaultStyle;

		/// <summary>
		/// True only when both values are exactly two characters and each is the other reversed,
		/// e.g. "AB" and "BA"; a null or empty value gives false.
		/// </summary>
		internal static bool IsPlausibleMatch(string a, string b)
		{
			bool result;
			if (Utilities.StringNullOrEmpty(a) || Utilities.StringNullOrEmpty(b))
			{
				result = false;
				return result;
			}
			result = a.Length == 2 && b.Length == 2 && a[0] == b[1] && b[0] == a[1];
			return result;
		}

		internal static bool IsPlausibleMatchWithSeparators(string a, string b)
		{
			bool result;
			if (Utilities.StringNullOrEmpty(a) || Utilities.StringNullOrEmpty(b))
			{
				result = false;
				return result;
			}
			// Because && binds tighter than ||, this reads as (either value longer than 2 and a
			// has a hyphen) or b has a hyphen. So "A" and "B-C" go to smmatch, while "A-" and "BC"
			// give false.
			if ((a.Length > 2 || b.Length > 2) && a.IndexOfAny(Resources.Separators) > -1 || b.IndexOfAny(Resources.Separators) > -1)
			{
				bool flag2 = StringTools.smmatch(a, b, false);
				result = flag2;
				return result;
			}
			result = false;
			return result;
		}

        /// <summary>
        /// Loads MatchRules from the XML at path and builds a new DefaultStyle, replacing both
        /// shared fields; true is returned whenever the load call returns.
        /// </summary>
        public static bool SetPath(string path)
        {
            bool result;
            MatchRules = CoreXml.Get<MatchRules>(path);
            DefaultStyle = Xml.NewStyle(true);
            result = true;
            return result;
        }

        /// <summary>
        /// Accepts a field and a list of fields as input and returns the best MatchType found between them.
        /// </summary>
        public static MatchType ListMatch(MatchableAddress.Field ad1, List<MatchableAddress.Field> ad2list)
        {
            List<MatchableAddress.Field> matchFields = new List<MatchableAddress.Field>(1);
            matchFields.Add(ad1);
            MatchType result = Resources.ListMatch(matchFields, ad2list);
            return result;
        }

        /// <summary>
        /// Accepts two lists of fields as input and returns the best MatchType found between them.
        /// </summary>
        public static MatchType ListMatch(List<MatchableAddress.Field> ad1list, List<MatchableAddress.Field> ad2list)
        {
            MatchType result;
            // Either list being empty, including both, yields Dangerous rather than Fail.
            if (ad1list.Count == 0 && ad2list.Count == 0)
            {
                result = MatchType.Dangerous;
                return result;
            }
            if (ad1list.Count == 0 || ad2list.Count == 0)
            {
                result = MatchType.Dangerous;
                return result;
            }
            // Starts at Fail and keeps the smallest MatchType value seen, so a lower enum value
            // ranks as a better match.
            MatchType matchType = MatchType.Fail;
            foreach (MatchableAddress.Field matchableAddressField in ad1list)
            {
                string text = matchableAddressField.GetValue();
                foreach (MatchableAddress.Field matchableAddressField2 in ad2list)
                {
                    string text2 = matchableAddressField2.GetValue();
                    MatchType matchType2 = StringTools.Match(text, text2, false);
                    if (matchType2 < matchType)
                    {
                        matchType = matchType2;
                    }
                    // Absolute ends the search at once, so the remaining pairs are not compared.
                    if (matchType == MatchType.Absolute)
                    {
                        result = matchType;
                        return result;
                    }
                }
            }
            result = matchType;
            return result;
        }

        /// <summary>
        /// Accepts a string and a list of strings as input and returns the best MatchType found between them.
        /// </summary>
        public static MatchType ListMatch(string ad1, List<string> ad2list)
        {
            List<string> list = new List<string>(1);
            MatchType result;
            list.Add(ad1);
            result = Resources.ListMatch(list, ad2list);
            return result;
        }


        /// <summary>
        /// Accepts two lists of strings as input and returns the best MatchType found between them.
        /// </summary>
        public static MatchType ListMatch(List<string> ad1list, List<string> ad2list)
        {
            MatchType result;
            if (ad1list.Count == 0 && ad2list.Count == 0)
            {
                result = MatchType.Dangerous;
                return result;
            }
            if (ad1list.Count == 0 || ad2list.Count == 0)
            {
                result = MatchType.Dangerous;
                return result;
            }
            // Same best-of-all-pairs search as the field overload, applied to raw strings.
            MatchType matchType = MatchType.Fail;
            foreach (string text in ad1list)
            {
                foreach (string ad in ad2list)
                {
                    MatchType matchType2 = StringTools.Match(text, ad, false);
                    if (matchType2 < matchType)
                    {
                        matchType = matchType2;
                    }
                    if (matchType == MatchType.Absolute)
                    {
                        result = matchType;
                        return result;
                    }
                }
            }
            result = matchType;
            return result;
        }

        /// <summary>
        /// Unlike ListMatch, grades pairs with AliasScore; matchDelegate and noInits are passed
        /// straight through to GetScore.
        /// </summary>
        public static MatchType CompoundListMatch(List<MatchableAddress.Field> ad1list,
            List<MatchableAddress.Field> ad2list, MatchDelegate matchDelegate, bool noInits = true)
        {
            if (ad1list.Count == 0 && ad2list.Count == 0)
                return MatchType.Dangerous;

            if (ad1list.Count == 0 || ad2list.Count == 0)
                return MatchType.Dangerous;

            // Seeded at int.MaxValue so that the first pair scoring below it becomes the chosen
            // pair.
            var chooseScore = Tuple.Create(int.MaxValue,
                AliasScore.ScoreStatus.Alias);

            string ad1chosen = null;
            string ad2chosen = null;

            foreach (MatchableAddress.Field addressField in ad1list)
            {
                var ad1 = addressField.GetValue();

                foreach (MatchableAddress.Field addressField2 in ad2list)
                {
                    string ad2 = addressField2.GetValue();

                    var score = AliasScore.GetScore(ad1, ad2,
                        matchDelegate, noInits);

                    // A score of 0 ends the search: Exact gives Absolute, Initial and Alias give
                    // Blemished, and any other status gives Error.
                    if (score.Item1 == 0)
                    {
                        switch (score.Item2)
                        {
                            case AliasScore.ScoreStatus.Exact:
                                return MatchType.Absolute;
                            case AliasScore.ScoreStatus.Initial:
                                return MatchType.Blemished;
                            case AliasScore.ScoreStatus.Alias:
                                return MatchType.Blemished;
                            default:
                                return MatchType.Error;
                        }
                    }

                    // Keeps the lowest score; on a tie, the earlier pair stays chosen.
                    if (score.Item1 >= chooseScore.Item1) continue;
                    chooseScore = score;
                    ad1chosen = ad1;
                    ad2chosen = ad2;
                }
            }

            // Null here means no pair scored below int.MaxValue, so there is nothing to grade.
            if (Utilities.StringNullOrEmpty(ad1chosen))
                return MatchType.Fail;

            // Turns the chosen pair and its score into a strength, which the bands below map:
            // under 35 is Hazardous, 35-64 is Dangerous, 65-89 is Blemished and 90-99 is
            // NearAbsolute; e.g. 70 gives Blemished.
            var strength = StringTools.GetMatch(ad1chosen, ad2chosen, chooseScore.Item1);

            if (strength < 35)
                return MatchType.Hazardous;

            if (strength < 65)
                return MatchType.Dangerous;

            if (strength < 90)
                return MatchType.Blemished;

            if (strength < 100)
                return MatchType.NearAbsolute;

            // A strength of 100 or more falls through to Fail.
            return MatchType.Fail;
        }
    }
}
