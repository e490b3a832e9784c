/*
 * Reads fixed-length records from a file that begins with a 19-byte header holding a 10-character
 * ASCII edition string and a 32-bit record length. Open picks one of three access modes: it loads
 * the whole file into FileBytes, memory-maps the file behind a read-only view stream, or opens a
 * plain shared-read FileStream. ReadRecord turns a 1-based id into a byte offset past the header
 * and reads it from the loaded bytes, from a buffer item, or by seeking the stream. Subclasses
 * supply CreateFile and Get, which GetStaticStorage and Contains call, and Dispose releases the
 * stream and mapping.
 */
namespace SydaVan.Core.Indexes.File
{
    using System;
    using System.IO;
    using System.IO.MemoryMappedFiles;
    using System.Text;

    using SydaVan.Core.Indexes.Compression;

    public abstract class FileBase : IDisposable
    {
        public string Edition { get; set; }

        protected int m_recordLength;

        /// <summary>
        /// Header layout as read here: byte 0 is skipped, bytes 1 to 10 hold the edition as ASCII,
        /// and bytes 11 to 14 hold the record length as an Int32 in machine byte order; the last
        /// four bytes are not read by this class.
        /// </summary>
        protected const int m_headerLength = 19;

        // internal members
        protected bool m_memoryMapped;

        /// <summary>
        /// Checked first in both Open and ReadRecord, so it takes precedence over the other access
        /// modes.
        /// </summary>
        protected bool m_preloadAll;
        protected string m_destPath;

        /// <summary>
        /// Name given to the memory mapping; if creating it fails, Open tries to attach to an
        /// existing mapping of this name.
        /// </summary>
        protected string m_mapName;
        protected Stream m_stream;
        protected FileBase.Update m_updateMethod;
        protected MemoryMappedFile m_mmFile;

        /// <summary>
        /// Whole file, header included, filled only when preloading, which is why record offsets
        /// into it add m_headerLength.
        /// </summary>
        internal byte[] FileBytes;
        protected bool m_useBuffers;
        /// <summary>
        /// Stride ReadRecord uses for every offset; this class never assigns it, and it is kept
        /// apart from the header's m_recordLength.
        /// </summary>
        protected int m_activeRecordLength;
        protected Buffer m_buff;

        public long Count { get; set; }

        #region "Constructors / Destructors"

        /// <summary>
        /// Closes the stream before disposing the mapping; when there is no stream, the final check
        /// still disposes any remaining mapping.
        /// </summary>
        public void Dispose()
        {
            if (m_stream != null)
            {
                m_stream.Close();
                m_stream = null;
                if (m_mmFile != null)
                {
                    m_mmFile.Dispose();
                }

                m_mmFile = null;
                if (m_stream != null)
                {
                    m_stream.Dispose();
                }
            }

            if (m_mmFile != null)
            {
                m_mmFile.Dispose();
            }
        }

        #endregion "Constructors / Destructors"

        #region "Public Methods"

        public abstract FileStream CreateFile(string sourceDB, string destPath, string password);

        public abstract FileItem Get(int key);

        #endregion "Public Methods"

        #region "Protected Methods"

