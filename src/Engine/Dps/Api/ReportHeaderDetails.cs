/*
 * Holds the header values the cass4 report writer reads. Client, job, mail cell reference and job
 * ID come from the constructor, user and telephone are set afterwards, and the version comes from
 * the running assembly.
 */
using System.Reflection;

namespace SydaVan.Engine.Dps.Api
{
    public class ReportHeaderDetails
    {
        #region Private Fields

        private string _user;
        private string _telephone;
        private string _client = "";
        private string _job = "";
        private string _mailCellRef = "";
        private string _jobID = "";

        #endregion Private Fields

        /// <summary>
        /// A null argument leaves the matching field at its empty-string default, so these four
        /// values start non-null. User and Telephone are not set here and stay null until assigned,
        /// and every setter accepts null.
        /// </summary>
        public ReportHeaderDetails(string client, string job, string mailCellRef, string jobID)
        {
            if (client != null)
            {
                _client = client;
            }

            if (job != null)
            {
                _job = job;
            }

            if (mailCellRef != null)
            {
                _mailCellRef = mailCellRef;
            }

            if (jobID != null)
            {
                _jobID = jobID;
            }
        }

        #region Public Properties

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
            get { return _mailCellRef; }
            set { _mailCellRef = value; }
        }

        public string JobID
        {
            get { return _jobID; }
            set { _jobID = value; }
        }

        public string Version
        {
            // Read on every get from the assembly that contains this class, so it reflects that
            // build's version number; it has no setter.
            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }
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

        #endregion Public Properties
    }
}
