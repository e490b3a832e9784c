/*
 * A serializable exception type whose constructors only call the matching Exception constructors,
 * giving callers a separate type to catch for this error.
 */
using System;
namespace SydaVan.LL.Exceptions{
   
    [Serializable()]
    public class MultipleInputException : Exception
    {
        protected MultipleInputException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public MultipleInputException(string message, Exception innerException)
            : base(message, innerException) { }
        public MultipleInputException(string message)
            : base(message) { }
    }
}
