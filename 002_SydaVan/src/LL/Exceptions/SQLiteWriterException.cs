/*
 * A serializable exception with no added members; it wraps a message and an optional inner
 * exception, letting this failure be caught apart from others.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class SQLiteWriterException : Exception
    {
        protected SQLiteWriterException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public SQLiteWriterException(string message, Exception innerException)
            : base(message, innerException) { }
        public SQLiteWriterException(string message)
            : base(message) { }
    }
}
