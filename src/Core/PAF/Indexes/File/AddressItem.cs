using System;
using System.Data.SQLite;
using System.IO;
using System.Text;
using SydaVan.Core.Indexes.File;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>
    /// One record of the address file that Address writes and reads. The compact record (20 bytes)
    /// holds the building number (2 bytes), the building name and sub-building ids (4 each), the
    /// outcode and incode ids (2 each), the delivery point suffix (2 characters) and the organisation
    /// key (4); the full record (37 bytes) adds the street, dependent street and locality ids (4 each),
    /// the two street descriptor ids (2 each) and the post office box id (1 byte flags kept zero).
    /// </summary>
    public class AddressItem : FileItem, IAddressItem
    {
        /// <summary>
        /// These match the bytes EnableCompact writes: 2+4+4+2+2+2+4 = 20 for compact, then
        /// 4+2+4+2+4+1 more = 37 for full.
        /// </summary>
        internal const int CompactLength = 20;
        internal const int FullLength = 37;

        internal ushort m_iBuildingNumber;
        internal int m_iBuildingHash;
        internal int m_iSubBuildingLookup;
        internal ushort m_iOutOffsetByte;
        internal ushort m_iInOffsetByte;
        internal int m_iOrganisationKey;
        internal int m_iThoroughfare;
        internal ushort m_iThoroughfareDescriptor;
        internal int m_iDependantThoroughfare;
        internal ushort m_iDependantThoroughfareDescriptor;
        internal int m_iLocality;
        public string DPS { get; private set; }

        public AddressItem(SQLiteDataReader r) : base(r)
        {
            // A NULL column is stored as 0, so a missing id and an id of 0 cannot be told apart
            // once written.
            m_iBuildingNumber = (ushort)Read(r, "BuildingNumber");
            m_iBuildingHash = Read(r, "BuildingNameID");
            m_iSubBuildingLookup = Read(r, "SubBuildingNameID");
            m_iOutOffsetByte = (ushort)Read(r, "OutcodeID");
            m_iInOffsetByte = (ushort)Read(r, "IncodeID");
            m_iOrganisationKey = Read(r, "OrganisationKey");
            m_iThoroughfare = Read(r, "ThoroughfareID");
            m_iThoroughfareDescriptor = (ushort)Read(r, "ThoroughfareDescriptorID");
            m_iDependantThoroughfare = Read(r, "DependantThoroughfareID");
            m_iDependantThoroughfareDescriptor = (ushort)Read(r, "DependantThoroughfareDescriptorID");
            m_iLocality = Read(r, "LocalityID");
            // A NULL DPS becomes an empty string, because DBNull converts to "".
            DPS = Convert.ToString(r["DPS"]);
        }

        public AddressItem(byte[] record, int id, bool compact) : base(record, id)
        {
            m_iBuildingNumber = BitConverter.ToUInt16(record, 0);
            m_iBuildingHash = BitConverter.ToInt32(record, 2);
            m_iSubBuildingLookup = BitConverter.ToInt32(record, 6);
            m_iOutOffsetByte = BitConverter.ToUInt16(record, 10);
            m_iInOffsetByte = BitConverter.ToUInt16(record, 12);
            // The suffix is stored space-padded to two bytes; Trim strips the padding, so "A"
            // written as "A " reads back as "A" and an empty suffix as "".
            DPS = Encoding.ASCII.GetString(record, 14, 2).Trim();
            m_iOrganisationKey = BitConverter.ToInt32(record, 16);
            // The early return leaves the street and locality fields at 0, so a 20-byte buffer is
            // enough here; a full record needs 36 bytes, as byte 36 is never read.
            if (compact)
                return;
            m_iThoroughfare = BitConverter.ToInt32(record, 20);
            m_iThoroughfareDescriptor = BitConverter.ToUInt16(record, 24);
            m_iDependantThoroughfare = BitConverter.ToInt32(record, 26);
            m_iDependantThoroughfareDescriptor = BitConverter.ToUInt16(record, 30);
            m_iLocality = BitConverter.ToInt32(record, 32);
        }

        private static int Read(SQLiteDataReader r, string column) => r[column] == DBNull.Value ? 0 : Convert.ToInt32(r[column]);

        /// <summary>
        /// Write always produces the full 37-byte form.
        /// </summary>
        public override long Write(BinaryWriter br) => EnableCompact(br, false);

        /// <summary>Writes the record, compact or full, and returns where it starts.</summary>
        public long EnableCompact(BinaryWriter br, bool compact)
        {
            // Position is read before writing, so the stream must support seeking.
            long start = br.BaseStream.Position;
            br.Write(m_iBuildingNumber);
            br.Write(m_iBuildingHash);
            br.Write(m_iSubBuildingLookup);
            br.Write(m_iOutOffsetByte);
            br.Write(m_iInOffsetByte);
            // PadRight runs before Substring so short values cannot make Substring throw; null
            // becomes two spaces and longer values keep their first two characters. Characters
            // outside ASCII are written as '?'.
            br.Write(Encoding.ASCII.GetBytes((DPS ?? string.Empty).PadRight(2).Substring(0, 2)));
            br.Write(m_iOrganisationKey);
            if (!compact)
            {
                br.Write(m_iThoroughfare);
                br.Write(m_iThoroughfareDescriptor);
                br.Write(m_iDependantThoroughfare);
                br.Write(m_iDependantThoroughfareDescriptor);
                br.Write(m_iLocality);
                br.Write((byte)0);
            }
            return start;
        }

        public int iAddressKey => ID;
        /// <summary>
        /// The outcode id goes in the high 16 bits and the incode id in the low: outcode 3 with
        /// incode 5 gives 3 × 65536 + 5 = 196,613.
        /// </summary>
        public int iPostcodeKey => (m_iOutOffsetByte << 16) + m_iInOffsetByte;
        public int iRecordUniqueKey => ID;
        public int Index() => ID;
        /// <summary>
        /// The key and the lookup are checked before Contains, so this returns false rather than
        /// throwing when the lookup is not loaded.
        /// </summary>
        public bool HasOIRecord() => m_iOrganisationKey > 0 && Resources.Static.OrganisationLUP != null && Resources.Static.OrganisationLUP.Contains(m_iOrganisationKey);
        /// <summary>
        /// This has none of those checks; callers should confirm with HasOIRecord first.
        /// </summary>
        public Tuple<string, string, string> GetOIRecord() => Resources.Static.OrganisationLUP.Get(m_iOrganisationKey);
        /// <summary>
        /// Null-conditional access gives null parts when a lookup is not loaded or has no entry.
        /// </summary>
        public AddressStrings AddressStrings => new AddressStrings(Resources.Static.OutcodeIDLUP?.GetFirst(m_iOutOffsetByte)?.ToString(), Resources.Static.IncodeIDLUP?.GetFirst(m_iInOffsetByte)?.ToString());
        public AddressStrings PAFHeaderSection => AddressStrings;
        public int LocalityType => m_iSubBuildingLookup;
        public int BuildingNameType => m_iBuildingHash;
        public ushort BuildingNumber => m_iBuildingNumber;
        public int DependentThoroughfareOrDependant => m_iDependantThoroughfare;
        public int DependentDescriptorOrDoubleDependentLocalityID => m_iDependantThoroughfareDescriptor;
        public int ThoroughfareOrMajorName => m_iThoroughfare;
        public int ThorofareDescriptorOrMajorNameDescriptor => m_iThoroughfareDescriptor;
        public int DoubleDependentLocalityID => m_iLocality;
        public int POBoxNumberID => 0;
        public int PostcodeHouseholdCount => 0;
        public string PostcodeType => null;
        public string ConcatenationType => null;
        public string DeliveryPointSuffix => DPS;
        public string SmallUserOrganisationIndicator => null;
        public int Outcode => m_iOutOffsetByte;
        public int Incode => m_iInOffsetByte;
        public int PCHSCount => -1;
        public int PCOrgCount => -1;
        public string Organisation => string.Empty;
        public string PostTown => null;
        public string WelshFlag => " ";
        public int TownLOC => 0;
        public int PlaceKey => 0;
    }
}
