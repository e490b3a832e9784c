/*
 * Holds the extended fields of one address record, loaded eagerly from a SQLite row or lazily from
 * a packed byte record. The reader constructor copies every column at once. The id-only
 * constructor waits until the first property read, which calls GetExtData to decode
 * NewAddressExtData[ID]. Write reads through the same properties, so writing a lazily built item
 * decodes it first.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.IO;
using ProtoBuf;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System.Data.SQLite;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes
{
	public class NewAddressItemExt
	{
		/// <summary>
		/// This lock is static, so decodes run one at a time across all instances.
		/// </summary>
		private static object dbAccess = new object();

		private NewAddress na;
		/// <summary>
		/// Stays false for id-only items until GetExtData runs, and each getter checks it first.
		/// </summary>
		private bool IsExtDataReceived;
		private int _NumberOfResidents;
		private ushort _NumberOfHouseholds;
		private string _delivery_point_suffix;
		private string _PostCodeType;
		private string _ConcatenationType;
		private string _SmallUSerOrganisationIndicator;
		private ushort _POBoxNumberID;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private int _ID;

		public int ID
        {
			get { return this._ID; }
			set { this._ID = value; }
        }

		/// <summary>
		/// Returns the resident count, taken from bytes 0-3 of the packed record or from the
		/// _NumberOfResidents column.
		/// </summary>
		public int AddressKey
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._NumberOfResidents;
			}
		}

		public ushort NumberOfHouseholds
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._NumberOfHouseholds;
			}
		}

		public string DeliveryPointSuffix
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._delivery_point_suffix;
			}
		}

		public string PostCodeType
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._PostCodeType;
			}
		}

		public string ConcatenationType
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._ConcatenationType;
			}
		}

		public string SmallUSerOrganisationIndicator
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._SmallUSerOrganisationIndicator;
			}
		}

		public ushort POBoxNumberID
		{
			get
			{
				if (!this.IsExtDataReceived)
				{
					this.GetExtData();
				}
				return this._POBoxNumberID;
			}
		}

		public NewAddressItemExt(SQLiteDataReader r, NewAddress address)
		{
			// Columns are looked up by field name through nameof, so renaming a field changes the
			// column it reads. A DBNull number becomes 0, and a DBNull string becomes an empty
			// string.
			this.ID = Convert.ToInt32(r[nameof(ID)].ToString());
			this.na = address;
			this._NumberOfResidents = ((r[nameof(_NumberOfResidents)] == DBNull.Value) ? 0 : Convert.ToInt32(r[nameof(_NumberOfResidents)].ToString()));
			this.IsExtDataReceived = true;
			this._NumberOfHouseholds = (ushort)((r[nameof(_NumberOfHouseholds)] != DBNull.Value) ? Convert.ToUInt16(r[nameof(_NumberOfHouseholds)].ToString()) : 0);
			this._PostCodeType = r[nameof(_PostCodeType)].ToString();
			this._ConcatenationType = (string)((r[nameof(_ConcatenationType)] == DBNull.Value) ? "" : r[nameof(_ConcatenationType)]);
			// As with the neighbouring columns, DBNull is mapped to an empty string.
			this._delivery_point_suffix = (string)((r[nameof(_delivery_point_suffix)] == DBNull.Value) ? "" : r[nameof(_delivery_point_suffix)]);
			this._SmallUSerOrganisationIndicator = (string)((r[nameof(_SmallUSerOrganisationIndicator)] == DBNull.Value) ? "" : r[nameof(_SmallUSerOrganisationIndicator)]);
			// The unboxing cast only works if the column holds a boxed Int64, and the value is
			// then narrowed to ushort.
			this._POBoxNumberID = (ushort)(((r[nameof(_POBoxNumberID)] == DBNull.Value) ? 0L : ((long)r[nameof(_POBoxNumberID)])));
		}

		public NewAddressItemExt(NewAddress address, int id, bool lite = false)
		{
			this.na = address;
			this.ID = id;

			this.IsExtDataReceived = false;
		}

		public void GetExtData()
		{
			lock (dbAccess)
			{
				// The packed record holds residents in bytes 0-3, households in bytes 4-5, the
				// ASCII suffix in bytes 6-7 and flags in byte 8, so a record shorter than 9 bytes
				// makes BitConverter throw. For example, flag byte 5 gives PostCodeType S, no
				// small user indicator and ConcatenationType Y.
				byte[] array = this.na.NewAddressExtData[(int)this.ID];
				this._NumberOfResidents = BitConverter.ToInt32(array, 0);
				this._NumberOfHouseholds = (ushort)BitConverter.ToInt16(array, 4);
				this._delivery_point_suffix = Encoding.ASCII.GetString(array, 6, 2);
				byte b = array[8];
				this._PostCodeType = (((int)b & 1) <= 0) ? "N" : "S";
				this._SmallUSerOrganisationIndicator = (((int)b & 2) <= 0) ? null : "Y";
				this._ConcatenationType = (((int)b & 4) <= 0) ? null : "Y";
				this.IsExtDataReceived = true;
			}
		}

		public long Write(BinaryWriter br, bool lite = false)
		{
			long result = 0L;
			byte b = 0;
			// The returned value is the record's start offset, taken before anything is written.
			result = br.BaseStream.Position;
			br.Write((uint)this.ID);
			br.Write((ushort)this.POBoxNumberID);
			// PadRight widens a short suffix to two characters but never trims a longer one.
			br.Write(this.DeliveryPointSuffix.PadRight(2).ToCharArray());
			br.Write((ushort)this.NumberOfHouseholds);
			// The flag byte is built here with bit 0 for PostCodeType S, bit 1 for
			// ConcatenationType Y and bit 2 for the small user indicator Y. For example, S with
			// only ConcatenationType Y gives 1|2 = 3.
			b = (byte)((this.PostCodeType == "S") ? 1 : 0);
			b = (byte)((int)b | ((!(this.ConcatenationType == "Y")) ? 0 : 2));
			b = (byte)((int)b | ((!(this.SmallUSerOrganisationIndicator == "Y")) ? 0 : 4));
			br.Write((byte)b);
			return result;
		}

		public override string ToString()
		{
			return this.ID.ToString();
		}
	}
}
