/*
 * Exception type for a problem with Unicode data. It adds no members, so handlers tell it apart
 * only by its type and message.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class UnicodeDataException : Exception
    {
        public UnicodeDataException(string message) : base(message)
        {
        }

        public UnicodeDataException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Supports deserializing this type.
        /// </summary>
        protected UnicodeDataException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
