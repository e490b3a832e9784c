/*
 * Exception type for an empty input file that adds nothing beyond Exception. The type itself is
 * what lets a handler tell this case apart.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class EmptyFileException : Exception
    {
        public EmptyFileException(string message) : base(message)
        {
        }

        public EmptyFileException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Needed to deserialize this [Serializable] type.
        /// </summary>
        protected EmptyFileException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
