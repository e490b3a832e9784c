/*
 * Narrows the addresses loaded from a found index set and decides whether a lookup has reached one
 * address. ResolveUniqueMatch loads candidates through LoadAddressMap and filters them in one of
 * two ways, chosen by a static flag: ApplyMatchRules runs the match engine, and
 * FilterByBuildingNumber compares buildings. It then prunes, sorts and removes entries that share
 * a UDPRN. Both filters record indexes first and delete from the highest index down, so the
 * indexes still to be removed stay valid. m_BuildingInput is built on first use and then reused,
 * and m_rejected and m_rejectedIDs grow across calls.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using static SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaVan.Core.PAF
{
 public partial class BurstBase : IAddressScorable
 {
  private bool ResolveUniqueMatch(ref IStructuredSet found, ref IStructuredSet previous, ref LDictionary<int, FullAddress> results, ref List<FullAddress> candidates, IStructuredSet filter, int depth, bool useFilter, int maxResults, RuleSet rules)
  {
   bool hasCandidates = false;

   FullAddress previousAddress = null, currentAddress = null;

   bool sameAddress = false;

   // Small sets are searched at any depth, larger ones only at the last depth: 150 found passes
   // anywhere, 500 only at lookupDepth - 1, and 1000 never.
   bool searchable = found != null && found.Count > 0 && (found.Count < 200 || (depth == (this.lookupDepth - 1) && found.Count < 1000));

   if (searchable)
   {
    if (!useFilter || found.Count <= 0 || previous == null)
    {
     filter = null;
    }

    results = LoadAddressMap(false, ref results, found, filter, maxResults, null, false);

    candidates = (results == null ? null : results.GetList());

    if (Resources.Static.UsePostiveRuleSet)
    {
     ApplyMatchRules(ref candidates, rules);
    }
    else
    {
     FilterByBuildingNumber(ref candidates);
    }

    PruneWeakerAddresses(ref candidates);

    hasCandidates = candidates != null;

    if (hasCandidates)
    {
     if (!m_preferWelsh)
     {
      candidates.Sort(CompareAddressesLoose);
     }
     else
     {
      candidates.Sort(CompareAddressesStrict);
     }
    }

    if (!Resources.Static.UsePostiveRuleSet)
    {
     FilterBuildingMatches(ref candidates);
    }
    else
    {
     // Only neighbouring entries are compared, so a UDPRN duplicate is dropped only where the sort
     // has put the two entries next to each other.
     for (int x = 1; candidates != null && x < candidates.Count; x++)
     {
      previousAddress = candidates[x - 1];
      currentAddress = candidates[x];

      sameAddress = Equals(previousAddress.UDPRN, currentAddress.UDPRN);

      if (sameAddress)
      {
       // With IDs 5 and 9 on one UDPRN, m_preferWelsh keeps 9 and removes 5; otherwise 9 is
       // removed.
       int higher = currentAddress.ID > previousAddress.ID ? x : x - 1;
       int lower = currentAddress.ID < previousAddress.ID ? x : x - 1;

       if (m_preferWelsh)
       {
        candidates.RemoveAt(lower);
       }
       else
       {
        candidates.RemoveAt(higher);
       }

       // Stepping back makes the entry that slid into slot x be compared with its new neighbour.
       x--;
      }
     }
    }

    if (candidates != null && candidates.Count > 0 && candidates[0].Score.TotalScore < 10)
    {
     return true;
    }
   }

   // When the set is not searchable, candidates keeps whatever list the caller passed in, and that
   // list decides the result.
   return candidates != null && candidates.Count == 1;
  }

  /// <summary>A full postcode was given, so a candidate can be held to it.</summary>
  private bool IsAPostcode(string outcode, string incode, string county, string town)
  {
   return !string.IsNullOrEmpty(outcode) && !string.IsNullOrEmpty(incode);
  }

  /// <summary>Only a county stands where the postcode district should, so the candidate cannot be confirmed.</summary>
  private bool IsAPostcode(string outcode, string county)
  {
   return string.IsNullOrEmpty(outcode) && !string.IsNullOrEmpty(county);
  }

  private void FilterByBuildingNumber(ref List<FullAddress> addresses)
  {
   List<int> numbered = null;

   bool unnumberedFound = false;

   int lastRemoved = 0;

   bool noBuildingInput;

   BuildingInfo candidateBuilding = null;

   bool mismatch;

   if (addresses == null || addresses.Count == 0)
   {
    return;
   }

   // With no building, sub-building or fare detail in the input, there is nothing to compare, so
   // every candidate is kept.
   if (string.IsNullOrEmpty(m_buildingNumber) && string.IsNullOrEmpty(m_buildingNameWhole) && string.IsNullOrEmpty(m_subBuildingName) && string.IsNullOrEmpty(m_tFare) && string.IsNullOrEmpty(m_tFareDesc))
   {
    return;
   }

   List<int> toRemove = new List<int>(addresses.Count);

   numbered = new List<int>(addresses.Count);

   unnumberedFound = false;

   noBuildingInput = m_BuildingInput == null;

   // The input building is built once from the current fields and kept for later calls while it is
   // non-null.
   if (noBuildingInput)
   {
    m_BuildingInput = new BuildingInfo(m_buildingNumber, m_buildingNameWhole, m_subBuildingNameWhole, m_tFare, m_tFareDesc, m_outcode, m_incode, m_style);
   }

   for (int n = 0; n < addresses.Count; n++)
   {
    FullAddress address = addresses[n];

    bool exclude;

    if (!postcodeChecked && !IsAPostcode(m_outcode, m_incode, address.Alias?.AdministrativeCounty, address.PostTown))
    {
     exclude = true;
    }
    else
    {
     exclude = IsAPostcode(m_outcode, address.Alias?.AdministrativeCounty);
    }

    if (exclude)
    {
     toRemove.Add(n);
    }
    else
    {
     bool incodeMatched = m_matchableAddress.IncodeMatch(address.Incode);

     if (incodeMatched)
     {
      toRemove.Add(n);
     }
     else
     {
      candidateBuilding = address.BuildingInfo;

      mismatch = !m_BuildingInput.CompareBuildings(candidateBuilding);

      if (mismatch)
      {
       toRemove.Add(n);
      }
      else
      {
       bool bothUnnumbered = string.IsNullOrEmpty(m_BuildingInput.BuildingNumber) && string.IsNullOrEmpty(candidateBuilding.BuildingNumber);

       // An unnumbered pair is kept but left out of numbered, so the pass at the end cannot remove
       // it.
       if (bothUnnumbered)
       {
        unnumberedFound = true;
        continue;
       }

       bool onlyCandidateNumbered = string.IsNullOrEmpty(m_BuildingInput.BuildingNumber) && !string.IsNullOrEmpty(candidateBuilding.BuildingNumber);

       if (onlyCandidateNumbered)
       {
        numbered.Add(n);
       }
      }
     }
    }
   }

   // If any candidate matches an unnumbered input without a number, numbered candidates are
   // dropped. For input "Rose Cottage", a candidate "Rose Cottage" with no number keeps "12 Rose
   // Cottage" out.
   if (unnumberedFound)
   {
    toRemove.AddRange(numbered);
   }

   // Indexes from numbered are appended after the others, so sorting restores ascending order
   // before the reverse walk.
   toRemove.Sort();

   lastRemoved = -1;

   for (int index = toRemove.Count - 1; index >= 0; index--)
   {
    if (lastRemoved != toRemove[index])
    {
     addresses.RemoveAt(toRemove[index]);

     lastRemoved = toRemove[index];
    }
   }
  }

  private void ApplyMatchRules(ref List<FullAddress> addresses, RuleSet rules)
  {
   bool matched = false;

   FullAddress address = null;

   MatchableAddress candidate = null;

   int? occupancy = null;

   if (addresses == null || addresses.Count == 0)
   {
    return;
   }

   // The lite mode still runs the rules when every input field is empty.
   bool nothingToMatch = new string[] { m_buildingNumber, m_buildingNameWhole, m_subBuildingName, m_tFare, m_tFareDesc, m_organisation }.All(string.IsNullOrEmpty) & m_lite == false;

   if (nothingToMatch)
   {
    return;
   }

   List<int> toRemove = new List<int>(addresses.Count);

   for (int l = 0; l < addresses.Count; l++)
   {
    matched = false;

    address = addresses[l];

    bool exclude;

    if (!postcodeChecked && !IsAPostcode(m_outcode, m_incode, address.Alias?.AdministrativeCounty, address.PostTown))
    {
     exclude = true;
    }
    else
    {
     exclude = IsAPostcode(m_outcode, address.Alias?.AdministrativeCounty);
    }

    if (exclude)
    {
     toRemove.Add(l);
    }
    else if (!m_rejectedIDs.Contains(address.ID))
    {
     candidate = new MatchableAddress(address, false);

     // Ignored columns are reset for each candidate, so a setting made for a flat does not carry
     // over to the next address.
     m_matchEngine.ClearIgnoredColumns();

     occupancy = address.NumberOfHouseholds ?? 0;

     // Multi-household properties, or all properties when MatchFlatsRegardless is set, have the
     // matchElementTypes columns ignored, but only when MatchFlatsOnlyOnMR is on.
     if (occupancy > 1 || m_settings.MatchFlatsRegardless)
     {
      if (m_settings.MatchFlatsOnlyOnMR)
      {
       m_matchEngine.SetIgnoredColumns(matchElementTypes);
      }
     }

     matched = m_matchEngine.SameAddress(m_matchableAddress, candidate, rules);

     // The engine's pattern is stored even when the match fails.
     addresses[l].MatchPattern = m_matchEngine.Pattern.ToString();

     FullAddress current = addresses[l];
     RuleLine? line;
     {
      var rule = m_matchEngine.PassedRule;
      if (rule == null)
      {
       line = null;
      }
      else
      {
       line = rule.RuleLine;
      }
     }
     current.MatchRule = line.HasValue ? line.Value.ToString() : null;
    }

    if (!matched)
    {
     toRemove.Add(l);
    }
   }

   int lastRemoved = -1;

   m_rejectedIDs.Lock();

   for (int index = toRemove.Count - 1; index >= 0; index--)
   {
    if (lastRemoved != toRemove[index])
    {
     FullAddress rejected = addresses[toRemove[index]];

     // m_rejected gets each ID at most once, even when the same address is rejected in several
     // calls.
     if (!m_rejectedIDs.Contains(rejected.ID))
     {
      m_rejected.Add(rejected);
     }

     m_rejectedIDs.Add(rejected.ID);

     addresses.RemoveAt(toRemove[index]);

     lastRemoved = toRemove[index];
    }
   }

   m_rejectedIDs.UnLock();
  }
 }
}
