/*
 * Scores how closely two strings match, returning an integer score tagged with the stage that
 * produced it. The stages run in order, and each is tried only when the previous one does not
 * reach ExactThreshold: direct similarity, then similarity after alias processing, then
 * (optionally) initials comparison. RangeScorer is a separate path that replaces the alias stages
 * with a range check. Public overloads turn raw strings into Sentence objects with the same
 * aju.snl arguments and route them to the Sentence-based scorers. The private extensions
 * BuildInitials and BuildWordKey produce the keys that InitScorer compares.
 */
namespace SydaVan.Core.Matching.Score
{
    using System;
    using System.Text;
    using SydaVan.Core.Burst.Address;
    using SydaVan.Core.Burst.Resources;
    using UKMatch = SydaVan.Core.Burst.Address.UK_Culture.UK.Match;

    public static class AliasScore
    {
        /// <summary>
        /// Records which stage produced the returned score, so callers can tell a direct similarity
        /// from an alias, initials or range result.
        /// </summary>
        public enum ScoreStatus
        {
            Exact = 0,
            Alias = 1,
            Initial = 2,
            Range = 3
        }

        private static Styling aliasStyling;
        /// <summary>
        /// A waf result at or above this ends scoring early; for example, 90 returns at once, while
        /// 89 moves on to the next stage.
        /// </summary>
        private const int ExactThreshold = 90;
        private static char[] rangeCharacters;

        /// <summary>
        /// Returns null when either input fails the qno check. Because noInits defaults to true,
        /// the initials stage runs only when a caller passes false.
        /// </summary>
        public static Tuple<int, ScoreStatus> CompoundScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate, bool noInits = true)
        {
            if (StringChecks.qno(s1) || StringChecks.qno(s2))
            {
                return null;
            }

            var similarity = SingletonHolder171.wah(s1, s2);
            var score = SingletonHolder170.waf(s1, s2, similarity);
            // The first stage's similarity is the baseline, labelled Exact even when later stages
            // still run.
            var result = Tuple.Create(similarity, ScoreStatus.Exact);

            if (score >= ExactThreshold)
            {
                return result;
            }

            var sen1 = aju.snl(s1, arb.tca(), arc.tcc(), ard.tce());
            var sen2 = aju.snl(s2, arb.tca(), arc.tcc(), ard.tce());
            var aliasScore = AliasScorer(sen1, sen2, matchDelegate);

            // The alias score replaces the baseline only when it is strictly smaller, so an equal
            // score keeps the Exact label.
            if (aliasScore < result.Item1)
            {
                result = Tuple.Create(aliasScore, ScoreStatus.Alias);
            }

            // waf is recomputed with aliasScore even when that score did not replace the result,
            // so the threshold check reflects the alias stage either way.
            score = SingletonHolder170.waf(s1, s2, aliasScore);

            if (score >= ExactThreshold)
            {
                return result;
            }

            if (!noInits)
            {
                // The initials stage receives the same Sentence objects that were already passed
                // through AliasScorer.
                SingletonHolder173.wal(sen1);
                SingletonHolder173.wal(sen2);

                var initScore = InitScorer(sen1, sen2);

                // InitScorer returns only 0 or 100. A 0 (some key pair matched) replaces the
                // result, while 100 leaves the earlier result in place.
                if (initScore == 0)
                {
                    result = Tuple.Create(initScore, ScoreStatus.Initial);
                }
            }

            return result;
        }

