/*
 * Builds and reads a binary index of fixed-length address records. The second constructor converts
 * a SQLite address table into that file through CreateFile and keeps the read-only stream it
 * returns. The first constructor opens an existing file through the base Init. The lite flag picks
 * a 20-byte record and the `addressz` table instead of the 37-byte record and `address` table, and
 * the same flag drives every read through GetItem. Dispose closes the IO handle and the stream.
 */
using System;
using System.IO;
using System.Data.SQLite;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes;


namespace SydaVan.Core.PAF.Indexes.File
{
    public partial class Address : FileBaseWIO, IAddress
    {
        /// <summary>
        /// Record length in lite mode, against the 37 bytes of a full record.
        /// </summary>
        private const int _3bytePostCodeLen = 20;
        internal int BufferSize;
        private bool m_compact = false;
        internal bool IsCompressed = false;
        private SQLiteConnection m_memoryConnection = null;
        private SQLiteCommand m_command = null;

        #region Constructor
        public Address(int bufferSize, bool lite = false, string filename = null, bool preloadAll =  true, 
                                bool useWinFileHandling = true, bool memMappedFile = false) 
            : base(null, null, null, false)
        {
            bool _lite = lite;
            // Full record length; m_activeRecordLength, set below, is the length actually used per
            // record.
            m_recordLength = 37;
            m_compact = lite;
            m_mapName = "Address";
            m_preloadAll = preloadAll;
            BufferSize = bufferSize;
            m_useWinFileHandling = useWinFileHandling;
            m_memoryMapped = memMappedFile;

            if (_lite)
            {
                m_activeRecordLength = _3bytePostCodeLen;
            }
            else
            {
                m_activeRecordLength = m_recordLength;
            }
            // The shared byte buffer is sized to the active length before Init runs, so a lite
            // buffer holds 20 bytes and a full one 37.
            base.ByteBuf = new byte[m_activeRecordLength];

            // A non-empty filename replaces the destination path, but Init still receives the
            // argument as given, even when it is null or empty.
            if (!string.IsNullOrEmpty(filename))
                m_destPath = filename;

           /* load in or open the file */
            base.Init(filename, m_preloadAll);

        } //Constructor(int,bool,string,bool,bool,bool)
        #endregion

        #region New Constructor
        public Address(string SourceDB, string DestPath, string password, FileBaseWIO.Update updateMethod, bool compressed, 
                                    bool lite = false) 
            : base(null, null, null, false)
        {
            bool _lite = lite;
            m_recordLength = 37;
            m_updateMethod = updateMethod;
            m_compact = lite;
            IsCompressed = compressed;

            if (_lite)
            {
                m_activeRecordLength = _3bytePostCodeLen;
            }
            else
            {
                m_activeRecordLength = m_recordLength;
            }
            base.ByteBuf = new byte[m_activeRecordLength];

            // Builds the file at once; the stream CreateFile returns replaces the write stream it
            // set on m_stream, which it has already closed.
            m_stream = CreateFile(SourceDB, DestPath, password);
        } //Constructor(string,string,string,FileBaseWIO.Update,bool,bool)
        #endregion

        #region Dispose

        public void Dispose()
        {
            Address t = this;
            // Both fields end up null, so a second call to Dispose finds nothing to close.
            if (m_io != null)
            {
                m_io.Close();
                t.m_io = null;
            }
            if (m_stream != null)
            {
                m_stream.Dispose();
            }
            m_stream = null;
        } //Dispose()
        #endregion

        #region Reset
        private bool Reset(string newName, bool preserveLite)
        {
            try
            {
                // An existing destination path is kept; newName only fills it when it is empty.
                if (string.IsNullOrEmpty(m_destPath)) m_destPath = newName;
                return base.Reset(newName);
            }
            catch (Exception innerEx)
            {
                // Any failure from the base reset is rethrown with the destination path, keeping
                // the cause as the inner exception.
                throw new Exception(string.Format("Could not reset {0}", this.m_destPath), innerEx);
            } //try...catch
        } //Reset()
        #endregion

        #region CreateFile Overridden
        
        public override FileStream CreateFile(string sourceDB, string destPath, string password)
        {
            // FileMode.Create truncates any existing file at destPath.
            FileStream destFile = new FileStream(destPath, FileMode.Create);
            m_stream = destFile;
            BinaryWriter bw = new BinaryWriter(m_stream);

            using (SQLiteConnection sourceConnection = new SQLiteConnection(string.Format(StringTable.Lookup(6303), sourceDB), true))
            {
                if (!string.IsNullOrEmpty(password))
                {
                    sourceConnection.SetPassword(password);
                }
                sourceConnection.Open();

                // Compact mode reads the table with a trailing "z"; otherwise the plain `address`
                // table.
                SQLiteCommand cmd = new SQLiteCommand(string.Format("SELECT * FROM `address`{0}", m_compact == true ? "z" : ""),
                                              sourceConnection);
                cmd.CommandTimeout = 999;

                System.String key;
                Int64 data;
                int recordsRead = 0;

                /* header */
                key = (string)SQLiteUtils.GetValue(sourceConnection, "key");
                data = (long)SQLiteUtils.GetValue(sourceConnection, "data");
                // Header: the "key" value, parsed as a base-10 integer, is written as 4 bytes,
                // then "data" as 8 bytes, so 12 bytes come before the first record.
                bw.Write(Convert.ToInt32(key, 10));
                bw.Write(data);

                SQLiteDataReader rdr = cmd.ExecuteReader();
                while (rdr.Read())
                {
                    var item = new AddressItem(rdr);
                    item.EnableCompact(bw, m_compact);

                    recordsRead++;
                    // Progress is reported only on whole multiples of 100000: calls at 100000 and
                    // 200000 for 250000 rows, and none for a source of 99999 rows.
                    bool m_endOfData =  recordsRead % 100000 == 0;
                    if (m_endOfData)
                    {
                        if (m_updateMethod != null)
                        {
                            m_updateMethod("address file", recordsRead);
                        } //if
                    }

                } //while
                rdr.Close();

            } //using
            // Writer and stream are closed before the reopen below, so the written data is flushed
            // to disk before the file is opened for reading.
            bw.Close();
            m_stream.Close();

            /* return the merged file as read-only */
            return System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);

        } //CreateFile(string,string,string)

        #endregion

        #region Get Key of int type

        /// <summary>
        /// Gets the address item with the supplied key.
        /// </summary>
        /// <param name="key">The key to search for.</param>
        /// <returns>The address item read for the key.</returns>
        public override FileItem Get(int key)
        {
            // Reads with the instance's compact setting, as the set overload does.
            return GetItem(key, m_compact);
        } //Get(int)
        #endregion

        #region Get Key of IStructuredSet type
        
        public IAddressItem[] Get(IStructuredSet keys, string Outcode = null, string Incode = null)
        {
            // One slot per key, filled in the order the set enumerates; an empty set gives an
            // empty array.
            IAddressItem[] items = new IAddressItem[keys.Count];

            int i = 0;
            foreach (int key in keys)
            {
                items[i++] = GetItem(key, m_compact);
            }

            return items;

        } //Get(IStructuredSet, string=null, string=null)
        #endregion
    } //class Address
} //ns SydaVan.Core.PAF.Indexes.File
