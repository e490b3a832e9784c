/*
 * Turns a paragraph of address lines into classified UK address elements in two passes.
 * BreakDownCompany codes each word with a character from the first dictionary that recognises it,
 * joins the codes line by line with '/', and looks each line's code up in the UK rule table. The
 * leading lines that match become the role rule and set where the top block starts, and then
 * FinishAddress runs. ApplyRule walks a rule string one character per word, creating elements of
 * the kind each character names. It then files the town groups and their noise words into the town
 * slots, starting from the last town. The two methods share state through the class's m_ fields.
 */
#region Namespaces
using System;
using System.Text;

using System.Collections.Generic;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Resources;
using static SydaVan.Core.Burst.Resources.DictionaryType;
using SydaVan.LL;
#endregion

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
	public partial class UKCountry : UK_Style, IUKAddressRefomattable
	{
		/// <summary>
		/// Builds a per-line word-code pattern for the paragraph, finds how many leading lines have
		/// a known rule, and stores those rules as m_roleRule and their codes as m_rolePattern
		/// before handing over to FinishAddress.
		/// </summary>
		public void BreakDownCompany(Paragraph address)
		{
			int currentLine = 0;
			StringBuilder lineRules = null;
			Sentence paraSentenceTemp = null;
			Word w = null;
			bool first = true;
			string[] lineBreaks = null;
			int roleLine = -1;
			StringBuilder ruleBuilder = null;
			StringBuilder lineAll = null;
			string ruleKey;
			UKRuleItem ruleItem;
			bool allocated;

			m_addressTopBlockStartLine = 0;
			// Lines are indexed 0 to LineCount inclusive, so LineCount + 1 is one past the last
			// line.
			m_addressBottomStartLine = address.LineCount + 1;
			lineRules = new StringBuilder(20);

			while (currentLine <= address.LineCount)
			{
				paraSentenceTemp = address[currentLine];
				if (paraSentenceTemp == null && currentLine == 0)
				{
					return;
				}
				w = (Word)paraSentenceTemp.getFirst();
				// A line whose first word has pattern code '"' gets no word codes, only its '/'
				// separator, so its segment is empty.
				first = w.PatternTypeCode != '"';
				if (first)
				{
					while (w != null)
					{
						// The || chain stops at the first dictionary that accepts the word, so
						// this order decides which code a word gets when several dictionaries know
						// it. The word is passed by ref, so the call may leave w on a different
						// word before getNext.
						allocated = AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKCompanyKnown) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKJobTitleDictionary) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKCompanyInfomation) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKDepartmentInfomation) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKBuildingInfomation) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKTFareRightDictionary) ||
							AddWordStatusToSB(ref w, ref lineRules, DictionaryType.UKNumericFormats);
						if (!allocated)
						{
							// Runs of unrecognised words collapse into one code, so three unknown
							// words in a row add a single '?'. Each of those words is still marked
							// '?' individually.
							if (lineRules.Length == 0 || lineRules[lineRules.Length - 1] != '?')
							{
								lineRules.Append('?');
							}
							w.PatternTypeCode = '?';
						}
						w = (Word)w.getNext();
					}
				}
				// One '/' is appended per line, including coded-out lines, which keeps segment
				// index equal to line index.
				lineRules.Append('/');
				currentLine++;
			}

			roleLine = -1;
			if (lineRules.Length > 0)
			{
				// Trailing separators are removed first so the split does not yield empty segments
				// at the end.
				Base.Case.TrimRightChars(ref lineRules, '/');
				lineBreaks = lineRules.ToString().Split(new char[] { '/' });
				ruleBuilder = new StringBuilder(20);
				lineAll = new StringBuilder(20);
				string[] allocations = lineBreaks;
				string allocation;
				for (int r = 0; r < allocations.Length; r++)
				{
					allocation = allocations[r];
					// The lookup key is a fixed prefix from the string table followed by the
					// line's code pattern.
					ruleKey = string.Concat(StringTable.Lookup(19853), allocation);
					if (!Resources.UKRule.Contains(ruleKey))
					{
						break;
					}
					ruleItem = (UKRuleItem)Resources.UKRule[ruleKey].DBItem;
					roleLine++;
					ruleBuilder.Append(ruleItem.Rule);
					ruleBuilder.Append('/');
					lineAll.Append(allocation);
					lineAll.Append('/');
				}
				m_addressTopBlockStartLine = roleLine + 1;
				// The rule text has the looked-up string removed, while m_rolePattern keeps the
				// raw word codes of the same lines, each followed by '/'.
				m_roleRule = ruleBuilder.ToString().Replace(StringTable.Lookup(19855), "");
				m_rolePattern = lineAll.ToString();
			}

			FinishAddress(address, null);
		}

		/// <summary>
		/// Takes the company breakdown rule and breaks them down into thier component parts.
		/// </summary>
		/// <param name="address">Address obj containing the address to be broken down</param>
		/// <param name="companyRule">This is the company breakdown rule</param>
		private void ApplyRule(Paragraph address, string companyRule, bool fwd = false)
		{
			// Each town 'M' opens a group that later 'x' noise words join. noiseElement records
			// which locality kind the next 'x' belongs to. It starts as Town, so noise seen before
			// any locality goes either to the latest town group or to slot 34.
			List<ElementGroup> townNoiseElements = new List<ElementGroup>();
			UKElement noiseElement = UKElement.Town;
			string CBrule = null;
			// Top and bottom rules are computed only when none exists yet and no company rule was
			// passed; fwd is only forwarded to SetTopAndBottomRule.
			bool ok = m_topRule == null && companyRule == null;
			if (ok)
			{
				SetTopAndBottomRule(address, fwd);
			}
			if (companyRule != null)
			{
				CBrule = companyRule;
				// A supplied company rule replaces the combined rule. Unless the top rule status
				// is Quick, both statuses are marked Forced; under Quick, the company rule becomes
				// the top rule.
				if (m_topRuleStatus != TopRuleStatuses.Quick)
				{
					m_topRuleStatus = TopRuleStatuses.Forced;
					m_bottomRuleStatus = BottomRuleStatuses.Forced;
				}
				else
				{
					m_topRule = companyRule;
				}
			}
			else
			{
				// The full rule is the role, top and bottom rules joined in that order.
				CBrule = string.Concat(m_roleRule, m_topRule, m_bottomRule);
			}
			m_completeRuleWithLineBreaks = new StringBuilder(20);
			// With an empty rule no elements are created, but m_ruleProcessed is still set at the
			// end.
			if (string.IsNullOrEmpty(CBrule))
			{
				//abort as there are no rules
			}
			else
			{
				CompleteRULE(this, address, CBrule);
				Word word = (Word)((Sentence)address[0]).getFirst();
				// Match-set indices used below are written as a constant minus this sentence's
				// TypeOffset.
				int offset = word.Sentence.TypeOffset;
				Word correctRuleWord = null;
				Element el = null;
				Element el_last = null;
				Word ruleWord;
				Word wordx;
				int dropType;
				//Build complete rule with line breaks
				for (int I = 0; I < CBrule.Length; I++)
				{
					char ch = CBrule[I];
					if (word != null)
					{
						// Every rule character, '/' included, is stamped on the current word.
						// Because '/' does not advance the word, the next character overwrites
						// that stamp.
						word.RuleTypeCode = ch;
					}
					if (ch != '/')
					{
						// m_completeRuleWithLineBreaks receives only the element characters,
						// without the '/' separators.
						m_completeRuleWithLineBreaks.Append(ch);
					}
					// MatchElement moves word by ref, so ruleWord keeps the word the element
					// started at. That word receives the m_RuleAllocatedActiveMatchSet values set
					// by the lowercase cases.
					ruleWord = word;
					switch (ch)
					{
							case 'E':
							case 'e':
								MatchElement(UKElement.JobTitle, DictionaryType.UKJobTitleDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'G':
							case 'g':
								MatchElement(UKElement.Department, DictionaryType.UKDepartmentInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'A':
							case 'a':
								// A company word uses the known-company dictionary when its match
								// slot 142 - offset is filled, and the general company dictionary
								// otherwise.
								MatchElement(UKElement.Company, (word.matches[142 - offset] != null) ? DictionaryType.UKCompanyKnown : DictionaryType.UKCompanyInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case '+':
								// The House match runs on a copy so it does not move word. The
								// TFare match then starts from the same word and advances it, and
								// el ends as the TFare element.
								wordx = word;
								MatchElement(UKElement.House, DictionaryType.UKNumericFormats, ref el, el_last, ref wordx, ref correctRuleWord);
								MatchElement(UKElement.TFare, DictionaryType.UKTFareLeftDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case '%':
								MatchElement(UKElement.House, DictionaryType.UKNumericFormats, ref el, el_last, ref word, ref correctRuleWord);
								// Besides what MatchElement records, '%' also adds the element to
								// slot 5, and '!' adds it to slot 6.
								AddressElements[5].Add(el);
								break;
							case '!':
								MatchElement(UKElement.Flat, DictionaryType.UKFlatInfomation, ref el, el_last, ref word, ref correctRuleWord);
								AddressElements[6].Add(el);
								break;
							case 'f':
								MatchElement(UKElement.Flat, DictionaryType.UKFlatInfomation, ref el, el_last, ref word, ref correctRuleWord);
								if (ruleWord != null)
								{
									ruleWord.m_RuleAllocatedActiveMatchSet = 113 - offset;
								}
								break;
							case 'F':
								MatchElement(UKElement.Flat, DictionaryType.UKFlatInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case '1':
								MatchElement(UKElement.Room, DictionaryType.UKRoomInformation, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 148 - offset;
								break;
							case '2':
								MatchElement(UKElement.Room, DictionaryType.UKRoomInformation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'b':
								MatchElement(UKElement.Building, DictionaryType.UKBuildingInfomation, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 106 - offset;
								break;
							case 'B':
								MatchElement(UKElement.Building, DictionaryType.UKBuildingInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'h':
								MatchElement(UKElement.House, DictionaryType.UKNumericFormats, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 115 - offset;
								break;
							case 'H':
								MatchElement(UKElement.House, DictionaryType.UKNumericFormats, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'J':
							case 'T':
								MatchElement(UKElement.TFare, DictionaryType.UKTFareKnownDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case '*':
							case 'j':
							case 'l':
							case 't':
								MatchElement(UKElement.TFare, DictionaryType.UKTFareRightDictionary, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 128 - offset;
								break;
							case 'q':
								MatchElement(UKElement.QualTFare, DictionaryType.UKTFareRightDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'Q':
								MatchElement(UKElement.QualTFare, DictionaryType.UKTFareKnownDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'N':
								MatchElement(UKElement.QualifyingHouse, DictionaryType.UKNumericFormats, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'p':
								MatchElement(UKElement.POBox, DictionaryType.UKPOBoxDictionary, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 121 - offset;
								break;
							case 'P':
								MatchElement(UKElement.POBox, DictionaryType.UKPOBoxDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'k':
								MatchElement(UKElement.Block, DictionaryType.UKBlockInfomation, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 105 - offset;
								break;
							case 'K':
								MatchElement(UKElement.Block, DictionaryType.UKBlockInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'i':
								MatchElement(UKElement.IndEstate, DictionaryType.UKIndustrialDictionary, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 116 - offset;
								break;
							case 'I':
								MatchElement(UKElement.IndEstate, DictionaryType.UKIndustrialDictionary, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'o':
								MatchElement(UKElement.Floor, DictionaryType.UKFloorInfomation, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 114 - offset;
								break;
							case 'O':
								MatchElement(UKElement.Floor, DictionaryType.UKFloorInfomation, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case '>':
								SkipPatternSet(ref word, false);
								break;
							case 'X':
								// 'X' uses element type 35 when the word's pattern code is 'u',
								// and type 34 otherwise.
								dropType = word.PatternTypeCode == 'u' ? 35 : 34;
								MatchElement((UKElement)dropType, DictionaryType.None, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'D':
							case 'd':
								MatchElement(UKElement.Drop, DictionaryType.None, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'x':
								// A noise word follows the last locality seen. After 'Z' it
								// becomes ZIPNoise, after 'S' CountyNoise, and after 'M' it joins
								// that town's group as type 21. With no locality or town yet, it
								// goes to slot 34.
								if (noiseElement != UKElement.TownNoise && noiseElement != UKElement.Town)
								{
									el = word.CreateElement(DictionaryType.None, (int)noiseElement, null);
									AddressElements[(int)noiseElement].Add(el);
								}
								else if (townNoiseElements.Count > 0)
								{
									el = word.CreateElement(DictionaryType.None, 21, null);
									townNoiseElements[townNoiseElements.Count - 1].Elements.Add(el);
								}
								else
								{
									el = word.CreateElement(DictionaryType.None, 34, null);
									AddressElements[34].Add(el);
								}
								// A noise element is built here rather than in MatchElement, so it
								// is added to m_completeAddress directly, and correctRuleWord is
								// set by hand.
								m_completeAddress.Add(el);
								correctRuleWord = word;
								SkipPatternSet(ref word, false);
								break;
							case 'U':
							case 'u':
								MatchElement(UKElement.Drop, DictionaryType.None, ref el, el_last, ref word, ref correctRuleWord);
								break;
							case 'M':
							case 'm':
								MatchElement(UKElement.Town, DictionaryType.UKTown, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 135 - offset;
								// The town element starts a new group, and later 'x' words attach
								// to this group until another locality changes noiseElement.
								townNoiseElements.Add(new UKCountry.ElementGroup(el));
								noiseElement = UKElement.TownNoise;
								break;
							case 'Z':
							case 'z':
								MatchElement(UKElement.ZIP, DictionaryType.UKZIPFormatsDictionary, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 133 - offset;
								noiseElement = UKElement.ZIPNoise;
								break;
							case 'C':
								MatchElement(UKElement.Country, DictionaryType.Country, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 102 - offset;
								noiseElement = UKElement.CountryNoise;
								break;
							case 'W':
								MatchElement(UKElement.Area, DictionaryType.UKAreaInfomation, ref el, el_last, ref word, ref correctRuleWord);
								noiseElement = UKElement.AreaNoise;
								ruleWord.m_RuleAllocatedActiveMatchSet = 104 - offset;
								break;
							case 'S':
							case 's':
								MatchElement(UKElement.County, DictionaryType.UKCountyInfomation, ref el, el_last, ref word, ref correctRuleWord);
								noiseElement = UKElement.CountyNoise;
								ruleWord.m_RuleAllocatedActiveMatchSet = 109 - offset;
								break;
							case 'V':
								MatchElement(UKElement.Province, DictionaryType.UKProvinceDictionary, ref el, el_last, ref word, ref correctRuleWord);
								ruleWord.m_RuleAllocatedActiveMatchSet = 122 - offset;
								noiseElement = UKElement.ProvinceNoise;
								break;
							case '/':
								//DO NOTHING
								break;
							default:
								// Any character with no case aborts the whole rule with an
								// ArgumentException that names the character and the full rule.
								throw new ArgumentException(string.Concat(new string[] { StringTable.Lookup(20052), ch.ToString(), StringTable.Lookup(20071), CBrule, StringTable.Lookup(20074) }));
					}
					// el_last carries the previous character's element, including when the
					// previous character was '/'.
					el_last = el;
					if (ch != '/')
					{
						// The word advances once per element character and never on '/'.
						word = NextWord(word, true);
					}
				}
				int groupIndex = 0;
				int q;
				// Town groups are filed from the last one backwards. With towns T1, T2, T3 in rule
				// order, T3 goes to slots 20/21, T2 to 18/19 and T1 to 16/17. With a fourth town,
				// the earliest one has its town and noise both put in slot 21.
				for (q = townNoiseElements.Count - 1; q >= 0; q--)
				{
					switch (groupIndex)
					{
						case 0:
							AddressElements[20].Add(townNoiseElements[q].Source);
							foreach (Element eID in townNoiseElements[q].Elements)
							{
								AddressElements[21].Add(eID);
							}
							break;
						case 1:
							AddressElements[18].Add(townNoiseElements[q].Source);
							foreach (Element eID in townNoiseElements[q].Elements)
							{
								AddressElements[19].Add(eID);
							}
							break;
						case 2:
							AddressElements[16].Add(townNoiseElements[q].Source);
							foreach (Element eID in townNoiseElements[q].Elements)
							{
								AddressElements[17].Add(eID);
							}
							break;
						default:
							AddressElements[21].Add(townNoiseElements[q].Source);
							foreach (Element eID in townNoiseElements[q].Elements)
							{
								AddressElements[21].Add(eID);
							}
							break;
					}
					groupIndex++;
				}
			}
			// The rule is marked processed whether or not any elements were created.
			m_ruleProcessed = true;
		}
	}
}
