using System;

namespace SydaVan.Core.Helpers.Logging
{
    public static class LogExtensions
    {
        /// <summary>
        /// Writes the text as one line of the console log.
        /// </summary>
        public static void LogMessage(this string message)
        {
            Console.WriteLine(message);
        }
    }
}
