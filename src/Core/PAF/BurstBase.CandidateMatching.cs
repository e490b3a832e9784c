/*
 * Narrows a set of address keys by visiting lookup ordinals in order, building each ordinal's
 * candidate set and combining it with the sets already gathered. TryMatchAddresses runs the loop
 * and calls BuildCandidate for each ordinal not yet built. It passes ResolveUniqueMatch the
 * combined set after each step and stops when that call reports success. BuildCandidate shares two
 * ref flags across calls, so a postcode hit at one ordinal makes a later Town ordinal skip its
 * lookup. The other helpers compare address parts and name tokens.
 */
using System;

using System.Collections.Generic;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using static SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {

        /// <summary>
        /// Returns true in every case; results come back through the ref arguments. On entry f and
        /// e are kept aside and cleared. If no step writes a new list into f, the caller's f and e
        /// are put back.
        /// </summary>
        bool TryMatchAddresses(ByteCode a, AddressCandidate[] b,
                       ref IStructuredSet c,
                       ref LDictionary<int,FullAddress> e, ref List<FullAddress> f,
                       int i, RuleSet l)
        {
            // With no PO box the loop covers ordinals 2 up to lookupDepth. With a PO box it covers
            // only ordinals 0 and 1.
            int m = 0;
            int n = this.lookupDepth;
            bool x = string.IsNullOrEmpty(this.m_poBox);

            if (x)
                m = 2;
            else
                n = 2;

            IStructuredSet o = null;
            var p = f;
            LDictionary<int, FullAddress> r = e;
            f = null;
            e = null;
            c = null;
            // s and t persist across BuildCandidate calls for the whole loop. s records a postcode
            // hit, which suppresses the Town lookup. t suppresses the BuildingNumber lookup.
            bool s = false; bool t = false; bool w = false;

            int y = m;
            while (y < n)
            {
                Weight ai = m_settings.GetWeightAtOrd(y);

                if (m_settings.StopAtOrg(y))
                    break;

                // An ordinal is used when a is Maximum or when bit (weight - 1) is set in a. For
                // example, a weight value of 3 tests mask 4. A weight value of 0 gives Pow(2, -1)
                // = 0.5, which casts to 0, so that weight is taken only under Maximum.
                if (a == ByteCode.Maximum || ((int)Math.Pow(2d, (int)ai - 1) & (int)a) > 0)
                {
                    if (m_settings.StopAtOrg(y))
                        break;

                    // Candidates are built once and cached in b. A candidate that is still not
                    // Enabled after building, such as Phrase, is rebuilt on every pass.
                    if (!b[y].Enabled)
                        b[y] = BuildCandidate(y, ref t, ref s, w);

                    // ac keeps the set from before this step so a disregardable ordinal that
                    // empties the result can be rolled back.
                    var ac = c;
                    bool db = true;

                    // The first used ordinal takes its set as is, and db stays true. Later
                    // ordinals are combined through Set.Distil, with o as a ref argument carried
                    // between calls.
                    if (c == null)
                    {
                        c = b[y].StructuredSet;
                    }
                    else
                    {
                        c = Set.Distil(ac, b[y].StructuredSet, ref o);
                        db = false;
                    }

                    bool ad = ResolveUniqueMatch(ref c, ref b[y].StructuredSet, ref e, ref f, o, y, db, i, l);

                    if (ad)
                        break;

                    // Disregardable is read from a fresh Settings(true), not from m_settings. An
                    // empty or null result at such an ordinal is discarded, and the earlier set
                    // carries on.
                    if ((c == null || KeySetCounter.Count(c) == 0) && new Settings(true).GetDisregradableAtOrd(y))
                        c = ac;

                    // An empty set ends the search. A null set does not, so the loop goes on to
                    // the next ordinal.
                    if (c != null && KeySetCounter.Count(c) == 0)
                        break;
                }

                y = y + 1;
            }

            if (f == null)
            {
                f = p;
                e = r;
            }

            return true;
        }

        private bool ShouldUseTownSearch()
        {
            bool b;

            // Any positive TownLUPWeight turns on town search, whatever the town fields hold.
            if (m_settings.TownLUPWeight > 0)
            {
                b = true;
            }
            else
            {
                // Town search is used unless both m_tFare and m_town are null or empty.
                b = !(string.IsNullOrEmpty(this.m_tFare) && string.IsNullOrEmpty(this.m_town));
            }

            return b;
        }


        private bool AddressPartsEqual(string a, string b, string c, string e)
        {
            // When a and b are both null or empty, the parts count as equal without comparing c or e.
            // Otherwise both pairs must match, ignoring case under the current culture.
            bool f = (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b));
            bool g;

            if (f)
            {
                g = true;
            }
            else
            {
                g = string.Equals(c, a, StringComparison.CurrentCultureIgnoreCase) &&
                    string.Equals(e, b, StringComparison.CurrentCultureIgnoreCase);
            }

            return g;
        }

        private bool MatchesNameSets(string a, string b)
        {
            string[] c = null, e = null;
            bool f = string.IsNullOrEmpty(a);

            if (f)
            {
                return false;
            }

            c = FieldValueSplitter.Split(a, null, null);
            e = FieldValueSplitter.Split(b, null, null);

            // Either side splitting into no tokens counts as no match. Only a is checked for null
            // or empty before splitting.
            if (c.Length < 1 || e.Length < 1)
            {
                return false;
            }

            // Only the first token of each side is compared. The result is true when they differ,
            // ignoring case.
            return !string.Equals(c[0], e[0], StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Builds the candidate for ordinal a from the lookup that matches its weight. b and c are
        /// ref flags shared with the caller's loop. c is set when the full postcode lookup returns
        /// keys. b is set when a postcode or Tfare lookup returns keys and e is true. Weights
        /// without a case here return an empty candidate.
        /// </summary>
        private AddressCandidate BuildCandidate(int a, ref bool b, ref bool c, bool e)
        {

            AddressCandidate f = new AddressCandidate();

            Weight i = this.m_settings.GetWeightAtOrd(a);

            // When the ordinal is disregardable, an empty set is replaced by null at the end of
            // each case, so callers see no result rather than an empty one.
            bool l = this.m_settings.GetDisregradableAtOrd(a);

            Weight m = i;

            switch (m)
            {
                case Weight.POPostcode:
                    {
                        f.StructuredSet = this.m_engine.POBox.GetPC(this.m_outcode, this.m_incode, this.m_poBox);
                        f.Enabled = true;
                        break;
                    }
                case Weight.POTown:
                    {
                        f.StructuredSet = this.m_engine.POBox.GetTown(this.m_town, this.m_poBox);
                        f.Enabled = true;
                        break;
                    }
                case Weight.Postcode:
                    {

                        // Tries the most specific lookup first, using postcode plus building
                        // details. If that gives nothing, it falls back to outcode and incode
                        // only. If the result is still null and RetryOutboundOnly is set, it tries
                        // the outcode with the building details.
                        f.StructuredSet = this.m_engine.PostCodes.Get(this.m_outcode, this.m_incode, this.m_buildingNumber, this.m_buildingNameWhole, this.m_subBuildingName);

                        if (f.StructuredSet != null)
                        {
                            // c marks a postcode hit that the later Town ordinal checks. b is
                            // raised as well only when e is true.
                            if (KeySetCounter.Count(f.StructuredSet) > 0 && e == true)
                            {
                                b = c = true;
                            }
                            else if (KeySetCounter.Count(f.StructuredSet) > 0)
                            {
                                c = true;
                            }
                        }

                        if (f.StructuredSet == null || KeySetCounter.Count(f.StructuredSet) == 0)
                        {
                            // This fallback also replaces a non-null empty set. The outbound retry
                            // below runs only on null.
                            f.StructuredSet = this.m_engine.PostCodes.Get(this.m_outcode, this.m_incode);
                        }

                        if (f.StructuredSet == null && this.m_settings.RetryOutboundOnly)
                        {
                            f.StructuredSet = this.m_engine.PostCodes.GetO(this.m_outcode, this.m_buildingNumber, this.m_buildingNameWhole, this.m_subBuildingName);
                        }
                        if ((l && (f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) == 0)))
                        {
                            f.StructuredSet = null;
                        }
                        f.Enabled = true;
                        break;

                    }
                case Weight.Tfare:
                    {
                        IStructuredSet n = null;
                        string o = null;
                        string p = null;
                        bool r = false;

                        // A second lookup runs only when m_tFare is null or empty,
                        // m_buildingNameWhole is not and ends in a space, and
                        // m_buildingNameIdentifier is not null or empty.
                        if (string.IsNullOrEmpty(this.m_tFare) && !string.IsNullOrEmpty(this.m_buildingNameWhole) && TextEnds.LastChar(this.m_buildingNameWhole) == ' ')
                        {
                            o = this.m_buildingNameIdentifier;

                            if (!string.IsNullOrEmpty(o))
                            {
                                p = this.m_buildingName;
                                r = true;
                            }
                        }

                        if (r)
                        {
                            n = this.m_engine.TFares.Get(p, o, this.m_buildingNumber, this.m_subBuildingName);
                        }

                        f.StructuredSet = this.m_engine.TFares.Get(this.m_tFare, this.m_tFareDesc, this.m_buildingNumber, this.m_buildingNameWhole);

                        if (n != null)
                        {
                            f.StructuredSet = f.StructuredSet != null ? StructuredSets.Union(f.StructuredSet, n) : n;
                        }

                        if (f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) > 0 && e == true)
                        {
                            b = true;
                        }
                        else if (f.StructuredSet == null || KeySetCounter.Count(f.StructuredSet) == 0)
                        {
                            f.StructuredSet = this.m_engine.TFares.Get(this.m_tFare, this.m_tFareDesc);
                        }

                        if (l == true && f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) == 0)
                        {
                            f.StructuredSet = null;
                        }
                        f.Enabled = true;
                        break;
                    }
                case Weight.Town:
                    {
                        // After a postcode hit, the town lookup is skipped, and this candidate
                        // keeps whatever set the new AddressCandidate starts with. The last
                        // argument, 10000, is passed to Towns.Get as given.
                        if (c == false)
                        {
                            f.StructuredSet = this.m_engine.Towns.Get(this.m_town, this.m_buildingNumber, this.m_buildingNameWhole, this.m_subBuildingName, 10000);

                        }
                        if ((l == true && f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) == 0))
                        {
                            f.StructuredSet = null;
                        }
                        f.Enabled = true;
                        break;
                    }
                case Weight.Organisation:
                    {

                        f.StructuredSet = this.m_engine.Organisations.Get(this.m_organisation);

                        if ((l == true && f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) == 0))
                        {
                            f.StructuredSet = null;
                        }
                        f.Enabled = true;
                        break;
                    }
                case Weight.Phrase:
                    {
                        // Phrase sets nothing, so Enabled keeps its constructed value.
                        break;
                    }
                case Weight.BuildingNumber:
                    {
                        // Skipped once b is raised. The key comes from the trimmed building
                        // number, or from the whole building name when the number is null. Both go
                        // to the Organisations index.
                        if (b==false)
                        {
                            if (this.m_buildingNumber != null)
                            {
                                f.StructuredSet = this.m_engine.Organisations.Get(NullSafeText.Trim(this.m_buildingNumber));
                            }
                            else
                            {
                                f.StructuredSet = this.m_engine.Organisations.Get(this.m_buildingNameWhole);
                            }
                        }

                        if (l && f.StructuredSet != null && KeySetCounter.Count(f.StructuredSet) == 0)
                        {
                            f.StructuredSet = null;
                        }
                        f.Enabled = true;
                        break;
                    }
            }

            return f;
        }

    }
}
