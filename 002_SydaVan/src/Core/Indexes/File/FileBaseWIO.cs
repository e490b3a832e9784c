/*
 * Reads a fixed-layout record file: a 19-byte header (one unused byte, a 10-character ASCII
 * edition, an Int64 record count) followed by records of m_activeRecordLength bytes, addressed by
 * 1-based ID. Open picks one backing source in priority order (whole-file byte array, the
 * WinFileIO reader, a memory-mapped view, or a plain FileStream) and reads the header into Edition
 * and Count. GetBytesAtID then reads record ranges from whichever source was chosen, and Dispose
 * releases it. Derived classes supply CreateFile and Get, and Contains builds on Get.
 */
using NLog;
using System;
using System.IO;
using System.Threading;
using System.IO.MemoryMappedFiles;
using System.Text;
using SydaVan.Core.Indexes.SQLLite;
using SevenZip;

namespace SydaVan.Core.Indexes.File
{
    public abstract class FileBaseWIO : IDisposable
    {
        protected int m_recordLength = 4;
        protected string m_mapName = "";
        protected bool m_memoryMapped;
        protected bool m_useWinFileHandling = true;//set as default;
        /// <summary>
        /// Header size: byte 0 is skipped, bytes 1 to 10 hold the edition and bytes 11 to 18 hold
        /// the Int64 count, so 1 + 10 + 8 = 19.
        /// </summary>
        protected const int m_headerLength = 19;
        public string Edition { get; set; }
        public long Count { get;set; }
        protected Win32FileIO.WinFileIO m_io = null;// new win32 file handling
        public delegate void Update(string msg, int record);
        protected Update m_updateMethod = null;
        protected System.IO.MemoryMappedFiles.MemoryMappedFile m_mmFile = null;
        protected System.IO.Stream m_stream;
        private string m_fileName;
        /// <summary>
        /// Buffer handed to the WinFileIO reader when it is created; the header is read back out of
        /// this array after ReadBytes.
        /// </summary>
        protected byte[] ByteBuf;
        internal byte[] rawBuffer = null;
        /// <summary>
        /// Record size used for every offset calculation; it must be set to a non-zero value before
        /// BackgroundLoader runs, because that method divides by it.
        /// </summary>
        protected int m_activeRecordLength = 0;
        protected Buffer m_buff = null;
        protected bool m_preloadAll;
        protected string m_destPath;
        /// <summary>
        /// Static, so reads from every instance of every derived class queue behind a single lock.
        /// </summary>
        protected static object thisLock = new Object();
        public class FileBaseNotPresentException : Exception
        {
            public FileBaseNotPresentException(string msg, Exception innerException = null) : base(msg, innerException) { }
        }
        /// <summary>
        /// The parameters are not used here.
        /// </summary>
        public FileBaseWIO(string SourceDB, string DestPath, string password,bool sql = false)
        {
            
        }
        /// <summary>
        /// Releases whichever of the reader, stream and memory map Open created.
        /// </summary>
        public void Dispose()
        {
            if (m_io != null)
            {
                // WIO file 
                m_io.Dispose();
            }
            if (this.m_stream != null)
            {
                m_stream.Dispose();
                m_stream = null;
            }
            if (this.m_mmFile != null)
            {
                m_mmFile.Dispose();
                m_mmFile = null;
            }
            if (this.m_stream != null)
            {
                m_stream.Close();
            }

            if (this.m_mmFile != null)
            {
                m_mmFile.Dispose();
            }            
        }

