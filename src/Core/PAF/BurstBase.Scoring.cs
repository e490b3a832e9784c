/*
 * Fills blank name fields of a burst, matches it against single addresses, and builds a map of
 * full addresses keyed by index from the burst's address set, with an optional postcode filter and
 * a time limit. Addresses in a list are given scorers only when they have none. Among pairs of
 * strings, the smallest match distance is found. LoadAddressMap reuses a non-empty map passed in
 * and only feeds it the points of burstIndexes, so the first call builds the map and later calls
 * update it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Debugging;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        #region Private Methods

        #region Compare Methods

        private void PopulateNameFields(BuildingInfo info)
        {
            AssignIfBlank(ref m_subBuildingName, info.SubBuildingName);
            AssignIfBlank(ref m_subBuildingNameWhole, info.SubBuildingNameWhole);
            AssignIfBlank(ref m_subBuildingIdentifier, info.SubBuildingIdent);
            AssignIfBlank(ref m_tFare, info.Throughfare);
            AssignIfBlank(ref m_tFareDesc, info.ThroughfareDescriptor);
            AssignIfBlank(ref m_buildingNameWhole, info.BuildingNameWhole);
        }

        /// <summary>
        /// If the field is blank, it takes the value when the value is non-blank and the result is
        /// false. If the field is already set, it is left as it is and the result is true only when
        /// the value was non-blank, meaning a value went unused. PopulateNameFields ignores the
        /// result, so the fields already set keep their values.
        /// </summary>
        private bool AssignIfBlank(ref string field, string value)
        {
            bool r = (string.IsNullOrWhiteSpace(field));
            if (r)
            {
                if (!(string.IsNullOrWhiteSpace(value)))
                {
                    field = value;
                }
                return false;
            }
            return !(string.IsNullOrWhiteSpace(value));
        }

        private bool MatchesAddress(SydaVan.Core.PAF.Indexes.FullAddress address)
        {
            // All three must agree; names are compared ignoring case under the current culture,
            // and the building number goes through StrMan.AreEqual.
            bool s = string.Equals(m_subBuildingName, address.SubBuildingName, StringComparison.CurrentCultureIgnoreCase)
                && string.Equals(m_buildingNameWhole, address.BuildingInfo.BuildingNameWhole, StringComparison.CurrentCultureIgnoreCase)
                && StrMan.AreEqual(m_buildingNumber, address.BuildingNumber);
            return s;
        }

        /// <summary>
        /// Builds the map of addresses held in a burst
        /// </summary>
        private LDictionary<int, FullAddress> LoadAddressMap(bool Log, ref LDictionary<int, FullAddress> filtered, IStructuredSet burst, IStructuredSet burstIndexes, int limit, NanoStopwatch stopwatch, bool Debug)
        {

            Stopwatch dananasware = null;
            bool debug = false;
            // A null or empty burst returns null and leaves filtered as it is.
            if ((burst != null) && (burst.Count() > 0))
            {
                // The time limit is only checked for bursts larger than m_Perc; smaller ones are
                // never cut short.
                debug = (burst.Count() > m_Perc);
                if (debug)
                {
                    dananasware = Stopwatch.StartNew();
                    dananasware.Start();
                }

                if ((Debug) && (Log))
                {
                    NanoStopwatchLogger.Log(stopwatch, StringTable.Lookup(19725));
                }

                if ((filtered == null) || (filtered.Count == 0))
                {
                    int i = 0;
                    IAddressItem iaddr;
                    FullAddress add;
                    filtered = new LDictionary<int, FullAddress>(burst.Count());
                    bool Track = (Resources.DB.Setting(ref m_settings, Resources.Key.TRACK_ADDRESS_FILTER));
                    IAddressItem[] burstIndexesArray = StructSet.GetArray(Resources.Static.PAFAddress, burst, null, null);
                    // A limit of zero or below reads the whole array; for example, a limit of 50
                    // stops after indexes 0 to 49.
                    for (; i < burstIndexesArray.Length && (limit <= 0 || i < limit); i++)
                    {
                        iaddr = burstIndexesArray[i];
                        add = new FullAddress(iaddr, true, m_lite);
                        // With tracking off every address is kept; with it on, only those
                        // whose postcode equals this burst's, ignoring case.
                        if ((!Track) || (string.Equals(add.PostCode, PostCode, StringComparison.OrdinalIgnoreCase)))
                        {
                            filtered.Add(iaddr.Index(), add);
                        }
                        // Elapsed time is checked only at i = 0, 100, 200 and so on. Once it
                        // passes the threshold, m_timedOut is set and the loop stops, so the map
                        // holds only the addresses read so far.
                        if ((dananasware != null) && (i % 100 == 0) && (dananasware.ElapsedMilliseconds > Resources.DB.TimeThreshold(ref m_settings)))
                        {
                            dananasware.Reset();
                            m_timedOut = true;
                            dananasware = null;
                            break;
                        }
                    }

                    if ((Debug) && (Log))
                    {
                        NanoStopwatchLogger.Log(stopwatch, StringTable.Lookup(19739));
                    }
                }
                else if (burstIndexes != null)
                {
                    using (IEnumerator<int> counter = burstIndexes.GetPoints().GetEnumerator())
                    {
                        while (counter.MoveNext())
                        {
                            int cnt = counter.Current;
                            AddressHelper.AddScore(filtered, cnt);
                        }
                    }
                }

                if ((Debug) && (Log))
                {
                    NanoStopwatchLogger.Log(stopwatch, StringTable.Lookup(19764));
                }
                // The same map is also left in filtered through the ref parameter.
                return filtered;
            }
            return null;
        }

        #endregion

        #region Scoring

        private void ScoreAddresses(ref List<FullAddress> lst)
        {
            if (lst != null)
            {
                int cnt = 0;
                while (cnt < lst.Count)
                {
                    FullAddress a = lst[cnt];
                    // Addresses that already have a scorer keep it, so calling this again only
                    // scores addresses added since the last call.
                    if (a.m_Score == null)
                    {
                        ComputeScore(a);
                    }
                    cnt++;
                }
            }
        }

        private void ComputeScore(SydaVan.Core.PAF.Indexes.FullAddress address)
        {
            address.m_Score = new AddressScorer(address, this, this.Settings);
        }

        #endregion

        #region Binary Search

        /// <summary>
        /// Tries every paf and fName pair and keeps the smallest distance from FindMatchIndex;
        /// order comes from the fName entry that gave it. For example, distances 3 and then 1 give
        /// 1, with order worked out for the second entry. A distance of 0 returns at once.
        /// </summary>
        private int FindBestMatchIndex(string[] paf, string[] fName, out short order)
        {
            int found = int.MaxValue;
            order = 0;
            for (int i = 0; i < paf.Length; i++)
            {
                for (int j = 0; j < fName.Length; j++)
                {
                    int? distance = FindMatchIndex(paf[i], fName[j]);
                    if (distance.HasValue && distance.Value < found)
                    {
                        found = distance.Value;
                        order = ComputePercentage(found, fName[j]);
                        if (distance.Value == 0)
                        {
                            return found;
                        }
                    }
                }
            }
            // When no pair matches, the result is 0 and order stays 0.
            return (found == int.MaxValue) ? 0 : found;
        }

        #endregion

        #endregion
    }
}
