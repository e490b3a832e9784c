/*
 * Builds and caches lists of IField objects from a premise's parts so that the parts can be scored
 * against an address. Each list is built on the first get and kept in its own backing field. On
 * later gets, every list except TopFields has its fields' Matched flags cleared, so the same field
 * objects are reused for each pass. BnameOrgFields and TfareFields each link one head field with
 * its partner fields through Field.Link, recording on the head how many partners are present.
 * Several values are cleaned before they are added, such as stripped punctuation, hyphens and
 * apostrophes, or a removed postbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        /// <summary>
        /// Built once by AddTopFields and then cached; unlike the other lists, a later get returns
        /// the cached list as it stands, without clearing Matched flags.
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

        /// <summary>
        /// Adds organisation, sub-building, building, number, range, floor and block values in that
        /// order, all under the Top category; none of them is linked to another.
        /// </summary>
        private void AddTopFields()
        {
            m_topFields = new List<IField>();

            m_topFields.AddField(this, FieldCategory.Top, FieldType.Organisation, m_organisation);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.SubBuildingName, m_subBuildingName);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.SubBuildingIdent, m_subBuildingIdentifier);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.BuildingName, m_buildingName);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.BuildingIdent, m_buildingNameIdentifier);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.BuildingNumber, m_buildingNumber);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.BuildingRange, m_buildingRange);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.Floor, m_Floor);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.FloorIdent, m_FloorIdentifier);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.Block, m_Block);
            m_topFields.AddField(this, FieldCategory.Top, FieldType.BlockIdent, m_BlockIdentifier);
            // When m_lite is set, the thoroughfare, dependent thoroughfare and extras fields are
            // left out, so a lite list holds five fewer AddField calls.
            if (!m_lite)
            {
                m_topFields.AddField(this, FieldCategory.Top, FieldType.TFare, m_tFare);
                m_topFields.AddField(this, FieldCategory.Top, FieldType.TfareIdent, m_tFareDesc);
                m_topFields.AddField(this, FieldCategory.Top, FieldType.DepTFare, m_deptTFare);
                m_topFields.AddField(this, FieldCategory.Top, FieldType.DepTFareIdent, m_deptTFareDesc);
                m_topFields.AddField(this, FieldCategory.Top, FieldType.Extras, m_extras);
            }
        }

        /// <summary>
        /// After the first build, each get clears Matched on every cached field so that a new
        /// matching pass starts from unmatched fields.
        /// </summary>
        public List<IField> BnameOrgFields
        {
            get
            {
                if (m_orgFields == null)
                {
                    m_orgFields = new List<IField>();
                    IField bname = null;
                    IField bid = null;
                    IField bnix = null;

                    // The whole building name with punctuation stripped becomes the head, and
                    // m_buildingName is added again as a second BuildingName field, so either form
                    // can match.
                    bname = m_orgFields.AddField(this, FieldCategory.Top, FieldType.BuildingName, m_buildingNameWhole.StripPunct());
                    bnix = m_orgFields.AddField(this, FieldCategory.Top, FieldType.BuildingName, m_buildingName);
                    bid = m_orgFields.AddField(this, FieldCategory.Top, FieldType.BuildingIdent, m_buildingNameIdentifier);

                    // The code treats a null return from AddField as a partner being absent; only
                    // non-null partners are counted.
                    int fieldCt = 0;
                    // bname-organisation fields
                    if (bname != null)
                    {
                        fieldCt = 0;
                        // For example, with bnix present and bid null, fieldCt is 1, so Joined is
                        // true and JoinedCount is 1; with both null, fieldCt is 0 and Joined is
                        // false.
                        fieldCt += (bnix == null) ? 0 : 1;
                        fieldCt += (bid == null) ? 0 : 1;

                        bname.Joined = fieldCt > 0;
                        bname.JoinedCount = fieldCt;
                        IField[] iArray = {bname, bnix, bid};
                        // bname, bnix and bid are grouped as concatenation partners even when bnix
                        // or bid is null, so the group may hold null entries.
                        Field.Link(iArray);
                    }
                    // Organisation, department and extras with any postbox removed follow the
                    // linked group and are not joined to it.
                    m_orgFields.AddField(this, FieldCategory.Top, FieldType.Organisation, OrganisationName);
                    m_orgFields.AddField(this, FieldCategory.Top, FieldType.Department, DepartmentName);
                    m_orgFields.AddField(this, FieldCategory.Top, FieldType.Extras, m_extras.RemovePostbox());
                }
                else
                {
                    foreach (IField f in m_orgFields)
                    {
                        f.Matched = false;
                    }
                }

                return m_orgFields;
            }
        }

        /// <summary>
        /// The raw building number and the building range are both typed BuildingNumber, so either
        /// one can take a number match.
        /// </summary>
        public List<IField> BnumFields
        {
            get
            {
                if (m_bnumFields == null)
                {
                    m_bnumFields = new List<IField>();

                    m_bnumFields.AddField(this, FieldCategory.Top, FieldType.BuildingNumber, BuildingNumberRaw);
                    m_bnumFields.AddField(this, FieldCategory.Top, FieldType.BuildingNumber, m_buildingRange);
                }
                else
                {
                    // The cached fields are reused, so their Matched flags are reset here instead
                    // of the list being rebuilt.
                    foreach (IField f in m_bnumFields)
                    {
                        f.Matched = false;
                    }
                }

                return m_bnumFields;
            }
        }

        /// <summary>
        /// Collects the values that can stand for a thoroughfare, with hyphens removed, and links
        /// the organisation with the building name and identifier as one concatenation group.
        /// </summary>
        public List<IField> TfareFields
        {
            get
            {
                //strip hyphens, join fields on #

                if (m_tfareFields == null)
                {
                    m_tfareFields = new List<IField>();

                    // headFields stays null unless both department and organisation are non-empty
                    // after cleaning.
                    string headFields = null;
                    IField tf = null;

                    // DepartmentName and organisation lose apostrophes and hyphens before being joined
                    // on '#'. The joined head field is built only when both are non-empty, so a
                    // lone organisation or department never produces it.
                    string department = DepartmentName.Replace(FieldSubs.AppostSet, null).Replace(FieldSubs.HypensSet, string.Empty);
                    string organisation = OrganisationName.Replace(FieldSubs.AppostSet, null).Replace(FieldSubs.HypensSet, string.Empty);
                    if (!string.IsNullOrEmpty(organisation) && !string.IsNullOrEmpty(department))
                    {
                        // The department comes first, so cleaned values such as a department and
                        // an organisation give the form department#organisation.
                        headFields = string.Join("#", department, organisation);
                    }

                    // OrganisationName is also tried as a thoroughfare here, with only hyphens
                    // removed. It becomes the head of a concat group with building name and
                    // identifier.
                    tf = m_tfareFields.AddField(this, FieldCategory.Top, FieldType.TFare,
                        OrganisationName.Replace(FieldSubs.HypensSet, string.Empty));
                    // The building name and identifier are offered as a thoroughfare and a
                    // thoroughfare identifier so that they can join the organisation head.
                    IField bname = m_tfareFields.AddField(
                        this, FieldCategory.Top, FieldType.TFare,
                        BuildingName.Replace(FieldSubs.HypensSet, string.Empty));
                    IField bident = m_tfareFields.AddField(
                        this, FieldCategory.Top, FieldType.TfareIdent,
                        BuildingIdent.Replace(FieldSubs.HypensSet, string.Empty));

                    if (tf != null)
                    {
                        // The partners are counted the same way as in BnameOrgFields: each
                        // non-null bname or bident adds one, and the head is joined only if the
                        // count is above zero.
                        int fieldCt = 0;

                        fieldCt += (bname == null) ? 0 : 1;
                        fieldCt += (bident == null) ? 0 : 1;
                        tf.Joined = fieldCt > 0;
                        tf.JoinedCount = fieldCt;
                        IField[] iArray = { tf, bname, bident };
                        Field.Link(iArray);
                    }

                    // The dependent thoroughfare, its descriptor and the industrial estate name
                    // and descriptor are added unlinked, each with hyphens removed.
                    m_tfareFields.AddField(this,
                        FieldCategory.Top, FieldType.DepTFare,
                        m_deptTFare.Replace(FieldSubs.HypensSet, string.Empty));
                    m_tfareFields.AddField(this,
                        FieldCategory.Top, FieldType.DepTFareIdent,
                        m_deptTFareDesc.Replace(FieldSubs.HypensSet, string.Empty));
                    m_tfareFields.AddField(this,
                        FieldCategory.Top, FieldType.TFare,
                        m_indEstate.Replace(FieldSubs.HypensSet, string.Empty));

                    m_tfareFields.AddField(this,
                        FieldCategory.Top, FieldType.TfareIdent,
                        m_indEstateDesc.Replace(FieldSubs.HypensSet, string.Empty));
                    // The joined department#organisation value is added last as a thoroughfare
                    // candidate; it is null when either part was empty.
                    m_tfareFields.AddField(this,
                        FieldCategory.Top, FieldType.TFare,
                        headFields);
                }
                else
                {
                    // Clears Matched on the cached fields so that a later scoring pass sees them
                    // unmatched.
                    foreach (IField f in m_tfareFields)
                    {
                        f.Matched = false;
                    }
                }

                return m_tfareFields;
            }
        }
    }
}
