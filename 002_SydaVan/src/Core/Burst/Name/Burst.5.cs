/*
 * Produces styled text for parts of a parsed name held by a Burst: affixes, generation, "and
 * others" text, salutation and talk forms, plus setup of the group, element and status lists and a
 * check for gendered titles. Affix, salutation and talk results are kept in StyledName fields
 * (AffixResult, SalutationResult, TalkResult) tagged with the style and CurrentIndex. A kept
 * result is rebuilt only when SelfHolder029.vrg, given that field by ref with the style and
 * CurrentIndex, returns false. InitializeLists must run before ResetLists, which calls Add on the
 * group lists it creates.
 */
using System;
using System.Text;
using System.Collections.Generic;

using NLog;

using SydaVan.Core.Indexes.SQLLite;

using SydaVan.Core.Burst.Helper;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        #region Initialising method(s)
        /// <summary>
        /// Builds the space-separated affix text for the current name index, cached in AffixResult
        /// until the style or index changes. Military connections are dropped when the style or the
        /// dropMilitaryConnections argument asks for it; a result that only the argument changes is
        /// not cached.
        /// </summary>
        public string GetAffixes(Styling style, bool dropMilitaryConnections)
        {
            // With AsSupplied casing the text comes straight from SelfHolder030.vri on
            // SelfHolder017.vqi of this burst, so no sorting, filtering or caching happens and the
            // dropMilitaryConnections argument has no effect.
            if (style.Casing == Styling.CasingType.AsSupplied)
            {
                return SelfHolder030.vri(this, SelfHolder017.vqi(this));
            }

            // Example: the style keeps military connections (false) but the argument is true, so
            // dropMilitary is true and differs from the style's setting, which forces a rebuild
            // below and keeps that result out of AffixResult.
            bool dropMilitary = style.DropMillitaryConnections || dropMilitaryConnections;

            // The rebuild runs when the argument changes the style's drop setting or when the kept
            // AffixResult fails the SelfHolder029.vrg check; otherwise the kept Name is returned
            // at the end.
            if (dropMilitary != style.DropMillitaryConnections || !SelfHolder029.vrg(ref AffixResult, style, CurrentIndex))
            {
                StringBuilder sb = InstanceHolder228.une(20);

                List<AffixItem> affixItems = SelfHolder046.vso();

                string affix = null;
                bool isKnown = false;

                string[] parts = null;

                // Load all of the items into the affixItems list
                List<Element>.Enumerator elements = SelfHolder031.vrk(SelfHolder017.vqi(this));

                // The try/finally disposes the element enumerator even when a lookup or cast
                // throws partway through the loop.
                try
                {
                    while (SelfHolder034.vrq(ref elements))
                    {
                        Element item = SelfHolder032.vrm(ref elements);

                        // Elements that already carry an item are cast straight to AffixItem; the
                        // cast throws InvalidCastException if that item is some other reference
                        // type.
                        if (SelfHolder021.vqq(item) != null)
                        {
                            SelfHolder047.vsq(affixItems, (AffixItem)SelfHolder021.vqq(item));
                        }
                        else
                        {
                            // For an element without an item, a key is built by
                            // InstanceHolder256.upi from the element text, a PayloadLoader string
                            // and an empty string, then tested with InstanceHolder445.vea; a known
                            // key reuses the stored DBItem.
                            affix = InstanceHolder256.upi(InstanceHolder274.uqs(item), PayloadLoader.GetString(56064), "");
                            isKnown = InstanceHolder445.vea(InstanceHolder552.vmg(), affix);

                            if (isKnown)
                            {
                                SelfHolder047.vsq(affixItems, (AffixItem)InstanceHolder430.vcw(InstanceHolder552.vmg(), affix).DBItem);
                            }
                            else
                            {
                                // An unknown affix still contributes an item, built from a
                                // nine-entry array whose second and third entries hold the element
                                // text and whose sixth to eighth entries are empty.
                                parts = new string[] { PayloadLoader.GetString(56066), InstanceHolder274.uqs(item), InstanceHolder274.uqs(item), PayloadLoader.GetString(56068), PayloadLoader.GetString(56088), "", "", "", PayloadLoader.GetString(56792) };

                                SelfHolder047.vsq(affixItems, InstanceHolder364.uxs(parts));
                            }
                        }
                    }
                }
                finally
                {
                    elements.Dispose();
                }

                // Sort the collection
                SelfHolder048.vss(affixItems, new Comparison<AffixItem>(CompareAffixes));

                // Iterate the collection
                List<AffixItem>.Enumerator items = SelfHolder049.vsu(affixItems);

                try
                {
                    // Items are written in the order set by CompareAffixes, so the output order
                    // does not depend on the order of the elements.
                    while (SelfHolder052.vta(ref items))
                    {
                        AffixItem ai = SelfHolder050.vsw(ref items);

                        // When the style or the argument drops military connections, items
                        // matching that category are skipped; otherwise every item is written.
                        if (dropMilitary == false || !SingletonHolder2702.svv(SelfHolder051.vsy(ai), PayloadLoader.GetString(56736)))
                        {
                            // CleansedNatural writes the item text from InstanceHolder469.vfw as
                            // it is; any other casing (AsSupplied has already returned) first
                            // passes it through InstanceHolder281.urg. A space follows each
                            // written affix.
                            if (style.Casing == Styling.CasingType.CleansedNatural)
                            {
                                InstanceHolder221.umq(sb, InstanceHolder469.vfw(ai));
                            }
                            else
                            {
                                InstanceHolder221.umq(sb, InstanceHolder281.urg(InstanceHolder469.vfw(ai)));
                            }

                            InstanceHolder252.upa(sb, ' ');
                        }
                    }
                }
                finally
                {
                    items.Dispose();
                }

                // Each written affix leaves a trailing space, so the last one is removed, e.g. "A
                // B " becomes "A B". The length check stops an empty builder, where no item was
                // written, from being read at index -1.
                if (InstanceHolder284.uro(sb) > 0 && SelfHolder041.vse(sb, InstanceHolder284.uro(sb) - 1) == ' ')
                {
                    InstanceHolder333.uvi(sb, InstanceHolder284.uro(sb) - 1, 1);
                }

                // A result shaped by the argument is returned without replacing AffixResult, so
                // the kept value stays valid for later calls that rely on the style alone.
                if (dropMilitary != style.DropMillitaryConnections)
                {
                    return SingletonHolder0662.sfz(sb);
                }

                AffixResult = new StyledName(SingletonHolder0662.sfz(sb), style, CurrentIndex);
            }

            return AffixResult.Name;
        }

        /// <summary>
        /// Returns null when SelfHolder053.vtc gives nothing; otherwise that value is styled by
        /// InstanceHolder276.uqw with the Surname dictionary type.
        /// </summary>
        public string GetGeneration(Styling style)
        {
            return SelfHolder053.vtc(this) != null ? InstanceHolder276.uqw(SelfHolder053.vtc(this),
                                                                         DictionaryType.Surname,
                                                                         style) : null;
        }

        /// <summary>
        /// Reads the given element for CurrentIndex and styles it with DictionaryType.None, or
        /// returns null when there is none.
        /// </summary>
        public string GetAndOthers(Styling style)
        {
            return InstanceHolder563.vnc(GivenElements, CurrentIndex) != null ? InstanceHolder276.uqw(InstanceHolder563.vnc(GivenElements, CurrentIndex), DictionaryType.None, style) : null;
        }

        /// <summary>
        /// Same as the two-argument overload with ignoreGenderConflict set to false.
        /// </summary>
        public string GetSalutation(Styling style)
        {
            return SelfHolder054.vte(this, style, false);
        }

        public string GetSalutation(Styling style, bool ignoreGenderConflict)
        {
            string s = null;

            // With SlashCount other than 2, or with Individual style, the text comes from the
            // title information at CurrentIndex and is kept in SalutationResult. With SlashCount
            // exactly 2 and a non-Individual style, it is built fresh on each call and never kept.
            if (SlashCount != 2 || style.SalutationStyle == Styling.SalutationAndTalkStyleType.Individual)
            {
                TitleInformationItem tii = null;

                // CurrentIndex is compared with InstanceHolder572.vnu of the list before reading,
                // so an index at or past that value leaves tii null and the method returns null.
                if (CurrentIndex < InstanceHolder572.vnu(titleInformationItems))
                {
                    tii = InstanceHolder573.vnw(titleInformationItems, CurrentIndex);
                }

                if (tii != null && style.Casing != Styling.CasingType.AsSupplied)
                {
                    if (!SelfHolder029.vrg(ref SalutationResult, style, CurrentIndex))
                    {
                        string burst = SelfHolder055.vtg(tii);

                        SalutationResult = new StyledName(SelfHolder056.vti(this, burst, style, ignoreGenderConflict),
                                                          style,
                                                          CurrentIndex);
                    }

                    s = SalutationResult.Name;
                }
                else
                {
                    s = null;
                }
            }
            else if (SlashCount == 2)
            {
                // This path differs from the matching path in GetTalk only in passing false
                // instead of true to SelfHolder057.vtk.
                s = SelfHolder057.vtk(this, style, false);

                s = SelfHolder056.vti(this, s, style, ignoreGenderConflict);
            }

            return s;
        }

        public string GetTalk(Styling style)
        {
            return SelfHolder058.vtm(this, style, false);
        }

        public string GetTalk(Styling style, bool ignoreGenderConflict)
        {
            string s = null;

            // Follows the same two paths as GetSalutation, but reads SelfHolder059.vto from the
            // title information and keeps the individual result in TalkResult.
            if (SlashCount != 2 || style.SalutationStyle == Styling.SalutationAndTalkStyleType.Individual)
            {
                TitleInformationItem tii = null;

                if (CurrentIndex < InstanceHolder572.vnu(titleInformationItems))
                {
                    tii = InstanceHolder573.vnw(titleInformationItems, CurrentIndex);
                }

                if (tii != null && style.Casing != Styling.CasingType.AsSupplied)
                {
                    if (!SelfHolder029.vrg(ref TalkResult, style, CurrentIndex))
                    {
                        string burst = SelfHolder059.vto(tii);

                        TalkResult = new StyledName(SelfHolder056.vti(this, burst, style, ignoreGenderConflict),
                                                    style,
                                                    CurrentIndex);
                    }

                    s = TalkResult.Name;
                }
                else
                {
                    s = null;
                }
            }
            else if (SlashCount == 2)
            {
                s = SelfHolder057.vtk(this, style, true);

                s = SelfHolder056.vti(this, s, style, ignoreGenderConflict);
            }

            return s;
        }

        /// <summary>
        /// Creates five group lists, five element lists and the gender and marital status lists,
        /// then calls SelfHolder062.vtu on this burst.
        /// </summary>
        private void InitializeLists()
        {
            ForenameGroups = SelfHolder060.vtq();
            SurnameGroups = SelfHolder060.vtq();
            TitleGroups = SelfHolder060.vtq();
            HonourGroups = SelfHolder060.vtq();
            AlternateGroups = SelfHolder060.vtq();
            GivenElements = SelfHolder061.vts();
            PrefixElements = SelfHolder061.vts();
            FirstElements = SelfHolder061.vts();
            LastElements = SelfHolder061.vts();
            OtherElements = SelfHolder061.vts();
            genderStatuses = InstanceHolder575.voa();
            MaritalStatuses = InstanceHolder577.voe();
            SelfHolder062.vtu(this);
        }
        #endregion

        #region Address attribute access methods
        /// <summary>
        /// Each call adds one new element list to each of the five group lists, and passes null for
        /// GivenElements and OtherElements and Unknown for the two status lists.
        /// </summary>
        private void ResetLists()
        {
            ForenameGroups.Add(SelfHolder061.vts());
            SurnameGroups.Add(SelfHolder061.vts());
            TitleGroups.Add(SelfHolder061.vts());
            HonourGroups.Add(SelfHolder061.vts());
            AlternateGroups.Add(SelfHolder061.vts());

            InstanceHolder564.vne(GivenElements, null);
            InstanceHolder564.vne(OtherElements, null);

            InstanceHolder576.voc(genderStatuses, Burst.GenderStatus.Unknown);
            InstanceHolder578.vog(MaritalStatuses, Burst.MaritalStatus.Unknown);
        }

        private bool HasGenderedTitle(Sentence sentence)
        {
            // Returns true at the first word whose TitleItem information text begins with '2' or
            // '3'. Words without a title, or with null or empty information, are skipped, and
            // false means no word matched.
            IEnumerator<Word> words = SelfHolder063.vtw(sentence);

            try
            {
                while (InstanceHolder156.uhq(words))
                {
                    Word word = SelfHolder064.vty(words);

                    TitleItem title = SelfHolder065.vua(word);

                    if (title != null)
                    {
                        string information = InstanceHolder501.vii(SelfHolder065.vua(word).Information);

                        // The length check comes before reading position 0, so empty information
                        // is never indexed.
                        if (information != null && InstanceHolder076.ubm(information) > 0)
                        {
                            if (InstanceHolder169.uiq(information, 0) == '2' || InstanceHolder169.uiq(information, 0) == '3')
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            finally
            {
                // The finally block passes the enumerator to SingletonHolder1032.siw whether the
                // loop returns early or runs to the end. The null check skips that call when
                // SelfHolder063.vtw gave no enumerator.
                if (words != null)
                {
                    SingletonHolder1032.siw(words);
                }
            }

            return false;
        }
        #endregion
    }
}
