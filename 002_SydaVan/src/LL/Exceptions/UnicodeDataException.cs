/*
 * A serializable exception that adds no state; its constructors pass their arguments to Exception,
 * giving this error a type of its own for catch blocks.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class UnicodeDataException : Exception
    {
        protected UnicodeDataException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public UnicodeDataException(string message, Exception innerException)
            : base(message, innerException) { }
        public UnicodeDataException(string message)
            : base(message) { }
    }
}
