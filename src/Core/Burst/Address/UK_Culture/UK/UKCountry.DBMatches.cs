/*
 * Classifies every word of an address paragraph against UK dictionaries and rule tables, building
 * pattern strings of one code per matched word, '?' for unmatched runs and '/' between lines.
 * After optional town, post-office and road finder passes and a hazard scan, it either applies a
 * caller-supplied rule code by code, or derives a role pattern for the leading lines and a
 * top-block pattern looked up as a quick rule. When no quick rule is found, it scans upward for
 * the line where the bottom block starts, falls back to a bottom-block scan or a midpoint, then
 * tags the remaining words. The results live in the m_ fields that MatchRoleFromRule and later
 * stages read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Burst.Base;
using System.Text.RegularExpressions;
using System.Text;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
	public partial class UKCountry : UK_Style, IUKAddressRefomattable
	{

		#region  public methods & variables

		/// <summary>
		/// forcedRule holds one code per word, in reading order across all sentences, and must have
		/// at least as many characters as the paragraph has words, since it is indexed without a
		/// bounds check. assumeClean skips the finder passes and the hazard scan.
		/// </summary>
		public override void FindDBMatches(Paragraph address, string forcedRule, bool assumeClean = false)
		{
			 
			m_baseAddress = address;
			UpdateAddress(address);
			m_addressBottomStartLine = -1;
			m_addressTopBlockStartLine = 0;
		
			int j = 0;
			int j1 = 0;  
			int numberLines = 0;
			int roleCount =0;  
			int tarrEnd = -1;
			bool haveFoundLocations = false;

			bool doHrefs = !assumeClean;
			
			if (doHrefs)
			{
				address.ApplyTownFinder();
				address.ApplyPOFinder();
				address.ApplyRoadFinder();
			}

			bool doHazards = !assumeClean;
			if (doHazards)
			{
				// The compare text starts empty, so the first sentence is only flagged if its own
				// text is empty. If a sentence has null text, the sentence after it is not
				// compared.
				string lastChar = "";
				foreach (Sentence s in address.Sentences)
				{
					if (lastChar != null && s.Text == lastChar)
					{
						if (s.FirstWord != null)
						{
							// A sentence whose text repeats the one before it gets its first word
							// coded with a double quote.
							s.Word(0).PatternTypeCode = '\"';
						}
					}
					lastChar = s.Text;

					foreach (Word xxx in s.Words())
					{
						// Words whose text begins with 'X' are not looked up in the hazards
						// dictionary.
						if (xxx != null && xxx.Text != null && !(xxx.Text.FirstOrDefault() == 'X'))
						{
							Hazards.Add(xxx.FindInDictionary(DictionaryType.Hazards));
						}
					}
				}
			}

			roleCount =0;
			numberLines = 0;
			tarrEnd = -1;
			haveFoundLocations = false;
			int paraLength = address.Sentences.Count();
			// j1 is the running index into forcedRule and is not reset per sentence, so codes
			// follow words across line breaks.
			j1 = 0;

			if (!(string.IsNullOrWhiteSpace(forcedRule)))
			{

				m_topRule = forcedRule;
				m_topPattern = "";
				 
				foreach (Sentence sentence in address.Sentences)
				{
					Word part = sentence.FirstWord as Word;
					while (part != null)
					{
						// With forcedRule "Ht" and a single line "12 STREET", "12" is tested and
						// tagged as a numeric format and "STREET" as TFareRight.
						char ruleID = forcedRule[j1++];
						switch (ruleID)
						{
							// '-' and 'H' get the same treatment, and '1' and '2' both mark a
							// room.
							case '-':
								part.IsNumberFormat();
								SetDictionary(ref part, DictionaryType.UKNumericFormats);
								break;

							case 'F':
								part.IsFlat();
								SetDictionary(ref part, DictionaryType.UKFlatInfomation);
								break;

							case '1':
							case '2':
								part.IsRoom();
								SetDictionary(ref part, DictionaryType.UKRoomInformation);
								break;

							case 'H':
								part.IsNumberFormat();
								SetDictionary(ref part, DictionaryType.UKNumericFormats);
								break;

							case 'T':
								part.IsTFareInKnown();
								SetDictionary(ref part, DictionaryType.UKTFareKnownDictionary);
								break;
							case 't':
								part.IsTFareRight();
								SetDictionary(ref part, DictionaryType.UKTFareRightDictionary);
								break;

							case 'M':
								part.IsTown();
								SetDictionary(ref part, DictionaryType.UKTown);
								break;

							case 'Z':
								part.IsZipFormat();
								SetDictionary(ref part, DictionaryType.UKZIPFormatsDictionary);
								break;
							
							// Any other code first tries the TFareLeft test and marks the word '?'
							// only when that test returns zero.
							default:
								if (part.IsTFareLeft() > 0)
								{
									SetDictionary(ref part, DictionaryType.UKTFareLeftDictionary);
								}
									
								else
								{
									part.PatternTypeCode = '?';
								}
								break;
						}
						part = part.GetNextWord();
					}
				}
				 
				MatchRoleFromRule(this, address, forcedRule, false);

			}

			else
			{
				// roleFinds gets the codes that MatchDictionary appends for matched words, a '?'
				// for each run of unmatched words and a '/' after each line.
				StringBuilder roleFinds = new StringBuilder(20);
				 
				foreach (Sentence s in address.Sentences)
				{
					Word part = s.FirstWord as Word;
					bool haveLast = false;

					// A line whose first word ends in a double quote is not classified, but it
					// still gets a '/' and is still counted in roleCount.
					bool doneQuote = part.LastChar == '\"';
					if (!doneQuote)
					{
						haveFoundLocations = false;

						while (part != null)
						{
							// The branches are empty. The chain stops at the first test that
							// returns a positive count, so the order decides which later tests run
							// at all.
							if (part.IsCompanyInformation() > 0)
							{
							}
							else if (part.IsCompanyEnding() > 0)
							{
							}
							else if (part.IsJobTitleDictionary() > 0)
							{
							}
							else if (part.IsDepartmentInformation() > 0)
							{
							}
							else if (part.IsMobileNumber() > 0)
							{
							}
							else if (part.IsTFareRight() > 0)
							{
							}
							else if (part.IsNumberFormat() > 0)
							{
							}
							else if (IsFindInDictionary(this, s, part, Resources.UKJobTitleDictionary) > 0)
							{
							}

							// A hit in company-known, job-title, company, department or
							// company-ending data marks the line as a role line. Building,
							// TFareRight and numeric hits do not.
							if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKCompanyKnown))
							{
								haveFoundLocations = true;
							}
							else
							{
								if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKJobTitleDictionary))
								{
									haveFoundLocations = true;
								}
								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKCompanyInfomation))
								{
									haveFoundLocations = true;
								}

								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKDepartmentInfomation))
								{
									haveFoundLocations = true;
								}

								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKBuildingInfomation))
								{
								}
								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKTFareRightDictionary))
								{
								}
								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKNumericFormats))
								{

									// haveLast is per line, so a line becomes a role line only at
									// its second numeric-format word ending in '@'.
									if (part.LastChar == '@')
									{
										if (haveLast)
										{
											haveFoundLocations = true;
										}

										haveLast = true;

									}
								}
								else if (MatchDictionary(this, ref part, ref roleFinds, DictionaryType.UKCompanyEndingDictionary))
								{
									haveFoundLocations = true;
								}
								
								else
								{
									// Consecutive unmatched words collapse to one '?', so "JOHN
									// SMITH" with no hits adds "?" and not "??".
									if ((roleFinds.Length == 0) || (roleFinds.Length > 0 && roleFinds[roleFinds.Length - 1] != '?'))
									{
										roleFinds.Append("?");
									}
										
									part.PatternTypeCode = '?';

								}

							}

							part = part.GetNextWord();
							
						}

					}

					if (roleCount >= address.Sentences.Count() - 2)
					{
						break;
					}

					if (haveFoundLocations)
					{
						// numberLines records the builder length just before this role line's '/',
						// so truncating to it keeps everything up to the last role line.
						numberLines = roleFinds.Length;
						tarrEnd = roleCount;
					}

					roleFinds.Append("/");

					roleCount += 1;

				}

				// The untruncated pattern is kept before the builder is cut back to the role
				// prefix. When no line was flagged it is cut to empty and hasRole is false.
				m_preRolePattern = roleFinds.ToString();

				roleFinds.Remove(numberLines, roleFinds.Length - numberLines);

				#region // Look for a specific bit of text for the role location.

				bool hasRole = roleFinds.Length > 0;
				
				if (hasRole)
				{
					StringBuilder ruleR = new StringBuilder(20);
					StringBuilder ids = new StringBuilder(20);

					int ij = -1;

					roleFinds.RemoveLast('/');

					string lookfor = ":role:" + roleFinds.ToString();
					
					// The whole multi-line role pattern is tried first as a single rule key.
					bool exists = Resources.UKRule.ContainsKey(lookfor);
					
					if (exists)
					{
						UKRuleItem oriRI = (UKRuleItem)Resources.UKRule.Find(lookfor).DBItem;
						
						ij += lookfor.Count(x => x == '/') + 1;
						ruleR.Append(oriRI.ToString() + "-");
						ids.Append(roleFinds.ToString() + "-");
					}

					else
					
						{
						string[] rules = roleFinds.ToString().Split('/');

						foreach (string s in rules)
						{
							lookfor = (":role:") + s;
							
							bool exists1 = Resources.UKRule.ContainsKey(lookfor);
							
							if (exists1)
							{
								UKRuleItem ri = (UKRuleItem)Resources.UKRule.Find(lookfor).DBItem;
								ij += 1;
								ruleR.Append(ri.ToString() + "-");
								ids.Append(s + "-");
							}
							else
							{
								break;
							}
						}

						
					}

					tarrEnd = ij;

					m_addressTopBlockStartLine = tarrEnd + 1;
					
					// Replace strips every '-', including any inside the rule items' own text.
					m_roleRule = ruleR.ToString().Replace("-", "");
					
					string job = ids.ToString();
					
					// If no rule matched, the raw role prefix is kept as the role pattern.
					m_rolePattern = string.IsNullOrWhiteSpace(job) ? roleFinds.ToString() : job;
				}
				
				else
				{
					tarrEnd = -1;
				}
				
				if (paraLength > 1)
				{
					address.ApplyWords(x => x.Text == "THE", 2, m_addressTopBlockStartLine, 5);
				}
				#endregion
				#region // Look for quick top block rule matches

				// j counts only non-quoted lines from the top block start and gates each test by
				// line position. For example, email and PO box are tested only on the first such
				// line, and town only from the second unless the paragraph has fewer than 3
				// sentences.
				StringBuilder sR = new StringBuilder(20);
				
				j = 0;
				
				for (int i = m_addressTopBlockStartLine; i < paraLength; i++)
				{

					Sentence p = address.GetSentence(i) as Sentence;
					Word s = p.FirstWord as Word;

					bool doneQuote = s.LastChar == '\"';

					if (!(doneQuote))
					{
						int kk = 0;

						// kk is the word's position in its line, so TFareRight is never tried on a
						// line's first word.
						for (Word w = s; w != null; w = w.GetNextWord())
						{
							if ((j > 0 || paraLength < 3) && w.IsTown() > 0)
							{

							}
							else if ((j < 1) && (w.IsEmail() > 0))
							{
								
							}
							else if ((j < 3) && (w.IsPhoneNumber() > 0))
							{
									
							}
							else if ((j < 2) && (w.IsMobileNumber() > 0))
							{
								
							}
							else if (((j > 1) || paraLength < 3) && (w.IsFaxNumber() > 0))
							{
								
							}
							else if ((kk > 0) && (j < 3) && (w.IsTFareRight() > 0))
							{
								
							}
							else if ((j < 2) && (w.IsFlat() > 0))
							{

							}
							else if ((j > 0 || paraLength < 3) && w.IsZipFormat())
							{

							}
							else if ((j < 3) && (w.IsNumberFormat() > 0))
							{

							}
							else if ((j < 3) && (w.IsTFareLeft() > 0))
							{

							}
							else if ((j > 2 || paraLength < 3) && (w.IsCountry() > 0))
							{

							}

							// The second chain repeats the position gates and lets MatchDictionary
							// append codes and '?' runs to sR.
							if ((kk > 0) && (j < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKTFareRightDictionary))
							{

							}
							else if ((j > 0 || paraLength < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKTown))
							{

							}
							else if ((j < 1) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKPOBoxDictionary))
							{

							}
							else if ((j > 1 || paraLength < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKCountyInfomation))
							{

							}
							else if ((j < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKIndustrialDictionary))
							{

							}
							else if ((j < 2) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKBuildingInfomation))
							{

							}
							else if ((j < 2) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKFlatInfomation))
							{

							}
							else if ((j > 0 || paraLength < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKZIPFormatsDictionary))
							{

							}
							else if ((j > 0 || paraLength < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKZIPTokensDictionary))
							{

							}
							else if ((j < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKNumericFormats))
							{

							}
							else if ((j < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.UKTFareLeftDictionary))
							{

							}
							else if ((j > 2 || paraLength < 3) && MatchDictionary(this, ref w, ref sR, DictionaryType.Country))
							{

							}
							else
							{
								if ((sR.Length == 0) || (sR.Length > 0 && sR[sR.Length - 1] != '?'))
								{
									sR.Append("?");
								}

								w.PatternTypeCode = '?';
							}

							kk += 1;
						}

						
						// Quoted lines add no '/' and do not advance j.
						sR.Append("/");
						
						j++;
					}
				}

				#endregion
				#region // Match a pattern as found above

				sR.RemoveLast('/');
				// The top pattern is looked up as a "Town:ID:" key. If that key is absent, the key
				// returned by TownFinder is tried instead.
				string token = "Town:ID:" + sR;
				bool foundI = false;

				if (Resources.UKRule.ContainsKey(token))
				{
					foundI = true;
				}
				else
				{
					token = TownFinder(token);
					
					if (Resources.UKRule.ContainsKey(token))
					{
						foundI = true;
					}
				}



				if (foundI)
				{
					UKRuleItem myRuleItem = (UKRuleItem)Resources.UKRule.Find(token).DBItem;
					
					// A quick match sets both statuses to Quick, which skips the bottom-block
					// search below. The role rule is prefixed to the matched top rule.
					m_bottomRuleStatus = BottomRuleStatuses.Quick;
					m_topRuleStatus = TopRuleStatuses.Quick;
					
					m_topPattern = sR.ToString();
					MatchRoleFromRule(this, address, m_roleRule + myRuleItem.ToString(), false);
				}
				#endregion
			}
			
			// The bottom search runs only when there is no forced rule and no quick match.
			if (m_bottomRuleStatus != BottomRuleStatuses.Quick && string.IsNullOrWhiteSpace(forcedRule))
			{
				 
				// cc, dd and ee hold the line of the last postcode, post-town and county hit. zz
				// counts trigram and town hits, and found ends the scan at an address-end line.
				int cc = -1;
				int dd = -1;
				int ee = -1;
				int zz = 0;
				bool found = false;
				bool haveTryTown = false;
				 
				Sentence se = address.GetLastSentence() as Sentence;

				 
				for (int i = address.GetLastPartIndex(); !found && ((i > m_addressTopBlockStartLine) || ((address.GetLastPartIndex() == 0) && (i >= m_addressTopBlockStartLine))); i--)
				{
					 
					if (address.GetSentence(i) == null)
					{
						break;
					}
					 
					Word tryt = address.GetSentence(i).FirstWord as Word;
					se = address.GetSentence(i) as Sentence;
					bool doneQuote = tryt.LastChar == '\"';

					if (!(doneQuote))
					{
						se.PrepareTrigrams();
						tryt.SetFinalTrigrams();
						
						int chk = tryt.IsTrigramFormat();
						
						// Once a town-finder position sets haveTryTown, the line-type tests are
						// skipped for the lines above, until a later town word resets it.
						if (!haveTryTown)
						{
							if (chk > 0)
							{
								bool tryr = false;
								
								if (tryt.GetTrigramWord(chk) != null)
								{
									tryr = tryt.IsTFareRight() > 0;
								}
								else
								{
									bool nextIs = tryt.GetNextWord() != null;
									
									if (nextIs)
									{
										tryr = tryt.GetNextWord().IsTFareRight() > 0;
									}
								}

								// A trigram line followed by TFareRight counts only while zz is 0.
								// Because the scan moves upward, each hit moves the bottom start
								// to a higher line.
								bool doLook = (tryr && (zz == 0));
								
								if (doLook || !tryr)
								{
									m_addressBottomStartLine = i;
									zz++;
								}
							}
							
							else if (tryt.IsPostcode() > 0)
							{
								m_addressBottomStartLine = i;
								cc = i;
							}
							
							else if (tryt.IsPostTown() > 0)
							{
								m_addressBottomStartLine = i;
								dd = i;
							}
							
							else if (tryt.IsCounty() > 0)
							{
								m_addressBottomStartLine = i;
								ee = i;
							}
							
							else if (tryt.HasValidPostcode())
							{
								m_addressBottomStartLine = i;
							}
							
							else if (tryt.IsVat() > 0)
							{
								m_addressBottomStartLine = i;
							}
							
							else if (tryt.GetPreviousWord() == null && tryt.GetNextWord() == null && IsFindInDictionary(this, se, tryt, Resources.UKTownDictionary) > 0)
							{
								m_addressBottomStartLine = i;
								zz++;
							}
						}

						bool checkTown = (i != m_addressBottomStartLine && i > 0) || (i == 0 && address.GetLastPartIndex() == 0);

						if (checkTown)
						{
							int townMatch = (se.FirstWord as Word).IsTown();

							if (townMatch == 0)
							{
								townMatch = IsFindInDictionary(this, se, se.FirstWord as Word, Resources.UKTownDictionary);
							}

							foreach (Word w in se.Words())
							{
								if (townMatch > 0)
								{
									string townKey = w.GetTownKey(this).ToUpper();
									haveTryTown = false;

									if (Resources.UKTownFinder.ContainsKey(townKey))
									{
										UKTownFinderItem townItem = (UKTownFinderItem)Resources.UKTownFinder.Find(townKey).DBItem;
										string position = townItem.Position;

										// Two of the table positions make this line the bottom
										// start. A third only sets haveTryTown.
										if (position == StringTable.Lookup(26087) || position == StringTable.Lookup(26081))
										{
											m_addressBottomStartLine = i;
											zz++;
										}
										else if (position == StringTable.Lookup(26083))
										{
											haveTryTown = true;
										}
									}
								}
							}

							// An address-end line with no counted hits puts the bottom start on
							// the next line, capped at the last index, and stops the scan.
							if (zz == 0 && se.IsAddressEnd(this))
							{
								haveTryTown = true;
								m_addressBottomStartLine = i + 1 > address.GetLastPartIndex() ? i : i + 1;
								found = true;
							}
						}
					}
				}
				
				// The bottom-block scan also runs when the start came only from the
				// valid-postcode, VAT or trigram-without-count branches, since none of those set
				// cc, dd, ee, zz or found.
				bool thisCheck = m_addressBottomStartLine == -1 || ((zz == 0) && (cc == -1) && (dd == -1) && (ee == -1) && !found);
				bool foundBottom = false;
				
				#region // Look for bottom block matches
				if (thisCheck)
				{
					foundBottom = false;
					
					// Takes the lowest line, at or below the top block start, that has a trigram,
					// county or post-town word.
					for (int k = address.GetLastPartIndex(); k >= m_addressTopBlockStartLine && !foundBottom; k--)
					{

						Sentence p = address.GetSentence(k) as Sentence;
						
						if (p == null)
						{
							break;
						}

						Word s = p.FirstWord as Word;

						bool doneQuote = s.LastChar == '\"';

						if (!(doneQuote))
						{
							foreach (Word w in p.Words())
							{
								bool doBreak = w.IsTrigramFormat() > 0 || w.IsCounty() > 0 || w.IsPostTown() > 0;
								
								if (doBreak)
								{
									m_addressBottomStartLine = k;
									foundBottom = true;
									break;
								}
							}
						}
					}
				}
				#endregion
				
				thisCheck = !foundBottom && (m_addressBottomStartLine == -1 || ((zz == 0) && (cc == -1) && (dd == -1) && (ee == -1) && !found));
				
				#region // Look for middle block matches

				if (thisCheck)
				{

					// As a last resort the bottom block starts at the midpoint. A last index of 4
					// gives (4 + 1) / 2 = 2.5, which rounds to 3, and a last index of 1 or less
					// gives 1.
					double j3 = (address.GetLastPartIndex() + 1) / 2d;
					bool lp = address.GetLastPartIndex() > 1;
					
					if (lp)
					{
						m_addressBottomStartLine = (int)Math.Floor(j3 + 0.5);
					}
					
					else
					{
						m_addressBottomStartLine = 1;
					}
				}

				#endregion

				#region // Find all known matches

				// Starts after the role lines. Words above the bottom start, or all words when
				// there is no start or only one sentence, get the top-block tests first.
				for (j = tarrEnd + 1; j <= address.GetLastPartIndex(); j++)
				{

					Sentence p = address.GetSentence(j) as Sentence;

					if (p == null)
					{
						break;
					}

					Word s = p.FirstWord as Word;

					bool doneQuote = s.LastChar == '\"';

					if (!(doneQuote))
					{
						int ooo = 0;

						foreach (Word w in p.Words())
						{
							bool foundMatch = false;
							
							if ((j < m_addressBottomStartLine) || (m_addressBottomStartLine == -1) || (paraLength == 1))
							{
								foundMatch = true;

								if (w.IsName() > 0)
								{
								}
								else if (w.IsEmail() > 0)
								{
								}
								else if (w.IsMobileNumber() > 0)
								{
								}
								else if (w.IsWebFormats() > 0)
								{
								}
								else if (w.IsJobTitleDictionary() > 0)
								{
								}
								else if (w.IsDepartmentInformation() > 0)
								{
								}
								else if (w.IsBuilding() > 0)
								{
								}
								else if (w.IsFlat() > 0)
								{
								}
								else if (w.IsPostOffice() > 0)
								{
								}
								else if (w.IsCompany() > 0)
								{
								}
								else if (w.IsRoom() > 0)
								{
								}
								else if (w.IsPhoneNumber() > 0)
								{
								}
								else if (w.IsIndustrial() > 0)
								{
								}
								else if (w.IsCompanyEnding() > 0)
								{
								}
								else if (w.IsCourt() > 0)
								{
								}
								else if (w.IsTFareInKnown() > 0)
								{
								}
								else if ((ooo > 0) && (w.IsTFareRight() > 0))
								{
								}
								else if (w.IsBuilding() > 0)
								{
								}
								else if (w.IsTFareLeft() > 0)
								{
								}
								else if (w.IsUKCity() > 0)
								{
								}
								else if (w.IsHazard)
								{
								}
								else if (IsFindInDictionary(this, p, w, Resources.UKCareOfDictionary) > 0)
								{
								}
								else
								{
									foundMatch = false;
								}
							}

							// Words with no top-block hit, or on or below the bottom start, get
							// the bottom-block tests.
							if (!foundMatch)
							{

								{
									if (w.IsName() > 0)
									{
									}
									else if (w.IsUkComment() > 0)
									{
									}
									else if (w.IsFaxNumber() > 0)
									{
									}
									else if (w.IsNotToRule() > 0)
									{
									}
									else if (w.IsUKCity() > 0)
									{
									}
									else if (w.IsCountyOr() > 0)
									{
									}
									else if (w.IsTFareInKnown() > 0)
									{
									}
									else if ((ooo > 0) && (w.IsTFareRight() > 0))
									{
									}
									else if (w.IsZipToken() > 0)
									{
									}
									else if (w.IsPOBox() > 0)
									{
									}
									else if (w.IsZipFormat())
									{
									}
									else if (w.IsCountry() > 0)
									{
									}
									else if (IsFindInDictionary(this, p, w, SydaVan.Core.Burst.Address.Resources.Country) > 0)
									{
									}
									else
									{
										// An untagged word is tested as a number format before
										// TourettesLine, or when it returns -1, and as a postcode
										// part from that line on.
										if ((j < TourettesLine(this)) || TourettesLine(this) == -1)
										{
											w.IsNumberFormat();
										}
										else if (j >= TourettesLine(this))
										{
											w.IsPostcodePart();
										}
									}
								}
							}
							ooo += 1;
						}
					}
				}
				#endregion
				
				// forcedRule is empty here, and the flag passed is true only for a one-sentence
				// paragraph.
				MatchRoleFromRule(this, address, forcedRule, paraLength == 1);

			}

		}
		#endregion
	}
}
