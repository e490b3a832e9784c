/*
 * Sets up the program's main window and gates it behind a licence check. The constructor works out
 * a per-version data folder from the executable's location and loads system settings and default
 * options from it. It then either builds a licence object straight away or runs the interactive
 * check, which can end the process. After that it configures the input and output controls from
 * those settings. DoAbc is the licence gate: it handles a floating or a node-locked licence and,
 * when the licence is refused, shows a licence dialog whose outcome and licence replace the
 * current ones. The systemSettings, license and dpsFilePath fields are shared by all of these
 * steps, and the settings are saved back to dpsFilePath after a change.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Linq;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Engine.Dps;
using SydaVan.Engine.Dps.Api;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.SortMessages;
using SydaVan.NorneNia.License;
using SydaVan.UI.Dialogs;
using SydaVan.Winforms.Designer.DpsImportControls;
using SydaVan.Winforms.Designer.DPSOutputControls;
using SydaVan.Winforms.Designer.GenerateControls;
using wyDay.Controls;
using wyDay.TF;

#endregion

namespace SydaVan.NorneNia
{
    /// <summary>
    ///     Main window for NorneNia
    /// </summary>
    public partial class fmMain : Office2007Form
    {
        /// <summary>
        /// Full path of the system settings file inside the per-version data folder.
        /// LoadSystemSettings reads it, and ConfirmSettings, ApplyLicenceType and DoAbc all write
        /// to it.
        /// </summary>
        private string dpsFilePath;
        /// <summary>
        /// Full path of the default options file, which LoadDefaultOptions reads. It sits in the
        /// same data folder as dpsFilePath.
        /// </summary>
        private string optionsFilePath;
        /// <summary>
        /// Folder holding the running executable. The constructor makes it the process's current
        /// directory and builds the data and installer paths from it.
        /// </summary>
        private string sourceFolder;
        private BatchProcessor batchProcessor;
        /// <summary>
        /// Current licence, or null before a check has produced one. DoAbc replaces it with
        /// whatever the licence form or the licence dialog returns.
        /// </summary>
        private SydaVan.NorneNia.License.ILimeLmLicense license;
        private string installerPath;
        private bool isBusy;
        private const int SysCommandCode = 274;
        private const int SysCommandArgument = 61824;
        private const string AppName = "NorneNia";
        private StatusChangedEventHandler statusChangedHandler;
        private AuditMessageReceivedHandler auditMessageHandler;
        private bool isCompactLayout;
        private Image buttonImage;
        private bool downloadFinished;
        private bool isClosing;
        private IContainer components;
        private ToolStrip toolStrip;
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;
        private ToolStripButton toolStripButton3;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton4;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButton5;
        private ToolStripButton toolStripButton6;
        private ToolStripButton toolStripButton7;
        private ToolStripButton toolStripButton8;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripButton toolStripButton9;
        private ToolStripButton toolStripButton10;
        private SuperTabControl mainTabControl;
        private SuperTabControlPanel mainTabPanel;
        private SuperTabItem definePageTab;
        private Bar mainBar;
        private ButtonItem fileMenuItem;
        private ButtonItem exportMenuItem;
        private ButtonItem helpMenuItem;
        private ucDefineInputsDps defineInputsControl;
        private SuperTabControlPanel outputTabPanel;
        private SuperTabItem optionsTab;
        private SuperTabControlPanel summaryTabPanel;
        private SuperTabItem reportTab;
        private SuperTabControlPanel optionsTabPanel;
        private SuperTabItem optionsTab2;
        private OutputTabDPS outputControl;
        private GroupPanel leftGroupPanel;
        private ExpandableSplitter leftSplitter;
        private GroupPanel topGroupPanel;
        private TextBoxX logTextBox;
        private GroupPanel rightGroupPanel;
        private GroupPanel buttonGroupPanel;
        private ButtonX runButton;
        private ButtonX cancelButton;
        private ButtonX closeButton;
        private GroupPanel statusGroupPanel;
        private LabelX statusLabel;
        private LabelX countLabel;
        private LabelX countLabel2;
        private LabelX detailLabel;
        private LabelX fileLabel;
        private LabelX messageLabel;
        private LabelX errorLabel;
        private ButtonX browseButton;
        private ButtonX saveButton;
        private ButtonX loadButton;
        private ucSummary summaryControl;
        private ucDPSOptions optionsControl;
        private BackgroundWorker backgroundWorker;
        private OpenFileDialog openFileDialog;
        private SaveFileDialog saveDialog;
        private AutomaticUpdater autoUpdater;
        private BackgroundWorker licenceWorker;
        private TextBoxX statusTextBox;
        private HelpProvider helpProvider;
        private CircularProgress progressIndicator;
        private BackgroundWorker cleanupWorker;
        private Timer uiTimer;
        private LabelX statusLabel2;
        private LabelX totalLabel;
        private LabelX remainingLabel;
        private Timer pollTimer;
        /// <summary>
        /// Starts as defaults so the field is never null; LoadDefaultOptions replaces it in the
        /// constructor.
        /// </summary>
        private DpsDefaultOptions defaultOptions = new DpsDefaultOptions();
        /// <summary>
        /// Starts as defaults and is replaced by LoadSystemSettings. DoAbc passes it by ref to the
        /// licence dialog factory, so that call can also replace the object.
        /// </summary>
        private DpsSystemSettings systemSettings = new DpsSystemSettings();
        private UserOptions userOptions = new UserOptions();
        private int expectedExitCode = 3;

        /// <summary>
        /// Win32 SendMessage import. It sends a message to a window handle and returns that
        /// window's reply.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(
          IntPtr hWnd,
          int wMsg,
          IntPtr wParam,
          IntPtr lParam);

        /// <summary>
        /// Order matters here: InitializeComponent creates the controls that later lines use, and
        /// the settings must be loaded before their folders are handed to the input and output
        /// controls.
        /// </summary>
        public fmMain()
        {
            // This must run first, because every control referenced below is created here.
            InitializeComponent();
            this.sourceFolder = Path.GetDirectoryName(Application.ExecutablePath);
            // The name of the executable's own folder, used as the last part of the data path. For
            // example, an executable in ...\App gives "App", so both settings files end up under
            // <data folder>\App.
            string versionFolder = new DirectoryInfo(this.sourceFolder).Name;
            // Joins a fixed part onto the executable folder, then swaps one substring of the whole
            // path for another. The result is the base data folder, to which the version folder is
            // appended on the next line.
            string dataFolder = Path.Combine(this.sourceFolder, PayloadLoader.GetString(37167)).Replace(PayloadLoader.GetString(37183), PayloadLoader.GetString(37124));
            dataFolder = Path.Combine(dataFolder, versionFolder);
            this.dpsFilePath = Path.Combine(dataFolder, PayloadLoader.GetString(37042));
            this.optionsFilePath = Path.Combine(dataFolder, PayloadLoader.GetString(37059));
            // The handler is attached before the selected tab is set on the next line, so
            // OnTabChanging also sees that first selection.
            this.mainTabControl.SelectedTabChanging += new EventHandler<SuperTabStripSelectedTabChangingEventArgs>(this.OnTabChanging);
            this.mainTabControl.SelectedTab = this.definePageTab;
            // The second options tab is removed from the strip entirely, so only the remaining
            // tabs are shown.
            this.mainTabControl.Tabs.Remove(this.optionsTab2);
            this.defineInputsControl.AllowMultipleInputs = false;
            this.defineInputsControl.ShowFieldMapping = false;
            this.defineInputsControl.IsDpsMode = true;
            this.installerPath = Path.Combine(this.sourceFolder, PayloadLoader.GetString(37100));
            // Making the executable folder the current directory means any relative path used
            // later resolves there, including the file check below.
            Directory.SetCurrentDirectory(this.sourceFolder);
            this.LoadSystemSettings();
            this.LoadDefaultOptions();
            // When this file exists, a licence object is built directly and the interactive check
            // is skipped. Otherwise CheckLicenseState runs, and it ends the process when the
            // licence is refused.
            if (File.Exists(PayloadLoader.GetString(37296)))
                this.license = new LimeLmLicense();
            else
                this.CheckLicenseState();
            // This uses systemSettings, so it must come after LoadSystemSettings. When no settings
            // file exists, it gets the value from a fresh DpsSystemSettings.
            this.defineInputsControl.DatabaseFolder = this.systemSettings.PathDatabase;
            this.defineInputsControl.ShowSortOptions = false;
            this.defineInputsControl.ShowDpsOptions = true;
            this.outputControl.DataOutputFolder = this.systemSettings.OutputFolder;
            this.outputControl.ShowSummary = true;
            this.outputControl.ShowDpsOptions = true;
            this.InitialiseStatusHandlers();
            this.InitialiseToolbar();
            this.InitialiseLayout();
            this.InitialiseUpdater();
        }

        /// <summary>
        /// A missing file gives default settings. Errors from DpsSystemSettings.Load are not caught
        /// here, so they pass out of the constructor.
        /// </summary>
        private void LoadSystemSettings()
        {
            if (File.Exists(this.dpsFilePath))
                this.systemSettings = DpsSystemSettings.Load(this.dpsFilePath);
            else
                this.systemSettings = new DpsSystemSettings();
        }

        /// <summary>
        /// Same pattern as LoadSystemSettings: a missing file gives defaults, and read errors are
        /// not caught.
        /// </summary>
        private void LoadDefaultOptions()
        {
            if (File.Exists(this.optionsFilePath))
                this.defaultOptions = DpsDefaultOptions.FromXmlFile(this.optionsFilePath);
            else
                this.defaultOptions = new DpsDefaultOptions();
        }

        private void HandleAboutClick(object sender, EventArgs e)
        {
            Functions.ShowAboutForm(this);
        }

        /// <summary>
        /// Asks about the improvement program at most once, records the answer in the settings
        /// file, and then pushes the options to the controls whatever the answer was.
        /// </summary>
        private void ConfirmSettings()
        {
            CipQuestionBox questionBox = null;
            DialogResult result = DialogResult.None;
            if (this.systemSettings.ContinuousImprovementProgram.Ask)
            {
                questionBox = new CipQuestionBox();
                result = questionBox.ShowDialog();
                // Clearing Ask before the save means the question is not shown again on later
                // starts once the file is written.
                this.systemSettings.ContinuousImprovementProgram.Ask = false;
                // The user takes part only if the dialog closed with OK and the take-part choice
                // was ticked. Cancel or closing the dialog counts as declining.
                this.systemSettings.ContinuousImprovementProgram.Active = result == DialogResult.OK && questionBox.TakePart;
                // An existing Id is kept. A new one is generated only the first time a participant
                // has none.
                if (this.systemSettings.ContinuousImprovementProgram.Active && this.systemSettings.ContinuousImprovementProgram.Id == Guid.Empty)
                    this.systemSettings.ContinuousImprovementProgram.Id = Guid.NewGuid();
                // The data folder may not exist yet on a first run, so it is created before Save
                // writes the file into it.
                if (!Directory.Exists(Path.GetDirectoryName(this.dpsFilePath)))
                    Directory.CreateDirectory(Path.GetDirectoryName(this.dpsFilePath));
                this.systemSettings.Save(this.dpsFilePath);
            }
            // A participant's diagnostics log is sent once it has grown past the upload size.
            if (this.systemSettings.ContinuousImprovementProgram.Active)
                this.UploadDiagnostics();
            // This runs on every call, whether or not the question was asked.
            this.ApplyOptionsToControls();
        }

        /// <summary>
        /// Runs the full licence check with no lease drop, no deactivation and no recheck. If it
        /// fails, the process exits with code -28.
        /// </summary>
        private void CheckLicenseState()
        {
            bool isLicensed = this.DoAbc(false, false, false);
            if (!isLicensed)
                Environment.Exit(-28);
            Functions.FixDialogLocation(this);
            // A licence whose Permissions is null gives null, not false, for the comparison. So
            // processing is turned off only when Permissions exists and CanBatch is explicitly
            // false.
            if (this.license != null && this.license.Permissions?.CanBatch == false)
                this.defineInputsControl.DisableProcessing();
        }

        /// <summary>
        /// Callback passed to the licence dialog. It stores the chosen licence type, marks the
        /// licence as floating only for Float, and saves the settings file.
        /// </summary>
        private void ApplyLicenceType(object sender, LicenceType e)
        {
            this.systemSettings.LmLicenceType = e;
            this.license.IsFloating = this.systemSettings.LmLicenceType == LicenceType.Float;
            try
            {
                this.systemSettings.Save(this.dpsFilePath);
            }
            catch (Exception)
            {
                MessageBox.Show("Setting Licence type to " + e + " is not possible with this serial number.", "NorneNia", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// An Interval of zero or less leaves the timer's existing interval in place, but the timer
        /// is still started. For example, Interval 0 keeps the designer value; Interval 5000 sets
        /// 5000 ms.
        /// </summary>
        private void UpdateRefreshTimer()
        {
            int refreshInterval = this.systemSettings.Interval;
            if (refreshInterval > 0)
                this.pollTimer.Interval = this.systemSettings.Interval;
            this.pollTimer.Enabled = true;
        }

        /// <summary>
        /// Returns true when the licence is accepted, either directly or because the licence dialog
        /// closed with OK. dropLease and deactivate act on the current licence first. isReCheck
        /// skips asking for a new floating licence and reuses the current one. Every path that
        /// reaches the end saves the settings.
        /// </summary>
        public bool DoAbc(bool dropLease, bool deactivate, bool isReCheck)
        {
            bool result = false;
            string status = "";
            try
            {
                // Lease release and deactivation run before the licence type is checked. With no
                // licence yet, the null-conditional calls do nothing.
                if (dropLease)
                {
                    log.Debug(PayloadLoader.GetString(37602));
                    this.license?.DropLease();
                }
                if (deactivate)
                {
                    log.Debug(PayloadLoader.GetString(37570));
                    this.license?.Deactivate();
                }
                // Floating and node-locked licences follow separate paths. Both end by showing the
                // licence dialog when they have not already returned.
                if (this.systemSettings.LmLicenceType == LicenceType.Float)
                {
                    log.Debug(PayloadLoader.GetString(37546));
                    frmLicenseQueryBox form;
                    try
                    {
                        // On a first check, a floating licence is asked for through the licence
                        // form. A null result is refused straight away without showing the dialog.
                        if (!isReCheck)
                        {
                            log.Debug(PayloadLoader.GetString(37513));
                            this.license = Functions.LicenceForm(true, this.systemSettings.LicenceFile, this.systemSettings.LicenceHelpFile, this);
                            if (this.license == null)
                            {
                                log.Error(PayloadLoader.GetString(37522));
                                MessageBox.Show(PayloadLoader.GetString(37382), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return false;
                            }
                            log.Debug(PayloadLoader.GetString(38387));
                            Functions.SetSerialsFromLicense(this.license, this);
                        }
                        if (this.license == null)
                        {
                            log.Error(PayloadLoader.GetString(38364));
                            MessageBox.Show(PayloadLoader.GetString(37382), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return false;
                        }
                        // This cast assumes the licence is a LimeLmLicense. Any other type throws
                        // inside this try and lands in the catch below, with status left empty.
                        if ((this.license as LimeLmLicense).TurboFloat.HasLease())
                        {
                            log.Debug(PayloadLoader.GetString(38308));
                            // With a lease held, the licence is accepted only if Permissions
                            // exists, is not a float permission and has not expired. Each other
                            // case sets a status for the dialog.
                            if (this.license.Permissions == null)
                            {
                                log.Error(PayloadLoader.GetString(38274));
                                status = PayloadLoader.GetString(38240);
                            }
                            else if (this.license.Permissions.IsFloat)
                            {
                                log.Error(PayloadLoader.GetString(38157));
                                status = PayloadLoader.GetString(38115);
                            }
                            else if (this.license.Permissions.LicenceExpired)
                            {
                                log.Error(PayloadLoader.GetString(38070));
                                status = PayloadLoader.GetString(37987);
                            }
                            else
                            {
                                log.Debug(PayloadLoader.GetString(37901));
                                return true;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        string noLeaseMessage = PayloadLoader.GetString(38903);
                        if (ex is NoFreeLeasesException)
                        {
                            log.Error(PayloadLoader.GetString(38826));
                            status = noLeaseMessage + PayloadLoader.GetString(38838);
                        }
                        if (ex is InternetException)
                        {
                            log.Error(PayloadLoader.GetString(38738));
                            status = PayloadLoader.GetString(38714);
                        }
                    }
                    // Gets here with an empty status when no lease is held or an unlisted error
                    // occurred. The licence type is read again to choose the message.
                    if (status == "")
                    {
                        if (this.license == null)
                        {
                            log.Error(PayloadLoader.GetString(38573));
                            MessageBox.Show(PayloadLoader.GetString(37382), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                        bool isFloat = this.systemSettings.LmLicenceType == LicenceType.Float;
                        log.Debug(string.Format(PayloadLoader.GetString(38580), isFloat));
                        if (!isFloat && this.license.Permissions != null && !this.license.Permissions.LicenceExpired)
                        {
                            log.Error(PayloadLoader.GetString(38554));
                            status = PayloadLoader.GetString(38490);
                        }
                        if (isFloat)
                        {
                            log.Error(PayloadLoader.GetString(38406));
                            status = PayloadLoader.GetString(39088);
                        }
                    }
                    // From here the dialog decides the outcome. Its licence replaces the current
                    // one, even when the user cancels. The chosen CYSALIN location is stored and the
                    // settings are saved before returning.
                    form = Functions.GetAboutForm(status, ref this.systemSettings, this.license as LimeLmLicense, new LicenceTypeCallback(this.ApplyLicenceType));
                    // The stored licence becomes the dialog's licence whichever way the dialog
                    // closes.
                    result = form.ShowDialog() == DialogResult.OK;
                    this.license = form.LimeLMLicense;
                    DpsSystemSettings.SetLocationOfCysalin(this.systemSettings, form.ActivatedOffline);
                    this.systemSettings.Save(this.dpsFilePath);
                }
                else
                {
                    // The node-locked path asks for a licence through the licence form. A null
                    // result is refused with an error message.
                    this.license = Functions.LicenceForm(false, this.systemSettings.LicenceFile, this.systemSettings.LicenceHelpFile, this);
                    if (this.license == null)
                    {
                        log.Error(PayloadLoader.GetString(39027));
                        MessageBox.Show(PayloadLoader.GetString(38980), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        return false;
                    }
                    // A valid, time-limited licence with fewer than one activation remaining, for
                    // example 0, counts as having none left.
                    bool noActivationsLeft = false;
                    if (this.license.IsValid && this.license.IsTimeLimited)
                    {
                        cysalinLicenseActivate activation = (cysalinLicenseActivate)(this.license as LimeLmLicense);
                        noActivationsLeft = activation != null && activation.ActivationsRemaining < 1;
                    }
                    // The branches below are tried in order, and each one can return true at once
                    // when the licence is genuine. Otherwise a branch records a status that the
                    // licence dialog shows later.
                    if (noActivationsLeft)
                    {
                        if (this.license.IsGenuine)
                            return true;
                        log.Error(PayloadLoader.GetString(38922));
                        status = PayloadLoader.GetString(39888);
                    }
                    else if (this.license.GracePeriodExpired)
                    {
                        log.Error(PayloadLoader.GetString(39831));
                        status = PayloadLoader.GetString(39802);
                    }
                    else if (this.license.IsTrial && this.license.Permissions != null && this.license.Permissions.DaysLeft > 0.0)
                    {
                        log.Debug(string.Format(PayloadLoader.GetString(39733), this.license.IsTrial, this.license.Permissions?.DaysLeft));
                        try
                        {
                            if (this.license.IsGenuine)
                            {
                                log.Info(PayloadLoader.GetString(39702));
                                return true;
                            }
                            log.Info(PayloadLoader.GetString(39633));
                            status = PayloadLoader.GetString(39559);
                            if (!this.license.IsTrial)
                                log.Error(PayloadLoader.GetString(39439));
                        }
                        catch (Exception ex)
                        {
                            log.Error(ex, PayloadLoader.GetString(40414) + FLogging.Exception(ex));
                            MessageBox.Show(FLogging.Exception(ex), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    else if (!this.license.IsValid || this.license.Permissions == null || (cysalinLicenseActivate)(this.license as LimeLmLicense) == null || ((cysalinLicenseActivate)(this.license as LimeLmLicense)).HasInvalidDate)
                    {
                        status = PayloadLoader.GetString(40379);
                        cysalinLicenseActivate activation = (cysalinLicenseActivate)(this.license as LimeLmLicense);
                        log.Error(string.Format(PayloadLoader.GetString(40265), this.license.IsValid, this.license.Permissions == null)
                            + string.Format(PayloadLoader.GetString(40227), activation == null, activation?.IsDateValid));
                    }
                    else if (!this.license.IsActivated)
                    {
                        log.Debug(string.Format(PayloadLoader.GetString(40198), this.license.IsTimeLimited, (cysalinLicenseActivate)(this.license as LimeLmLicense) == null));
                        cysalinLicenseActivate activation = (cysalinLicenseActivate)(this.license as LimeLmLicense);
                        // A time-limited licence that is not activated is still accepted while
                        // days remain before expiry. The user is warned with the count, for
                        // example 12 days.
                        if (this.license.IsTimeLimited && activation != null)
                        {
                            log.Debug(PayloadLoader.GetString(40157));
                            if (this.license.IsGenuine)
                            {
                                log.Debug(PayloadLoader.GetString(40120));
                                return true;
                            }
                            log.Debug(PayloadLoader.GetString(40088));
                            int daysUntilExpiry = activation.DaysUntilExpiry;
                            log.Debug(string.Format(PayloadLoader.GetString(40060), daysUntilExpiry));
                            if (daysUntilExpiry > 0)
                            {
                                status = string.Format(PayloadLoader.GetString(40005), daysUntilExpiry);
                                MessageBox.Show(status, PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return true;
                            }
                        }
                        else
                        {
                            status = PayloadLoader.GetString(40931);
                            log.Error(PayloadLoader.GetString(40893));
                        }
                    }
                    // Any time-limited licence with activation data gets this second chance, even
                    // when a branch above set a status. A genuine licence, or one with days left,
                    // returns true here.
                    if (this.license.IsTimeLimited && (cysalinLicenseActivate)(this.license as LimeLmLicense) != null)
                    {
                        log.Debug(PayloadLoader.GetString(40830));
                        if (this.license.IsGenuine)
                        {
                            log.Debug(PayloadLoader.GetString(40673));
                            return true;
                        }
                        log.Debug(PayloadLoader.GetString(40642));
                        cysalinLicenseActivate activation = (cysalinLicenseActivate)(this.license as LimeLmLicense);
                        int daysRemaining = activation.DaysUntilExpiry;
                        log.Debug(string.Format(PayloadLoader.GetString(40632), daysRemaining));
                        if (daysRemaining > 0)
                        {
                            status = string.Format(PayloadLoader.GetString(40005), daysRemaining);
                            MessageBox.Show(status, PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return true;
                        }
                    }
                    // A valid licence with no status so far passes only if its permissions exist,
                    // are not float permissions and it is activated. This is the only place result
                    // is set to true without a dialog.
                    if (this.license.IsValid && status == "")
                    {
                        if (this.license.Permissions == null)
                        {
                            log.Error(PayloadLoader.GetString(40526));
                            status = PayloadLoader.GetString(40542);
                        }
                        else if (this.license.Permissions.IsFloat)
                        {
                            log.Error(PayloadLoader.GetString(40479));
                            status = PayloadLoader.GetString(33248);
                        }
                        else if (!this.license.IsActivated)
                        {
                            log.Error(PayloadLoader.GetString(33193));
                            status = PayloadLoader.GetString(33215);
                        }
                        else
                        {
                            log.Debug(PayloadLoader.GetString(33095));
                            result = true;
                        }
                    }
                    else if (status == "")
                    {
                        bool isFloater = this.systemSettings.LmLicenceType == LicenceType.Float;
                        if (!isFloater && this.license.Permissions != null && !this.license.Permissions.LicenceExpired)
                        {
                            log.Debug(PayloadLoader.GetString(33051));
                            status = PayloadLoader.GetString(32895);
                        }
                        if (isFloater)
                        {
                            log.Debug(PayloadLoader.GetString(32827));
                            status = PayloadLoader.GetString(33779);
                        }
                    }
                    // Every refusal reaches this dialog with the status gathered above. The
                    // dialog's answer becomes the result, its licence replaces the current one,
                    // and the settings are saved.
                    if (!result)
                    {
                        log.Debug(PayloadLoader.GetString(33714));
                        frmLicenseQueryBox form = Functions.GetAboutForm(status, ref this.systemSettings, this.license as LimeLmLicense, new LicenceTypeCallback(this.ApplyLicenceType));
                        result = form.ShowDialog() == DialogResult.OK;
                        this.license = form.LimeLMLicense;
                        DpsSystemSettings.SetLocationOfCysalin(this.systemSettings, form.ActivatedOffline);
                        this.systemSettings.Save(this.dpsFilePath);
                    }
                }
            }
            catch (Exception ex)
            {
                log.Error(ex, PayloadLoader.GetString(33695) + FLogging.Exception(ex));
                MessageBox.Show(PayloadLoader.GetString(33611) + FLogging.Exception(ex), PayloadLoader.GetString(38392), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return false;
            }
            // Saves once more on every path that reaches here, so on the floating path the file is
            // written twice.
            this.systemSettings.Save(this.dpsFilePath);
            return result;
        }

        /// <summary>
        /// When the splitter's panel is collapsed, the right panel fills the space. When it is
        /// expanded, docking is turned off so OnSplitterMoved can size the panel by hand.
        /// </summary>
        private void OnExpandedChanged(object sender, ExpandedChangeEventArgs e)
        {
            if (!e.NewExpandedValue)
                this.rightGroupPanel.Dock = DockStyle.Fill;
            else
                this.rightGroupPanel.Dock = DockStyle.None;
        }

        /// <summary>
        /// Keeps the right panel's width and sets its height to 5 pixels above the splitter. For
        /// example, a splitter at Y 300 gives a height of 295.
        /// </summary>
        private void OnSplitterMoved(object sender, SplitterEventArgs e)
        {
            this.rightGroupPanel.Size = new Size(this.rightGroupPanel.Size.Width, this.leftSplitter.Location.Y - 5);
        }
    }
}
