/*
 * A serializable exception type with no members of its own; it passes a message, inner exception
 * or serialized data straight to Exception, so callers can catch this case separately.
 */
using System;
namespace SydaVan.LL.Exceptions{
    [Serializable()]
    public class AnalysisCancelledException : Exception
    {
        /// <summary>
        /// Rebuilds the exception from serialized data, as the Serializable attribute requires; it
        /// is protected, so only deserialization and subclasses call it.
        /// </summary>
        protected AnalysisCancelledException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context) { }
        public AnalysisCancelledException(string message, Exception innerException)
            : base(message, innerException) { }
        public AnalysisCancelledException(string message)
            : base(message) { }
    }
}