        protected bool Open(string filename)
        {
            byte[] header = default(byte[]);
            // A path that is already set wins over the argument, so filename is used only when no
            // destination was configured.
            if (string.IsNullOrEmpty(m_destPath))
            {
                this.m_destPath = filename;
            }

            if (File.Exists(m_destPath))
            {
                // Preload reads the header straight out of FileBytes and leaves m_stream null, so
                // the stream header read below is skipped.
                if (m_preloadAll)
                {
                    FileBytes = File.ReadAllBytes(m_destPath);
                    this.Edition = Encoding.ASCII.GetString(FileBytes, 1, 10);
                    this.m_recordLength = BitConverter.ToInt32(FileBytes, 11);
                }
                else if (m_memoryMapped)
                {
                    try
                    {
                        FileStream f = File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        // Capacity 0 maps the full file size, and leaveOpen true keeps f open when
                        // the mapping is disposed.
                        m_mmFile = MemoryMappedFile.CreateFromFile(f, m_mapName, 0L, MemoryMappedFileAccess.Read, null, HandleInheritability.None, true);
                        // Offset 0 and size 0 give a view over the whole mapping, so the header
                        // starts at position 0.
                        m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                    }
                    catch (IOException exx)
                    {
                        try
                        {
                            // After an IOException, this attaches to a mapping already created
                            // under m_mapName; if that also throws an IOException, a plain read
                            // stream is used.
                            m_mmFile = MemoryMappedFile.OpenExisting(m_mapName);
                            m_stream = m_mmFile.CreateViewStream(0, 0, MemoryMappedFileAccess.Read);
                        }
                        catch (IOException ex)
                        {
                            m_stream = File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                        }
                    }
                }
                else
                {
                    m_stream = File.Open(m_destPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }

                if (m_stream != null)
                {
                    header = new byte[m_headerLength];
                    // Reads from position 0 of the freshly opened stream and leaves it just past
                    // the header.
                    m_stream.Read(header, 0, m_headerLength);
                    this.Edition = Encoding.ASCII.GetString(header, 1, 10);
                    this.m_recordLength = BitConverter.ToInt32(header, 11);
                }

                // A missing file throws instead of returning false, so every return from this
                // method is true.
                return true;
            }

            throw new FileBaseNotPresentException("Passed path is not found to be available to read. Path:" + m_destPath);
        }

        public FileStream GetStaticStorage()
        {
            try
            {
                // Passing no source means this only opens an existing file at m_destPath and never
                // creates one.
                return GetStaticStorage(null, m_destPath, null);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// With no sourceDB, opens the existing file, loads Edition and m_recordLength from its
        /// header and returns the stream positioned after the header, which the caller must
        /// dispose; with a sourceDB, the subclass's CreateFile builds the file instead.
        /// </summary>
        protected FileStream GetStaticStorage(string sourceDB, string destPath, string password)
        {
            try
            {
                FileStream s = null;
                if (sourceDB == null)
                {
                    if (File.Exists(destPath))
                    {
                        s = new FileStream(destPath, FileMode.Open, FileAccess.Read);
                        byte[] header = new byte[m_headerLength];
                        s.Read(header, 0, m_headerLength);
                        this.Edition = Encoding.ASCII.GetString(header, 1, 10);
                        this.m_recordLength = BitConverter.ToInt32(header, 11);
                        return s;
                    }

                    throw new Exception("No database passed to create destination: " + destPath);
                }

                return this.CreateFile(sourceDB, destPath, password);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal byte[] CopyBytes(byte[] src, int offset, int recordLength)
        {
            byte[] dest = default(byte[]);
            try
            {
                dest = new byte[recordLength];
                // Array.Copy throws if offset plus recordLength runs past the end of src, so an id
                // beyond the loaded data fails here.
                Array.Copy(src, offset, dest, 0, recordLength);
                return dest;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal byte[] ReadRecord(int id)
        {
            // Zero base the id
            var dest = default(byte[]);
            try
            {
                if (this.m_preloadAll)
                {
                    // Ids are 1-based: with an 8-byte stride, id 3 starts at 19 + 2 * 8 = 35.
                    dest = CopyBytes(FileBytes, m_headerLength + (id - 1) * this.m_activeRecordLength, m_activeRecordLength);
                }
                else if (this.m_useBuffers)
                {
                    int offset = default(int);
                    var item = this.GetBufferItem(id);
                    // The offset is relative to the item's first id: if StartID is 101 and id is
                    // 103, the record starts at (103 - 101) * 8 = 16 with an 8-byte stride.
                    offset = (id - item.StartID) * this.m_activeRecordLength;

                    dest = CopyBytes(item.Buffer, offset, m_activeRecordLength);
                }
                else
                {
                    // Uses the same offset as the preload case, but reads through the stream, so
                    // it moves the shared stream position.
                    this.m_stream.Seek(m_headerLength + ((id - 1) * this.m_activeRecordLength), SeekOrigin.Begin);
                    dest = new byte[this.m_activeRecordLength];
                    this.m_stream.Read(dest, 0, this.m_activeRecordLength);
                }

                return dest;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        internal Buffer.BufferItem GetBufferItem(int k)
        {
            Buffer.BufferItem b = default(Buffer.BufferItem);
            try
            {
                // ReadRecord treats the returned item as holding id k, with records laid out from
                // its StartID.
                b = m_buff.Get(k);
                return b;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public bool Contains(int key)
        {
            bool result = default(bool);
            try
            {
                // Depends on the subclass's Get returning null for an absent key; exceptions from
                // Get pass through unchanged.
                result = this.Get(key) != null;
                return result;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        public override string ToString()
        {
            string str = default(string);
            try
            {
                // The Id label shows the Edition value.
                str = string.Format("Destination path: {0}, Id: {1}, Count: {2}, RecordLength: {3}, MemoryMapped: {4} ", m_destPath, this.Edition, this.Count, this.m_recordLength, this.m_memoryMapped);
                return str;
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// Thrown by Open when the resolved destination path does not exist.
        /// </summary>
        public class FileBaseNotPresentException : Exception
        {
            public FileBaseNotPresentException(string msg, Exception innerException = null)
                : base(msg, innerException)
            {
            }
        }

        /// <summary>
        /// Callback shape stored in m_updateMethod, taking a message and a record number.
        /// </summary>
        public delegate void Update(string msg, int record);

        #endregion "Protected Methods"
    }
}
