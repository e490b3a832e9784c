/*
 * A serializable exception class that only forwards its message, optional inner exception or
 * serialization data to Exception, giving this error its own catchable type.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class FieldConflictException : Exception
    {
        protected FieldConflictException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public FieldConflictException(string message, Exception innerException)
            : base(message, innerException) { }
        public FieldConflictException(string message)
            : base(message) { }
    }
}
