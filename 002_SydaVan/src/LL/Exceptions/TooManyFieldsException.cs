/*
 * A distinct serializable exception whose constructors delegate fully to Exception, so it holds
 * only a message and optional inner exception and is recognised by type.
 */
using System;

namespace SydaVan.LL.Exceptions
{
    [Serializable()]
    public class TooManyFieldsException : Exception
    {
        protected TooManyFieldsException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public TooManyFieldsException(string message, Exception innerException)
            : base(message, innerException) { }
        public TooManyFieldsException(string message)
            : base(message) { }
    }
}
