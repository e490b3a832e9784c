/*
 * Exception type for SQLite writer failures. The two-argument constructor keeps the underlying
 * error as InnerException so the original cause stays available.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class SQLiteWriterException : Exception
    {
        public SQLiteWriterException(string message) : base(message)
        {
        }

        public SQLiteWriterException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used when the exception is deserialized.
        /// </summary>
        protected SQLiteWriterException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
