using System;
using System.Data.SQLite;
using System.IO;
using SydaVan.Core.Indexes.File;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>
    /// One record of the address file that Address2 writes and reads: 11 bytes, the building number
    /// (2 bytes), then the building name, sub-building name and organisation ids (3 bytes each), as
    /// NewAddressItem packs them. The other parts of IAddressItem are not held in this file.
    /// </summary>
    public class AddressItem2 : FileItem, IAddressItem
    {
        public ushort BuildingNumber { get; private set; }
        public int BuildingNameType { get; private set; }
        public int LocalityType { get; private set; }
        public int OrganisationKey { get; private set; }

        /// <summary>
        /// Column values that are DBNull read as 0, so a missing id and an id of 0 look the same
        /// once loaded.
        /// </summary>
        private AddressItem2(SQLiteDataReader r) : base(r)
        {
            ID = Convert.ToInt32(r["ID"]);
            // The int is narrowed to ushort without a check, so a stored number above 65,535 keeps
            // only its low 16 bits.
            BuildingNumber = (ushort)(r["BuildingNumber"] == DBNull.Value ? 0 : Convert.ToInt32(r["BuildingNumber"]));
            BuildingNameType = r["BuildingNameID"] == DBNull.Value ? 0 : Convert.ToInt32(r["BuildingNameID"]);
            LocalityType = r["SubBuildingNameID"] == DBNull.Value ? 0 : Convert.ToInt32(r["SubBuildingNameID"]);
            OrganisationKey = r["OrganisationKey"] == DBNull.Value ? 0 : Convert.ToInt32(r["OrganisationKey"]);
        }

        private AddressItem2(byte[] record, int id) : base(record, id)
        {
            // Reads the two bytes Write puts first. Casting the Int16 back to ushort restores
            // numbers above 32,767: 40,000 reads as -25,536 and casts back to 40,000.
            BuildingNumber = (ushort)BitConverter.ToInt16(record, 0);
            // Each id has 3 bytes at offsets 2, 5 and 8, so only values up to 16,777,215
            // round-trip.
            BuildingNameType = (int)ByteOps.GetUInt(record, 2, 3);
            LocalityType = (int)ByteOps.GetUInt(record, 5, 3);
            OrganisationKey = (int)ByteOps.GetUInt(record, 8, 3);
        }

        public static AddressItem2 Create(SQLiteDataReader r) => new AddressItem2(r);
        /// <summary>
        /// The lite flag is not read by either of these factories.
        /// </summary>
        public static AddressItem2 Create(byte[] record, int id, bool lite) => new AddressItem2(record, id);
        public static AddressItem2 Create(Address2 file, int id, bool lite) => new AddressItem2(file.GetBytesAtID(id), id);

        public override long Write(BinaryWriter br) => Write(br, false);

        /// <summary>
        /// Writes 2 + 3 + 3 + 3 = 11 bytes, in the order the byte-array constructor reads them, and
        /// returns the offset where the record starts. The lite flag is not read.
        /// </summary>
        public long Write(BinaryWriter br, bool lite)
        {
            long start = br.BaseStream.Position;
            br.Write(BuildingNumber);
            br.Write(ByteOps.GetBytes((uint)BuildingNameType, 3));
            br.Write(ByteOps.GetBytes((uint)LocalityType, 3));
            br.Write(ByteOps.GetBytes((uint)OrganisationKey, 3));
            return start;
        }

        public int iAddressKey => ID;
        public int iPostcodeKey => OrganisationKey;
        public int iRecordUniqueKey => ID;
        public int Index() => ID;
        /// <summary>
        /// The key and lookup checks run before Contains, so a key of 0 or an unloaded lookup gives
        /// false without a lookup call. GetOIRecord reads the lookup without these checks.
        /// </summary>
        public bool HasOIRecord() => OrganisationKey > 0 && Resources.Static.OrganisationLUP != null && Resources.Static.OrganisationLUP.Contains(OrganisationKey);
        public Tuple<string, string, string> GetOIRecord() => Resources.Static.OrganisationLUP.Get(OrganisationKey);
        /// <summary>
        /// The members from here down are not held in this record, so each returns a fixed value.
        /// </summary>
        public AddressStrings AddressStrings => new AddressStrings(null, null);
        public AddressStrings PAFHeaderSection => AddressStrings;
        public int DependentThoroughfareOrDependant => 0;
        public int DependentDescriptorOrDoubleDependentLocalityID => 0;
        public int ThoroughfareOrMajorName => 0;
        public int ThorofareDescriptorOrMajorNameDescriptor => 0;
        public int DoubleDependentLocalityID => 0;
        public int POBoxNumberID => 0;
        public int PostcodeHouseholdCount => 0;
        public string PostcodeType => null;
        public string ConcatenationType => null;
        public string DeliveryPointSuffix => null;
        public string SmallUserOrganisationIndicator => null;
        /// <summary>
        /// With Outcode and Incode both -1, FullAddress.LooseMatch passes whenever a score is set.
        /// </summary>
        public int Outcode => -1;
        public int Incode => -1;
        public int PCHSCount => -1;
        public int PCOrgCount => -1;
        /// <summary>
        /// This is empty rather than null, so LooseMatch can call Contains on it.
        /// </summary>
        public string Organisation => string.Empty;
        public string PostTown => null;
        /// <summary>
        /// This is a single space rather than empty, so AliasInfo has a first character to read.
        /// </summary>
        public string WelshFlag => " ";
        public int TownLOC => 0;
        public int PlaceKey => 0;
    }
}
