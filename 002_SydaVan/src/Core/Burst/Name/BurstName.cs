/*
 * Gender and marital codes are defined here, along with a cache entry for a styled name, helpers
 * that cut item spans out of the sentence text, and the construction of a joint salutation for two
 * title items. StyledName records the styling options used when a name was built, so the name can
 * be reused while those options still hold. The span helpers return the smallest substring of the
 * sentence that covers every given item. BuildSalutation joins two people's surnames or forenames
 * and applies the salutation rules in order. It reads both the rules and the names through shared
 * state.
 */
using System;
using System.Text;
using System.Data;
using System.Collections.Generic;

using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
	public partial class Burst
	{
		#region enum

		/// <summary>
		/// Each member's underlying int is its character code, so casting a value to char gives
		/// back the single letter.
		/// </summary>
		public enum GenderStatus
		{
			Male = 'M',
			Female = 'F',
			Unknown = 'U',
			Contradiction = 'C'
		}

		public enum MaritalStatus
		{
			NotMarried = 'N',
			Married = 'Y',
			Unknown = 'U'
		}

		#endregion

		/// <summary>
		/// Holds a built name together with a snapshot of the Styling values it was built with.
		/// </summary>
		internal struct StyledName
		{
			#region Fields

			public string Name;
			private Styling Style2;

			private Styling.CasingType CasingMode;
			private Styling.ForenameStylingType ForenameStyle;
			private Styling.SalutationAndTalkStyleType SalutationStyle;

			private bool DropMilitaryConnections;
			private int Ordinal;

			#endregion

			#region Constructors

			public StyledName(string svValue, Styling objStyling, int idWord)
			{
				Name = svValue;
				Style2 = objStyling;

				Ordinal = idWord;

				CasingMode = objStyling.Casing;
				ForenameStyle = objStyling.ForenameStyling;
				SalutationStyle = objStyling.SalutationStyle;
				DropMilitaryConnections = objStyling.DropMillitaryConnections;
			}

			#endregion

			/// <summary>
			/// The name is valid only for the same Styling instance, by reference, and the same
			/// word ordinal. Because the option values are compared against the snapshot, changing
			/// a field on that same Styling object also invalidates the entry.
			/// </summary>
			public bool Matches(Styling objStyling, int idWord)
			{
				return
					(Name != null) &&
					(Ordinal == idWord) &&
					((object)Style2 == (object)objStyling) &&
					(CasingMode == objStyling.Casing) &&
					(DropMilitaryConnections == objStyling.DropMillitaryConnections) &&
					(ForenameStyle == objStyling.ForenameStyling) &&
					(SalutationStyle == objStyling.SalutationStyle);
			}
		}

		internal delegate string NameFormatCallback(
			Styling objStyling, int idWord, string svValue);

		#region fs

		/// <summary>
		/// Returns null for an empty list, and otherwise the sentence text running from the
		/// smallest start to the largest end.
		/// </summary>
		internal string FormatElements(List<Element> objElements)
		{
			if (objElements.Count == 0)
				return null;

			int idPos = int.MaxValue;
			
			int idLength = -1;

			foreach (Element objElement in objElements)
			{
				int idElementStart = objElement.StartInOriginal;
				int idElementLenth = objElement.Text.Length;

				if (idElementStart < idPos)
					idPos = idElementStart;

				// The end is tracked instead of a length. For example, elements at 4 with length 3
				// and at 10 with length 2 give a start of 4 and an end of 12, so the result is the
				// substring (4, 8).
				if (idElementStart + idElementLenth > idLength)
					idLength = idElementStart + idElementLenth;
			}

			return sentence.ToString().Substring(idPos, idLength - idPos);
		}

		internal string FormatWords(List<Word> objWords)
		{
			if (objWords.Count == 0)
				return null;

			int idPos = int.MaxValue;
			int idLength = -1;

			foreach (Word objWord in objWords)
			{
				int idStart = objWord.Start;
				int idLen = objWord.Length;

				if (idStart < idPos)
					idPos = idStart;

				// When a word has rule matches, the last match's start and length take the place
				// of the word's own span.
				if (objWord.RuleMatchSet != null)
				{
					idStart = objWord.RuleMatchSet[objWord.RuleMatchSet.Count - 1].Start;
					idLen = objWord.RuleMatchSet[objWord.RuleMatchSet.Count - 1].Length;
				}

				if (idStart < idPos)
					idPos = idStart;

				if (idStart + idLen > idLength)
					idLength = idStart + idLen;
			}

			return sentence.ToString().Substring(idPos, idLength - idPos);
		}

		// returns derived Name
		private string BuildSalutation(Styling objStyling, bool b)
		{
			// Missing items are left null rather than throwing, so fewer than two title items
			// produces no salutation.
			TitleInformationItem[] c = new TitleInformationItem[2];

			c[0] = null;
			try { c[0] = titleInformationItems[0]; }
			catch { }

			c[1] = null;
			try { c[1] = titleInformationItems[1]; }
			catch { }

			if (c[0] == null ||
				c[1] == null ||
				objStyling.Casing == Styling.CasingType.AsSupplied)
				return null;

			string[] d = new string[2];

			// A false b selects surnames and a true b selects forenames.
			if (!b)
			{
				d[0] = c[0].Surname;
				d[1] = c[1].Surname;
			}
			else
			{
				d[0] = c[0].Forename;
				d[1] = c[1].Forename;
			}

			string svResult = null;

			for (int idRule = 0; idRule < SalutRules.Items.Count; idRule++)
			{
				SalutRulesItem objRulesItem = (SalutRulesItem)SalutRules.Items[idRule].DBItem;

				// A rule with a non-negative ID edits only that person's name part, before the two
				// parts are joined.
				if (objRulesItem.ID >= 0)
				{
					d[objRulesItem.ID] = d[objRulesItem.ID].Replace(objRulesItem.IfTailMatch, objRulesItem.IfTailReplace);
					continue;
				}

				// The join happens at the first comparison rule, so edits from rules that come
				// later no longer change the parts.
				if (svResult == null)
					svResult = d[0] + PayloadLoader.GetString(50542) + d[1];

				string[] svSeparators = new string[1];

				if (objRulesItem.ExcludeMatch.Contains(PayloadLoader.GetString(50549)))
					svSeparators[0] = PayloadLoader.GetString(50549);
				else if (objRulesItem.ExcludeMatch.Contains(PayloadLoader.GetString(50504)))
					svSeparators[0] = PayloadLoader.GetString(50504);

				string[] svParts = objRulesItem.ExcludeMatch.Split(svSeparators, StringSplitOptions.None);

				int[] idIndexes = new int[2];
				char[] chKinds = new char[2];

				// In each part of ExcludeMatch, the second character is the name kind and the
				// third is a single-digit index. For example, a part whose characters are "?S1"
				// asks for the short name at index 1.
				for (int idPerson = 0; idPerson < 2; idPerson++)
				{
					idIndexes[idPerson] = int.Parse(svParts[idPerson][2].ToString());
					chKinds[idPerson] = svParts[idPerson][1];
				}

				string[] svValues = new string[2];

				for (int idPerson = 0; idPerson < 2; idPerson++)
				{
					// CurrentIndex is shared state and keeps the second person's index once this
					// loop ends.
					CurrentIndex = idIndexes[idPerson];

					switch (chKinds[idPerson])
					{
						case 'L':
							svValues[idPerson] = BuildLongName(objStyling);
							break;

						case 'S':
							svValues[idPerson] = BuildShortName(objStyling, CurrentIndex, null);
							break;
					}
				}

				bool bTransformed = false;

				// One separator applies the replacement when both built names are equal, and the
				// other applies it when they differ.
				if (svSeparators[0] == PayloadLoader.GetString(50549))
					bTransformed = svValues[0] == svValues[1];

				if (svSeparators[0] == PayloadLoader.GetString(50504))
					bTransformed = svValues[0] != svValues[1];

				if (bTransformed)
				{
					svResult =
						svResult.Replace(objRulesItem.IfTailMatch, objRulesItem.IfTailReplace);
				}
			}

			return svResult;
		}

		#endregion
	}
}
