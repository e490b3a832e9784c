/*
 * Exception type for a multiple-input condition that adds nothing beyond the base Exception
 * constructors. Its type alone marks which failure happened.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class MultipleInputException : Exception
    {
        public MultipleInputException(string message) : base(message)
        {
        }

        public MultipleInputException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Supports runtime deserialization of this type.
        /// </summary>
        protected MultipleInputException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
