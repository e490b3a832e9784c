/*
 * Builds short letter signatures for UK address text by running each word through a series of
 * dictionary matchers and recording the first dictionary that claims it, with a placeholder for
 * words none of them claim. The signature of a whole sentence is looked up in the UKTownFinder
 * resource to decide whether text is a road. SplitRoad uses a variant signature, which also
 * carries a per-word match length, to divide a road string containing "##" into thoroughfare and
 * descriptor parts. ThreeWordPattern signs at most three words from a starting word.
 * GetUKAddressStringPattern lets the caller choose the dictionaries and collapses runs of
 * unmatched words into one '?'.
 */
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Indexes.Compression;
using System;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public static class Functions
    {
        /// <summary>
        /// Both forwarders pass their arguments unchanged to the base culture's functions of the
        /// same name, so UK code can reach them through this class.
        /// </summary>
        internal static string DoNothing(string text, int length) => Base.Functions.DoNothing(text, length);
        internal static string FilterNumericPatterns(string text, int length) => Base.Functions.FilterNumericPatterns(text, length);

        /// <summary>
        /// One UKCountry instance shared by every call of GetUKAddressStringPattern, which
        /// classifies through it rather than through a country supplied by the caller.
        /// </summary>
        private static UKCountry uc = new UKCountry();

        /// <summary>
        /// Signs at most three words, starting from the given word or from its
        /// TrimFormattingCharacters result when that is not null. It returns fewer words' worth of
        /// signature when the sentence ends first. Unlike the whole-sentence builder, it also runs
        /// the place and area matchers, records town, county and town-ending-join statuses, and
        /// hands unmatched words to the country's ClassifyUKPattern.
        /// </summary>
        public static string ThreeWordPattern(this Word thisWordInSentence, UKCountry country)
        {
            // The 3 is only an initial capacity; the builder grows if a word contributes more than
            // one character.
            StringBuilder pattern = new StringBuilder(3);

            Word firstWord, word;
            int counter = 0;

            firstWord = thisWordInSentence.TrimFormattingCharacters();
            word = thisWordInSentence;
            if (firstWord != null)
            {
                word = firstWord;
            }
            // counter counts finished words, and the null check below exits before counter is
            // incremented, so a two-word sentence runs two iterations and never reaches a third.
            while (counter < 3)
            {
                // The counts are summed only to tell whether any matcher claimed the word; the
                // total itself is not recorded.
                int matches = word.TFareRightMatches();
                matches += word.TFareKnownMatches();
                matches += word.BuildingMatches();
                matches += word.IndustrialMatches();
                matches += word.InstitutionalMatches();
                matches += word.EstateMatches();
                matches += word.PlaceMatches();
                matches += word.AreaMatches();
                matches += word.DirectionalMatches();
                matches += word.CompassMatches();
                matches += word.TFareLeftMatches();

                if (matches == 0)
                {
                    word.NumericFormatMatches();
                    // Fallback classification gets the text of the word currently being classified.
                    country.ClassifyUKPattern(word.Text, word, null);
                }

                bool found;
                // The || chain stops at the first dictionary for which AddWordStatusToSB reports
                // true, so this order is the priority: a numeric format outranks building
                // information, which outranks the known-thoroughfare dictionary, and so on down
                // the list.
                found = Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKNumericFormats, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKBuildingInfomation, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareKnownDictionary, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareRightDictionary, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKInstitutionalDictionary, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKIndustrialDictionary, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTFareLeftDictionary, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKEstateInfomation, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTown, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKCountyInfomation, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKCompassInfomation, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKDirectionalInfomation, true)
                    || Country.AddWordStatusToSB(ref word, ref pattern, DictionaryType.UKTownEndingJoinDictionary, true);

                // 'X' marks a word that no listed dictionary recorded, so an unclassified word
                // still leaves a mark in the signature.
                if (!found)
                {
                    pattern.Append("X");
                }

                word = word.Next;
                if (word == null)
                {
                    break;
                }
                counter++;
            }
            return pattern.ToString();
        }

        /// <summary>
        /// True only when the sentence's whole signature is a key in UKTownFinder and that entry's
        /// RoadIndicator equals "Road" ignoring case. A signature with no entry, or an entry with
        /// another indicator, gives false.
        /// </summary>
        public static bool IsARoad(this Sentence s, UKCountry country = null)
        {
            string pattern = s.CalculateUKPattern(country);

            bool found = Resources.UKTownFinder.Contains(pattern);
            if (found)
            {
                // The direct cast to DictionaryDBItem runs first and would throw for a value of
                // another type. The as then yields null for a DictionaryDBItem that is not a
                // UKTownFinderItem, and the next line treats that as not a road.
                UKTownFinderItem item = (DictionaryDBItem)Resources.UKTownFinder[pattern] as UKTownFinderItem;

                found = item != null && string.Equals(item.RoadIndicator, "Road", StringComparison.OrdinalIgnoreCase);
            }
            return found;
        }

        /// <summary>
        /// Splits with the shared defaults, so the outcome depends on the address Split, SplitKeep and SplitAttached sets.
        /// </summary>
        public static bool IsARoad(this string s)
        {
            Sentence destination = new Sentence(s, Address.Resources.Split, Address.Resources.SplitKeep, Address.Resources.SplitAttached);
            bool result; result = destination.IsARoad(null);
            return result;
        }

        /// <summary>
        /// On success, Throughfare and ThroughfareDescriptor hold the words of each part joined
        /// with "##", and either stays null if no word went to it. Null, empty or "##"-free input
        /// returns false with all three outs null. A failed UKTownFinder lookup or a non-road entry
        /// returns false with Pattern already set.
        /// </summary>
        public static bool SplitRoad(string inRoad, out string Throughfare, out string ThroughfareDescriptor, out string Pattern)
        {
            Throughfare = null;
            ThroughfareDescriptor = null;
            Pattern = null;

            if (string.IsNullOrEmpty(inRoad) || !inRoad.Contains("##"))
            {
                return false;
            }

            Sentence a;
            a = new Sentence(inRoad, Address.Resources.Split, Address.Resources.SplitKeep, Address.Resources.SplitAttached);

            int[] splitPlaces;
            Word current;

            // splitPlaces holds one count per word in sentence order: the length of the match
            // chosen for that word, or 1 for an unmatched word.
            splitPlaces = a.CalculateUKPatternSplitRoad(out Pattern, null);

            bool found = false;

            // This is the same road check as IsARoad but run on the split signature, which writes
            // "XXX" instead of "X" for an unmatched word, so the two signatures of one text can be
            // different keys.
            found = Resources.UKTownFinder.Contains(Pattern);
            if (!found)
            {
                return false;
            }

            UKTownFinderItem item = (DictionaryDBItem)Resources.UKTownFinder[Pattern] as UKTownFinderItem;

            found = item != null && string.Equals(item.RoadIndicator, "Road", StringComparison.OrdinalIgnoreCase);

            if (!found)
            {
                return false;
            }

            // Walks the words and the pattern together: pattern character i chooses the bucket,
            // and splitPlaces[i] says how many consecutive words that character covers. This
            // reads one pattern character per slot of splitPlaces, skipping the three-character
            // "XXX" written for an unmatched word.
            int i = 0; int p = 0; current = a.FirstWord;
            while (current != null)
            {
                char code = Pattern[p];
                int taken = 0;

                // A count of zero skips this loop and moves to the next pattern character without
                // consuming a word.
                while (taken < splitPlaces[i])
                {
                    // R, r, Q and q send words to the descriptor; every other code, including the
                    // X of an unmatched word, sends them to the thoroughfare.
                    switch (code)
                    {
                        case 'R':
                        case 'r':
                        case 'Q':
                        case 'q':
                            // Joining with a null first part leaves a leading "##", which the Trim
                            // is relied on to remove.
                            ThroughfareDescriptor = string.Join("##", new string[] { ThroughfareDescriptor, current.OriginalText }).Trim('#', ' ');
                            break;
                        default:
                            Throughfare = string.Join("##", new string[] { Throughfare, current.OriginalText }).Trim('#', ' ');
                            break;
                    }

                    current = current.Next;
                    if (current == null)
                    {
                        break;
                    }
                    taken++;
                }
                // For example, take the signature "XXXR" with splitPlaces {1, 1}. The first word
                // reads 'X', matches "XXX" and p jumps from 0 to 3, so the second word reads 'R'.
                // The first word becomes the thoroughfare and the second the descriptor.
                p += (code == 'X' && string.CompareOrdinal(Pattern, p, "XXX", 0, 3) == 0) ? 3 : 1;
                i++;
            }
            return true;
        }

        /// <summary>
        /// Builds the whole-sentence signature used by IsARoad. The right-thoroughfare dictionary
        /// is ignored for the first word (counter 0) both when matching and when recording, so a
        /// leading word is never signed as a right-hand thoroughfare term. There is no word limit
        /// and no fallback classification, and recording tries industrial before institutional.
        /// </summary>
        private static string CalculateUKPattern(this Sentence sentence, UKCountry country = null)
        {
            StringBuilder pattern = new StringBuilder(3);
            Word current;

            current = sentence.FirstWord;

            int counter = 0;
            bool found = false;

            while (current != null)
            {
                int matches = 0;
                if (counter > 0)
                {
                    matches += current.TFareRightMatches();
                }
                matches += current.TFareKnownMatches();
                matches += current.BuildingMatches();
                matches += current.IndustrialMatches();
                matches += current.InstitutionalMatches();
                matches += current.EstateMatches();
                matches += current.DirectionalMatches();
                matches += current.CompassMatches();
                matches += current.TFareLeftMatches();

                // Only a word that no matcher claimed is checked as a numeric format before
                // recording.
                if (matches == 0)
                {
                    current.NumericFormatMatches();
                }

                found = Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKNumericFormats, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKBuildingInfomation, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKTFareKnownDictionary, true)
                    || (counter > 0 && Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKTFareRightDictionary, true))
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKIndustrialDictionary, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKInstitutionalDictionary, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKTFareLeftDictionary, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKEstateInfomation, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKCompassInfomation, true)
                    || Country.AddWordStatusToSB(ref current, ref pattern, DictionaryType.UKDirectionalInfomation, true);

                if (!found)
                {
                    pattern.Append("X");
                }

                current = current.Next;
                counter++;
            }

            return pattern.ToString();
        }

        /// <summary>
        /// Builds SplitRoad's signature together with a match length for each word. Unlike the
        /// other builders, it records the first dictionary whose matcher returns a positive count,
        /// in an else-if chain, so each stored count comes from the matcher whose dictionary is
        /// recorded. Numeric formats are tried last here rather than first.
        /// </summary>
        private static int[] CalculateUKPatternSplitRoad
            (this Sentence sentence, out string pattern, UKCountry country = null)
        {
            StringBuilder builder;
            int[] rt;
            Word current;

            // Both are sized by the word count: for the builder it is only an initial capacity,
            // while the array holds one count per word.
            builder = new StringBuilder(sentence.CountWords());
            rt = new int[sentence.CountWords()];

            current = sentence.FirstWord;

            int position = 0;
            int i = 0;

            while (current != null)
            {
                int w = 0;
                // Position 0 is the first word, which is never tested against the
                // right-thoroughfare dictionary.
                if (position > 0)
                {
                    w = current.TFareRightMatches();
                }

                if (w > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKTFareRightDictionary, true);
                }
                else if ((w = current.TFareKnownMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKTFareKnownDictionary, true);
                }
                else if ((w = current.BuildingMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKBuildingInfomation, true);
                }
                else if ((w = current.IndustrialMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKIndustrialDictionary, true);
                }
                else if ((w = current.InstitutionalMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKInstitutionalDictionary, true);
                }
                else if ((w = current.EstateMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKEstateInfomation, true);
                }
                else if ((w = current.DirectionalMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKDirectionalInfomation, true);
                }
                else if ((w = current.CompassMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKCompassInfomation, true);
                }
                else if ((w = current.TFareLeftMatches()) > 0)
                {
                    Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKTFareLeftDictionary, true);
                }
                else
                {
                    // Reaching this branch means every matcher above returned a count that was not
                    // positive.
                    if (w == 0)
                    {
                        w = current.NumericFormatMatches();
                    }
                    if (w > 0)
                    {
                        Country.AddWordStatusToSB(ref current, ref builder, DictionaryType.UKNumericFormats, true);
                    }
                    else if (w == 0)
                    {
                        // An unmatched word writes three X's and counts as covering one word.
                        // SplitRoad relies on this pairing when it skips "XXX" and consumes one
                        // word for it.
                        builder.Append("XXX");
                        w = 1;
                    }
                }

                current = current.Next;
                // Counts are stored in the order the words are visited, which is the order
                // SplitRoad reads the pattern.
                rt[i++] = w;
                position++;
            }
            pattern = builder.ToString();
            return rt;
        }

        /// <summary>
        /// Gets Uk address string pattern.
        /// </summary>
        /// <param name="sentence">A STRING ADDRESS, containing the sentence to process.</param>
        /// <param name="types">
        /// A DICTIONARYTYPE[] ARRAY, containing all the types of dictionaries to include
        /// when building the signature.
        /// </param>
        /// <param name="dicts">
        /// A RESOURCEDICTIONARY[] ARRAY, containing the dictionaries to search.
        /// The dictionaries provided must match the dictionary types provided - <em>see <paramref name="types"/></em>
        /// </param>
        /// <returns>
        /// A STRING ADDRESS, detailing the pattern signature.
        /// </returns>
        public static string GetUKAddressStringPattern
        (this string sentence, DictionaryType[] types, ResourceDictionary[] dicts, bool repeatingPatternRemoval = true)
        {
            // Splits with the same shared sets as the other string overloads and leaves all
            // classification to the Sentence overload.
            Sentence shopName;

            shopName = new Sentence(sentence, Address.Resources.Split, Address.Resources.SplitKeep, Address.Resources.SplitAttached);

            return shopName.GetUKAddressStringPattern(types, dicts, repeatingPatternRemoval);
        }

        /// <summary>
        /// Each word is offered to the dictionaries in the order of types. The first dictionary
        /// with a positive match length for which the shared UKCountry's ClassifyUKPattern returns
        /// true wins, and the rest are skipped. A positive match that the classifier rejects lets
        /// the search go on to the next dictionary.
        /// </summary>
        public static string GetUKAddressStringPattern
        (this Sentence sentence, DictionaryType[] types, ResourceDictionary[] dicts, bool repeatingPatternRemoval = true)
        {
            Word current;

            // types and dicts are paired by index, so differing lengths are rejected before any
            // word is read.
            if (types.Length != dicts.Length)
            {
                throw new ArgumentException(StringTable.Lookup(30787));
            }
            current = sentence.FirstWord;

            StringBuilder shopName = new StringBuilder(50);

            while (current != null)
            {
                bool found = false;
                int index = 0;
                while (index < types.Length)
                {
                    DictionaryType currentDictionaryType;
                    currentDictionaryType = types[index];

                    int matches = DictionaryMatching.GetMatchLength(current.Text, current, dicts[index]);
                    // Because of the &&, ClassifyUKPattern runs only for a positive match length.
                    // It receives the builder by ref, and any output for a classified word comes
                    // from this call, since the loop itself appends only '?'.
                    bool alreadyClassified = matches > 0 && uc.ClassifyUKPattern(ref current, ref shopName, currentDictionaryType);
                    if (alreadyClassified)
                    {
                        found = true;
                        break;
                    }
                    index++;
                }

                // Consecutive unclassified words collapse into one '?'. For three unmatched words,
                // the builder goes from "" to "?" and then stays "?", because its last character
                // is already '?'.
                if (!found && (shopName.Length == 0 || shopName[shopName.Length - 1] != '?'))
                {
                    shopName.Append('?');
                }

                current = current.Next;
            }

            return shopName.ToString();
        }
    }
}