        /// <summary>
        /// The checks below are ordered, so preloading wins over the Windows reader, which is on by
        /// default, and memory mapping is used only when both are off. Whatever the source, the
        /// header is read once here so Edition and Count are filled before any record lookup.
        /// </summary>
        protected bool Open(string filename)
        {            
            m_fileName = filename;
            // With no destination path set, the file name itself becomes the path checked and
            // read.
            if (string.IsNullOrEmpty(m_destPath))
            {
                m_destPath = filename;
            }
            if (System.IO.File.Exists(m_destPath))
            {
                // Obtain info header for further use
                if (m_preloadAll == true)
                {
                    this.rawBuffer = System.IO.File.ReadAllBytes(m_destPath);
                    this.Edition = Encoding.ASCII.GetString(rawBuffer, 1, 10);
                    this.Count = BitConverter.ToInt64(rawBuffer, 11);
                }
                else if (m_useWinFileHandling)
                {
                    m_io = new Win32FileIO.WinFileIO(ByteBuf);
                    m_io.OpenExisting(filename);
                    if (m_io != null)
                    {
                        m_io.ReadBytes(m_headerLength);
                        this.Edition = Encoding.ASCII.GetString(ByteBuf, 1, 10);
                        this.Count = BitConverter.ToInt64(ByteBuf, 11);
                        return true;
                    }
                }
                else if (m_memoryMapped)
                {
                    // Fallback chain: map the file under m_mapName; if that raises IOException,
                    // open an existing map with that name; if that also fails, read the file
                    // through a plain stream.
                    try
                    {
                        FileStream fs = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        m_mmFile = MemoryMappedFile.CreateFromFile(fs, m_mapName, 0, MemoryMappedFileAccess.Read, null, HandleInheritability.None, true);
                        m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                    }
                    catch (IOException ex)
                    {
                        try
                        {
                            m_mmFile = MemoryMappedFile.OpenExisting(m_mapName);
                            m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                        }
                        catch (IOException e)
                        {
                            m_stream = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                    }
                    if (m_stream != null)
                    {
                        byte[] buff = new byte[m_headerLength];
                        m_stream.Read(buff, 0, m_headerLength);
                        this.Edition = Encoding.ASCII.GetString(buff, 1, 10);
                        this.Count = BitConverter.ToInt64(buff, 11);
                    }
                }
                else
                {
                    m_stream = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                    if (m_stream != null)
                    {
                        byte[] buff = new byte[m_headerLength];
                        m_stream.Read(buff, 0, m_headerLength);
                        this.Edition = Encoding.ASCII.GetString(buff, 1, 10);
                        this.Count = BitConverter.ToInt64(buff, 11);
                        return true;
                    }
                }
            }
            else
            {
                throw new FileBaseNotPresentException(string.Format(PayloadLoader.GetString(50943), m_destPath), null);
            }
            return true;
        }
        public void PreloadToCache()
        {
            // Runs BackgroundLoader on a new thread, so this call returns before the file has been
            // read.
            Thread loader = new Thread(new ThreadStart(BackgroundLoader));
            loader.Start();
        }
        void BackgroundLoader()
        {
            int numbBlocks;
            byte[] files = null;
            int blocks;
            Win32FileIO.WinFileIO io = null;
            blocks = 100000;
            files = new byte[m_activeRecordLength * blocks];
            // Number of records after the header. For example, a 1,000,019-byte file with 4-byte
            // records gives (1,000,019 - 19) / 4 = 250,000.
            numbBlocks = (int)(new FileInfo(this.m_fileName).Length - m_headerLength) / m_activeRecordLength;
            io = new Win32FileIO.WinFileIO(files);
            io.OpenExisting(this.m_fileName);
            int records = 0;                                        
            // One pass per full block of 100,000 records, so 250,000 records give two passes; a
            // partial final block is not read.
            for (; records < numbBlocks / blocks; records++)
            {
                io.InitializeBuffer(m_activeRecordLength * blocks);
            }
            io.Close();
            io.Dispose();
        }
        public FileStream GetStaticStorage()
        {
            return GetStaticStorage(null, this.m_destPath, null);
        }
        /// <summary>
        /// With no source database, opens the existing file, fills Edition and Count from its
        /// header and returns the stream positioned just after the header; otherwise the derived
        /// CreateFile builds the file.
        /// </summary>
        protected FileStream GetStaticStorage(string sourceDB, string destPath, string password)
        {
            FileStream fs;
            if (sourceDB == null)
            {
                if (System.IO.File.Exists(destPath))
                {
                    byte[] buff = new byte[m_headerLength];
                    // This local hides the field of the same name, so the instance's own stream is
                    // left unchanged.
                    FileStream m_stream = System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);
                    m_stream.Read(buff, 0, m_headerLength);
                    this.Edition = Encoding.ASCII.GetString(buff, 1, 10);
                    this.Count = BitConverter.ToInt64(buff, 11);
                    return m_stream;
                }
                else
                {
                    throw new MissingMemberException(string.Format(PayloadLoader.GetString(50877), destPath));
                }
            }
            else
            {
                fs = CreateFile(sourceDB, destPath, password);
            }
            return fs;
        }
        internal byte[] ExtractBytes(byte[] bytes, int offset, int count)
        {
            byte[] tmp = new byte[count];
            System.Buffer.BlockCopy(bytes, offset, tmp, 0, count);
            return tmp;
        }
        /// <summary>
        /// IDs are 1-based and the range is inclusive, with eID defaulting to sID for a single
        /// record. For example, with 4-byte records, sID 3 and eID 5 give grabSize 3, a start
        /// offset of 19 + 2 * 4 = 27 and 12 bytes returned.
        /// </summary>
        protected internal byte[] GetBytesAtID(int sID, int eID = -1)
        {
            if (eID == -1)
            {
                eID = sID;
            }
            int grabSize = eID - sID + 1;
            byte[] buff;
            if (m_preloadAll)
            {
                return ExtractBytes(this.rawBuffer, m_headerLength + (sID - 1) * m_activeRecordLength, m_activeRecordLength * grabSize);
            }
            else
            {
                // read via object lock;
                lock (thisLock)
                {
                    byte[] fullbuff;
                    if (m_useWinFileHandling)
                    {
                        m_io.SetPosition(m_headerLength + (sID - 1) * m_activeRecordLength);
                        fullbuff = null;
                        m_io.ReadBytes(m_activeRecordLength * grabSize, ref fullbuff);
                        buff = fullbuff;
                    }
                    else
                    {
                        m_stream.Seek(m_headerLength + (sID - 1) * m_activeRecordLength, SeekOrigin.Begin);
                        fullbuff = new byte[m_activeRecordLength * grabSize];
                        m_stream.Read(fullbuff, 0, m_activeRecordLength * grabSize);
                        buff = fullbuff;
                    }
                }
                return buff;
            }
        }
        internal Buffer.BufferItem GetBufferItem(int index)
        {
            return m_buff.GetIt(index);
        }
        public bool Contains(int key)
        {
            // Any non-null result from the derived Get counts as present, so this costs a full
            // lookup.
            return this.Get(key) != null;
        }
        public abstract FileItem Get(int key);
        
        public override string ToString()
        {
            return string.Format(PayloadLoader.GetString(50836), new object[] {m_destPath,this.Edition,this.Count,m_recordLength,m_useWinFileHandling });
        }
        public abstract FileStream CreateFile(string sourceDB, string destPath, string password);
        
    }
}
