/*
 * Runs the address-matching passes of BurstBase. CollectMatchingAddresses walks a range of pass
 * indexes, and each index maps through m_settings to a Weight. On a pass it fetches or reuses that
 * weight's result set, folds it into the running requiredFields and hands everything to
 * StaticHolder507.aabl, which narrows the caller's address list and dictionary. FetchByWeight
 * builds one pass's set from the parsed address fields (m_outcode, m_incode, m_tFare, m_town and
 * others). Its ref flags TFareWon and incodeWon carry state from earlier passes to later ones
 * within one call of CollectMatchingAddresses.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.Matching;
using SydaVan.Core.Address.Burst.Formatter;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        #region "Address Matching"

        /// <summary>
        /// Used to perform the overall addres matching.
        /// Wraps all of the calls to sub tasks.
        /// </summary>
        /// <param name="weight">The Weightings that we are liekly to return address sat.</param>
        /// <param name="Weights">The results already fetched for each weighting.</param>
        /// <param name="requiredFields">A Structured set of filters that returned addresses must have</param>
        /// <param name="searchFields">A dictionary of Fulladdress the the best fitting results</param>
        /// <param name="previousAddressList">The current results. These results will be cut down by what hse been matched as this progresses.</param>
        private bool CollectMatchingAddresses(LookupCode weight, AddressResult[] Weights, ref IStructuredSet requiredFields,
            ref LDictionary<int, FullAddress> searchFields, ref List<FullAddress> previousAddressList, int matchLimit, RuleSet ruleSet)
        {
            int TfareStartCounter;
            int TFareMaxCounter;
            List<FullAddress> bestFitFullAddresses;
            LDictionary<int, FullAddress> bestFitDictionary;
            bool TFareWon;
            bool allowWin;
            bool incodeWon;
            bool noPoBox;
            int weightCounter;
            IStructuredSet combination;
            IStructuredSet previousRequired;
            Weight buildingWeight;
            bool clearEmptyResults;
            bool stopWeighting;
            bool enoughFilters;
            bool firstFilter;
            // The pass range depends on m_poBox. When SingletonHolder459.tkl(m_poBox) is true,
            // passes run from 2 up to candidateCount - 1; otherwise only passes 0 and 1 run.
            TfareStartCounter = 0;
            TFareMaxCounter = candidateCount;

            noPoBox = SingletonHolder459.tkl(m_poBox);
            if (noPoBox)
            {
                TfareStartCounter = 2;
            }
            else
            {
                TFareMaxCounter = 2;
            }
            combination = null;

            // The caller's list and dictionary are kept aside and the ref arguments are cleared,
            // so aabl starts from null. If no pass fills them, the kept values are put back after
            // the loop.
            bestFitFullAddresses = previousAddressList;
            bestFitDictionary = searchFields;
            previousAddressList = null;
            searchFields = null;
            requiredFields = null;
            // These flags are shared by every FetchByWeight call in this run. A Postcode hit sets
            // incodeWon, which suppresses a later Town query. A TFareWon set by Postcode or Tfare
            // suppresses a later BuildingNumber query. allowWin stays false here, so FetchByWeight
            // sets TFareWon only when allowWin is true.
            incodeWon = false;
            TFareWon = false;
            allowWin = false;
            weightCounter = TfareStartCounter;

            while (weightCounter < TFareMaxCounter)
            {
                //Adjust the filter as we go.
                buildingWeight = StaticHolder502.aabb(ref m_settings, weightCounter);
                clearEmptyResults = StaticHolder503.aabd(ref m_settings, weightCounter);
                stopWeighting = StaticHolder504.aabf(ref m_settings, weightCounter);
                // A setting for this pass can end all weighting, not just skip this pass.
                if (stopWeighting)
                {
                    break;
                }

                //Check if the buildng pass is sufficient.
                enoughFilters = weight == (LookupCode)255 || ((int)StaticHolder003.ymt(2d, (int)buildingWeight - 1) & (int)weight) > 0;
                if (enoughFilters)
                {
                    if (StaticHolder504.aabf(ref m_settings, weightCounter))
                    {
                        break;
                    }

                    //Start Filters.
                    if (!Weights[weightCounter].IsEnabled)
                    {
                        Weights[weightCounter] = FetchByWeight(weightCounter, ref TFareWon, ref incodeWon, allowWin);
                    }

                    previousRequired = requiredFields;
                    firstFilter = true;
                    // The first pass that runs takes its set as is. Later passes merge with the
                    // running set through aabj, which also receives combination by ref.
                    // firstFilter tells aabl which case applies.
                    if (requiredFields == null)
                    {
                        requiredFields = Weights[weightCounter].StructuredSet;
                    }
                    else
                    {
                        requiredFields = StaticHolder506.aabj(previousRequired, Weights[weightCounter].StructuredSet, ref combination);
                        firstFilter = false;
                    }

                    // aabl receives the running set, this pass's set and the caller's list and
                    // dictionary by ref. A true return ends all passes.
                    if (StaticHolder507.aabl(this, ref requiredFields, ref Weights[weightCounter].StructuredSet, ref searchFields,
                        ref previousAddressList, combination, weightCounter, firstFilter, matchLimit, ruleSet))
                    {
                        break;
                    }

                    // If merging left nothing and aabp approves this pass index, the filter goes
                    // back to its state before this pass. In that case this weight is dropped
                    // rather than emptying the results.
                    if ((requiredFields == null || SetCounter.ygf(requiredFields) == 0)
                        && StaticHolder509.aabp(StaticHolder508.aabn(StaticHolder473.zyv()), weightCounter))
                    {
                        requiredFields = previousRequired;
                    }

                    // A non-null empty filter that was not restored ends the loop, since later
                    // passes could only merge into it.
                    if (requiredFields != null && SetCounter.ygf(requiredFields) == 0)
                    {
                        break;
                    }
                }
                weightCounter++;
            }

            if ((previousAddressList == null))
            {
                //Now move the best fit full addresses back into previous address 
                previousAddressList = bestFitFullAddresses;
                searchFields = bestFitDictionary;
            }
            // The return value is true on every path, so callers see the outcome only through the
            // ref arguments.
            return true;
        }

        private bool HasFareOrTown()
        {
            bool hasFareOrTown;
            // A true aabr setting makes this true regardless of the fields. Otherwise the result
            // is false only when tkl is true for both m_tFare and m_town.
            if (StaticHolder510.aabr(ref m_settings))
            {
                hasFareOrTown = true;
            }
            else if (SingletonHolder459.tkl(m_tFare) && SingletonHolder459.tkl(m_town))
            {
                hasFareOrTown = false;
            }
            else
            {
                hasFareOrTown = true;
            }
            return hasFareOrTown;
        }

        private bool MatchesBothIgnoreCase(string startAdd, string endAdd, string set1, string set2)
        {
            // When tkl holds for both ends, this returns true without comparing against set1 or
            // set2.
            if (SingletonHolder459.tkl(startAdd) && SingletonHolder459.tkl(endAdd))
            {
                return true;
            }

            //compare row by row.
            if (StaticHolder511.aabt(set1, startAdd, StringComparison.CurrentCultureIgnoreCase)
                && StaticHolder511.aabt(set2, endAdd, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }
            return false;
        }

        private bool MatchesFirstWords(string fnum, string snum)
        {
            bool isExact;
            // The result is false when tkl holds for fnum, when either split yields no elements,
            // or when svv returns true for the two first elements. Only an svv result of false on
            // the first elements gives true.
            if (SingletonHolder459.tkl(fnum))
            {
                isExact = false;
            }
            else
            {
                string[] firstSplitnumbers = SelfHolder319.wno(fnum, null, null);
                string[] secondSplitNumbers = SelfHolder319.wno(snum, null, null);

                if (firstSplitnumbers.Length < 1 || secondSplitNumbers.Length < 1)
                {
                    isExact = false;
                }
                else if (SingletonHolder2702.svv(firstSplitnumbers[0], secondSplitNumbers[0]))
                {
                    isExact = false;
                }
                else
                {
                    isExact = true;
                }
            }
            return isExact;
        }
        #endregion

        private AddressResult FetchByWeight(int tFarestartCounter, ref bool TFareWon, ref bool incodeWon, bool allowWin)
        {
            // tFarestartCounter is the pass index. It selects the Weight through the same aabb
            // lookup that CollectMatchingAddresses uses.
            AddressResult workingWeights = StaticHolder491.aaaf();
            Weight weight = StaticHolder502.aabb(ref m_settings, tFarestartCounter);
            bool clearEmptyResults = StaticHolder503.aabd(ref m_settings, tFarestartCounter);

            switch (weight)
            {
                case Weight.POPostcode:
                    // The PO lookups take m_poBox with either the postcode parts or the town.
                    workingWeights.StructuredSet = StaticHolder513.aabx(StaticHolder512.aabv(m_engine), m_outcode,
                        m_incode, m_poBox);
                    workingWeights.IsEnabled = true;
                    break;
                case Weight.POTown:
                    workingWeights.StructuredSet = StaticHolder514.aabz(StaticHolder512.aabv(m_engine), m_town, m_poBox);
                    workingWeights.IsEnabled = true;
                    break;
                case Weight.Postcode:
                    // Postcode tries up to three queries. The first uses the full postcode with
                    // the building fields, and a non-empty result sets incodeWon.
                    workingWeights.StructuredSet = StaticHolder516.aacd(StaticHolder515.aacb(m_engine), m_outcode, m_incode,
                        m_buildingNumber, m_buildingNameWhole, m_subBuildingName);
                    if (workingWeights.StructuredSet != null)
                    {
                        // The non-short-circuit & evaluates both sides. Both flags are set only
                        // when the set is non-empty and allowWin is true.
                        if (SetCounter.ygf(workingWeights.StructuredSet) > 0 & allowWin)
                        {
                            incodeWon = true;
                            TFareWon = true;
                        }
                        else if (SetCounter.ygf(workingWeights.StructuredSet) > 0)
                        {
                            incodeWon = true;
                        }
                    }

                    if (workingWeights.StructuredSet == null || SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        // If the building-level query finds nothing, this falls back to outcode
                        // plus incode only.
                        workingWeights.StructuredSet = StaticHolder517.aacf(StaticHolder515.aacb(m_engine), m_outcode, m_incode);
                    }

                    // The third query, on outcode with the building fields, runs only when the
                    // fallback returned null and aach allows it. An empty but non-null set does
                    // not reach it.
                    if (workingWeights.StructuredSet == null && StaticHolder518.aach(ref m_settings))
                    {
                        workingWeights.StructuredSet = StaticHolder519.aacj(StaticHolder515.aacb(m_engine), m_outcode, m_buildingNumber,
                            m_buildingNameWhole, m_subBuildingName);
                    }

                    // With clearEmptyResults on, an empty set becomes null. Because of this, an
                    // empty pass leaves nothing to merge in CollectMatchingAddresses.
                    if (clearEmptyResults && workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = null;
                    }

                    workingWeights.IsEnabled = true;
                    break;
                case Weight.Tfare:
                    IStructuredSet phraseCombo = null;
                    string buildname = null;
                    string tfare = null;
                    bool phraseOrt = false;

                    // An extra phrase query is built only when tkl holds for m_tFare, tkl does not
                    // hold for m_buildingNameWhole, and wra of that name returns a space.
                    // m_buildingNameIdentifier must also pass the tkl test as not true. In that
                    // case m_buildingName stands in for the fare.
                    if (SingletonHolder459.tkl(m_tFare) && !SingletonHolder459.tkl(m_buildingNameWhole)
                        && SelfHolder364.wra(m_buildingNameWhole) == ' ')
                    {
                        buildname = m_buildingNameIdentifier;
                        if (!SingletonHolder459.tkl(buildname))
                        {
                            tfare = m_buildingName;
                            phraseOrt = true;
                        }
                    }

                    if (phraseOrt)
                    {
                        phraseCombo = StaticHolder521.aacn(StaticHolder520.aacl(m_engine), tfare, buildname, m_buildingNumber,
                            m_subBuildingName);
                    }

                    // The main fare query runs in every case. A phrase result is joined to it
                    // through yzh, or used alone when the main query returns null.
                    workingWeights.StructuredSet = StaticHolder521.aacn(StaticHolder520.aacl(m_engine), m_tFare,
                        m_tFareDesc, m_buildingNumber, m_buildingNameWhole);

                    if (phraseCombo != null)
                    {
                        workingWeights.StructuredSet = (workingWeights.StructuredSet == null ? phraseCombo : StaticHolder141.yzh(workingWeights.StructuredSet, phraseCombo));
                    }

                    // When the combined set is non-empty but allowWin is false, neither branch
                    // runs and the set is kept. The fare-and-description fallback runs only on a
                    // null or empty set.
                    if ((workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) > 0) & allowWin)
                    {
                        TFareWon = true;
                    }
                    else if (workingWeights.StructuredSet == null || SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = StaticHolder522.aacp(StaticHolder520.aacl(m_engine), m_tFare, m_tFareDesc);
                    }

                    if (clearEmptyResults && workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = null;
                    }

                    workingWeights.IsEnabled = true;
                    break;
                case Weight.Town:
                    // Town is skipped when an earlier Postcode pass in this run set incodeWon,
                    // leaving the set as aaaf created it. 10000 is passed to aact along with the
                    // town and building fields.
                    if (!incodeWon)
                    {
                        workingWeights.StructuredSet = StaticHolder524.aact(StaticHolder523.aacr(m_engine), m_town,
                            m_buildingNumber, m_buildingNameWhole, m_subBuildingName, 10000);
                    }

                    if (clearEmptyResults && workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = null;
                    }

                    workingWeights.IsEnabled = true;
                    break;
                case Weight.Organisation:
                    workingWeights.StructuredSet = StaticHolder526.aacx(StaticHolder525.aacv(m_engine), m_organisation);
                    if (clearEmptyResults && workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = null;
                    }

                    workingWeights.IsEnabled = true;
                    break;
                case Weight.Phrase:
                    break;
                case Weight.BuildingNumber:
                    // BuildingNumber reuses the Organisation lookup, aacx on aacv(m_engine). It
                    // passes sfz(m_buildingNumber) when a number exists and m_buildingNameWhole
                    // otherwise. It is skipped once TFareWon is set.
                    if (!TFareWon)
                    {
                        if ((m_buildingNumber != null))
                        {
                            workingWeights.StructuredSet = StaticHolder526.aacx(StaticHolder525.aacv(m_engine), SingletonHolder0662.sfz(m_buildingNumber));
                        }
                        else
                        {
                            workingWeights.StructuredSet = StaticHolder526.aacx(StaticHolder525.aacv(m_engine), m_buildingNameWhole);
                        }
                    }

                    if (clearEmptyResults && workingWeights.StructuredSet != null && SetCounter.ygf(workingWeights.StructuredSet) == 0)
                    {
                        workingWeights.StructuredSet = null;
                    }

                    workingWeights.IsEnabled = true;
                    break;
            }

            return workingWeights;
        }
    }
}
