namespace SydaVan.Core.Burst.Name
{
	using System;
	using System.Collections.Generic;
	using SydaVan.Core.Address.Burst;
	using SydaVan.Core.Address.Burst.Formatter;
	using SydaVan.Core.Burst;
	using SydaVan.Core.Burst.Address;
	using SydaVan.Core.Burst.Base;
	using SydaVan.Core.Burst.Resources;
	using SydaVan.Core.PAF.Indexes;

	public partial class Burst
	{
		private const string joinSeparator = " & ";

		public bool IsPossessive;

		public bool CapitaliseOutput;

		private List<List<Element>> ForenameGroups;

		private List<List<Element>> SurnameGroups;

		private List<List<Element>> TitleGroups;

		private List<List<Element>> HonourGroups;

		private List<List<Element>> AlternateGroups;

		private List<Element> GivenElements;

		private List<Element> PrefixElements;

		private List<Element> FirstElements;

		private List<Element> LastElements;

		private List<Element> OtherElements;

		private List<Word> hazardWords;

		private List<Burst.GenderStatus> genderStatuses;

		internal List<SocStatItem> SocialStatusItems;

		private List<Burst.MaritalStatus> MaritalStatuses;

		private List<TitleInformationItem> titleInformationItems;

		internal Sentence sentence;

		private Styling styleStore;

		private StyledName SalutationResult;

		private StyledName TalkResult;

		private StyledName fullForenamesCache;

		private StyledName fullForenameCache;

		private StyledName fullForenameInitialCache;

		private StyledName cachedName;

		private StyledName AffixResult;

		/// <summary>
		/// Returns the current person's entry from ForenameGroups. Any exception, such as an index
		/// past the end or an unset list, yields null instead of throwing.
		/// </summary>
		public List<Element> Titles { get { try { return ForenameGroups[CurrentIndex]; } catch { return null; } } }
		/// <summary>
		/// Returns the current person's entry from SurnameGroups, or null on any failure.
		/// </summary>
		public List<Element> Forenames { get { try { return SurnameGroups[CurrentIndex]; } catch { return null; } } }
		/// <summary>
		/// Returns the current person's entry from TitleGroups, or null on any failure.
		/// </summary>
		public List<Element> Initials { get { try { return TitleGroups[CurrentIndex]; } catch { return null; } } }
		/// <summary>
		/// Returns the current person's entry from HonourGroups, or null on any failure.
		/// </summary>
		public List<Element> Surnames { get { try { return HonourGroups[CurrentIndex]; } catch { return null; } } }
		/// <summary>
		/// Returns the current person's entry from AlternateGroups, or null on any failure.
		/// </summary>
		public List<Element> Affixes { get { try { return AlternateGroups[CurrentIndex]; } catch { return null; } } }

		/// <summary>
		/// Gets/Sets the territory prep.
		/// </summary>
		/// <value>The territory prep.</value>
		public Element TerritoryPrep
		{
			get
			{
				// Null when the current person has no slot yet. With 2 entries, person 1 gets an
				// entry and person 2 gets null.
				return CurrentIndex + 1 <= FirstElements.Count ? FirstElements[CurrentIndex] : null;
			}
			set
			{
				// When the current person has no slot, the list is padded with null entries up to
				// it and the value is appended there; otherwise it replaces the existing slot.
				if (FirstElements.Count - 1 < CurrentIndex)
				{
					while (FirstElements.Count < CurrentIndex)
						FirstElements.Add(null);
					FirstElements.Add(value);
				}
				else
				{
					FirstElements[CurrentIndex] = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the territory.
		/// </summary>
		/// <value>The territory.</value>
		public Element Territory
		{
			get
			{
				// Null when the current person has no slot yet.
				return CurrentIndex + 1 <= LastElements.Count ? LastElements[CurrentIndex] : null;
			}
			set
			{
				if (LastElements.Count - 1 < CurrentIndex)
				{
					while (LastElements.Count < CurrentIndex)
						LastElements.Add(null);
					LastElements.Add(value);
				}
				else
				{
					LastElements[CurrentIndex] = value;
				}
			}
		}

		/// <summary>
		/// Gets/Sets the generation.
		/// </summary>
		/// <value>The generation.</value>
		public Element Generation
		{
			get
			{
				// Null when the current person has no slot yet.
				return CurrentIndex + 1 <= OtherElements.Count ? OtherElements[CurrentIndex] : null;
			}
			set
			{
				if (OtherElements.Count - 1 < CurrentIndex)
				{
					OtherElements.Add(value);
				}
				else
				{
					OtherElements[CurrentIndex] = value;
				}
			}
		}

		public Sentence Sentence
		{
			get
			{
				return sentence;
			}
		}

        public int People
        {
            get
            {
                return SlashCount;
            }
        }

		/// <summary>
		/// Gets/Sets the person.
		/// </summary>
		/// <value>The person.</value>
		public int Person
		{
			get
			{
				return CurrentIndex;
			}
			set
			{
				// Valid persons run from 0 to People - 1. With no people, every value throws.
				if (value >= 0 && value < SlashCount)
				{
					CurrentIndex = value;
				}
				else
				{
					throw new ArgumentOutOfRangeException(PayloadLoader.GetString(54023), PayloadLoader.GetString(53960));
				}
			}
		}

		public Styling Style
		{
			get
			{
				return styleStore;
			}
			set
			{
				styleStore = value;
			}
		}

		/// <summary>
		/// Gets the social status.
		/// </summary>
		/// <value>The social status.</value>
		public string SocialStatus
		{
			get
			{
				// Null when no social status item exists for the current person.
				return CurrentIndex < SocialStatusItems.Count ? SocialStatusItems[CurrentIndex].Status : null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance has hazards.
		/// </summary>
		/// <value><c>true</c> if this instance has hazards; otherwise, <c>false</c>.</value>
		public bool HazardsPresent
		{
			get
			{
				return hazardWords.Count > 0 ? true : false;
			}
		}

		/// <summary>
		/// Gets the hazards.
		/// </summary>
		/// <value>The hazards.</value>
		public List<Word> Hazards
		{
			get
			{
				// Returns the live list, so callers' changes affect HazardsPresent.
				return hazardWords;
			}
		}
	}
}
