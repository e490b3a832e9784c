/*
 * Represents one postal address record whose building number, building name id, sub-building name
 * id and organisation key are filled either from a SQLite row or from an 11-byte binary record
 * read through the owning NewAddress. The remaining descriptive fields are forwarded to a
 * NewAddressItemExt built alongside. Outcode, incode, thoroughfare and locality ids are loaded
 * lazily on first access by UpdateShortPAF, with m_outcodeid equal to 0 serving as the "not yet
 * loaded" marker. UpdateShortPAF reads from the MapSerializer lists when the NewAddress has one,
 * and otherwise runs the NewAddress's shared multi-result SQL command.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Diagnostics;

using ProtoBuf;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class NewAddressItem : IAddressItem
    {
        private NewAddress m_addresses;
        /// <summary>
        /// Shared by every instance, so binary-record loads through ReadRecord and
        /// GetLiteAddressItem run one at a time across all threads.
        /// </summary>
        private static readonly object SyncRoot = new object();
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_id;
        private string m_outcode = null;
        private string m_incode = null;
        private ushort m_outcodeid = 0;
        private ushort m_incodeid = 0;
        /// <summary>
        /// Starts at -2, which UpdateShortPAF replaces with an id, 0 when no entry matches, or -1
        /// when the SQL column is DBNull.
        /// </summary>
        private int m_throughfareid = -2;
        private byte m_throughfaredescriptor = 0;
        private int m_dependantthroughfareid = -2;
        private byte m_dependantthroughfaredescriptor = 0;
        private int m_localityid = -2;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private ushort m_buildingNumber;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_organisationKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_buildingid;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int m_subbuildingid;
        private NewAddressItemExt lite;

        public NewAddressItem(System.Data.SQLite.SQLiteDataReader r, NewAddress address)
        {
            m_addresses = address;
            ID = Convert.ToInt32(r[StringTable.Lookup(22379)]);
            // A DBNull building number becomes 0; the ushort cast wraps any value above 65535.
            BuildingNumber =(ushort) ((r["BuildingNumber"] != System.DBNull.Value) ? Convert.ToInt32(r["BuildingNumber"]): 0);
            BuildingNameID = (r[StringTable.Lookup(10366)] == System.DBNull.Value) ? 0 : Convert.ToInt32(r[StringTable.Lookup(10366)]);
            SubBuildingNameID = (r[StringTable.Lookup(10268)] == System.DBNull.Value) ? 0 : Convert.ToInt32(r[StringTable.Lookup(10268)]);
            OrganisationKey = (r["DefaultOrganisationKey"] == System.DBNull.Value) ? 0 : Convert.ToInt32(r["DefaultOrganisationKey"]);
            // Every property that reads from lite depends on this NewAddressItemExt, built here
            // from the same row.
            this.lite = new NewAddressItemExt(r, address);
        }
        
        public NewAddressItem(NewAddress address, int id, bool lite = false, string Outcode = null, string Incode = null)
        {
            lock (NewAddressItem.SyncRoot)
            {
                m_addresses = address;
                // Record layout: bytes 0-1 building number, 2-4 building name id, 5-7 sub-building
                // name id, 8-10 organisation key, each id stored in 3 bytes.
                byte[] b = m_addresses.ReadRecord(id);
                this.m_id = id;
                BuildingNumber = (ushort)BitConverter.ToInt16(b, 0);
                BuildingNameID = (int)ByteOps.GetUInt(b, 2, 3);
                SubBuildingNameID = (int)ByteOps.GetUInt(b, 5, 3);
                OrganisationKey = (int)ByteOps.GetUInt(b, 8, 3);
                // Passes the lite flag through, so the owning NewAddress decides how much of the
                // extension record to load.
                this.lite = m_addresses.GetLiteAddressItem(id, lite);

            }
        }

        public NewAddressItem(System.Data.SQLite.SQLiteCommand cmd, int id)
        {

        }

        /// <summary>
        /// Emits the same 11-byte layout the binary constructor reads: a 2-byte ushort followed by
        /// three 3-byte values, so a 3-byte field holds at most 16,777,215.
        /// </summary>
        public long Write(BinaryWriter br, bool lite = false)
        {
            long start=0, end=0;

            start = br.BaseStream.Position;
            br.Write(BuildingNumber);
            br.Write(ByteOps.GetBytes((uint)BuildingNameID, 3));
            br.Write(ByteOps.GetBytes((uint)SubBuildingNameID, 3));
            br.Write(ByteOps.GetBytes((uint)OrganisationKey, 3));
            // The returned value is the stream position where this record began, not where it
            // ended.
            end = start;
            return end;
        }

        public void Write(System.Data.SQLite.SQLiteCommand cmd)
        {

        }

        public override string ToString()
        {
            return BuildingNumber.ToString();
        }

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// These forwarding properties read from lite, which is set by both constructors that
        /// populate the item.
        /// </summary>
        public int AddressKey
        {
            get
            {
                return lite.AddressKey;
            }
        }

        public string PostCodeType 
        {
            get
            {
                return lite.PostCodeType;
            }
        }
        public string ConcatenationType 
        {
            get {
                return lite.ConcatenationType; }
        }
        public string DeliveryPointSuffix {
            get {
                return
                    lite.DeliveryPointSuffix;
            }
        }
        public string SmallUSerOrganisationIndicator {
            get {
                return lite.SmallUSerOrganisationIndicator; }
        }
        

        public ushort NumberOfHouseholds { 
            get {
                return
                    lite.NumberOfHouseholds;
            }
        }
        public ushort BuildingNumber
        {
            get { return m_buildingNumber; }
            set { m_buildingNumber = value; }
        }
        public int OrganisationKey 
        {
            get { return m_organisationKey; }
            set { m_organisationKey = value; }
        }
        public ushort POBoxNumberID 
        {
            get {
                return lite.POBoxNumberID;
            }
        }

        public string Outcode
        {
            get
            {
                // When m_outcode is null, the text is looked up by OutcodeID in the static
                // OutcodeIndex on every access, because the result is not cached.
                return (m_outcode != null) ? m_outcode : Convert.ToString(NewAddress.OutcodeIndex.GetFirst(new long[] { (int)OutcodeID }));
            }
        }

        public string Incode
        {
            get
            {
                return (m_incode != null) ? m_incode : Convert.ToString(NewAddress.IncodeIndex.GetFirst(new long[] { (int)IncodeID }));
            }
        }

        public ushort OutcodeID
        {
            get
            {
                // Zero doubles as the "not loaded" marker, so an item whose real outcode id is 0
                // reloads on every access.
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_outcodeid;
            }
        }

        public ushort IncodeID
        {
            get
            {
                // Tests the outcode id rather than the incode id because UpdateShortPAF fills both
                // in the same pass.
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_incodeid;
            }
        }

        public int LoccalityKey
        {
            get
            {
                // Returns the same field as LocalityKey below.
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_localityid;
            }
        }

        public int BuildingNameID
        {
            get
            {
                return m_buildingid;
            }
            set
            {
                m_buildingid = value;
            }
        }

        public int SubBuildingNameID
        {
            get { return m_subbuildingid; }
            set { m_subbuildingid = value; }
        }

        public int ThroughfareID
        {
            get
            {
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_throughfareid;
            }
        }

        public byte ThroughfareDescriptorID
        {
            get
            {
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_throughfaredescriptor;
            }
        }

        public int DependantThroughfareID
        {
            get
            {
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_dependantthroughfareid;
            }
        }

        public byte DependantThroughfareDescriptorID
        {
            get
            {
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_dependantthroughfaredescriptor;
            }
        }

        public int LocalityKey
        {
            get 
            {
                if (m_outcodeid == 0)
                    UpdateShortPAF();

                return m_localityid; 
            }
        }

        /// <summary>
        /// Fills all the lazily loaded ids in one pass, so any of the guarded getters triggers the
        /// whole load.
        /// </summary>
        private void UpdateShortPAF()
        {
            int index;

            if (m_addresses.MapSerializer != null)
            {
                // The outcode and incode ids come from the address map entry that covers the id.
                AddressMap map = m_addresses.MapSerializer.GetDataFromMap(m_id);
                m_outcodeid = (ushort)map.OutcodeID;
                m_incodeid = (ushort)map.IncodeID;

                // Binary search needs m_throughfareList sorted by address id; a negative result
                // means this address has no thoroughfare entry, so both values become 0.
                index = Array.BinarySearch(m_addresses.MapSerializer.m_throughfareList, m_id);
                if (index >= 0)
                {
                    m_throughfareid = m_addresses.MapSerializer.m_throughfareList[index].Value1;
                    m_throughfaredescriptor = m_addresses.MapSerializer.m_throughfareList[index].Value2;
                }
                else {
                    m_throughfareid = 0; m_throughfaredescriptor = 0;}

                // The same lookup against the dependant thoroughfare list, again falling back to 0
                // and 0 on a miss.
                index = Array.BinarySearch(m_addresses.MapSerializer.m_dependantthroughfareList, m_id);
                if (index >= 0)
                {
                    m_dependantthroughfareid = m_addresses.MapSerializer.m_dependantthroughfareList[index].Value1;
                    m_dependantthroughfaredescriptor = m_addresses.MapSerializer.m_dependantthroughfareList[index].Value2;
                }
                else
                { m_dependantthroughfareid = 0; m_dependantthroughfaredescriptor = 0; }

                // The locality comes from the entry found for this id in m_loclookupList.
                index = Array.BinarySearch(m_addresses.MapSerializer.m_loclookupList, m_id);
                m_localityid = m_addresses.MapSerializer.m_loclookupList[index].Value;
            }
            else
            {
                System.Data.SQLite.SQLiteDataReader reader;

                // The command object belongs to the NewAddress and is shared by its items, so
                // parameter 0 is overwritten with this id before each execution.
                m_addresses.Command.Parameters[0].Value = m_id;
                reader = m_addresses.Command.ExecuteReader();
                // With no first row, the reader is closed before the exception is thrown, and the
                // command text is appended to the message.
                if (!reader.Read())
                {
                    if (reader != null)
                        reader.Close();
                    throw new Exception(string.Concat(StringTable.Lookup(22501), m_addresses.Command.CommandText));
                }

                // The double cast requires the column to come back boxed as int; values over 65535
                // wrap when narrowed to ushort.
                m_outcodeid = (ushort)(int)reader[0];
                m_incodeid = (ushort)(int)reader[1];

                // Result sets are consumed in a fixed order: outcode and incode, then
                // thoroughfare, then dependant thoroughfare, then locality.
                if (reader.NextResult())
                {
                    reader.Read();
                    if (reader.HasRows)
                    {
                        // A DBNull thoroughfare id becomes -1 and a DBNull descriptor becomes 0;
                        // an empty result set sets both to 0.
                        m_throughfareid = (int)(reader[0] == System.DBNull.Value ? (object)(-1) : reader[0]);
                        m_throughfaredescriptor = (byte)(int)(reader[1] == System.DBNull.Value ? (object)0 : reader[1]);
                    }
                    else
                    { m_throughfareid = 0; m_throughfaredescriptor = 0; }
                }

                if (reader.NextResult())
                {
                    reader.Read();
                    if (reader.HasRows)
                    {
                        // Same DBNull and empty-set handling as the thoroughfare result set.
                        m_dependantthroughfareid = (int)(reader[0] == System.DBNull.Value ? (object)(-1) : reader[0]);
                        m_dependantthroughfaredescriptor = (byte)(int)(reader[1] == System.DBNull.Value ? (object)0 : reader[1]);
                    }
                    else
                    { m_dependantthroughfareid = 0; m_dependantthroughfaredescriptor = 0; }
                }

                if (reader.NextResult())
                {
                    reader.Read();
                    // A DBNull locality becomes -1; if this result set is absent, m_localityid
                    // keeps its earlier value.
                    m_localityid = (int)(reader[0] == System.DBNull.Value ? (object)(-1) : reader[0]);
                }

                reader.Close();
            }
        }
    }
}
