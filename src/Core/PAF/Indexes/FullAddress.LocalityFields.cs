/*
 * Builds the lists of candidate fields that an address offers for scoring: premises and street
 * fields, town and locality fields, county fields and a postcode field. Alias values from
 * AliasInfo are appended when alias data is present. The top, town and county lists are built on
 * first access and cached in m_topFields, m_townFields and m_countyFields. On later reads the town
 * and county getters set every cached field's Matched flag back to false, while TopFields returns
 * its cache unchanged. PostCodeField builds a new Field on every read.
 */
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Indexes.Compression;
using System.Runtime.CompilerServices;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        #region /* &&&----Held properties */

        public partial class AliasInfo
        {
            public List<SydaVan.Core.Indexes.Compression.lstring> PostTownLOCAlias { get; private set; }
            public List<SydaVan.Core.Indexes.Compression.lstring> PostTownPNRREQAlias { get; private set; }
            public CountyInterval[] CountyAlias { get; private set; }
            public TfareInterval[] ThroughfareAlias { get; private set; }

            /// <summary>
            /// Picks the first county interval whose End is null and returns its County, or null
            /// when no interval is open-ended.
            /// </summary>
            public string FormerPostalCounty { get { var f = this.CountyAlias.FirstOrDefault(m => m.End == null); return f == null ? null : f.County; } }

        }

        #endregion

        #region /* &&&----Derived library provided properties*/

        /// <summary>
        /// Built once, on the first read; later reads return the same list with its Matched flags
        /// left as they were.
        /// </summary>
        public List<IField> TopFields { get { if (this.m_topFields == null) PopulateFields(); return this.m_topFields; } }

        /// <summary>
        /// Replaces m_topFields with a new list before any AddField call, so calling it again
        /// rebuilds the list rather than adding to the old one.
        /// </summary>
        internal void PopulateFields()
        {
            m_topFields = new List<IField>();
            BuildingInfo buildingInfo = this.BuildingInfo;

            AddField(FieldCategory.Top, FieldType.POBox, this.POBoxNumber, false, false);
            AddField(FieldCategory.Top, FieldType.Organisation, this.OrganisationName, false, false);
            AddField(FieldCategory.Top, FieldType.Department, this.DepartmentName, false, false);
            AddField(FieldCategory.Top, FieldType.SubBuildingName, buildingInfo.SubBuildingName, false, false);
            AddField(FieldCategory.Top, FieldType.SubBuildingIdent, buildingInfo.SubBuildingIdent, false, false);
            AddField(FieldCategory.Top, FieldType.BuildingName, buildingInfo.BuildingName, false, false);
            AddField(FieldCategory.Top, FieldType.BuildingIdent, buildingInfo.BuildingIdent, false, false);            
            AddField(FieldCategory.Top, FieldType.BuildingNumber, buildingInfo.BuildingNumber, false, false);            
            AddField(FieldCategory.Top, FieldType.BuildingRange, buildingInfo.BuildingNumberRange, false, false);
            AddField(FieldCategory.Top, FieldType.RangeIdent, buildingInfo.RangeIdent, false, false);
            AddField(FieldCategory.Top, FieldType.FloorIdent, buildingInfo.FloorIdent, false, false);            
            AddField(FieldCategory.Top, FieldType.UnitIdent, buildingInfo.UnitIdent, false, false);
            AddField(FieldCategory.Top, FieldType.BlockIdent, buildingInfo.BlockIdent, false, false);
            AddField(FieldCategory.Top, FieldType.TFare, buildingInfo.Throughfare, false, false);           
            AddField(FieldCategory.Top, FieldType.TfareIdent, buildingInfo.ThroughfareDescriptor, false, false);
            AddField(FieldCategory.Top, FieldType.DepTFare, buildingInfo.QualTfare, false, false);
            AddField(FieldCategory.Top, FieldType.DepTFareIdent, buildingInfo.QualTfareIdent, false, false);            

            // Needs both a building name and a thoroughfare: a thoroughfare "A" and a building "B"
            // give the key "A:B". That key is added as both a BuildingName and a TFare field, with
            // true as the fifth AddField argument.
            if (!string.IsNullOrEmpty(buildingInfo.BuildingName) && !string.IsNullOrEmpty(buildingInfo.Throughfare))
            {
                var t = buildingInfo.Throughfare + ":" + m_buildingInfo.BuildingName;
                AddField(FieldCategory.Top, FieldType.BuildingName, t, false, true);
                AddField(FieldCategory.Top, FieldType.TFare, t, false, true);
            }

            // Alias thoroughfares exist only when alias data was attached; these entries pass true
            // as the fourth AddField argument.
            if (m_alias != null) //apply new aliases req pafv9.
            {
                var ta = m_alias.ThroughfareAlias;

                for (var i = 0; i < ta.Length; i++)
                {
                    var t = ta[i];
                    // Each alias is prefixed with the post town and passed through Unspace, so
                    // post town "X" and alias "Y" go in as Unspace("X:Y").
                    this.AddField(FieldCategory.Top, FieldType.TFare, (this.PostTown + ":" + t.Throughfare).Unspace(), true, false);
                }
            }

            AddField(FieldCategory.Top, FieldType.BuildingName, m_buildingInfo.BuildingName, false, false);           
        }

        /// <summary>
        /// The first read builds the list from the post town, the dependent locality and the double
        /// dependent locality, in that order, followed by the LOC and PNRREQ town aliases.
        /// </summary>
        public List<IField> TownFields
            {
            get
                {
                if (m_townFields == null)
                    {
                    m_townFields = new List<IField>();
                    AddField(FieldCategory.Town, FieldType.Town, this.PostTown.Unspace(), false, false);
                    AddField(FieldCategory.Town, FieldType.Town, this.DependantLocality.Unspace(), false, false);
                    AddField(FieldCategory.Town, FieldType.Town, this.DoubleDependantLocality.Unspace(), false, false);
                    if (m_alias != null)
                        {
                        foreach (var a in this.m_alias.PostTownLOCAlias)
                            {
                            AddField(FieldCategory.Town, FieldType.Town, a.Unspace(), true, false);
                            }
                        foreach (var a in this.m_alias.PostTownPNRREQAlias)
                            {
                            AddField(FieldCategory.Town, FieldType.Town, a.Unspace(), true, false);
                            }
                        }
                    return m_townFields;
                    }
                else
                    {
                    // Later reads keep the cached fields but clear their Matched flags, so each
                    // caller starts with no field marked as matched.
                    foreach (var f in this.m_townFields)
                        {
                        f.Matched = false;
                        }
                    return  m_townFields;
                    }
                }
            }

        /// <summary>
        /// Filled only from the county aliases; with no alias data the list stays empty.
        /// </summary>
        public List<IField> CountyFields
            {
            get
                {
                if (m_countyFields == null)
                    {
                    m_countyFields = new List<IField>();
                    
                    if (m_alias != null)
                        {
                        var interval = m_alias.CountyAlias;
                        int i = 0;
                        for (; i < interval.Length; i++)
                            {
                            var c = interval[i];
                            // The category passed is FieldCategory.Town, while the type is
                            // FieldType.County.
                            this.AddField(FieldCategory.Town, FieldType.County, c.County.Unspace(), true, false);                            
                            }
                        }
                    return m_countyFields;
                    }
                else 
                    {
                    // Clears the Matched flags, the same way TownFields does for its cached list.
                    foreach (var f in this.m_countyFields)
                        {
                        f.Matched = false;
                        }
                    return m_countyFields;                    
                    }
                }
            }

        public IField PostCodeField
            {
            get
                {
                // Joins the outward and inward codes with one space, so "AB1" and "2CD" become
                // "AB1 2CD". Each read returns a new Field, so no Matched state carries over
                // between reads.
                return new Field(FieldCategory.Postcode, FieldType.Postcode, this.Outcode + " " + this.Incode, false, false, 0);                
                }
            }

        #endregion
    }
}
