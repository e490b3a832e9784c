/*
 * Writes CIP SQLite data for each unmatched file into one per-run file at directory + separator +
 * prefix + id, then uploads that file once it exceeds CIPUploader.FiveMegaBytes and deletes it
 * when the upload succeeds. PerformCustomerImprovementProgram runs the steps in order:
 * WriteCipSqliteFiles for every list entry, then IsCipFileLargerThanFiveMb, then
 * CreatePortableDBandUpload. Each helper rebuilds the path from the same prefix and Guid, so they
 * only reach the same file when given identical arguments. Progress and upload failures are
 * reported through the message and warning delegates, not returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SydaVan.LL.SQLite;

namespace SydaVan.LL.CIP
{
    public class CIPUtils
    {
        public void PerformCustomerImprovementProgram(AuditDelegate message, AuditDelegate warning, string username, string pwd, string url, string cipDirectory, Guid id, string filePrefix, List<string> unMatchedFiles, string[] resourceInfo)
        {
            int count = 0;
            // A null list throws here. An empty list writes nothing, but the size check below
            // still runs, so a large file left by an earlier call can still be uploaded.
            while (count < unMatchedFiles.Count())
            {
                message(string.Format(StringTable.Lookup(46777), SizeConverter.Convert(unMatchedFiles[count])));
                WriteCipSqliteFiles(filePrefix, cipDirectory, id, unMatchedFiles[count], resourceInfo);
                count++;
            }

            if (IsCipFileLargerThanFiveMb(cipDirectory, id, filePrefix))
            {
                message(string.Format(StringTable.Lookup(46667)));
                try
                {
                    //create the portable db's and try and upload
                    CreatePortableDBandUpload(cipDirectory, id, filePrefix, url, username, pwd);
                }
                catch (Exception e)
                {
                    // Only exceptions from the upload stage are caught, and only their outer
                    // message is appended to the warning text; failures while writing files above
                    // reach the caller.
                    warning(StringTable.Lookup(46690) + e.Message);
                }
            }
        }

        private void WriteCipSqliteFiles(string filePrefix, string cipDirectory, Guid id, string fileName, string[] resourceInfo)
        {
            CIPWriter writer = new CIPWriter();
            // Guid.ToString() gives the hyphenated 36-character form with no extension added, so
            // prefix "SwiftSort" yields a name like SwiftSort followed directly by the Guid text.
            string path = cipDirectory + Path.DirectorySeparatorChar + filePrefix + id.ToString();
            // resourceInfo must hold at least nine entries. A prefix that matches neither branch
            // writes nothing.
            if (filePrefix.StartsWith("SwiftSort"))
            {
                writer.SwiftCountryCheck(path, fileName, 9, resourceInfo[0], resourceInfo[1], resourceInfo[2], resourceInfo[3], resourceInfo[4], resourceInfo[5], resourceInfo[6], resourceInfo[7], resourceInfo[8]);
            }
            else if (filePrefix.StartsWith("SwiftCountryCheck"))
            {
                writer.SwiftcodeCheck(path, fileName, resourceInfo[0], resourceInfo[1], resourceInfo[2], resourceInfo[3], resourceInfo[4], resourceInfo[5], resourceInfo[6], resourceInfo[7], resourceInfo[8]);
            }
        }

        private bool IsCipFileLargerThanFiveMb(string cipDirectory, Guid id, string filePrefix)
        {
            var info = new FileInfo(cipDirectory + Path.DirectorySeparatorChar + filePrefix + id.ToString());
            // A missing file counts as not large, and the length must be strictly greater than the
            // limit.
            return info.Exists && info.Length > CIPUploader.FiveMegaBytes;
        }

        private void CreatePortableDBandUpload(string cipDirectory, Guid id, string filePrefix, string url, string username, string pwd)
        {
            CIPUploader uploader = new CIPUploader();
            if (filePrefix.StartsWith("SwiftCountryCheck"))
            {
                SQLiteWriter sqliteWriter = new SQLiteWriter("");
                sqliteWriter.Open(cipDirectory + Path.DirectorySeparatorChar + filePrefix + id.ToString());
                sqliteWriter.Close();
            }
            // The file is deleted only when the uploader returns true; otherwise it stays on disk
            // and a later call finds it again.
            if (uploader.UploadCipFile(cipDirectory + Path.DirectorySeparatorChar, filePrefix + id.ToString(), url, filePrefix, username, pwd))
            {
                File.Delete(cipDirectory + Path.DirectorySeparatorChar + filePrefix + id.ToString());
            }
        }
    }

    public class UploadParameters 
    {
        private string _CipDirectory;
        private string _FileName;

        public string CipDirectory
        {
            get
            {
                return _CipDirectory;
            }
            set
            {
                _CipDirectory = value;
            }
        }
        public string FileName
        {
            get
            {
                return _FileName;
            }
            set
            {
                _FileName = value;
            }
        }
    }
}
