/// <summary>
/// Obtains and checks a licence for the engine, and reports each failure to subscribers of
/// AuditMessageReceived. Activate stores the caller's licence and settings, then AcquireLicence
/// calls ValidateLicence up to 50 times. Between failed attempts it clears Licence, so that
/// CreateLicence builds a new one from the settings and LicenceKey. ValidateLicence takes one of
/// three paths: a lease is held, LicenseValidator accepts the licence, or neither. Each failed
/// check maps to a DpsExitCode and sends a message through ReportStatus. The permissions field
/// persists between calls, and the third path only reads what an earlier call stored.
/// </summary>
internal class LicenceManager {
	public string LicenceKey;

	private SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceived;

	private SydaVan.Engine.Dps.Params.DpsSystemSettings settings;

	private SydaVan.NorneNia.License.Permissions permissions;

	private SydaVan.NorneNia.License.ILimeLmLicense licence;

	private static readonly NLog.Logger Log = LogFactory.acmk();

	public event SydaVan.LL.SortMessages.AuditMessageReceivedHandler AuditMessageReceived
	{
		add
		{
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler = default(SydaVan.LL.SortMessages.AuditMessageReceivedHandler);
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler2 = auditMessageReceived;
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler3;
			// Lock-free add: the combined delegate is built from a snapshot and published only if
			// the field still holds that snapshot. If another thread changed the field first,
			// CompareExchange returns the new value and the loop retries with it.
			do {
				auditMessageReceivedHandler = auditMessageReceivedHandler2;
				auditMessageReceivedHandler3 = (SydaVan.LL.SortMessages.AuditMessageReceivedHandler)DelegateCombiner.ujp(auditMessageReceivedHandler, value);
				auditMessageReceivedHandler2 = System.Threading.Interlocked.CompareExchange<SydaVan.LL.SortMessages.AuditMessageReceivedHandler>(ref auditMessageReceived, auditMessageReceivedHandler3, auditMessageReceivedHandler);
			}
			while ((object)auditMessageReceivedHandler2 != (object)auditMessageReceivedHandler);
		}
		remove
		{
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler = default(SydaVan.LL.SortMessages.AuditMessageReceivedHandler);
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler2 = auditMessageReceived;
			SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler3;
			// Same compare-and-retry loop as add, but publishes the snapshot with the handler
			// removed.
			do {
				auditMessageReceivedHandler = auditMessageReceivedHandler2;
				auditMessageReceivedHandler3 = (SydaVan.LL.SortMessages.AuditMessageReceivedHandler)DelegateRemover.ujr(auditMessageReceivedHandler, value);
				auditMessageReceivedHandler2 = System.Threading.Interlocked.CompareExchange<SydaVan.LL.SortMessages.AuditMessageReceivedHandler>(ref auditMessageReceived, auditMessageReceivedHandler3, auditMessageReceivedHandler);
			}
			while ((object)auditMessageReceivedHandler2 != (object)auditMessageReceivedHandler);
		}
	}

	public SydaVan.NorneNia.License.ILimeLmLicense Licence {
		get {
			return licence;
		}
		private set {
			licence = value;
		}
	}

	public SydaVan.Engine.Dps.Api.DpsExitCode Activate(SydaVan.Engine.Dps.Params.DpsSystemSettings systemSettings, ref SydaVan.NorneNia.License.ILimeLmLicense activeLicence)
	{
		// When this flag is set, Success is returned before Licence or settings are touched, so
		// activeLicence goes back unchanged.
		bool flag = FeatureGate.tyh(StringTable.Lookup(41062));
		if (flag) {
			return SydaVan.Engine.Dps.Api.DpsExitCode.Success;
		}
		// Seeding Licence lets CreateLicence reuse the caller's object; a null here makes the
		// first attempt build one from systemSettings.
		this.Licence = activeLicence;
		this.settings = systemSettings;
		SydaVan.Engine.Dps.Api.DpsExitCode result = this.AcquireLicence();
		// After retries this may be a licence built during AcquireLicence rather than the one
		// passed in.
		activeLicence = this.Licence;
		LogWriter.aclg(Log, AliasBuilder.qmq(StringTable.Lookup(40998), result));
		return result;
	}

	public void ReleaseLicence()
	{
		// With no licence held, CreateLicence builds one from settings before the release; the
		// null check covers a builder that returns null.
		this.CreateLicence();
		SydaVan.NorneNia.License.ILimeLmLicense iLimeLmLicense = this.Licence;
		if ((iLimeLmLicense == null ? 0 : 1) == 0) {
			return;
		}
		LicenseReleaser.aclk(iLimeLmLicense);
	}

