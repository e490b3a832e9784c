/*
 * Builds and caches the lists of IField entries that an address is scored against, each filled
 * from the parsed address parts through addField. Every list is built on first access and stored
 * in its backing field. On later reads, BnameOrgFields, BnumFields and TfareFields first set
 * Visible to false on each cached field, while TopFields returns its cached list unchanged. Where
 * one value has alternative forms, the main field records how many alternatives were added and is
 * tied to them by linkFields.
 */
using SydaVan.Core.Address;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Paf.Organisations;
using System;
using System.Collections.Generic;

namespace SydaVan.Core.PAF
{
	public partial class BurstBase : IAddressScorable
	{
		/// <summary>
		/// Builds the list on first read only, so later reads return the same list instance and its
		/// fields.
		/// </summary>
		public List<IField> TopFields
		{
			get
			{
				if (m_topFields == null)
				{
					AddTopFields();
				}
				return m_topFields;
			}
		}

		void AddTopFields()
		{
			m_topFields = new List<IField>();
			addField(this, m_topFields, FieldCategory.Top, FieldType.Organisation, m_organisation);
			addField(this, m_topFields, FieldCategory.Top, FieldType.SubBuildingName, m_subBuildingName);
			addField(this, m_topFields, FieldCategory.Top, FieldType.SubBuildingIdent, m_subBuildingIdentifier);
			addField(this, m_topFields, FieldCategory.Top, FieldType.BuildingName, m_buildingName);
			addField(this, m_topFields, FieldCategory.Top, FieldType.BuildingIdent, m_buildingNameIdentifier);
			addField(this, m_topFields, FieldCategory.Top, FieldType.BuildingNumber, m_buildingNumber);
			addField(this, m_topFields, FieldCategory.Top, FieldType.BuildingRange, m_buildingRange);
			addField(this, m_topFields, FieldCategory.Top, FieldType.Floor, m_Floor);
			addField(this, m_topFields, FieldCategory.Top, FieldType.FloorIdent, m_FloorIdentifier);
			addField(this, m_topFields, FieldCategory.Top, FieldType.Block, m_Block);
			addField(this, m_topFields, FieldCategory.Top, FieldType.BlockIdent, m_BlockIdentifier);
			// In lite mode the thoroughfare, dependent thoroughfare and extras fields are left
			// out, so the list then holds at most the eleven entries above.
			if (!m_lite)
			{
				addField(this, m_topFields, FieldCategory.Top, FieldType.TFare, m_tFare);
				addField(this, m_topFields, FieldCategory.Top, FieldType.TfareIdent, m_tFareDesc);
				addField(this, m_topFields, FieldCategory.Top, FieldType.DepTFare, m_deptTFare);
				addField(this, m_topFields, FieldCategory.Top, FieldType.DepTFareIdent, m_deptTFareDesc);
				addField(this, m_topFields, FieldCategory.Top, FieldType.Extras, m_extras);
			}
		}
		/// <summary>
		/// Returns the building-name and organisation candidates. A repeat read hides every cached
		/// field before returning the list.
		/// </summary>
		public List<IField> BnameOrgFields
		{
			get
			{
				if (m_orgFields == null)
				{
					m_orgFields = new List<IField>();
					IField bnf, fld2, bif;
					// The whole building name is normalised by normBuildWork and added first, so
					// it becomes the main entry that the plain name and identifier below are
					// linked to.
					bnf = addField(this, m_orgFields, FieldCategory.Top, FieldType.BuildingName, normBuildWork(m_buildingNameWhole));
					fld2 = addField(this, m_orgFields, FieldCategory.Top, FieldType.BuildingName, m_buildingName);
					bif = addField(this, m_orgFields, FieldCategory.Top, FieldType.BuildingIdent, m_buildingNameIdentifier);
					// Alternatives are recorded only when the whole-building-name field was added;
					// the count covers the plain name and the identifier, and both are linked to
					// it.
					if (bnf != null)
					{
						int alternatives = 0;
						alternatives += (fld2 != null) ? 1 : 0;
						alternatives += (bif != null) ? 1 : 0;
						bnf.HasAlternatives = alternatives > 0;
						bnf.AlternativeCount = alternatives;
						linkFields(new IField[]
						{
							bnf,
							fld2,
							bif
						});
					}
					addField(this, m_orgFields, FieldCategory.Top, FieldType.Organisation,   Organization);
					addField(this, m_orgFields, FieldCategory.Top, FieldType.Department, Department);
					addField(this, m_orgFields, FieldCategory.Top, FieldType.Extras, normBuildWork(m_extras));
				}
				else
				{
					foreach (IField fld in m_orgFields)
					{
						fld.Visible = false;
					}
				}
				return m_orgFields;
			}
		}

