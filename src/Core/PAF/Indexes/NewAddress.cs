/*
 * Builds and reads a pair of fixed-width binary address files keyed by 1-based record number.
 * Create reads every row of a SQLite PostCode query and writes one record per row to the main file
 * and one to the extension file, so the nth row becomes record n in both. The reading constructor
 * opens both files through Open, may preload them into byte arrays, and then sets the record
 * width. ReadBuildingRecord and ReadExRecord fetch a record by key from a preloaded array, a
 * Buffer or a seek on the open stream. Get hands each key, together with this instance, to a new
 * NewAddressItem.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Data;
using SydaVan.Core.PAF.Resources;
using System.IO.MemoryMappedFiles;
using SydaVan.Core.PAF.Import;
using SydaVan.Core.Indexes.File;
using SydaVan.Core.Indexes.Sets;
using Buffer = SydaVan.Core.Indexes.File.Buffer;

namespace SydaVan.Core.PAF.Indexes
{
    public partial class NewAddress : IAddress, IDisposable
    {
        #region Fields

        /// <summary>
        /// Width of one main-file record: 18 bytes when lite, otherwise 11; it is set only by the
        /// reading constructor, after Open has run.
        /// </summary>
        private int _Size = 0;
        /// <summary>
        /// Width of every extension-file record, and of main-file records when not lite.
        /// </summary>
        private const int AddressSize = 11;
        private const int FullSize = 18;
        private const int PostOfficeSize = 11;
        private const int BuildingUPRNSize = 200;
        private string sourceFile;
        private string targetFile;
        private string exTargetFile;
        internal SQLiteConnection Connection;
        internal SQLiteCommand Command;
        private string _mapName = "<map-name>";
        private string password;
        internal int BufferSize;
        internal int RecordCount;
        internal int ItemCount;
        internal Buffer BuildingBuffer = null;
        internal byte[] BuildingData = null;
        internal byte[] ExData = null;
        internal int ProcessedCount = 0;
        internal bool IsCompressed = false;
        private MemoryMappedViewStream _dataStream = null;
        private SQLiteConnection _pafcon = null;
        private SQLiteCommand _pafcmd = null;
        private SQLiteManager.Update _updateMethod = null;
        private FileStream _fpFile;
        private FileStream _fpEx;
        private bool _memMappedFile;
        private bool lite = false;

        private bool _useBuffers = true;
        private bool _preloadBuildingFile = true;
        private bool _preloadExFile = true;
        private bool _mapEnabled = true;
        private bool _memoryMapping = true;
        internal MapLUPSSerializer MapSerializer = null;

        #endregion

        #region ctor

        /// <summary>
        /// Reading constructor: when filename is empty, Open falls back to the default data paths.
        /// Preloading reads a whole file into memory, so both file paths must resolve by the time
        /// those lines run.
        /// </summary>
        public NewAddress(int bufferSize, bool lite = false, string filename = null, string exfilename = null, string mapName = null, bool useBuffers = false,
            bool preloadBuildingFile = true, bool preloadExFile = true, bool memMappedFile = false, bool loadMapToMemory = true)
        {
            BufferSize = bufferSize;
            _preloadBuildingFile = preloadBuildingFile;
            _preloadExFile = preloadExFile;
            _useBuffers = useBuffers;
            _memMappedFile = memMappedFile;
            _memoryMapping = loadMapToMemory;
            BufferSize = bufferSize;

            if (!string.IsNullOrEmpty(filename))
            {
                targetFile = filename;
                exTargetFile = exfilename;
                _mapName = mapName;
            }

            // Must run before the preloads and the Buffer, which need the resolved paths and the
            // open _fpFile.
            Open(_memoryMapping);

            if (_preloadBuildingFile) BuildingData = System.IO.File.ReadAllBytes(targetFile);
            if (_preloadExFile) ExData = System.IO.File.ReadAllBytes(exTargetFile);

            this.lite = lite;
            _Size = lite ? FullSize : AddressSize;

            // The Buffer reads from _fpFile in _Size-wide records, so it must be created after
            // _Size is set.
            if (_useBuffers)
                BuildingBuffer = new Buffer(_fpFile, 10, bufferSize, _Size);
        }

        /// <summary>
        /// Shorthand for building without a password or progress callback; reports then go to the
        /// log.
        /// </summary>
        public NewAddress(string SourceDB, string DestPath, string DestExPath, bool compressed) : this(SourceDB, DestPath, DestExPath, null, null, compressed) { }

        /// <summary>
        /// Building constructor: it only stores settings and opens nothing, so Create must be
        /// called to produce the files.
        /// </summary>
        public NewAddress(string SourceDB, string DestPath, string DestExPath, string password, SQLiteManager.Update updateMethod, bool compressed, bool lite = false, bool sql = false)
        {
            sourceFile = SourceDB;
            this.lite = lite;
            targetFile = DestPath;
            this.password = password;
            exTargetFile = DestExPath;
            IsCompressed = compressed;
            _updateMethod = updateMethod;
        }

        #endregion

        /// <summary>
        /// Overwrites both target files; because every row writes exactly one record to each file
        /// in step, record positions line up across the two files.
        /// </summary>
        public void Create()
        {
            BinaryWriter _streamWriterMap, _streamWriterMapEx;

            _fpFile = System.IO.File.Open(targetFile, FileMode.Create);
            _streamWriterMap = new BinaryWriter(_fpFile);

            _fpEx = System.IO.File.Open(exTargetFile, FileMode.Create);
            _streamWriterMapEx = new BinaryWriter(_fpEx);

            // The password must be set before Open for an encrypted source database to be read.
            SQLiteConnection connection = new SQLiteConnection("Data source=" + sourceFile, true);

            if (!string.IsNullOrEmpty(password))
                connection.SetPassword(password);

            connection.Open();

            SQLiteDataReader _reader = null;

            string arguments = "";
            if (lite)
                arguments = ", Lite";

            // When lite, the Lite table is listed with PostCode in one select; each row also gets
            // a constant Subset column of 0.
            SQLiteCommand command = new SQLiteCommand("Select *, 0 as Subset from PostCode" + arguments + ";", connection);

            command.CommandTimeout = 999;

            _reader = command.ExecuteReader();

            int _index = 0;

            NewAddressItem postOfficeAddress;
            NewAddressItemExt extAddress;
            bool updateReport;
            long address;

            while (_reader.Read())
            {
                postOfficeAddress = new NewAddressItem(_reader, this);
                address = postOfficeAddress.Write(_streamWriterMap, lite);

                extAddress = new NewAddressItemExt(_reader, this);
                address = extAddress.Write(_streamWriterMapEx, lite);

                _index++;
                // Progress is reported every 10,000 rows, e.g. at rows 10000 and 20000, through
                // the callback if one was given or else to the log.
                updateReport = _index % 10000 == 0;

                if (updateReport)
                {
                    if (_updateMethod == null)
                    {
                        Log.Info("Records written: " + _index);
                    }
                    else
                        _updateMethod("Records written", _index);
                }
            }

            // Each writer is closed before its stream, which flushes pending bytes into the file.
            _streamWriterMap.Close();
            _fpFile.Close();

            _streamWriterMapEx.Close();
            _fpEx.Close();
        }

        #region Open functions

        /// <summary>
        /// Returns at once when sourceFile is set, which only the building constructor does, so in
        /// that case nothing is opened. With loadMap the map file is read into MapSerializer;
        /// otherwise a SQLite connection to PAF.sqlite is opened instead.
        /// </summary>
        private bool Open(bool loadMap = false)
        {
            bool Done = sourceFile == null;

            if (!Done)
                return true;

            if (string.IsNullOrEmpty(targetFile))
            {
                targetFile = NamesAndPaths.DataPath("Address.dat");
                exTargetFile = NamesAndPaths.DataPath("AddressEx.dat");
            }

            if (loadMap)
            {
                MapSerializer = MapLUPSSerializer.Read(NamesAndPaths.DataPath("dpslite.map"));
            }
            else
            {
                Connection = SQLiteManager.Open(NamesAndPaths.DataPath("PAF.sqlite"), null, null);
                Command = new SQLiteCommand("PRAGMA auto_vacuum;", Connection);
                Command.Parameters.Add("journal_mode", DbType.Int32);
            }

            // Only the main file is checked; a missing extension file makes the following Open
            // call throw instead.
            if (!System.IO.File.Exists(targetFile))
                throw new FileNotFoundException("File not Found:\nPlease remove dpslite.dat file and restart the program!\n" + targetFile);

            // Both files are opened read-only with FileShare.Read, so other readers may open them
            // at the same time.
            _fpFile = System.IO.File.Open(targetFile, FileMode.Open, FileAccess.Read, FileShare.Read);
            _fpEx = System.IO.File.Open(exTargetFile, FileMode.Open, FileAccess.Read, FileShare.Read);

            return true;
        }
        #endregion

        #region Read functions

        /// <summary>
        /// Keys are 1-based: with lite (_Size 18), key 3 starts at (3 - 1) * 18 = 36. Preloaded
        /// data takes priority over buffers, and a direct seek is used only when neither is
        /// enabled.
        /// </summary>
        internal byte[] ReadBuildingRecord(int index)
        {
            byte[] Out;
            int o;

            if (_preloadBuildingFile)
            {
                Out = CopySlice(BuildingData, (index - 1) * _Size, _Size);
            }
            else
            {
                if (_useBuffers)
                {
                    var bufferItem = GetBufferItem(index);

                    // The offset is relative to the first key the buffer chunk holds, e.g. StartID
                    // 101 and key 103 give 2 * _Size.
                    o = (index - bufferItem.StartID) * _Size;

                    Out = CopySlice(bufferItem.Buffer, o, _Size);
                }
                else
                {
                    _fpFile.Seek((index - 1) * _Size, SeekOrigin.Begin);

                    byte[] buffer = new byte[_Size];

                    _fpFile.Read(buffer, 0, _Size);

                    Out = buffer;
                }
            }

            return Out;
        }

        /// <summary>
        /// Extension records are always AddressSize bytes wide, whether or not lite is set; key 5
        /// starts at byte 44.
        /// </summary>
        internal byte[] ReadExRecord(int index)
        {
            byte[] Out;

            if (_preloadExFile)
                Out = CopySlice(ExData, (index - 1) * AddressSize, AddressSize);
            else
            {
                _fpEx.Seek((index - 1) * AddressSize, SeekOrigin.Begin);

                byte[] data = new byte[AddressSize];

                _fpEx.Read(data, 0, AddressSize);

                Out = data;
            }

            return Out;
        }

        /// <summary>
        /// Returns a new array, so callers may change the result without altering the preloaded
        /// data.
        /// </summary>
        internal byte[] CopySlice(byte[] input, int start, int length)
        {
            byte[] Out = new byte[length];

            System.Buffer.BlockCopy(input, start, Out, 0, length);

            return Out;
        }

        #endregion

        /// <summary>
        /// Valid only when buffers are enabled; otherwise BuildingBuffer is null.
        /// </summary>
        internal Buffer.BufferItem GetBufferItem(int index)
        {
            return BuildingBuffer.Get(index);
        }

        /// <summary>
        /// Releases whichever resources this instance opened; the building path closes its own
        /// streams in Create.
        /// </summary>
        public void Dispose()
        {
            if (_fpFile != null)
                _fpFile.Close();

            _fpFile = null;

            if (Connection != null)
                Connection.Close();

            if (_dataStream != null)
                _dataStream.Dispose();

            if (_pafcon != null)
                _pafcon.Dispose();

            if (_pafcmd != null)
                _pafcmd.Dispose();

            if (_fpEx != null)
                _fpEx.Close();
        }

        #region IAddress Members
        public IAddressItem Get(int key)
        {
            return new NewAddressItem(this, key, lite, null, null);
        }

        /// <summary>
        /// keys is enumerated twice, once to size the array and once to fill it, so it must yield
        /// the same keys both times.
        /// </summary>
        public IAddressItem[] Get(IStructuredSet keys, string Outcode = null, string Incode = null)
        {
            IAddressItem[] Out = new IAddressItem[keys.Count()];

            int _index = 0;

            foreach (int key in keys)
                Out[_index++] = new NewAddressItem(this, key, lite, Outcode, Incode);

            return Out;
        }

        /// <summary>
        /// Keys are 1-based record numbers, so a key is held when its record lies within the file.
        /// </summary>
        public bool Contains(int key)
        {
            // The record count comes from the main file's length, e.g. 110 bytes / 11 gives keys 1
            // to 10; zero and negative keys are rejected.
            return key > 0 && key <= _fpFile.Length / _Size;
        }
        #endregion

    }
}
