using System;
using System.IO;
using System.Data.SQLite;



using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.File;

namespace SydaVan.Core.PAF.Indexes.File
{
	/// <summary>
	/// Contains a collection of UDPRN records which are picked up on a given Post Code
	/// </summary>
	public class UDPRN: FileBaseWIO
	{

		/// <summary>
		/// Creates a new UDPRN Object
		/// Reads an existing UDPRN file
		/// </summary>
		///      
		public UDPRN(string filename = null, bool preLoadAll = false, bool useWinFileHandling = true)
			: base(null, null, null)
		{
            bool useFilename = (!string.IsNullOrWhiteSpace(filename));
            
			//Setup Record Lengths
			m_activeRecordLength = m_recordLength;             // Bug Fix SI-86  UDPRN has a File header also, this need to set here and below, so it's right for loading.

			//Setup Buffer
			ByteBuf = new byte[m_activeRecordLength < 19 ? 19 : m_activeRecordLength];
			// These flags must be set before OpenFile runs so loading honours them.
			m_preloadAll = preLoadAll;
			m_useWinFileHandling = useWinFileHandling;

			if (useFilename)
				Open(filename);
			else
			   m_destPath = filename;

		}
		/// <summary>
		/// Creates a new UDPRN Object
		/// </summary>
		///      
		public UDPRN(string SourceDB, string DestPath, string password, Update updateMethod, bool sql = false)
			: base(null, null, null)
		{

			//Setup Record Lengths
				m_activeRecordLength = m_recordLength;             // Bug Fix SI-86


			//Setup Buffer
			ByteBuf = new byte[m_activeRecordLength];

			m_updateMethod = updateMethod;


			m_stream = CreateFile(SourceDB, DestPath, password);

		}

		/// <summary>
		/// Gets the item at the specified index
		/// </summary>
		/// <param name="key"></param> 
		///		 
		public override FileItem Get(int key)
		{
			return new UDPRNItem(this, key);
		}

		public override FileStream CreateFile(string sourceDB, string destPath, string password)
		{
			BinaryWriter udprnItem;
			UDPRNItem item;
			SQLiteConnection dataBase;
			SQLiteDataReader reader;
			string Source;
			bool doSecure;
			string headerText;
			long num;
			int numRec = 0;
			bool showMessage;

			// Faster to write the IX header separately
			m_stream = System.IO.File.Open(destPath, FileMode.Create);
			udprnItem = new BinaryWriter(m_stream);

			// Open the database
			dataBase = new SQLiteConnection(string.Format(StringTable.Lookup(3151), sourceDB), true);
			doSecure = !String.IsNullOrEmpty(password);
			if (doSecure)
				dataBase.SetPassword(password);
			dataBase.Open();

			reader = null;
			Source = "";

			using (SQLiteCommand cmd = new SQLiteCommand(string.Format("SELECT * FROM DESC_DATA", Source), dataBase))
			{
				cmd.CommandTimeout = 999;

				headerText = (string)SQLiteUtils.GetValue(dataBase, StringTable.Lookup(3563));
				num = (long)SQLiteUtils.GetValue(dataBase, StringTable.Lookup(3116));
				// Header layout is a 4-byte int parsed as base 10 followed by an 8-byte long, so
				// records start at byte offset 12. Convert.ToInt32 throws if the stored text is
				// not a decimal integer.
				udprnItem.Write(Convert.ToInt32(headerText, 10));
				udprnItem.Write(num);

				reader = cmd.ExecuteReader();
				numRec = 0;

				// Read the SQLite UDPRN records and write them to the Index file
				while (reader.Read())
				{
					// Create a SWIFT UDPRN item
					item = new UDPRNItem(reader);

					// Write the data
					item.Write(udprnItem);
					numRec++;
					// Progress is reported only at exact multiples of 100,000, so a run of 99,999
					// rows never reports.
					showMessage = numRec % 100000 == 0;

					if (showMessage && m_updateMethod != null)
						m_updateMethod("Writing Index... ", numRec);
				}
			}

			udprnItem.Close();
			// The reader is disposed after the writer closes; if no row loop ran because the query
			// threw, this line is never reached.
			reader.Dispose();
			dataBase.Dispose();

			m_stream.Close();
			// The builder stream was closed just above, so callers get a fresh read-only handle on
			// the finished index; the caller owns and must dispose it.
			return System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);
		}

	}

	#region UDPRN Class

	public class UDPRNItem : FileItem
	{
		public int UDPRN { get; set; }

		public string UDPRNPadded
		{
			get
			{
				string txt;
				int udprn = UDPRN;
				txt = udprn.ToString(StringTable.Lookup(3499));
				return txt;
			}
		}

		#region Constructors

		public UDPRNItem(SQLiteDataReader r)
			: base(r)
		{

			// A null DELIVERY_POINT is written as -1, so -1 in the index marks a missing value
			// rather than a real number.
			UDPRN = (r["DELIVERY_POINT"] == DBNull.Value) ? -1 : (int)r["DELIVERY_POINT"];
		}

		public UDPRNItem(UDPRN parent, int id)
			: base(parent, id)
		{
			// The value is taken from the first 4 bytes of the record read for this id.
			if ((parent != null))
				UDPRN = BitConverter.ToInt32(bytes, 0);
			else UDPRN = -1;
		}

		#endregion Constructors
		#region Write

		public override long Write(BinaryWriter br)
		{
			long ret;
			// Write the Address Key
			ret = br.BaseStream.Position;
			// Each record is exactly one 4-byte int; a file of 1,000 records plus the header is
			// 4,012 bytes.
			br.Write(UDPRN);
			return ret;
		}

		public override string ToString()
		{
			string sVarName;
			sVarName = string.Concat(ID, StringTable.Lookup(3516), UDPRN);
			return sVarName;
		}

		#endregion
	}

	#endregion UDPRN Class

}
