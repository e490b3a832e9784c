/*
 * Exception type named for an obsolete service that carries only the message and an optional inner
 * exception, so handlers tell it apart by type.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class ServiceObsoleteException : Exception
    {
        public ServiceObsoleteException(string message) : base(message)
        {
        }

        public ServiceObsoleteException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization.
        /// </summary>
        protected ServiceObsoleteException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
