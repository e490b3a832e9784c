/*
 * A distinct, serializable exception that adds nothing to Exception beyond its type, so a handler
 * can tell this failure apart from others.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class EmptyFileException : Exception
    {
        protected EmptyFileException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public EmptyFileException(string message, Exception innerException)
            : base(message, innerException) { }
        public EmptyFileException(string message)
            : base(message) { }
    }
}
