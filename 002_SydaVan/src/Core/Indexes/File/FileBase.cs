/*
 * Reads an index file of fixed-length records behind a 19-byte header holding an ASCII edition
 * string and a 64-bit record count. Open chooses how the file is reached: loaded whole into
 * FileBytes, through a read-only memory-mapped view, or through a plain shared-read stream.
 * ReadRecord then turns a 1-based record number into that record's bytes from whichever source is
 * active. Subclasses supply CreateFile and Get, and Contains relies on Get returning null for an
 * absent key.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Text;

namespace SydaVan.Core.Indexes.File
{
    public abstract class FileBase : IDisposable
    {        
        public delegate void Update(string msg, int record);
        
        protected int m_recordLength;
        /// <summary>
        /// Header layout as read below: byte 0 is skipped, bytes 1–10 are the edition and bytes
        /// 11–18 the count, so 1 + 10 + 8 = 19.
        /// </summary>
        protected const int m_headerLength = 19;
        protected bool m_memoryMapped;
        protected bool m_preloadAll;
        protected string m_destPath;
        protected string m_mapName;
        protected Stream m_stream;
        protected Update m_updateMethod;
        protected MemoryMappedFile m_mmFile;
        internal byte[] FileBytes;

        protected bool m_useBuffers;
        /// <summary>
        /// Every record offset is computed from this value, while m_recordLength is only reported
        /// by ToString.
        /// </summary>
        protected int m_activeRecordLength;
        protected Buffer m_buff;

        public string Edition { get; set; }
        public long Count { get; set; }

        public abstract FileStream CreateFile(string sourceDB, string destPath, string password);

        public FileStream GetStaticStorage()
        {
            return GetStaticStorage(null, m_destPath, null);
        }

        /// <summary>
        /// A non-null sourceDB hands the work to CreateFile and the header is not read here.
        /// Otherwise the file must already exist, and reading the header leaves the stream at byte
        /// 19, the first record. The public overload always passes null, so it only opens.
        /// </summary>
        protected FileStream GetStaticStorage(string sourceDB, string destPath, string password)
        {
            FileStream fs;
            if (sourceDB != null)
            {
                fs = CreateFile(sourceDB, destPath, password);
                return fs;
            }
            if (!System.IO.File.Exists(destPath))
            {
                throw new Exception(string.Format(SydaVan.Resources.Strings.Error_indexfileNotPresentGenerating, destPath));
            }
            byte[] buf = new byte[m_headerLength];

            fs = System.IO.File.Open(destPath, FileMode.Open, FileAccess.Read);
            fs.Read(buf, 0, m_headerLength);
            Edition = Encoding.ASCII.GetString(buf, 1, 10);
            Count = BitConverter.ToInt64(buf, 11);
            return fs;
        }

        public override string ToString()
        {
            return string.Format(SydaVan.Resources.Strings.Path__0__RecordCount__1__RecordLength__2__MemoryMapped__3_, m_destPath, this.Edition, this.Count, m_recordLength, m_memoryMapped.ToString());
        }

        public bool Contains(Int32 key)
        {
            return this.Get(key) != null;
        }

        public abstract FileItem Get(Int32 key);

        /// <summary>
        /// Closes the view stream before disposing the map it may be reading from; calling this
        /// twice is harmless because both fields are nulled.
        /// </summary>
        public void Dispose()
        {
            if (m_stream != null)
            {
                m_stream.Close();
                m_stream = null;
            }
            if (m_mmFile != null)
            {
                m_mmFile.Dispose();
            }
            m_mmFile = null;
        }

        public class FileBaseNotPresentException : Exception
        {
            public FileBaseNotPresentException(string msg, Exception innerException = null) : base(msg, innerException)
            {

            }

        }
        /// <summary>
        /// Opens an existing indexfile 
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>

        protected bool Open(string filename)
        {
            byte[] buf = null;
            // A path already set takes precedence over the argument.
            if (string.IsNullOrEmpty(m_destPath))
            {
                m_destPath = filename;
            }
            if (!System.IO.File.Exists(m_destPath))
            {
                throw new FileBaseNotPresentException(string.Format(SydaVan.Resources.Strings.Error_indexfileNotPresent, m_destPath));
            }
            if (m_preloadAll)
            {
                // In preload mode m_stream stays null, so the header block further down is skipped
                // and the header is taken from the array.
                FileBytes = System.IO.File.ReadAllBytes(m_destPath);
                Edition = Encoding.ASCII.GetString(FileBytes, 1, 10);
                Count = BitConverter.ToInt64(FileBytes, 11);
            }
            else
            {
                if (m_memoryMapped)
                {
                    // Memory mapped file open try to open for read
                    try
                    {
                        FileStream fileStream = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        // Capacity 0 maps the whole file, and naming the map with m_mapName lets
                        // another instance attach to it by name.
                        m_mmFile = MemoryMappedFile.CreateFromFile(fileStream, m_mapName, 0, MemoryMappedFileAccess.Read, null, HandleInheritability.None, true);
                        m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                    }
                    catch (IOException)
                    {
                        //Failed to open a second one whilst the first is open
                        try
                        {
                            // If creating the map raised an IOException, this attaches to an
                            // existing map of that name, and if that also fails it falls back to
                            // an ordinary stream.
                            m_mmFile = MemoryMappedFile.OpenExisting(m_mapName);
                            m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                        }
                        catch (IOException)
                        {
                            m_stream = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                    }
                }
                else
                {
                    // Not a memory mapped file
                    m_stream = System.IO.File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
            }
            // Runs for both the mapped view and the plain stream, leaving either one positioned
            // just past the header.
            if (m_stream != null)
            {
                buf = new byte[m_headerLength];
                m_stream.Read(buf, 0, m_headerLength);
                Edition = Encoding.ASCII.GetString(buf, 1, 10);
                Count = BitConverter.ToInt64(buf, 11);
            }
            return true;
        }

        internal byte[] ReadRecord(int a)
        {
            byte[] rec;
            if (this.m_preloadAll)
            {
                // Records are numbered from 1: with records of 12 bytes, record 3 starts at 19 + 2
                // × 12 = 43.
                rec = SliceBytes(FileBytes, m_headerLength + (a - 1) * this.m_activeRecordLength, m_activeRecordLength);
            }
            else
            {
                if (this.m_useBuffers)
                {
                    Buffer.BufferItem bfi = GetBufferItem(a);
                    // StartID is the record number at the start of the item's buffer, so record
                    // 105 in a buffer starting at 100 with 12-byte records sits at offset 5 × 12 =
                    // 60.
                    int offset = (a - bfi.StartID) * this.m_activeRecordLength;
                    rec = SliceBytes(bfi.Buffer, offset, this.m_activeRecordLength);
                }
                else
                {
                    byte[] buf = new byte[this.m_activeRecordLength];
                    // Seeks before every read because the stream position is shared and left
                    // wherever the previous read ended.
                    m_stream.Seek(m_headerLength + (a - 1) * this.m_activeRecordLength, SeekOrigin.Begin);
                    m_stream.Read(buf, 0, this.m_activeRecordLength);
                    rec = buf;
                }
            }
            return rec;
        }

        /// <summary>
        /// Get the record requested
        /// </summary>
        /// <returns></returns>
        internal Buffer.BufferItem GetBufferItem(int a)
        {
            return m_buff.Add(a);
        }

        internal byte[] SliceBytes(byte[] s, int start, int len)
        {
            byte[] ret;
            // Copies len bytes into a new array; Array.Copy throws if start + len runs past the
            // end of s.
            Array.Copy(s, start, ret = new byte[len], 0, len);
            return ret;
        }
    }
}
