using System;
using System.IO;

namespace Win32FileIO
{
    /// <summary>
    /// Reads a file in blocks into a caller's buffer. The original read through kernel32 handles;
    /// this one reads through a FileStream so that it runs on any host.
    /// </summary>
    public class WinFileIO
    {
        private readonly byte[] buffer;
        private FileStream stream;

        public WinFileIO(byte[] buffer)
        {
            this.buffer = buffer;
        }

        public void OpenExisting(string fileName)
        {
            stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        public void SetPosition(long position)
        {
            stream.Position = position;
        }

        public int ReadBytes(int count)
        {
            byte[] b = buffer;
            return ReadBytes(count, ref b);
        }

        public int ReadBytes(int count, ref byte[] target)
        {
            int read = 0, n;
            while (read < count && (n = stream.Read(target, read, count - read)) > 0)
                read += n;
            return read;
        }

        public int InitializeBuffer(int count)
        {
            return ReadBytes(count);
        }

        public void Close()
        {
            if (stream != null) stream.Dispose();
            stream = null;
        }

        public bool Dispose()
        {
            Close();
            return true;
        }
    }
}
