using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SydaVan.LL.SQLite;
using SydaVan.LL.Utilities;
using SydaVan.Core.PAF;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.LL.CIP
{
    public class CIPUtils
    {
        public void PerformCustomerImprovementProgram(AuditDelegate message, AuditDelegate warning
            , string username, string pwd, string url
            , string cipDirectory, Guid id
            , string filePrefix, List<string> unMatchedFiles, string[] resourceInfo)
        {
            //* if there are unmatched files use the file format to load those into their own CIPWriter
            var i = 0;
            // Each unmatched file is appended to the same data store, named from the directory,
            // prefix and id, before the size check below reads it.
            while (i < unMatchedFiles.Count())
            {
                message(string.Format("Uploading unmatched file {0}", Path.GetFileName(unMatchedFiles[i])));
                // The prefix selects which writer call is used; a prefix other than "File" or
                // "Index" writes nothing for that file.
                UploadCIPData(filePrefix, cipDirectory, id, unMatchedFiles[i], resourceInfo);
                i++;
            }
            // upload once enough data has been collected
            if (UploadExists(cipDirectory, id, filePrefix))
            {
                message("Uploading");
                try
                {
                    // Any failure in conversion or upload is reported as a warning, so the run
                    // carries on and the store stays on disk.
                    uploadCIPLibrariesAndTermsFilethenDeleteAllFilesInDirectInDirectory(cipDirectory, id, filePrefix, url, username, pwd);
                }
                catch (Exception ex)
                {
                    warning(string.Concat("Error uploading CIP data ", ex.Message));
                }
            }
        }

        /// <summary>
        /// resourceInfo must hold at least nine entries, because indexes zero to eight are read for
        /// either prefix.
        /// </summary>
        private void UploadCIPData(string filePrefix, string cipDirectory, Guid id, string unMatchedFile, string[] resourceInfo)
        {
            var cipWriter = new CIPWriter();
            // Example: directory "C:\cip", prefix "Index" and an id give "C:\cip\Index" followed
            // by the id, with no extension.
            var filename = string.Concat(cipDirectory, Path.DirectorySeparatorChar, filePrefix, id);
            if (filePrefix.Equals("File"))
            {
                cipWriter.AddCIPDataToDb(filename, unMatchedFile, 9, resourceInfo[0], resourceInfo[1], resourceInfo[2],
                                           resourceInfo[3], resourceInfo[4], resourceInfo[5], resourceInfo[6],
                                           resourceInfo[7], resourceInfo[8]);
            }
            else if (filePrefix.Equals("Index"))
            {
                cipWriter.WriteNamePipeFile(filename, unMatchedFile, resourceInfo[0],
                                                 resourceInfo[1],
                                                 resourceInfo[2],
                                                 resourceInfo[3],
                                                 resourceInfo[4],
                                                 resourceInfo[5],
                                                 resourceInfo[6],
                                                 resourceInfo[7],
                                                 resourceInfo[8]);
            }
        }

        /// <summary>Checks to see if the collected data is large enough to upload</summary>
        /// <returns>
        ///     <c>true</c>
        ///     if the data file in the specified cip directory is larger than five megabytes; otherwise,
        ///     <c>false</c>
        ///     .
        /// </returns>
        private bool UploadExists(string cipDirectory, Guid id, string filePrefix)
        {
            // A missing store, for instance when the prefix matched neither writer, is not
            // uploaded.
            var info = new FileInfo(string.Concat(cipDirectory, Path.DirectorySeparatorChar, filePrefix, id));
            if (!info.Exists)
                return false;
            var size = info.Length;

            // The comparison is strict, so a store of exactly the threshold size is not uploaded
            // yet.
            return size > CIPUploader.FiveMegaBytes;
        }

        private void uploadCIPLibrariesAndTermsFilethenDeleteAllFilesInDirectInDirectory(string cipDirectory, Guid id, string filePrefix, string url, string username, string pwd)
        {
            var uploader = new CIPUploader();
            // Only the "File" prefix has its store turned into a value file before upload; "Index"
            // stores are sent as they are.
            var flatToSqlite = filePrefix.Equals("File");
            if (flatToSqlite)
            {
                var sqliteWriter = new SQLiteWriter("");
                sqliteWriter.CreateValueFile(string.Concat(cipDirectory, Path.DirectorySeparatorChar, filePrefix, id));
            }

            // if the upload fails we hold on to the file for subsequent upload attempts
            if (!uploader.UploadIt(string.Concat(cipDirectory, Path.DirectorySeparatorChar), string.Concat(filePrefix, id), url, filePrefix, username, pwd))
                return;

            // delete the uploaded file now. 
            File.Delete(string.Concat(cipDirectory, Path.DirectorySeparatorChar, filePrefix, id));
        }
    }
}
