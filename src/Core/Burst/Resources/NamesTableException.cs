using System;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// A names dictionary table whose rows don't have the expected form.
    /// </summary>
    public class NamesTableException : Exception
    {
        public NamesTableException(string message) : base(message) { }
    }
}
