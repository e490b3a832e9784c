/*
 * Turns a UK burst address into the building, sub-building, thoroughfare, locality and postcode
 * fields that the partial BurstBase class matches with, starts the search through go, and prunes
 * candidate FullAddress lists. GoBurst sets the style, settings, engine and the m_ building
 * fields, and RemoveDuplicateAddresses reads those fields when it builds m_BuildingInput.
 * RemoveDuplicateAddresses marks candidates by index and deletes them in one pass from the end.
 * KeepMatchingBuildingAddresses rebuilds the list in reverse order and can keep only exact parent
 * buildings. Both take the list by ref, and the second replaces it with a new list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Burst.Address.Formatter;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using static SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry;
using SydaVan.Core.Matching;
using SydaVan.Core.Debugging;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.XML;
using SydaVan.Core.Burst.XMLTypes;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Burst.Address;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        #region Scoring
        /// <summary>
        /// Marks candidates for removal by index, comparing each entry only with the one just
        /// before it, then deletes the marked ones from the same list.
        /// </summary>
        private void RemoveDuplicateAddresses(ref List<FullAddress> res)
        {
            if (res == null || res.Count == 0)
            {
                return;
            }

            // nothing to compare the buildings against
            if (string.IsNullOrWhiteSpace(m_buildingNumber)
                && string.IsNullOrWhiteSpace(m_buildingNameWhole)
                && string.IsNullOrWhiteSpace(m_subBuildingName)
                && string.IsNullOrWhiteSpace(m_tFare)
                && string.IsNullOrWhiteSpace(m_tFareDesc))
            {
                return;
            }

            // Indexes to delete; the same index can be added more than once, for example by the
            // date and location test and again by the AddressKey test.
            List<int> list = new List<int>(res.Count);

            // get a BuildingInfo if there isn't one
            if (m_BuildingInput == null)
            {
                // Built from the current input fields on first use, then reused by later calls on
                // this instance.
                m_BuildingInput = new BuildingInfo(m_buildingNumber, m_buildingNameWhole, m_subBuildingNameWhole, m_tFare, m_tFareDesc, m_outcode, m_incode, m_style, false);
            }

            // o keeps the previous entry even when that entry was itself marked, so comparisons
            // always run between neighbours of the original list.
            FullAddress o = null;
            for (int i = 0; i < res.Count; i++)
            {
                var check = res[i];
                int count = list.Count;

                // An entry with an empty key is always flagged. An entry without a building is
                // flagged only when there is more than one candidate, so a single result without a
                // building is kept.
                if (check.key.Length == 0 || (res.Count > 1 && !check.HasBuilding()))
                {
                    list.Add(i);
                }
                else if (check.key.NameScore > m_Perc)
                {
                    // Scores above m_Perc or above the settings' building score limit mark the
                    // entry on their own, without looking at its neighbour.
                    list.Add(i);
                }
                else if (check.key.SubBuildingScore > m_settings.GetBuildingScoreLimit())
                {
                    list.Add(i);
                }
                else if (o != null // Existing
                    && count == list.Count)
                {
                    // For neighbours with the same date and location, the current entry is dropped
                    // if its parent building score is lower; otherwise the one with the larger
                    // key.Number is dropped. Example: previous 4 and current 7 marks i, previous 7
                    // and current 4 marks i - 1, and equal numbers mark nothing.
                    if (check.key.date == o.key.date
                        && check.LocationX == o.LocationX
                        && check.LocationY == o.LocationY) //  and the same as lower
                    {
                        if (check.key.ParentBuildingScore < o.key.ParentBuildingScore)
                        {
                            list.Add(i);
                        }
                        else if (check.key.Number != o.key.Number)
                        {
                            if (check.key.Number < o.key.Number)
                            {
                                list.Add(i - 1);
                            }
                            else if (check.key.Number > o.key.Number)
                            {
                                list.Add(i);
                            }
                        }
                    }

                    // A shared AddressKey is settled by Number, and this runs in addition to the
                    // test above. With m_preferWelsh the smaller Number is removed, otherwise the
                    // larger. When both Numbers are equal, higher and lower both point at i - 1,
                    // so the previous entry goes.
                    if (Equals(o.AddressKey, check.AddressKey))
                    {
                        int higher = check.Number > o.Number ? i : i - 1;
                        int lower = check.Number < o.Number ? i : i - 1;
                        if (m_preferWelsh)
                        {
                            list.Add(lower);
                        }
                        else
                        {
                            list.Add(higher);
                        }
                    }
                }

                // save "previous" burst
                o = check;
            }

            // Sorting makes repeated indexes adjacent, so comparing with last removes each
            // position only once.
            list.Sort();

            // remove from the end so the indexes stay valid
            int last = -1;
            for (int j = list.Count - 1; j >= 0; j--)
            {
                if (last != list[j])
                {
                    res.RemoveAt(list[j]);
                    last = list[j];
                }
            }
        }

        /// <summary>
        /// Rebuilds res into a new list in reverse order. With MatchBuildings.Exact, entries that
        /// are not exact parents are left out; with other methods all entries are kept.
        /// </summary>
        private void KeepMatchingBuildingAddresses(ref List<FullAddress> res)
        {
            if (res != null && res.Count > 0)
            {

                List<FullAddress> newres = new List<FullAddress>(res.Count);

                MatchBuildings method = m_settings.GetMatchBuildingMethod();

                int l = res.Count -1 ;

                FullAddress next;
                while (l >= 0)
                {
                    FullAddress o = res[l];

                    // next is the entry after o in res, which the previous pass already handled.
                    if(l < res.Count -1 )
                    {
                        next = res[l + 1];
                    }
                    else
                    {
                        next = null;
                    }

                    if(method == MatchBuildings.Exact && !IsExactParent(o))
                    {
                        // Do nothing
                    }
                    else
                    {
                        // When o and next have equal keys and next is an exact parent, the two
                        // swap in res and in newres, so next lands after o. Example: res [A, B]
                        // with B exact gives newres [A, B] instead of [B, A]. Because res is
                        // swapped too, B is next again at l - 1 and can move past further entries
                        // with the same key. newres is not empty here, because next was an exact
                        // parent and so was added in the previous pass.
                        if (next != null && o.key == next.key && IsExactParent(next))
                        {
                            res[l] = next;
                            res[l + 1] = o;
                            newres[newres.Count - 1] = o;
                        }

                        newres.Add(res[l]);
                    }

                    l--;
                }

                // The caller's variable now points at the new list; the old list object keeps the
                // swaps made above.
                res = newres;
            }
        }
        #endregion
        /// <summary>
        /// Burst the address with just a Burst object
        /// </summary>
        protected void GoBurst(Burst.Address.Burst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            // A null organisation makes the other overload take the company from the address
            // itself.
            GoBurst(null, BurstAddress, maxResults, settings, sw, timeBreakDown, pengine);
        }

        /// <summary>
        /// Burst an address parts using a Burst object
        /// </summary>
        protected void GoBurst(string Organisation, Burst.Address.Burst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
        {
            // Set a default styling if none was given
            if(m_style==null)
            {
                // Stored in m_style, so later calls on this instance reuse it.
                m_style = Burst.Address.Styling.NoOutputSettings(true);
            }
            // styling that keeps the original casing of the supplied values
            var s = (Burst.Address.Styling)m_style.Clone();
            // Only m_originalTFareDesc and m_originalTown are read with s; every other element
            // uses m_style.
            s.Casing = Burst.Base.Styling.CasingType.AsSupplied;

            // set settings for burst
            m_settings = settings;

            if (pengine == null)
            {
                // With no engine passed, PAFEngine.Engine() supplies one.
                m_engine = PAFEngine.Engine();
            }
            else
            {
                m_engine = pengine;
            }

            // validate
            if (BurstAddress.address.Value.GetType() != typeof(UKCountry))
            {
                // Any country type other than UKCountry stops here, before any address field is
                // read.
                throw new FormattingException("This is a UK API: parameter 1's (" + BurstAddress.address.CountryName + "." + nameof(Burst.Address.Burst.address) + ") type should be " + nameof(UKCountry), BurstAddress.address.CountryName, BurstAddress);
            }

            m_burstAddress = (UKCountry)BurstAddress.address.Value;

            // Text containing '¬' is rejected.
            if(m_burstAddress.ToString().Contains('¬'))
            {
                throw new FormattingException("Special character '¬' is contained within address", BurstAddress);
            }

            m_matchableAddress = MatchableAddress.MatchableFromBurst(BurstAddress,false);
            // The cleaned organisation is added to the matchable address whether or not m_dropOrg
            // is set.
            m_matchableAddress.Organisation.AddNN( MatchableAddress.CleanOrganisation(Organisation));

            if (!m_dropOrg)
            {
                // Already provided the organisation?
                if (string.IsNullOrWhiteSpace( Organisation))
                {
                    // no, burst it
                    m_organisation = m_burstAddress.GetElement(UKElement.Company, m_style, true).PreviewBurst();
                }
                else
                {
                    // A supplied organisation is parsed on its own rather than taken from the
                    // address.
                    var c = CompanyInfo.TryParse( Organisation, null, m_style);
                    m_organisation = c.TakeSomething().PreviewBurst();
                }
            }
            else
            {
                // With m_dropOrg set, empty organisation strings are removed and m_organisation is
                // left as it was.
                m_matchableAddress.Organisation.RemoveAll(x=>x == "");
            }


            var buildingNumber = m_burstAddress.GetElement(UKElement.House, m_style, false);
            SetOriginalBuildingNumber(m_burstAddress.GetElement(UKElement.House, m_style, false, -1, true));
            m_buildingNameWhole = m_burstAddress.GetElement(UKElement.Building, m_style, true);
            m_buildingName = m_burstAddress.GetElement(UKElement.Building, m_style, false);
            m_buildingNameIdentifier = m_burstAddress.GetSubElement(UKSubElement.BuildingIdentifier, m_style);
            m_buildingNumber = buildingNumber;
            m_buildingRange = m_burstAddress.GetElement(UKElement.HouseRange, m_style, false);
            m_subBuildingName = m_burstAddress.GetElement(UKElement.Flat, m_style, false, 0);
            m_subBuildingIdentifier = m_burstAddress.GetSubElement(UKSubElement.FlatIdentifier, m_style);
            // With neither a flat name nor a flat identifier, the block element supplies the
            // sub-building name, whole name and identifier.
            if (string.IsNullOrWhiteSpace(m_subBuildingName) && string.IsNullOrWhiteSpace(m_subBuildingIdentifier))
            {
                m_subBuildingName = m_burstAddress.GetElement(UKElement.Block, m_style, false, 0);
                m_subBuildingNameWhole = m_burstAddress.GetElement(UKElement.Block, m_style, true, 0);
                m_subBuildingIdentifier = m_burstAddress.GetSubElement(UKSubElement.BlockIdentifier, m_style);
            }
            else
            {
                m_subBuildingNameWhole = m_burstAddress.GetElement(UKElement.Flat, m_style, true, 0);
            }
            m_Floor = m_burstAddress.GetElement(UKElement.Floor, m_style);
            m_FloorIdentifier = m_burstAddress.GetSubElement(UKSubElement.FloorIdentifier, m_style);
            m_Block = m_burstAddress.GetElement(UKElement.Block, m_style);
            m_BlockIdentifier = m_burstAddress.GetSubElement(UKSubElement.BlockIdentifier, m_style);

            if(string.IsNullOrWhiteSpace( m_subBuildingName ))
            {
                // The house range fills an empty sub-building name; m_buildingRange above also
                // reads the house range element.
                var tmp = m_burstAddress.GetElement(UKElement.HouseRange, m_style);

                if (!string.IsNullOrWhiteSpace(tmp))
                {
                    m_subBuildingName = tmp;
                }
            }


            {
                var tmp = m_tFare = m_burstAddress.GetElement(UKElement.TFare, m_style);
                m_tFare = tmp;
            }
            // The thoroughfare is kept as name, identifier and whole text, and the qualifying
            // thoroughfare below follows the same pattern.
            m_tFareDesc = m_burstAddress.GetSubElement(UKSubElement.TFareIdentifier, m_style);
            m_tFareFull = m_burstAddress.GetElement(UKElement.TFare, m_style,true);
            m_originalTFareDesc = m_burstAddress.GetSubElement(UKSubElement.TFareIdentifier, s);
            {
                var tmp = m_deptTFare = m_burstAddress.GetElement(UKElement.QualTFare, m_style);
                m_deptTFare = tmp;
            }

            m_deptTFareDesc = m_burstAddress.GetSubElement(UKSubElement.QualTFareIdentifier, m_style);
            m_deptTFareFull = m_burstAddress.GetElement(UKElement.QualTFare, m_style, true);
            m_indEstate = m_burstAddress.GetElement(UKElement.IndEstate, m_style);
            m_indEstateDesc = m_burstAddress.GetSubElement(UKSubElement.IndEstateIdentifier, m_style);
            m_indEstateFull = m_burstAddress.GetElement(UKElement.IndEstate, m_style,true);
            m_dDLocality = m_burstAddress.GetElement(UKElement.DDLocality, m_style, true);
            m_dLocality = m_burstAddress.GetElement(UKElement.DLocality, m_style, true);
            m_town = m_burstAddress.GetElement(UKElement.Town, m_style);
            m_originalTown = m_burstAddress.GetElement(UKElement.Town, s);
            m_outcode = m_burstAddress.GetElement(UKElement.ZIP_Part1, m_style);
            m_incode = m_burstAddress.GetElement(UKElement.ZIP_Part2, m_style);
            m_extras = m_burstAddress.GetElement(UKElement.Extras, m_style);
            if (!string.IsNullOrWhiteSpace(m_extras))
            {
                // Words in the extras text are passed to BurstExtraWords.
                BurstExtraWords(GetExtraWords(m_extras, m_style));
            }


            m_poBox = m_burstAddress.GetElement(UKElement.POBox, m_style);

            m_county = m_burstAddress.GetElement(UKElement.County, m_style);

            // With no PO box, building name, building number or sub-building, the extras text is
            // taken as the whole building name. m_buildingNumber is tested only for null, so an
            // empty number still prevents this.
            if (string.IsNullOrWhiteSpace(m_poBox) && string.IsNullOrWhiteSpace(m_buildingNameWhole) && m_buildingNumber == null && string.IsNullOrWhiteSpace(m_subBuildingName))
            {
                // let's take it as whole
                m_buildingNameWhole = m_extras;
            }

            // go!
            go(sw != null,  maxResults, sw, timeBreakDown);

        }
    }
}
