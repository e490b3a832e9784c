/*
 * Narrows a set of candidate address IDs down to a confident match for the input address.
 * TryMatchCandidates scores the candidates through storeScores, then either runs the match engine
 * (ScoreAndRejectAddresses) or falls back to filterClosest. RemoveUnmatchedBuildings then drops
 * candidates whose postcode or building details disagree with the input. The survivors are sorted
 * and reduced to one address per thoroughfare. ScoreAndRejectAddresses moves failures into the
 * shared m_rejected list and m_rejectedIDs set, and RemoveUnmatchedBuildings caches the parsed
 * input in m_BuildingInput for later calls.
 */
using System;
using System.Collections.Generic;
using NLog;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : SydaVan.Core.PAF.Score.IAddressScorable
    {
        /// <summary>
        /// Scores the candidate IDs and reports whether a confident match has been found
        /// </summary>
        private bool TryMatchCandidates(ref SydaVan.Core.Indexes.Sets.IStructuredSet rejectedIDs, ref SydaVan.Core.Indexes.Sets.IStructuredSet possibleComparisonRejects, ref SydaVan.Core.Indexes.LDictionary<int, Indexes.FullAddress> scores, ref List<Indexes.FullAddress> addresses, SydaVan.Core.Indexes.Sets.IStructuredSet bulkIDs, int attempt, bool doPruning, int maxItems, Matching.MatchRules.RuleSet matchingRules)
        {
            // Scoring runs only for a non-empty set under 200 IDs, or under 1000 on the final
            // attempt (attempt == candidateCount - 1). For example, 500 IDs are skipped on attempt
            // 0 but scored on the last attempt.
            bool withinLimits = rejectedIDs != null && rejectedIDs.Count > 0 &&
                (rejectedIDs.Count < 200 || (attempt == candidateCount - 1 && rejectedIDs.Count < 1000));

            if (withinLimits)
            {
                // Clearing bulkIDs means storeScores gets no bulk set unless pruning is on and
                // possibleComparisonRejects exists. The Count check is always false here, since
                // withinLimits already required a positive count.
                if (!doPruning || rejectedIDs.Count <= 0 || possibleComparisonRejects == null)
                    bulkIDs = null;

                scores = storeScores(false, ref scores, rejectedIDs, bulkIDs, maxItems, null, false);

                // The ref parameters carry these results back to the caller, so a skipped call
                // leaves the caller's previous scores and addresses in place.
                addresses = scores?.GetList();

                if (Matching.MatchEngines.getMatchEngine())
                    ScoreAndRejectAddresses(ref addresses, matchingRules);
                else
                    filterClosest(ref addresses);

                RemoveUnmatchedBuildings(ref addresses);

                if (addresses != null)
                {
                    // The m_preferWelsh flag picks the comparer, and it also decides which
                    // duplicate survives below.
                    if (m_preferWelsh)
                        addresses.Sort(CompareAddressesStrict);
                    else
                        addresses.Sort(CompareAddressesRelaxed);
                }

                if (!Matching.MatchEngines.getMatchEngine())
                    filterDuplicateAddresses(ref addresses);
                else
                {
                    // Sorting puts equal thoroughfare names next to each other, so only
                    // neighbouring pairs are compared.
                    for (int i = 1; addresses != null && i < addresses.Count; i++)
                    {
                        Indexes.FullAddress previous = addresses[i - 1];
                        Indexes.FullAddress current = addresses[i];

                        bool sameBlock = Strings.TextCompare.InvariantCompareIsEqual(previous.thoroughfareName, current.thoroughfareName);

                        if (sameBlock)
                        {
                            // If the UDPRNs are equal, both indexes resolve to i - 1, so the
                            // earlier entry is removed. For example, previous 500 and current 300
                            // give highest = i-1 and lowest = i.
                            int highest = current.UdprnI() > previous.UdprnI() ? i : i - 1;
                            int lowest = current.UdprnI() < previous.UdprnI() ? i : i - 1;

                            if (m_preferWelsh)
                                addresses.RemoveAt(lowest);
                            else
                                addresses.RemoveAt(highest);

                            // Stepping back re-checks the new neighbour at position i against the
                            // same previous entry.
                            i--;
                        }
                    }
                }

                // A leading score below 10 counts as confident even when several addresses remain.
                if (addresses != null && addresses.Count > 0)
                    if (addresses[0].score.value < 10)
                        return true;
            }

            // Without a confident score, a match is reported only when exactly one address is
            // left, and this can be a list left over from the caller when scoring was skipped.
            return addresses != null && addresses.Count == 1;
        }

        /// <summary>
        /// Removes addresses whose postcode or building details do not agree with the input
        /// </summary>
        private void RemoveUnmatchedBuildings(ref List<Indexes.FullAddress> addresses)
        {
            if (addresses == null || addresses.Count == 0)
                return;

            // With no building or thoroughfare details in the input, there is nothing to compare,
            // and the list is left untouched.
            if (string.IsNullOrEmpty(m_buildingNumber) && string.IsNullOrEmpty(m_buildingNameWhole) &&
                string.IsNullOrEmpty(m_subBuildingName) && string.IsNullOrEmpty(m_tFare) &&
                string.IsNullOrEmpty(m_tFareDesc))
                return;

            List<int> remove = new List<int>(addresses.Count);
            List<int> unnamed = new List<int>(addresses.Count);
            bool bothUnnamed = false;

            // The input's building info is built once and reused on later calls, so it reflects
            // the field values at the time of the first call.
            if (m_BuildingInput == null)
                m_BuildingInput = new BuildingInfo(m_buildingNumber, m_buildingNameWhole, m_subBuildingNameWhole, m_tFare, m_tFareDesc, m_outcode, m_incode, m_style, false, null);

            for (int i = 0; i < addresses.Count; i++)
            {
                Indexes.FullAddress fullAddress = addresses[i];

                // The full postcode must match unless outcodeOnly is set, and the outcode is
                // checked in every case.
                bool postcodeMismatch = (!outcodeOnly && !matched(m_outcode, m_incode, fullAddress.outcode, fullAddress.incode)) ||
                    outcodeDiffers(m_outcode, fullAddress.outcode);

                if (postcodeMismatch)
                {
                    remove.Add(i);
                    continue;
                }

                bool rejectedPostcode = Indexes.Sets.RejectedPostcodes.matched(m_matchEngine, fullAddress.postcode);

                if (rejectedPostcode)
                {
                    remove.Add(i);
                    continue;
                }

                BuildingInfo compareInfo = Burst.Address.OrganisationChecker.createBuildingInfo(fullAddress);

                bool hasMatch = Burst.Address.OrganisationChecker.compareBuildingInfo(m_BuildingInput, compareInfo);

                if (!hasMatch)
                {
                    remove.Add(i);
                    continue;
                }

                // When both the input and the candidate lack a building name, that candidate is
                // kept. It also triggers the removal of named candidates after the loop.
                if (string.IsNullOrEmpty(Matching.MatchableAddress.assembleName(m_BuildingInput)) && string.IsNullOrEmpty(Matching.MatchableAddress.assembleName(compareInfo)))
                {
                    bothUnnamed = true;
                    continue;
                }

                // Candidates that carry a name the input lacks are held back and dropped only if
                // an unnamed counterpart exists.
                if (string.IsNullOrEmpty(Matching.MatchableAddress.assembleName(m_BuildingInput)) && !string.IsNullOrEmpty(Matching.MatchableAddress.assembleName(compareInfo)))
                    unnamed.Add(i);
            }

            // For example, if index 2 is unnamed like the input and indexes 0 and 4 are named,
            // then 0 and 4 are removed.
            if (bothUnnamed)
                remove.AddRange(unnamed);

            // Sorting lets removal run from the highest index down, so lower indexes stay valid.
            // The last check skips a repeated index.
            remove.Sort();

            int last = -1;
            for (int i = remove.Count - 1; i >= 0; i--)
            {
                if (last != remove[i])
                {
                    addresses.RemoveAt(remove[i]);
                    last = remove[i];
                }
            }
        }

        /// <summary>
        /// Runs the match engine over the addresses and moves the failures into the rejected set
        /// </summary>
        private void ScoreAndRejectAddresses(ref List<Indexes.FullAddress> addresses, Matching.MatchRules.RuleSet matchingRules)
        {
            if (addresses == null || addresses.Count == 0)
                return;

            // The bitwise & evaluates both sides. The list is kept as is only when every input
            // field is empty and lite mode is off.
            if (Functions.BurstFunctions.AllEmpty(new string[] { m_buildingNumber, m_buildingNameWhole, m_subBuildingName, m_tFare, m_tFareDesc, m_organisation }) & !m_lite)
                return;

            List<int> remove = new List<int>(addresses.Count);

            for (int i = 0; i < addresses.Count; i++)
            {
                Indexes.FullAddress address = addresses[i];

                bool valid = false;

                // Addresses that fail the postcode test, or whose UDPRN is already rejected, skip
                // the engine and stay invalid, so they are removed.
                bool postcodeMismatch = (!outcodeOnly && !matched(m_outcode, m_incode, address.outcode, address.incode)) ||
                    outcodeDiffers(m_outcode, address.outcode);

                if (!postcodeMismatch && !m_rejectedIDs.Has(address.UdprnI()))
                {
                    int? score = address.pruneStatus;
                    Matching.MatchableAddress inToCompare = Matching.MatchableAddress.convert(address, false);
                    // The engine is reset for every candidate so that element restrictions from a
                    // previous candidate do not carry over.
                    m_matchEngine.reset();

                    // A null pruneStatus compares as false, so only statuses above 1 or the
                    // always-rescore setting allow the element restriction.
                    if (score > 1 || m_settings.burstAlwaysRescore)
                    {
                        if (m_settings.burstRestrictElements)
                            m_matchEngine.setMatchElements(matchElementKinds);
                    }

                    valid = m_matchEngine.preparedMatch(m_matchableAddress, inToCompare, matchingRules);

                    // The rule-tree positions at the start and end of the match are stored on each
                    // scored address for tracing.
                    addresses[i].trackingRuleEnd = m_matchEngine.getExtendedStatus().lineTreeStructure;

                    Matching.MatchRules.Rule rule = m_matchEngine.matchedRule;
                    Matching.MatchRules.RuleLine? ruleLine = rule == null ? (Matching.MatchRules.RuleLine?)null : rule.ruleLine;
                    addresses[i].trackingRuleStart = ruleLine.HasValue ? ruleLine.Value.lineTreeStructure : null;
                }

                if (!valid)
                    remove.Add(i);
            }

            int last = -1;
            // The adds below are bracketed by BeginBatch and Flush on the rejected ID set.
            m_rejectedIDs.BeginBatch();

            for (int i = remove.Count - 1; i >= 0; i--)
            {
                if (last != remove[i])
                {
                    Indexes.FullAddress rejected = addresses[remove[i]];

                    // The address is appended to m_rejected only if its UDPRN was not already in
                    // the ID set at that point, which prevents repeated entries from this path.
                    if (!m_rejectedIDs.Has(rejected.UdprnI()))
                        m_rejected.Add(rejected);

                    m_rejectedIDs.Add(rejected.UdprnI());

                    addresses.RemoveAt(remove[i]);
                    last = remove[i];
                }
            }

            m_rejectedIDs.Flush();
        }
    }
}
