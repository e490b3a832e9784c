/*
 * Builds a flat, comparable view of an address, filling one member per address component either
 * from an IFullAddress record or from a parsed UK burst. Each component is held in a Field that
 * carries Matched and Ignored flags, and components that can have several candidate values are
 * lists. Constructors store the source and, unless holdAllocation is set, call Allocate, which
 * recreates the lists through Clean and then copies values in. ParseDependantLocalities then looks
 * through the localities for one that splits into an outcode and incode, and records it in
 * SearchKey and SearchValue.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Matching
{
	public class MatchableAddress
	{
		/// <summary>
		/// Wraps one component value together with the flags that record whether it has been
		/// matched or should be ignored.
		/// </summary>
		public class Field
		{
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			string _value;
			[DebuggerBrowsable(DebuggerBrowsableState.Never)]
			bool _matched;

			public string Value { get { return this._value; } set { this._value = value; } }
			public bool Matched { get { return this._matched; } set { this._matched = value; } }
			public bool Ignored { get; set; }

			public Field(string f)
			{
				this.Value = f;
				this.Matched = false;
			}

			/// <summary>
			/// A null Field converts to a null string, so callers can read a missing component
			/// without a null check.
			/// </summary>
			public static implicit operator string(Field t)
			{
				return (t == null) ? (string)null : t.ToString();
			}

			/// <summary>
			/// Null and empty strings both become a null Field, so Add with an empty value appends
			/// a null entry rather than skipping it; for example, Organisation.Add("") leaves
			/// Organisation with one null item.
			/// </summary>
			public static implicit operator Field(string s)
			{
				return string.IsNullOrEmpty(s) ? (Field)null : new Field(s);
			}

			public override string ToString()
			{
				return this.Value;
			}
		}

		public List<Field> Organisation = null;
		public Field Department = null;
		public List<Field> Flat = null;
		public List<Field> FlatWhole = null;
		public List<Field> Block = null;
		public Field BuildingNumber = null;
		public Field BuildingNumberRaw = null;
		public Field BuildingName = null;
		public Field BuildingNameDesc = null;
		public Field BuildingNameWhole = null;
		public List<Field> ThroughfareWhole = null;
		public List<Field> Throughfare = null;
		public List<Field> ThroughfareDescriptor = null;
		public Field QThroughfare = null;
		public Field QThroughfareDescriptor = null;
		public Field QThroughfareWhole = null;
		public List<Field> DependantLocality = null;
		public List<Field> DependantLocality2 = null;
		public List<Field> PostTown = null;
		public string Outcode = null;
		public string Incode = null;
		public string POBox = null;
		public Field Extras = null;
		public Field BottomExtras = null;
		public SydaVan.Core.Burst.Address.Burst Burst = null;
		public UKCountry UK = null;
		public IFullAddress FullAddress = null;


		/// <summary>
		/// UK is set only when the burst's country type is UK, and Allocate runs only then, because
		/// its non-FullAddress branch reads from UK.
		/// </summary>
		public MatchableAddress(SydaVan.Core.Burst.Address.Burst burst, bool holdAllocation = false)
		{
			Burst = burst;
			if (Burst.CountryObject.CountryType == SydaVan.Core.Burst.Address.Country.Countrys.UK)
				UK = (UKCountry)Burst.CountryObject;
			if (!holdAllocation && UK != null) Allocate(null);
		}

		/// <summary>
		/// With holdAllocation true, Clean has not run, so the list members stay null until the
		/// caller invokes Allocate.
		/// </summary>
		public MatchableAddress(UKCountry UKburst, bool holdAllocation = false)
		{
			UK = UKburst;
			if (!holdAllocation) Allocate(null);
		}

		public MatchableAddress(IFullAddress fullAddress, bool holdAllocation = false)
		{
			FullAddress = fullAddress;
			if (!holdAllocation) Allocate(null);
		}

		/// <summary>
		/// Clean must run first because the list members are null until it creates them.
		/// BuildingName and BuildingNameWhole both take the same input, and empty inputs add null
		/// entries through the implicit conversion.
		/// </summary>
		public MatchableAddress(string outcode, string incode, string buildingNumber, string buildingName, string subBuildingName, string block, string organisation, string poBox)
		{
			Clean();
			Organisation.Add(organisation);
			BuildingNumber = buildingNumber;
			BuildingName = buildingName;
			BuildingNameWhole = buildingName;
			Flat.Add(subBuildingName);
			Block.Add(block);
			Outcode = outcode;
			Incode = incode;
			POBox = poBox;
		}

		/// <summary>
		/// Clean replaces every list, so calling Allocate again does not pile up entries, but
		/// single-Field members are only overwritten by whichever branch runs. FullAddress is
		/// checked first and takes priority when both it and UK are set.
		/// </summary>
		public void Allocate(object o)
		{
			this.Clean();
			try
			{

				if (FullAddress != null)
				{
					Organisation.Add(FullAddress.OrganisationName);
					Organisation.Add(FullAddress.iBuildingInfo.OrganisationWhole);
					Department = FullAddress.DepartmentName;
					Flat.Add(FullAddress.iBuildingInfo.SubBuildingName);
					FlatWhole.Add(FullAddress.iBuildingInfo.SubBuildingNameWhole);
					Block.Add(FullAddress.iBuildingInfo.Block);
					BuildingNumber = FullAddress.iBuildingInfo.BuildingNumber;
					BuildingNumberRaw = FullAddress.iBuildingInfo.BuildingNumberRaw;
					BuildingName = FullAddress.iBuildingInfo.BuildingName;
					BuildingNameDesc = FullAddress.iBuildingInfo.BuildingIdent;
					BuildingNameWhole = FullAddress.iBuildingInfo.BuildingNameWhole;
					Throughfare.Add(FullAddress.iBuildingInfo.Throughfare);
					ThroughfareDescriptor.Add(FullAddress.iBuildingInfo.ThroughfareDescriptor);
					ThroughfareWhole.Add(FullAddress.iBuildingInfo.ThroughfareWhole);
					// Alias values go through AddNN rather than Add, so each list starts with the
					// building-info value at index 0.
					Throughfare.AddNN(FullAddress.ThroughfareAlias);
					ThroughfareDescriptor.AddNN(FullAddress.ThroughfareDescriptorAlias);
					ThroughfareWhole.Add(FullAddress.DependantThroughfareFull);
					QThroughfare = FullAddress.iBuildingInfo.QualTfare;
					QThroughfareDescriptor = FullAddress.iBuildingInfo.QualTfareIdent;
					QThroughfareWhole = FullAddress.iBuildingInfo.QualTfareWhole;

					// When a double dependent locality exists, it is stored before the dependent
					// locality, so index 0 holds it.
					bool hadTwoPart = !string.IsNullOrEmpty(FullAddress.DoubleDependantLocality);
					if (hadTwoPart) DependantLocality.Add(FullAddress.DoubleDependantLocality);
					DependantLocality.Add(FullAddress.DependantLocality);

					PostTown.Add(FullAddress.PostTown);
					PostTown.AddNN(FullAddress.PostTownPNRREQAlias);
					PostTown.AddNN(FullAddress.PostTownLOCAlias);
					Outcode = FullAddress.Outcode;
					Incode = FullAddress.Incode;
					Extras = FullAddress.iBuildingInfo.Extras;
					BottomExtras = FullAddress.iBuildingInfo.BottomExtras;
				}
				else
				{
					Organisation.Add(UK.CleanOrganisation());
					Flat.Add(UK.CleanFlat());
					FlatWhole.Add(UK.CleanFlatWhole());
					Block.Add(UK.CleanBlock());
					Department = UK.CleanDepartment();
					BuildingNumber = UK.CleanBuildingNumber();
					BuildingNumberRaw = UK.GetElementData(UKCountry.UKElement.House, new Styling(), false, -1, true);
					BuildingName = UK.CleanBuildingName();
					BuildingNameDesc = UK.CleanDescriptor();
					BuildingNameWhole = UK.CleanBuildingNameWhole();
					// Each thoroughfare list receives exactly three entries in first, second,
					// third order, keeping the name, descriptor and whole lists index-aligned even
					// when some entries are null.
					Throughfare.Add(UK.CleanFirstThoroughfare());
					ThroughfareDescriptor.Add(UK.CleanFirstDescriptor());
					ThroughfareWhole.Add(UK.CleanFirstThoroughfareWhole());
					Throughfare.Add(UK.CleanSecondThoroughfare());
					ThroughfareDescriptor.Add(UK.CleanSecondDescriptor());
					ThroughfareWhole.Add(UK.CleanSecondThoroughfareWhole());
					Throughfare.Add(UK.CleanThirdThoroughfare());
					ThroughfareDescriptor.Add(UK.CleanThirdDescriptor());
					ThroughfareWhole.Add(UK.CleanThirdThoroughfareWhole());
					QThroughfare = UK.CleanQThoroughfare();
					QThroughfareDescriptor = UK.CleanQDescriptor();
					QThroughfareWhole = UK.CleanQThoroughfareWhole();
					DependantLocality.Add(UK.CleanDependantLocality());
					DependantLocality.Add(UK.CleanLevel2());
					PostTown.Add(UK.CleanPostTown());
					Outcode = UK.CleanOutcode();
					Incode = UK.CleanIncode();
					Extras = UK.CleanExtras();
					BottomExtras = UK.CleanBottomExtras();
				}
			}
			catch (Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// Only the list members are reset here, and the string and Field members keep their
		/// earlier values.
		/// </summary>
		void Clean()
		{
			Organisation = new List<Field>();
			Flat = new List<Field>();
			FlatWhole = new List<Field>();
			Block = new List<Field>();
			Throughfare = new List<Field>();
			ThroughfareDescriptor = new List<Field>();
			ThroughfareWhole = new List<Field>();
			DependantLocality = new List<Field>();
			PostTown = new List<Field>();
		}

		internal string SearchKey = null;
		internal string SearchValue = null;

		/// <summary>
		/// Once SearchKey is set, later calls return at once; if no locality splits, SearchKey
		/// stays null and a later call scans again.
		/// </summary>
		internal void ParseDependantLocalities()
		{
			if (DependantLocality.Count == 0 || SearchKey != null)
				return;
			string oc = null, ic1 = null, ic2 = null;
			foreach (Field f in DependantLocality)
			{
				string ff = f;
				// The first locality, in list order, that SplitOutcodeIncode accepts wins. Its
				// outcode becomes SearchKey and its first incode becomes SearchValue, and the
				// second incode is discarded.
				if (UKOutcodeIncode.SplitOutcodeIncode(ff, ref oc, ref ic1, ref ic2))
				{
					SearchKey = oc;
					SearchValue = ic1;
					break;
				}
			}
		}
	}
}
