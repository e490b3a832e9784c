/*
 * Packs one address index record into 11 bytes and reads its fields back. One constructor wraps
 * bytes already read. The other range-checks each ID and writes its low bytes to fixed slots,
 * putting the leftover high bits and three flags into bytes 9 and 10. Each property undoes its
 * part of this layout, so the writes and reads must change together.
 */
using System;

namespace SydaVan.Core.PAF.Indexes.File
{
    public class myAddress
    {
        /// <summary>
        /// Byte 9 holds key bits 24-26, building number bits 8-11 and sub-building bit 16. Byte 10
        /// holds name bits 16-20 plus flags.
        /// </summary>
        internal byte[] AddressBytes = new byte[11];

        public myAddress(byte[] bytes)
        {
            // Keeps the caller's array, not a copy, so later writes to it change what the
            // properties return.
            AddressBytes = bytes;
        }
        public myAddress(int AddressKey, ushort BnumID, int BuildngNameID, int SubBuildingID, byte DPSID,
            bool PCType, bool SmallUser, bool Concat)
        {
            // Limits match the stored widths: 27 bits for the key, 12 for the building number, 21
            // for the name and 17 for the sub-building.
            if (AddressKey >= Math.Pow(2, 27))
            {
                throw (new Exception("Incorrect address key"));
            }
            if (BnumID >= Math.Pow(2, 12))
            {
                throw (new Exception("Incorrect address key"));
            }
            if (BuildngNameID >= Math.Pow(2, 21))
            {
                throw (new Exception("Incorrect address key"));
            }
            if (SubBuildingID >= Math.Pow(2, 17))
            {
                throw(new Exception("Incorrect address key"));
            }
            if (DPSID >= Math.Pow(2, 8))
            {
                throw (new Exception("Incorrect address key"));
            }

            AddressBytes[0] = (byte)(AddressKey & 0xFF);
            AddressBytes[1] = (byte)((AddressKey & 0xFF00) >> 8);
            AddressBytes[2] = (byte)((AddressKey & 0xFF0000) >> 16);
            AddressBytes[3] = (byte)(BnumID & 0xFF);
            AddressBytes[4] = (byte)(BuildngNameID & 0xFF);
            AddressBytes[5] = (byte)((BuildngNameID & 0xFF00) >> 8);
            AddressBytes[6] = (byte)(SubBuildingID & 0xFF);
            AddressBytes[7] = (byte)((SubBuildingID & 0xFF00) >> 8);
            AddressBytes[8] = DPSID;

            // These bit ranges don't overlap, so adding them acts like a bitwise OR. Example:
            // BnumID 300 (0x12C) puts 44 in byte 3 and adds 1 << 3 = 8 here.
            AddressBytes[9] = (byte)(AddressKey >> 24);
            AddressBytes[9] += (byte) ((byte) (BnumID >> 8) << 3);
            AddressBytes[9] += (byte) ((byte) (SubBuildingID >> 16) << 7);

            AddressBytes[10] = (byte)(BuildngNameID >> 16);

            // Flags take bits 5, 6 and 7 of byte 10, above the five name bits.
            if (PCType==true)
            {
                AddressBytes[10] += 32;
            }
            if (SmallUser==true)
            {
                AddressBytes[10] += 64;
            }
            if (Concat == true)
            {
                AddressBytes[10] += 128;
            }

        }

        public int BuildingNumber
        {
            get {
                int uintbytes, output;
                // Mask 120 picks bits 3-6 of byte 9. For the example above, (8 & 120) >> 3 = 1 and
                // 1 * 256 + 44 = 300.
                uintbytes = ((AddressBytes[9] & 120) >> 3) * 256 + AddressBytes[3];
                output = uintbytes;
                return output;
            }
        }

        public int SubBuildingNameKey
        {
            get
            {
                int uintbytes, output;
                uintbytes = (AddressBytes[9] >> 7) * 65536 + AddressBytes[7] * 256 + AddressBytes[6];
                output = uintbytes;
                return output;
            }
        }

        public int BuildingNameKey
        {
            get
            {
                int uintbytes, output;
                // Mask 31 drops the three flag bits.
                uintbytes = (AddressBytes[10] & 31) * 65536 + AddressBytes[5] * 256 + AddressBytes[4];
                output = uintbytes;
                return output;
            }
        }

        public bool SmallUser
        {
            get
            {
                bool blnTest;
                blnTest = (AddressBytes[10] & 64)==64;
                return blnTest;
            }
        }

        public bool PCType
        {
            get
            {
                bool blnTest;
                blnTest = (AddressBytes[10] & 32) == 32;
                return blnTest;
            }
        }

        public bool Concat
        {
            get
            {
                bool blnTest;
                blnTest = (AddressBytes[10] & 128) == 128;
                return blnTest;
            }
        }

        public int DPSID
        {
            get
            {
                int intValue;
                intValue = AddressBytes[8];
                return intValue;
            }
        }

        public int AddressKey
        {
            get 
            {

                int uintbytes,output;
                // Mask 7 keeps key bits 24-26. Key 16,777,217 stores 1 here and 1, 0, 0 in bytes
                // 0-2, giving 2^24 + 1.
                uintbytes = ((AddressBytes[9] & 7) * (int)Math.Pow(2, 24)) + (AddressBytes[2] * (int)Math.Pow(2, 16)) + (AddressBytes[1] << 8) + AddressBytes[0];

                output = uintbytes;

                return output;
            }
        }
    }
}
