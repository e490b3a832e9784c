/*
 * Holds the paths and size handed to LocalDownloader as its worker argument. OnDoWork reads
 * SourceFile and DestFinalDir from it.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class LocalDownloaderArgs
    {
        string _destFinalDir = "";
        string _sourceFile;
        string _destTempFile = "";
        int _size = 0;

        /// <summary>
        /// The parameters run in the order source file, temp file, final folder, size, which
        /// differs from the order of the fields and properties.
        /// </summary>
        public LocalDownloaderArgs(string sourcefile, string destTemp, string destFinalDir, int size)
        {
            _sourceFile = sourcefile;
            _size = size;
            _destFinalDir = destFinalDir;
            _destTempFile = destTemp;
        }

        public string DestFinalDir { get => _destFinalDir; set => _destFinalDir = value; }
        public string SourceFile { get => _sourceFile; set => _sourceFile = value; }
        /// <summary>
        /// The downloader moves or extracts into DestFinalDir; this value is only kept.
        /// </summary>
        public string DestTempFile { get => _destTempFile; set => _destTempFile = value; }
        public int Size { get => _size; set => _size = value; }
    }
}
