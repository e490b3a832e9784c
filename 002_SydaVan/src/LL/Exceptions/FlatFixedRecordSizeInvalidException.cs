/*
 * A serializable exception type carrying only what Exception carries, a message and an optional
 * inner exception, so this failure can be caught on its own.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class FlatFixedRecordSizeInvalidException : Exception
    {
        protected FlatFixedRecordSizeInvalidException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public FlatFixedRecordSizeInvalidException(string message, Exception innerException)
            : base(message, innerException) { }
        public FlatFixedRecordSizeInvalidException(string message)
            : base(message) { }
    }
}
