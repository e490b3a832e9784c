/*
 * Holds one UDPRN index record, filled either from an SQLite row or from the parent index's bytes,
 * and written back as a single 32-bit integer.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Indexes.File;
using System.IO;


namespace SydaVan.Core.PAF.Indexes.File
{
	#region Partial class for Extention
	public partial class UDPRNItem : FileItem
	{
        #region MAILROOM STUFF

		/// <summary>
		/// UDPRN
		/// </summary>
		public int UDPRN { get; set; }
		

		public string UDPRNPadded
		{
			get
			{
				string  SUDPRN;

				SUDPRN = UDPRN.ToString(PayloadLoader.GetString(6072));

                return SUDPRN;
			}
		}

		#endregion

		public UDPRNItem(SQLiteDataReader r)
		  : base(r)
		{
			// A null UDPRN column becomes -1.
			UDPRN = r["UDPRN"] == System.DBNull.Value ? -1 : (int) r["UDPRN"];
		}

		public UDPRNItem(UDPRN parent, int id)
		  : base(parent, id)
		{
			if (parent != null)
				UDPRN = BitConverter.ToInt32(bytes, 0);
			else
				UDPRN = -1;
		}

		public override long Write(BinaryWriter br)
		{
			long sizew;
			// Returns the stream offset where this record starts, captured before writing.
			sizew = br.BaseStream.Position;
			br.Write(UDPRN);
			return sizew;
		}

        /// <summary>
        /// ToString
        /// </summary>
		public override string ToString()
		{
			string SUDPRN;
			SUDPRN = this.pafX() + ' ' + UDPRN;
			return SUDPRN;


		}


	}
	#endregion
}
