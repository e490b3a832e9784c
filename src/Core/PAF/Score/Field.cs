/*
 * Holds one address value with its field type and category, match flags, and a list of links to
 * other fields that is kept mutual: linking adds each side to the other's Linked list. That is
 * what lets SetAllMatched mark a field together with its partners in one call. NumericPattern is
 * worked out from Value only when first read, then cached. Linked is created by the constructor,
 * and Link and SetAllMatched both need it to stay non-null.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF.Score {
    public class Field : IField {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private List<IField> m_linked;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private FieldType m_type;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private FieldCategory m_category;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private string m_value;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private bool m_matched;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private bool m_alias;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private bool m_joined;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private int m_joinedCount;
        public List<IField> Linked { get => m_linked; set => m_linked = value; }
        public FieldType Type { get => m_type; set => m_type = value; }
        public FieldCategory Category { get => m_category; set => m_category = value; }
        public string Value { get => m_value; set => m_value = value; }
        public bool Matched { get => m_matched; set => m_matched = value; }
        public bool Alias { get => m_alias; set => m_alias = value; }
        public bool Joined { get => m_joined; set => m_joined = value; }
        public int JoinedCount { get => m_joinedCount; set => m_joinedCount = value; }
        /// <summary>
        /// Undefined doubles as "not yet computed". If WordTypeOf itself gives Undefined, the
        /// getter repeats the lookup on every read.
        /// </summary>
        private Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes m_numericPattern = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes.Undefined;
        public Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes NumericPattern {
            get {
                if ((this.m_numericPattern == SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes.Undefined)) {
                    // Uses the Value held at the first read. Setting Value later does not reset
                    // the cached pattern.
                    this.m_numericPattern = (SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes)PremisesPattern.WordTypeOf(this.Value);
                }
                return this.m_numericPattern;
            }
        }

        /// <summary>
        /// Adds the link in both directions without checking for duplicates. Linking the same pair
        /// twice leaves two entries on each side, and linking a field to itself adds it twice to
        /// its own list.
        /// </summary>
        public void Link(IField iF) {
            this.Linked.Add(iF);
            iF.Linked.Add(this);
        }
        /// <summary>
        /// The sequence is walked twice, once by AddRange and once by the loop. A lazy sequence
        /// therefore runs twice and must give the same fields both times.
        /// </summary>
        public void Link(System.Collections.Generic.IEnumerable<IField> en) {
            this.Linked.AddRange(en);
            foreach (IField iF in en) {
                iF.Linked.Add(this);
            }
        }
        /// <summary>
        /// Links every non-null pair once, e.g. three fields give three pairs and each ends with
        /// two links. Fewer than two fields does nothing.
        /// </summary>
        /// <summary>Adds the value to the list as the scorer parses it (LiteAddress); returns the number of fields added.</summary>
        public static int AddField(List<IField> fields, bool isReference, FieldType type, FieldCategory category, string value, string extra) =>
            FieldScorer.ParseAddressFields(fields, isReference, type, category, value, extra);

        public static void Link(params IField[] iFields) {
            if ((iFields.Length >= 2)) {
                for (int j = 0; (j < iFields.Length); j++) {
                    if ((iFields[j] != null)) {
                        // Starting i at j + 1 visits each unordered pair once and never pairs a
                        // field with itself. For fields A, B and C this links A-B, A-C and B-C.
                        for (int i = (j + 1); (i < iFields.Length); i++) {
                            if ((iFields[i] != null)) {
                                iFields[j].Link(iFields[i]);
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Reaches only direct links. Fields linked to a partner, but not to this field, keep their
        /// Matched value.
        /// </summary>
        public void SetAllMatched(bool b = true) {
            this.Matched = b;
            foreach (var l in Linked) {
                l.Matched = b;
            }
        }
        /// <summary>
        /// The first argument becomes Category and the second becomes Type, whatever the parameter
        /// names say.
        /// </summary>
        public Field(FieldCategory type, FieldType name, string value, bool alias = false, bool joined = false, int joinedCount = 0) {
            Type = name;
            Category = type;
            Value = value;
            Matched = false;
            Alias = alias;
            this.Linked = new List<IField>();
            Joined = joined;
            JoinedCount = joinedCount;
        }

        /// <summary>
        /// A null Value counts as length 0, so callers need no null check.
        /// </summary>
        public int Length => this.Value == null ? 0 : this.Value.Length;
        /// <summary>Set while the field holds a slot in a score matrix.</summary>
        public bool Assigned { get; set; }
        /// <summary>The fields that identify the premises: building number and name, sub-building, PO box.</summary>
        public bool IsKeyField => Type == FieldType.BuildingNumber || Type == FieldType.BuildingName || Type == FieldType.SubBuildingName || Type == FieldType.POBox;
        /// <summary>
        /// Returns Value unchanged, so the result is null when Value is null.
        /// </summary>
        public override string ToString() { return this.Value; }
    }
}
