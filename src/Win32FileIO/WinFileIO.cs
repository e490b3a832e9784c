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

namespace Win32FileIO
{
    /// <summary>
    /// Forwarders for the calls in FileBaseWIO, each to the WinFileIO member it stands for.
    /// </summary>
    internal static class PageBufferedWinFileIO
    {
        public static WinFileIO ReadForSort(byte[] buffer) => new WinFileIO(buffer);
        public static void Size(WinFileIO io, string fileName) => io.OpenExisting(fileName);
        public static void Seek(WinFileIO io, long position) => io.SetPosition(position);
        public static int Read(WinFileIO io, int count, ref byte[] buffer) => io.ReadBytes(count, ref buffer);
        public static int ReadPage(WinFileIO io, int count) => io.ReadBytes(count);
        public static void Close(WinFileIO io) => io.Close();
        public static bool DisposeOff(WinFileIO io) => io.Dispose();
    }
}
