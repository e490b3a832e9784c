/*
 * Builds a parsed name record from a Sentence, a raw string, or separate title, forename, surname
 * and affix parts, then returns gender, marital, social and name text for a person. Every
 * constructor chains to the Styling one, which seeds the gender and marital lists with one Unknown
 * entry so index 0 can always be read. Each getter first asks GetPersonField for a styled field
 * and falls back to the record's own values when that is null or empty. CurrentIndex picks the
 * entry that Gender, Marital and CurrentTitle read, and GetName can overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
	public partial class Burst
	{
		/// <summary>
		/// Upper bound for the person argument of the getters: any person index at or above it
		/// makes them return null, so with the initial 1 only -1 and 0 get through.
		/// </summary>
		private Int32 SlashCount = 1;
		/// <summary>
		/// Must stay below the counts of genderStatuses and MaritalStatuses, which each start with
		/// a single entry.
		/// </summary>
		private Int32 CurrentIndex = 0;

		/// <summary>
		/// Gets the gender of the individual
		/// </summary>
		public GenderStatus Gender
		{
			get { return genderStatuses[CurrentIndex]; }
		}

		/// <summary>
		/// Gets the marital status of the individual
		/// </summary>
		public MaritalStatus Marital
		{
			get { return MaritalStatuses[CurrentIndex]; }
		}

		/// <summary>
		/// The title information of the individual
		/// </summary>
		internal TitleInformationItem CurrentTitle
		{
			// Unlike Gender and Marital, this returns null instead of indexing past the end, since
			// the title list starts empty.
			get { return (CurrentIndex < titleInformationItems.Count) ? titleInformationItems[CurrentIndex] : null; }
		}

		public Burst(Styling style)
		{
			// Seeding Unknown keeps index 0 valid before any parse adds entries.
			genderStatuses = new List<GenderStatus>();
			genderStatuses.Add(GenderStatus.Unknown);
			MaritalStatuses = new List<MaritalStatus>();
			MaritalStatuses.Add(MaritalStatus.Unknown);
			styleStore = style;
			titleInformationItems = new List<TitleInformationItem>();
			IsPossessive = false;
			CapitaliseOutput = false;
			SocialStatusItems = new List<SocStatItem>();
			hazardWords = new List<Word>();
		}

		public Burst(Sentence s, Styling style)
			: this(s, style, null)
		{
		}

		public Burst(Sentence s, Styling style, String rule)
			: this(style)
		{
			ParseSentence(s, rule);
		}

		public Burst(String person, Styling style)
			: this(person, style, null)
		{
		}

	    public Burst(String person, Styling style, String rule)
			: this(style)
		{
			// The raw string is first tokenised into a Sentence, then parsed the same way as the
			// Sentence constructors.
			Sentence s = ScribeProcessor.ProcessSentence(person, new RomanCharacterHelper(), new UTF24HelpCharHelper(),
				new UTF24HelpCharHelper());
			ParseSentence(s, rule);
		}

		public Burst(String Title, String Forename, String Surname, String Affix, Styling style)
			: this(style)
		{
			// Trimming happens before the length checks below, so whitespace-only parts count as
			// empty.
			Title = Title.Trim();
			Forename = Forename.Trim();
			Surname = Surname.Trim();

			var s = ScribeProcessor.ProcessSentence(Title, Forename, Surname, Affix, new RomanCharacterHelper(),
				new UTF24HelpCharHelper(),
				new UTF24HelpCharHelper());
			s.isFlagged = true;
			// Clear the flag and parse plainly if title and forename are both empty, surname is
			// empty, the sentence already holds first names or surnames, a title passes
			// AllowCountyInTitle, or s.flagged is set; otherwise parse with the flag still set.
			if ((Title.Length == 0 && Forename.Length == 0) || Surname.Length == 0 || s.GetFirstNameCount() > 0 || s.GetSurnameCount() > 0 ||
				(s.GetTitleCount1() > 0 && AllowCountyInTitle(s)) ||
				s.flagged)
			{
				s.isFlagged = false;
				ParseSentence(s, null);
			}
			else
			{
				ParseSentence(s, null);

				// When the flagged parse matched no rule, the same sentence is parsed again
				// unflagged.
				if (s.rule == null)
				{
					s.isFlagged = false;
					ParseSentence(s, null);
				}
			}
		}

		public string GetMissingNameElements()
		{
		    // Zero or one name gives "(1/2)", as do two or more names whose first two forename,
		    // surname and honour groups are all non-empty; anything else gives "(2/2)". The
		    // NameCount >= 2 test guards the [0] and [1] indexing.
		    if (NameCount == 0 || NameCount == 1)
		    {
		        return "(1/2)";
		    }

		    if (NameCount >= 2 &&
		        ForenameGroups[0].Count > 0 && ForenameGroups[1].Count > 0 &&
		        SurnameGroups[0].Count > 0 && SurnameGroups[1].Count > 0 &&
		        HonourGroups[0].Count > 0 && HonourGroups[1].Count > 0)
		    {
		        return "(1/2)";
		    }

			return "(2/2)";
		}

		public String GetGender(Styling style, Int32 person = -1, String emptyStringReplacement = null)
		{
			if (person >= SlashCount)
				return null;

			Int32 styleCasing = 0;
			// GetPersonField receives this method as a callback and a ref casing value; an empty
			// result falls back to the Gender property at CurrentIndex.
			String genderString = GetPersonField(style, person, "GENDER", GetGender, ref styleCasing, false);

			String result;
			if (String.IsNullOrEmpty(genderString))
			{
				result = Gender.ToString();
			}
			else
			{
				result = genderString;
			}
			return result;
		}

		public String GetMarital(Styling style, Int32 person = -1, String emptyStringReplacement = null)
		{
			if (person >= SlashCount)
				return null;

			Int32 styleCasing = 0;
			String result;
			String maritalString = GetPersonField(style, person, "MARITAL", GetMarital, ref styleCasing, false);
			if (String.IsNullOrEmpty(maritalString))
			{
				result = Marital.ToString();
			}
			else
			{
				result = maritalString;
			}
			return result;
		}

		public String GetSocial(Styling style, Int32 person = -1, String emptyStringReplacement = null)
		{
			if (person >= SlashCount)
				return null;

			Int32 styleCasing = 0;
			String result;
			String socialString = GetPersonField(style, person, "SOCIAL", GetSocial, ref styleCasing, false);
			if (String.IsNullOrEmpty(socialString))
			{
				// With no styled field, the text comes from socialStatus().
				result = socialStatus();
			}
			else
			{
				result = socialString;
			}
			return result;
		}

		public string GetName(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			if (person >= SlashCount)
				return null;

			Int32 styleCasing = 0;
			String result;
			String nameString = GetPersonField(style, person, null, GetName, ref styleCasing, false);
			if (String.IsNullOrEmpty(nameString))
			{
				// With no styled name the casing decides: AsSupplied returns the original text,
				// the two cleansed types rebuild the name from parts, and any other type gives
				// null.
				Styling.CasingType casingChoice = style.Casing;
				switch (casingChoice)
				{
					case Styling.CasingType.AsSupplied:
						result = sentence.OriginalName;
						break;

					case Styling.CasingType.CleansedUpper:
					case Styling.CasingType.CleansedNatural:
						StringBuilder sb = new StringBuilder(50);

						// Parts go in a fixed order: Co or CO by casing, FAO, forenames, middle
						// names, surnames, surname, second surname, then military elements, each
						// passed through RemoveWhiteSpace.
						if (CapitaliseOutput) Ext.AppendWithComma(sb, (style.Casing == Styling.CasingType.CleansedNatural) ? "Co" : "CO");
						if (IsPossessive) Ext.AppendWithComma(sb, "FAO");
						if (getNames().Count() > 0) Ext.AppendWithComma(sb, getFullNames(style, CurrentIndex, null).RemoveWhiteSpace(" "));
						if (getMiddleNames().Count() > 0) Ext.AppendWithComma(sb, getFullMiddleNames(style, CurrentIndex, null).RemoveWhiteSpace(" "));
						if (getSurnames().Count() > 0) Ext.AppendWithComma(sb, getFullSurnames(style, CurrentIndex, null).RemoveWhiteSpace(" "));
						String surname = getSurname(style);
						if (surname != null) Ext.AppendWithComma(sb, surname.RemoveWhiteSpace(" "));
						String surname2 = getSurname2(style);
						if (surname2 != null) Ext.AppendWithComma(sb, surname2.RemoveWhiteSpace(" "));
						if (getMilitaryElements().Count() > 0) Ext.AppendWithComma(sb, getMilitaryElements(style, style.DropMillitaryConnections).RemoveWhiteSpace(" "));
						Ext.RemoveTrailing(ref sb, ' ');
						// Whatever GetPersonField left in styleCasing, or 0 if untouched, becomes
						// CurrentIndex for later Gender, Marital and CurrentTitle reads.
						CurrentIndex = styleCasing;

						// An empty build returns the replacement only when one is given: with no
						// parts, "N/A" gives "N/A" and null gives an empty string.
						if (sb.Length > 0 || emptyStringReplacement == null)
							result = sb.ToString();
						else
							result = emptyStringReplacement;

						break;

					default:
						CurrentIndex = styleCasing;
						result = null;
						break;
				}
			}
			else
			{
				result = nameString;
			}

			return result;
		}
	}
}
