/*
 * Shows a dialog that asks the user to choose between activating a licence and using a floating
 * licence, then checks the choice. The OK button runs CheckLicence for the selected type.
 * CheckLicence opens either the server configuration window or the activation window, takes back
 * the licence object and status they produce, and tests revocation and expiry. Only when the check
 * passes is the caller's callback invoked with the chosen type and the result set to OK; otherwise
 * the result is Cancel. The radio buttons write the selected type into the shared settings object,
 * and the activation path also updates that object's offline flag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace SydaVan.NorneNia.License
{

	public class frmLicenseQueryBox : Form
	{


		/// <summary>
		/// Replaced by the licence object returned from whichever child window CheckLicence opens,
		/// so LimeLMLicense gives the latest one.
		/// </summary>
		private ILimeLmLicense limeLmLicense;

		/// <summary>
		/// Keeps its default until a child window reports a status; an Undefined result from
		/// activation leaves the previous value in place.
		/// </summary>
		private LicenseStatus licenseStatus;

		private SydaVan.Engine.Dps.Params.DpsSystemSettings systemSettings;

		private string caption;

		private LicenceTypeCallback licenceTypeCallback;

		private IContainer components;

		private GroupBox groupBox1;

		private RadioButton radioButtonFloat;

		private RadioButton radioButtonActivate;

		private ImageList imageList1;

		private Button button1;

		private Button button2;

		private Label labelGenericQuery;

		public ILimeLmLicense LimeLMLicense
		{
			get
			{
				return this.limeLmLicense;
			}
		}

		public frmLicenseQueryBox()
		{
			this.InitializeComponent();
		}

		public bool ActivatedOffline
		{
			get
			{
				return this.systemSettings.ActivatedOffline;
			}
		}

		public frmLicenseQueryBox(string queryMessage, ref SydaVan.Engine.Dps.Params.DpsSystemSettings systemSettings, LimeLmLicense cysalinLicense, LicenceTypeCallback licenceTypeCallback)
		{
			this.InitializeComponent();
			// The caption is the process command line. When that line is longer than 15 characters
			// and starts with a fixed 15-character prefix, the prefix is dropped, so a
			// 40-character line yields a 25-character caption.
			if (Environment.CommandLine.Length > 15 && Environment.CommandLine.Substring(0, 15) == PayloadLoader.GetString(36848))
			{
				this.caption = Environment.CommandLine.Substring(15);
			}
			else
			{
				this.caption = Environment.CommandLine;
			}
			this.Text = this.caption + PayloadLoader.GetString(36800);
			this.licenceTypeCallback = licenceTypeCallback;
			this.systemSettings = systemSettings;
			this.limeLmLicense = cysalinLicense;
			this.labelGenericQuery.Text = queryMessage;
			// Only the Float case is preselected here; for any other type the designer's initial
			// check state stands.
			if (this.systemSettings.LmLicenceType == SydaVan.Engine.Dps.Params.LicenceType.Float)
			{
				this.radioButtonActivate.Checked = false;
				this.radioButtonFloat.Checked = true;
			}
		}

		private void button1_Click(object sender, EventArgs e)
		{
			bool isFloat = this.radioButtonFloat.Checked;
			// The two branches differ only in the type they check. The dialog closes in every
			// case, with OK only after the callback has run.
			if (!isFloat)
			{
				SydaVan.Engine.Dps.Params.LicenceType licenceType = SydaVan.Engine.Dps.Params.LicenceType.Activate;
				bool licenceValid = this.CheckLicence(licenceType);
				if (!licenceValid)
				{
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				else
				{
					this.licenceTypeCallback(this, licenceType);
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
				}
			}
			else
			{
				SydaVan.Engine.Dps.Params.LicenceType licenceType = SydaVan.Engine.Dps.Params.LicenceType.Float;
				bool licenceValid = this.CheckLicence(licenceType);
				if (!licenceValid)
				{
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
				else
				{
					this.licenceTypeCallback(this, licenceType);
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
				}
			}
			this.Close();
		}

		private bool CheckLicence(SydaVan.Engine.Dps.Params.LicenceType licenceType)
		{
			// A licence object that is not the concrete LimeLmLicense skips every window and check
			// and counts as valid.
			LimeLmLicense limeLicense = this.limeLmLicense as LimeLmLicense;
			if (limeLicense == null)
			{
				return true;
			}
			if (licenceType == SydaVan.Engine.Dps.Params.LicenceType.Float)
			{
				FrmConfigServer configServer = new FrmConfigServer(this.limeLmLicense, this.systemSettings.Proxy, this.licenceTypeCallback);
				configServer.ShowDialog();
				this.limeLmLicense = configServer.LimeLmLicense;
				this.licenseStatus = configServer.FloatLicenseStatus;
			}
			else
			{
				frmActivate activate = new frmActivate(this.limeLmLicense, this.systemSettings.Proxy, this.licenceTypeCallback);
				activate.ActivatedOffline = this.systemSettings.ActivatedOffline;
				activate.ShowDialog();
				this.limeLmLicense = activate.LimeLmLicense;
				// Activation data is applied even when the activation window was cancelled, so
				// NewCysalinLicense must not be null here or this call throws.
				this.limeLmLicense.UpdateActivation(activate.ActivationData);
				LicenseStatus newStatus = activate.ActivateLicenseStatus;
				if (newStatus != LicenseStatus.Undefined)
				{
					this.licenseStatus = newStatus;
				}
				// The flag is copied back so the ActivatedOffline property reports the state the
				// activation window ended with.
				if (this.systemSettings.ActivatedOffline != activate.ActivatedOffline)
				{
					this.systemSettings.ActivatedOffline = activate.ActivatedOffline;
				}
			}
			// The checks run in order and the first failure stops: a revoked status, missing
			// revoke info, or expiry each show a message and return false.
			if (this.licenseStatus == LicenseStatus.Revoked)
			{
				MessageBox.Show(PayloadLoader.GetString(36754), this.caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else if (this.limeLmLicense.GetRevokeInfo() == null)
			{
				MessageBox.Show(PayloadLoader.GetString(36687), this.caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			else
			{
				bool expired = this.limeLmLicense.GetRevokeInfo().IsExpired();
				if (expired)
				{
					string message = PayloadLoader.GetString(36658);
					DateTime expiryDateFromRevoke = this.limeLmLicense.GetRevokeInfo().ExpiryDateFromRevoke();
					MessageBox.Show(message + expiryDateFromRevoke.ToString(PayloadLoader.GetString(36614)) + PayloadLoader.GetString(36589), this.caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				else
				{
					// A negative count of remaining days only warns, showing the expiry date and
					// grace days, and the licence still counts as valid.
					bool overdue = this.limeLmLicense.GetRevokeInfo().RemainingRevokeDays() < 0d;
					if (overdue)
					{
						string message = PayloadLoader.GetString(36562);
						DateTime expiryDateFromRevoke = this.limeLmLicense.GetRevokeInfo().ExpiryDateFromRevoke();
						MessageBox.Show(string.Format(message, expiryDateFromRevoke.ToString(PayloadLoader.GetString(36614)), this.limeLmLicense.GetRevokeInfo().RevokeGraceDays()), this.caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Only the Activate button is wired to this handler. Both buttons share a group, so
		/// selecting Float unchecks Activate and fires this handler too, and the else branch
		/// records Float.
		/// </summary>
		private void radioButtonActivate_CheckedChanged(object sender, EventArgs e)
		{
			bool activateChecked = this.radioButtonActivate.Checked;
			if (activateChecked)
			{
				this.systemSettings.LmLicenceType = SydaVan.Engine.Dps.Params.LicenceType.Activate;
			}
			else
			{
				bool floatChecked = this.radioButtonFloat.Checked;
				if (floatChecked)
				{
					this.systemSettings.LmLicenceType = SydaVan.Engine.Dps.Params.LicenceType.Float;
				}
			}
		}

		/// <summary>
		/// Has no body. The button's DialogResult of Cancel closes a modally shown form with that
		/// result.
		/// </summary>
		private void button2_Click(object sender, EventArgs e)
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls and layout. The label text and window title set here are replaced by
		/// the constructor that takes a query message.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(frmLicenseQueryBox));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.radioButtonFloat = new System.Windows.Forms.RadioButton();
			this.radioButtonActivate = new System.Windows.Forms.RadioButton();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.button1 = new System.Windows.Forms.Button();
			this.button2 = new System.Windows.Forms.Button();
			this.labelGenericQuery = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.radioButtonFloat);
			this.groupBox1.Controls.Add(this.radioButtonActivate);
			this.groupBox1.Location = new System.Drawing.Point(35, 61);
			this.groupBox1.Name = PayloadLoader.GetString(45193);
			this.groupBox1.Size = new System.Drawing.Size(375, 43);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = PayloadLoader.GetString(36375);
			this.radioButtonFloat.AutoSize = true;
			this.radioButtonFloat.Location = new System.Drawing.Point(240, 19);
			this.radioButtonFloat.Name = PayloadLoader.GetString(36383);
			this.radioButtonFloat.Size = new System.Drawing.Size(82, 17);
			this.radioButtonFloat.TabIndex = 1;
			this.radioButtonFloat.TabStop = true;
			this.radioButtonFloat.Text = PayloadLoader.GetString(45349);
			this.radioButtonFloat.UseVisualStyleBackColor = true;
			this.radioButtonActivate.AutoSize = true;
			this.radioButtonActivate.Location = new System.Drawing.Point(55, 19);
			this.radioButtonActivate.Name = PayloadLoader.GetString(45169);
			this.radioButtonActivate.Size = new System.Drawing.Size(153, 17);
			this.radioButtonActivate.TabIndex = 0;
			this.radioButtonActivate.TabStop = true;
			this.radioButtonActivate.Text = PayloadLoader.GetString(45275);
			this.radioButtonActivate.UseVisualStyleBackColor = true;
			this.radioButtonActivate.CheckedChanged += new System.EventHandler(this.radioButtonActivate_CheckedChanged);
			this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.button1.Location = new System.Drawing.Point(137, 137);
			this.button1.MaximumSize = new System.Drawing.Size(75, 23);
			this.button1.MinimumSize = new System.Drawing.Size(75, 23);
			this.button1.Name = PayloadLoader.GetString(45253);
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 1;
			this.button1.Text = PayloadLoader.GetString(45248);
			this.button1.UseVisualStyleBackColor = true;
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.button2.Location = new System.Drawing.Point(239, 137);
			this.button2.MaximumSize = new System.Drawing.Size(75, 23);
			this.button2.MinimumSize = new System.Drawing.Size(75, 23);
			this.button2.Name = PayloadLoader.GetString(45159);
			this.button2.Size = new System.Drawing.Size(75, 23);
			this.button2.TabIndex = 2;
			this.button2.Text = PayloadLoader.GetString(45166);
			this.button2.UseVisualStyleBackColor = true;
			this.button2.Click += new System.EventHandler(this.button2_Click);
			this.labelGenericQuery.AutoEllipsis = true;
			this.labelGenericQuery.AutoSize = true;
			this.labelGenericQuery.Font = new System.Drawing.Font(PayloadLoader.GetString(45218), 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelGenericQuery.Location = new System.Drawing.Point(32, 20);
			this.labelGenericQuery.Name = PayloadLoader.GetString(45434);
			this.labelGenericQuery.Size = new System.Drawing.Size(141, 13);
			this.labelGenericQuery.TabIndex = 3;
			this.labelGenericQuery.Text = PayloadLoader.GetString(45191);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(440, 183);
			base.Controls.Add(this.labelGenericQuery);
			base.Controls.Add(this.button2);
			base.Controls.Add(this.button1);
			base.Controls.Add(this.groupBox1);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = (System.Drawing.Icon)resources.GetObject(PayloadLoader.GetString(45352));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(426, 222);
			this.Name = PayloadLoader.GetString(45431);
			this.ShowInTaskbar = false;
			base.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = PayloadLoader.GetString(45561);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
