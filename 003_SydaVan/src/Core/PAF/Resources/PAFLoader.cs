/*
 * Opens a PAFEngine from a stored database path, password and settings, and passes the opened
 * engine to whoever subscribed to FinishedEvent.
 */
using SydaVan.Core.PAF.Indexes.SQLLite;
using System;

namespace SydaVan.Core.PAF.Resources
{
    public class PAFLoader
    {
        private string m_Database;
        private string m_Password;
        private IPAFSettings m_Settings;
        private bool m_Obfuscate;
        public PAFEngine m_PAF;
        private bool m_Lite = false;

        public PAFLoader(string db, string pwd, IPAFSettings settings, bool obfuscate = false, bool lite = false)
        {
            m_Database = db;
            m_Settings = settings;
            m_Lite = lite;
            m_Password = pwd;
            m_Obfuscate = obfuscate;
        }

        public delegate void EventHandler(PAFEngine pafEngine);
        public event EventHandler FinishedEvent;

        /// <summary>
        /// Runs synchronously on the caller's thread, storing the engine in the public m_PAF before
        /// any handler runs, so handlers and later readers see the same instance.
        /// </summary>
        public void Go()
        {
            m_PAF = PAFEngine.Open(m_Database, m_Password, m_Settings, m_Obfuscate, m_Lite, false);

            // With no subscribers, nothing is raised and the engine is only kept in m_PAF.
            if (FinishedEvent != null)
                FinishedEvent(m_PAF);
        }
    }
}
