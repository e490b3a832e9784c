// Stand-in for SevenZipSharp's SevenZip.SevenZipExtractor (native 7z library, no usable package), handed to the
// SharpCompress package, whose ArchiveFactory detects the format (7z, zip, rar, tar...) by itself.
using System;
using SharpCompress.Archives;
using SharpCompress.Common;

namespace SevenZip
{
    public class SevenZipExtractor : IDisposable
    {
        private readonly IArchive archive;

        public SevenZipExtractor(string archiveFullName)
        {
            archive = ArchiveFactory.Open(archiveFullName);
        }

        public void ExtractArchive(string directory)
        {
            foreach (var entry in archive.Entries)
            {
                if (!entry.IsDirectory)
                    entry.WriteToDirectory(directory, new ExtractionOptions { ExtractFullPath = true, Overwrite = true });
            }
        }

        public void Dispose()
        {
            archive.Dispose();
        }
    }
}
