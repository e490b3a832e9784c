/*
 * Wraps a licensing activation object and a floating-license handle behind one interface, and the
 * isFloating flag picks which of the two backs each query. CheckActivate and CheckFloat create
 * these objects once, so they should run before the properties and lease methods that pass the
 * objects on. In floating mode, most activation status properties return fixed values without
 * consulting the activation. Permissions are resolved in order: the override path first, then the
 * floating handle, then the activation after a refresh.
 */
using System;
using System.Linq;
using NLog;
using SydaVan.LL;
using SydaVan.LL.Proxy;
using wyDay.TF;
using SydaVan.Core;
using SydaVan.SwiftSort.Updates;
using SydaVan.Winforms.Designer.UpdateControls;

namespace SydaVan.NorneNia.License
{
    public class LimeLmLicense : ILimeLmLicense
    {
        /// <summary>
        /// Static, so every instance writes to the same logger.
        /// </summary>
        private static readonly Logger log = LogFactory.Create();
        private readonly string datPath;
        private const string ProductGuid = "00000000000000000000000000000";
        private CysalinFloat turboFloat;
        private cysalinLicenseActivate activation;
        /// <summary>
        /// When true, IsActivated, NotGenuine and IsRevoked return false and IsGenuine returns true
        /// without reading the activation.
        /// </summary>
        private bool isFloating;
        private bool failedToGetLease;
        /// <summary>
        /// Passed to ActivationFactory when the activation is created; when set, IsGenuine returns
        /// true and InternetError returns false.
        /// </summary>
        private bool localOnly;
        private bool permissionsOverridden;
        private ProxySettings proxySettings;

        public bool Testing { get; set; }

        public void SetProxy(ProxySettings proxySettings)
        {
            InstanceHolder563.Apply(activation, proxySettings);
        }

        public bool IsFloating
        {
            get
            {
                return isFloating;
            }

            set
            {
                isFloating = value;
            }
        }
        public bool FailedToGetLease
        {
            get
            {
                return failedToGetLease;
            }

            set
            {
                failedToGetLease = value;
            }
        }


        public cysalinLicenseActivate Activation => activation;
        public bool IsActivated
        {
            get
            {
                return !isFloating ? InstanceHolder564.Read(activation) : false;
            }
        }
        public bool IsGenuine
        {
            get
            {
                // The activation is read only if all three conditions hold: not floating,
                // GenuineChecker2 passes and not local-only. For example, in floating mode this
                // returns true without touching the activation.
                return !isFloating && GenuineChecker2.Check(this) && !localOnly ? GenuineStatusReader.Read(activation) : true;
            }
        }

        public bool NotGenuine
        {
            get
            {
                return !isFloating ? NotGenuineStatusReader.Read(activation) : false;
            }
        }

        public bool RetryVerification()
        {
            return !VerificationRetrier.Check(this) ? VerificationStatusReader.Read(activation) : true;
        }

        public bool InternetError
        {
            get
            {
                // Network errors are reported only for a non-local activation; floating and
                // local-only modes always report false.
                return !isFloating && !localOnly ? InternetErrorReader.Read(activation) : false;
            }
        }

        public bool IsRevoked
        {
            get
            {
                return !isFloating ? RevokedStatusReader.Read(activation) : false;
            }
        }


        public TurboFloat TurboFloat
        {
            get
            {
                // The proxy is applied with the stored datPath on every access, before the handle
                // is read.
                ProxyApplier.Apply(this, datPath);
                return FloatHandleReader.Read(turboFloat);
            }
        }

        public void CleanUpFloat()
        {
            InstanceHolder457.CleanUp();
        }
        
        public Permissions Permissions
        {
            get
            {
                // An override takes priority over both floating and activation sources.
                if (permissionsOverridden)
                    return PermissionsLoader.Load(this);

                if (isFloating)
                {
                    ProxyApplier.Apply(this, datPath);
                    return PermissionsReader2.Read(turboFloat);
                }

                PermissionsRefresher.Refresh(this);

                return PermissionsStatusReader.Read(activation);
            }
            set
            {
                // The setter routes by isFloating like the getter but has no override branch.
                if (isFloating)
                {
                    ProxyApplier.Apply(this, datPath);
                    FloatValueWriter.Write(turboFloat, value);
                    return;
                }

                PermissionsRefresher.Refresh(this);

                ActivationWriter.Write(activation, value);
            }
        }

        /// <summary>
        /// Builds a permissions object with edition Full and a date 365 days after the date
        /// returned by ComputerInfoReader.
        /// </summary>
        private Permissions DefaultPermissions
        {
            get
            {
                var b = InstanceHolder556.Create();
                InstanceHolder557.Set(b, true);
                InstanceHolder558.Set(b, "");
                DateTime now = ComputerInfoReader.GetCurrentDate();
                InstanceHolder559.Set(b, InstanceHolder555.AddDays(ref now, 365d));
                InstanceHolder560.Set(b, true);
                InstanceHolder561.Set(b, ProductEdition.Full);
                InstanceHolder562.Set(b, true);
                return b;
            }
        }

        /// <summary>
        /// Does nothing unless floating. The datPath parameter hides the field, so the proxy is
        /// applied with the caller's path.
        /// </summary>
        public void GetLease(string datPath)
        {
            bool futurekey;
            if (isFloating)
            {
                ProxyApplier.Apply(this, datPath);

                // LeaseReleaser is invoked only when the lease status reads false.
                futurekey = !LeaseStatusReader.Read(FloatHandleReader.Read(turboFloat));
                if (futurekey)
                    LeaseReleaser.Invoke(turboFloat);
            }
        }

        public void DropLease()
        {
            // The null check keeps the handle from being read before CheckFloat has created it;
            // the release happens only when the status reads true.
            if (isFloating && turboFloat != null && LeaseStatusReader.Read(FloatHandleReader.Read(turboFloat)))
            {
                FloatReleaser.Release(turboFloat);
            }
        }

        public void Deactivate()
        {
            if (!isFloating)
            {
                ActivationDeactivator.Deactivate(activation);
                // After deactivation, the same writer the Permissions setter uses stores null.
                ActivationWriter.Write(activation, null);
            }
        }

        /// <summary>
        /// The handle is created only on the first call; later calls just log, and their datPath is
        /// ignored.
        /// </summary>
        public void CheckFloat(string datPath)
        {
            if (turboFloat == null)
            {
                LogWriter.Write(log, StringTable.Lookup(80585));
                turboFloat = FloatFactory.Create(StringTable.Lookup(80164), datPath);
            }
            else
            {
                LogWriter.Write(log, StringTable.Lookup(80518));
            }
        }

        public void CheckActivate()
        {
            if (activation == null)
            {
                LogWriter.Write(log, StringTable.Lookup(80479));
                // localOnly and proxySettings are captured at creation, so later changes to either
                // field do not reach the existing activation.
                activation = ActivationFactory.Create(StringTable.Lookup(80419), localOnly, proxySettings);
            }
        }

        public int GraceDaysLeft()
        {
            // The grace value for this instance is read first, then converted to a day count by
            // GraceDaysReader.
            return GraceDaysReader.Read(LeaseGraceReader.Read(this));
        }

    }
}