	private SydaVan.Engine.Dps.Api.DpsExitCode ValidateLicence()
	{
		try {
			this.CreateLicence();
			bool hasLease = LeaseChecker.aclm(this.Licence);
			if (hasLease) {
				LogWriter.aclg(Log, StringTable.Lookup(41408));
				try {
					LicenseBinder.aclo(this.Licence, this.LicenceKey);
					this.permissions = PermissionsReader.acba(this.Licence);
					if (PermissionChecker.aclq(this.permissions)) {
						WarningLogger2.acls(Log, StringTable.Lookup(41438));
						this.ReportStatus(StringTable.Lookup(41448));
						return SydaVan.Engine.Dps.Api.DpsExitCode.LicenceExpired;
					}
				}
				catch (System.Exception ex) {
					ErrorLogger2.aclw(Log, ex, MessageFormatter2.FormatMessage(StringTable.Lookup(41467), ExceptionDescriber.udt(ex)));
					this.ReportStatus(MessageFormatter2.FormatMessage(StringTable.Lookup(41401), ExceptionDescriber.udt(ex)));
					return SydaVan.Engine.Dps.Api.DpsExitCode.NoLease;
				}
			}
			else if (LicenseValidator.acly(this.Licence)) {
				LogWriter.aclg(Log, StringTable.Lookup(41315));
				this.permissions = PermissionsReader.acba(this.Licence);
				if (PermissionChecker.aclq(this.permissions)) {
					WarningLogger2.acls(Log, StringTable.Lookup(41338));
					this.ReportStatus(StringTable.Lookup(41260));
					return SydaVan.Engine.Dps.Api.DpsExitCode.LicenceExpired;
				}
				// Permissions are read again from the licence rather than taken from the field; a
				// null result counts as Unlicensed.
				if (PermissionsReader.acba(this.Licence) == null) {
					WarningLogger2.acls(Log, StringTable.Lookup(41676));
					this.ReportStatus(StringTable.Lookup(41721));
					return SydaVan.Engine.Dps.Api.DpsExitCode.Unlicensed;
				}
				if (!GenuineChecker.acma(this.Licence)) {
					WarningLogger2.acls(Log, StringTable.Lookup(41652));
					this.ReportStatus(StringTable.Lookup(41568));
					return SydaVan.Engine.Dps.Api.DpsExitCode.LicenceNotGenuine;
				}
			}
			else {
				// This path never refreshes permissions, so it checks the value left by an earlier
				// call, or null on the first call.
				if (PermissionChecker.aclq(this.permissions)) {
					WarningLogger2.acls(Log, StringTable.Lookup(41490));
					this.ReportStatus(StringTable.Lookup(41518));
					return SydaVan.Engine.Dps.Api.DpsExitCode.LicenceExpired;
				}
				// A licence type left at its default value in settings is treated as unlicensed.
				if (LicenceTypeReader.acjw(this.settings) == default(SydaVan.Engine.Dps.Params.LicenceType)) {
					WarningLogger2.acls(Log, StringTable.Lookup(41828));
					this.ReportStatus(StringTable.Lookup(41742));
					return SydaVan.Engine.Dps.Api.DpsExitCode.Unlicensed;
				}
			}
		}
		catch (System.Exception ex) {
			ErrorLogger2.aclw(Log, ex, MessageFormatter2.FormatMessage(StringTable.Lookup(42187), ExceptionDescriber.udt(ex)));
			this.ReportStatus(MessageFormatter2.FormatMessage(StringTable.Lookup(42129), ExceptionDescriber.udt(ex)));
			return SydaVan.Engine.Dps.Api.DpsExitCode.Unlicensed;
		}
		// Reached only when no check returned early on whichever path was taken.
		LogWriter.aclg(Log, StringTable.Lookup(42092));
		return SydaVan.Engine.Dps.Api.DpsExitCode.Success;
	}

	private SydaVan.Engine.Dps.Api.DpsExitCode AcquireLicence()
	{
		System.Random random = RandomFactory2.acmc();
		SydaVan.Engine.Dps.Api.DpsExitCode result = default(SydaVan.Engine.Dps.Api.DpsExitCode);
		int attempt = 1;
		while (attempt <= 50) {
			LogWriter.aclg(Log, AliasBuilder.qmq(StringTable.Lookup(42045), attempt));
			result = this.ValidateLicence();
			// The 50th attempt returns its result whatever it is, so the loop always ends through
			// this return.
			if (result == SydaVan.Engine.Dps.Api.DpsExitCode.Success || attempt == 50) {
				return result;
			}
			// Clearing Licence makes the next ValidateLicence call build a fresh licence instead
			// of rechecking the same object.
			this.Licence = null;
			// The value passed is 1000 times a number drawn with bounds 3 and 10; a draw of 7
			// gives 7000.
			Holder253.xyw(RandomRange.acmg(random, 3, 10) * 1000);
			attempt++;
		}
		return SydaVan.Engine.Dps.Api.DpsExitCode.Unlicensed;
	}

	private void ReportStatus(string message)
	{
		this.OnAuditMessageReceived(AuditEventFactory.abpq(message));
	}

	protected virtual void OnAuditMessageReceived(SydaVan.LL.SortMessages.CYSALINMessageEventArgs e)
	{
		// The local snapshot keeps a concurrent remove from nulling the handler between the check
		// and the call.
		SydaVan.LL.SortMessages.AuditMessageReceivedHandler auditMessageReceivedHandler = auditMessageReceived;
		if ((auditMessageReceivedHandler == null ? 0 : 1) == 0) {
			return;
		}
		auditMessageReceivedHandler(this, e);
	}

	private void CreateLicence()
	{
		SydaVan.NorneNia.License.ILimeLmLicense iLimeLmLicense = this.Licence;
		if (iLimeLmLicense != null) {
			return;
		}
		// Only the Float licence type sets this flag; server address and port come from settings
		// in either case.
		bool flag = LicenceTypeReader.acjw(this.settings) == SydaVan.Engine.Dps.Params.LicenceType.Float;
		this.Licence = LicenceMessageBuilder.acke(flag, ServerAddressReader.acjy(this.settings), ServerPortReader.acka(this.settings), this.LicenceKey);
	}
}
