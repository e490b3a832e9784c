/*
 * Exception type for too many fields that stores neither the count nor the limit, so the message
 * must carry those numbers when handlers need them.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class TooManyFieldsException : Exception
    {
        public TooManyFieldsException(string message) : base(message)
        {
        }

        public TooManyFieldsException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Needed to deserialize this [Serializable] type.
        /// </summary>
        protected TooManyFieldsException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
