/*
 * Holds the per-person details of a parsed name: the constructors turn a free-text string, a
 * sentence or separate title, forename, surname and affix parts into one Sentence and pass it to
 * ProcessSentence, and the getters then format the stored results. Gender, marital status and
 * title information are all read at PersonIndex, the shared cursor that selects the current
 * person. Each public getter first tries the NameFormatter overload of GetName and falls back to
 * the stored values only when that yields nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
	public partial class Burst
	{
		public GenderStatus Gender => GenderStatuses[PersonIndex];

		public MaritalStatus Marital => MaritalStatuses[PersonIndex];

		/// <summary>
		/// Yields null instead of throwing when PersonIndex is past the end of titleItems, as with
		/// an empty list.
		/// </summary>
		internal TitleInformationItem CurrentTitleInformation
		{
			get
			{
				if (PersonIndex < titleItems.Count)
				{
					return titleItems[PersonIndex];
				}
				return null;
			}
		}

		private int FirstPersonIndex = 1;

		private int PersonIndex = 0;

		public Burst(Styling style)
		{
			// Each status list starts with one Unknown entry, so Gender and Marital can be read at
			// PersonIndex 0 before any sentence is processed.
			GenderStatuses = new List<GenderStatus>();
			GenderStatuses.Add(GenderStatus.Unknown);
			MaritalStatuses = new List<MaritalStatus>();
			MaritalStatuses.Add(MaritalStatus.Unknown);
			DisplayStyle = style;
			titleItems = new List<TitleInformationItem>();
			UseAlternateForm = false;
			CapitalOnly = false;
			SocialStatusItems = new List<SocStatItem>();
			Words = new List<Word>();
		}

		public Burst(Sentence s, Styling style)
			: this(s, style, null)
		{
		}

		public Burst(Sentence s, Styling style, string rule)
			: this(style)
		{
			ProcessSentence(s, rule);
		}

		public Burst(string person, Styling style)
			: this(person, style, null)
		{
		}

		public Burst(string person, Styling style, string rule)
			: this(style)
		{
			Sentence sentence = new Sentence(person, Resources.Split, Word.ShallowCopy(), Resources.SplitAttached);
			ProcessSentence(sentence, rule);
		}

		public Burst(string Title, string Forename, string Surname, string Affix, Styling style)
			: this(style)
		{
			// Null parts become empty strings, so the Length checks below cannot throw on them.
			Title = Title == null ? "" : Title.Trim();
			Forename = Forename == null ? "" : Forename.Trim();
			Surname = Surname == null ? "" : Surname.Trim();
			Sentence s = new Sentence(Title, Forename, Surname, Affix, Resources.Split, Word.ShallowCopy(), Resources.SplitAttached);
			s.useDictionary = true;
			// Skips the dictionary when the name is too thin or irregular for it. For example,
			// Title "", Forename "" and Surname "Smith" makes the first test true, so the sentence
			// is processed once with useDictionary false.
			bool withoutDictionary = (Title.Length == 0 && Forename.Length == 0)
				|| Surname.Length == 0
				|| s.nZeroForenames > 0
				|| s.nZeroSurnames > 0
				|| (s.nForenames > 0 && VerifyProportion(s))
				|| s.containsHazard;
			if (withoutDictionary)
			{
				s.useDictionary = false;
				ProcessSentence(s, null);
				return;
			}
			ProcessSentence(s, null);
			// When the dictionary pass leaves no rule on the sentence, it is processed a second
			// time without the dictionary.
			if (s.rule == null)
			{
				s.useDictionary = false;
				ProcessSentence(s, null);
			}
		}

		public string GetMissingNameElements()
		{
			string result;
			// Zero or one named person gives the same result as two or more persons whose first
			// two forename, given-name and affix collections are all non-empty. Any other case
			// gives the second lookup.
			if (CountNamedPersons() == 0 || CountNamedPersons() == 1)
			{
				result = StringTable.Lookup(24688);
			}
			else if (CountNamedPersons() >= 2
				&& ForenameElements[0].Count > 0
				&& ForenameElements[1].Count > 0
				&& GivenNameGroups[0].Count > 0
				&& GivenNameGroups[1].Count > 0
				&& AffixElements[0].Count > 0
				&& AffixElements[1].Count > 0)
			{
				result = StringTable.Lookup(24688);
			}
			else
			{
				result = StringTable.Lookup(24611);
			}
			return result;
		}

		public string GetGender(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int num = 0;
			string title;
			// Any person index of FirstPersonIndex (1) or above returns null at once, so only the
			// default -1 and 0 reach the formatter.
			if (person >= FirstPersonIndex)
			{
				title = null;
			}
			else
			{
				title = GetName(style, person, StringTable.Lookup(25085), new NameFormatter(GetGender), ref num, false);
				if (string.IsNullOrEmpty(title))
				{
					// Falls back to the enum name of the current person's gender status.
					GenderStatus gender = GenderStatuses[PersonIndex];
					title = gender.ToString();
				}
			}
			return title;
		}

		public string GetMarital(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int num = 0;
			string name;
			if (person >= FirstPersonIndex)
			{
				name = null;
			}
			else
			{
				name = GetName(style, person, StringTable.Lookup(24987), new NameFormatter(GetMarital), ref num, false);
				if (string.IsNullOrEmpty(name))
				{
					MaritalStatus maritalStatus = MaritalStatuses[PersonIndex];
					name = maritalStatus.ToString();
				}
			}
			return name;
		}

		public string GetSocial(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int num = 0;
			string text;
			if (person >= FirstPersonIndex)
			{
				text = null;
			}
			else
			{
				text = GetName(style, person, StringTable.Lookup(24904), new NameFormatter(GetSocial), ref num, false);
				if (string.IsNullOrEmpty(text))
				{
					// When the formatter yields nothing, the stored social status items are
					// formatted instead.
					text = FormatSocialStatus();
				}
			}
			return text;
		}

		public string GetName(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int num = 0;
			if (person >= FirstPersonIndex)
			{
				return null;
			}
			string name = GetName(style, person, null, new NameFormatter(GetName), ref num, false);
			if (!string.IsNullOrEmpty(name))
			{
				return name;
			}
			// Only AsSupplied and the two Cleansed casings produce text here. Any other casing
			// sets PersonIndex to num and returns null.
			switch (style.Casing)
			{
			case Styling.CasingType.AsSupplied:
				return sentence.ToAsSuppliedString();
			case Styling.CasingType.CleansedUpper:
			case Styling.CasingType.CleansedNatural:
				break;
			default:
				// num was passed by ref to the formatter overload, so this sets PersonIndex to
				// whatever value that call left in it.
				PersonIndex = num;
				return null;
			}
			StringBuilder val = new StringBuilder(50);
			if (CapitalOnly)
			{
				val.Append(style.Casing == Styling.CasingType.CleansedNatural ? StringTable.Lookup(24870) : StringTable.Lookup(24857));
			}
			if (UseAlternateForm)
			{
				val.Append(StringTable.Lookup(24867));
			}
			// Parts are appended in a fixed order: forenames, surnames, affixes, title, leading
			// name, then connections. Each part is followed by the same separator lookup, and
			// empty parts are left out.
			if (CurrentForenames.Count > 0)
			{
				val.Append(FormatForenames(style, PersonIndex, null) + StringTable.Lookup(24872));
			}
			if (CurrentSurnames.Count > 0)
			{
				val.Append(FormatSurnames(style, PersonIndex, null) + StringTable.Lookup(24872));
			}
			if (CurrentAffixes.Count > 0)
			{
				val.Append(FormatAffixes(style, PersonIndex, null) + StringTable.Lookup(24872));
			}
			string title = FormatTitle(style);
			if (title != null)
			{
				val.Append(title + StringTable.Lookup(24872));
			}
			string leading = FormatLeadingName(style);
			if (leading != null)
			{
				val.Append(leading + StringTable.Lookup(24872));
			}
			if (CurrentConnections.Count > 0)
			{
				val.Append(FormatConnections(style, style.DropMillitaryConnections) + StringTable.Lookup(24872));
			}
			// Trims spaces from the built text, such as a trailing separator that ends in a space.
			TrimBuilder(ref val, ' ');
			PersonIndex = num;
			// The replacement is returned only when the built text is empty and a replacement was
			// supplied. Otherwise the result may be an empty string.
			if (val.Length > 0 || emptyStringReplacement == null)
			{
				return val.ToString();
			}
			return emptyStringReplacement;
		}
	}
}
