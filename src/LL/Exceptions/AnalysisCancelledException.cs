/*
 * Exception type for a cancelled analysis that adds no members of its own, so callers can catch it
 * by type and tell it apart from other failures.
 */
using System;
using System.Runtime.Serialization;

namespace SydaVan.LL.Exceptions
{
    [Serializable]
    public class AnalysisCancelledException : Exception
    {
        public AnalysisCancelledException(string message) : base(message)
        {
        }

        public AnalysisCancelledException(string message, Exception innerException) : base(message, innerException)
        {
        }

        /// <summary>
        /// Lets runtime serialization rebuild the exception.
        /// </summary>
        protected AnalysisCancelledException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
