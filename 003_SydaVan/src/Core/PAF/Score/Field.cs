/*
 * Holds one typed, categorised value of a record along with match, alias and join flags, and keeps
 * links to related fields. Links are two-way: each Link overload adds each field to the other's
 * Linked list. SetAllMatched uses those links to copy a matched state to every directly linked
 * field. The constructor creates the empty Linked list that the Link methods add to.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace SydaVan.Core.PAF.Score
{
    using Burst.Address.UK_Culture.UK;
    /// <summary>
    /// Represents a field within a record.
    /// </summary>
    public class Field : IField
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private List<IField> lic =
 null;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FieldType lid =
 FieldType.Undefined;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private FieldCategory lie =
 FieldCategory.Undefined;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string lif =
 null;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool lig =
 false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool lih =
 false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private bool lii =
 false;
        
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int lij =
 0;

        /// <summary>
        /// Cache for NumericPattern; Undefined means it has not been worked out yet.
        /// </summary>
        private Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes lib =  UKCountry.UKWordTypes.Undefined;
        
        public List<IField> Linked
        {
            get
            {
                return lic;
            }
            set
            {
                    lic = value;
                }
            }
        public FieldType Type
        {
            get
            {
                return lid;
            }
            set
            {
                    lid = value;
                }
            }
        public FieldCategory Category
        {
            get
            {
                return lie;
            }
            set
            {
                    lie = value;
                }
            }
        public string Value
        {
            get
            {
                return lif;
            }
            set
            {
                    lif = value;
                }
            }
        public bool Matched
        {
            get
            {
                return lig;
            }
            set
            {
                    lig = value;
                }
            }
        public bool Alias
        {
            get
            {
                return lih;
            }
            set
            {
                    lih = value;
                }
            }
        public bool Joined
        {
            get
            {
                return lii;
            }
            set
            {
                    lii = value;
                }
            }
        public int JoinedCount
        {
            get
            {
                return lij;
            }
            set
            {
                    lij = value;
                }
            }
        public UKCountry.UKWordTypes NumericPattern
        {
            // Worked out from the current Value on first read and cached, but a result of
            // Undefined is not cached, so it is worked out again on each read.
            get { if (lib == UKCountry.UKWordTypes.Undefined) { lib = (UKCountry.UKWordTypes)UKCountry.AddressContainsCountry(ToString()); } return lib; }
        }

        /// <summary>
        /// Adds no duplicate check, so linking the same pair twice leaves each field listed twice
        /// in the other's list.
        /// </summary>
        public void Link(IField iF)
        {
            Linked.Add(iF);
            iF.Linked.Add(this);
        }

        /// <summary>
        /// Enumerates en twice, once in AddRange and once in the loop, so the sequence should give
        /// the same items on both passes.
        /// </summary>
        public void Link(IEnumerable<IField> en)
        {
            Linked.AddRange(en);
            foreach (var i in en) { i.Linked.Add(this); };
        }

        /// <summary>
        /// Links every pair once and skips null entries. For example, A, null, B, C links A-B, A-C
        /// and B-C, so each of the three ends up with two links.
        /// </summary>
        public static void Link(params IField[] iFields)
        {
            if (iFields.Length < 2) { return; }

            for (int i = 0; i < iFields.Length; i++)
            {
                if (iFields[i] == null) { continue; }

                // Starting j at i + 1 visits each pair once; the two-way Link covers the reverse
                // direction.
                for (int j = i + 1; j < iFields.Length; j++)
                {
                    if (iFields[j] == null) { continue; }
                    iFields[i].Link(iFields[j]);
                }
            }
        }

        /// <summary>
        /// Reaches direct links only; fields linked to those links are left unchanged.
        /// </summary>
        public void SetAllMatched(bool b = true)
        {
            Matched = b;
            Linked.ForEach(i => i.Matched = b);
        }

        /// <summary>
        /// The type argument sets Category and the name argument sets Type.
        /// </summary>
        public Field(FieldCategory type, FieldType name, string value, bool alias = false, bool joined = false, int joinedCount = 0)
        {
            Type = name;
            Category = type;
            Value = value;
            Matched = false;
            Alias = alias;
            Joined = joined;
            JoinedCount = joinedCount;
            Linked = new List<IField>();
        }

        public override string ToString()
        {
            return Value;
        }
    }
}
