/*
 * Holds one extended address record, which is either filled at once from an SQLite row or decoded
 * on demand from a packed byte record that NewAddress.Read returns for the ID. For an item built
 * from an ID, the first property read calls GetExtData. A reader-built item already has its fields
 * set, so its getters never touch newAddress. Write packs the fields back into the same byte
 * layout that GetExtData reads.
 */
using SydaVan.Core.PAF.Resources;
using System;
using System.IO;
using System.Text;
using System.Data.SQLite;

namespace SydaVan.Core.PAF.Indexes
{
    public class NewAddressItemExt
    {
        private NewAddress newAddress;
        /// <summary>
        /// While this is false, every getter calls GetExtData before returning its field.
        /// </summary>
        private bool convertedAlready;
        private int addCode;
        private ushort numHomes;
        private string dpSuff;
        private string pcType;
        private string concatType;
        private string suoi;
        private ushort pobox;

        public int ID { get; set; }
        public int AddressKey { 
            get 
            {
                if (!convertedAlready)
                    GetExtData();

                return addCode;
            } 
        }
        public ushort NumberOfHouseholds
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return numHomes;
            }
        }
        public string DeliveryPointSuffix
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return dpSuff;
            }
        }
        public string PostCodeType
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return pcType;
            }
        }
        public string ConcatenationType
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return concatType;
            }
        }
        public string SmallUSerOrganisationIndicator
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return suoi;
            }
        }
        public ushort POBoxNumberID
        {
            get
            {
                if (!convertedAlready) GetExtData();

                return pobox;
            }
        }
        /// <summary>
        /// Static, so decoding on every instance runs under this one lock, including the
        /// newAddress.Read call.
        /// </summary>
        private static object locker = new object();

        //This class is required in order to save the data in the NewAddress class in SQLite database.
        //It consists of a "flattened" version of the same class.
        public NewAddressItemExt(SQLiteDataReader r, NewAddress address)
        {
            newAddress = address;

            ID = Convert.ToInt32(r[nameof(ID)]);
            // Null columns become 0 or an empty string. pcType and suoi go through
            // Convert.ToString, which also turns DBNull into an empty string.
            addCode = r[nameof(addCode)] == DBNull.Value ? 0 : Convert.ToInt32(r[nameof(addCode)]);
            // Marking the fields as loaded means the getters never call GetExtData for this item.
            convertedAlready = true;
            numHomes = r[nameof(numHomes)] == DBNull.Value ? (ushort) 0 : Convert.ToUInt16(r[nameof(numHomes)]);
            dpSuff = r[nameof(dpSuff)] == DBNull.Value ? "" : (string)r[nameof(dpSuff)];
            pcType = Convert.ToString(r[nameof(pcType)]);
            concatType = r[nameof(concatType)] == DBNull.Value ? "" : Convert.ToString(r[nameof(concatType)]);
            suoi = Convert.ToString(r[nameof(suoi)]);
            pobox = r[nameof(pobox)] == DBNull.Value ? (ushort) 0 : Convert.ToUInt16(r[nameof(pobox)]);
        }
        /// <summary>
        /// Fields stay empty until the first property read decodes them from newAddress.
        /// </summary>
        public NewAddressItemExt(NewAddress address, int id, bool lite=false)
        {
            newAddress = address;
            ID = id;
            convertedAlready = false;
        }
        /// <summary>
        /// Decodes the packed record for this ID: a 4-byte address key at offset 0, a 2-byte
        /// household count at 4, two ASCII characters of suffix at 6, a 2-byte PO box number at 8
        /// and a flag byte at 10. It sets
        /// convertedAlready so each property decodes only once.
        /// </summary>
        public void GetExtData()
        {
            lock (locker)
            {
                var dataP = newAddress.Read(this.ID);
                addCode = BitConverter.ToInt32(dataP, 0);
                numHomes = BitConverter.ToUInt16(dataP, 4);
                dpSuff = Encoding.ASCII.GetString(dataP, 6, 2);
                pobox = BitConverter.ToUInt16(dataP, 8);
                byte bitFlags = dataP[10];

                // Bit 0 picks the type. For example, a flag byte of 5 (binary 101) gives "Street",
                // a null suoi and a concatType of "P".
                pcType = (bitFlags & 1) > 0 ? "Street" : "PO BOX";

                suoi = (bitFlags & 2) > 0 ? "P" : null;
                concatType = (bitFlags & 4) > 0 ? "P" : null;
                convertedAlready = true;
            }
        }

        public long Write(BinaryWriter br, bool lite = false)
        {
            long position = br.BaseStream.Position;

            br.Write(AddressKey);
            br.Write(NumberOfHouseholds);
            // Padding keeps short suffixes at two characters, so "A" is written as "A " and an
            // empty suffix as two spaces.
            br.Write(DeliveryPointSuffix.PadRight(2).ToCharArray());
            br.Write(POBoxNumberID);

            byte bitFlags = 0;
            // Flags are rebuilt from the strings, and only the exact values "Street" and "P" set a
            // bit. Any other PostCodeType is written with bit 0 clear, so it reads back as "PO
            // BOX".
            bitFlags = (byte)(bitFlags | (PostCodeType == "Street" ? 1 : 0));
            bitFlags = (byte)(bitFlags | (SmallUSerOrganisationIndicator == "P" ? 2 : 0));
            bitFlags = (byte)(bitFlags | (ConcatenationType == "P" ? 4 : 0));
            br.Write(bitFlags);

            // This is the stream offset taken before the first byte of this record was written.
            return position;
        }

        public override string ToString()
        {
            // On an ID-built item that has not been decoded yet, this triggers GetExtData.
            return AddressKey.ToString();
        }
    }
}
