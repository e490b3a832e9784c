/*
 * Exception type for a conflict in field counts that adds no data of its own. Callers have to put
 * the differing counts in the message if handlers need them.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class FieldCountConflictException : Exception
    {
        public FieldCountConflictException(string message) : base(message)
        {
        }

        public FieldCountConflictException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Used by runtime deserialization.
        /// </summary>
        protected FieldCountConflictException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
