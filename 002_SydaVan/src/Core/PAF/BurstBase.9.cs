/*
 * Scores and orders address records and builds field lists for them. ComputeMatchScore and
 * FindNumericDifference measure the overlap of two strings with the LongestCommonSubstring
 * extension, and ComputeMatchScore also reports that overlap as a percentage of the value being
 * matched. CompareAddressesStrict and CompareAddressesRelaxed both route through
 * EvaluateAddressMatch and differ only in the strict flag. The field helpers funnel into
 * AddAddressField, which appends to a list the caller owns.
 */
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {
        /// <summary>
        /// totalWeight is written only when both strings are non-empty; otherwise it keeps the
        /// caller's value and 0 is returned.
        /// </summary>
        private int ComputeMatchScore(string sourceString, string valueToMatch, ref Int16 totalWeight)
        {          
            if (!string.IsNullOrEmpty(sourceString) && !string.IsNullOrEmpty(valueToMatch))
            {
                int editDistanceCrude = sourceString.LongestCommonSubstring(valueToMatch);
                
                totalWeight = ComputePercentage(editDistanceCrude, valueToMatch);

                return editDistanceCrude;
            }            
            
            return (0);
        }
        /// <summary>
        /// Returns null rather than 0 when either string is empty, so callers can tell an
        /// uncompared pair from one with no overlap.
        /// </summary>
        private int? FindNumericDifference(string sourceString, string valueToMatch)
        {
            if (!string.IsNullOrEmpty(sourceString) && !string.IsNullOrEmpty(valueToMatch))
            {
                int editDistanceCrude = sourceString.LongestCommonSubstring(valueToMatch);
             
               return editDistanceCrude;
            }

            return (null);
        }
        private Int16 ComputePercentage(int score, string Text)
        {
            if (string.IsNullOrEmpty(Text))
                return 0;

            // Integer division truncates: a common run of 5 against a 7-character value gives 500
            // / 7 = 71.
            return (Int16)(score * 100 / Text.Length);
        }
        private static int CompareAddressesStrict(FullAddress fullAddress, FullAddress fullAddress2)
        {
            return EvaluateAddressMatch(fullAddress, fullAddress2, true);
        }
        private static int CompareAddressesRelaxed(FullAddress fullAddress, FullAddress fullAddress2)
        {
            return EvaluateAddressMatch(fullAddress, fullAddress2, false);
        }
        private static int EvaluateAddressMatch(FullAddress fullAddress, FullAddress fullAddress2, bool isStrictMatching)
        {
            // Group is the primary key in both modes, so records in different groups never reach
            // the later tie-breaks.
            int result = fullAddress.SortKey.Group.CompareTo(fullAddress2.SortKey.Group);

            if (result != 0)
                return result;

            // In strict mode, an equal Thoroughfare and PostTown means the order rests on building
            // number alone, skipping Rank, Sequence and BuildingName. string.Equals here is
            // ordinal and case-sensitive.
            if (isStrictMatching &&
                string.Equals(fullAddress.Thoroughfare, fullAddress2.Thoroughfare) &&
                string.Equals(fullAddress.PostTown, fullAddress2.PostTown))
            {
                return fullAddress.BuildingNumberValue.CompareTo(fullAddress2.BuildingNumberValue);
            }

            // The operands are swapped so that a higher Rank sorts first; Sequence then sorts
            // ascending, and BuildingName breaks any remaining tie.
            result = fullAddress2.SortKey.Rank.CompareTo(fullAddress.SortKey.Rank);

            if (result == 0)
                result = fullAddress.SortKey.Sequence.CompareTo(fullAddress2.SortKey.Sequence);

            if (result == 0)
                return string.Compare(fullAddress.BuildingName, fullAddress2.BuildingName);

            return result;
        }

        private IField CreateNumericField(List<IField> fields, FieldCategory category, FieldType type, int? value)
        {
            if (value.HasValue)
                return AddAddressField(fields, category, type, value.ToString(), null);

            return null;
        }

        private IField CreateTextField(List<IField> fields, FieldCategory category, FieldType type, string value)
        {
            return AddAddressField(fields, category, type, value, null);
        }

        private IField AddAddressField(List<IField> fields, FieldCategory category, FieldType type, string value, string suffix)
        {
            if (string.IsNullOrEmpty(value))
                return null;

            IField field = null;

            if (suffix == null)
            {
                if (fields.Count > 0)
                {
                    IField last = fields.Last();

                    // Only the last entry is checked, so a value of the same type that equals it
                    // ignoring case is dropped and null returned, while duplicates that are not
                    // adjacent are still added.
                    if (type != last.Type || string.Compare(value, last.Value, true) != 0)
                        field = new Field(category, type, value, false, false, 0);
                }
                else
                    field = new Field(category, type, value, false, false, 0);
            }
            else
            {
                // With a suffix the duplicate check is skipped; the value and suffix are joined by
                // a loaded separator, and spaces are trimmed from both ends.
                string combined = string.Join(PayloadLoader.GetString(62817), new string[] { value, suffix }).Trim(' ');
                field = new Field(category, type, combined, false, false, 0);
            }

            if (field != null)
                fields.Add(field);

            return field;
        }

        public override string ToString()
        {
            // Null members become empty strings in string.Concat, so the separators still appear.
            return string.Concat(new string[]
            {
                m_buildingNumber, PayloadLoader.GetString(62690), m_tFare, PayloadLoader.GetString(62704),
                m_tFareDesc, PayloadLoader.GetString(62690), m_outcode, PayloadLoader.GetString(62704), m_incode
            });
        }
    }
}
