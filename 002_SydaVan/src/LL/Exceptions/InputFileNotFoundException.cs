/*
 * A serializable exception that defines no members of its own; the constructors forward everything
 * to Exception, and a catch block can select it by type.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class InputFileNotFoundException : Exception
    {
        protected InputFileNotFoundException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public InputFileNotFoundException(string message, Exception innerException)
            : base(message, innerException) { }
        public InputFileNotFoundException(string message)
            : base(message) { }
    }
}
