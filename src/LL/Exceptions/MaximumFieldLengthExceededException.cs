/*
 * Exception type for a field longer than the allowed maximum. It stores neither the limit nor the
 * actual length, so these belong in the message.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class MaximumFieldLengthExceededException : Exception
    {
        public MaximumFieldLengthExceededException(string message) : base(message)
        {
        }

        public MaximumFieldLengthExceededException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Called when the exception is deserialized.
        /// </summary>
        protected MaximumFieldLengthExceededException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
