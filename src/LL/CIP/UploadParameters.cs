/*
 * Holds a directory and a file name as plain settable strings with no checks, so either may be
 * null or empty.
 */
namespace SydaVan.LL.CIP
{
    public class UploadParameters
    {
        private string _cipDirectory, _fileName;

        public string CipDirectory
        {
            get { return _cipDirectory; }
            set { _cipDirectory = value; }
        }

        public string FileName
        {
            get { return _fileName; }
            set { _fileName = value; }
        }
    }
}
