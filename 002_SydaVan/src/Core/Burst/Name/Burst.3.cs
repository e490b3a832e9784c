namespace SydaVan.Core.Burst.Name
{
	using System;
	using System.Text;
	using Base;
	using Resources;

	public partial class Burst
	{
		public string GetBaseForename()
		{
			return GetBaseForename(0); // get base
		}

		public string GetBaseForename(int namePosition)
		{
			// Returns null when namePosition is past the end of BurstNames; otherwise prefers the
			// forename resource value when it is non-empty, else falls back to the cleansed word.
			var returnString = namePosition < BurstNames.Count ? ((ForenameItem)BurstNames[namePosition].Resource)?.Value?.Length > 0 ? ((ForenameItem)BurstNames[namePosition].Resource).Value : BurstNames[namePosition].Cleansed : null;
			return returnString;
		}

		/// <summary>
		/// Returns a new string based before the processed name.
		/// </summary>
		/// <param name="style">Applies the style object to the returned value. This contains rules regarding casing and other such elements that advise how the returned value is presented.</param>
		/// <param name="person"></param>
		/// <returns>String is constructed from the context of other well formed strings.</returns>
		public string GetForename(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			var returnString = (string)null;

			// Person values at or above SlashCount return null without touching CurrentIndex;
			// -1 and any smaller index are processed.
			var personIsNotFullName = person >= SlashCount;

			if (!personIsNotFullName)
			{
				var parseZone = CurrentIndex;

				// Joint output needs more than one slash-separated person and no explicit person,
				// so a call for a single person never recurses.
				var isJointName = style.SalutationStyle == Styling.SalutationAndTalkStyleType.FirstnameAndSurname &&
				                  SlashCount > 1 &&
				                  person == -1;

				if (isJointName)
				{
					// Builds the first and second person's forenames around a separator string
					// loaded from resources.
					var jointName = string.Concat(GetForename(style, 0), PayloadLoader.GetString(54519), GetForename(style, 1));

					// Trim strips spaces first and then ampersands, so a missing side leaves no
					// dangling separator; only leading and trailing characters are removed.
					jointName = jointName.Trim(' ').Trim('&');

					// The recursive calls for persons 0 and 1 move CurrentIndex, so the caller's
					// parse zone is put back before returning.
					CurrentIndex = parseZone;

					returnString = jointName;
				}
				else
				{
					// From here person -1 means no forced zone and the current parse zone is kept.
					personIsNotFullName = person != -1; // no force

					if (personIsNotFullName)
						CurrentIndex = person; // redefine parse zone

					var forename = new StringBuilder(20);

					switch (style.ForenameStyling)
					{
						case Styling.ForenameStylingType.FullNames:
							forename.Append(GetFullForeNames(style, person));
							break;
						case Styling.ForenameStylingType.FullNameInitial:
							forename.Append(GetFullForeNameInitial(style, person));
							break;
						case Styling.ForenameStylingType.Fullname:
							forename.Append(GetFullForeName(style, person));
							break;
						case Styling.ForenameStylingType.Initials:
							forename.Append(GetForeNameInitials(style, person));
							break;
						case Styling.ForenameStylingType.Initial:
							forename.Append(GetForenameInitial(style, person, null).ToString());
							break;
						case Styling.ForenameStylingType.Other:
							break;
					}

					// Restores the zone saved on entry so a forced person does not leak into later
					// calls.
					CurrentIndex = parseZone;

					// An empty result yields the replacement text only when one is given; with no
					// replacement the empty string is returned, not null.
					if (forename.Length > 0 || emptyStringReplacement == null)
						returnString = forename.ToString(); // null and emptystring checking are two different elements
					else
						returnString = emptyStringReplacement;
				}
			}

			return returnString;
		}

		/// <summary>
		/// Returns a new string based before the processed name.
		/// </summary>
		/// <param name="style">Applies the style object to the returned value. This contains rules regarding casing and other such elements that advise how the returned value is presented.</param>
		/// <param name="person"></param>
		/// <returns>String is constructed from the context of other well formed strings.</returns>
		public string GetFullForeNames(Styling style, int person = -1,
			string emptyStringReplacement = null)
		{
			var returnString = (string)null;

			var personIsNotFullName = person >= SlashCount;

			if (personIsNotFullName)
				return returnString;

			var defParseZone = CurrentIndex; // parse zone on entry

			// A non-empty result from ExtractTMNames takes precedence over the cache and is
			// returned without resetting CurrentIndex.
			var styleName = ExtractTMNames(style, person, KeyNames.Forenames, GetFullForeNames, ref defParseZone, false);

			if (!string.IsNullOrEmpty(styleName))
				return styleName;

			// The cache is rebuilt only when its style or parse zone no longer matches, so
			// repeated calls with the same style reuse it.
			if (!IsCacheValid(ref fullForenamesCache, style, CurrentIndex))
			{
				if (style.Casing == Styling.CasingType.AsSupplied)
				{
					// As-supplied casing joins the raw names; the cleansed casings below rebuild
					// each word.
					fullForenamesCache = new StyledName(JoinNames(BurstNames), style, CurrentIndex); // Parse all names to one activates this (getforenames)
				}
				else
				{
					var forenames = new StringBuilder(20);

					switch (style.Casing)
					{
						case Styling.CasingType.CleansedUpper:
						case Styling.CasingType.CleansedNatural:
							foreach (var name in BurstNames)
								AppendName(name.GetCleansedParsedWord(DictionaryType.Forename, style), ref forenames);
							break;
					}

					// Drops the trailing space left after the last appended name.
					StringBuilderHelper.TrimEnd(ref forenames, ' ');

					fullForenamesCache = new StyledName(forenames.ToString(), style, CurrentIndex);
				}
			}

			// CurrentIndex is put back to the parse zone it held on entry.
			CurrentIndex = defParseZone;

			if (!string.IsNullOrEmpty(fullForenamesCache.Name))
			{
				returnString = fullForenamesCache.Name;
			}
			else
			{
				if (emptyStringReplacement == null)
					returnString = fullForenamesCache.Name; // null and emptystring checking are two different elements
				else
					returnString = emptyStringReplacement;
			}

			return returnString;
		}

		/// <summary>
		/// Returns a new string based before the processed name.
		/// </summary>
		/// <param name="style">Applies the style object to the returned value. This contains rules regarding casing and other such elements that advise how the returned value is presented.</param>
		/// <param name="person"></param>
		/// <returns>String is constructed from the context of other well formed strings.</returns>
		public string GetFullForeName(Styling style, int person = -1, string emptyStringReplacement = null)
		{
			var returnString = (string)null;

			var personIsNotFullName = person >= SlashCount;

			if (personIsNotFullName)
				return returnString;

			var defParseZone = 0; // default parse zone

			var styleName = ExtractTMNames(style, person, KeyNames.Forename, GetFullForeName,
				ref defParseZone, false);

			if (!string.IsNullOrEmpty(styleName))
				return styleName;

			if (!IsCacheValid(ref fullForenameCache, style, CurrentIndex))
			{
				// With no names the cache still gets a StyledName holding null, so later calls in
				// the same zone stay cached.
				if (BurstNames.Count > 0)
				{
					switch (style.Casing)
					{
						case Styling.CasingType.AsSupplied:
							fullForenameCache = new StyledName(
								BurstNames[0].Value,
								style,
								CurrentIndex);
							break;
						case Styling.CasingType.CleansedUpper:
						case Styling.CasingType.CleansedNatural:
							fullForenameCache = new StyledName(
								BurstNames[0].GetCleansedParsedWord(DictionaryType.Forename, style),
								style,
								CurrentIndex);
							break;
					}
				}
				else
					fullForenameCache = new StyledName(null, style, CurrentIndex);
			}

			// Resets CurrentIndex to 0 after the lookup.
			CurrentIndex = defParseZone;

			if (!string.IsNullOrEmpty(fullForenameCache.Name))
			{
				returnString = fullForenameCache.Name;
			}
			else
			{
				if (emptyStringReplacement == null)
					returnString = fullForenameCache.Name; // null and emptystring checking are two different elements
				else
					returnString = emptyStringReplacement;
			}

			return returnString;
		}

		/// <summary>
		/// Builds the first forename in full followed by the remaining initials.
		/// </summary>
		public string GetFullForeNameInitial(Styling style, int person = -1,
			string emptyStringReplacement = null)
		{
			var returnString = (string)null;
			var defParseZone = 0;

			var personIsNotFullName = person >= SlashCount;

			if (personIsNotFullName)
				return returnString;

			var styleName = ExtractTMNames(style, person, KeyNames.ForenameInitial, GetFullForeNameInitial,
				ref defParseZone, false);

			if (!string.IsNullOrEmpty(styleName))
				return styleName;

			if (!IsCacheValid(ref fullForenameInitialCache, style, CurrentIndex))
			{
				var forenames = new StringBuilder(20);

				var index = 0;

				foreach (var name in Initials)
				{
					var firstName = index == 0;

					// The first slot takes the full forename from BurstNames[0] instead of its
					// initial; this indexes BurstNames directly, so Initials being non-empty is
					// assumed to mean BurstNames is too.
					if (firstName)
						forenames.Append(BurstNames[0].GetCleansedParsedWord(DictionaryType.Forename, style));
					else
						forenames.Append(name.GetCleansedParsedWord(DictionaryType.Forename, style));

					forenames.Append(' ');

					index++;
				}

				StringBuilderHelper.TrimEnd(ref forenames, ' ');

				fullForenameInitialCache = new StyledName(forenames.ToString(), style, CurrentIndex);
			}

			CurrentIndex = defParseZone;

			if (!string.IsNullOrEmpty(fullForenameInitialCache.Name))
			{
				returnString = fullForenameInitialCache.Name;
			}
			else
			{
				if (emptyStringReplacement == null)
					returnString = fullForenameInitialCache.Name; // null and emptystring checking are two different elements
				else
					returnString = emptyStringReplacement;
			}

			return returnString;
		}

		/// <summary>
		/// Builds space-separated initials; unlike the other styles this result is never cached and
		/// has no SlashCount check.
		/// </summary>
		public string GetForeNameInitials(Styling style, int person = -1,
			string emptyStringReplacement = null)
		{
			var returnString = (string)null;
			var defParseZone = 0;

			var styleName = ExtractTMNames(style, person, KeyNames.ForenameInitials,
				GetForeNameInitials, ref defParseZone, false);

			if (!string.IsNullOrEmpty(styleName))
				return styleName;

			// Capacity allows one character and one space per initial, e.g. three initials give
			// six.
			var forenames = new StringBuilder(Initials.Count * 2);

			var space = 0;

			foreach (var name in Initials)
			{
				// Inserts a space before every initial except the first, so no trailing space
				// needs trimming.
				if (space++ > 0)
					forenames.Append(' ');

				forenames.Append(name.GetCleansedParsedWord(DictionaryType.None, style)); // do not set casing manually
			}

			CurrentIndex = defParseZone;

			if (forenames.Length > 0 || emptyStringReplacement == null)
				returnString = forenames.ToString(); // null and emptystring checking are two different elements
			else
				returnString = emptyStringReplacement;

			return returnString;
		}
	}
}
