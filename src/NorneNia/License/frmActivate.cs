/*
 * Shows a fixed-size dialog that displays and changes the activation state of a license object
 * passed in by the caller. It supports online activation by product key, online deactivation, an
 * online license check, and offline activation and deactivation through request and response
 * files. Every action goes through the shared activatedLicense field, which EnsureLicenseLoaded
 * and the LicenseData calls may replace, and through localLicenseStatus, which the caller reads
 * through ActivateLicenseStatus. Button captions double as state: bActivate's text picks activate
 * or deactivate, and buttonX7's text picks request or deactivation file. UpdateScreen rebuilds
 * labels and status from the license's Permissions after most changes.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SydaVan.LL.Proxy;
using wyDay.TurboActivate;

namespace SydaVan.NorneNia.License
{
    /// <summary>
    /// The parameterised constructor is the one that attaches a license; the parameterless one only
    /// builds the controls and leaves activatedLicense null.
    /// </summary>
    public class frmActivate : DevComponents.DotNetBar.Office2007Form
    {
        private LicenceTypeCallback licenceCallback;     
		/// <summary>
		/// These captions are compared against button text in bActivate_Click and buttonX7_Click,
		/// so changing a value here changes which branch those handlers take.
		/// </summary>
		private const string STR_Activate = "Activate";
		private const string STR_Deactivate = "Deactivate";
		private const string STR_SaveRequestFile = "Save Request File";
		private const string STR_NotActivated = "Not Activated";
		private const string STR_ActivationFailed = "Activation failed";
		private const string STR_SaveDeactivationFile = "Save Deactivation File";
        private const string STR_OfflineActivation = "Offline Activation";
		/// <summary>
		/// Set only by the constructor, for a trial license with fewer than one day left; it makes
		/// the Close button exit the whole application after confirmation.
		/// </summary>
		private bool trialExpired = false;

        /// <summary>
        /// The license currently shown. EnsureLicenseLoaded, ActivateLicense, buttonX3_Click and
        /// SaveDeactivationFile can replace it, so LimeLmLicense and Permissions return the latest
        /// replacement, not necessarily the object the caller passed in.
        /// </summary>
        private ILimeLmLicense activatedLicense = null;
		private ProxySettings cysalinProxySettings;
        /// <summary>
        /// Set to true by LoadActivationFile after a response file is applied. UpdateScreen uses it
        /// to choose the online or offline caption, EnsureLicenseLoaded passes it to the factory,
        /// and UpdateActivation and DeactivateLicense set it back to false.
        /// </summary>
        private bool boolActivatedOffline = false;

        #region Windows Form Designer generated code
        /// <summary>
        /// Builds a fixed 434x378 dialog whose group boxes hold the key entry, the
        /// activate/deactivate pair, the file buttons, and the offline and history labels.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmActivate));
            this.buttonX2 = new DevComponents.DotNetBar.ButtonX();
            this.SaveRequestFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.SaveLicenceFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.pnlActivation = new System.Windows.Forms.GroupBox();
            this.labelX30 = new DevComponents.DotNetBar.LabelX();
            this.txtPKey = new System.Windows.Forms.TextBox();
            this.pnlButtons = new System.Windows.Forms.GroupBox();
            this.buttonX3 = new DevComponents.DotNetBar.ButtonX();
            this.bActivate = new DevComponents.DotNetBar.ButtonX();
            this.pnlStatus = new System.Windows.Forms.GroupBox();
            this.buttonX6 = new DevComponents.DotNetBar.ButtonX();
            this.buttonX7 = new DevComponents.DotNetBar.ButtonX();
            this.pnlOfflineStatus = new System.Windows.Forms.GroupBox();
            this.labelX3 = new DevComponents.DotNetBar.LabelX();
            this.pnlOfflineActivation = new System.Windows.Forms.GroupBox();
            this.labelX2 = new DevComponents.DotNetBar.LabelX();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.labelX6 = new DevComponents.DotNetBar.LabelX();
            this.labelX4 = new DevComponents.DotNetBar.LabelX();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.pnlActivation.SuspendLayout();
            this.pnlButtons.SuspendLayout();
            this.pnlStatus.SuspendLayout();
            this.pnlOfflineStatus.SuspendLayout();
            this.pnlOfflineActivation.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonX2
            // 
            this.buttonX2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX2.Location = new System.Drawing.Point(168, 309);
            this.buttonX2.Name = "buttonX2";
            this.buttonX2.Size = new System.Drawing.Size(75, 23);
            this.buttonX2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX2.TabIndex = 4;
            this.buttonX2.Text = "Close";
            this.buttonX2.Click += new System.EventHandler(this.buttonX2_Click);
            // 
            // SaveRequestFileDialog
            // 
            this.SaveRequestFileDialog.DefaultExt = "bin";
            this.SaveRequestFileDialog.FileName = "application_activation.bin";
            this.SaveRequestFileDialog.Filter = "Bin|*.bin|All Files|*.*";
            // 
            // SaveLicenceFileDialog
            // 
            this.SaveLicenceFileDialog.FileName = "activation_response.bin";
            // 
            // pnlActivation
            // 
            this.pnlActivation.Controls.Add(this.linkLabel1);
            this.pnlActivation.Controls.Add(this.labelX4);
            this.pnlActivation.Controls.Add(this.labelX30);
            this.pnlActivation.Controls.Add(this.txtPKey);
            this.pnlActivation.Location = new System.Drawing.Point(12, 47);
            this.pnlActivation.Name = "pnlActivation";
            this.pnlActivation.Size = new System.Drawing.Size(396, 110);
            this.pnlActivation.TabIndex = 65;
            this.pnlActivation.TabStop = false;
            this.pnlActivation.Text = "Activation";
            // 
            // labelX30
            // 
            // 
            // 
            // 
            this.labelX30.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX30.Location = new System.Drawing.Point(8, 14);
            this.labelX30.Name = "labelX30";
            this.labelX30.Size = new System.Drawing.Size(382, 23);
            this.labelX30.TabIndex = 4;
            this.labelX30.Text = "Enter your software license key and then click the [Activate] button.";
            // 
            // txtPKey
            // 
            this.txtPKey.Location = new System.Drawing.Point(8, 40);
            this.txtPKey.Name = "txtPKey";
            this.txtPKey.Size = new System.Drawing.Size(382, 20);
            this.txtPKey.TabIndex = 3;
            // 
            // pnlButtons
            // 
            this.pnlButtons.Controls.Add(this.buttonX3);
            this.pnlButtons.Controls.Add(this.bActivate);
            this.pnlButtons.Location = new System.Drawing.Point(12, 163);
            this.pnlButtons.Name = "pnlButtons";
            this.pnlButtons.Size = new System.Drawing.Size(148, 48);
            this.pnlButtons.TabIndex = 66;
            this.pnlButtons.TabStop = false;
            this.pnlButtons.Text = "Activation";
            // 
            // buttonX3
            // 
            this.buttonX3.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX3.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX3.Location = new System.Drawing.Point(76, 19);
            this.buttonX3.Name = "buttonX3";
            this.buttonX3.PopupSide = DevComponents.DotNetBar.ePopupSide.Top;
            this.buttonX3.Size = new System.Drawing.Size(66, 23);
            this.buttonX3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX3.TabIndex = 63;
            this.buttonX3.Text = "Deactivate";
            this.buttonX3.Click += new System.EventHandler(this.buttonX3_Click);
            // 
            // bActivate
            // 
            this.bActivate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bActivate.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.bActivate.Location = new System.Drawing.Point(6, 19);
            this.bActivate.Name = "bActivate";
            this.bActivate.Size = new System.Drawing.Size(66, 23);
            this.bActivate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.bActivate.TabIndex = 62;
            this.bActivate.Text = "Activate";
            this.bActivate.Click += new System.EventHandler(this.bActivate_Click);
            // 
            // pnlStatus
            // 
            this.pnlStatus.Controls.Add(this.buttonX6);
            this.pnlStatus.Controls.Add(this.buttonX7);
            this.pnlStatus.Location = new System.Drawing.Point(164, 163);
            this.pnlStatus.Name = "pnlStatus";
            this.pnlStatus.Size = new System.Drawing.Size(244, 48);
            this.pnlStatus.TabIndex = 67;
            this.pnlStatus.TabStop = false;
            this.pnlStatus.Text = "Online";
            // 
            // buttonX6
            // 
            this.buttonX6.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX6.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX6.Location = new System.Drawing.Point(124, 19);
            this.buttonX6.Name = "buttonX6";
            this.buttonX6.ShowSubItems = false;
            this.buttonX6.Size = new System.Drawing.Size(114, 23);
            this.buttonX6.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX6.TabIndex = 63;
            this.buttonX6.Text = "Save activation file";
            this.buttonX6.Click += new System.EventHandler(this.buttonX6_Click);
            // 
            // buttonX7
            // 
            this.buttonX7.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonX7.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.buttonX7.Location = new System.Drawing.Point(6, 19);
            this.buttonX7.Name = "buttonX7";
            this.buttonX7.Size = new System.Drawing.Size(114, 23);
            this.buttonX7.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.buttonX7.TabIndex = 62;
            this.buttonX7.Text = "Save request file";
            this.buttonX7.Click += new System.EventHandler(this.buttonX7_Click);
            // 
            // pnlOfflineStatus
            // 
            this.pnlOfflineStatus.Controls.Add(this.labelX3);
            this.pnlOfflineStatus.Location = new System.Drawing.Point(12, 215);
            this.pnlOfflineStatus.Name = "pnlOfflineStatus";
            this.pnlOfflineStatus.Size = new System.Drawing.Size(396, 40);
            this.pnlOfflineStatus.TabIndex = 68;
            this.pnlOfflineStatus.TabStop = false;
            this.pnlOfflineStatus.Text = "Offline";
            // 
            // labelX3
            // 
            this.labelX3.AutoSize = true;
            // 
            // 
            // 
            this.labelX3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX3.Location = new System.Drawing.Point(9, 19);
            this.labelX3.Name = "labelX3";
            this.labelX3.Size = new System.Drawing.Size(68, 15);
            this.labelX3.TabIndex = 55;
            this.labelX3.Text = "Offline activation :";
            // 
            // pnlOfflineActivation
            // 
            this.pnlOfflineActivation.Controls.Add(this.labelX2);
            this.pnlOfflineActivation.Controls.Add(this.labelX1);
            this.pnlOfflineActivation.Location = new System.Drawing.Point(12, 3);
            this.pnlOfflineActivation.Name = "pnlOfflineActivation";
            this.pnlOfflineActivation.Size = new System.Drawing.Size(396, 40);
            this.pnlOfflineActivation.TabIndex = 69;
            this.pnlOfflineActivation.TabStop = false;
            this.pnlOfflineActivation.Text = "Offline activations";
            // 
            // labelX2
            // 
            this.labelX2.AutoSize = true;
            // 
            // 
            // 
            this.labelX2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX2.Location = new System.Drawing.Point(9, 19);
            this.labelX2.Name = "labelX2";
            this.labelX2.Size = new System.Drawing.Size(45, 15);
            this.labelX2.TabIndex = 55;
            this.labelX2.Text = "labelX2";
            // 
            // labelX1
            // 
            this.labelX1.AutoSize = true;
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(115, 19);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(50, 15);
            this.labelX1.TabIndex = 54;
            this.labelX1.Text = "labelX1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelX6);
            this.groupBox1.Location = new System.Drawing.Point(12, 259);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(396, 40);
            this.groupBox1.TabIndex = 70;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "History";
            // 
            // labelX6
            // 
            this.labelX6.AutoSize = true;
            // 
            // 
            // 
            this.labelX6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX6.Location = new System.Drawing.Point(9, 19);
            this.labelX6.Name = "labelX6";
            this.labelX6.Size = new System.Drawing.Size(50, 15);
            this.labelX6.TabIndex = 55;
            this.labelX6.Text = "Generated";
            // 
            // labelX4
            // 
            this.labelX4.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.labelX4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX4.Location = new System.Drawing.Point(8, 66);
            this.labelX4.Name = "labelX4";
            this.labelX4.Size = new System.Drawing.Size(382, 22);
            this.labelX4.TabIndex = 5;
            this.labelX4.Text = "Licensed sites";
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.Location = new System.Drawing.Point(6, 85);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(164, 13);
            this.linkLabel1.TabIndex = 54;
            this.linkLabel1.UseCompatibleTextRendering = true;
            this.linkLabel1.Text = "www.vendor.example";
            // 
            // frmActivate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(418, 339);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.pnlOfflineActivation);
            this.Controls.Add(this.pnlOfflineStatus);
            this.Controls.Add(this.pnlActivation);
            this.Controls.Add(this.pnlStatus);
            this.Controls.Add(this.pnlButtons);
            this.Controls.Add(this.buttonX2);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(434, 378);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(434, 378);
            this.Name = "frmActivate";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.pnlActivation.ResumeLayout(false);
            this.pnlActivation.PerformLayout();
            this.pnlButtons.ResumeLayout(false);
            this.pnlStatus.ResumeLayout(false);
            this.pnlOfflineStatus.ResumeLayout(false);
            this.pnlOfflineStatus.PerformLayout();
            this.pnlOfflineActivation.ResumeLayout(false);
            this.pnlOfflineActivation.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        /// <summary>
        /// InitializeComponent never assigns this, so the null check in Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DevComponents.DotNetBar.ButtonX buttonX2;
        /// <summary>
        /// Although it is an OpenFileDialog, LoadActivationFile uses it to pick the activation
        /// response file to apply.
        /// </summary>
        private System.Windows.Forms.OpenFileDialog SaveLicenceFileDialog;
        private System.Windows.Forms.SaveFileDialog SaveRequestFileDialog;
        private System.Windows.Forms.GroupBox pnlActivation;
        private DevComponents.DotNetBar.LabelX labelX30;
        private System.Windows.Forms.TextBox txtPKey;
        private System.Windows.Forms.GroupBox pnlButtons;
        private DevComponents.DotNetBar.ButtonX buttonX3;
        private DevComponents.DotNetBar.ButtonX bActivate;
        private System.Windows.Forms.GroupBox pnlStatus;
        private System.Windows.Forms.GroupBox pnlOfflineActivation;
        private DevComponents.DotNetBar.ButtonX buttonX6;
        private DevComponents.DotNetBar.ButtonX buttonX7;
        private System.Windows.Forms.GroupBox pnlOfflineStatus;
        private DevComponents.DotNetBar.LabelX labelX3;
        private DevComponents.DotNetBar.LabelX labelX2;
        private DevComponents.DotNetBar.LabelX labelX1;
        private System.Windows.Forms.GroupBox groupBox1;
        private DevComponents.DotNetBar.LabelX labelX6;
        private DevComponents.DotNetBar.LabelX labelX4;
        private System.Windows.Forms.LinkLabel linkLabel1;
        #endregion

		/// <summary>
		/// Used as the caption of every message box and, with a suffix, as the window title.
		/// </summary>
		public string AppName
		{
			get { return (appName.Length > 15 && String.Equals(appName.Substring(0, 15), "SydaVan.")) ? appName.Substring(15) : appName; }
		}

		/// <summary>
		/// Reads through the current activatedLicense, so it reflects any replacement made while
		/// the dialog was open.
		/// </summary>
		public Permissions Permissions
		{
			get { return activatedLicense.Permissions; }
		}

        public ILimeLmLicense LimeLmLicense
        {
            get { return activatedLicense; }
        }
        
        /// <summary>
        /// Starts as Unlicensed. The constructor and UpdateScreen set it to Activated, and the
        /// failure paths set it to Unlicensed, MaxActivationsUsed or Revoked; callers read it after
        /// the dialog closes.
        /// </summary>
        public LicenseStatus ActivateLicenseStatus
		{
			get { return localLicenseStatus; }
		}

		private LicenseStatus localLicenseStatus = LicenseStatus.Unlicensed;

		#region Constructor and destructor
		/// <summary>
		/// The field initializer runs before the constructor body, so AppName already has a value
		/// when the title is set.
		/// </summary>
		private string appName = Application.ProductName;
		/// <summary>
		/// Builds the controls only; with no license attached, any handler that reads
		/// activatedLicense has nothing to work on.
		/// </summary>
		public frmActivate()
		{
			InitializeComponent();
		}

        /// <summary>
        /// The setter redraws immediately. If no license is attached yet, UpdateScreen's catch
        /// shows an error box and sets the status to Unlicensed.
        /// </summary>
        public bool ActivatedOffline { get => boolActivatedOffline; set { boolActivatedOffline = value; UpdateScreen();  } }

        public bool IsMachinePermanent { get; set; }

        /// <summary>
        /// Reads and writes the key text box directly; UpdateScreen overwrites it with the stored
        /// key whenever the license has Permissions.
        /// </summary>
        public string ProductKey
        {
            get { return txtPKey.Text; }
            set { txtPKey.Text = value; }
        }

        /// <summary>
        /// The activation the dialog ended with, for the caller's licence.
        /// </summary>
        public cysalinLicenseActivate ActivationData => (activatedLicense as LimeLmLicense)?.Activation;

        /// <summary>
        /// A factory wrapper; SimpleModeInit then shows the result modally.
        /// </summary>
        public static frmActivate CreateFormSimple(ILimeLmLicense cysalinLmLicense, ProxySettings proxySetting, LicenceTypeCallback licenceTypeCallback)
        {
            return new frmActivate(cysalinLmLicense, proxySetting, licenceTypeCallback);
        }

        /// <summary>
        /// Blocks until the dialog closes, after which the caller can read ActivateLicenseStatus
        /// and LimeLmLicense.
        /// </summary>
        public void SimpleModeInit()
        {
            ShowDialog();
        }

		/// <summary>
		/// Builds the controls, sets the title, stores the license and proxy, and loads license
		/// data if needed. It then sets captions and status from IsActivated and the trial state,
		/// and UpdateScreen refines them. If any step throws, the dialog still opens with cleared
		/// labels and an Activate caption.
		/// </summary>
		public frmActivate(ILimeLmLicense cysalinLmLicense, ProxySettings proxySetting, LicenceTypeCallback licenceTypeCallback)
		{
            // Assigned before the try block, so the callback is kept even if the rest of
            // initialisation throws.
            licenceCallback = licenceTypeCallback;

			try
			{
				InitializeComponent();
				this.Text = AppName + " - Software License";
				activatedLicense = cysalinLmLicense;

				cysalinProxySettings = proxySetting;

                // Must run before IsActivated is read: a null license, or a LimeLmLicense without
                // Activation, is replaced here with freshly loaded data.
                EnsureLicenseLoaded();

                if (activatedLicense.IsActivated)
                {
                    if (activatedLicense.IsActivated)
                    {
                        bActivate.Text = STR_Deactivate;
                        localLicenseStatus = LicenseStatus.Activated;
                        buttonX7.Text = STR_SaveDeactivationFile;
                    }
                    else
                    {
                        bActivate.Text = STR_Activate;
                        buttonX7.Text = STR_SaveRequestFile;
                    }

                    // Example: a trial with TrialDaysRemaining 0 was marked Activated just above,
                    // is downgraded to Unlicensed here, and trialExpired makes Close exit the
                    // application.
                    if (activatedLicense.IsTrial && activatedLicense.TrialDaysRemaining < 1)
                    {
                        localLicenseStatus = LicenseStatus.Unlicensed;
                        trialExpired = true;
                    }
                }
                else
                {
                    // ClearLabels runs first because it blanks labelX3, which the following lines
                    // then fill in.
                    ClearLabels();
                    bActivate.Text = STR_Activate;
                    labelX2.Text = STR_NotActivated;
                    labelX3.Text = STR_NotActivated;
                    bActivate.Text = STR_Activate;
                    buttonX7.Text = STR_SaveRequestFile;
                }
                // UpdateScreen re-derives the status from Permissions and, in most branches,
                // replaces the status computed above.
                this.UpdateScreen();
			} 
			catch
			{
				ClearLabels();
				this.bActivate.Text = STR_Activate;
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion 

        /// <summary>
        /// The button's caption decides the action: Deactivate asks for confirmation and
        /// deactivates online; any other caption attempts online activation with the typed key.
        /// </summary>
        private void bActivate_Click(object sender, EventArgs e)
        {
            if (bActivate.Text == STR_Deactivate)
                DeactivateLicense(false);
            else
                ActivateLicense(isOffline: false);
        }

	    /// <summary>
	    /// Returns silently unless the current license is a LimeLmLicense. It saves and checks the
	    /// typed key and activates; if IsActivated is still false, it refreshes once and checks
	    /// again before reporting failure. The two known key exceptions set MaxActivationsUsed or
	    /// Revoked, while other exceptions only show a message and leave the status unchanged.
	    /// isOffline affects only the wording passed to UpdateActivation.
	    /// </summary>
	    private void ActivateLicense(bool isOffline)
        {
            LimeLmLicense CYSALINLicense = activatedLicense as LimeLmLicense;
            if (CYSALINLicense == null) return;

            try
			{
				if (!String.IsNullOrEmpty(this.txtPKey.Text))
				{
                    // A license without an Activation object is replaced by a newly created one,
                    // and activatedLicense follows it so the checks below see the same object.
                    if (CYSALINLicense.Activation == null)
                    {
                        CYSALINLicense = LicenseData.CreateLicense(false, cysalinProxySettings);
                        activatedLicense = CYSALINLicense;
                    }

                    // Activate runs only if CheckAndSavePKey accepts the key. A rejected key falls
                    // through to the IsActivated checks and, unless the license is already
                    // activated, ends in the failure message.
                    if (CYSALINLicense.Activation.CheckAndSavePKey(txtPKey.Text))
                        CYSALINLicense.Activation.Activate(LicenseData.GetActivateOptions());

                    if (activatedLicense.IsActivated)
                    {
                        UpdateActivation(isOffline);
                    }
                    else
                    {
                        // A single refresh gives the license a second chance to report activation
                        // before failure is declared.
                        activatedLicense.Refresh();

                        if (activatedLicense.IsActivated)
                        {
                            UpdateActivation(isOffline);
                        }
                        else
                        {
                            labelX2.Text = STR_ActivationFailed;
                            MessageBox.Show(STR_ActivationFailed, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
				}
				else
					MessageBox.Show("Invalid Product Key");
			}
			catch (PkeyMaxUsedException ex)
			{
				// Reached when the key's activation limit is used up. These specific catches must
				// stay ahead of catch (Exception), which C# rejects as unreachable if it comes
				// first.
				MessageBox.Show("Activation process failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				localLicenseStatus = LicenseStatus.MaxActivationsUsed;
			}
			catch (PkeyRevokedException)
			{
				MessageBox.Show("The license has been revoked. No support was provided for your product key.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				localLicenseStatus = LicenseStatus.Revoked;
			}
			catch (Exception ex)
			{
				MessageBox.Show("Activation process failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
        }

        /// <summary>
        /// method gets called on any online/offline activation
        /// </summary>
        /// <param name="isOffline">the license was activated offline.</param>
        private void UpdateActivation(bool isOffline)
        {
            // isOffline changes only the message wording, for example "Offline Activation
            // completed successfully."
            string message = "Activation";
            if (isOffline)
                message = STR_OfflineActivation;

            // Cleared before UpdateScreen runs, so the display shows "Activated online".
            boolActivatedOffline = false;

            // With no Permissions, no message box appears and only the two captions below change.
            if (activatedLicense.Permissions != null)
            {
                UpdateScreen();

                // UpdateScreen has just run and may have set Activated; an expired or disabled
                // license downgrades the status to Unlicensed here.
                if (activatedLicense.Permissions.LicenceExpired)
                {
                    MessageBox.Show(message + " completed, but the license has expired.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    localLicenseStatus = LicenseStatus.Unlicensed;
                }
                else if (activatedLicense.Permissions.IsDisabled)
                {
                    MessageBox.Show(message + " completed, but the license is disabled.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    localLicenseStatus = LicenseStatus.Unlicensed;
                }
                else
                {
                    MessageBox.Show(message + " completed successfully.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }

            // Set whether or not Permissions exist, so the next bActivate click deactivates.
            bActivate.Text = STR_Deactivate;
            buttonX7.Text = STR_SaveDeactivationFile;
        }

        /// <summary>
        /// Compares today's calendar date with Expires to pick one of three texts: on or before
        /// expiry, the days left; more than seven days after, a plain expiry date; otherwise red
        /// text with the grace days left. Example: Expires on the 10th and today the 13th gives 10
        /// + 7 - 13 = 4 days of grace. A disabled license replaces the text at the end.
        /// </summary>
        private void UpdateExpiryInfo()
        {
            int daysRemaining;
            DateTime date;
            TimeSpan graceLeft;

            labelX1.Visible = true;
            daysRemaining = (int)activatedLicense.Permissions.DaysLeft;
            date = DateTime.Now;

            if (date.Date <= activatedLicense.Permissions.Expires.Date)
            {
                labelX1.Text = String.Format("Valid until {0} ({1} days left)", activatedLicense.Permissions.Expires.ToString("dd/MM/yyyy"), daysRemaining);
            }
            else if (DateTime.Now.Date > activatedLicense.Permissions.Expires.AddDays(7d).Date)
            {
                labelX1.Text = "Expired on " + activatedLicense.Permissions.Expires.ToString("dd/MM/yyyy");
            }
            else
            {
                date = activatedLicense.Permissions.Expires;
                // Today is truncated to midnight, so any time of day on Expires adds hours that
                // .Days then drops.
                graceLeft = date.AddDays(7d) - DateTime.Now.Date;
                labelX1.ForeColor = System.Drawing.Color.Red;
                labelX1.Text = String.Format("Expired on {0}, {1} days of grace left", activatedLicense.Permissions.Expires.ToString("dd/MM/yyyy"), graceLeft.Days);
            }

            if (activatedLicense.Permissions.IsDisabled)
                labelX1.Text = "License disabled";
        }

        /// <summary>
        /// Only sets labelX3 to "Licensed"; UpdateScreen may later overwrite it with the
        /// re-verification warning.
        /// </summary>
        private void UpdateLicenseHistory()
        {
            if (activatedLicense.Permissions != null)
                labelX3.Text = "Licensed";
        }

        /// <summary>
        /// Clears the labels and, when Permissions exist, fills in the expiry, description,
        /// history, key and captions. The status becomes Unlicensed without Permissions. It becomes
        /// Activated when the license is offline-activated and genuine, or when no reactivation is
        /// needed, and is left unchanged otherwise. Any exception shows a message and sets
        /// Unlicensed.
        /// </summary>
        private void UpdateScreen()
        {
            try
            {
                ClearLabels();

                if (activatedLicense.Permissions == null)
                {
                    localLicenseStatus = LicenseStatus.Unlicensed;
                }
                else
                {
                    bActivate.Text = STR_Deactivate;
                    UpdateExpiryInfo();
                    labelX6.Text = activatedLicense.Permissions.Description;
                    UpdateLicenseHistory();

                    if (boolActivatedOffline)
                    {
                        labelX2.Text = "Activated offline";
                        buttonX3.Enabled = false;
                    }
                    else
                    {
                        labelX2.Text = "Activated online";
                        buttonX3.Enabled = true;
                    }

                    pnlStatus.Text = "Offline deactivation";
                    buttonX7.Text = STR_SaveDeactivationFile;
                    // Replaces whatever key the user typed with the stored key.
                    txtPKey.Text = activatedLicense.Permissions.ProductKey;

                    if (boolActivatedOffline && activatedLicense.IsGenuine)
                    {
                        localLicenseStatus = LicenseStatus.Activated;
                    }
                    else if (activatedLicense.NeedsReactivation)
                    {
                        labelX3.Text = "Re-verification required";
                        labelX3.ForeColor = System.Drawing.Color.Red;
                    }
                    else
                    {
                        localLicenseStatus = LicenseStatus.Activated;
                    }
                }

                // Overrides the Enabled value chosen from boolActivatedOffline above, so buttonX3
                // ends up enabled exactly when the license reports IsActivated.
                buttonX3.Enabled = activatedLicense.IsActivated;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error while loading license: " + ex.Message);
                localLicenseStatus = LicenseStatus.Unlicensed;
            }
		}

        /// <summary>
        /// Hides the expiry label and leaves labelX1, labelX3 and labelX6 empty; labelX2 and the
        /// button captions are left for callers to set.
        /// </summary>
        private void ClearLabels()
        {
            labelX1.Visible = false;
            labelX3.Text = STR_NotActivated;
            labelX6.Text = "";
            labelX1.Text = "";
            labelX3.Text = "";
        }

		/// <summary>
		/// If the trial has expired or the status is Unlicensed, closing asks for confirmation and
		/// then calls Application.Exit, which ends the whole application, not just this dialog;
		/// Cancel keeps the dialog open. Otherwise only the dialog closes.
		/// </summary>
		private void buttonX2_Click(object sender, EventArgs e)
		{
            if (trialExpired)
            {
                if (MessageBox.Show("Your trial period has expired. Are you sure you want to close?", AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    return;

                Application.Exit();
            }
            else if (localLicenseStatus == LicenseStatus.Unlicensed)
            {
                if (MessageBox.Show("You need to enter a valid License Key to use this application. Are you sure you want to close?", AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    return;

                Application.Exit();
            }

			this.Close();
		}

        /// <summary>
        /// silent skips the confirmation; callers in this file pass false. On success it resets the
        /// offline flag, captions, labels and status to the not-activated state. On failure it only
        /// shows the error, and the earlier state stays.
        /// </summary>
        private void DeactivateLicense(bool silent)
        {
            if (!silent && MessageBox.Show("Are you sure you want to deactivate this PC?", AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                return;

            try
            {
                EnsureLicenseLoaded();
                activatedLicense.Deactivate();
                boolActivatedOffline = false;
                labelX2.Text = STR_NotActivated;
                buttonX7.Text = STR_SaveRequestFile;
                bActivate.Text = STR_Activate;
                ClearLabels();
                localLicenseStatus = LicenseStatus.Unlicensed;
                pnlStatus.Text = STR_OfflineActivation;
                buttonX3.Enabled = false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Deactivation process failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Keeps the current license if it is not a LimeLmLicense, or if it is a LimeLmLicense that
        /// already has an Activation. A null license, or a LimeLmLicense without Activation, is
        /// reloaded from TurboActivate.dat beside the executable, using the current offline flag
        /// and proxy.
        /// </summary>
        private void EnsureLicenseLoaded()
        {
            if (activatedLicense != null)
            {
                LimeLmLicense license = activatedLicense as LimeLmLicense;
                if (license == null) return;
                if (license.Activation != null) return;
            }

            activatedLicense = LicenseData.ActivateWithProxy(false, boolActivatedOffline, cysalinProxySettings, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TurboActivate.dat"));
        }

        /// <summary>
        /// Reloads and refreshes the license, then reports the first failing condition in a fixed
        /// order: revoked, not activated, no permissions, expired, reactivation needed, expired
        /// trial, not genuine. A trial license returns early after at most a days-remaining notice,
        /// without redrawing or changing the status. Any failure sets Unlicensed; on success the
        /// status is whatever UpdateScreen set.
        /// </summary>
        private void buttonX3_Click(object sender, EventArgs e)
        {
            bool isActivated = false;
            string message = "";

            try
            {
                // Unlike EnsureLicenseLoaded, this replaces the license every time, so the check
                // starts from freshly loaded data.
                activatedLicense = LicenseData.ActivateWithProxy(false, boolActivatedOffline, cysalinProxySettings, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TurboActivate.dat"));
                activatedLicense.Refresh();
                isActivated = activatedLicense.IsActivated;

                if (activatedLicense.IsTrial)
                {
                    int trialDays = activatedLicense.TrialDaysRemaining;
                    if (trialDays > 0)
                        MessageBox.Show(String.Format("Your trial expires in {0} days.", trialDays), AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

                UpdateScreen();

                if (activatedLicense.IsRevoked)
                    message = "The license has been revoked.";
                else if (!isActivated)
                    message = "The license is not activated.";
                else if (activatedLicense.Permissions == null)
                    message = AppName + " has no license permissions.";
                else if (activatedLicense.Permissions.LicenceExpired)
                    message = String.Format("The license expired on {0:dd/MM/yyyy}.", activatedLicense.Permissions.Expires);
                else if (activatedLicense.NeedsReactivation)
                    message = "The license needs to be re-verified.";
                else if (activatedLicense.IsTrial && activatedLicense.TrialDaysRemaining < 1)
                    message = "The trial has expired.";
                else if (!activatedLicense.IsGenuine)
                {
                    if (activatedLicense.IsTrial)
                    {
                        int trialDays = activatedLicense.TrialDaysRemaining;
                        if (trialDays > 0)
                            MessageBox.Show(String.Format("Your trial expires in {0} days.", trialDays), AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    else
                    {
                        message = "The license is not genuine.";
                    }
                }

                // An empty message means every check above passed.
                if (message != "")
                {
                    localLicenseStatus = LicenseStatus.Unlicensed;
                    MessageBox.Show("License check failed: " + message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    MessageBox.Show("The license is valid.", AppName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("License check failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Saves a deactivation file only when the license is activated and the caption is not the
        /// request caption. Every other case, including a null license, goes to SaveRequestFile,
        /// which returns at once unless the license is a LimeLmLicense.
        /// </summary>
        private void buttonX7_Click(object sender, EventArgs e)
        {
            if (activatedLicense != null && activatedLicense.IsActivated && buttonX7.Text != STR_SaveRequestFile)
            {
                if (MessageBox.Show("Are you sure you want to deactivate this PC offline?", AppName, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) == DialogResult.Cancel)
                    return;

                SaveDeactivationFile();
                return;
            }

            SaveRequestFile();
        }

        /// <summary>
        /// Needs a non-empty key, and the suggested file name embeds it: key ABC gives
        /// ActivationRequest-ABC.bin. The request is written only if CheckAndSavePKey accepts the
        /// key; neither the license state nor the screen changes.
        /// </summary>
        private void SaveRequestFile()
        {
            LimeLmLicense license = activatedLicense as LimeLmLicense;
            if (license == null) return;

            if (txtPKey.Text == "")
            {
                MessageBox.Show("Invalid Product Key");
                return;
            }

            SaveRequestFileDialog.FileName = "ActivationRequest-" + txtPKey.Text + ".bin";
            if (SaveRequestFileDialog.ShowDialog(this) != DialogResult.OK) return;

            try
            {
                string strFileName = SaveRequestFileDialog.FileName;

                // May load a fresh license when Activation is null, because the request file is
                // built from the Activation object.
                EnsureLicenseLoaded();
                if ((activatedLicense as LimeLmLicense).Activation.CheckAndSavePKey(txtPKey.Text))
                    (activatedLicense as LimeLmLicense).Activation.ActivationRequestToFile(strFileName, LicenseData.GetActivateOptions());
                else
                    MessageBox.Show("Invalid Product Key", AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Offline process failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes the deactivation request, reloads the license with the offline argument false,
        /// and redraws. It then forces the captions and labelX2 back to the not-activated texts,
        /// whatever UpdateScreen chose.
        /// </summary>
        private void SaveDeactivationFile()
        {
            LimeLmLicense license = activatedLicense as LimeLmLicense;
            if (license == null) return;

            // Reads Permissions.ProductKey before the dialog opens, to build a name such as
            // DeactivationRequest-ABC.bin.
            SaveRequestFileDialog.FileName = "DeactivationRequest-" + activatedLicense.Permissions.ProductKey + ".bin";
            if (SaveRequestFileDialog.ShowDialog(this) != DialogResult.OK) return;

            try
            {
                string strFileName = SaveRequestFileDialog.FileName;

                (activatedLicense as LimeLmLicense).Activation.DeactivationRequestToFile(strFileName);
                activatedLicense = LicenseData.ActivateWithProxy(false, false, cysalinProxySettings, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TurboActivate.dat"));
                UpdateScreen();
                bActivate.Text = STR_Activate;
                buttonX7.Text = STR_SaveRequestFile;
                labelX2.Text = STR_NotActivated;
                pnlStatus.Text = STR_OfflineActivation;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Deactivation process failed with error: " + ex.Message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void buttonX6_Click(object sender, EventArgs e)
        {
            LoadActivationFile();
        }

        /// <summary>
        /// Applies a response file the user picks and marks the license as activated offline. It
        /// then checks, in order, for revoked, no permissions, expired and not genuine. The offline
        /// flag and the Deactivate caption are set before these checks, so they remain when a check
        /// fails. A failure sets Unlicensed without redrawing; success calls UpdateScreen, which
        /// applies its offline-and-genuine status rule. If applying the file throws, the labels are
        /// cleared and labelX2 shows the failure.
        /// </summary>
        private void LoadActivationFile()
        {
            LimeLmLicense license = activatedLicense as LimeLmLicense;
            if (license == null) return;

            if (SaveLicenceFileDialog.ShowDialog(this) != DialogResult.OK) return;

            string strFileName = SaveLicenceFileDialog.FileName;

            try
            {
                string message = "";

                EnsureLicenseLoaded();
                (activatedLicense as LimeLmLicense).Activation.ActivateFromFile(strFileName);
                boolActivatedOffline = true;
                bActivate.Text = STR_Deactivate;

                if (activatedLicense.IsRevoked)
                    message = "The license has been revoked.";
                else if (activatedLicense.Permissions == null)
                    message = AppName + " has no license permissions.";
                else if (activatedLicense.Permissions.LicenceExpired)
                    message = String.Format("The license expired on {0:dd/MM/yyyy}.", activatedLicense.Permissions.Expires);
                else if (!activatedLicense.IsGenuine)
                    message = "The license is not genuine.";

                if (message != "")
                {
                    localLicenseStatus = LicenseStatus.Unlicensed;
                    MessageBox.Show("Offline activation failed: " + message, AppName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    UpdateScreen();
                    MessageBox.Show("Offline activation completed successfully.", AppName, MessageBoxButtons.OK);
                }
            }
            catch (Exception ex)
            {
                ClearLabels();
                MessageBox.Show("Offline activation failed with error: " + ex.Message);
                labelX2.Text = STR_ActivationFailed;
            }
        }
    }
}
