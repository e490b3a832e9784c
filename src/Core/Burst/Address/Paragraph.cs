/*
 * Holds one address, works out its destination country and tidies its words.
 * ResolveCountrySelection tries a fixed sequence of tests and stops at the first that succeeds.
 * The tests alternate between credential levels 1 to 3 of the default country and dictionary
 * matches on the last lines: country names, then dependencies, then trace elements and postcodes,
 * then country names on earlier lines. Failing all of them, it falls back to the default country.
 * The tier reached is recorded, and whichever of the matched dictionary item and the Country
 * object is still empty is derived from the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address
{
	public partial class Paragraph : Base.Paragraph
	{
		/// <summary>
		/// Listed in the order ResolveCountrySelection tries the tiers; the value stays Undefined
		/// until that method runs.
		/// </summary>
		public enum CountrySelectionTier
		{
			Undefined,
			Level1Credentials,
			CountryInLastLine,
			Level2Credentials,
			CountryInPenultimateLine,
			Level3Credentials,
			DependencyLastLine,
			DependencyPenultimateLine,
			TraceElement,
			EmbeddedCountry,
			DefaultCountry
		}

		private Country m_defaultCountry;
		/// <summary>
		/// Set directly by the default-country tiers; otherwise derived from m_foundCountry at the
		/// end of ResolveCountrySelection.
		/// </summary>
		private Country m_destinationCountry;
		private CountryItem m_foundCountry;
		private CountrySelectionTier m_countrySelectionReason = CountrySelectionTier.Undefined;
		public CountrySelectionTier CountrySelectionReason
		{
			get => m_countrySelectionReason;
			set => m_countrySelectionReason = value;
		}
		
		public string CountryName
		{
			// Reads the item set by ResolveCountrySelection, so it needs that call first.
			get => m_foundCountry.EnglishName;
		}

		public Country CountryObject
		{
			get => m_destinationCountry;
		}

		public CountrySelectionTier GetCountrySelectionReason() => m_countrySelectionReason;

		/// <summary>
		/// The address lines.
		/// </summary>
		public List<Sentence> GetCompletePartString() => Sentences.Cast<Sentence>().ToList();

		/// <summary>
		/// Only delegates to RemoveNonAddressWords.
		/// </summary>
		internal void TransferAdditionalItemsToCountryElementBag() => RemoveNonAddressWords();
		
		private Base.Sentence.HazardStatuses m_hazardStatus = Base.Sentence.HazardStatuses.NotChecked;
		public Base.Sentence.HazardStatuses HazardStatus
		{
			get => m_hazardStatus;
		}

		/// <summary>
		/// The default country is kept for the credential tiers and the final fallback of
		/// ResolveCountrySelection.
		/// </summary>
		public Paragraph(string paragraph, string LineSplit, Set secondarySplit, Set split, Set keep, Set attached, Country defaultCountry)
			: base(paragraph, LineSplit, secondarySplit, split, keep, attached, ParagraphType.Address)
		{
			m_defaultCountry = defaultCountry;
		}

		/// <summary>
		/// Works through at most maxLines lines starting at startLine. It cuts each word longer
		/// than minLength that satisfies pred at the length of its matched dictionary value, and
		/// returns the number of cuts made.
		/// </summary>
		public int SplitWordsOn(Predicate<Word> pred, int maxLines = 2, int startLine = 0, int minLength = 5)
		{
			int count = 0;
			int lineCount = 0;
			int currentLine = startLine;
			while(currentLine < (Lines.Count))
			{
				Sentence s = this[currentLine];
				Word w = s.FirstWord, n = w;
				while(n != null)
				{
					if(n.Length > minLength && pred(n))
					{
						int i = n.GetMatch().BaseDBItem.Value.Length;
						n.Split<Word>(i);
						count++;
					}
					n = n.Next;
				}
				if((++lineCount) >= (maxLines)) break;
				currentLine++;
			}
			return count;
		}
		
		/// <summary>
		/// Trace elements are searched on every line, from index LineCount down to 0. Trace
		/// postcodes are searched only on indices LineCount, LineCount-1 and LineCount-2.
		/// </summary>
		private CountryItem _checkTraceElement(Base.Paragraph a)
		{
			for(int i = a.LineCount; i >= 0; --i)
			{
				CountryItem match = _getMatch(a, i, Resources.countryTraceElements, false);
				if(match != null)
				{
					return match;
				}
			}
			for(int j = a.LineCount; j >= 0 && j >= a.LineCount - 2; --j)
			{
				CountryItem match = _getMatch(a, j, Resources.countryTracePostcodes, false);
				if(match != null)
				{
					return match;
				}
			}
			return null;
		}

		/// <summary>
		/// Only the first word's attempt decides the result when rethrow is false. The match must
		/// then span the whole line (i equals the word count), or null is returned. When rethrow is
		/// true, the first word giving a nonzero match wins.
		/// </summary>
		private CountryItem _getMatch(Base.Paragraph a, int l, ResourceDictionary c, bool rethrow)
		{
			DictionaryDBItem item = null;
			int i = 0;
			// Callers pass LineCount-1 or LineCount-2, which can fall below zero on short
			// addresses.
			if(l < 0 || a.Lines.Count == 0)
				return null;

			Base.Sentence.GetMatchPreProcess d = (c.DictionaryType != DictionaryType.UKCountryTracePostcode) ? new Base.Sentence.GetMatchPreProcess(Functions.DoNothing) : new Base.Sentence.GetMatchPreProcess(Functions.FilterNumericPatterns);
			foreach(Base.Word j in a[l])
			{
				i = a[l].GetMatch(j, c, ref item, null, d);
				if(!rethrow && i != a[l].Count)
					return null;
				if(!rethrow || i > 0)
				{
					if(c.DictionaryType == DictionaryType.UKCountryTraceElement || c.DictionaryType == DictionaryType.UKCountryTracePostcode)
						return (CountryItem)Resources.Country[((CountryTraceElementItem)item).CountryNumber.ToUpper()];
					return (CountryItem)item;
				}
			}
			return null;
		}

		internal void ResolveCountrySelection()
		{
			CountryItem t = null;
			if(m_defaultCountry.MeetsCredentialLevel(1, this))
			{
				m_destinationCountry = m_defaultCountry;
				m_countrySelectionReason = CountrySelectionTier.Level1Credentials;
			}
			else
			{
				// Here rethrow is true, so a country name may sit anywhere in the line. The
				// dependency lookups below instead require a whole-line match.
				t = _getMatch(this, LineCount, Resources.countriesEnglish, true);
				if(t != null)
				{
					m_foundCountry = t;
					m_countrySelectionReason = CountrySelectionTier.CountryInLastLine;
				}
				else if(m_defaultCountry.MeetsCredentialLevel(2, this))
				{
					m_destinationCountry = m_defaultCountry;
					m_countrySelectionReason = CountrySelectionTier.Level2Credentials;
				}
				else
				{
					t = _getMatch(this, LineCount - 1, Resources.countriesEnglish, true);
					// With LineCount equal to 1, a penultimate-line hit is ignored and the ladder
					// moves on to credential level 3.
					if(t != null && LineCount != 1)
					{
						m_foundCountry = t;
						m_countrySelectionReason = CountrySelectionTier.CountryInPenultimateLine;
					}
					else if(m_defaultCountry.MeetsCredentialLevel(3, this))
					{
						m_destinationCountry = m_defaultCountry;
						m_countrySelectionReason = CountrySelectionTier.Level3Credentials;
					}
					else
					{
						t = _getMatch(this, LineCount, Resources.countryDependencies, false);
						if(t != null)
						{
							m_foundCountry = t;
							m_countrySelectionReason = CountrySelectionTier.DependencyLastLine;
						}
						else
						{
							t = _getMatch(this, LineCount - 1, Resources.countryDependencies, false);
							if(t != null)
							{
								m_foundCountry = t;
								m_countrySelectionReason = CountrySelectionTier.DependencyPenultimateLine;
							}
							else
							{
								t = _checkTraceElement(this);
								if(t != null)
								{
									m_foundCountry = t;
									m_countrySelectionReason = CountrySelectionTier.TraceElement;
								}
								else
								{
									// The remaining earlier lines are scanned from the bottom up.
									// When LineCount is below 2 the loop does not run, and t is
									// still null from the trace check.
									for(int i = LineCount - 2; i >= 0; --i)
									{
										t = _getMatch(this, i, Resources.countriesEnglish, true);
										if(t != null)
										{
											m_foundCountry = t;
											m_countrySelectionReason = CountrySelectionTier.EmbeddedCountry;
											break;
										}
									}
									if(t == null)
									{
										m_destinationCountry = m_defaultCountry;
										m_countrySelectionReason = CountrySelectionTier.DefaultCountry;
									}
								}
							}
						}
					}
				}
			}

			// Default-country tiers set only the Country object, and match tiers set only the
			// item; these two steps fill in the other one.
			if(m_foundCountry == null && m_destinationCountry != null)
			{
				m_foundCountry = (CountryItem)Resources.countriesEnglish[m_destinationCountry.EnglishName];
			}

			if(m_destinationCountry == null && m_foundCountry != null)
			{
				m_destinationCountry = _getMatchedCountry(m_foundCountry);
			}
		}

		/// <summary>
		/// Returns the default country when English names agree. Two country codes from the string
		/// table map to the UK base country; any other code gets a new default-culture Country.
		/// </summary>
		private Country _getMatchedCountry(CountryItem c)
		{
			if(c.EnglishName == m_defaultCountry.EnglishName)
			{
				return m_defaultCountry;
			}
			string n = c.CountryCode;
			Country r;
			if(n == StringTable.Lookup(25544))
			{
				r = UK_Culture.UK.UKCountry.GetBaseCountry();
			}
			else if(n == StringTable.Lookup(25547))
			{
				r = UK_Culture.UK.UKCountry.GetBaseCountry();
			}
			else
			{
				r = new Default_Culture.Country();
			}
			return r;
		}
		
		/// <summary>
		/// A positive total sets Found and zero sets NoneFound; until this runs, HazardStatus stays
		/// NotChecked.
		/// </summary>
		internal int CountHazardousSentences()
		{
			int k = 0;
			foreach(Sentence sent in this)
			{
				k += sent.CheckForDataHazards(null);
			}
			if(k > 0)
			{
				m_hazardStatus = Base.Sentence.HazardStatuses.Found;
			}
			else
			{
				m_hazardStatus = Base.Sentence.HazardStatuses.NoneFound;
			}
			return k;
		}

		/// <summary>
		/// Clears hazards sentence by sentence but leaves m_hazardStatus unchanged.
		/// </summary>
		internal void ProcessSentences()
		{
			foreach(Sentence s in this)
			{
				s.ClearDataHazards(null);
			}
		}

		internal void RemoveNonAddressWords()
		{
			foreach(Sentence s in this)
			{
				foreach(Word w in s)
				{
					// Only words longer than one character are dropped when punctuation removal
					// leaves nothing, so ".." goes but "." stays.
					if(w.Length > 1 && Functions.DropChars(w.Text, Resources.PunctuationsSet, null) == "")
					{
						w.Remove();
					}
				}
				// A sentence emptied by this removal is itself removed.
				if(s.Count == 0)
				{
					s.Remove();
				}
			}
		}
	}
}
