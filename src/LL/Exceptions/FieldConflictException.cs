/*
 * Exception type for a field conflict that carries only a message and an optional inner exception,
 * so any detail must be placed in the message text.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class FieldConflictException : Exception
    {
        public FieldConflictException(string message) : base(message)
        {
        }

        public FieldConflictException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Rebuilds the exception during deserialization.
        /// </summary>
        protected FieldConflictException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
