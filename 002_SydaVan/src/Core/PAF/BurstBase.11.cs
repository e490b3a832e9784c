/*
 * Declares nested enums and helper types for this part of BurstBase, and builds lists of scorable
 * address fields for the sub-building, town and county parts of the address. Each list property
 * fills its backing list on the first read and caches it. Later reads return the same list after
 * calling UpdateScore(false) on each field in it. Town and county values go through
 * InstanceHolder332.uvg with FieldSubs.HypensSet before they are added. The postcode field is
 * built again on every read from the outcode and incode.
 */
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using SydaVan.Core.PAF.Score;
using System.Collections.Generic;
using SydaVan.Core.Address.Burst;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF
{
    public partial class BurstBase : IAddressScorable
    {

        public enum IncomingPostcodeState
        {
            Undefined,
            Full,
            OutboundOnly,
            None
        }



        internal enum LookupCode
        {
            Maximum = 255,
            Threshold = 251,
            ShortLength = 20,
            TinyLength = 12,
            ShortLimit = 16
        }

        /// <summary>
        /// Each member is a distinct power of two from 1 to 128, so any mix fits in one byte and
        /// can be combined bitwise. The enum has no [Flags] attribute, so calling ToString on
        /// FirstOption | SecondOption prints "3".
        /// </summary>
        private enum OptionFlags
        {
            FirstOption = 1,
            SecondOption = 2,
            ThirdOption = 4,
            FourthOption = 8,
            FifthOption = 16,
            SixthOption = 32,
            SeventhOption = 64,
            EighthOption = 128
        }

        public enum MatchState
        {
            Full,
            Partial,
            Unmatched,
            UnmatchedWithDPS,
        }

        public List<IField> SubBuildingFields
        {
            get
            {
                if (m_subBuildingFields == null)
                {
                    m_subBuildingFields = new List<IField>();
                    // The sub-building name comes from SingletonHolder072.aalv(this, true), not
                    // from a backing field. The list order follows the order of these calls: name,
                    // ident, floor, floor ident, block, block ident, extras.
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.SubBuildingName, SingletonHolder072.aalv(this, true));
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.SubBuildingIdent, m_subBuildingIdentifier);
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.Floor, m_Floor);
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.FloorIdent, m_FloorIdentifier);
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.Block, m_Block);
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.BlockIdent, m_BlockIdentifier);
                    SingletonHolder054.aakl(this, m_subBuildingFields, FieldCategory.Top, FieldType.Extras, m_extras);
                }
                else
                {
                    //Unwinded m_SubBuilding fields
                    foreach (var field in m_subBuildingFields)
                    {
                        // Cached fields are only re-scored here, not rebuilt, so values changed on
                        // this instance after the first read do not reach the list.
                        field.UpdateScore(false);
                    }
                }
                return m_subBuildingFields;
            }
        }

        public List<IField> TownFields
        {
            get
            {
                if (m_townFields == null)
                {
                    m_townFields = new List<IField>();
                    // Compares the current town with the original town. The result decides whether
                    // the original town also becomes a candidate below.
                    bool hyphendTown = SingletonHolder0612.sfp(m_town, m_originalTown);
                    // Extras go first in the town list, with the same hyphen substitution and
                    // payload string as the town entries.
                    SingletonHolder054.aakl(this, m_townFields, FieldCategory.Town, FieldType.Extras, InstanceHolder332.uvg(m_extras, FieldSubs.HypensSet, PayloadLoader.GetString(63293)));
                    SingletonHolder054.aakl(this, m_townFields, FieldCategory.Town, FieldType.Town, InstanceHolder332.uvg(m_dLocality, FieldSubs.HypensSet, PayloadLoader.GetString(63293)));
                    SingletonHolder054.aakl(this, m_townFields, FieldCategory.Town, FieldType.Town, InstanceHolder332.uvg(m_town, FieldSubs.HypensSet, PayloadLoader.GetString(63293)));
                    if (hyphendTown)
                    {
                        // This is added only when the flag is true, so the list is built from four
                        // or five calls.
                        SingletonHolder054.aakl(this, m_townFields, FieldCategory.Town, FieldType.Town, InstanceHolder332.uvg(m_originalTown, FieldSubs.HypensSet, PayloadLoader.GetString(63293)));
                    }
                    SingletonHolder054.aakl(this, m_townFields, FieldCategory.Town, FieldType.County, InstanceHolder332.uvg(m_county, FieldSubs.HypensSet, PayloadLoader.GetString(63293)));
                }
                else
                {
                    ////Unwinded m_Town field
                    foreach (var field in m_townFields)
                    {
                        field.UpdateScore(false);
                    }
                }
                return m_townFields;

            }
        }

        public List<IField> CountyFields
        {
            get
            {
                if (m_countyFields == null)
                {
                    m_countyFields = new List<IField>();
                    // Uses the same county value as TownFields, but with a different payload
                    // string key.
                    SingletonHolder054.aakl(this, m_countyFields, FieldCategory.Town, FieldType.County, InstanceHolder332.uvg(m_county, FieldSubs.HypensSet, PayloadLoader.GetString(63969)));
                }
                else
                {
                    //Unwinded m_County field
                    foreach (var field in m_countyFields)
                    {
                        field.UpdateScore(false);
                    }
                }
                return m_countyFields;
            }
        }

        public IField PostCodeField
        {
            get
            {
                // Unlike the list properties, this result is never cached. Each read builds a new
                // field from the current m_outcode and m_incode, which are passed together with a
                // payload string.
                var a = SingletonHolder050.aakd(FieldCategory.Postcode, FieldType.Postcode, InstanceHolder187.uka(InstanceHolder307.uti(PayloadLoader.GetString(63927), new string[]
                {
                    m_outcode,
                    m_incode
                })), false, false, 0);
                return a;
            }
        }

        /// <summary>
        /// Pairs a structured set with an enabled flag, which start as null and false. ToString
        /// passes the set, which may still be null, to SingletonHolder073.aalx.
        /// </summary>
        internal class AddressResult
        {
            internal IStructuredSet StructuredSet = null;

            internal bool IsEnabled = false;

            
            public override string ToString()
            {
                return SingletonHolder073.aalx(StructuredSet);
            }
        }

        [global::System.Serializable]
        internal sealed class MatchableFieldFilter
        {
            /// <summary>
            /// Created once, during static initialization, by SingletonHolder074.aalz.
            /// </summary>
            public static readonly BurstBase.MatchableFieldFilter Instance = SingletonHolder074.aalz();

            /// <summary>
            /// Public, static and never assigned here, so it stays null until some code sets it.
            /// </summary>
            public static global::System.Predicate<MatchableAddress.Field> FieldPredicate;
            internal bool HasMatch(MatchableAddress.Field a)
            {
                return StaticHolder308.zmd(a) != null;
            }
        }
    }
}
