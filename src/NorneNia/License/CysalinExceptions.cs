using System;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// A licensing failure, raised in place of the licence library's own exceptions.
    /// </summary>
    public class CysalinException : Exception
    {
        public CysalinException(string message) : base(message) { }
    }

    /// <summary>
    /// The licence server could not be reached.
    /// </summary>
    public class CysalinNoInternetException : CysalinException
    {
        public CysalinNoInternetException(string message) : base(message) { }
    }

    /// <summary>
    /// The licence server has no free lease.
    /// </summary>
    public class CysalinNoFreeLicenceException : CysalinException
    {
        public CysalinNoFreeLicenceException() : base("No free licence is available.") { }
    }
}
