/*
 * A serializable exception class that forwards a message, an inner exception or serialized data to
 * Exception and adds nothing else, existing only as a distinct type.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class ServiceObsoleteException : Exception
    {
        protected ServiceObsoleteException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public ServiceObsoleteException(string message, Exception innerException)
            : base(message, innerException) { }
        public ServiceObsoleteException(string message)
            : base(message) { }
    }
}
