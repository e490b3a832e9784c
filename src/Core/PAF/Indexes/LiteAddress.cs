/*
 * Wraps one AddressItem record and presents it as an IAddressScorable. Building, sub-building,
 * outcode and incode text is looked up in the Static tables on first read and cached in fields.
 * Organisation and department are taken from a ':' separated organisation details string.
 * TopFields and BnameOrgFields build their lists on first access and keep them, so later reads
 * return the same list, while several other field-list properties return null. ToString joins the
 * non-empty parts with ", ".
 */
namespace SydaVan.Core.PAF.Indexes {
    #region Using

    using File;

    using Resources;

    using Score;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    #endregion

    [DebuggerDisplay("String value is {ToString()}")]
    public class LiteAddress : IAddressScorable {
        #region Variables
        /// <summary>
        /// The record that ID, BuildingNumber, DeliveryPointSuffix and the lookup keys are read
        /// from, so it must be set before any of those properties is used.
        /// </summary>
        internal AddressItem addressItem;
        internal IAddressScorer addressScorer;


        /// <summary>
        /// Stays null until TopFields is first read, which then calls BuildTopFields to fill it.
        /// </summary>
        internal List<IField> topFieldList;

        protected List<IField> m_bnameOrgFields;
        /// <summary>
        /// Holds ':' separated parts: OrganisationName reads index 1 and DepartmentName reads index
        /// 2. When it is null, both properties return null.
        /// </summary>
        internal String organisationDetails;
        /// <summary>
        /// These caches stay null until their property is first read. A null lookup result leaves
        /// the cache null, so the lookup runs again on the next read.
        /// </summary>
        internal String subBuildingNameCache;

        internal String buildingNameCache;
        internal String outcodeCache;
        internal String incodeCache;

        #endregion
        #region Properties

        #region IAddressScorable Members
        public IAddressScorer Score {
            get { return addressScorer; }
        }

        public int ID {
            get { return addressItem.ID; }
        }

        /// <summary>
        /// Gets the organisation name, the second ':' separated part of the organisation details
        /// </summary>
        public String OrganisationName {
            get {

                if (organisationDetails == null)
                    return null;
                if (organisationDetails.Contains("")) {
                    // For "a:b:c", Split gives ["a","b","c"] and this returns "b".
                    return organisationDetails.Split(':')[1];
                }
                return null;
            }
        }

        /// <summary>
        /// The Department Name can be found in the organisation details string
        /// as the third ':' separated part.
        /// </summary>
        public String DepartmentName {
            get {
                if (organisationDetails == null)
                    return null;
                if (organisationDetails.Contains("")) {
                    // For "a:b:c", this returns "c", the third part.
                    return organisationDetails.Split(':')[2];
                }
                return null;
            }
        }

        public String SubBuildingName {
            get {
                // A lookup key of zero or less means there is no sub-building, so no lookup is
                // made and null is returned.
                if (subBuildingNameCache == null && addressItem.m_iSubBuildingLookup > 0)
                    subBuildingNameCache = Static.SubBuildingNameIDLUP.GetFirst(addressItem.m_iSubBuildingLookup);
                return subBuildingNameCache;
            }
        }

        public String BuildingName {
            get {
                // The same rule applies here: only a positive building hash is looked up.
                if (buildingNameCache == null && addressItem.m_iBuildingHash > 0)
                    buildingNameCache = Static.BuildingNameIDLUP.GetFirst(addressItem.m_iBuildingHash);
                return buildingNameCache;
            }
        }

        public Int32? BuildingNumber {
            get {
                // A stored number of zero or less becomes null, so 0 gives null and 12 gives 12.
                return addressItem.m_iBuildingNumber > 0 ? (Int32?)addressItem.m_iBuildingNumber : null;
            }
        }

        public String Outcode {
            get {
                if (outcodeCache == null) {
                    // Unlike the building lookups, the offset is used without a positivity check,
                    // and the Value of the first entry is cached.
                    outcodeCache = Static.OutcodeIDLUP.GetFirst(addressItem.m_iOutOffsetByte).Value;
                }
                return outcodeCache;
            }
        }

        public String Incode {
            get {
                if (incodeCache == null) {
                    incodeCache = Static.IncodeIDLUP.GetFirst(addressItem.m_iInOffsetByte).Value;
                }
                return incodeCache;
            }
        }

        public String PostCode {
            get {
                // With outcode "X1" and incode "2Y", this returns "X1 2Y".
                return Outcode + (" ") + Incode;
            }
        }

        public String DeliveryPointSuffix {
            get { return addressItem.DPS; }
        }
        #endregion

        public override string ToString() {
            // A null BuildingNumber turns into "" and is dropped by LocationName. The sub-building
            // part is read from the raw cache, so it appears only after SubBuildingName has been
            // read at least once.
            return LocationName(BuildingNumber.ToString()) +
                    LocationName(BuildingName) +
                    LocationName(subBuildingNameCache) +
                    LocationName(OrganisationName) +
                    LocationName(DepartmentName) +
                    LocationName(Outcode) +
                    LocationName(Incode) +
                    " (" + ID;
        }

        #endregion

