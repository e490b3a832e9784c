/*
 * Builds one string from an exception's message followed by the message of every nested inner
 * exception.
 */
using System;

namespace SydaVan.LL.Exceptions
{
    public static class Helper
    {
        public static string TotalExceptionMessage(Exception except)
        {
            //* return the totalExceptionMessage
            var totalExceptionMsg = except.Message;
            var inner = except.InnerException;
            while (inner != null)
            {
                // Messages are appended with no separator, so "Failed." then "Disk full." give
                // "Failed.Disk full.".
                totalExceptionMsg = string.Concat(totalExceptionMsg, inner.Message);
                inner = inner.InnerException;
            }
            return totalExceptionMsg;
        }
    }
}
