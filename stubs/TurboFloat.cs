// Stand-in for the wyDay TurboFloat library (floating licence leases; a native library, not served here).
// It always refuses: there is never a lease, and a lease request throws.
using System;

namespace wyDay.TF
{
    public class TurboFloatException : Exception
    {
        public TurboFloatException(string message) : base(message) { }
    }

    public class ServerException : TurboFloatException
    {
        public ServerException(string message) : base(message) { }
    }

    public class InternetException : TurboFloatException
    {
        public InternetException(string message) : base(message) { }
    }

    public class WrongServerProductException : TurboFloatException
    {
        public WrongServerProductException(string message) : base(message) { }
    }

    public class NoFreeLeasesException : TurboFloatException
    {
        public NoFreeLeasesException() : base("No free leases.") { }
    }

    public class TurboFloat
    {
        private string serverHost;
        private ushort serverPort;

        public TurboFloat(string versionGuid, string datPath) { }

        /// <summary>Keeps the lease server's address (a local setting; no server is contacted).</summary>
        public void SetServer(string host, ushort port, TF_Flags flags)
        {
            serverHost = host;
            serverPort = port;
        }

        public void GetServer(out string host, out ushort port)
        {
            if (serverHost == null)
                throw new TurboFloatException("No lease server is set.");
            host = serverHost;
            port = serverPort;
        }

        public event LeaseCallbackHandler ExtraDataReceivedLeaseOffline;

        public bool HasLease() => false;

        public void ObtainLease() => throw new NoFreeLeasesException();

        public string GetFeatureValue(string name, string defaultValue) => throw new TurboFloatException("No lease is held.");

        public void ReleaseLease() { }

        public void Free() { }

        public void Cleanup() { }
    }
}
