/*
 * Keeps the database, password and settings passed in, and on Go builds a PAFEngine from them and
 * hands it to FinishedEvent subscribers.
 */
using System.Security;
using SydaVan.Core.PAF.Indexes.SQLLite;
using System;
using System.Windows.Forms;

namespace SydaVan.Core.PAF.Resources
{
    public class PAFLoader
    {
        private bool m_Lite = false;
        private string m_Database;
        private string m_Password;
        private IPAFSettings m_Settings;
        private bool m_Obfuscate 




        ;
        public PAFEngine m_PAF;

        public delegate void EventHandler(PAFEngine pafEngine);
        public event EventHandler FinishedEvent;

        public PAFLoader(string db, string pwd, IPAFSettings settings, bool obfuscate = false, bool lite = false)
        {
            m_Database = db;
            m_Password = pwd;
            m_Settings = settings;
            m_Obfuscate = obfuscate;
            m_Lite = lite;
        }


        public void Go()
        {
            // With no subscribers, Go does nothing: no engine is built and m_PAF keeps its
            // previous value.
            if (FinishedEvent != null)
            {
                m_PAF = new PAFEngine(m_Database, m_Password, m_Settings, m_Obfuscate, m_Lite);
                // The engine is also kept in m_PAF, so it can be read after the event has fired.
                FinishedEvent(m_PAF);
            }
        }
    }
}
