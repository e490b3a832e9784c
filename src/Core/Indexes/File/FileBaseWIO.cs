/*
 * Reads fixed-length record files that start with a 19-byte header, where records are addressed by
 * 1-based ID. Open chooses one access mode, in this order: the whole file preloaded into
 * FileBytes, the page-buffered Win32 reader, a memory-mapped view, or a plain read-only stream.
 * Every mode except the Win32 one fills Edition and Count from the file's header bytes, and the
 * Win32 mode takes them from ByteBuf. GetBytesAtID turns an ID range into a byte offset and reads
 * it through the chosen mode. Subclasses must set m_activeRecordLength and the mode fields before
 * calling Init, and must implement CreateFile and Get, which Contains relies on.
 */
using System;
using System.IO.MemoryMappedFiles;
using System.Text;
using System.IO;
using System.Linq;
using System.Threading;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.PAF;
using SydaVan.LL.SortMessages;
using SydaVan.Core.Indexes.File;

namespace SydaVan.Core.Indexes.File
{
    public abstract class FileBaseWIO 
    :IDisposable
    {
        /// <summary>
        /// Header layout: a leading byte, a 10-byte ASCII edition at offset 1 and an Int64 record
        /// count at offset 11, so record 1 begins at offset 19.
        /// </summary>
        protected const int m_headerLength=19;
        protected bool m_memoryMapped;
        protected byte[] ByteBuf;
        protected bool m_preloadAll;
        protected string m_destPath;
        protected System.IO.Stream m_stream;
        private string m_fileName;
        public class FileBaseNotPresentException : Exception
        {
            public FileBaseNotPresentException(string msg,Exception innerException = null) : base(msg,innerException) { }
        }
        public abstract System.IO.FileStream CreateFile(string sourceDB, string destPath, string password);
        public abstract FileItem Get(int key);
        public string Edition { get; set; }
        public long Count { get; set; }
        #region children to implement
        /// <summary>
        /// Only ToString reads this here; all offset math uses m_activeRecordLength instead.
        /// </summary>
        protected int m_recordLength = 4;
        protected string m_mapName = "";
        /// <summary>
        /// True by default, so Open takes the Win32 path unless a subclass clears this before Init.
        /// </summary>
        protected bool m_useWinFileHandling=true;
        protected Win32FileIO.WinFileIO m_io = null;
        public delegate void Update(string msg,int record);
        protected Update m_updateMethod=null;
        protected MemoryMappedFile m_mmFile = null;
        internal byte[] FileBytes = null;
        /// <summary>
        /// Bytes per record for every offset calculation; it stays 0 unless a subclass sets it, and
        /// ThreadEntry divides by it.
        /// </summary>
        protected int m_activeRecordLength = 0;
        protected Buffer m_buff = null;

        /// <summary>
        /// The body is empty, so every argument is ignored and all fields keep their declared
        /// defaults until a subclass assigns them.
        /// </summary>
        public FileBaseWIO(string SourceDB,string DestPath,string password, bool sql = false)
        {
        }


        #endregion

        /// <summary>
        /// Static, so one lock covers every instance and keeps each seek paired with its read in
        /// GetBytesAtID.
        /// </summary>
        protected static object thisLock = new object();

        /// <summary>
        /// Releases the Win32 reader, the stream and the memory map, and nulls the stream and map
        /// so their checks are skipped if Dispose runs again.
        /// </summary>
        public void Dispose()
        {
            if (m_io != null)
            {
                Win32FileIO.PageBufferedWinFileIO.DisposeOff(m_io);
            }
            if (m_stream != null)
            {
                m_stream.Close();
            }
            m_stream = null;
            if (m_mmFile != null) { m_mmFile.Dispose(); }
            m_mmFile = null;
        }
        /// <summary>
        /// for universal reasons, returns bool or throws. 
        /// intended to read a page from disk INTO BUFFER in which case fails to open if not present.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        protected bool Init(string filename, bool preloadAll)
        {
            // Stored before Open, because Open tests this flag before any other mode.
            m_preloadAll = preloadAll;
            return Open(filename);
        }

        /// <summary>
        /// Reopens using whatever mode fields are already set, without changing m_preloadAll.
        /// </summary>
        protected bool Reset(string filename) => Open(filename);

        protected bool Open(String filename)
        {
            m_fileName = filename;

            // With no destination set, the file name is also the path, so a later
            // GetStaticStorage() opens the same file.
            if (String.IsNullOrEmpty(m_destPath))
            {
                m_destPath = filename;
            }
            if (!System.IO.File.Exists(m_destPath))
            {
                throw new FileBaseNotPresentException(String.Format("Database with filename {0} not found, check if it exists.", m_destPath));
            }
            // Preload wins over every other mode, and it reads the header straight out of the
            // loaded array, so no stream or handle is kept.
            if (m_preloadAll)
            {
                FileBytes = System.IO.File.ReadAllBytes(m_destPath);
                Edition = Encoding.ASCII.GetString(FileBytes, 1, 10);
                Count = BitConverter.ToInt64(FileBytes, 11);
                return true;
            }

            if (m_useWinFileHandling)
            {
                m_io = Win32FileIO.PageBufferedWinFileIO.ReadForSort(ByteBuf);
                // Sizing uses filename, while the existence check above used m_destPath; these
                // differ only when a destination path was set beforehand.
                Win32FileIO.PageBufferedWinFileIO.Size(m_io, filename);
                if (m_io != null)
                {
                    // Moves past the header so the next read starts at record 1; Edition and Count
                    // come from ByteBuf, which the subclass supplies.
                    Win32FileIO.PageBufferedWinFileIO.Seek(m_io, m_headerLength);
                    Edition = Encoding.ASCII.GetString(ByteBuf, 1, 10);
                    Count = BitConverter.ToInt64(ByteBuf, 11);
                }
                return true;
            }
            if (m_memoryMapped)
            {
                try
                {
                    var f = System.IO.File.Open(m_destPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
                    // The map is created under m_mapName so that a later Open in the same process
                    // can attach to it by name in the catch below.
                    m_mmFile = MemoryMappedFile.CreateFromFile(f,m_mapName, 0, MemoryMappedFileAccess.Read, null, HandleInheritability.None, true); 
                    m_stream =m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                }
                catch (IOException)
                { //File has already been opened by other streams in memory and cannot be imported
                    try
                    {
                        // Fallback order: first attach to an existing map of this name, and if
                        // that also fails, read the file through an ordinary shared-read stream.
                        m_mmFile = MemoryMappedFile.OpenExisting(m_mapName);
                        m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                    }
                    catch(IOException)
                    { //File has already been opened by other processes on disk and cannot be memory mapped
                        m_stream = System.IO.File.Open(m_destPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
                    }
                }
                if (m_stream != null)
                {
                    byte[] bytes = new byte[m_headerLength];
                    // One read of m_headerLength bytes leaves the stream positioned at record 1.
                    m_stream.Read(bytes, 0, m_headerLength);
                    Edition = Encoding.ASCII.GetString(bytes, 1, 10);
                    Count = BitConverter.ToInt64(bytes, 11);
                }
                return true;
            }
            m_stream = System.IO.File.Open(m_destPath, FileMode.Open, System.IO.FileAccess.Read, FileShare.Read);
            if (m_stream != null)
            {
                var bytes = new byte[m_headerLength];
                    m_stream.Read(bytes, 0, m_headerLength);
                    Edition = Encoding.ASCII.GetString(bytes, 1, 10);
                    Count = BitConverter.ToInt64(bytes, 11);
            }
            return true;
        }
        public void PreloadToCache()
        {
            Thread preloadThread = new Thread(new ThreadStart(ThreadEntry));
            preloadThread.Start();
        }

 
        private void ThreadEntry()
        {
            const int packageSize=100000;//records at a time
            // The cast applies to the byte count before dividing, e.g. a 1,000,019-byte file with
            // 10-byte records gives (1,000,019 − 19) / 10 = 100,000 records.
            int j = (int)(new System.IO.FileInfo(m_fileName).Length - m_headerLength) / m_activeRecordLength;
            int count = 0;
            byte[] bytes = new byte[m_activeRecordLength * packageSize];
            var win32FileIO = Win32FileIO.PageBufferedWinFileIO.ReadForSort(bytes);
            Win32FileIO.PageBufferedWinFileIO.Size(win32FileIO, m_fileName);
            
            // Only whole packages are read: with 250,000 records, 250,000 / 100,000 = 2
            // iterations, and each one reads one package into a separate buffer that is then
            // discarded.
            while(count<(j/ packageSize))
            {
                count++;
                Win32FileIO.PageBufferedWinFileIO.ReadPage(win32FileIO, m_activeRecordLength * packageSize);
            }
            Win32FileIO.PageBufferedWinFileIO.Close(win32FileIO);
            Win32FileIO.PageBufferedWinFileIO.DisposeOff(win32FileIO);
            
            win32FileIO = null;
        }
        public System.IO.FileStream GetStaticStorage()
        {
            return GetStaticStorage(null, m_destPath, null);
        }
        protected System.IO.FileStream GetStaticStorage(string sourceDB, string destPath, string password)
        {
            System.IO.FileStream r = null;
            // A non-null source database sends the call to the subclass's CreateFile, which builds
            // the file; otherwise the existing file is opened read-only.
            if (sourceDB != null)
            {
                return CreateFile(sourceDB, destPath, password);
            }
            if (!System.IO.File.Exists(destPath))
            {
                throw new Exception("No File : " + destPath);
            }
            r = System.IO.File.Open(destPath, FileMode.Open, System.IO.FileAccess.Read);
            var bytes = new byte[m_headerLength];
            // The returned stream is left positioned just after the header.
            r.Read(bytes, 0, m_headerLength);
            Edition = Encoding.ASCII.GetString(bytes, 1, 10);
            Count = BitConverter.ToInt64(bytes, 11);
            return r;
        }

        internal byte[] CopyBytes(byte[] b, int start, int length)
        {
            var a = new byte[length];
            System.Buffer.BlockCopy(b, start, a, 0, length);
            return a;
        }


        /// <summary>
        /// eID of -1 means one record. For example, sID 3 and eID 5 with 4-byte records give count
        /// 3, offset 19 + 2·4 = 27 and length 12.
        /// </summary>
        protected internal byte[] GetBytesAtID(int sID, int eID=-1)
        {
            byte[] bytes=null;

            if(eID==-1)
            {
                eID = sID;
            }
            int count = eID - sID + 1;
            if (m_preloadAll)
            {
                // No lock is needed here because this path only copies from the in-memory array;
                // CopyBytes throws if the range runs past the end of FileBytes.
                return CopyBytes(FileBytes, m_headerLength + ((sID - 1) * m_activeRecordLength), (m_activeRecordLength * count));
            }
            lock (thisLock)
            {
                byte[] buf = null;
                // The Win32 reader supplies its own buffer through buf, while the stream path
                // allocates exactly count records.
                if (m_useWinFileHandling)
                {
                    Win32FileIO.PageBufferedWinFileIO.Seek(m_io, m_headerLength + ((sID - 1) * m_activeRecordLength));
                    Win32FileIO.PageBufferedWinFileIO.Read(m_io, m_activeRecordLength * count, ref buf);
                    bytes = buf;
                }
                else
                {
                    m_stream.Seek(m_headerLength + ((sID - 1) * m_activeRecordLength), System.IO.SeekOrigin.Begin);
                    buf = new byte[m_activeRecordLength * count];
                    m_stream.Read(buf, 0, m_activeRecordLength * count);
                    bytes = buf;
                }
            }
            return bytes;
        }
        internal Buffer.BufferItem GetBufferItem(int index)
        {
            return m_buff.Get(index);
        }
        /// <summary>
        /// Relies on the subclass's Get returning null for a key that is not present.
        /// </summary>
        public bool Contains(int key)
        {
            var t = this.Get(key);
            return t!=null;
        }

        public override string ToString()
        {
            // The format string shows path, count, edition and m_recordLength.
            return string.Format("Database {0} with {1} records and {2} as UseDatabase Flag actUsingDataBase:{3} ", m_destPath, Count, Edition, m_recordLength, m_useWinFileHandling);
        }
    }
}
