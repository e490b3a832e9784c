/*
 * Obtains and validates a licence before the engine runs, returning a DpsExitCode instead of
 * throwing. Initialise stores the settings and runs up to 50 attempts, each of which lazily builds
 * a licence object from those settings, then checks floating lease, activation, permissions and
 * genuineness. Failures are written to NLog and raised through the AuditMessageReceived event. The
 * licence object is shared through the Licence property and the caller's ref argument, so
 * ReleaseLicence drops the lease on whatever Initialise left there.
 */
using System;
using SydaVan.LL.SortMessages;
using System.Threading;
using SydaVan.NorneNia.License;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.Exceptions;
using NLog;
using Engine = SydaVan.Engine;

internal class LimeLmLicenceManager
{
    private static readonly Logger logger = LogManager.GetCurrentClassLogger();
    /// <summary>
    /// Passed both to the licence constructor and to GetLease, so it must be set before Initialise.
    /// </summary>
    public String LicenceKey;
    public event AuditMessageReceivedHandler AuditMessageReceived = null;
    private DpsSystemSettings dpsParams;


    /// <summary>
    /// Kept across attempts, so the unactivated, non-floating branch checks whatever an earlier
    /// attempt stored.
    /// </summary>
    private SydaVan.NorneNia.License.Permissions _permissions;

    public ILimeLmLicense Licence { get; private set; }

    public Engine.Dps.Api.DpsExitCode Initialise(DpsSystemSettings DpsParams, ref ILimeLmLicense licence)
    {
        var result = Engine.Dps.Api.DpsExitCode.Success;

        // When unlicensed, Success returns at once, leaving dpsParams, Licence and the ref
        // argument untouched.
        if (!PafLicenceBase.Licensed) return result;

        Licence = licence;
        this.dpsParams = DpsParams;
        result = GetDpsLicenceWithRetry();
        // Hands back the object from the last attempt, which may differ from the one passed in,
        // because failed attempts discard it.
        licence = Licence;

        logger.Debug("Result: " + result);
        return result;
    }

    public void ReleaseLicence()
    {
        // Builds a licence from the stored settings if none is held, so the lease call below
        // always has an object to act on.
        CreateLicence();
        var license = Licence;
        license?.DropLease();
    }

    private Engine.Dps.Api.DpsExitCode GetDpsLicence()
    {
        try
        {
            CreateLicence();

            if (Licence.IsFloating)
            {
                logger.Debug("Floating licence.");
                try
                {
                    var tempLicense = Licence;
                    var tempString = LicenceKey;
                    tempLicense.GetLease(tempString);
                    _permissions = Licence.Permissions;

                    if (_permissions.IsEmpty())
                    {
                        logger.Error("Floating licence permissions are empty.");
                        LogMessage("Licensing Error - Unable to obtain a floating licence lease.");
                        return Engine.Dps.Api.DpsExitCode.LicenceExpired;
                    }
                }
                catch (Exception exception)
                {
                    logger.Error(exception, "Error occurred while trying to obtain licence: " + Helper.TotalExceptionMessage(exception));
                    LogMessage("Unable to acquire Paf licence:(" + Helper.TotalExceptionMessage(exception));
                    return Engine.Dps.Api.DpsExitCode.NoLease;
                }
            }
            else if (Licence.IsActivated)
            {
                logger.Debug("Licensed");

                // IsEmpty runs before the null check below, so a null Permissions ends up in the
                // outer catch rather than that branch.
                _permissions = Licence.Permissions;
                if (_permissions.IsEmpty())
                {
                    logger.Error("Unable to read Lime lm licence");
                    LogMessage("Unable to read Lime lm licence - Error2");
                    return Engine.Dps.Api.DpsExitCode.LicenceExpired;
                }

                if (Licence.Permissions == null)
                {
                    logger.Error("Null permission object");
                    LogMessage("Null permission object - Error2");
                    return Engine.Dps.Api.DpsExitCode.Unlicensed;
                }

                if (!Licence.IsGenuine)
                {
                    logger.Error("The licence is not Genuine");
                    LogMessage("Licensing Error - The license is not Genuine - Contact Brivitix Support.");
                    return Engine.Dps.Api.DpsExitCode.LicenceNotGenuine;
                }
            }
            else
            {
                if (_permissions.IsEmpty())
                {
                    logger.Error("Licence expired, permissions are empty.");
                    LogMessage("Licensing Error - Licence Expired - Contact Brivitix Support.");
                    return Engine.Dps.Api.DpsExitCode.LicenceExpired;
                }

                if (dpsParams.LmLicenceType == Engine.Dps.Params.LicenceType.Activate)
                {
                    logger.Error("No valid local licence is available.");
                    LogMessage("Licensing Error - No valid licence is available.");
                    return Engine.Dps.Api.DpsExitCode.Unlicensed;
                }
            }
        }
        catch (Exception exception)
        {
            logger.Error(exception, "Failed to process licence was returned:" + Helper.TotalExceptionMessage(exception));
            LogMessage("Failed to process licence was returned: " + Helper.TotalExceptionMessage(exception));
            return Engine.Dps.Api.DpsExitCode.Unlicensed;
        }

        logger.Debug("All good");
        return Engine.Dps.Api.DpsExitCode.Success;
    }

    private Engine.Dps.Api.DpsExitCode GetDpsLicenceWithRetry()
    {
        var random = new Random();
        Engine.Dps.Api.DpsExitCode result;
        int attempt = 1;

        // Each failed attempt waits 3 to 9 whole seconds, since Random.Next excludes the upper
        // bound. So 50 failures wait between 147 and 441 seconds over their 49 pauses.
        while (attempt <= 50)
        {
            logger.Debug("Licence attempt: " + attempt);
            result = GetDpsLicence();

            if (result == Engine.Dps.Api.DpsExitCode.Success)
                return result;

            // The final attempt returns its own code and keeps its Licence so the caller can
            // inspect it.
            if (attempt == 50)
                return result;

            // Clearing Licence makes CreateLicence build a fresh object on the next attempt.
            Licence = null;
            Thread.Sleep(random.Next(3, 10) * 1000);
            attempt++;
        }

        return Engine.Dps.Api.DpsExitCode.Unlicensed;
    }


    private void LogMessage(string msg)
    {
        OnAuditMessageReceived(new CYSALINMessageEventArgs(msg));
    }
    protected virtual void OnAuditMessageReceived(CYSALINMessageEventArgs eventArgs)
    {
        // The local copy keeps an unsubscribe between the null check and the call from causing a
        // null invocation.
        AuditMessageReceivedHandler handler = AuditMessageReceived;
        if (handler == null)
            return;

        handler(this, eventArgs);
    }

    private void CreateLicence()
    {
        if (Licence != null)
            return;

        // Every type other than Float builds a non-floating licence.
        bool useFloating = dpsParams.LmLicenceType == Engine.Dps.Params.LicenceType.Float;
        Licence = new LimeLmLicense(useFloating, dpsParams.LeaseManager, dpsParams.LeasePort, LicenceKey);
    }

}
