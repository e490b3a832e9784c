/*
 * A distinct serializable exception; each constructor passes its message, inner exception or
 * serialization info unchanged to Exception, adding no fields or logic of its own.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class MaximumFieldLengthExceededException : Exception
    {
        protected MaximumFieldLengthExceededException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public MaximumFieldLengthExceededException(string message, Exception innerException)
            : base(message, innerException) { }
        public MaximumFieldLengthExceededException(string message)
            : base(message) { }
    }
}