        /// <summary>
        /// Shares the first stage with CompoundScorer. Afterwards it returns 0 with Range only if
        /// either string contains a rangeCharacters entry (rrz above -1) and vzr accepts the pair.
        /// Otherwise the baseline is returned.
        /// </summary>
        public static Tuple<int, ScoreStatus> RangeScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate)
        {
            if (StringChecks.qno(s1) || StringChecks.qno(s2))
            {
                return null;
            }

            var similarity = SingletonHolder171.wah(s1, s2);
            var score = SingletonHolder170.waf(s1, s2, similarity);
            var result = Tuple.Create(similarity, ScoreStatus.Exact);

            if (score >= ExactThreshold)
            {
                return result;
            }

            if (StringSearch.rrz(s1, rangeCharacters) > -1 || StringSearch.rrz(s2, rangeCharacters) > -1)
            {
                if (SingletonHolder163.vzr(s1, s2, false))
                {
                    return Tuple.Create(0, ScoreStatus.Range);
                }
            }

            return result;
        }

        /// <summary>
        /// Overloads without a delegate default to UKMatch.OrgAlias.
        /// </summary>
        public static int AliasScorer(string s1, string s2)
        {
            var result = AliasScorer(s1, s2, new Sentence.MatchDelegate(UKMatch.OrgAlias));

            return result;
        }

        public static int AliasScorer(string s1, string s2, Sentence.MatchDelegate matchDelegate)
        {
            var sen1 = aju.snl(s1, arb.tca(), arc.tcc(), ard.tce());
            var sen2 = aju.snl(s2, arb.tca(), arc.tcc(), ard.tce());
            var result = AliasScorer(sen1, sen2, matchDelegate);
            return result;
        }

        public static int AliasScorer(Sentence sen1, Sentence sen2)
        {
            int result;

            result = AliasScorer(sen1, sen2, new Sentence.MatchDelegate(UKMatch.OrgAlias));

            return result;
        }

        /// <summary>
        /// Both sentences go through identical steps (war with the UKAlias dictionary and '£', then
        /// tbi with aliasStyling). The two wat renderings are then compared with the same wah call
        /// used in the first stage.
        /// </summary>
        public static int AliasScorer(Sentence sen1, Sentence sen2, Sentence.MatchDelegate matchDelegate)
        {
            SingletonHolder178.war(sen1, matchDelegate, DictionaryType.UKAlias, '£');
            SingletonHolder178.war(sen2, matchDelegate, DictionaryType.UKAlias, '£');

            aqs.tbi(sen1, aliasStyling);
            aqs.tbi(sen2, aliasStyling);

            return SingletonHolder171.wah(SingletonHolder177.wat(sen1, aliasStyling), SingletonHolder177.wat(sen2, aliasStyling));
        }

        public static int InitScorer(string s1, string s2)
        {
            var sen1 = aju.snl(s1, arb.tca(), arc.tcc(), ard.tce());
            var sen2 = aju.snl(s2, arb.tca(), arc.tcc(), ard.tce());
            var result = InitScorer(sen1, sen2);
            return result;
        }

        /// <summary>
        /// Builds four keys per sentence after Company processing and compares all sixteen cross
        /// pairs. A single match yields 0; none yields 100.
        /// </summary>
        public static int InitScorer(Sentence sen1, Sentence sen2)
        {
            SingletonHolder178.war(sen1, new Sentence.MatchDelegate(UKMatch.Company), DictionaryType.UKCompanyInfomation, 'C');
            SingletonHolder178.war(sen2, new Sentence.MatchDelegate(UKMatch.Company), DictionaryType.UKCompanyInfomation, 'C');

            var first = new string[4];
            var second = new string[4];

            first[0] = TextSplitter2.tyt(sen1.ToString(), new char[0]);
            second[0] = TextSplitter2.tyt(sen2.ToString(), new char[0]);
            first[1] = sen1.BuildWordKey();
            second[1] = sen2.BuildWordKey();
            first[2] = sen1.BuildInitials(false);
            second[2] = sen2.BuildInitials(false);
            first[3] = sen1.BuildInitials(true);
            second[3] = sen2.BuildInitials(true);

            var matched = AnyPairMatches(first, second, null);

            return matched ? 0 : 100;
        }

        /// <summary>
        /// A null comparer falls back to wbn. The search stops at the first matching pair, and an
        /// empty array on either side gives false.
        /// </summary>
        private static bool AnyPairMatches(string[] first, string[] second, Func<string, string, bool> comparer = null)
        {
            comparer = comparer ?? ((x, y) => SingletonHolder187.wbn(x, y));

            foreach (var left in first)
            {
                for (var n = 0; n < second.Length; n++)
                {
                    if (comparer(left, second[n]))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Extension method for getting initials directly from a raw string. useBaseValue is passed
        /// straight to BuildInitials as includeAll.
        /// </summary>
        public static string Inits(this string s1, bool useBaseValue = true)
        {
            var sen1 = aju.snl(s1, arb.tca(), arc.tcc(), ard.tce());

            SingletonHolder178.war(sen1, new Sentence.MatchDelegate(UKMatch.Company), DictionaryType.UKCompanyInfomation, 'C');

            var initials = sen1.BuildInitials(useBaseValue);

            return initials;
        }

        /// <summary>
        /// With includeAll set, every word contributes the first character of sjx(word). Otherwise
        /// only words for which tfh returns '?' contribute. An empty sjx result throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static string BuildInitials(this Sentence sentence, bool includeAll = true)
        {
            var builder = new StringBuilder(20);

            foreach (Word word in sentence)
            {
                if (includeAll)
                {
                    builder.Append(aia.sjx(word)[0]);
                    continue;
                }
                if (ast.tfh(word) == '?')
                {
                    builder.Append(aia.sjx(word)[0]);
                }
            }

            var result = StringNormalizer.qxo(builder.ToString());
            return result;
        }

        /// <summary>
        /// Only words for which tfh returns '?' contribute. Each is normalised by qvm and formatted
        /// with two StringTable entries before the joined text is normalised and passed to tyt.
        /// </summary>
        private static string BuildWordKey(this Sentence sentence)
        {
            var builder = new StringBuilder(20);

            foreach (Word word in sentence)
            {
                if (ast.tfh(word) == '?')
                {
                    builder.Append(MessageFormatter2.FormatMessage(AddressTextNormaliser.qvm(word.ToString(), StringTable.Lookup(19845), ""), StringTable.Lookup(19847)));
                }
            }

            var result = TextSplitter2.tyt(StringNormalizer.qxo(builder.ToString()), new char[0]);
            return result;
        }
    }
}
