/*
 * Keeps a lazily built, sorted list of eight entries that pair each lookup weight with its
 * disregard flag and Weight kind, and answers queries by an ordinal counted from the list's end.
 * Every ordinal accessor calls PopWeight first, so the list exists before it is indexed.
 */
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System.Collections.Generic;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF
	{
	public partial struct Settings : IPAFSettings
		{
		/// <summary>
		/// The list is rebuilt only when it is null or empty. Once filled it is kept, so later
		/// changes to the weight or disregard properties are not seen until weightCache is cleared,
		/// as the constructors do before calling this.
		/// </summary>
		private void PopWeight()
			{
			if(!(null!=weightCache
				&& weightCache.Count != 0))
				{
				weightCache = new List<Triple<byte, bool, Weight>>(SETTINGS_CACHE_COUNT);
				// Two fixed entries carry weights 99 and 98 and are always disregardable; the six
				// that follow take their weight and flag from the properties.
				weightCache.Add(new Triple<byte, bool, Weight>(99, true, Weight.POPostcode));
				weightCache.Add(new Triple<byte, bool, Weight>(98, true, Weight.POTown));
				weightCache.Add(new Triple<byte, bool, Weight>(this.PostcodeLUPWeight, this.PostcodeDisregard, Weight.Postcode));
				weightCache.Add(new Triple<byte, bool, Weight>(this.TFareLUPWeight, this.TFareDisregard, Weight.Tfare));
				weightCache.Add(new Triple<byte, bool, Weight>(this.TownLUPWeight, this.TownDisregard, Weight.Town));
				weightCache.Add(new Triple<byte, bool, Weight>(this.OrganisationLUPWeight, this.OrganisationDisregard, Weight.Organisation));
				weightCache.Add(new Triple<byte, bool, Weight>(this.PhraseLUPWeight, this.PhraseDisregard, Weight.Phrase));
				weightCache.Add(new Triple<byte, bool, Weight>(this.BuildingNumberLUPWeight, this.BuildingNumberDisregard, Weight.BuildingNumber));
				weightCache.Sort();
				}
			}

		public Weight GetWeightAtOrd(int ord)
			{
			Weight w = default(Weight);
			this.PopWeight();
			// The ordinal counts back from the end of the sorted list: with eight entries, ord 0
			// reads index 7 and ord 7 reads index 0. Any ord outside 0 to 7 makes the list indexer
			// throw ArgumentOutOfRangeException.
			w = weightCache[SETTINGS_CACHE_COUNT - ord - 1].Third;
			return w;
			}

		public bool GetDisregradableAtOrd(int ord)
			{
			this.PopWeight();
			return weightCache[SETTINGS_CACHE_COUNT - ord - 1].Second;
			}

		/// <summary>
		/// Determines if the lookup weight at the supplied ordinal is zero.
		/// </summary>
		/// <param name="ord">Ordinal counted from the end of the sorted weight list</param>
		/// <returns>true when the weight at the ordinal is zero</returns>
		public bool StopAtOrg(int ord)
			{
			this.PopWeight();
			return weightCache[SETTINGS_CACHE_COUNT - ord - 1].First == 0;
			}

		/// <summary>
		/// True when any of the six lookup weights is above zero, or when a and b compare equal
		/// under string.Compare; false only when every lookup weight is zero and the strings
		/// differ.
		/// </summary>
		internal bool DefaultSettings(string a, string b)
			{
			bool ax = (this.PostcodeLUPWeight > 0 || this.TFareLUPWeight > 0 || this.TownLUPWeight > 0 || this.OrganisationLUPWeight > 0 || this.PhraseLUPWeight > 0 || this.BuildingNumberLUPWeight > 0);
			if(ax
				|| string.Compare(a,b)==0)
				{
				return true;
				}
			ax = this.PostcodeLUPWeight > 0 || this.TFareLUPWeight > 0 || this.TownLUPWeight > 0 || this.OrganisationLUPWeight > 0 || this.PhraseLUPWeight > 0 || this.BuildingNumberLUPWeight > 0;
			return ax;
			}
		}
	}