		/// <summary>
		/// Offers the building number and the building range as two candidates of the same
		/// BuildingNumber type, so either form can be matched.
		/// </summary>
		public List<IField> BnumFields
		{
			get
			{
				if (m_bnumFields == null)
				{
					m_bnumFields = new List<IField>();
					addField(this, m_bnumFields, FieldCategory.Top, FieldType.BuildingNumber, BuildingNumberLine(this));
					addField(this, m_bnumFields, FieldCategory.Top, FieldType.BuildingNumber, BuildingRangeLine(this));
				}
				else
				{
					foreach (IField fld in m_bnumFields)
					{
						fld.Visible = false;
					}
				}
				return m_bnumFields;
			}
		}
		/// <summary>
		/// Returns the thoroughfare candidates. A repeat read hides every cached field instead of
		/// rebuilding the list.
		/// </summary>
		public List<IField> TfareFields
		{
			get
			{
				if (m_tfareFields == null)
				{
					m_tfareFields = new List<IField>();
					String aline=null;
					// Both lines have AppostSet matches removed and HypensSet matches turned into
					// a plain hyphen before they are combined into aline.
					String tfmain = TFareLine(this).Replace(FieldSubs.AppostSet, null).Replace(FieldSubs.HypensSet, "-");
					String tfdept = DepTFareLine(this).Replace(FieldSubs.AppostSet, null).Replace(FieldSubs.HypensSet, "-");
					// The combined line exists only when both parts are non-empty. For example,
					// "Mill Lane" and "Back Row" give "Mill Lane-Back Row"; if either is empty,
					// aline stays null.
					if (string.IsNullOrEmpty(tfdept) == false && string.IsNullOrEmpty(tfmain) == false)
					{
						aline = string.Join("-", new String[]
						{
							tfmain,
							tfdept
						});
					}
					// The dependent thoroughfare line is the main entry. Its name and description
					// lines are counted as its alternatives and linked to it only when this entry
					// was added.
					IField tl = addField(this, m_tfareFields, FieldCategory.Top, FieldType.TFare, DepTFareLine(this).Replace(FieldSubs.HypensSet, "-"));
					IField fld2 = addField(this, m_tfareFields, FieldCategory.Top, FieldType.TFare, DepTFareNameLine(this).Replace(FieldSubs.HypensSet, "-"));
					IField fld3 = addField(this, m_tfareFields, FieldCategory.Top, FieldType.TfareIdent, DepTFareDescLine(this).Replace(FieldSubs.HypensSet, "-"));
					if (tl != null)
					{
						int alternatives = 0;
						alternatives += (fld2 != null) ? 1 : 0;
						alternatives += (fld3 != null) ? 1 : 0;
						tl.HasAlternatives = alternatives > 0;
						tl.AlternativeCount = alternatives;
						linkFields(new IField[]
						{
							tl,
							fld2,
							fld3
						});
					}
					// The dependent parts go in unchanged here, without the apostrophe removal
					// used for aline.
					addField(this, m_tfareFields, FieldCategory.Top, FieldType.DepTFare, m_deptTFare.Replace(FieldSubs.HypensSet, "-"));
					addField(this, m_tfareFields, FieldCategory.Top, FieldType.DepTFareIdent, m_deptTFareDesc.Replace(FieldSubs.HypensSet, "-"));
					addField(this, m_tfareFields, FieldCategory.Top, FieldType.TFare, TFareNameLine(this).Replace(FieldSubs.HypensSet, "-"));
					addField(this, m_tfareFields, FieldCategory.Top, FieldType.TfareIdent, TFareDescLine(this).Replace(FieldSubs.HypensSet, "-"));
					// The combined line is added last, after the separate name and description
					// candidates of the main thoroughfare.
					addField(this, m_tfareFields, FieldCategory.Top, FieldType.TFare, aline);
				}
				else
				{
					foreach (IField fld in m_tfareFields)
					{
						fld.Visible = false;
					}
				}
				return m_tfareFields;
			}
		}
	}
}
