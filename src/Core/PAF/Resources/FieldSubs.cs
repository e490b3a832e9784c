/*
 * Defines a protobuf-serialized pair of town and type strings, plus static helpers that remove one
 * listed prefix or affix from an address field. The static constructor fills the prefix and affix
 * lists and the two Set fields from PayloadLoader strings. It also sets both minimum-length caches
 * to int.MaxValue, so the first call of each building Drop method finds the shortest prefix length
 * once. Each Drop method removes at most one match, trying list entries in array order.
 */
using System;
using ProtoBuf;

namespace SydaVan.Core.PAF.Resources
{
    [ProtoContract]
    public class TownItem
    {
        /// <summary>
        /// Protobuf field numbers 1 and 2 define the wire format, so changing them breaks reading
        /// TownItems serialized under the old numbers.
        /// </summary>
        [ProtoMember(1)]
        public string Town { get; set; }

        [ProtoMember(2)]
        public string Type { get; set; }

        public TownItem()
        {
        }

        public TownItem(string town, string type)
        {
            Town = town;
            Type = type;
        }

        /// <summary>
        /// Only Town is returned, so two items that differ only by Type display the same.
        /// </summary>
        public override string ToString()
        {
            return Town;
        }
    }

    public static class FieldSubs
    {
        private static string[] subBuildingPrefixes;
        internal static char[] separatorChars;
        private static int minSubBuildingPrefixLength;
        private static int minBuildingPrefixLength;
        private static string[] buildingPrefixes;
        private static string[] organisationAffixes;

        public static SydaVan.Core.Burst.Resources.Set HypensSet;
        public static SydaVan.Core.Burst.Resources.Set AppostSet;

        public static string DropSubBuildingStarts(string field)
        {
            // int.MaxValue marks the cache as not yet computed; the first call scans the list once
            // and later calls reuse the stored minimum.
            if (minSubBuildingPrefixLength == int.MaxValue)
            {
                foreach (string prefix in subBuildingPrefixes)
                {
                    if (prefix.Length < minSubBuildingPrefixLength)
                        minSubBuildingPrefixLength = prefix.Length;
                }
            }

            // Null, and fields no longer than the shortest prefix, are returned unchanged; a field
            // of equal length could only become empty.
            if (field == null || !(field.Length > minSubBuildingPrefixLength))
                return field;

            foreach (string prefix in subBuildingPrefixes)
            {
                // The first match in array order wins and the loop stops, so at most one prefix is
                // removed. Matching uses the current culture ignoring case, and text after the
                // prefix is kept exactly as is.
                if (field.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    field = field.Remove(0, prefix.Length);
                    break;
                }
            }

            return field;
        }

        public static string DropBuildingStarts(string field)
        {
            // Same lazy cache and length guard as DropSubBuildingStarts, over the two-entry
            // building list.
            if (minBuildingPrefixLength == int.MaxValue)
            {
                foreach (string prefix in buildingPrefixes)
                {
                    if (prefix.Length < minBuildingPrefixLength)
                        minBuildingPrefixLength = prefix.Length;
                }
            }

            if (field == null || !(field.Length > minBuildingPrefixLength))
                return field;

            foreach (string prefix in buildingPrefixes)
            {
                if (field.StartsWith(prefix, StringComparison.CurrentCultureIgnoreCase))
                {
                    field = field.Remove(0, prefix.Length);
                    break;
                }
            }

            return field;
        }

        public static string DropOrgsStarts(string field)
        {
            // Unlike the other Drop methods, null becomes an empty string here.
            if (string.IsNullOrEmpty(field))
                return "";

            foreach (string affix in organisationAffixes)
            {
                if (field.StartsWith(affix, StringComparison.CurrentCultureIgnoreCase))
                {
                    field = field.Remove(0, affix.Length);
                    break;
                }

                // For each affix the start is tested before the end, and the first hit ends the
                // loop. For example, a 3-character affix ending a 10-character field leaves
                // Substring(0, 7).
                if (field.EndsWith(affix, StringComparison.CurrentCultureIgnoreCase))
                {
                    field = field.Substring(0, field.Length - affix.Length);
                    break;
                }
            }

            return field;
        }

        static FieldSubs()
        {
            subBuildingPrefixes = new string[]
            {
                PayloadLoader.GetString(63659), PayloadLoader.GetString(63677), PayloadLoader.GetString(63667),
                PayloadLoader.GetString(63624), PayloadLoader.GetString(63617), PayloadLoader.GetString(63641),
                PayloadLoader.GetString(63646), PayloadLoader.GetString(63638), PayloadLoader.GetString(63602),
                PayloadLoader.GetString(64302), PayloadLoader.GetString(64285), PayloadLoader.GetString(64250),
                PayloadLoader.GetString(64244), PayloadLoader.GetString(64205), PayloadLoader.GetString(64213)
            };
            // Both caches must start at int.MaxValue for the lazy minimum scan in the building
            // Drop methods to run.
            minSubBuildingPrefixLength = int.MaxValue;
            minBuildingPrefixLength = int.MaxValue;
            AppostSet = new SydaVan.Core.Burst.Resources.Set(PayloadLoader.GetString(64169));
            buildingPrefixes = new string[] { PayloadLoader.GetString(63677), PayloadLoader.GetString(64302) };
            organisationAffixes = new string[]
            {
                PayloadLoader.GetString(64302), PayloadLoader.GetString(64171), PayloadLoader.GetString(64174),
                PayloadLoader.GetString(64186), PayloadLoader.GetString(64153), PayloadLoader.GetString(64149),
                PayloadLoader.GetString(64105)
            };
            separatorChars = new char[] { '/' };
            HypensSet = new SydaVan.Core.Burst.Resources.Set(PayloadLoader.GetString(64123));
        }
    }
}
