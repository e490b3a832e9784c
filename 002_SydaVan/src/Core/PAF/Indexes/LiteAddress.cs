/*
 * Wraps one stored address record and exposes its parts as text by turning numeric ids into
 * strings through lookup tables. Each resolved string is cached in a field, so each part is
 * normally looked up only once per instance. Organisation and department are both taken from one
 * colon-separated string. Scoring code reads TopFields and BnameOrgFields, which are built on
 * first read and then reused, while several other field lists return null.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Diagnostics;
using System.Linq;
using System.Text;
using SydaVan.Core.Address;
using SydaVan.Core.Address.Burst;
using SydaVan.Core.Address.Enum;
using SydaVan.Core.Address.Extensions;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Alias;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes.File;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using SydaVan.Core.PAF.Score.Enum;
using SydaVan.Core.PAF.Score.Search;
using SydaVan.Core.PAF.Score.Search.MS;

namespace SydaVan.Core.PAF.Indexes {
    [DebuggerDisplay("String value is {ToString()}")]
    public class LiteAddress : IAddressScorable {

        internal AddressItem addressItem;
        internal IAddressScorer addressScorer;
        /// <summary>
        /// Null until TopFields is first read. BuildTopFields then creates it and
        /// AddFieldWithContext appends to it.
        /// </summary>
        internal List<IField> pendingFields;
        protected List<IField> m_bnameOrgFields;
        internal string organisationText;
        /// <summary>
        /// These caches stay null until the matching property resolves them. A lookup that returns
        /// null is therefore repeated on the next read.
        /// </summary>
        internal string subBuildingCache;
        internal string buildingCache;
        internal string outcodeCache;
        internal string incodeCache;
        public IAddressScorer Score {
            get {
                return addressScorer;
            }
        }
        public int AddressId {
            get {
                return addressItem.Id;
            }
        }

        public string OrganisationName {
            get {
                // Takes the second colon-separated segment. For example, "x:Acme:Sales" gives
                // "Acme". The first segment is never used here.
                if (this.organisationText != null && this.organisationText != "")
                    return this.organisationText.Split(':')[1];
                return null;
            }
        }

        public string DepartmentName {
            get {
                if (this.organisationText != null && this.organisationText != "")
                    return this.organisationText.Split(':')[2];
                return null;
            }
        }
        public string SubBuildingName {
            get {
                // An id of zero or less means there is no sub-building, so the cache stays null
                // and null is returned.
                if (this.addressItem.SubBuildingId > 0) {
                    if (this.subBuildingCache == null)
                        this.subBuildingCache = SubBuildings.Get().Get(this.addressItem.SubBuildingId);
                }
                return this.subBuildingCache;
            }
        }
        public string BuildingName {
            get {
                if (this.addressItem.BuildingNameId > 0) {
                    if (this.buildingCache == null)
                        this.buildingCache = BuildingNames.Get().Get(this.addressItem.BuildingNameId);
                }
                return this.buildingCache;
            }
        }

        public int? BuildingNumber {
            get {
                // A stored number of 0 means the address has no building number.
                return this.addressItem.BuildingNumber != 0 ? (int?)this.addressItem.BuildingNumber : null;
            }
        }

        public string Outcode {
            get {
                if (this.outcodeCache == null)
                    this.outcodeCache = VarChars.Get().GetFirst(Outcodes.Get().GetFirst((int)this.addressItem.OutcodeId));
                return this.outcodeCache;
            }
        }

        public string Incode {
            get {
                if (this.incodeCache == null)
                    this.incodeCache = VarChars.Get().GetFirst(Incodes.Get().GetFirst((int)this.addressItem.IncodeId));
                return this.incodeCache;
            }
        }

        public string PostCode {
            get {
                // For example, "AB1" and "2CD" give "AB1 2CD".
                return String.Join(" ", new string[] { this.Outcode, this.Incode });
            }

        }

        public string DeliveryPointSuffix {
            get {
                return this.addressItem.DeliveryPointSuffix;

            }
        }

        public override string ToString() {
            // Reads subBuildingCache directly rather than SubBuildingName, so the sub-building
            // appears only if that property was read earlier. "Score" and the id are joined with
            // no separator between them.
            var d = new string[] {
                this.FormatPart(this.BuildingNumber.ToString()),
                this.FormatPart(this.BuildingName),
                this.FormatPart(this.subBuildingCache),
                this.FormatPart(this.OrganisationName),
                this.FormatPart(this.DepartmentName),
                this.FormatPart(this.Outcode),
                this.FormatPart(this.Incode),
                "Score",
                this.AddressId.ToString()
            };
            return String.Concat(d);
        }
        private string FormatPart(string a) {
            // Puts the separator string from PayloadLoader after each non-empty part. Null and
            // empty parts add nothing.
            return (a != null && a.Length > 0) ? String.Concat(a, PayloadLoader.GetString(59463)) : "";
        }
        private void AddNumericField(FieldCategory a, FieldType b, int? c) {
            if (c.HasValue)
                this.AddFieldWithContext(a, b, c.ToString(), null);
        }
        private void AddField(FieldCategory a, FieldType b, string c) {
            this.AddFieldWithContext(a, b, c, null);
        }

        private void AddFieldWithContext(FieldCategory a, FieldType b, string c, string d) {
            // Empty values are dropped, so c has at least one character below and reading its last
            // character stays in range.
            if (string.IsNullOrEmpty(c))
                return;
            if (d == null) {
                // Without context, only the Top category is kept.
                if (a != FieldCategory.Top)
                    return;
                // A building name that ends in '%' or contains a space is split on spaces, tabs
                // and hyphens. For example, "Rose Court-Annex" gives BuildingName "Rose", then
                // SubBuildingName "Court" and "Annex". A name ending in '%' with no separators
                // stays one piece and keeps its '%'.
                if (b == FieldType.BuildingName && (c[c.Length - 1] == '%' || c.Contains(' '))) {
                    string[] array = c.Split(new string[] {
                                    " ",
                                    "\t",
                                    "-"
                                }, StringSplitOptions.RemoveEmptyEntries);
                    int count = 0;
                    foreach (string part in array) {
                        if (count++ == 0) {
                            this.pendingFields.Add(new Field(a, b, part, false, false, 0));
                        } else {
                            this.pendingFields.Add(new Field(a, FieldType.SubBuildingName, part.Trim(), false, false, 0));
                        }
                    }
                    return;
                }
                this.pendingFields.Add(new Field(a, b, c, false, false, 0));
                return;
            }
            // With context, the value and the context are joined by a space and trimmed, and the
            // result is added only for the Top category.
            string content = String.Join(" ", new string[] { c, d }).Trim(' ');
            if (a == FieldCategory.Top)
                this.pendingFields.Add(new Field(a, b, content, false, false, 0));
        }
        public List<IField> SubBuildingFields {
            get {
                // Returns null rather than an empty list, so callers must check for null.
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
                // Built once into its own list, separate from pendingFields. The organisation and
                // department are cleaned first, but the building name is passed as stored.
                if (this.m_bnameOrgFields == null) {
                    this.m_bnameOrgFields = new List<IField>();
                    SingletonHolder396.AddFields(this.m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, this.BuildingName, null, false, false);
                    SingletonHolder396.AddFields(this.m_bnameOrgFields, false, FieldType.Organisation, FieldCategory.Top, SingletonHolder010.CleanName(this.OrganisationName), null, false, false);
                    SingletonHolder396.AddFields(this.m_bnameOrgFields, false, FieldType.Department, FieldCategory.Top, SingletonHolder010.CleanName(this.DepartmentName), null, false, false);
                }
                return this.m_bnameOrgFields;
            }
        }


        public List<IField> TfareFields {
            get {
                return null;
            }
        }

        public List<IField> TopFields {
            get {
                // Every later read returns the same list instance, so changes a caller makes to it
                // show up in later reads.
                if (this.pendingFields == null) {
                    this.BuildTopFields();
                }

                return this.pendingFields;
            }
        }

        private void BuildTopFields() {
            // Must come before the AddField calls, because AddFieldWithContext appends to
            // pendingFields. Fields are added in this order: organisation, department,
            // sub-building, building name, building number.
            this.pendingFields = new List<IField>();
            this.AddField(FieldCategory.Top, FieldType.Organisation, SingletonHolder010.CleanName(this.OrganisationName));
            this.AddField(FieldCategory.Top, FieldType.Department, SingletonHolder010.CleanName(this.DepartmentName));
            this.AddField(FieldCategory.Top, FieldType.SubBuildingName, SubBuildingCleaner.Clean(this.SubBuildingName));
            this.AddField(FieldCategory.Top, FieldType.BuildingName, SingletonHolder055.CleanBuildingName(this.BuildingName));
            // Only added when BuildingNumber is not null, that is, when the stored number is
            // non-zero.
            this.AddNumericField(FieldCategory.Top, FieldType.BuildingNumber, this.BuildingNumber);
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
                // Builds a new Field on every read. It joins the two halves with a separator from
                // PayloadLoader, while PostCode uses a space.
                return new Field(FieldCategory.Postcode, FieldType.Postcode, String.Join(PayloadLoader.GetString(60249), new string[] { this.Outcode, this.Incode }), false, false, 0);
            }
        }
    }
}
