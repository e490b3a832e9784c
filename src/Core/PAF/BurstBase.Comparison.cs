/*
 * Helpers for BurstBase that compare number strings, order pairs of addresses and build field
 * lists. Number strings are compared through StringExtensions.CompareNumber, and CompareWithOffset
 * turns that result into a percentage of the second string's length. Both address comparers share
 * ScoreAddressPair and differ only in whether a matching building number and suffix let the
 * sub-building number decide the order. The field helpers append to a list the caller owns,
 * skipping empty values and repeats of the last entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        /// <summary>
        /// Compares two number strings. Returns 0 when either string is empty; otherwise returns the comparison result and stores its percentage of the length of <paramref name="b"/> in <paramref name="fuzzyMatchValue"/>.
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        private int CompareWithOffset(string a, string b, ref short fuzzyMatchValue)
        {

            int r = 0;
            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
            {
                int e = StringExtensions.CompareNumber(a, b);
                // fuzzyMatchValue is written only when both strings are non-empty; otherwise the
                // caller's value is left unchanged.
                fuzzyMatchValue = ComputePercentage(e, b);
                r = e;
            }

            return r;
        }

        private int? FindMatchIndex(string a, string b)
        {
            // Null, rather than 0, marks that no comparison was made because a string was empty,
            // so callers can tell it apart from a zero result.
            int? r = null;
            if (!string.IsNullOrEmpty(a) && !string.IsNullOrEmpty(b))
            {
                r = StringExtensions.CompareNumber(a, b);
            }
            return r;
        }

        private short ComputePercentage(int a, string bv)
        {
            short r = 0;
            if (bv != null && bv.Length > 0)
            {
                // Integer division truncates: a result of 3 against a four-character string gives
                // 300 / 4 = 75.
                r = (short)((((a * 100)) / bv.Length));
            }

            return r;
        }
        private static int CompareAddressesStrict(FullAddress address, FullAddress postcodeAddress)
        {
            // Strict mode lets a matching building number and suffix hand the decision to the
            // sub-building number.
            return ScoreAddressPair(address, postcodeAddress, true);
        }

        private static int CompareAddressesLoose(FullAddress address, FullAddress postcodeAddress)
        {
            // Loose mode never looks at the building number or the sub-building number and goes
            // straight to the range and building-name checks.
            return ScoreAddressPair(address, postcodeAddress, false);
        }

        private static int ScoreAddressPair(FullAddress address, FullAddress postcodeAddress, bool isPfxCompare)
        {
            // Ordering starts on Numbers.Value, and each later key is consulted only while every
            // earlier one ties.
            int r = address.Numbers.Value;
            int m = r.CompareTo(postcodeAddress.Numbers.Value);

            if (m == 0)
            {
                bool isBool = false;
                if (isPfxCompare)
                {
                    if (address.BuildingNumber == postcodeAddress.BuildingNumber)
                    {
                        isBool = (address.BuildingNumberSuffix == postcodeAddress.BuildingNumberSuffix);
                    }
                }

                if (isBool)
                {
                    r = address.SubBuildingNumber;
                    m = r.CompareTo(postcodeAddress.SubBuildingNumber);
                }
                else
                {
                    // The operands are swapped here, so RangeTo sorts in descending order while
                    // Value and RangeFrom sort ascending. For example, if the address has RangeTo
                    // 12 and the postcode address has 10, then 10.CompareTo(12) is -1, so the
                    // address sorts first.
                    r = postcodeAddress.Numbers.RangeTo;
                    m = r.CompareTo(address.Numbers.RangeTo);
                    if (m == 0)
                    {
                        r = address.Numbers.RangeFrom;
                        m = r.CompareTo(postcodeAddress.Numbers.RangeFrom);
                        if (m == 0)
                        {
                            // The default string.Compare is culture-sensitive and case-sensitive,
                            // unlike the case-insensitive check in AddOrGetField.
                            m = string.Compare(address.BuildingName, postcodeAddress.BuildingName);
                        }
                    }
                }
            }

            return m;
        }

        private IField GetNumericField(List<IField> fieldCollection, FieldCategory category, FieldType fieldType, int? value)
        {
            // A value of 0 becomes "0", which is non-empty, so it is still added; only a missing
            // value yields null.
            return (value.HasValue) ? AddOrGetField(fieldCollection, category, fieldType, value.ToString(), null) : null;
        }


        private IField GetTextField(List<IField> fieldCollection, FieldCategory category, FieldType fieldType, string value)
        {
            return AddOrGetField(fieldCollection, category, fieldType, value, null);
        }

        private IField AddOrGetField(List<IField> fieldCollection, FieldCategory category, FieldType fieldType, string value, string sourceValue)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }

            IField r = null;
            if (sourceValue == null)
            {
                if (fieldCollection.Count == 0)
                {
                    r = new Field(category, fieldType, value, false, false, 0);
                }
                else
                {
                    // Only the last entry is checked, so a duplicate separated from it by another
                    // field is still added.
                    IField p = fieldCollection.Last();

                    // If the type matches the last field's and the value is equal ignoring case,
                    // nothing is added and null is returned, not the existing field.
                    if ((fieldType != p.Type) || (String.Compare(value, p.Value, true) != 0))
                    {
                        r = new Field(category, fieldType, value, false, false, 0);
                    }
                }
            }
            else
            {
                // With a source value, the two parts are joined by a looked-up separator and
                // trimmed of spaces, and the result is added without the duplicate check.
                string s = string.Join(StringTable.Lookup(19983), new string[] { value, sourceValue }).Trim(' ');
                r = new Field(category, fieldType, s, false, false, 0);
            }

            if (r != null)
            {
                fieldCollection.Add(r);
            }

            return r;
        }

        /// <summary>
        /// Joins the building number, the two m_tFare fields, the outcode and the incode, with
        /// looked-up separators between them; any null member is concatenated as empty.
        /// </summary>
        public override string ToString()
        {
            return string.Concat(new string[]
            {
                m_buildingNumber,
                StringTable.Lookup(19989),
                m_tFare,
                StringTable.Lookup(19987),
                m_tFareDesc,
                StringTable.Lookup(19989),
                m_outcode,
                StringTable.Lookup(19987),
                m_incode
            });
        }

    }
}
