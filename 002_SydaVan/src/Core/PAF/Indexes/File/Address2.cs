using System;
using System.IO;
using System.Text;
using System.Data.SQLite;
using Win32FileIO;

using SydaVan.Core;
using SydaVan.Utils;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Indexes.File;
using SydaVan.Core.Indexes.LowLevel;

using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.File
{
    /// <summary>
    /// Provides an easy interface for indexed operations on 
    /// a fixed length record data file representing addresses.
    /// </summary>
    public class Address2 : SydaVan.Core.Indexes.File.FileBaseWIO, IAddress
    {
        #region private members
        // private variables
        private const int RecordLength = 20;
        internal int BufferSize;
        private bool m_lite = false;
        internal bool Compressed = false;

        private SQLiteConnection sqlite_conn = null;
        private SQLiteCommand sqlite_cmd = null;

        #endregion

        #region constructor and destructor

        /// <summary>
        /// Andress2 constructor
        /// </summary>
        /// <param name="bufferSize"></param>
        /// <param name="lite"></param>
        /// <param name="filename"></param>
        /// <param name="preloadAll"></param>
        /// <param name="useWinFileHandling"></param>
        /// <param name="memMappedFile"></param>
        public Address2(int bufferSize, bool lite = false, string filename = null, bool preloadAll = true, bool useWinFileHandling = true, bool memMappedFile = false)
        {
            // A name that is null or only whitespace falls back to the default destination path.
            bool useSpecifiedFilename = (filename != null && filename.Trim() != "");

            // required in the base constructor
            this.m_recordLength = 11;
            this.BufferSize = bufferSize;
            m_activeRecordLength = m_recordLength;
            ByteBuf = new byte[m_activeRecordLength];

            this.m_lite = lite;
            this.m_useWinFileHandling = useWinFileHandling;
            this.m_preloadAll = preloadAll;

            this.m_mapName = constADDRESSDATAFILE;
            this.m_memoryMapped = memMappedFile;

            if (useSpecifiedFilename)
                this.m_destPath = filename;

            // Fields must be set before Init, since it reads the record length, memory-map name
            // and file handling options.
            Init(filename, m_preloadAll);
        }

        /// <summary>
        /// Address2 constructor
        /// </summary>
        /// <param name="SourceDB"></param>
        /// <param name="DestPath">The file into which the address2
        /// data will be created.</param>
        /// <param name="password"></param>
        /// <param name="updateMethod"></param>
        /// <param name="compressed"></param>
        /// <param name="lite"></param>
        public Address2(string SourceDB, string DestPath,
            string password, Update updateMethod, bool compressed, bool lite = false)
            : base()
        {

            // Eleven bytes per record is the full layout; the stride for every read below is
            // m_activeRecordLength, so both must agree with what AddressItem2.Write emits.
            m_recordLength = 11; // ensure that the record length is PAF record length
            m_activeRecordLength = m_recordLength;

            ByteBuf = new byte[m_activeRecordLength];

            this.m_lite = lite;
            this.Compressed = compressed;

            this.m_updateMethod = updateMethod;
            this.m_stream = CreateFile(SourceDB, DestPath, password);
        }

        /// <summary>
        /// Dispose
        /// </summary>
        public void Dispose()
        {
            if (m_io != null)
                m_io.Close();
            m_io = null;
            if (m_stream != null)
                m_stream.Dispose();
            m_stream = null;
        }
        #endregion

        /// <summary>
        /// Create the file. This involves flat loading each SQL row into a single fixed
        /// length record.
        /// </summary>
        /// <returns></returns>
        private Boolean CreateFileFromDB(String path, Boolean flag)
        {
            try
            {
                if (String.IsNullOrWhiteSpace(m_destPath))
                    m_destPath = path;

                return base.CreateFileFromDB(path);
            }
            catch (Exception e)
            {
                throw new Exception
                (
                    "Error: Creating Index file " + m_destPath, e
                );
            }
        }

        /// <summary>
        /// Create the file from the source db.
        /// </summary>
        /// <param name="sourceDB"></param>
        /// <param name="destPath"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        public override FileStream CreateFile(string sourceDB, string destPath, string password)
        {
            // FileMode.Create truncates any existing file, so a failed build leaves a partial file
            // behind rather than the previous one.
            this.m_stream = new FileStream(destPath, FileMode.Create);
            BinaryWriter w = new BinaryWriter(m_stream);

            SQLiteConnection conn = null;
            try
            {
                // Create a new database connection:
                conn = new SQLiteConnection(@"Data Source=" + sourceDB, true);

                if (!String.IsNullOrWhiteSpace(password))
                {
                    conn.SetPassword(password);
                }

                conn.Open();

                String dbname = m_lite ?
                    @"address_lite" : @"address";

                // The header starts with this version string padded to ten characters;
                // BinaryWriter prefixes it with its length, so the header is that prefix plus ten
                // characters and then an eight-byte record count. A version longer than ten
                // characters is written in full, not cut, which makes the header longer.
                String version = (String)SQLiteUtils.Execute(conn, PayloadLoader.GetString(9519));

                long recordCount = 0;
                // COUNT(*) comes back from SQLite as a 64-bit integer, so the cast is to long; the
                // count is taken before the rows are read, and the header assumes no rows change
                // in between.
                recordCount = (long)SQLiteUtils.Execute(conn, @"SELECT COUNT(*) AS CNT FROM [" + dbname + @"];");

                w.Write(version.PadRight(10));
                w.Write(recordCount);

                // Rows with islive set come first, so live addresses occupy the lowest record
                // positions in the file.
                SQLiteCommand cmd = new SQLiteCommand(@"
                    " + SQL.addressFields + @" 
                    `id` ,`key`, `forename`, `swalecoutcode`, `tpsregistration`, `mps`, `gp`, `distance`, `islive`, `islarge`, `lastchanged`, `updatetype`, `sortindicator`, `organisationfilter_allrelated_id`, `confidence` FROM `" + dbname + @"` a
                    ORDER BY a.islive DESC", conn);
                // The full table scan can run long; 999 seconds replaces the default command
                // timeout.
                cmd.CommandTimeout = 999;

                int recordsWritten = 0;

                // items
                SQLiteDataReader r = cmd.ExecuteReader();

                while (r.Read())
                {
                    AddressItem2 aitem = new AddressItem2(r);
                    aitem.Write(w, m_lite);

                    // Progress is reported every 100,000 rows only, so a table of 250,000 rows
                    // reports at 100,000 and 200,000 and never at the final count.
                    if (++recordsWritten % 100000 == 0)
                    {
                        if (m_updateMethod != null)
                            m_updateMethod("Saved", recordsWritten);
                    }
                }

                r.Close();
            }
            finally
            {
                // Clean up:
                if (conn != null)
                    conn.Dispose();

            }

            // Closing the writer flushes and closes m_stream, so the read-only stream below sees
            // every written byte.
            w.Close();

            // The caller gets a fresh read-only stream; the write stream is released just after.
            FileStream rs = new FileStream(destPath, FileMode.Open, FileAccess.Read);

            if (m_stream != null)
            {
                m_stream.Dispose();
            }

            return rs;
        }

        /// <summary>
        /// Gets the FileItem corresponding to the specified key.
        /// </summary>
        /// <param name="key">The key of the item to get.</param>
        /// <returns>The corresponding FileItem.</returns>
        public override FileItem Get
        (
            Int32 key
        )
        {
            // The lite flag is passed as m_lite here, as the set-based Get does.
            return (new AddressUpdated2(this, key, m_lite));
        }

        /// <summary>
        /// Gets the AddressItems corresponding to the specified keys.
        /// </summary>
        /// <param name="keys">
        /// The set of keys used to find the FileItems.
        /// </param>
        /// <returns>
        /// An array of AddressItems.
        /// </returns>
        public IAddressItem[] Get
        (
            IStructuredSet keys,
            String Outcode = null,
            String Incode = null
        )
        {
            // The result is sized from keys.Count, so the interval lengths, or the enumerated
            // keys, must add up to exactly that count or the array overruns or keeps null entries.
            IAddressItem[] ret = new IAddressItem[keys.Count];

            int idx = 0;

            // The exact type is compared, so a subclass of IntervalTreeSets takes the per-key path
            // instead of the bulk read.
            if (keys.GetType() == typeof(IntervalTreeSets))
            {
                // get the addresses in chunk
                foreach (Interval interval in ((IntervalTreeSets)keys).Intervals)
                {
                    // One read fetches the whole interval; at eleven bytes per record, an interval
                    // of length 3 yields 33 bytes, sliced below into three records.
                    byte[] values = this.Get(interval.Low, interval.Length);

                    int i = 0; 

                    for (i = 0; i < interval.Length; i++, idx++)
                    {
                        byte[] rowChunk = new byte[m_activeRecordLength];
                        Array.Copy(values, i * m_activeRecordLength, rowChunk, 0, m_activeRecordLength);

                        // The record key is its position in the interval offset from interval.Low,
                        // so interval 100 of length 3 gives keys 100, 101, 102.
                        ret[idx] = new AddressItem2(rowChunk, interval.Low + i, m_lite);
                    }
                }
            }
            else
            {
                foreach (int key in keys)
                {
                    ret[idx++] = new AddressUpdated2(this, key, m_lite);
                }
            }
            return ret;
        }
    }
}