        #region StringConstruction
        private string LocationName(String s) {
            // Null or empty input gives "", and any other value gets ", " appended, so each
            // present part carries its own separator.
            return s == null || s.Length == 0 ? "" : s + ", ";
        }
        #endregion

        /// <summary>
        /// A null number adds nothing. Otherwise the number goes through as its decimal text with
        /// no second part.
        /// </summary>
        private void AddFieldInformation(FieldCategory category, FieldType type, Int32? value) {
            if (value.HasValue) {
                AddFieldInformation(category, type, value.ToString(), null);
            }
        }

        private void AddFieldInformation(FieldCategory category, FieldType type, string value) {
            AddFieldInformation(category, type, value, null);
        }

        /// <summary>
        /// Nothing is added when string.IsNullOrEmpty(value) is true. When value2 is given, the two
        /// parts are joined with one space and trimmed, so "12" and "A" give "12 A". In both
        /// branches only the Top category reaches topFieldList, and other categories are dropped.
        /// </summary>
        private void AddFieldInformation(FieldCategory category, FieldType type, String value, String value2) {
            if (!string.IsNullOrEmpty(value)) {
                if (value2 == null) {
                    if (category == FieldCategory.Top) {
                        // A building name that starts with '%' or contains "][" is split on '%',
                        // with empty pieces removed. For "%A%B ", the pieces are "A" and "B ": "A"
                        // is added with the given type and "B" becomes a SubBuildingName.
                        if (type == FieldType.BuildingName &&
                            (value.StartsWith("%") || value.Contains("]["))) {
                            // Some buildings like [of[the[7 Sisters]]]
                            String[] values = value.Split(new[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
                            Int32 count = 0;
                            Int32 i = 0;
                            while (i < values.Length) {
                                String sValue = values[i];
                                // count++ == 0 is true only on the first pass, because count and i
                                // advance together.
                                Boolean firstTime = count++ == 0;

                                if (firstTime) {
                                    topFieldList.Add(new Field(category, type, sValue, false, false, 0));
                                } else {
                                    topFieldList.Add(new Field(category, FieldType.SubBuildingName, sValue.TrimEnd(), false, false, 0));
                                }
                                ++i;
                            }
                        } else {
                            topFieldList.Add(new Field(category, type, value, false, false, 0));
                        }
                    }
                } else {
                    // Only spaces are trimmed, so a blank value2 leaves just value.
                    String s = (value + " " + value2).Trim(' ');
                    Boolean numberFirst = category == FieldCategory.Top;

                    if (numberFirst)
                        topFieldList.Add(new Field(category, type, s, false, false, 0));
                }
            }
        }

        #region IAddressScorable Members

        #region Field Information

        /// <summary>
        /// This returns null, as do BnumFields, TfareFields, TownFields and CountyFields, so
        /// callers must handle null rather than an empty list.
        /// </summary>
        public List<IField> SubBuildingFields {
            get {
                return null;
            }
        }

        public List<IField> BnumFields {
            get {
                return null;
            }
        }

        public List<IField> BnameOrgFields {
            get {
                // The list is built once and reused. BuildingName is passed as is, while
                // organisation and department are first passed through ParseString.Clean.
                if (m_bnameOrgFields == null) {
                    m_bnameOrgFields = new List<IField>();

                    Field.AddField(m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, BuildingName, null);

                    Field.AddField(m_bnameOrgFields, false, FieldType.Organisation, FieldCategory.Top, ParseString.Clean(OrganisationName), null);

                    Field.AddField(m_bnameOrgFields, false, FieldType.Department, FieldCategory.Top, ParseString.Clean(DepartmentName), null);

                }

                return m_bnameOrgFields;
            }
        }

        public List<IField> TfareFields {
            get {
                return null;
            }
        }

        public List<IField> TopFields {
            get {
                if (topFieldList == null) {
                    BuildTopFields();
                }

                return topFieldList;
            }
        }

        /// <summary>
        /// Each call replaces topFieldList with a new list. Entries go in this order: organisation,
        /// department, sub-building, building name (possibly split into several entries), then
        /// building number.
        /// </summary>
        private void BuildTopFields() {
            topFieldList = new List<IField>();

            AddFieldInformation(FieldCategory.Top, FieldType.Organisation, ParseString.Clean(OrganisationName));
            AddFieldInformation(FieldCategory.Top, FieldType.Department, ParseString.Clean(DepartmentName));
            AddFieldInformation(FieldCategory.Top, FieldType.SubBuildingName, ParseString.Clean(SubBuildingName));

            AddFieldInformation(FieldCategory.Top, FieldType.BuildingName, ParseString.Clean(BuildingName));
            // This uses the Int32? overload, so a missing number adds no entry.
            AddFieldInformation(FieldCategory.Top, FieldType.BuildingNumber, BuildingNumber);
        }

        public List<IField> TownFields {
            get {
                return null;
            }
        }

        public List<IField> CountyFields {
            get {
                return null;
            }
        }

        public IField PostCodeField {
            get {
                // A new Field is created on every read, with the same text as PostCode.
                return new Field(
                    FieldCategory.Postcode,
                    FieldType.Postcode,
                    Outcode + (" ") + Incode,
                    false,
                    false,
                    0);
            }
        }

        #endregion

        #endregion
    }
}
