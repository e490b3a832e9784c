namespace SydaVan.LL.Tasks
{
    /// <summary>
    /// Pieces used to join command-line switches.
    /// </summary>
    public static class _CommandLine
    {
        /// <summary>
        /// Separator between two switches.
        /// </summary>
        public const string SPACE = " ";
    }
}
