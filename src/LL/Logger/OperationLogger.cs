/*
 * Writes timestamped, tagged lines (MESSAGE, WARNING, STATUS, ERROR, TEST SUCCESS) to one text
 * file, held in a TextWriter from construction until Close. Write, LogMessage, WriteMessage and
 * ToLog forward to AppendMessage, which is the only method that serializes callers through
 * _lockobj. Close sets the writer to null, and AppendStatus is the only writer that checks for
 * this and returns without writing. NewLogStream returns the run lock from Locking rather than a
 * log file.
 */
using System;
using System.IO;

namespace SydaVan.LL.Logger
{
    public class OperationLogger
    {
        private TextWriter _logger = null;
        private object _lockobj = new object();

        public OperationLogger()
        {
            string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            // File.CreateText creates or overwrites the file, so each new logger replaces the
            // previous contents with an empty log.
            _logger = File.CreateText(Path.Combine(dir, "NorneNiaLog.txt"));
        }

        public OperationLogger(string logFileName)
        {
            // A relative name resolves against the process's current working directory.
            _logger = File.CreateText(logFileName);
        }

        public void AppendWarning(string messageString)
        {
            // DateTime.Now is formatted with the current culture, so the timestamp layout can
            // differ between machines.
            _logger.WriteLine("WARNING " + DateTime.Now + ": " + messageString);
        }

        public void AppendMessage(string messageString)
        {
            lock (_lockobj)   // syncronize for multithreaded operation
            {
                // An empty message is tagged "MESSAGE:" with a colon, giving "MESSAGE: <time>: "
                // instead of "MESSAGE <time>: text".
                if (messageString == "")
                {
                    _logger.WriteLine("MESSAGE: " + DateTime.Now + ": " + messageString);
                    return;
                }
                _logger.WriteLine("MESSAGE " + DateTime.Now + ": " + messageString);
            }
        }

        public void AppendStatus(string messageString)
        {
            if (_logger == null)
                return;

            // Same empty-message rule as AppendMessage: "" is written as "STATUS: <time>: ".
            if (messageString == "")
            {
                _logger.WriteLine("STATUS: " + DateTime.Now + ": " + messageString);
                return;
            }

            _logger.WriteLine("STATUS " + DateTime.Now + ": " + messageString);
        }

        public void FlagError(string errorString, Exception error)
        {            
            // Writes error.ToString(), which includes the exception type, message and stack trace.
            // A null exception throws.
            _logger.WriteLine("ERROR " + DateTime.Now + ": " + error.ToString());      
        }

        public void FlagSuccess(string messageString)
        {
            _logger.WriteLine("TEST SUCCESS " + DateTime.Now + ": " + messageString);
        }

        public static OperationLogger NewLogger(string logFileName)
        {
            return new OperationLogger(logFileName);
        }

        /// <summary>
        /// The run's exclusive lock stream, or null while another run holds it.
        /// </summary>
        public static FileStream NewLogStream()
        {
            return SydaVan.LL.Lockfile.Locking.CreateDPSLock();
        }

        public static void CloseLogger(OperationLogger logger)
        {
            logger.Close();
        }

        /// <summary>
        /// Write, LogMessage, WriteMessage and ToLog share AppendMessage's tag and lock.
        /// </summary>
        public void Write(string messageString)
        {
            AppendMessage(messageString);
        }

        public void LogMessage(string messageString)
        {
            AppendMessage(messageString);
        }

        public void WriteMessage(string messageString)
        {
            AppendMessage(messageString);
        }

        /// <summary>
        /// Writes the line exactly as given, with no tag or timestamp.
        /// </summary>
        public void WriteLine(string line)
        {
            _logger.WriteLine(line);
        }

        public void WriteWarning(string messageString)
        {
            AppendWarning(messageString);
        }

        /// <summary>
        /// Uses the same ERROR tag as FlagError but with the caller's text; Error forwards here.
        /// </summary>
        public void LogError(string messageString)
        {
            _logger.WriteLine("ERROR " + DateTime.Now + ": " + messageString);
        }

        public void Error(string messageString)
        {
            LogError(messageString);
        }

        public void ToLog(string messageString)
        {
            AppendMessage(messageString);
        }

        /// <summary>
        /// Despite the name, this logs with the WARNING tag.
        /// </summary>
        public void LogException(string messageString)
        {
            AppendWarning(messageString);
        }

        public void Close()
        {
            _logger.Close();
            // Setting the writer to null is what lets AppendStatus detect a closed logger.
            _logger = null;
        }
    }
}
