using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Base;
using System;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        /// <summary>
        /// Returns the base forename for the first holder. 
        /// </summary>
        /// <returns>The base forename for the first holder.</returns>
        public string GetBaseForename()
        {
            return GetBaseForename(0);
        }
        /// <summary>
        /// Returns the base forename for the holder at the specifid position. 
        /// </summary>
        /// <param name="namePosition">The position of the holder for whom the lookup should be made</param>
        /// <returns>The base forename for the holder at the specifid position.</returns>
        public string GetBaseForename(int namePosition)
        {
            // A position past the end of Name returns null rather than throwing.
            if (namePosition >= Name.Count)
                return null;

            string returnString;

            ForenameItem item = (ForenameItem)Name[namePosition].MatchedResource;

            // Falls back to the element's own text when the cast gives null or the forename is
            // empty.
            if (item != null && item.Forename.Length > 0)
                returnString = item.Forename;
            else
                returnString = Name[namePosition].ToString();

            return returnString;
        }

        /// <summary>
        /// Returns a forename formatted by the style object copnstructed by the caller
        /// </summary>
        /// <param name="style">The style object</param>
        /// <param name="person">The position of the name to fetch, used in situatoins where more than one exists</param>
        /// <param name="emptyStringReplacement">What to set to if the string would be empty otherwise</param>
        /// <returns>The preferred forename</returns>
        public string GetForename(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            // A position at or past FirstPersonIndex has no holder, so null is returned. The
            // empty-string replacement does not apply here.
            if (person >= FirstPersonIndex)
                return null;

            int previousPerson = PersonIndex;

            if (style.SalutationStyle == Styling.SalutationAndTalkStyleType.Joint && FirstPersonIndex > 1 && person == -1)
            {
                // Joint style with more than one holder and no explicit person joins holder 0 and
                // holder 1 with the table separator, formatting each one under the same style.
                string joined = GetForename(style, 0, null) + StringTable.Lookup(25222) + GetForename(style, 1, null);
                // When one side is empty, the join leaves stray spaces or a trailing '&', so they
                // are trimmed. Only ' ' and '&' are removed, so any other separator text stays.
                joined = joined.Trim(' ').Trim('&');

                // Restores the active holder so a joint call leaves PersonIndex as the caller had
                // it.
                PersonIndex = previousPerson;

                return joined;
            }

            // -1 keeps the current PersonIndex. Any other value switches the active holder until
            // the restore below.
            if (person != -1)
                PersonIndex = person;

            StringBuilder forenames = new StringBuilder(20);

            switch (style.ForenameStyling)
            {
                case Styling.ForenameStylingType.FullNames:
                    forenames.Append(GetFullForeNames(style, person));
                    break;
                case Styling.ForenameStylingType.FullNameInitial:
                    forenames.Append(GetFullForeNameInitial(style, person));
                    break;
                case Styling.ForenameStylingType.Fullname:
                    forenames.Append(GetFullForeName(style, person));
                    break;
                case Styling.ForenameStylingType.Initials:
                    forenames.Append(GetForeNameInitials(style, person));
                    break;
                case Styling.ForenameStylingType.Initial:
                    // Initial shares the FullNameInitial formatter, so both styles produce the
                    // same text.
                    forenames.Append(GetFullForeNameInitial(style, person).ToString());
                    break;
                // Unspecified appends nothing, so the result is empty or emptyStringReplacement.
                case Styling.ForenameStylingType.Unspecified:
                    break;
            }

            PersonIndex = previousPerson;

            // The replacement is used only when the built text is empty and a replacement was
            // supplied.
            if (forenames.Length > 0 || emptyStringReplacement == null)
                return forenames.ToString();
            else
                return emptyStringReplacement;
        }

        /// <summary>
        /// Returns the full forenames formatted by the style object copnstructed by the caller
        /// </summary>
        /// <param name="style">The style object</param>
        /// <param name="person">The position of the name to fetch, used in situatoins where more than one exists</param>
        /// <param name="emptyStringReplacement">What to set to if the string would be empty otherwise</param>
        /// <returns>The preferred forenames</returns>

        public string GetFullForeNames(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            if (person >= FirstPersonIndex)
                return null;

            int previousPerson = -1;

            // A non-empty token result is returned straight away and skips the cached formatting
            // below. The same formatter is passed in so the token path can call back into it.
            string s = GetToken(style, person, "GetFullForeNames", new NameFormatter(GetFullForeNames), ref previousPerson, false);
            if (!String.IsNullOrEmpty(s))
                return s;

            // flagThree caches the result per style and holder. The text is rebuilt only when
            // MatchesStyling reports the cache cannot be reused.
            if (!flagThree.MatchesStyling(style, PersonIndex))
            {
                if (style.Casing == Styling.CasingType.AsSupplied)
                {
                    flagThree = new FormattedName(ExtractSegment(Name), style, PersonIndex);
                }
                else
                {
                    StringBuilder casingString = new StringBuilder(20);
                    Styling.CasingType casing = style.Casing;
                    // Only default or CleansedNatural casing appends the element values. Any other
                    // casing gives an empty, trimmed result that is still cached.
                    if (casing == default(Styling.CasingType) || casing == Styling.CasingType.CleansedNatural)
                    {
                        foreach (Element e in Name)
                        {
                            AppendWord(e.GetValue(DictionaryType.Forename, style), ref casingString);
                        }
                    }
                    BufferTrimmer(ref casingString, ' ');
                    flagThree = new FormattedName(casingString.ToString(), style, PersonIndex);
                }
            }

            // previousPerson starts at -1 here and 0 in the sibling methods. Whatever GetToken
            // leaves in it becomes PersonIndex, so callers depend on GetToken setting it.
            PersonIndex = previousPerson;

            if (!String.IsNullOrEmpty(flagThree.Text))
                return flagThree.Text;
            else
            if (emptyStringReplacement == null)
                return flagThree.Text;
            else
                return emptyStringReplacement;
        }

        /// <summary>
        /// Returns a single forename formatted by the style object copnstructed by the caller
        /// </summary>
        /// <param name="style">The style object</param>
        /// <param name="person">The position of the name to fetch, used in situatoins where more than one exists</param>
        /// <param name="emptyStringReplacement">What to set to if the string would be empty otherwise</param>
        /// <returns>The preferred forename</returns>
        public string GetFullForeName(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            if (person >= FirstPersonIndex)
                return null;

            int previousPerson = 0;

            string s = GetToken(style, person, "GetFullForeName", new NameFormatter(GetFullForeName), ref previousPerson, false);
            if (!String.IsNullOrEmpty(s))
                return s;

            // flagFour is the per-style, per-holder cache for the single forename.
            if (!flagFour.MatchesStyling(style, PersonIndex))
            {
                if (Name.Count > 0)
                {
                    // Only AsSupplied, CleansedUpper and CleansedNatural build a new value. Any
                    // other casing falls through and returns whatever flagFour already held.
                    switch (style.Casing)
                    {
                        case Styling.CasingType.AsSupplied:
                            flagFour = new FormattedName(Name[0].Text, style, PersonIndex);
                            break;

                        case Styling.CasingType.CleansedUpper:

                        case Styling.CasingType.CleansedNatural:
                            flagFour = new FormattedName(Name[0].GetValue(DictionaryType.Forename, style), style, PersonIndex);
                            break;
                    }
                }
                else
                {
                    // With no name elements the cache stores a null text, and the replacement then
                    // applies if one was given.
                    flagFour = new FormattedName(null, style, PersonIndex);
                }
            }

            PersonIndex = previousPerson;

            if (!String.IsNullOrEmpty(flagFour.Text))
                return flagFour.Text;
            else
            if (emptyStringReplacement == null)
                return flagFour.Text;
            else
                return emptyStringReplacement;
        }

        /// <summary>
        /// Returns the name as F.
        /// </summary>
        public string GetFullForeNameInitial(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            if (person >= FirstPersonIndex)
                return null;

            int previousPerson = 0;

            string s = GetToken(style, person, "GetFullForeNameInitial", new NameFormatter(GetFullForeNameInitial), ref previousPerson, false);
            if (!String.IsNullOrEmpty(s))
                return s;

            if (!flagFive.MatchesStyling(style, PersonIndex))
            {
                StringBuilder forenameInitials = new StringBuilder(20);
                int count = 0;
                // The first pass writes the forename taken from Name[0] in place of that initial.
                // Later passes write the initial itself, so two initials plus Name[0] "John" give
                // "John B".
                foreach (Element ele in Initials)
                {
                    if (count == 0)
                        forenameInitials.Append(Name[0].GetValue(DictionaryType.Forename, style));
                    else
                        forenameInitials.Append(ele.GetValue(DictionaryType.Forename, style));

                    forenameInitials.Append(' ');
                    // The flag is set to 1 rather than incremented because it only tells the first
                    // pass apart from the rest.
                    count = 1;
                }

                // Removes the separator added after the last entry.
                BufferTrimmer(ref forenameInitials, ' ');
                flagFive = new FormattedName(forenameInitials.ToString(), style, PersonIndex);
            }

            PersonIndex = previousPerson;

            if (!String.IsNullOrEmpty(flagFive.Text))
                return flagFive.Text;
            else
            if (emptyStringReplacement == null)
                return flagFive.Text;
            else
                return emptyStringReplacement;

        }

        /// <summary>
        /// Returns the name as Is
        /// </summary>
        public string GetForeNameInitials(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            // Unlike its siblings, this method has no FirstPersonIndex check and no cache. It
            // rebuilds the initials on every call that GetToken does not answer.
            int previousPerson = 0;

            string s = GetToken(style, person, "GetForeNameInitials", new NameFormatter(GetForeNameInitials), ref previousPerson, false);
            if (!String.IsNullOrEmpty(s))
                return s;

            // The capacity assumes about two characters for each initial: one letter and one
            // space.
            StringBuilder returnString = new StringBuilder(Initials.Count * 2);

            int count = 0;
            foreach (Element ele in Initials)
            {
                // The space goes between initials only, so three initials give "A B C".
                if (count++ > 0)
                    returnString.Append(' ');

                returnString.Append(ele.GetValue(DictionaryType.None, style));
            }

            PersonIndex = previousPerson;

            if (returnString.Length > 0 || emptyStringReplacement == null)
                return returnString.ToString();
            else
                return emptyStringReplacement;
        }
    }
}
