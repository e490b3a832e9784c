using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
	public partial class Burst
	{
		/// <summary>
		/// Puts the names of the first two persons together for a joint salutation, otherwise selects the given person.
		/// </summary>
		/// <param name="style">Appearance style attributes.</param>
		/// <param name="person">a specific person number or -1 for the current preselected name item.</param>
		/// <param name="emptyStringReplacement">Text handed on for a person without this name part.</param>
		/// <param name="getName">Gets the name part of a single person.</param>
		/// <param name="savedPersonIndex">The person index in use before the call.</param>
		/// <param name="immediateSurnameOnly">Give a name shared by both persons only once.</param>
		/// <returns>The joint name, or null when a single person is to be put together.</returns>
		private string FormatName(Styling style, int person, string emptyStringReplacement, NameFormatter getName, out int savedPersonIndex, bool immediateSurnameOnly = false)
		{
			string first, second;

			savedPersonIndex = PersonIndex;
			// A joint name is built only when the style asks for it, more than one person was
			// parsed and no person was named. The recursive calls for persons 0 and 1 then fall
			// through to the single-person branch, so the recursion stops.
			if ((style.SalutationStyle == Styling.SalutationAndTalkStyleType.Joint) && (FirstPersonIndex > 1) && (person == -1))
			{
				first = getName(style, 0, emptyStringReplacement);
				second = getName(style, 1, emptyStringReplacement);
				// With immediateSurnameOnly, a surname shared by both people is given once, e.g.
				// "Smith" and "Smith" give "Smith", while "Smith" and "Jones" are joined with the
				// separator text between them.
				string jointName = (!immediateSurnameOnly || first != second) ? first + StringTable.Lookup(25212) + second : first;
				PersonIndex = savedPersonIndex;
				return jointName;
			}
			if (person != -1)
				PersonIndex = person;
			// Null tells the caller to build a single person's name itself. PersonIndex has then
			// been moved to the requested person, and the caller must put back savedPersonIndex.
			return null;
		}


		/// <summary>
		/// Get the Forenam Initials with appropriate punctuation  e.g."Dr A. B. C."
		/// </summary>
		/// <param name="person">a specific person number to put the name together for or -1 to select the current preselected name item.</param>
		/// <param name="style">Appearance style attributes.</param>
		/// <param name="emptyStringReplacement"></param>
		/// <returns></returns>
		public string GetForenameInitial(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int savedPersonIndex;
			// A person number at or beyond FirstPersonIndex is out of range and gives null.
			if (person >= FirstPersonIndex)
				return null;
			string s = FormatName(style, person, StringTable.Lookup(25208), new NameFormatter(GetForenameInitial), out savedPersonIndex);
			if (!string.IsNullOrEmpty(s)) return s;
			string initial;
			if (AllForenames.Count > 0)
				initial = style.Dictionary.Lookup(AllForenames[0], DictionaryType.None, style)[0].ToString();
			else
				initial = emptyStringReplacement;
			// This restores the person index that FormatName may have changed.
			PersonIndex = savedPersonIndex;
			return initial;
		}

		/// <summary>
		/// Get the Surname with appropriate punctuation e.g. "Mr S. Smith-Jones.".
		/// </summary>
		/// <param name="person">a specific person number to put the name together for or -1 to select the current preselected name item.</param>
		/// <param name="style">Appearance style attributes.</param>
		/// <param name="emptyStringReplacement"></param>
		/// <returns></returns>
		public string GetSurname(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			int savedPersonIndex;
			if (person >= FirstPersonIndex)
				return null;
			string s = FormatName(style, person, StringTable.Lookup(25094), new NameFormatter(GetSurname), out savedPersonIndex, true);
			if (!string.IsNullOrEmpty(s)) return s;
			// The cached currentName is rebuilt only when it holds no value for this style and
			// person.
			if (!currentName.MatchesStyling(style, PersonIndex))
			{
				if (style.Casing == Styling.CasingType.AsSupplied)
				{
					currentName = new FormattedName(JoinElements(AllSurnames), style, PersonIndex);
				}
				else
				{
					StringBuilder finalSurnameText = new StringBuilder(20);
					foreach (Element element in AllSurnames)
					{
						finalSurnameText.Append(style.Dictionary.Lookup(element, DictionaryType.Surname, style));
						// Surname prefixes control their own joins. A stand-alone prefix is joined
						// with a hyphen, a prefix without its own trailing space gets one, and any
						// other element is followed by a space.
						if (element.Word != null && (element.Word.wordType == Word.WordTypes.DefinateSurnamePrefix || element.Word.wordType == Word.WordTypes.SurnamePrefix))
						{
							PrepositionItem p = (PrepositionItem)element.Word;
							if (p.IsStandAlone)
							{
								finalSurnameText.Append('-');
							}
							else
							{
								if (!p.HasTrailingSpace) finalSurnameText.Append(' ');
							}
						}
						else finalSurnameText.Append(' ');
					}
					// Only the single trailing space left by the last element is removed. A
					// trailing hyphen stays.
					if (finalSurnameText.Length > 0 && finalSurnameText[finalSurnameText.Length - 1] == ' ') finalSurnameText.Remove(finalSurnameText.Length - 1, 1);
					currentName = new FormattedName(finalSurnameText.ToString(), style, PersonIndex);
				}
			}
			PersonIndex = savedPersonIndex;
			// The replacement is used only for an empty surname and only when one is given;
			// otherwise the empty text is returned.
			if (string.IsNullOrEmpty(currentName.Text) && emptyStringReplacement != null)
				return emptyStringReplacement;
			return currentName.Text;
		}


		/// <summary>
		/// Get the preposition in front of the territory in dictionary retrieved format.
		/// </summary>
		/// <param name="style">Appearance style attributes.</param>
		/// <returns></returns>
		public string GetPreTerritory (Styling style)
		{
			if (TerritoryPreposition == null)
				return null;
			return style.Dictionary.Lookup(TerritoryPreposition, DictionaryType.Surname, style);
		}


		/// <summary>
		/// Get the territory.
		/// </summary>
		/// <param name="style">Appearance style attributes.</param>
		/// <returns></returns>
		public string GetTerritoryNoPrep(Styling style)
		{
			if (Territory == null)
				return null;
			return style.Dictionary.Lookup(Territory, DictionaryType.Territory, style);
		}

		/// <summary>
		/// Get the full title e.g. "Dr Mr. ...".
		/// </summary>
		/// <param name="person">a specific person number to put the name together for or -1 to select the current preselected name item.</param>
		/// <param name="style">Appearance style attributes.</param>
		/// <param name="emptyStringReplacement"></param>
		/// <returns></returns>
		public string GetTitle(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			if (person >= FirstPersonIndex)
				return null;
			int savedPersonIndex = PersonIndex;
			if ((style.SalutationStyle == Styling.SalutationAndTalkStyleType.Joint) && (FirstPersonIndex > 1) && (person == -1))
			{
				// Each person's title falls back to the same replacement text when empty, so the
				// joint form always has both sides around the separator.
				string jointTitle = GetTitle(style, 0, StringTable.Lookup(25529)) + StringTable.Lookup(25415) + GetTitle(style, 1, StringTable.Lookup(25529));
				PersonIndex = savedPersonIndex;
				return jointTitle;
			}
			{
				if (person != -1) PersonIndex = person;
				StringBuilder finalList = new StringBuilder(20);
				int titleCounter = 0;
				foreach (Element element in AllTitles)
				{
					// A space is placed between titles but not before the first one.
					if (titleCounter++ > 0)
					{
						finalList.Append(' ');
					}
					TitleItem titleItem = (TitleItem)element.Word;
					switch (style.Casing)
					{
						// In the cleansed casings, a title known to the dictionary uses its stored
						// text, and an unknown one is recased from the raw input.
						case Styling.CasingType.AsSupplied: finalList.Append(element.Crude); break;  // Leave the title as baked !!
						case Styling.CasingType.CleansedNatural: if (titleItem != null) { finalList.Append(titleItem.TitleText); } else { finalList.Append(element.Crude.CamelCase()); } break;  // Make sure it's natural cased.
						case Styling.CasingType.CleansedUpper: if (titleItem != null) { finalList.Append(titleItem.UpperText); } else { finalList.Append(element.Crude.ToUpper()); } break; // Any errors should give uppercase - highlight them - some relevant due to obtuse codes.
					}
				}
				PersonIndex = savedPersonIndex;
				// An empty result is returned as an empty string when no replacement is given.
				if (finalList.Length > 0 || emptyStringReplacement == null)
					return finalList.ToString();
				return emptyStringReplacement;
			}
		}


		/// <summary>
		/// Get the territory part of the name with its preceding preposition.
		/// </summary>
		/// <param name="style">Appearance style attributes.</param>
		/// <returns></returns>
		public string GetTerritory(Styling style)
		{
			if (Territory == null)
				return null;
			{
				StringBuilder finalList = new StringBuilder(20);
				bool isspaces = false, tspaces = false;
				// The territory preposition is read here without a null check, so it must exist
				// whenever Territory is set.
				Element territory = TerritoryPreposition;
				PrepositionItem p = null;
				p = (PrepositionItem)territory.Word;
				finalList.Append(style.Dictionary.Lookup(territory, DictionaryType.Territory, style));
				if (p != null)
				{
					tspaces = p.HasTrailingSpace;
					isspaces = p.IsStandAlone;
				}
				// The territory joins straight onto a preposition that carries its own trailing
				// space. Otherwise it joins with a hyphen for a stand-alone preposition or with a
				// space.
				if (!tspaces)
				{
					if (isspaces)
						finalList.Append('-');
					else
						finalList.Append(' ');
				}
				finalList.Append(style.Dictionary.Lookup(Territory, DictionaryType.Territory, style));
				return finalList.ToString();
			}
		}
	}
}
