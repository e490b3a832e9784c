/*
 * Builds and opens a fixed-record binary index of UDPRN values. The building constructor calls
 * CreateFile, which reads every Addresses row with a positive UDPRN from an SQLite database in
 * ascending UDPRN order. It writes two 64-bit header values and then one record per row, and
 * reopens the result read-only. Get wraps a key in a UDPRNItem that reads its value from this
 * index.
 */
using System;
using System.Data.SQLite;
using System.IO;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.File
{
	public class UDPRN : FileBaseWIO
	{
		public UDPRN(string filename = null, bool preLoadAll = false, bool useWinFileHandling = true)
			: base(null, null, false, false)
		{
			m_activeRecordLength = m_recordLength;

			// The buffer never shrinks below 19 bytes, even if the record length is smaller.
			ByteBuf = new byte[m_activeRecordLength < 19 ? 19 : m_activeRecordLength];

			m_preloadAll = preLoadAll;
			m_useWinFileHandling = useWinFileHandling;

			if ((filename != null) && (!string.IsNullOrEmpty(filename)))
			{
				m_destPath = filename;
				Open(filename);
			}
		}

		public UDPRN(string SourceDB, string DestPath, string password, FileBaseWIO.Update updateMethod, bool sql = false)
			: base(null, null, false, false)
		{
			m_activeRecordLength = m_recordLength;
			m_updateMethod = updateMethod;

			// CreateFile sets m_stream itself, but the read-only stream it returns replaces the
			// closed write stream.
			m_stream = CreateFile(SourceDB, DestPath, password);
			ByteBuf = new byte[m_activeRecordLength];
		}

		public override FileItem Get(int key)
		{
			FileItem Result;

			Result = new UDPRNItem(this, key);

			return Result;
		}

		public override FileStream CreateFile(string sourceDB, string destPath, string password)
		{
			m_stream = System.IO.File.Open(destPath, FileMode.Create);
			BinaryWriter writer = new BinaryWriter(m_stream);

			SQLiteConnection connection3 = new SQLiteConnection(string.Format(PayloadLoader.GetString(25906), sourceDB), true);

			if (!string.IsNullOrEmpty(password))
				connection3.SetPassword(password);
			connection3.Open();

			SQLiteDataReader reader = null;
			string filter = "";
			string cmdText = "Select a.UDPRN, IsNull(b.UPRN,-1) UPRN from Addresses a left join Change_Indicators b on a.uprn >0 and a.uprn = b.UPRN where a.UDPRN >0 order by a.UDPRN";

			using (SQLiteCommand command = new SQLiteCommand(string.Format(cmdText, filter), connection3))
			{
				command.CommandTimeout = 999;

				string headerText = (string)SqlHelpers.ExecuteScalar(connection3, PayloadLoader.GetString(25722));
				long headerValue = (long)SqlHelpers.ExecuteScalar(connection3, PayloadLoader.GetString(25765));

				// The first header value is parsed as a base-10 string, so non-numeric text throws
				// a FormatException before any record is written.
				writer.Write(Convert.ToInt64(headerText, 10));
				writer.Write(headerValue);

				reader = command.ExecuteReader();

				int num4 = 0;
				while (reader.Read())
				{
					UDPRNItem item = new UDPRNItem(reader);
					item.Write(writer);
					num4++;

					// Progress is reported only after every 100000th record, for example at 100000
					// and 200000, and a null callback skips reporting.
					if ((num4 % 100000) == 0 && m_updateMethod != null)
						m_updateMethod("Writing", num4);
				}
			}

			writer.Flush();
			reader.Close();
			connection3.Dispose();
			m_stream.Close();

			return System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);
		}
	}
}
