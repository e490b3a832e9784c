/*
 * Builds two fixed-length binary index files from a SQLite source and reads them back by 1-based
 * block number. The four-argument and eight-argument constructors only store settings, and Create
 * then writes one main record and one extension record per source row. The loading constructor
 * calls OpenSQLiteArchive to resolve paths and open read-only streams, and it can copy whole files
 * into DataBytes and ExtraBytes. ReadDataRecord and ReadExtraRecord turn a block number into a
 * byte offset and read from the preloaded bytes, from AddressBuffer or from destFS and exFS. Get
 * and Contains pass keys to LoadAddressFromIndex.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Extensions;
using SydaVan.Core.Extensions.Collections.Dictionaries;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.PAF.Import.SQLiteManager;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Text;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class NewAddress : IAddress, IDisposable
    {
        /// <summary>
        /// The loading constructor picks one of these two record lengths from its lite flag: 18
        /// bytes when lite is true and 11 otherwise.
        /// </summary>
        private const int GBR_INDEX_RECORD_LENGTH = 18;
        private const int LITE_INDEX_RECORD_LENGTH = 11;
        private const int BUILDING_PERSIST_LENGTH = 11;
        private const int DELETED_ADDRESS_LENGTH = 200;

        #region "Fields"
        private string sourceDB;
        private string destPath;
        private string destExPath;
        internal SQLiteConnection IndexConnection;
        internal SQLiteCommand IndexCommand;
        private string password;
        internal int BufferSize;
        internal int BufferCount;
        internal int SpareCounter;

        /// <summary>
        /// DataBytes and ExtraBytes hold whole-file copies only when preloading is on; otherwise
        /// they stay null and reads go through the streams.
        /// </summary>
        internal byte[] DataBytes = null;
        internal byte[] ExtraBytes = null;
        /// <summary>
        /// This stays 0 under the building constructors, so ReadDataRecord gives usable offsets
        /// only after the loading constructor has set it.
        /// </summary>
        private int recordLength = 0;
        private string mapName = PayloadLoader.GetString(60784);
        internal bool IsCompressed = false;
        private MemoryMappedViewStream streamReader = null;

        private FileStream destFS;
        private FileStream exFS;
        private bool lite = false;
        internal int ItemCount = 0;
        internal SydaVan.Core.Indexes.File.Buffer AddressBuffer = null;
        private SQLiteConnection connection = null;
        private SQLiteCommand listCommand = null;
        private Update updateMethod = null;
        private bool useBuffers = true;
        private bool preLoadBuildings = true;
        private bool preLoadExFile = true;
        private bool useCachedStreamReader = true;
        private bool memMappedFile;
        private bool loadMapToMemory = true;
        internal MapLUPSSerializer MapSerializer = null;
        #endregion

        #region "Intialisation"
        /// <summary>
        /// Loading constructor: it resolves and opens the index files, optionally preloads them and
        /// fixes the record length before any buffer is built.
        /// </summary>
        public NewAddress(int bufferSize, bool lite = false, string filename = null, string exfilename = null, string mapName = null, bool useBuffers = false, bool preloadBuildingFile = true, bool preloadExFile = true, bool memMappedFile = false, bool loadMapToMemory = true)
        {
            this.loadMapToMemory = loadMapToMemory;

            // The paths and mapName are replaced only when filename is given, and mapName then
            // takes the argument even if it is null.
            if (!filename.IsNullOrEmpty())
            {
                this.destExPath = exfilename;
                this.destPath = filename;
                this.mapName = mapName;
            }

            this.memMappedFile = memMappedFile;
            this.useBuffers = useBuffers;
            this.preLoadBuildings = preloadBuildingFile;
            this.preLoadExFile = preloadExFile;
            this.BufferSize = bufferSize;
            this.BufferSize = bufferSize;

            // This has to run before the preloads because it fills in default paths when destPath
            // is empty, and it opens destFS, which the buffer at the end uses.
            this.OpenSQLiteArchive(this.loadMapToMemory);

            if (preLoadBuildings)
                DataBytes = File.ReadAllBytes(destPath);

            if (preLoadExFile)
                ExtraBytes = File.ReadAllBytes(destExPath);

            this.lite = lite;
            if (lite)
                this.recordLength = NewAddress.GBR_INDEX_RECORD_LENGTH;
            else
                this.recordLength = NewAddress.LITE_INDEX_RECORD_LENGTH;

            // The buffer is built last so that it gets the open destFS and the recordLength chosen
            // just above.
            if (this.useBuffers)
                this.AddressBuffer = new SydaVan.Core.Indexes.File.Buffer(destFS, 10, bufferSize, recordLength);
        }

        /// <summary>
        /// Chains with no password, no progress callback and lite off.
        /// </summary>
        public NewAddress(string SourceDB, string DestPath, string DestExPath, bool compressed)
            : this(SourceDB, DestPath, DestExPath, null, null, compressed)
        {
        }

        /// <summary>
        /// Only stores settings and opens nothing, so Create must be called to produce the files.
        /// </summary>
        public NewAddress(string SourceDB, string DestPath, string DestExPath, string password, Update updateMethod, bool compressed, bool lite = false, bool sql = false)
        {
            this.updateMethod = updateMethod;
            this.IsCompressed = compressed;
            this.lite = lite;
            this.sourceDB = SourceDB;
            this.destPath = DestPath;
            this.destExPath = DestExPath;
            this.password = password;
        }

        public void Create()
        {
            BinaryWriter wrtr, exWrtr;

            // FileMode.Create truncates any existing files, so a build always starts both outputs
            // empty.
            this.destFS = new FileStream(destPath, FileMode.Create);

            wrtr = new BinaryWriter(destFS);
            this.exFS = new FileStream(destExPath, FileMode.Create);

            exWrtr = new BinaryWriter(exFS);

            SQLiteConnection conn = ManageConnection.CreateConnection(String.Format(PayloadLoader.GetString(61097), sourceDB), true);

            // The password must be set before Open for the connection to use it.
            if (!String.IsNullOrEmpty(password))
                conn.SetPassword(password);

            conn.Open();

            String build_select_query = "";
            if (this.lite)
            {
                build_select_query = PayloadLoader.GetString(61094);
            }
            // In lite mode an extra query fragment is inserted into the select; otherwise the slot
            // is filled with an empty string.
            SQLiteCommand buildCmd = new SQLiteCommand(String.Format(PayloadLoader.GetString(61084), build_select_query), conn);
            buildCmd.CommandTimeout = 999;

            var buildReader = buildCmd.ExecuteReader();
            long exBlckID = 0;
            int cnt = 0;
            var doLog = false;
            NewAddressItem naItem;
            NewAddressItemExt naExItem;
            // Each row appends one record to each file, so row n sits at block n in both files,
            // which matches the (block - 1) offsets the readers use.
            while (buildReader.Read())
            {
                naItem = DALibrary.New.AddressItem(buildReader, this);
                exBlckID = naItem.WriteTo(wrtr, lite);

                naExItem = DALibrary.New.AddressExt(buildReader, this);
                exBlckID = naExItem.WriteTo(exWrtr, lite);

                cnt++;

                // Progress is reported every 10,000 rows, to updateMethod when one is supplied and
                // to Logger otherwise.
                if (doLog = cnt % 10000 == 0)
                    if (this.updateMethod != null)
                        this.updateMethod("Processing buildings", cnt);
                    else
                        Logger.Log(String.Format("Processing buildings:{0:0,0}", cnt));
            }

            wrtr.Flush();
            destFS.Dispose();
            exWrtr.Flush();
            exFS.Dispose();
        }
        #endregion

        #region "Load"
        private bool OpenSQLiteArchive(bool loadMap = false)
        {
            // A non-null sourceDB marks a building instance, and it returns at once without
            // opening any stream.
            if (sourceDB != null)
                return true;

            // An empty destPath is replaced with default files under the APPDATA folder.
            if (String.IsNullOrEmpty(destPath))
            {
                destPath = EnvironmentMap.ExpandEnvironmentVariables("%APPDATA%",
                    @"PAF_AF113_IND_v002.dat");
                destExPath = EnvironmentMap.ExpandEnvironmentVariables("%APPDATA%",
                    @"AF113/v002_C15/PAFDataLUPS_c15workspace.dat");
            }

            // With loadMap true, a serialized map is loaded and IndexConnection stays null;
            // otherwise a SQLite index connection and a command with one Int32 parameter are
            // prepared.
            if (loadMap)
            {
                MapSerializer = Serializer<MapLUPSSerializer>.DeserializeFrom(EnvironmentMap.ExpandEnvironmentVariables("%APPDATA%",
                    @"PAF_AF113_IND_v002_C15_LUPS.dat"));
            }
            else
            {
                IndexConnection = ManageConnection.CreateConnection(EnvironmentMap.ExpandEnvironmentVariables("%APPDATA%",
                    PayloadLoader.GetString(4235)), null, null);
                IndexCommand = new SQLiteCommand(PayloadLoader.GetString(4512), IndexConnection);
                IndexCommand.Parameters.Add(PayloadLoader.GetString(4228), DbType.Int32);
            }

            // Only the main file is checked here, and a missing extension file fails in the
            // FileStream constructor instead.
            if (!File.Exists(destPath))
                throw new FileNotFoundException(String.Format("Cannot retrieve file, file does not exist! {0}", destPath));

            destFS = new FileStream(destPath, FileMode.Open, FileAccess.Read);
            exFS = new FileStream(destExPath, FileMode.Open, FileAccess.Read);

            return true;
        }
        #endregion

        internal byte[] ReadDataRecord(int block)
        {
            byte[] blockRecord;
            byte[] tmpBlockRecord;

            // Sources are tried in this order: preloaded bytes, then the block buffer, then a
            // direct seek on destFS.
            if (this.preLoadBuildings)
            {
                // Example: with recordLength 11, block 3 starts at (3 - 1) * 11 = 22 and covers
                // bytes 22 to 32.
                blockRecord = this.CopyBytes(this.DataBytes, (block - 1) * this.recordLength, this.recordLength);
            }
            else
            {
                if (this.useBuffers)
                {
                    var bufferItem = GetBufferItem(block);
                    var lineLength = this.recordLength;
                    // The offset is relative to the first block the buffer item holds. For
                    // example, block 105 in an item starting at 101 with 11-byte records gives
                    // (105 - 101) * 11 = 44.
                    var bufferPosition = (block - bufferItem.StartID) * lineLength;

                    blockRecord = this.CopyBytes(bufferItem.Buffer, bufferPosition, lineLength);
                }
                else
                {
                    tmpBlockRecord = new byte[this.recordLength];
                    destFS.Seek((block - 1) * this.recordLength, SeekOrigin.Begin);
                    destFS.Read(tmpBlockRecord, 0, this.recordLength);
                    blockRecord = tmpBlockRecord;
                }
            }

            return blockRecord;
        }

        internal byte[] ReadExtraRecord(int block)
        {
            byte[] blockRecord;

            if (this.preLoadExFile)
            {
                // Extension records are always 11 bytes, whatever lite is. For example, block 4
                // starts at offset 33.
                blockRecord = this.CopyBytes(this.ExtraBytes, (block - 1) * 11, 11);
            }
            else
            {
                var tmpBlockRecord = new byte[11];
                exFS.Seek((block - 1) * 11, SeekOrigin.Begin);
                exFS.Read(tmpBlockRecord, 0, 11);
                blockRecord = tmpBlockRecord;
            }

            return blockRecord;
        }

        /// <summary>
        /// This always returns a new array, so callers never share storage with DataBytes,
        /// ExtraBytes or a buffer item. A block of 0 or less gives a negative start, and BlockCopy
        /// rejects it, as it does a range running past the source.
        /// </summary>
        internal byte[] CopyBytes(byte[] inStream, int startPos, int cnt)
        {
            var blockRecord = new byte[cnt];
            
            System.Buffer.BlockCopy(inStream, startPos, blockRecord, 0, cnt);

            return blockRecord;
        }

        internal SydaVan.Core.Indexes.File.Buffer.BufferItem GetBufferItem(int block)
        {
            return this.AddressBuffer[block];
        }

        #region "IDisposable implementation"

        public void Dispose()
        {
            // destFS is set to null after disposal so that a repeat Dispose call skips it.
            if (destFS != null)
                destFS.Dispose();
            destFS = null;

            IndexConnection?.Dispose();

            if (streamReader != null)
                streamReader.Dispose();

            if (connection != null)
                connection.Dispose();

            if (listCommand != null)
                this.listCommand.Dispose();
        }
        #endregion

        #region "IAddress implementation"

        public IAddressItem Get(int key)
        {
            // Outcode and Incode are null here; only the set overload passes them.
            IAddressItem addressItem = this.LoadAddressFromIndex(key, this.lite, null, null);

            return addressItem;
        }

        /// <summary>
        /// The result keeps the order of keys, with one slot per key. It passes this.lite on, as
        /// the single-key Get does.
        /// </summary>
        public IAddressItem[] Get(IStructuredSet keys, String Outcode = null, String Incode = null)
        {
            // Count() walks the set once to size the array before the loop walks it again.
            var items = new IAddressItem[keys.Count()];

            var pos = 0;
            foreach (var key in keys)
            {
                items[pos++] = this.LoadAddressFromIndex(key, this.lite, Outcode, Incode);
            }

            return items;
        }

        public bool Contains(int key)
        {
            // This runs a full load, so it costs the same as Get and is true whenever that load
            // returns a non-null item.
            var addItem = this.Get(key);

            return addItem != null;
        }

        #endregion

    }
}
