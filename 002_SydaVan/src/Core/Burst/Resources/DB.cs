namespace SydaVan.Core.Burst.Resources
{
    public static class DB
    {
        static string databasePath = null;
        internal static string DatabasePassword = null;
        /// <summary>
        /// Sets a password for any dictionaries to be loaded within dataset
        /// </summary>
        public static string DBPassword { set { DatabasePassword = value; } }
        /// <summary>
        /// Must be called before anything touches Resources, because the static constructor reads
        /// the path only once.
        /// </summary>
        public static void SetPath(string filename)
        {
            databasePath = filename;
        }
        public static string GetDatasource()
        {
            // With no path set this returns null, and the connection in Resources then has no data
            // source to open.
            string result = (databasePath != null ? ("Data Source=" + databasePath + ";Version=3;") : null);
            return result;
        }
    }
}
