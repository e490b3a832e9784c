/*
 * Carries the parameters for one HTTP download: the source Uri, a temporary file path, a final
 * directory and an integer size. The constructor sets all four together, and each can be read or
 * replaced afterwards through a plain get/set property. No member checks or changes a value, so
 * callers get back exactly what they stored.
 */
using System;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class HttpDownloaderArgs
    {
        private Uri SourceUriField;

        private int SizeField;

        /// <summary>
        /// Starts as an empty string, but the constructor overwrites it with whatever destFinalDir
        /// is passed, null included.
        /// </summary>
        private string DestFinalDirField = "";

        private string DestTempFileField = "";

        /// <summary>
        /// Size is stored as given with no range check. The two paths go through their setters
        /// while the Uri and size go straight into fields, which has the same effect since the
        /// setters only assign.
        /// </summary>
        public HttpDownloaderArgs(Uri source, string destTemp, string destFinalDir, int size)
        {
            this.SourceUriField = source;
            this.DestTempFile = destTemp;
            this.DestFinalDir = destFinalDir;
            this.SizeField = size;
        }

        /// <summary>
        /// Καθορίζει το τελικό dir 
        /// </summary>
        public string DestFinalDir
        {
            get
            {
                return this.DestFinalDirField;
            }

            set
            {
                this.DestFinalDirField = value;
            }
        }

        /// <summary>
        /// Καθορίζει το source Uri 
        /// </summary>
        public Uri SourceUri
        {
            get
            {
                return this.SourceUriField;
            }

            set
            {
                this.SourceUriField = value;
            }
        }

        /// <summary>
        /// Καθορίζει το temporary αρχείο που περιλάμβάνει όνομα και κατάλογο 
        /// </summary>
        public string DestTempFile
        {
            get
            {
                return this.DestTempFileField;
            }

            set
            {
                this.DestTempFileField = value;
            }
        }

        /// <summary>
        /// Καθορίζει το μέγεθος της ενημέρωσης 
        /// </summary>
        public int Size
        {
            get
            {
                return this.SizeField;
            }

            set
            {
                this.SizeField = value;
            }
        }
    }
}
