/*
 * Exception type for an input file that is not found, separate from
 * System.IO.FileNotFoundException, so a handler for that type will not catch it.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class InputFileNotFoundException : Exception
    {
        public InputFileNotFoundException(string message) : base(message)
        {
        }

        public InputFileNotFoundException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Needed to deserialize this type.
        /// </summary>
        protected InputFileNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
