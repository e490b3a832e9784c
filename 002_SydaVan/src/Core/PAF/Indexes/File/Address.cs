using System;
using System.IO;
using System.Linq;
using Win32FileIO;
using System.Data.SQLite;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.File
{
    // Address Index
    public partial class Address : FileBaseWIO, IAddress
    {
        // Number of fields in index
        const int indexFields = 20;

        // Buffer size
        internal int BufferSize;

        // Use light records, including only essential data
        bool lite = false;

        // Indicates if file is compressed
        internal bool IsCompressed = false;

        // Connection to export database
        SQLiteConnection _connection = null;

        // Command to scan the dataabase
        SQLiteCommand _companyCommand = null;

        // Constructor for creating a new index
        public Address(int bufferSize, bool lite = false, string filename = null, bool preloadAll = true, bool useWinFileHandling = true, bool memMappedFile = false) : base(null, null, false, false)
        {
            this.lite = lite;
            this.m_memoryMapped = memMappedFile;
            this.m_useWinFileHandling = useWinFileHandling;
            this.BufferSize = bufferSize;
            m_mapName = "Address";

            // Set preload mode
            this.m_preloadAll = preloadAll;

            // Full records are 37 bytes. Lite records keep only the first 20 bytes of data, so
            // every offset into the file depends on which length is active.
            m_recordLength = 37;

            // Set active record length and initialise buffer
            if (lite)
                this.m_activeRecordLength = 20;
            else
                m_activeRecordLength = m_recordLength;
            // The buffer holds exactly one record of the active length. A lite instance therefore
            // cannot read full records through it.
            ByteBuf = new byte[m_activeRecordLength];

            // Save update file path for future use
            if (!String.IsNullOrEmpty(filename))
                m_destPath = filename;

            // Generate index file
            if (!CreateMap(filename, m_preloadAll))
                return;
        }

        // Constructor for creating from an SQLite database
        public Address(string SourceDB, string DestPath, string password, Update updateMethod, bool compressed, bool lite = false) : base(null, null, false, false)
        {
            this.lite = lite;
            this.m_updateMethod = updateMethod;

            // This must match the length set by the other constructor, because both read the same
            // file layout.
            this.m_recordLength = 37;

            this.IsCompressed = compressed;

            // Set active record length and initialise buffer
            if (lite)
                m_activeRecordLength = 20;
            else
                m_activeRecordLength = m_recordLength;
            ByteBuf = new byte[m_activeRecordLength];

            // Create file
            m_stream = CreateFile(SourceDB, DestPath, password);
        }

        #region Methods


        /// <summary>
        /// Both references are set to null after release, so a second call does nothing.
        /// </summary>
        public void Dispose()
        {
            if (m_io != null)
            {
                bool result = m_io.Dispose();
            }
            this.m_io = null;
            if (m_stream != null)
            {
                m_stream.Close();
            }
            m_stream = null;
        }



        private bool CreateMap(string path, bool preloadAll)
        {
            try
            {
                // A destination path already saved by the constructor takes precedence over the
                // path argument.
                if (string.IsNullOrEmpty(m_destPath))
                    m_destPath = path;
                return CreateMap(path);
            }
            catch (Exception ex)
            {
                // The exception is wrapped with the destination path, and the original exception
                // is kept as the inner exception.
                throw new Exception(
                    String.Format("An exception occurred when trying to create the map.  Path: '{0}'", m_destPath), ex);
            }
        }

        public override FileStream CreateFile(string sourceDB, string destPath, string password)
        {
            BinaryWriter bw = null;
            SQLiteConnection connection = null;
            SQLiteCommand cmd;
            SQLiteDataReader r = null;
            string rec = "", key;
            long pos = 0;
            long written;
            int idx = 0;
            bool reportingMyself;
            AddressItem idxRec = null;
            FileStream fs = null;

            // Start creating file
            m_stream = new FileStream(destPath, FileMode.Create);

            // Create file writer
            bw = new BinaryWriter(m_stream);

            // Create connection to address database
            connection = new SQLiteConnection(String.Format("Data Source={0}", sourceDB), true);

            try
            {

                // Open link with database
                if (!String.IsNullOrEmpty(password))
                    connection.SetPassword(password);
                // With an encrypted database, the password must be set before Open, or the open
                // fails.
                connection.Open();

                // Pre-generate some common aspects of queries
                r = null;
                rec = "";
                // Lite mode reads the AddressLite table, so the rows read match the shorter record
                // written.
                if (lite)
                    rec = "Lite";

                // Setup command
                cmd = new SQLiteCommand(String.Format("SELECT * FROM Address{0} ORDER BY Key", rec), connection);
                // Reading the whole table ordered by Key can take a long time, so the timeout is
                // raised.
                cmd.CommandTimeout = 999;

                // Save key
                key = (string)DBValueExtr.RetrieveField(connection, "Key");

                // Save ext key
                pos = (long)DBValueExtr.RetrieveField(connection, "ext");

                // Write header
                bw.Write(Convert.ToInt32(key, 10));
                // The header is a 4-byte key followed by an 8-byte position, so records start at
                // byte 12.
                bw.Write(pos);

                // Read all address records
                r = cmd.ExecuteReader();

                // With progress reported every 100,000 records, 250,000 records give reports at
                // 100,000 and 200,000, and none for the final 50,000.
                idx = 0;

                // Copy buffer
                while (r.Read())
                {
                    // Create index record
                    idxRec = new AddressItem(r);

                    // Write index record
                    written = idxRec.Write(bw, lite);

                    // Count
                    idx++;

                    // Update progress
                    reportingMyself = (idx % 100000 == 0);
                    if (reportingMyself)
                    {
                        if (m_updateMethod != null)
                        {
                            m_updateMethod("Address", idx);
                        }
                    }
                }

                // Close reader
                r.Close();
            } // try
            finally
            {
                // The database connection is closed even if reading or writing throws.
                if ((connection != null))
                {
                    connection.Close();
                }
            }

            // Finalise writer
            bw.Flush();

            // Release stream
            m_stream.Close();

            // Switch to seekable reader
            fs = System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);

            // Return readable item
            return fs;
        }

        /// <summary>
        /// This reads with the instance's lite setting, as the set overload does.
        /// </summary>
        public override FileItem Get(int key)
        {
            FileItem rec = null;

            // Record
            rec = Get(key, lite);

            // Result
            return rec;
        }

        public IAddressItem[] Get(IStructuredSet keys, string Outcode = null, string Incode = null)
        {
            IAddressItem[] result = default(IAddressItem[]);
            // The result array has one slot per key, in the order the keys are enumerated. The set
            // is enumerated twice: once to count and once to read.
            int j=0;
            // Create result array
            result = new IAddressItem[keys.Count()];

            // Read each key
            foreach (int key in keys)
            {
                // Each key is read with this instance's lite setting.
                result[j++] = Get(key, lite);
            }
            return result;
        }

        #endregion



    }
}
