/*
 * Builds and caches the scorable field lists of a BurstBase address: sub-building parts,
 * town-level names and county, plus a postcode field. Each list property creates its list on first
 * read and keeps it in a member field. Later reads return that same list after resetting every
 * field's Matched flag, so each scoring pass starts unmatched. Town and county values pass through
 * Replace with a hyphen set before being added.
 */
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using FieldType = SydaVan.Core.PAF.Score.FieldType;
using FieldCategory = SydaVan.Core.PAF.Score.FieldCategory;
using SydaVan.Core.PAF.Indexes.File;

namespace SydaVan.Core.PAF
{
	public partial class BurstBase : IAddressScorable
	{
		/// <summary>
		/// Built on first read and cached in m_subBuildingFields; later reads return the same list
		/// object, so changes a caller makes to it remain on later reads.
		/// </summary>
		public List<IField> SubBuildingFields
		{
			get
			{
				if (this.m_subBuildingFields == null)
				{
					this.m_subBuildingFields = new List<IField>();
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.SubBuildingName, this.SubBuildingName(true));
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.SubBuildingIdent, this.m_subBuildingIdentifier);
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.Floor, this.m_Floor);
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.FloorIdent, this.m_FloorIdentifier);
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.Block, this.m_Block);
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.BlockIdent, this.m_BlockIdentifier);
					this.m_subBuildingFields.AddField(this, FieldCategory.Top, FieldType.Extras, this.m_extras);
				}
				else
				{
					// On a cached read each field already in the list has Matched set to false
					// before the list is returned again.
					foreach (IField current in this.m_subBuildingFields)
					{
						current.Matched = false;
					}
				}
				return this.m_subBuildingFields;
			}
		}

		public List<IField> TownFields
		{
			get
			{
				if (this.m_townFields == null)
				{
					this.m_townFields = new List<IField>();
					// Extras is listed here as well as in SubBuildingFields, so it can also score
					// at town level; each town value first goes through Replace with
					// FieldSubs.HypensSet and the string for key 20400.
					this.m_townFields.AddField(this, FieldCategory.Town, FieldType.Extras, this.m_extras.Replace(FieldSubs.HypensSet, StringTable.Lookup(20400)));
					this.m_townFields.AddField(this, FieldCategory.Town, FieldType.Town, this.m_dLocality.Replace(FieldSubs.HypensSet, StringTable.Lookup(20400)));
					this.m_townFields.AddField(this, FieldCategory.Town, FieldType.Town, this.m_town.Replace(FieldSubs.HypensSet, StringTable.Lookup(20400)));
					// The original town becomes an extra Town field only when
					// NameEqualityChecker.Check returns true for the current and original town.
					if (NameEqualityChecker.Check(this.m_town, this.m_originalTown))
					{
						this.m_townFields.AddField(this, FieldCategory.Town, FieldType.Town, this.m_originalTown.Replace(FieldSubs.HypensSet, StringTable.Lookup(20400)));
					}
					this.m_townFields.AddField(this, FieldCategory.Town, FieldType.County, this.m_county.Replace(FieldSubs.HypensSet, StringTable.Lookup(20400)));
				}
				else
				{
					foreach (IField current in this.m_townFields)
					{
						current.Matched = false;
					}
				}
				return this.m_townFields;
			}
		}

		public List<IField> CountyFields
		{
			get
			{
				if (this.m_countyFields == null)
				{
					this.m_countyFields = new List<IField>();
					// County is also in TownFields, but this copy uses the string for key 20315 in
					// its Replace call.
					this.m_countyFields.AddField(this, FieldCategory.Town, FieldType.County, this.m_county.Replace(FieldSubs.HypensSet, StringTable.Lookup(20315)));
				}
				else
				{
					foreach (IField current in this.m_countyFields)
					{
						current.Matched = false;
					}
				}
				return this.m_countyFields;
			}
		}

		public IField PostCodeField
		{
			get
			{
				// Not cached: each read builds a new Field by joining outcode and incode with the
				// string for key 20231, then passing the result through PostcodeText.TrimToUpper.
				string[] parts = new string[] { this.m_outcode, this.m_incode };
				IField result = new Field(FieldCategory.Postcode, FieldType.Postcode, PostcodeText.TrimToUpper(StringJoiner.Join(StringTable.Lookup(20231), parts)), false, false, 0);
				return result;
			}
		}

		/// <summary>
		/// Pairs a structured set with an Enabled flag; ToString renders the set through
		/// StructuredSetText.
		/// </summary>
		internal class AddressCandidate
		{
			internal IStructuredSet StructuredSet;
			internal bool Enabled;

			public override string ToString()
			{
				return StructuredSetText.ToText(this.StructuredSet);
			}
		}

		public enum IncomingPostcodeState
		{
			Undefined = 0,
			Full = 1,
			OutboundOnly = 2,
			None = 3,
		}

		public enum MatchState
		{
			Full = 0,
			Partial = 1,
			Unmatched = 2,
			UnmatchedWithDPS = 3,
		}

		internal enum ByteCode
		{
			Maximum = 255,
			NearMaximum = 251,
			Small = 20,
			Medium = 12,
			Large = 16,
		}

		/// <summary>
		/// Each member is a separate bit from 1 to 128, so flags can be combined with bitwise OR
		/// and fit in one byte.
		/// </summary>
		private enum AddressFlags
		{
			Flag1 = 1,
			Flag2 = 2,
			Flag3 = 4,
			Flag4 = 8,
			Flag5 = 16,
			Flag6 = 32,
			Flag7 = 64,
			Flag8 = 128,
		}
	}
}
