/*
 * Turns a parsed UK address into formatted output, driven by a rule string with one character per
 * element or word. FormatAddressWords walks a rule across the words of a paragraph, stamping each
 * word with its rule character and grouping '>' words under the last ordinary word. TheAddreess
 * copies the complete rule and applies the style's split and join replacements to it. It then
 * pairs each entry of m_completeAddress with that entry's character in the rule and builds line
 * text in a StringBuilder. That text is passed to SetWordComponentValue or
 * DeterminedBestPoBoxesFormat. The GetElementData overloads gather element text from
 * ElementDictionaries, capped by the MaxQty in MainElementPairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst;
using SydaVan.Core.Indexes;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Address;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
	public partial class UKCountry : UK_Style, IUKAddressRefomattable
	{
		#region Main Processing Routine

		/// <summary>
		/// Walks the rule string over the words of the paragraph and tags each word with its rule code.
		/// </summary>
		/// <param name="paragraph">
		/// The Paragraph object as the line of the address that triggered this rule code.
		/// </param>
		/// <param name="rule">
		/// The current script selected from the currently executing rule string.
		/// </param>
		private void FormatAddressWords(Paragraph paragraph, string rule)
		{
			if (String.IsNullOrEmpty(rule))
				return;

			// Walking starts at the first word of the first line, and prevWord starts on that same
			// word.
			Word currWord = (Word)paragraph[0].FirstWord;
			Word prevWord = currWord;

			for (int position = 0; position < rule.Length; position++)
			{
				char ruleChar = rule[position];
				// A rule longer than the word chain stops here once the words run out; a shorter
				// rule leaves the remaining words untagged.
				if (currWord == null)
					return;

				// A '-' consumes a word but keeps whatever RuleTypeCode that word already has.
				if (currWord != null && ruleChar != '-')
					currWord.RuleTypeCode = ruleChar;

				switch (ruleChar)
				{
					// prevWord is not advanced here, so consecutive '>' words all become children
					// of the same word: for "A>>B", words 2 and 3 hang under word 1 and word 4
					// gets 'B'.
					case '>':
						if (prevWord.ChildWords == null)
							prevWord.ChildWords = new List<Word>();
						prevWord.ChildWords.Add(currWord);
						ProcessRuleWord(ref currWord, prevWord);
						break;

					// These characters still consume a word, because the advance below runs for
					// every rule character.
					case ',':
					case '-':
					case '/':
						break;

					default:
						prevWord = currWord;
						ProcessRuleWord(ref currWord, prevWord);
						break;
				}

				currWord = GetNextWord(currWord, true);
			}
		}

		#endregion

		#region Helper Methods

		public override List<string> TheAddreess(Styling style)
		{
			// PAF addresses are rejected before any state is read or changed.
			if (m_topRuleStatus == TopRuleStatuses.PAF)
				throw new NotSpecifiedException("This function is not valid for PAF addresses.");

			Paragraph paragraph = m_baseAddress;

			if (!m_ruleProcessed)
				Clean_Par(paragraph, null, false);

			// Only this local copy of the rule is edited; the building symbol is removed before
			// the split and join replacements below search it.
			string xRule = m_completeRuleWithLineBreaks.ToString().Replace(FormattingConsts.BUILDING_SYMBOL.ToString(), "");

			// Split replacements run before join replacements, so join patterns see text that the
			// split step may already have rewritten.
			if (m_topRuleStatus != TopRuleStatuses.Quick)
			{
				if (style.SplitLines)
				{
					foreach (UKSplitJoinLineInformation item in UKSplitJoinLineInformation.SplitItems)
					{
						xRule = xRule.Replace(item.SearchText, item.ReplaceText);
					}
				}

				if (style.JoinLines)
				{
					foreach (UKSplitJoinLineInformation item in UKSplitJoinLineInformation.JoinItems)
					{
						xRule = xRule.Replace(item.SearchText, item.ReplaceText);
					}
				}
			}

			// The output list is rebuilt on every call, and position -1 makes the first search
			// start at index 0.
			int position = -1; m_formattedAddress = new List<string>();
			StringBuilder sb = new StringBuilder(100);
			bool firstTime = true;

			foreach (var element in m_completeAddress)
			{
				// Each search starts just after the previous match, so elements consume rule
				// characters in order and repeated Expression characters map to successive
				// occurrences.
				position = xRule.IndexOf(element.Expression, position + 1);
				char ruleChar = xRule[position];
				switch (ruleChar)
				{
					case 'M':
						// Only members of dictionary 20 are sent straight to
						// DeterminedBestPoBoxesFormat; any other 'M' element is added to the
						// current line text.
						if (ElementDictionaries[20].Contains(element))
						{
							// The pending text is flushed whenever this element has text, even if
							// the builder is empty.
							if (element.Text.Length > 0)
							{
								SetWordComponentValue(sb, true);
							}

							string houseRange = GetStringFromElementTextList(element, DictionaryType.UKTown, style).Trim();
							// In CJK styling only the first ten characters, or fewer for a shorter
							// text, decide whether the NSC form is used: any character of the CJK
							// ranges (from U+2E80) selects it.
							if (style.IsCJK() && houseRange.Substring(0, houseRange.Length < 10 ? houseRange.Length : 10).Any(c => c >= '\u2E80'))
							{
								DeterminedBestPoBoxesFormat(houseRange.Normalize());
							}
							else
							{
								DeterminedBestPoBoxesFormat(houseRange);
							}
						}
						else
						{
							sb.Append(GetStringFromElementTextList(element, DictionaryType.UKTown, style));
							firstTime = false;
							sb.Append(' ');
						}
						break;

					case 'C':
						// With NoSplitCJKCounty set, county elements add nothing to the output.
						if (!style.NoSplitCJKCounty)
						{
							if (sb.Length > 0)
							{
								SetWordComponentValue(sb, true);
							}

							DeterminedBestPoBoxesFormat(GetElementDataText(element, style, false));
						}
						break;

					case 'S':
					case 'Z':
						if (sb.Length > 0)
						{
							SetWordComponentValue(sb, true);
						}

						if (ruleChar == 'Z')
						{
							DeterminedBestPoBoxesFormat(GetStringFromElementTextList(element, DictionaryType.UKZIPFormatsDictionary, style));
						}
						else
						{
							DeterminedBestPoBoxesFormat(GetStringFromElementTextList(element, DictionaryType.None, style));
						}
						break;

					case 'V':
						// With NoCC set, 'V' elements are dropped entirely.
						if (!style.NoCC)
						{
							if (sb.Length > 0)
							{
								SetWordComponentValue(sb, true);
							}
							DeterminedBestPoBoxesFormat(GetStringFromElementTextList(element, DictionaryType.None, style));
						}
						break;

					case ' ':
					case '=':
					case '>':
						break;

					case '+':
						// The '+' code is the only one whose numeric text also passes through
						// FormatNumericText.
						sb.Append(FormatNumericText(GetStringFromElementTextList(element, DictionaryType.UKNumericFormats, style), true));
						sb.Append(' ');
						break;

					case '!':
					case '#':
					case '%':
					case 'F':
					case 'H':
					case 'N':
					case '^':
					case '~':
						sb.Append(GetStringFromElementTextList(element, DictionaryType.UKNumericFormats, style));
						sb.Append(' ');
						break;

					case 'b':
						sb.Append(GetStringFromElementTextList(element, DictionaryType.UKBuildingInfomation, style));
						sb.Append(' ');
						firstTime = false;
						break;

					case 'B':
						sb.Append(GetStringFromElementTextList(element, DictionaryType.UKBuildingInfomation, style));
						sb.Append(' ');
						// Unlike 'b', 'B' leaves firstTime set, so a following '/' only breaks the
						// line if the check below clears it.
						firstTime = true;
						break;

					default:
						sb.Append(GetElementDataText(element, style, false));
						sb.Append(' ');
						firstTime = false;
						break;
				}

				// firstTime stays set only while the text is under five characters and ends in a
				// space: "A1 " (3) keeps it, while "Unit " (5) clears it.
				if (firstTime && sb.Length > 0 && (sb.Length < 5 && sb[sb.Length - 1] != ' ' || !(sb.Length < 5)))
					firstTime = false;

				// A '/' right after this element's rule character ends the current line, unless
				// firstTime is still set.
				if (!firstTime && xRule.Length > position + 1 && xRule[position + 1] == '/')
				{
					SetWordComponentValue(sb);
					firstTime = true;
				}
			}

			// Any text left after the last element becomes the final line.
			if (sb.Length > 0)
			{
				m_formattedAddress.Add(Convert.ToString(sb));
			}

			return m_formattedAddress;
		}

		/// <summary>
		/// Default UKCountry element public interface method.
		/// Returns the whole element back as a string, 
		/// for specific elements and there default styles.
		/// </summary>		
		/// <param name="element">The element required, in UKElement format</param>
		public string GetElementData(UKElement element, Styling style, bool getFullElements, int elementPos = -1, bool noSplitOfElemenets = false)
		{
			// MaxQty caps how many counted elements are read, for example 2 allows at most two.
			int maxelementsForThisType = MainElementPairs[((int)element)].MaxQty;
			List<Element> my_versLES;
			if (element == UKElement.HouseRange)
			{
				my_versLES = ElementDictionaries[8];
			}
			else if (element == UKElement.ZIP_Part1 || element == UKElement.ZIP_Part2)
			{
				my_versLES = ElementDictionaries[26];
			}
			else
			{
				my_versLES = ElementDictionaries[(int)element];
			}

			int counter = 0;
			StringBuilder full = new StringBuilder(30);

			foreach (Element el in my_versLES)
			{
				bool full2 = false;
				// Only elements whose Expression is unchanged by Normalize are counted against the
				// cap and treated as main entries.
				if (el.Expression.ToString() == el.Expression.ToString().Normalize())
				{
					counter++;
					if (counter > maxelementsForThisType)
						break;
					full2 = true;
				}

				// An elementPos of -1 takes every entry. Otherwise it takes the entry at counted
				// position elementPos + 1, plus any uncounted entries after it while
				// getFullElements is true.
				if (elementPos == -1 || counter == elementPos + 1)
				{
					if (getFullElements)
					{
						full.Append(GetElementData(el, element, style, ElementDictionaries, noSplitOfElemenets));
						full.Append(' ');
					}
					else
					{
						if (full2)
						{
							full.Append(GetElementData(el, element, style, ElementDictionaries, noSplitOfElemenets));
							full.Append(' ');
						}
					}
				}
			}

			// This drops the trailing separator space, so a single element returns its text with
			// no padding.
			if (full.Length > 0)
				full.Remove(full.Length - 1, 1);

			return full.ToString();
		}

		public string GetElementData(UKSubElement subElement, Styling style)
		{
			UKElement mainele = SubElementPairs[(int)subElement].Main;
			// Sub-elements with no main element return an empty string without reading any
			// dictionary.
			if ((mainele == UKElement.Undefined))
			{
				return "";
			}
			List<Element> my_versLES = ElementDictionaries[(int)mainele];

			StringBuilder sb = new StringBuilder(30);

			foreach (Element el in my_versLES)
			{
				// Elements with these symbol codes are skipped, and of the rest only those with an
				// Expression unchanged by ToUpper are joined with spaces.
				if (el.Expression != '*'
					&& el.Expression != '#'
					&& el.Expression != '~'
					&& el.Expression != '!'
					&& el.Expression != '%'
					&& el.Expression != '^'
					&& el.Expression != '+')
				{
					if (el.Expression.ToString() == el.Expression.ToString().ToUpper())
					{
						sb.Append(GetStringFromElementTextList(el, DictionaryType.None, style));
						sb.Append(' ');
					}
				}
			}

			if (sb.Length > 0)
				sb.Remove(sb.Length - 1, 1);

			return sb.ToString();
		}

		public override string GetElementData(int subElement, Styling style)
		{
			// The integer is cast directly to UKSubElement, so callers must pass a value from that
			// enumeration.
			return GetElementData((UKCountry.UKSubElement)subElement, style);
		}

		public ElementList GetElementDataTest(UKElement element)
		{
			int maxelementsForThisType = MainElementPairs[((int)element)].MaxQty;

			// When the dictionary holds more than MaxQty entries, only the first MaxQty are placed
			// in the new list.
			if ((ElementDictionaries[((int)element)].Count > maxelementsForThisType))
			{
				ElementList sb = new ElementList(maxelementsForThisType);
				for (int i = 0; i < maxelementsForThisType; i++)
				{
					sb.Add(ElementDictionaries[((int)element)][i]);
				}

				return sb;
			}

			return new ElementList(ElementDictionaries[((int)element)]);
		}

		#endregion
	}
}
