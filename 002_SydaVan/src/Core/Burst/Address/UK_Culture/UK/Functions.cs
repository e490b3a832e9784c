/*
 * Builds pattern strings for UK address text by walking a Sentence's words and, for each word,
 * trying dictionary types in a fixed order through one helper that takes the word and a shared
 * StringBuilder by ref; a loaded string or '?' marks words no dictionary accepted. The road checks
 * turn a sentence into a pattern, look that pattern up in a finder collection and compare the
 * found UKTownFinderItem's value with a loaded string. SplitRoad also uses the per-word counts
 * from WordsInSentenceMatchingPattern to send each word into the descriptor or thoroughfare output
 * by its pattern letter. The string overloads parse text into a Sentence with the Sentence term
 * lists, then call the Sentence versions.
 */
#region Using Directives

using System;
using System.Linq;

using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF;

#endregion

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
	/// <summary>
	/// Contains <c>extension</c> methods for use with <see cref="string"/>,
	/// <see cref="Sentence"/>, etc in the UK_Culture coding context.
	/// </summary>
	public static class Functions
	{
		/// <summary>
		/// Set once when the class is first used; in this class it is read only by the Sentence
		/// overload of GetUKAddressStringPattern, which has no country parameter.
		/// </summary>
		private static UKCountry _country = SelfHolder400.wtu();

		/// <summary>
		/// Handles at most three words, starting at the word from the helper below when that passes
		/// the null check, or else at thisWordInSentence. Each pass runs the count helpers, then
		/// the dictionary chain, then advances, so a sentence with fewer words ends the loop early.
		/// </summary>
		public static string ThreeWordPattern(this Word thisWordInSentence, UKCountry country)
		{
			// The capacity of 3 is only a starting size; the builder grows as results are
			// appended.
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(3);
			var chkWord = SelfHolder492.xax(thisWordInSentence);
			Word workWord = thisWordInSentence;

			var lockCount = 0;

			if (SelfHolder095.vwi(chkWord, null))
			{
				workWord = chkWord;
			}

			for (var it1 = 0; it1 < 3; it1++)
			{
				// Plain assignment resets the total for each pass; eleven helper results are
				// summed, and only a zero total runs the two steps below.
				lockCount = SelfHolder493.xaz(workWord);
				lockCount += SelfHolder494.xbb(workWord);
				lockCount += SelfHolder495.xbd(workWord);
				lockCount += SelfHolder496.xbf(workWord);
				lockCount += SelfHolder497.xbh(workWord);
				lockCount += SelfHolder498.xbj(workWord);
				lockCount += SelfHolder499.xbl(workWord);
				lockCount += SelfHolder500.xbn(workWord);
				lockCount += SelfHolder501.xbp(workWord);
				lockCount += SelfHolder502.xbr(workWord);
				lockCount += SelfHolder503.xbt(workWord);

				if (lockCount == 0)
				{
					SelfHolder504.xbv(workWord);
				}

				// Tests the same total as the check above, because that step's return value is
				// discarded, so both steps always run together.
				if (lockCount == 0)
				{
					SelfHolder506.xbz(country, SelfHolder437.wwq(workWord), workWord, SelfHolder505.xbx());
				}

// Use segmented dictionaries to comprise the pattern.

				if (!SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKNumericFormats, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKBuildingInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareKnownDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareRightDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKInstitutionalDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKIndustrialDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareLeftDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKEstateInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTown, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKCountyInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKCompassInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKDirectionalInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTownEndingJoinDictionary, true))
				{
					// Reached only when all thirteen lookups return false. The && chain stops at
					// the first true, so this order decides which dictionary wins when several
					// could match.
					buffer.Append(PayloadLoader.GetString(55019));
				}

				workWord = SelfHolder383.wsm(workWord);

				// Ends the three-pass loop early once there is no next word.
				if (SelfHolder240.whm(workWord, null)) break;
			}

			return buffer.ToString();
		}

		/// <summary>
		/// Makes two lookups with the same pattern: a membership test, then a fetch. The fetched
		/// object is cast directly, so an object of another type throws InvalidCastException rather
		/// than giving false.
		/// </summary>
		public static bool IsARoad(this Sentence s, UKCountry country = null)
		{
			var test = s.GetSentencePattern(country);
			var isARoad = InstanceHolder445.vea(SelfHolder508.xcd(), test);

			if (!isARoad)
			{
				return false;
			}

			var ut = (UKTownFinderItem)SelfHolder318.wnm(SelfHolder508.xcd(), test);

			isARoad = ut != null && SingletonHolder2702.svv(SelfHolder509.xcf(ut), PayloadLoader.GetString(54978));

			return isARoad;
		}

		/// <summary>
		/// Parses with the Sentence before, after and ignore term lists, then runs the road check
		/// with no country.
		/// </summary>
		public static bool IsARoad
			(
				this String s
			)
		{
			Sentence segs = SelfHolder225.wgi(s, Sentence.TermsBefore(), Sentence.TermsAfter(), Sentence.Ignore());
			var retval = IsARoad(segs, null);

			return retval;
		}

		/// <summary>
		/// Splits NON-NUMERIC lead and tail words from
		/// roads to leave only a the road core.
		/// </summary>
		/// <returns>
		/// true if inRoad is a road
		/// </returns>
		public static bool
			SplitRoad
			(
				string inRoad,
				out string Throughfare,
				out string ThroughfareDescriptor,
				out string Pattern
			)
		{
			// Pattern is assigned at the WordsInSentenceMatchingPattern call, so the false returns
			// after that point leave Pattern set, while both thoroughfare outputs stay null.
			Throughfare = null;
			ThroughfareDescriptor = null;
			Pattern = null;

			if (SingletonHolder459.tkl(inRoad))
			{
				return false;
			}

			if (!InstanceHolder486.vhe(inRoad, PayloadLoader.GetString(54972)))
			{
				return false;
			}

			Sentence sentence = SelfHolder225.wgi(inRoad, Sentence.TermsBefore(), Sentence.TermsAfter(), Sentence.Ignore());
			// SplitRoad reads patternCounts[i] as the number of words that pattern character i
			// covers.
			var patternCounts = sentence.WordsInSentenceMatchingPattern(out Pattern, null);

			if (!InstanceHolder445.vea(SelfHolder508.xcd(), Pattern))
			{
				return false;
			}

			var ut = (UKTownFinderItem)SelfHolder318.wnm(SelfHolder508.xcd(), Pattern);

			if
			(
				ut == null || !SingletonHolder2702.svv(SelfHolder509.xcf(ut), PayloadLoader.GetString(54974))
			)
			{
				return false;
			}

			// townDex walks the pattern characters while word walks the sentence. Each character
			// uses up patternCounts[townDex] words, for example pattern "xr" with counts [2,1]
			// over words A B C puts A and B into Throughfare and C into ThroughfareDescriptor.
			var townDex = 0;
			var word = (Word)SelfHolder103.vwy(sentence);

			while (SelfHolder095.vwi(word, null))
			{
				var chr = Pattern[townDex];

				for (var current = 0; current < patternCounts[townDex]; current++)
				{
					// Only the letters r, R, q and Q send words to the descriptor; every other
					// pattern character sends them to Throughfare, joined with the loaded
					// separator.
					if (chr == 'r' || chr == 'R' || chr == 'q' || chr == 'Q')
					{
						ThroughfareDescriptor = InstanceHolder187.uka(InstanceHolder307.uti(PayloadLoader.GetString(54972), new string[] { ThroughfareDescriptor, SelfHolder072.vuo(word) }));
					}
					else
					{
						Throughfare = InstanceHolder187.uka(InstanceHolder307.uti(PayloadLoader.GetString(54972), new string[] { Throughfare, SelfHolder072.vuo(word) }));
					}

					word = SelfHolder383.wsm(word);

					// This break leaves only the inner for loop; the outer while then stops at its
					// own null check.
					if (SelfHolder240.whm(word, null)) break;
				}

				townDex++;
			}

			return true;
		}

		/// <summary>
		/// Works like ThreeWordPattern over every word with no three-word limit. The first word
		/// skips the first count helper and the right-hand thoroughfare lookup, two count helpers
		/// and the country step are not called, and the town, county and town-ending lookups are
		/// not tried.
		/// </summary>
		private static String GetSentencePattern(this Sentence sentence, UKCountry country = null)
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(3);
			var workWord = (Word)SelfHolder103.vwy(sentence);
			var wordIndex = 0;
			var lockCount = 0;

			while (SelfHolder095.vwi(workWord, null))
			{
				// The count is rebuilt for each word, so one word's results never carry into the
				// next.
				lockCount = 0;

				if (wordIndex > 0)
				{
					lockCount += SelfHolder493.xaz(workWord);
				}

				lockCount += SelfHolder494.xbb(workWord);
				lockCount += SelfHolder495.xbd(workWord);
				lockCount += SelfHolder496.xbf(workWord);
				lockCount += SelfHolder497.xbh(workWord);
				lockCount += SelfHolder498.xbj(workWord);
				lockCount += SelfHolder501.xbp(workWord);
				lockCount += SelfHolder502.xbr(workWord);
				lockCount += SelfHolder503.xbt(workWord);

				if (lockCount == 0)
				{
					SelfHolder504.xbv(workWord);
				}

				// For the first word the wordIndex guard is false, so that term passes without
				// calling the right-hand lookup and the chain goes on to the next dictionary.
				if (!SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKNumericFormats, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKBuildingInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareKnownDictionary, true)
					&& !(wordIndex > 0 && SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareRightDictionary, true))
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKIndustrialDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKInstitutionalDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKTFareLeftDictionary, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKEstateInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKCompassInfomation, true)
					&& !SelfHolder436.wwo(ref workWord, ref buffer, DictionaryType.UKDirectionalInfomation, true))
				{
					buffer.Append(PayloadLoader.GetString(54926));
				}

				workWord = SelfHolder383.wsm(workWord);
				wordIndex++;
			}

			var result = buffer.ToString();

			return result;
		}

		/// <summary>
		/// Picks at most one dictionary per word: the first count helper with a positive result
		/// chooses the lookup, and that result becomes the word's count. The counts array is sized
		/// from the sentence, and each loop pass writes one entry.
		/// </summary>
		private static int[] WordsInSentenceMatchingPattern(this Sentence sentence, out string pattern, UKCountry country = null)
		{
			System.Text.StringBuilder buffer = new System.Text.StringBuilder(SelfHolder229.wgq(sentence));
			var counts = new int[SelfHolder229.wgq(sentence)];
			var word = (Word)SelfHolder103.vwy(sentence);
			var wordIndex = 0;
			var countIndex = 0;

			while (SelfHolder095.vwi(word, null))
			{
				var lockCount = 0;

				if (wordIndex > 0)
				{
					// The first word never takes this branch, so its lockCount stays 0 and the
					// else-if chain decides.
					lockCount = SelfHolder493.xaz(word);
				}

				if (lockCount > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKTFareRightDictionary, true);
				}
				else if ((lockCount = SelfHolder494.xbb(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKTFareKnownDictionary, true);
				}
				else if ((lockCount = SelfHolder495.xbd(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKBuildingInfomation, true);
				}
				else if ((lockCount = SelfHolder496.xbf(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKIndustrialDictionary, true);
				}
				else if ((lockCount = SelfHolder497.xbh(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKInstitutionalDictionary, true);
				}
				else if ((lockCount = SelfHolder498.xbj(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKEstateInfomation, true);
				}
				else if ((lockCount = SelfHolder501.xbp(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKDirectionalInfomation, true);
				}
				else if ((lockCount = SelfHolder502.xbr(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKCompassInfomation, true);
				}
				else if ((lockCount = SelfHolder503.xbt(word)) > 0)
				{
					SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKTFareLeftDictionary, true);
				}
				else
				{
					// lockCount here holds the last helper's result, which was not positive.
					if (lockCount == 0)
					{
						lockCount = SelfHolder504.xbv(word);
					}

					if (lockCount > 0)
					{
						SelfHolder436.wwo(ref word, ref buffer, DictionaryType.UKNumericFormats, true);
					}
					else if (lockCount == 0)
					{
						// No helper counted the word, so a loaded marker is appended and the count
						// is set to 1, letting SplitRoad still use up one word for it.
						buffer.Append(PayloadLoader.GetString(55697));
						lockCount = 1;
					}
				}

				word = SelfHolder383.wsm(word);
				// Stored after advancing, but the entry still belongs to the word handled in this
				// pass.
				counts[countIndex++] = lockCount;
				wordIndex++;
			}

			pattern = buffer.ToString();
			return counts;
		}

		/// <summary>
		/// Parses addresses, so it's really engineered for address text.
		/// </summary>
		/// <param name="types">
		/// A collection of <see cref="DictionaryType"/> for the function to perorm replacements
		/// against. The length <c>length</c> of this collection must equal the value of the
		/// <c>length</c> of the associated <paramref name="dicts"/> collection.
		/// </param>
		/// <param name="dicts">
		/// A collection of <see cref="ResourceDictionary"/> for the function to perorm replacements
		/// against. The length <c>length</c> of this collection must equal the value of the
		/// <c>length</c> of the associated <paramref name="types"/> collection.
		/// </param>
		/// <param name="repeatingPatternRemoval">
		/// Remove any repeating pattern indexes which may occur in a string.
		/// </param>
		public static String
		GetUKAddressStringPattern
		(
			this String sentence,
			DictionaryType[] types,
			ResourceDictionary[] dicts,
			bool repeatingPatternRemoval = true
		){
			// Uses the same Sentence term lists as the other string overloads, so string and
			// Sentence callers get the same word split.
			Sentence parsedSentence = SelfHolder225.wgi(sentence, Sentence.TermsBefore(), Sentence.TermsAfter(), Sentence.Ignore());

			var result = parsedSentence.GetUKAddressStringPattern(types, dicts, repeatingPatternRemoval);

			return result;
		}

		/// <param name="types">
		/// A collection of <see cref="DictionaryType"/> for the function to perorm replacements
		/// against. The length <c>length</c> of this collection must equal the value of the
		/// <c>length</c> of the associated <paramref name="dicts"/> collection.
		/// </param>
		/// <param name="dicts">
		/// A collection of <see cref="ResourceDictionary"/> for the function to perorm replacements
		/// against. The length <c>length</c> of this collection must equal the value of the
		/// <c>length</c> of the associated <paramref name="types"/> collection.
		/// </param>
		/// <param name="repeatingPatternRemoval">
		/// Remove any repeating pattern indexes which may occur in a string.
		/// </param>
		public static String
		GetUKAddressStringPattern
		(
			this Sentence sentence,
			DictionaryType[] types,
			ResourceDictionary[] dicts,
			bool repeatingPatternRemoval = true
		)
		{
			// types and dicts are parallel arrays, with dicts[i] checked for types[i]; a length
			// mismatch throws before any word is read.
			if (types.Length != dicts.Length)
			{
				throw SingletonHolder465.tkx(PayloadLoader.GetString(55549));
			}

			var a = (Word)SelfHolder103.vwy(sentence);
			System.Text.StringBuilder b = new System.Text.StringBuilder(50);

			while (SelfHolder095.vwi(a, null))
			{
				var dictionaryMatch = false;
				var dictionaryDI = 0;

				// Tries each type in array order; dictionaryDI keeps the matching dicts index. A
				// positive result from dicts[i] allows the types[i] step with _country, and the
				// first success stops the search for this word.
				foreach (var chosenDictionary in types)
				{
					var @do = SelfHolder513.xcn(SelfHolder437.wwq(a), a, dicts[dictionaryDI]);

					if (@do > 0 && SelfHolder514.xcp(_country, ref a, ref b, chosenDictionary))
					{
						dictionaryMatch = true;
						break;
					}

					dictionaryDI++;
				}

				// Runs of unmatched words collapse into one '?' because nothing is added when the
				// buffer already ends in '?'. For example, two unmatched words followed by a
				// matched one give "?" and then the matched output.
				if (!dictionaryMatch && (b.Length == 0 || b[b.Length - 1] != '?'))
				{
					b.Append('?');
				}

				// The dictionary step may already have moved a through its ref parameter, so this
				// advance starts from wherever that step left it.
				a = SelfHolder383.wsm(a);
			}

			var result = b.ToString();

			return result;
		}
	}
}
