/*
 * Exception type whose name reports an invalid record size for flat fixed-width input. It adds no
 * members, so the message text must describe the size problem.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class FlatFixedRecordSizeInvalidException : Exception
    {
        public FlatFixedRecordSizeInvalidException(string message) : base(message)
        {
        }

        public FlatFixedRecordSizeInvalidException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Supports deserializing this type.
        /// </summary>
        protected FlatFixedRecordSizeInvalidException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
