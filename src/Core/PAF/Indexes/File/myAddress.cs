/*
 * Packs an address record's numeric keys and three flags into 11 bytes and unpacks them again. One
 * constructor bit-packs the values, the other wraps an existing record, and the read-only
 * properties rebuild each value from the same layout.
 */
using System;
using System.IO;

namespace SydaVan.Core.PAF.Indexes.File {
  public class myAddress {
		/// <summary>
		/// Layout: bytes 0-2 plus byte 9 bits 0-2 hold AddressKey; byte 3 plus byte 9 bits 3-6
		/// BnumID; bytes 4-5 plus byte 10 bits 0-4 BuildngNameID; bytes 6-7 plus byte 9 bit 7
		/// SubBuildingID; byte 8 DPSID; byte 10 bits 5-7 the flags.
		/// </summary>
		internal byte[] AddressBytes = new byte[11];

		public myAddress(byte[] bytes) {
			// Keeps the given array itself, so later changes to it show through the getters, which
			// read indexes 0 to 10.
			AddressBytes = bytes;
		}
		public myAddress(int AddressKey, ushort BnumID, int BuildngNameID, int SubBuildingID, byte DPSID, bool PCType, bool SmallUser, bool Concat) {
			// The bounds keep each value within its bit width, so the high-part shifts below
			// cannot spill into a neighbour's bits.
			if (AddressKey >= Math.Pow(2, 27)) throw (new Exception("AddressKey out of bounds"));
			if (BnumID >= Math.Pow(2, 12)) throw (new Exception("AddressKey out of bounds"));
			if (BuildngNameID >= Math.Pow(2, 21)) throw (new Exception("AddressKey out of bounds"));
			if (SubBuildingID >= Math.Pow(2, 17)) throw (new Exception("AddressKey out of bounds"));
			if (DPSID >= Math.Pow(2, 8)) throw (new Exception("AddressKey out of bounds"));

			AddressBytes[0] = (byte)(AddressKey & 0xFF);
			AddressBytes[1] = (byte)((AddressKey & 0xFF00) >> 8);
			AddressBytes[2] = (byte)((AddressKey & 0xFF0000) >> 16);

			AddressBytes[3] = (byte)(BnumID & 0xFF);

			AddressBytes[4] = (byte)(BuildngNameID & 0xFF);
			AddressBytes[5] = (byte)((BuildngNameID & 0xFF00) >> 8);

			AddressBytes[6] = (byte)(SubBuildingID & 0xFF);
			AddressBytes[7] = (byte)((SubBuildingID & 0xFF00) >> 8);

			AddressBytes[8] = DPSID;

			// High parts share byte 9, and adding acts like OR because their bit ranges do not
			// overlap.
			AddressBytes[9] = (byte)(AddressKey >> 24);
			AddressBytes[9] += (byte)((byte)(BnumID >> 8) << 3);
			AddressBytes[9] += (byte)((byte)(SubBuildingID >> 16) << 7);

			AddressBytes[10] = (byte)(BuildngNameID >> 16);

            bool result = PCType;
            if (result)
            {
                AddressBytes[10] += 32;
            }
            bool smallUser = SmallUser;
            if (smallUser)
            {
                AddressBytes[10] += 64;
            }
            bool concat = Concat;
            if (concat)
            {
                AddressBytes[10] += 128;
            }
		}

		public int AddressKey {
			get
            {
                int rtn = AddressBytes[0];
				rtn += AddressBytes[1] * 256;
				rtn += AddressBytes[2] * 65536;
				// Example: 0x1234567 is stored as 0x67, 0x45, 0x23 and 1 in byte 9, so 0x67 +
				// 0x45*256 + 0x23*65536 + 1*16777216 gives 0x1234567.
				rtn += (AddressBytes[9] & 0x07) * 16777216;
				return rtn;
			}
		}
		public int BuildingNumber {
			get
            {
                int rtn = AddressBytes[3];
				rtn += ((AddressBytes[9] & 0x78) >> 3) * 256;
				return rtn;
			}
		}
		public int BuildingNameKey {
			get
            {	
				int rtn = AddressBytes[4]; 
				rtn += AddressBytes[5] * 256;
				rtn += (AddressBytes[10] & 0x1F) * 65536;
				return rtn;
			}
		}
		public int SubBuildingNameKey {
			get
            {
                int rtn = AddressBytes[6]; 
				rtn += AddressBytes[7] * 256;
				rtn += (AddressBytes[9] >> 7) * 65536;
				return rtn;
			}
		}
		public int DPSID {
			get 
            {
                return AddressBytes[8];
			}
		}
		public bool PCType {
			get
            {
                return (AddressBytes[10] & 0x20) == 0x20;
            }
		}
		public bool SmallUser {
			get
            {
                return (AddressBytes[10] & 0x40) == 0x40;
            }
		}
		public bool Concat {
			get
            {
                return (AddressBytes[10] & 0x80) == 0x80;
            }
		}
  }
}
