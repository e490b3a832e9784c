// Stand-in for the wyDay TurboActivate library (node-locked activation; a native library, not served here).
// It always refuses: never activated, never genuine, zero grace days; activation requests throw.
using System;

namespace wyDay.TurboActivate
{
    public class TurboActivateException : Exception
    {
        public TurboActivateException(string message) : base(message) { }
    }

    public class NotActivatedException : TurboActivateException
    {
        public NotActivatedException() : base("The product is not activated.") { }
    }

    public class PkeyMaxUsedException : TurboActivateException
    {
        public PkeyMaxUsedException() : base("The product key has no activations left.") { }
    }

    public class PkeyRevokedException : TurboActivateException
    {
        public PkeyRevokedException() : base("The product key has been revoked.") { }
    }

    public class TurboActivate
    {
        public static string hproxy;

        public TurboActivate(string versionGuid) { }

        public bool IsActivated() => false;

        public IsGenuineResult IsGenuine(uint daysBetweenChecks, uint graceDaysOnInetErr, bool skipOffline, bool offlineShowInetErr) => IsGenuineResult.NotGenuine;

        public IsGenuineResult Reverify() => IsGenuineResult.NotGenuine;

        public uint GenuineDays(uint daysBetweenChecks, uint graceDaysOnInetErr, ref bool inGracePeriod)
        {
            inGracePeriod = false;
            return 0;
        }

        /// <summary>
        /// The key is neither checked nor saved in this stub, while TurboActivate checks it and
        /// stores a valid one.
        /// </summary>
        public bool CheckAndSavePKey(string productKey, TA_Flags flags) => false;

        public void Activate(string extraData) => throw new TurboActivateException("Activation refused: no activation service.");

        public void ActivateKey(string productKey) => throw new TurboActivateException("Activation refused: no activation service.");

        public void ActivationRequestToFile(string filename, string extraData) => throw new TurboActivateException("Activation refused: no activation service.");

        public void ActivateFromFile(string filename) => throw new TurboActivateException("Activation refused: no activation service.");

        public void DeactivationRequestToFile(string filename, bool eraseProductKey) => throw new NotActivatedException();

        public void Deactivate(bool eraseProductKey) => throw new NotActivatedException();

        public string GetFeatureValue(string name) => throw new NotActivatedException();

        public string GetFeatureValue(string name, string defaultValue) => throw new NotActivatedException();

        public string GetPKey() => throw new NotActivatedException();
    }
}
