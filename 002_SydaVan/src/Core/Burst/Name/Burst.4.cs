/*
 * Builds display strings for a burst's name parts (forename initial, surname, titles and
 * territory) under a given Styling. The per-person getters point CurrentIndex at the requested
 * person while they format, then put it back. When the salutation style is Joint, SlashCount is
 * above 1 and no person is given, they format persons 0 and 1 separately and join the two results
 * with a separator string loaded from PayloadLoader. The forename and surname getters get this
 * joint behaviour from ResolveNameComponent, and GetTitle does the same inline. The built surname
 * is kept in cachedName for reuse.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Burst.Name
{
    /// <summary>
    /// Represents a burst 
    /// </summary>
    public partial class Burst
    {
        /// <summary>
        /// Holds the joint-salutation path shared by the forename and surname getters: it calls
        /// getRequested back for persons 0 and 1, passing toSet as each call's
        /// emptyStringReplacement. It returns null otherwise, after pointing CurrentIndex at person
        /// when one is given. previousPersonIndex always receives CurrentIndex from before any
        /// change, and a caller that gets null must restore CurrentIndex from it.
        /// </summary>
        private string ResolveNameComponent(Styling style, int person, string toSet, NameFormatCallback getRequested, out int previousPersonIndex, bool collapseIfEqual = false)
        {
            string preans;
            string finalToRet;
            string postans;

            previousPersonIndex = CurrentIndex;

            if ((style.SalutationStyle == Styling.SalutationAndTalkStyleType.Joint)
                && (SlashCount > 1)
                && (person == -1))
            {
                preans = getRequested(style, 0, toSet);
                postans = getRequested(style, 1, toSet);

                // With collapseIfEqual set, equal parts give a single copy, so two persons whose
                // parts are both X yield X rather than X, separator, X.
                if (!collapseIfEqual || (preans != postans))
                    finalToRet = preans + PayloadLoader.GetString(54947) + postans;
                else
                    finalToRet = preans;

                // Puts back the caller's index, so the joint call leaves CurrentIndex as it found
                // it.
                CurrentIndex = previousPersonIndex;
                return finalToRet;
            }

            if (person != -1)
                CurrentIndex = person;
            return null;
        }

        public string GetForenameInitial(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            int previousPersonIndex;

            // A person at or beyond SlashCount yields null. The default of -1, meaning the current
            // person, passes whenever SlashCount is zero or more.
            if (person < SlashCount)
            {
                string initial;
                string readString = ResolveNameComponent(style, person, PayloadLoader.GetString(55702), new NameFormatCallback(GetForenameInitial), out previousPersonIndex);

                // A non-empty result is the joined joint text. Otherwise CurrentIndex already
                // points at the requested person, so it can be read directly.
                if (!string.IsNullOrEmpty(readString))
                    return readString;

                if (Forenames.Count > 0)
                    initial = Forenames[0].Format(DictionaryType.None, style)[0].ToString();
                else
                    initial = emptyStringReplacement;

                // Restores the index that ResolveNameComponent may have moved.
                CurrentIndex = previousPersonIndex;

                return initial;
            }
            else
                return null;

        }

        public string GetSurname(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            int personForMember;
            StringBuilder bld;

            string ansBack;

            if (person < SlashCount)
            {
                // collapseIfEqual is true here, so a joint pair sharing one surname shows it once.
                string answer = ResolveNameComponent(style, person, PayloadLoader.GetString(55593), new NameFormatCallback(GetSurname), out personForMember, true);

                if (!string.IsNullOrEmpty(answer))
                    return answer;

                // Rebuilds the surname only when cachedName does not match this style and index;
                // otherwise the earlier result is reused.
                if (!cachedName.Matches(style, CurrentIndex))
                {
                    if (style.Casing == Styling.CasingType.AsSupplied)
                        cachedName = new StyledName(JoinSupplied(Surnames), style, CurrentIndex);
                    else
                    {
                        bld = new StringBuilder(20);
                        // Each element is followed by a separator. A prefix item adds a hyphen
                        // when IsPrepSequentialHyphen is set, nothing when
                        // HasOnlySingleSpacesAroundPreposition is set, and a space otherwise;
                        // every other element adds a space. For elements A and B with no prefix
                        // items this gives "A B ".
                        foreach (Element advs in Surnames)
                        {
                            bld.Append(advs.Format(DictionaryType.Surname, style));

                            var item = advs.DictionaryItem;

                            if (item != null
                                && (item.wordType == Word.WordTypes.DefinateSurnamePrefix
                                    || item.wordType == Word.WordTypes.SurnamePrefix))
                            {
                                PrepositionItem prefix = (PrepositionItem)item;

                                if (prefix.IsPrepSequentialHyphen)
                                    bld.Append('-');
                                else
                                {
                                    if (!prefix.HasOnlySingleSpacesAroundPreposition)
                                        bld.Append(' ');
                                }
                            }
                            else
                                bld.Append(' ');
                        }
                        // Drops the single trailing space left by the last element, turning "A B "
                        // into "A B".
                        if (bld.Length > 0)
                            if (bld[bld.Length - 1] == ' ')
                                bld.Remove(bld.Length - 1, 1);

                        cachedName = new StyledName(bld.ToString(), style, CurrentIndex);
                    }
                }

                // Restores the caller's index on both the cached and the rebuilt path.
                CurrentIndex = personForMember;

                // The replacement is used only when it is non-null and the surname came out null
                // or empty.
                if (string.IsNullOrEmpty(cachedName.Name) && (emptyStringReplacement != null))
                    ansBack = emptyStringReplacement;
                else
                    ansBack = cachedName.Name;
            }
            else
                ansBack = null;

            return ansBack;
        }

        public string GetPreTerritory(Styling style)
        {

            if (PreTerritory != null)
                return (PreTerritory.Format(DictionaryType.Surname, style));
            else
                return null;
        }

        public string GetTerritoryNoPrep(Styling style)
        {
            if (Territory != null)
                return (Territory.Format(DictionaryType.Territory, style));
            else
                return null;
        }

        public string GetTitle(Styling style, int person = -1, string emptyStringReplacement = null)
        {
            int persIDX;
            StringBuilder sb;
            int personLoop;
            string finalToRet;

            if (person < SlashCount)
            {
                persIDX = CurrentIndex;

                // The joint form formats persons 0 and 1 by recursion, each with a loaded
                // replacement for an empty title, and joins them with a loaded separator.
                if ((style.SalutationStyle == Styling.SalutationAndTalkStyleType.Joint)
                    && (SlashCount > 1)
                    && (person == -1))
                {
                    finalToRet = GetTitle(style, 0, PayloadLoader.GetString(56177))
                                 + PayloadLoader.GetString(56128)
                                 + GetTitle(style, 1, PayloadLoader.GetString(56177));

                    CurrentIndex = persIDX;
                }
                else
                {

                    // Only an explicit person moves CurrentIndex; it is restored after the loop.
                    if (person != -1)
                        CurrentIndex = person;

                    sb = new StringBuilder(20);

                    personLoop = 0;

                    foreach (Element advx in Titles)
                    {
                        // Puts a space between titles, but not before the first.
                        if (personLoop++ > 0)
                            sb.Append(' ');

                        // When the title has a dictionary item, the cleansed casings use its
                        // stored natural or upper form; without one they recase the supplied text.
                        TitleItem item = (TitleItem)advx.DictionaryItem;

                        // A casing other than these three appends no text, leaving only the
                        // separating spaces.
                        switch (style.Casing)
                        {
                            case Styling.CasingType.AsSupplied:
                                sb.Append(advx.SuppliedText);
                                break;

                            case Styling.CasingType.CleansedNatural:
                                if (item != null)
                                    sb.Append(item.NaturalTitle);
                                else
                                    sb.Append(advx.SuppliedText.ToNaturalCase());
                                break;

                            case Styling.CasingType.CleansedUpper:
                                if (item != null)
                                    sb.Append(item.UpperTitle);
                                else
                                    sb.Append(advx.SuppliedText.ToUpper());
                                break;
                        }

                    }

                    CurrentIndex = persIDX;

                    // An empty result becomes the replacement only when one is given; otherwise
                    // the empty string is returned.
                    if ((sb.Length > 0)
                          || (emptyStringReplacement == null))
                        finalToRet = sb.ToString();
                    else
                        finalToRet = emptyStringReplacement;

                }

                return finalToRet;
            }
            else
                return null;

        }

        public string GetTerritory(Styling style)
        {
            StringBuilder sb;
            bool hasSingleSpacesAroundPreposition;
            bool prepSequentialDash;
            Element preTerritory;
            PrepositionItem pi;
            bool hasPreposition;

            string finalToRet;

            if (Territory != null)
            {
                sb = new StringBuilder(20);
                hasSingleSpacesAroundPreposition = false;
                prepSequentialDash = false;
                preTerritory = PreTerritory;
                pi = null;

                // The pre-territory text comes first, and its dictionary item, read as a
                // PrepositionItem, decides the joining character.
                if (preTerritory != null)
                {
                    pi = (PrepositionItem)preTerritory.DictionaryItem;
                    sb.Append(preTerritory.Format(DictionaryType.Territory, style));
                }

                hasPreposition = pi != null;

                if (hasPreposition)
                {
                    hasSingleSpacesAroundPreposition = pi.HasOnlySingleSpacesAroundPreposition;
                    prepSequentialDash = pi.IsPrepSequentialHyphen;
                }

                // A separator is added only when the preposition item has
                // HasOnlySingleSpacesAroundPreposition set: a hyphen if IsPrepSequentialHyphen,
                // else a space. Without a pre-territory item, the two texts are joined directly.
                if (hasSingleSpacesAroundPreposition)
                    sb.Append(prepSequentialDash ? '-' : ' ');

                sb.Append(Territory.Format(DictionaryType.Territory, style));

                finalToRet = sb.ToString();
            }
            else
            {
                // Without a territory the result is null, even when a pre-territory exists.
                finalToRet = null;
            }
            return finalToRet;
        }
    }
}
