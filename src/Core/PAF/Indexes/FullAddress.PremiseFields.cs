/*
 * Builds and caches the field lists used to score a premises address: sub-building parts, building
 * name with organisation and department, building numbers, and thoroughfares with any alias
 * entries. Each value goes through FieldScorer.ParseAddressFields into a list. Each list property
 * creates its list from BuildingInfo on first read. On later reads it returns the same list after
 * clearing every field's Matched flag, so each matching pass starts fresh on one shared instance.
 * Private helpers send single values to the top, town or county lists by category. BnameOrgFields
 * and BnumFields run the same range test on the raw building number and use the result in opposite
 * ways.
 */
namespace SydaVan.Core.PAF.Indexes
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using SydaVan.Core.PAF.Resources;
    using SydaVan.Core.PAF.Score;

    /// <summary>
    /// FullAddress for the primary database.
    /// </summary>
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        /// <summary>
        /// Returns an empty string for null or empty input. Otherwise it returns the value with a
        /// string-table entry appended, so an empty value never gets the suffix.
        /// </summary>
        private string ExtractCleanedValue(string value)
        {
            if (value == null || value.Length == 0)
            {
                return "";
            }

            return string.Concat(value, StringTable.Lookup(21496));
        }

        /// <summary>
        /// A null number adds nothing, so a missing value creates no field. A value of 12 is passed
        /// on as the text "12" and added as a required, non-alternative field.
        /// </summary>
        private void AddNumericField(FieldCategory category, FieldType type, int? value)
        {
            if (value != null)
            {
                AddCategorizedField(category, type, value.ToString(), null, false, false);
            }
        }

        /// <summary>
        /// Passes a null alternative value, so callers name only the flags they need.
        /// </summary>
        private void AddField(FieldCategory category, FieldType type, string value, bool isAlternative = false, bool isOptional = false)
        {
            AddCategorizedField(category, type, value, null, isAlternative, isOptional);
        }

        /// <summary>
        /// Chooses the target list by category. Only the Top branch updates the required-field
        /// count; town and county values are parsed without any count.
        /// </summary>
        private void AddCategorizedField(FieldCategory category, FieldType type, string value, string alternativeValue, bool isAlternative = false, bool isOptional = false)
        {
            switch (category)
            {
                case FieldCategory.Top:
                    {
                        // ParseAddressFields returns how many fields it added. Only required top
                        // values add that number to m_RMTopFieldCount. For example, a required
                        // value that produces 2 fields raises the count by 2, while the same value
                        // passed as alternative or optional leaves it unchanged.
                        int added = FieldScorer.ParseAddressFields(m_topFields, false, type, category, value, null, isAlternative, false);
                        bool counts = isAlternative == false && isOptional == false;
                        if (counts)
                        {
                            m_RMTopFieldCount += added;
                        }
                    }

                    break;
                case FieldCategory.Town:
                    FieldScorer.ParseAddressFields(m_townFields, false, type, category, value, null, isAlternative, false);
                    break;
                case FieldCategory.County:
                    FieldScorer.ParseAddressFields(m_countyFields, false, type, category, value, null, isAlternative, false);
                    break;
                default:
                    // Any category other than Top, Town or County throws instead of being silently
                    // dropped.
                    throw new Exception(StringTable.Lookup(21498));
            }
        }

        /// <summary>
        /// Returns SubBuildingFields
        /// </summary>
        public List<IField> SubBuildingFields
        {
            get
            {
                // A null list marks the first read. Only then are the fields built from
                // BuildingInfo.
                bool isNew = m_subBuildingFields == null;
                if (isNew)
                {
                    m_subBuildingFields = new List<IField>();
                    // The order of these calls sets the order of fields in the cached list.
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.SubBuildingName, FieldCategory.Top, this.BuildingInfo.SubBuildingName, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.SubBuildingIdent, FieldCategory.Top, this.BuildingInfo.SubBuildingIdent, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.Floor, FieldCategory.Top, this.BuildingInfo.Floor, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.FloorIdent, FieldCategory.Top, this.BuildingInfo.FloorIdent, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.Block, FieldCategory.Top, this.BuildingInfo.Block, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.BlockIdent, FieldCategory.Top, this.BuildingInfo.BlockIdent, null, false, false);
                    FieldScorer.ParseAddressFields(m_subBuildingFields, false, FieldType.BlockIdent, FieldCategory.Top, this.BuildingInfo.Extras, null, false, false);
                }
                else
                {
                    // The list is reused between passes, so Matched flags from the previous pass
                    // are cleared here. Any caller still holding the list from an earlier read
                    // sees the reset as well.
                    foreach (IField @field in m_subBuildingFields)
                    {
                        @field.Matched = false;
                    }
                }

                return m_subBuildingFields;
            }
        }

        /// <summary>
        /// Returns BnameOrgFields
        /// </summary>
        public List<IField> BnameOrgFields
        {
            get
            {
                bool isRange = default(bool);
                bool isNew = m_bnameOrgFields == null;
                if (isNew)
                {
                    bool hasRangeMarker, addName;
                    m_bnameOrgFields = new List<IField>();
                    isRange = false;
                    // A range needs all three conditions: a non-empty raw number, a hyphen in it,
                    // and WordTypeOf classifying the whole raw string as '~'. A raw value with no
                    // hyphen is never a range, whatever its word type.
                    hasRangeMarker = !string.IsNullOrEmpty(this.BuildingInfo.BuildingNumberRaw)
                        && this.BuildingInfo.BuildingNumberRaw.Contains('-')
                        && (char)PremisesPattern.WordTypeOf(this.BuildingInfo.BuildingNumberRaw) == '~';
                    if (hasRangeMarker)
                    {
                        isRange = true;
                    }

                    // For a range, the normalised building name is left out. The whole building
                    // name below is still added in either case.
                    addName = !isRange;
                    if (addName)
                    {
                        // The name passes through IndexKeys.NormaliseBuilding before parsing, so
                        // this field holds the normalised form rather than the stored text.
                        FieldScorer.ParseAddressFields(m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, IndexKeys.NormaliseBuilding(this.BuildingInfo.BuildingName), null, false, false);
                    }

                    FieldScorer.ParseAddressFields(m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, this.BuildingInfo.BuildingNameWhole, null, false, false);
                    FieldScorer.ParseAddressFields(m_bnameOrgFields, false, FieldType.BuildingIdent, FieldCategory.Top, this.BuildingInfo.BuildingIdent, null, false, false);
                    // Organisation and department are trimmed so surrounding spaces don't become
                    // part of the parsed value. The null-conditional call keeps a missing name
                    // from throwing here.
                    FieldScorer.ParseAddressFields(m_bnameOrgFields, false, FieldType.Organisation, FieldCategory.Top, this.OrganisationName?.Trim(), null, false, false);
                    FieldScorer.ParseAddressFields(m_bnameOrgFields, false, FieldType.Department, FieldCategory.Top, this.DepartmentName?.Trim(), null, false, false);
                }
                else
                {
                    foreach (IField @field in m_bnameOrgFields)
                    {
                        @field.Matched = false;
                    }
                }

                return m_bnameOrgFields;
            }
        }

        /// <summary>
        /// Returns Bnum fields
        /// </summary>
        public List<IField> BnumFields
        {
            get
            {
                bool isRange = default(bool);
                bool isNew = m_bnumFields == null;
                if (isNew)
                {
                    bool hasRangeMarker, addRaw;
                    m_bnumFields = new List<IField>();
                    isRange = false;
                    // This must stay the same as the test in BnameOrgFields. The two lists rely on
                    // the same decision, with the raw number added here when the name is dropped
                    // there.
                    hasRangeMarker = !string.IsNullOrEmpty(this.BuildingInfo.BuildingNumberRaw)
                        && this.BuildingInfo.BuildingNumberRaw.Contains('-')
                        && (char)PremisesPattern.WordTypeOf(this.BuildingInfo.BuildingNumberRaw) == '~';
                    if (hasRangeMarker)
                    {
                        isRange = true;
                    }

                    addRaw = isRange;
                    if (addRaw)
                    {
                        // The raw number is added only for a range, and ahead of the parsed number
                        // and range fields.
                        FieldScorer.ParseAddressFields(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, this.BuildingInfo.BuildingNumberRaw, null, false, false);
                    }

                    // The parsed number and the number range are both added as BuildingNumber, so
                    // they compete as one field type.
                    FieldScorer.ParseAddressFields(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, this.BuildingInfo.BuildingNumber, null, false, false);
                    FieldScorer.ParseAddressFields(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, this.BuildingInfo.BuildingNumberRange, null, false, false);
                }
                else
                {
                    foreach (IField @field in m_bnumFields)
                    {
                        @field.Matched = false;
                    }
                }

                return m_bnumFields;
            }
        }

        /// <summary>
        /// Returns Tfare fields
        /// </summary>
        public List<IField> TfareFields
        {
            get
            {
                bool hasIntervals = default(bool);
                TfareInterval[] intervals = default(TfareInterval[]);
                int index = default(int);
                TfareInterval interval = default(TfareInterval);
                bool isNew = m_tfareFields == null;
                if (isNew)
                {
                    m_tfareFields = new List<IField>();
                    // The main thoroughfare and its descriptor come first, then the qualifying
                    // thoroughfare and its ident under their own Dep types.
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, this.BuildingInfo.Throughfare, null, false, false);
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, this.BuildingInfo.ThroughfareDescriptor, null, false, false);
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.DepTFare, FieldCategory.Top, this.BuildingInfo.QualTfare, null, false, false);
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.DepTFareIdent, FieldCategory.Top, this.BuildingInfo.QualTfareIdent, null, false, false);
                    // IndEstate and IndEstateIdent reuse the TFare and TfareIdent types, so they
                    // are scored as ordinary thoroughfare fields.
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, this.BuildingInfo.IndEstate, null, false, false);
                    FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, this.BuildingInfo.IndEstateIdent, null, false, false);
                    // Alias entries are added only when an Alias object is present.
                    hasIntervals = this.Alias != null;
                    if (true == hasIntervals)
                    {
                        intervals = this.Alias.ThroughfareAlias;
                        // Each alias adds its thoroughfare and descriptor with the alternative
                        // flag set. They follow all the main fields in the list.
                        for (index = 0; index < intervals.Length; index++)
                        {
                            interval = intervals[index];
                            FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, interval.Throughfare, null, true, false);
                            FieldScorer.ParseAddressFields(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, interval.ThroughfareDescriptor, null, true, false);
                        }
                    }
                }
                else
                {
                    // Cached thoroughfare fields, including alias entries, have Matched cleared
                    // before being returned, as in the other lists.
                    foreach (IField @field in m_tfareFields)
                    {
                        @field.Matched = false;
                    }
                }

                return m_tfareFields;
            }
        }
    }
}
