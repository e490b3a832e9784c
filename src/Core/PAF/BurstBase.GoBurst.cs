/*
 * Turns a parsed UK address into the field values used to look it up, starts the weighted search,
 * and provides two filters for the candidate list. GoBurst checks that the parsed address is
 * exactly a UKCountry and reads each element into the shared m_ fields: building, sub-building,
 * thoroughfare, locality, town, postcode parts and county. It then hands off to
 * GetPAFAddressWeighted. PruneWeakerAddresses reads those same fields, so it depends on GoBurst
 * having filled them for the current address. Both filters take the list by ref and either change
 * it in place or replace it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Debugging;
using SydaVan.Core.Matching;


namespace SydaVan.Core.PAF
{
	using SydaVan.Core.PAF.Indexes;
    using SydaVan.Core.PAF.Indexes.SQLLite;
    using SydaVan.Core.PAF.Score;
    using Burst = SydaVan.Core.Burst.Address.Burst;

	public partial class BurstBase : IAddressScorable
	{
		#region Results filter

		/// <summary>
		/// The first pass only collects indices, so nothing shifts while scanning. A second pass
		/// from the highest index then removes them.
		/// </summary>
		private void PruneWeakerAddresses(ref List<FullAddress> results)
		{
			if (results == null || results.Count == 0)
				return;

			// With no building number, building name, sub-building or thoroughfare parts in the
			// input there is nothing to judge a building against, so the list is left whole.
			if (string.IsNullOrEmpty(m_buildingNumber) && string.IsNullOrEmpty(m_buildingNameWhole) && string.IsNullOrEmpty(m_subBuildingName) && string.IsNullOrEmpty(m_tFare) && string.IsNullOrEmpty(m_tFareDesc))
				return;

			List<int> _removeList = new List<int>(results.Count);

			// Built once from the parsed fields and reused while it stays non-null.
			if (m_BuildingInput == null)
				m_BuildingInput = new BuildingInfo(m_buildingNumber, m_buildingNameWhole, m_subBuildingNameWhole, m_tFare, m_tFareDesc, m_outcode, m_incode, m_style, false);

			FullAddress _previous = null;
			for (int i = 0; i < results.Count; i++)
			{
				FullAddress _fa = results[i];

				// LooseMatch only removes an entry when there is more than one result, so a lone
				// loose match survives this test.
				if (_fa.Score.FieldMatchCount == 0 || (results.Count > 1 && _fa.LooseMatch()))
					_removeList.Add(i);
				else if (_fa.Score.BuildingNamePerc < m_Perc)
					_removeList.Add(i);
				else if (_fa.Score.TopFieldMissFromRM > m_settings.WeightScoreThreshold)
					_removeList.Add(i);
				else if (_previous != null)
				{
					// Each candidate is compared with the entry just before it, which is set even
					// when that entry is itself marked for removal. A tie on weighted total,
					// building name and number is settled first by field match count, then by
					// TotalScore. Equal TotalScores keep both entries.
					if (_fa.Score.WeightedTotal == _previous.Score.WeightedTotal && _fa.BuildingName == _previous.BuildingName && _fa.BuildingNumber == _previous.BuildingNumber)
					{
						if (_fa.Score.FieldMatchCount < _previous.Score.FieldMatchCount)
							_removeList.Add(i);
						else if (_fa.Score.TotalScore != _previous.Score.TotalScore)
						{
							if (_fa.Score.TotalScore < _previous.Score.TotalScore)
								_removeList.Add(i - 1);
							else if (_fa.Score.TotalScore > _previous.Score.TotalScore)
								_removeList.Add(i);
						}
					}

					// Two entries with the same PAFKey (case ignored) are dropped down to one by
					// ID. With m_preferWelsh the lower ID goes, otherwise the higher. Example:
					// previous ID 10, current ID 12; preferring Welsh drops i-1, otherwise drops
					// i. This test runs even when the tie test above already marked an index, so
					// an index can be listed twice.
					if (string.Equals(_previous.PAFKey, _fa.PAFKey, StringComparison.OrdinalIgnoreCase))
					{
						int _dropOther = _fa.ID > _previous.ID ? i : i - 1;
						int _dropWelsh = _fa.ID < _previous.ID ? i : i - 1;
						if (m_preferWelsh)
							_removeList.Add(_dropWelsh);
						else
							_removeList.Add(_dropOther);
					}
				}

				_previous = _fa;
			}

			// Sorting puts duplicate indices next to each other, so checking against the last
			// removed index skips them. Removing from the top keeps lower indices valid. Example:
			// [3,1,3] sorts to [1,3,3]; index 3 is removed once, then 1.
			_removeList.Sort();

			int _lastRemoved = -1;
			for (int i = _removeList.Count - 1; i >= 0; i--)
			{
				if (_lastRemoved != _removeList[i])
				{
					results.RemoveAt(_removeList[i]);
					_lastRemoved = _removeList[i];
				}
			}
		}

		/// <summary>
		/// Walks the list from the end and builds a new list of kept entries, which replaces the
		/// caller's list. Because that list is built back to front, its order is the reverse of the
		/// input. Under MatchBuildings.Exact, entries failing MatchesAddress are left out.
		/// </summary>
		private void FilterBuildingMatches(ref List<FullAddress> results)
		{
			if (results == null || results.Count == 0)
				return;

			MatchBuildings _matchBuilding = m_settings.MatchBuildingMethod;
			List<FullAddress> _kept = new List<FullAddress>(results.Count);

			for (int i = results.Count - 1; i >= 0; i--)
			{
				FullAddress _fa = results[i];
				FullAddress _next = i < results.Count - 1 ? results[i + 1] : null;

				if (_matchBuilding == MatchBuildings.Exact && !MatchesAddress(_fa))
					continue;

				// When two neighbours share one Score object and the later one matches, they swap
				// in the input list. The already-kept later entry is then overwritten with the
				// earlier one before the matching one is added. _kept cannot be empty here:
				// results[i+1] was kept in the last step, since a skipped entry fails
				// MatchesAddress and so fails this test.
				if (_next != null && ReferenceEquals(_fa.Score, _next.Score) && MatchesAddress(_next))
				{
					results[i] = _next;
					results[i + 1] = _fa;
					_kept[_kept.Count - 1] = _fa;
				}

				_kept.Add(results[i]);
			}

			results = _kept;
		}

		#endregion

		/// <summary>The geographic words left among the extras stand for the county when none was found.</summary>
		private void SetGeographies(string extras)
		{
			// Only fills the county when none is set; an existing value is kept.
			if (string.IsNullOrEmpty(m_county))
				m_county = extras;
		}

		/// <summary>
		/// Passes an empty organisation, so unless m_dropOrg is set the organisation is taken from
		/// the parsed Company element.
		/// </summary>
		protected void GoBurst(Burst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
		{
			GoBurst("", BurstAddress, maxResults, settings, sw, timeBreakDown, pengine);

		}

		/// <param name="BurstAddress">The guesstimate address</param>
		/// <param name="maxResults">How many results are max, returned</param>
		protected void GoBurst(string Organisation, Burst BurstAddress, int maxResults, Settings settings, NanoStopwatch sw = null, bool timeBreakDown = false, PAFEngine pengine = null)
		{
			if (m_style == null)
			{
				m_style = new Styling(true);
			}

			// This copy keeps the input's casing and is used only for the original town and
			// thoroughfare descriptor; every other read uses m_style.
			Styling _style = (Styling) m_style.Clone();
			_style.Casing = Styling.CasingType.AsSupplied;
			m_settings = settings;

			// With no engine passed, the shared static engine is used.
			if (pengine == null)
				m_engine = Resources.Static.PAFEngine;
			else
				m_engine = pengine;

			// Exact type comparison, so a subclass of UKCountry is rejected as well.
			if (BurstAddress.CountryObject.GetType() != typeof(UKCountry))
				throw new AddressTypeMismatchException("Address type mismatch " + BurstAddress.CountryObject.GetType() + " not " + typeof(UKCountry) + ".", BurstAddress.CountryObject.GetType(), BurstAddress);

			m_burstAddress = (UKCountry)BurstAddress.CountryObject;
			// Any '¬' in the text form of the parsed address rejects the whole input.
			if (m_burstAddress.ToString().Contains('¬'))
				throw new BurstFormatException("Not a valid combination, suspected rubbish in BURST address.", BurstAddress);


			m_matchableAddress = new MatchableAddress(BurstAddress, false);
			m_matchableAddress.Organisation.AddNN(Organisation.MakeMatchable());
			// With m_dropOrg set, every organisation entry is cleared from the matchable address,
			// including the one just added.
			if (!m_dropOrg)
			{
				if (Organisation == null || string.IsNullOrEmpty(Organisation))
					m_organisation = m_burstAddress.GetElementData(UKCountry.UKElement.Company, m_style, true).ToTitleCase();
				else
				{
					CompanyInfo _co = new CompanyInfo(Organisation, null, m_style);
					m_organisation = _co.ToString().ToTitleCase();
				}
			}
			else
				m_matchableAddress.Organisation.RemoveAll(x => { return true; });

			#region Assemble Matcheable Address



			string _buildingNumber = m_burstAddress.GetElementData(UKCountry.UKElement.House, m_style, false);
			BuildingNumberRaw = m_burstAddress.GetElementData(UKCountry.UKElement.House, m_style, false, -1, true);


			m_buildingNameWhole = m_burstAddress.GetElementData(UKCountry.UKElement.Building, m_style, true);
			m_buildingName = m_burstAddress.GetElementData(UKCountry.UKElement.Building, m_style, false);
			m_buildingNameIdentifier = m_burstAddress.GetElementData(UKCountry.UKSubElement.BuildingIdentifier, m_style);


			m_buildingNumber = _buildingNumber;
			m_buildingRange = m_burstAddress.GetElementData(UKCountry.UKElement.HouseRange, m_style, false);

			// The flat is the sub-building by default. Only when neither a flat name nor a flat
			// identifier was found do the Block values fill the sub-building fields.
			m_subBuildingName = m_burstAddress.GetElementData(UKCountry.UKElement.Flat, m_style, false, 0);
			m_subBuildingIdentifier = m_burstAddress.GetElementData(UKCountry.UKSubElement.FlatIdentifier, m_style);
			if (string.IsNullOrEmpty(m_subBuildingName) && string.IsNullOrEmpty(m_subBuildingIdentifier))
			{
				m_subBuildingName = m_burstAddress.GetElementData(UKCountry.UKElement.Block, m_style, false, 0);
				m_subBuildingNameWhole = m_burstAddress.GetElementData(UKCountry.UKElement.Block, m_style, true, 0);
				m_subBuildingIdentifier = m_burstAddress.GetElementData(UKCountry.UKSubElement.BlockIdentifier, m_style);
			}
			else
				m_subBuildingNameWhole = m_burstAddress.GetElementData(UKCountry.UKElement.Flat, m_style, true, 0);


			m_Floor = m_burstAddress.GetElementData(UKCountry.UKElement.Floor, m_style, false);

			m_FloorIdentifier = m_burstAddress.GetElementData(UKCountry.UKSubElement.FloorIdentifier, m_style);


			m_Block = m_burstAddress.GetElementData(UKCountry.UKElement.Block, m_style, false);
			m_BlockIdentifier = m_burstAddress.GetElementData(UKCountry.UKSubElement.BlockIdentifier, m_style);
			// If there is still no sub-building name, a house range becomes the sub-building name.
			if (string.IsNullOrEmpty(m_subBuildingName))
			{
				string _buildingRange = m_burstAddress.GetElementData(UKCountry.UKElement.HouseRange, m_style, false);
				if (!string.IsNullOrEmpty(_buildingRange))
					m_subBuildingName = _buildingRange;

			}



			m_tFare = m_burstAddress.GetElementData(UKCountry.UKElement.TFare, m_style, false);
			m_tFareDesc = m_burstAddress.GetElementData(UKCountry.UKSubElement.TFareIdentifier, m_style);
			m_tFareFull = m_burstAddress.GetElementData(UKCountry.UKElement.TFare, m_style, true);
			m_originalTFareDesc = m_burstAddress.GetElementData(UKCountry.UKSubElement.TFareIdentifier, _style);

			m_deptTFare = m_burstAddress.GetElementData(UKCountry.UKElement.QualTFare, m_style, false);
			m_deptTFareDesc = m_burstAddress.GetElementData(UKCountry.UKSubElement.QualTFareIdentifier, m_style);
			m_deptTFareFull = m_burstAddress.GetElementData(UKCountry.UKElement.QualTFare, m_style, true);


			m_indEstate = m_burstAddress.GetElementData(UKCountry.UKElement.IndEstate, m_style, false);
			m_indEstateDesc = m_burstAddress.GetElementData(UKCountry.UKSubElement.IndEstateIdentifier, m_style);
			m_indEstateFull = m_burstAddress.GetElementData(UKCountry.UKElement.IndEstate, m_style, true);

			m_dDLocality = m_burstAddress.GetElementData(UKCountry.UKElement.DDLocality, m_style, true);
			m_dLocality = m_burstAddress.GetElementData(UKCountry.UKElement.DLocality, m_style, true);
			m_town = m_burstAddress.GetElementData(UKCountry.UKElement.Town, m_style, false);
			m_originalTown = m_burstAddress.GetElementData(UKCountry.UKElement.Town, _style, false);

			m_outcode = m_burstAddress.GetElementData(UKCountry.UKElement.ZIP_Part1, m_style, false);
			m_incode = m_burstAddress.GetElementData(UKCountry.UKElement.ZIP_Part2, m_style, false);

			m_extras = m_burstAddress.GetElementData(UKCountry.UKElement.Extras, m_style, false);
			if (!string.IsNullOrEmpty(m_extras))
				SetGeographies(m_extras);


			m_poBox = m_burstAddress.GetElementData(UKCountry.UKElement.POBox, m_style, false);

			m_county = m_burstAddress.GetElementData(UKCountry.UKElement.County, m_style, false);
			#endregion

			// With no PO box, building name, building number or sub-building name, the extras
			// become the building name. The number is tested against null only, so an empty-string
			// number blocks this.
			if ((m_poBox == null || string.IsNullOrEmpty(m_poBox)) && (m_buildingNameWhole == null || string.IsNullOrEmpty(m_buildingNameWhole)) && m_buildingNumber == null &&
				(m_subBuildingName == null || string.IsNullOrEmpty(m_subBuildingName)))
				m_buildingNameWhole = m_extras;

			// Timing is switched on whenever a stopwatch is given; the search reads the fields set
			// above.
			GetPAFAddressWeighted( sw != null, maxResults, sw, timeBreakDown);


		}

	}
}
