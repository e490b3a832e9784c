/*
 * A serializable exception with no extra state or behaviour; its three constructors hand their
 * arguments to Exception, and its type alone separates it from other errors.
 */
using System;

namespace SydaVan.LL.Exceptions
{
    [Serializable()]
    public class FieldCountConflictException : Exception
    {
        protected FieldCountConflictException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public FieldCountConflictException(string message, Exception innerException)
            : base(message, innerException) { }
        public FieldCountConflictException(string message)
            : base(message) { }
    }
}
