/*
 * Builds and reads a binary index file of fixed-length address records. One constructor opens an
 * existing file through Load and Open. The other exports a SQLite address table through
 * CreateFile, which writes a header and then one record per row, and keeps the file reopened
 * read-only as the stream. Get by key builds a single item from the file. The set overload reads
 * each interval of an IntervalTreeSets in one block, and falls back to one read per key for any
 * other set.
 */
using System;
using System.IO;
using NLog;
using System.Linq;
using Win32FileIO;
using SydaVan.Core.PAF.Resources;
using System.Data.SQLite;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.File;

namespace SydaVan.Core.PAF.Indexes.File
{
    public class Address2 : FileBaseWIO, IAddress
    {
        private const int
            fixedLength = 20;

        private bool lite = false;
        internal int BufferSize;
        internal bool IsCompressed = false;

        private SQLiteConnection m_sqliteConnection = null;
        private SQLiteCommand m_sqliteCommand = null;

        public Address2(int bufferSize,
            bool lite = false,
            string filename = null,
            bool preloadAll = true,
            bool useWinFileHandling = true,
            bool memMappedFile = false) : base(null, null, null, false)
        {
            this.BufferSize = bufferSize;
            m_mapName = "Address2";
            this.lite = lite;
            m_memoryMapped = memMappedFile;
            // Each record is 11 bytes, and ByteBuf is sized to match.
            m_recordLength = 11;
            m_activeRecordLength = m_recordLength;

            bool load = !string.IsNullOrEmpty(filename);

            m_preloadAll = preloadAll;
            m_useWinFileHandling = useWinFileHandling;
            ByteBuf = new byte[m_activeRecordLength];

            // The destination path is only recorded when a filename was given; otherwise Load
            // fills it in from the same argument.
            if (load)
                m_destPath = filename;

            Load(filename, m_preloadAll);
        }

        public Address2(string SourceDB,
            string DestPath,
            string password,
            Update updateMethod,
            bool compressed,
            bool lite = false) : base(null, null, null, false)
        {
            m_recordLength = 11;
            m_updateMethod = updateMethod;
            this.IsCompressed = compressed;
            this.lite = lite;
            m_activeRecordLength = m_recordLength;
            ByteBuf = new byte[m_activeRecordLength];
            // The conversion runs during construction, and the stream left here is the read-only
            // one returned by CreateFile.
            m_stream = CreateFile(SourceDB, DestPath, password);
        }


        public void Dispose()
        {
            // Fields are set to null after closing, so a second Dispose call does nothing.
            if (m_io != null)
                m_io.Close();

            m_io = null;

            if (m_stream != null)
                m_stream.Dispose();

            m_stream = null;
        }

        private bool Load(string filename, bool preloadAll)
        {
            try
            {
                if (string.IsNullOrEmpty(m_destPath))
                {
                    m_destPath = filename;
                }
                return Open(filename);
            }
            catch (Exception e)
            {
                // Wraps any failure from Open with the path so the caller can tell which file was
                // being loaded.
                throw new Exception(String.Format("Loading file : {0}", m_destPath), e);
            }
        }

        public override FileStream CreateFile(string sourceDB, string destPath, string password)
        {
            FileStream fs;

            // FileMode.Create truncates any existing file at this path.
            m_stream = fs = System.IO.File.Open(destPath, FileMode.Create);

            BinaryWriter buffer = new BinaryWriter(m_stream);

            SQLiteConnection conn = new SQLiteConnection(String.Format("Data Source={0}", sourceDB), true);
            try
            {
                if (!string.IsNullOrEmpty(password))
                    conn.SetPassword(password);

                conn.Open();

                string tableName = "";

                // Lite mode reads table address2 instead of address; the same flag is passed to
                // each item's Write.
                if (lite)
                    tableName = "2";

                SQLiteCommand cmd = new SQLiteCommand($"SELECT * FROM address{tableName}", conn);
                cmd.CommandTimeout = 999;

                // The header is the version parsed as a base-10 int (4 bytes) followed by the
                // record count as a long (8 bytes), so records start at byte 12.
                string version = (string)SQLiteUtils.GetValue(conn, "version");
                long recordCount = (long)SQLiteUtils.GetValue(conn, "records");

                buffer.Write(Convert.ToInt32(version, 10));
                buffer.Write(recordCount);

                using (SQLiteDataReader rdr = cmd.ExecuteReader())
                {
                    int count = 0;

                    while (rdr.Read())
                    {
                        AddressItem2 item = AddressItem2.Create(rdr);

                        item.Write(buffer, lite);

                        ++count;

                        // Progress is reported every 100000 rows, so a 250000-row table reports at
                        // 100000 and 200000 only.
                        bool multiple = (count % 100000 == 0);

                        if (multiple && m_updateMethod != null)
                        {
                            m_updateMethod("Address Key File Creation", count);
                        }
                    }
                }
            }
            finally
            {
                if (conn != null)
                    conn.Dispose();
            }

            // Flushing before closing makes sure all buffered bytes are on disk before the file is
            // reopened for reading.
            buffer.Flush();

            fs.Close();

            return System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);
        }

        public override FileItem Get(int key)
        {
            return AddressItem2.Create(this, key, lite);
        }

        public IAddressItem[] Get(SydaVan.Core.Indexes.Sets.IStructuredSet keys, string Outcode = null, string Incode = null)
        {
            int j = 0;
            // Items are filled in iteration order, and j runs across all intervals.
            var addressItems = new IAddressItem[keys.Count];

            // This is an exact type check, so a subclass of IntervalTreeSets takes the per-key
            // path.
            if (keys.GetType() == typeof(IntervalTreeSets))
            {
                foreach (var inter in ((IntervalTreeSets)keys).GetIntervals())
                {
                    // A single read covers Start through End inclusive. For Start 10 and End 12,
                    // that is 3 records and 33 bytes, where record x sits at offset x*11 and has
                    // id Start+x.
                    var records = GetBytesAtID(inter.Start, inter.End);

                    int x = 0;

                    for (int i = 0; i < inter.End - inter.Start + 1; i++)
                    {
                        // Each item gets its own copy of its 11 bytes, cut out of the shared
                        // block.
                        var buffer = new byte[m_activeRecordLength];

                        Array.Copy(records, (x * m_activeRecordLength), buffer, 0, m_activeRecordLength);

                        addressItems[j++] = AddressItem2.Create(buffer, inter.Start + x, lite);

                        if (++x < inter.End - inter.Start + 1)
                            continue;
                        else
                            break;
                    }
                }
            }
            else
            {
                // Any other set reads each key separately from the file.
                foreach (int key in keys)
                {
                    addressItems[j++] = AddressItem2.Create(this, key, lite);
                }
            }

            return addressItems;
        }
    }
}
