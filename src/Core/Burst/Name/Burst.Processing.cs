				/*
				 * Builds the formatted affix, generation, "and others", salutation and talk
				 * strings for the current PersonIndex, and sets up the per-person collections.
				 * Affix, salutation and talk results are kept in FormattedName objects. These are
				 * reused while MatchesStyling reports them current for the style and PersonIndex,
				 * and rebuilt otherwise. Salutation and talk take either a per-person path through
				 * titleItems or a joint path through BuildJointSalutation, and both paths go
				 * through ApplyPattern. CreateCollections replaces twelve lists and then calls
				 * ResetState; PopulateDefaults appends one entry to nine of them.
				 */
				using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        public string GetAffixes(Styling style, bool dropMilitaryConnections)
        {
            // AsSupplied casing bypasses sorting, filtering and the cache entirely, returning
            // ExtractSegment of the raw Affixes elements.
            if (style.Casing == Styling.CasingType.AsSupplied)
            {
                return this.ExtractSegment(this.Affixes);
            }
            // A cached result is reused when MatchesStyling reports it is current for this style
            // and PersonIndex; otherwise it is rebuilt, and stored at the end unless the parameter
            // asks to drop military affixes when the style does not.
            bool dropMilitary = style.DropMillitaryConnections || dropMilitaryConnections;
            if (dropMilitary == style.DropMillitaryConnections && this.AffixFormatter.MatchesStyling(style, this.PersonIndex))
            {
                return this.AffixFormatter.Text;
            }

            StringBuilder builder = new StringBuilder(20);
            List<AffixItem> affixes = new List<AffixItem>();
            foreach (Element element in this.Affixes)
            {
                // Each element is resolved in order: its already matched resource, then the affix
                // resource keyed by its base value with a looked-up string removed, then a new
                // AffixItem built from the base value.
                if (element.MatchedResource != null)
                {
                    affixes.Add((AffixItem)element.MatchedResource);
                    continue;
                }
                string text = element.BaseValue.Replace(StringTable.Lookup(25372), "");
                if (Resources.Affix.ContainsItem(text))
                {
                    affixes.Add((AffixItem)Resources.Affix[text].DBItem);
                    continue;
                }
                // The fallback item carries the element's base value in its second and third
                // fields and table strings elsewhere, so an unknown affix still takes part in
                // sorting and output.
                string[] fields = new string[]
                {
                    StringTable.Lookup(25383),
                    element.BaseValue,
                    element.BaseValue,
                    StringTable.Lookup(25377),
                    StringTable.Lookup(25389),
                    "",
                    "",
                    "",
                    StringTable.Lookup(25391)
                };
                affixes.Add(new AffixItem(fields));
            }

            // Sorting happens before filtering, so skipping military affixes leaves the relative
            // order of the kept ones unchanged.
            affixes.Sort(new System.Comparison<AffixItem>(this.CompareAffixes));
            foreach (AffixItem affix in affixes)
            {
                // An affix whose Merit equals the looked-up string is skipped only when military
                // dropping is on.
                if (dropMilitary && string.Equals(affix.Merit, StringTable.Lookup(25799)))
                {
                    continue;
                }
                // AsSupplied already returned, so every other casing except CleansedNatural
                // upper-cases the tidied text.
                if (style.Casing == Styling.CasingType.CleansedNatural)
                {
                    builder.Append(affix.Tidied);
                }
                else
                {
                    builder.Append(affix.Tidied.ToUpper());
                }
                builder.Append(' ');
            }
            // Each affix is followed by a space, so one trailing space is trimmed: "A B " becomes
            // "A B"; an empty builder is left empty.
            if (builder.Length > 0 && builder[builder.Length - 1] == ' ')
            {
                builder.Remove(builder.Length - 1, 1);
            }
            // Example: the style keeps military affixes but the caller passes true, so
            // dropMilitary differs and the reduced text returns without replacing the cache, which
            // stays valid for the style.
            if (dropMilitary != style.DropMillitaryConnections)
            {
                return builder.ToString();
            }
            this.AffixFormatter = new FormattedName(builder.ToString(), style, this.PersonIndex);
            return this.AffixFormatter.Text;
        }

        public string GetGeneration(Styling style)
        {
            // A missing Generation gives null; otherwise it is read with the Surname dictionary
            // type.
            if (this.Generation != null)
            {
                return this.Generation.GetValue(DictionaryType.Surname, style);
            }
            return null;
        }

        public string GetAndOthers(Styling style)
        {
            // PersonIndex must lie within AndOthers; a null slot, such as PopulateDefaults adds,
            // gives null.
            if (this.AndOthers[this.PersonIndex] == null)
            {
                return null;
            }
            return this.AndOthers[this.PersonIndex].GetValue(DictionaryType.None, style);
        }

        public string GetSalutation(Styling style)
        {
            return this.GetSalutation(style, false);
        }

        public string GetSalutation(Styling style, bool ignoreGenderConflict)
        {
            // The joint path is taken only when FirstPersonIndex is 2 and the style does not ask
            // for Individual; any other FirstPersonIndex uses the per-person title.
            bool individual = this.FirstPersonIndex != 2 || style.SalutationStyle == Styling.SalutationAndTalkStyleType.Individual;
            if (individual)
            {
                TitleInformationItem title = null;
                // A PersonIndex past the end of titleItems leaves no title, so the method returns
                // null.
                if (this.PersonIndex < this.titleItems.Count)
                {
                    title = this.titleItems[this.PersonIndex];
                }
                // Unlike GetAffixes, AsSupplied casing yields null here.
                if (title != null && style.Casing != Styling.CasingType.AsSupplied)
                {
                    // The cache check ignores ignoreGenderConflict, so text cached under the other
                    // flag value is returned as is.
                    if (!this.SalutationFormatter.MatchesStyling(style, this.PersonIndex))
                    {
                        string text = title.SalStyle;
                        this.SalutationFormatter = new FormattedName(this.ApplyPattern(text, style, ignoreGenderConflict), style, this.PersonIndex);
                    }
                    return this.SalutationFormatter.Text;
                }
                return null;
            }

            // Joint text is rebuilt on every call and never cached; false asks
            // BuildJointSalutation for the salutation form.
            string joint = this.BuildJointSalutation(style, false);
            return this.ApplyPattern(joint, style, ignoreGenderConflict);
        }

        public string GetTalk(Styling style)
        {
            return this.GetTalk(style, false);
        }

        public string GetTalk(Styling style, bool ignoreGenderConflict)
        {
            // Same selection rule as GetSalutation, but it reads TalkStyle and caches in
            // TalkFormatter.
            bool individual = this.FirstPersonIndex != 2 || style.SalutationStyle == Styling.SalutationAndTalkStyleType.Individual;
            if (individual)
            {
                TitleInformationItem title = null;
                if (this.PersonIndex < this.titleItems.Count)
                {
                    title = this.titleItems[this.PersonIndex];
                }
                if (title != null && style.Casing != Styling.CasingType.AsSupplied)
                {
                    if (!this.TalkFormatter.MatchesStyling(style, this.PersonIndex))
                    {
                        string text = title.TalkStyle;
                        this.TalkFormatter = new FormattedName(this.ApplyPattern(text, style, ignoreGenderConflict), style, this.PersonIndex);
                    }
                    return this.TalkFormatter.Text;
                }
                return null;
            }

            // true asks BuildJointSalutation for the talk form rather than the salutation form.
            string joint = this.BuildJointSalutation(style, true);
            return this.ApplyPattern(joint, style, ignoreGenderConflict);
        }

        /// <summary>
        /// New lists replace any earlier ones before ResetState runs, so older references no
        /// longer see later changes.
        /// </summary>
        private void CreateCollections()
        {
            this.ForenameElements = new List<List<Element>>();
            this.GivenNameGroups = new List<List<Element>>();
            this.SurnameGroups = new List<List<Element>>();
            this.AffixElements = new List<List<Element>>();
            this.SuffixGroups = new List<List<Element>>();
            this.AndOthers = new List<Element>();
            this.Titles2 = new List<Element>();
            this.Ordinals = new List<Element>();
            this.Nicknames = new List<Element>();
            this.Alternates = new List<Element>();
            this.GenderStatuses = new List<GenderStatus>();
            this.MaritalStatuses = new List<MaritalStatus>();
            // ResetState runs only after all twelve lists have been replaced.
            this.ResetState();
        }

        private void PopulateDefaults()
        {
            // Each call adds one slot to every list that is read by PersonIndex; AndOthers and
            // Alternates get null placeholders and both status lists get Unknown.
            this.ForenameElements.Add(new List<Element>());
            this.GivenNameGroups.Add(new List<Element>());
            this.SurnameGroups.Add(new List<Element>());
            this.AffixElements.Add(new List<Element>());
            this.SuffixGroups.Add(new List<Element>());
            this.AndOthers.Add(null);
            this.Alternates.Add(null);
            this.GenderStatuses.Add(GenderStatus.Unknown);
            this.MaritalStatuses.Add(MaritalStatus.Unknown);
        }
    }
}
