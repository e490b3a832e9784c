/*
 * Fills in and compares address fields for one burst, and gathers and scores candidate full
 * addresses. ApplyBuildingInfo uses TextsMatch to copy building text into fields that are still
 * blank. CollectMatches turns a structured set into a keyed dictionary of full addresses. It stops
 * early once the time limit is passed and then sets m_timedOut. ScoreAddresses scores only
 * candidates that have no score yet, and FindMatchIndex returns the smallest distance found
 * between two word lists.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SydaVan.Core;
using SydaVan.Core.Address.Burst;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Extensions;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAFDataObjects;
using SydaVan.Core.Debugging;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : Score.IAddressScorable
    {
        #region Functions

        /// <summary>
        /// Each field is only set when it is currently blank. Fields that already hold text keep
        /// their value, and the bool results are discarded.
        /// </summary>
        private void ApplyBuildingInfo(BuildingInfo info)
        {
            TextsMatch(ref m_subBuildingIdentifier, StaticHolder478.zzf(info));
            TextsMatch(ref m_tFare, SingletonHolder018.aahr(info));
            TextsMatch(ref m_buildingNameWhole, StaticHolder476.zzb(info));
            TextsMatch(ref m_subBuildingName, StaticHolder447.zwv(info));
            TextsMatch(ref m_tFareDesc, SingletonHolder019.aaht(info));
            TextsMatch(ref m_subBuildingNameWhole, SingletonHolder017.aahp(info));
        }



        /// <summary>
        /// Returns false whenever target was blank, even if it was just filled from value. Returns
        /// true only when both target and value hold non-blank text. It does not check that the two
        /// strings are equal.
        /// </summary>
        private bool TextsMatch(ref string target, string value)
        {
            if (target.IsNullOrWhiteSpace())
            {
                if (!value.IsNullOrWhiteSpace())
                {
                    target = value;
                }

                return false;
            }

            return !value.IsNullOrWhiteSpace();
        }



        /// <summary>
        /// All three comparisons must pass. The two name fields are compared ignoring case under
        /// the current culture.
        /// </summary>
        private bool MatchesAddress(SydaVan.Core.PAF.Indexes.FullAddress address)
        {
            return SingletonHolder020.aahv(m_subBuildingName, StaticHolder414.zuh(address), StringComparison.CurrentCultureIgnoreCase)
                && SingletonHolder020.aahv(m_buildingNameWhole, StaticHolder413.zuf(address), StringComparison.CurrentCultureIgnoreCase)
                && SingletonHolder2702.svv(m_buildingNumber, StaticHolder412.zud(address));
        }


        /// <summary>
        /// Returns null, leaving results untouched, when set is null or has no items. Otherwise the
        /// same dictionary is both returned and written back through the ref parameter.
        /// </summary>
        private SydaVan.Core.Indexes.LDictionary<int, SydaVan.Core.PAF.Indexes.FullAddress> CollectMatches(bool address, ref SydaVan.Core.Indexes.LDictionary<int, SydaVan.Core.PAF.Indexes.FullAddress> results, SydaVan.Core.Indexes.Sets.IStructuredSet set, SydaVan.Core.Indexes.Sets.IStructuredSet set2, int max, SydaVan.Core.Debugging.NanoStopwatch sw, bool debug)
        {
            if (set == null || SetCounter.ygf(set) <= 0)
            {
                return null;
            }

            System.Diagnostics.Stopwatch sw2 = null;

            // The stopwatch is created only for sets larger than m_Perc. Smaller sets are never
            // timed and cannot time out.
            if (SetCounter.ygf(set) > m_Perc)
            {
                sw2 = new System.Diagnostics.Stopwatch();
                sw2.Start();
            }

            // The non-short-circuiting & evaluates both flags, and logging happens only when both
            // are true.
            if (address & debug)
            {
                StaticHolder493.aaaj(sw, PayloadLoader.GetString(62356));
            }

            // A fresh dictionary is built only when there are no prior results. Otherwise the
            // earlier results are reused and set2 is applied to them.
            if (results == null || SingletonHolder023.aaib(results) == 0)
            {
                results = SingletonHolder024.aaid(SetCounter.ygf(set));

                SydaVan.Core.PAF.Indexes.IAddressItem[] items = SingletonHolder026.aaih(SingletonHolder025.aaif(), set, null, null);

                // A max of zero or less means no limit. For example, with max 50 and 200 items,
                // only indexes 0 to 49 are read.
                for (int index = 0; index < items.Length && (max <= 0 || index < max); index++)
                {
                    SydaVan.Core.PAF.Indexes.IAddressItem addressItem = items[index];

                    SydaVan.Core.PAF.Indexes.FullAddress fullAddress = SingletonHolder027.aaij(addressItem, true, m_lite);

                    bool filtered = SingletonHolder028.aail(this);

                    // When aail reports no filtering, every address is added. Otherwise aair
                    // decides for each one.
                    if (!filtered || SingletonHolder031.aair(ref m_settings, SingletonHolder029.aain(fullAddress), SingletonHolder030.aaip(this)))
                    {
                        SingletonHolder033.aaiv(results, SingletonHolder032.aait(addressItem), fullAddress);
                    }

                    // Elapsed time is checked only at indexes 0, 100, 200 and so on. Up to 99 more
                    // items can be added after the limit passes.
                    if (sw2 != null && index % 100 == 0 && sw2.ElapsedMilliseconds > SingletonHolder035.aaiz(ref m_settings))
                    {
                        sw2.Stop();
                        sw2 = null;
                        m_timedOut = true;
                        break;
                    }
                }

                if (address & debug)
                {
                    StaticHolder493.aaaj(sw, PayloadLoader.GetString(62302));
                }
            }
            else if (set2 != null)
            {
                // Each integer from set2 is passed to aajf together with the existing results.
                foreach (int current in SingletonHolder037.aajd(set2))
                {
                    SingletonHolder038.aajf(results, current);
                }
            }

            if (address & debug)
            {
                StaticHolder493.aaaj(sw, PayloadLoader.GetString(62266));
            }

            return results;
        }



        private void ScoreAddresses(ref System.Collections.Generic.List<SydaVan.Core.PAF.Indexes.FullAddress> results)
        {
            if (results == null)
            {
                return;
            }

            for (int index = 0; index < results.Count; index++)
            {
                SydaVan.Core.PAF.Indexes.FullAddress fullAddress = results[index];

                // Addresses that already have a score are skipped, so calling this again does not
                // rescore them.
                if (fullAddress.m_Score == null)
                {
                    ScoreAddress(fullAddress);
                }
            }
        }

        private void ScoreAddress(SydaVan.Core.PAF.Indexes.FullAddress a)
        {
            a.m_Score = SingletonHolder040.aajj(a, this);
        }

        /// <summary>
        /// Tries every pair across the two arrays and keeps the smallest non-null distance.
        /// matchCode is recomputed only when a new minimum is found, so it always matches the pair
        /// that produced the returned value.
        /// </summary>
        private int FindMatchIndex(string[] first, string[] second, out short matchCode)
        {
            int best = int.MaxValue;

            matchCode = 0;

            for (int i = 0; i < first.Length; i++)
            {
                for (int j = 0; j < second.Length; j++)
                {
                    int? distance = SingletonHolder041.aajl(this, first[i], second[j]);

                    if (distance.HasValue && distance < best)
                    {
                        best = distance.Value;

                        matchCode = SingletonHolder043.aajp(this, best, second[j]);

                        // A distance of zero cannot be improved on, so the search stops at once.
                        if (distance == 0)
                        {
                            return best;
                        }
                    }
                }
            }

            // When no pair produced a distance, this returns 0 and matchCode stays 0. The return
            // value alone cannot tell this case apart from an exact match.
            if (best == int.MaxValue)
            {
                return 0;
            }

            return best;
        }



        #endregion
    }
}
