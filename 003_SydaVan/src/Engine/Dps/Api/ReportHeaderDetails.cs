/*
 * Holds the values a DPS report header is stamped with. Client, job, mail cell reference and job
 * ID come in through the constructor, user and telephone are set afterwards, and the version
 * string is read from the running executable on demand. Paf.CommitBatchResultsToXmlDocument reads
 * these properties when it builds the report XML.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace SydaVan.Engine.Dps.Api
{
    public class ReportHeaderDetails
    {
        private string _client = "";
        private string _job = "";
        private string _mailcellref  = "";
        private string _jobID = "";
        /// <summary>
        /// A null argument leaves its field at the empty-string default, so these four values start
        /// non-null; the setters below still accept null.
        /// </summary>
        public ReportHeaderDetails(string client, string job, string mailCellRef, string jobID)
        {
            if (client != null) _client = client;
            if (job != null) _job = job;
            if (mailCellRef != null) _mailcellref = mailCellRef;
            if (jobID != null) _jobID = jobID;
        }


        public string Client
        {
            get { return _client; }
            set { _client = value; }
        }
        public string Job
        {
            get { return _job; }
            set { _job = value; }
        }
        public string MailCellRef
        {
            get { return _mailcellref; }
            set { _mailcellref = value; }
        }
        public string JobID
        {
            get { return _jobID; }
            set { _jobID = value; }
        }
        public string Version
        {
            get
            {
                // The executable's file version is read again on every get and passed through
                // ParseVersionString.
                return SydaVan.Common.Version.ParseVersionString(FileVersionInfo.GetVersionInfo(Application.ExecutablePath).FileVersion);
            }
        }
        public string User
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Telephone
        {
            get { return _telephone; }
            set { _telephone = value; }
        }


        /// <summary>
        /// These two fields have no initialiser, so User and Telephone return null until they are
        /// set.
        /// </summary>
        private string _user;
        private string _telephone;
    }
}
