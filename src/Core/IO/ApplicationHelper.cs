using System;

namespace SydaVan.Core.IO
{
    public static class ApplicationHelper
    {
        /// <summary>
        /// The user's roaming application data folder.
        /// </summary>
        public static string GetWin32ApplicationDataFileLocation()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }
    }
}
