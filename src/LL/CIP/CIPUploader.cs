/*
 * Uploads a local file to a remote location, either over FTP or as an HTTP PUT with a WebDAV
 * header, and records each HTTP attempt in log files. UploadIt builds a unique destination from a
 * folder, an optional prefix and a new GUID, then hands off to UploadWebDavFile. That method sends
 * the whole file in one request, logs the server's status, and confirms the result through
 * VerifyUpload's HEAD request. Errors in the HTTP path are caught, written to an error log and
 * returned as false.
 */
using System;
using System.IO;
using System.Net;

using SydaVan.LL.Logger;
using SydaVan.LL.Utilities;

namespace SydaVan.LL.CIP
{
    public class CIPUploader
    {
        /// <summary>
        /// 5 × 1024 × 1024 bytes.
        /// </summary>
        public static int FiveMegaBytes = 5242880;
        private static string userName = "<CIP_USER_NAME>";
        private static string pwd = "<CIP_PASSWORD>";

        /// <summary>
        /// Reads the entire file into memory and sends it in binary, passive mode with the
        /// class-level credentials.
        /// </summary>
        public void UploadFtpFile(string fileName, string destination)
        {
            try
            {
                FtpWebRequest request;

                FileInfo file = new FileInfo(fileName);

                request = (FtpWebRequest)FtpWebRequest.Create(destination);

                request.Method = WebRequestMethods.Ftp.UploadFile;
                request.UseBinary = true;
                request.UsePassive = true;
                request.KeepAlive = true;
                request.Credentials = new NetworkCredential(userName, pwd);

                using (FileStream fileStream = new FileInfo(fileName).OpenRead())
                {
                    byte[] byteArray = new byte[fileStream.Length];

                    fileStream.Read(byteArray, 0, byteArray.Length);
                    fileStream.Close();

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();

                        requestStream.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// The userName and pwd parameters hide the static fields of the same names, so this path
        /// uses the caller's credentials.
        /// </summary>
        public bool UploadWebDavFile(string fileName, string destination, string userName, string pwd)
        {
            bool ok = true;

            try
            {
                destination = System.IO.Path.Combine(destination, "");

                HttpWebRequest request;

                request = (HttpWebRequest)WebRequest.Create(destination);
                request.Method = "PUT";
                request.UseDefaultCredentials = true;
                request.KeepAlive = true;
                // Translate: F is the WebDAV header asking the server not to process the target
                // resource as a script.
                request.Headers["Translate"] = "F";
                request.Credentials = new NetworkCredential(userName, pwd);

                FileInfo file = new FileInfo(fileName);

                long fileSize = file.Length;
                request.ContentLength = fileSize;

                using (FileStream fs = new FileInfo(fileName).OpenRead())
                {
                    byte[] byteArray = new byte[fs.Length];

                    request.ContentLength = byteArray.Length;

                    fs.Read(byteArray, 0, byteArray.Length);
                    fs.Close();

                    using (Stream requestStream = request.GetRequestStream())
                    {
                        requestStream.Write(byteArray, 0, byteArray.Length);
                        requestStream.Close();
                        requestStream.Dispose();
                    }
                }

                // GetResponse throws a WebException for error statuses, so reaching the log call
                // means the PUT was accepted. Otherwise the catch logs the exception message
                // instead.
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();

                WriteUploadLog(fileName, response.StatusDescription);
                response.Close();

                ok = VerifyUpload(destination, fileName, userName, pwd);
                // Concatenating the enum writes its name, so a verified upload logs "OK - True"
                // and a failed check logs "OK - False".
                WriteUploadLog(fileName, HttpStatusCode.OK + " - " + ok);
            }
            catch (Exception ex)
            {
                WriteUploadError(fileName, ex.Message);
                ok = false;
            }

            return ok;
        }

        private bool VerifyUpload(string destination, string fileName, string user, string password)
        {
            try
            {
                // Verification issues a HEAD request and treats a 200 response as
                // success.
                HttpWebRequest request = WebRequest.Create(destination) as HttpWebRequest;

                request.UseDefaultCredentials = false;
                request.Credentials = new NetworkCredential(user, password);
                request.Method = "HEAD";
                // A 404 or other error status makes GetResponse throw, which lands in the catch
                // and returns false.
                HttpWebResponse response = request.GetResponse() as HttpWebResponse;

                bool ok = (response.StatusCode == HttpStatusCode.OK);
                response.Close();

                return ok;
            }
            catch (Exception ex)
            {
                WriteUploadError(fileName, ex.Message);
                return false;
            }
        }

        private void WriteUploadError(string fileName, string message)
        {
            // The log path is relative, so it lands in the process's working directory, with one
            // file per source file name that is appended to across runs.
            StreamWriter sw = File.AppendText("CIP_Upload_Error." + Path.GetFileName(fileName) + ".log");

            // The timestamp is argument {0} but is printed last, in brackets, after the file name
            // and message.
            sw.WriteLine("Error Uploading File : {1}.Result : {2}[{0}]", DateTime.Now, fileName, message);

            sw.Close();
        }

        private void WriteUploadLog(string fileName, string message)
        {
            StreamWriter sw = File.AppendText("CIP_Upload." + Path.GetFileName(fileName) + ".log");

            sw.WriteLine("Upload File : {1}.Result : {2}[{0}]", DateTime.Now, fileName, message);

            sw.Close();
        }

        public bool UploadIt(string sourceDirectory, string SourceFilename, string ftpDestinationFolder, string userName, string pwd)
        {
            // Passes an empty prefix, so the remote name is the folder followed directly by the
            // GUID.
            return UploadIt(sourceDirectory, SourceFilename, ftpDestinationFolder, string.Empty, userName, pwd);
        }

        public bool UploadIt(string sourceDirectory, string SourceFilename, string ftpDestinationFolder, string prefix, string userName, string pwd)
        {
            // The folder is joined with no separator, so it must end with one. Folder "out/" and
            // prefix "A_" give "out/A_" followed by a 36-character hyphenated GUID, and the source
            // file's name and extension are not carried over.
            var DESTINATION = String.Concat(ftpDestinationFolder, prefix, Guid.NewGuid());
            var EXP_FILE = Path.Combine(sourceDirectory, SourceFilename);

            return UploadWebDavFile(EXP_FILE, DESTINATION, userName, pwd);
        }
    }
}
