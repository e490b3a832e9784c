using System;
#if NETCORE
using System.Drawing;
#else
using System.Drawing;
using System.Drawing.Imaging;
#endif
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.LL;
using SydaVan.Engine.Dps.Params;
using wyDay.TF;

namespace SydaVan.NorneNia.License
{
	public class FrmConfigServer: Office2007Form
	{
		private ILimeLmLicense _cysalinLicence = null;
		public LicenceTypeCallback _licenceTypeChanged;
		private string _strApplicationName;
		private SydaVan.LL.Proxy.ProxySettings _proxySetting;
		private System.ComponentModel.IContainer components = null;
		private GroupPanel groupPanelServer;
		private ButtonX btnClose;
		private ButtonX btnActivate;
		private LabelX lblServer;
		private LabelX lblInstructions;
		private TextBox txt_user2;
		private TextBox txt_user1;
		private LabelX lblPort;
		private BackgroundWorker btnTracker;
		private GroupPanel groupPanelStatus;
		private GroupPanel groupPanelLicStatus;
		private LabelX txtActivationStatus;
		private LabelX txtLicStatus;
		private GroupPanel groupPanelPermissions;
		private LabelX txtPermissions;
		private ButtonX btn_GetFreeLicense;
		private static string strInstall = "Install";
		private static string strActivate = "Activate ";
		private LicenseStatus _status = LicenseStatus.Unlicensed;
		public LicenseStatus FloatLicenseStatus { get { return _status; } }
		public ILimeLmLicense LimeLmLicense { get { return _cysalinLicence; } }
		public Permissions Permissions
		{
			get
			{
				return this._cysalinLicence.Permissions;
			}
		}
		public FrmConfigServer(ILimeLmLicense cysalinLicence, SydaVan.LL.Proxy.ProxySettings proxySetting, LicenceTypeCallback licenceTypeCallback)
		{
			if (cysalinLicence is LimeLmLicense == false)
			{
				return;
			}
			InitializeComponent();
			this._licenceTypeChanged = licenceTypeCallback;
			if (this.Text.Length > 15 && this.Text.Substring(0, 15) == "Example Vendor ")
			{
				_strApplicationName = this.Text.Substring(15);
			}
			else
			{
				_strApplicationName = this.Text;
			}
			this.ResetLicenseStatus();
			this._cysalinLicence = cysalinLicence;
			this._proxySetting = proxySetting;
			this.AddLicenseButtons();
			if (this.IsLicenseGettable())
			{
				this.btnActivate.Text = strActivate;
			}
			else
			{
				this.btnActivate.Text = strInstall;
			}
			if (this._cysalinLicence != null)
			{
				if (this._cysalinLicence.RequiresActivation)
				{
					this.btnActivate.Text = strActivate;
					this.txtActivationStatus.Text = "License not activated";
					this._status = LicenseStatus.Unlicensed;
				}

				this.GetLicenseType((this._cysalinLicence as LimeLmLicense).TurboFloat);
				if ((this._cysalinLicence as LimeLmLicense).TurboFloat.HasLease())
				{
					this._status = LicenseStatus.LeaseObtained;
					this.btnActivate.Text = strActivate;
					this.txtActivationStatus.Text = "There is already a lease for this server";
				}
				else
				{
					this.txtActivationStatus.Text = "No active network lease";
					this._status = LicenseStatus.Unlicensed;
				}
			}
			var permissions = this._cysalinLicence?.Permissions;
			if (permissions != null)
			{
				this.CheckLicense();
				return;
			}
			else
			{
				this.txtPermissions.Text = "";
				this.txtLicStatus.Text = "";
			}
		}
		private void CheckButtonImages()
		{
			if (this._cysalinLicence.Permissions != null)
			{
				this.txtLicStatus.Text = "License is not activated, press Install.";
			}
		}
		private void CheckLicense()
		{
			try
			{
				this.ResetLicenseStatus();
				var permissions = this._cysalinLicence?.Permissions;
				if (this._cysalinLicence == null || permissions == null)
				{
					return;
				}
				this._status = LicenseStatus.Success;
				this.txtPermissions.Text = this._cysalinLicence.Permissions.ToString();
				this.CheckButtonImages();
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("License error " + ex.Message);
			}
		}
		private void ResetLicenseStatus()
		{
			this._status = LicenseStatus.Unlicensed;
			this.txtLicStatus.Text = "Not licensed";
		}
		private void btnClose_Click(object sender, EventArgs e)
		{
			if (this._status == LicenseStatus.Unlicensed)
			{
				if (System.Windows.Forms.MessageBox.Show("No licence has been obtained.", this._strApplicationName, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
				{
					return;
				}
				Application.Exit();
			}
			this.Close();
		}
		private void btnGetFreeLicense_Click(object sender, EventArgs e)
		{
			string user1 = null;
			LimeLmLicense licence = this._cysalinLicence as LimeLmLicense;
			if (licence == null)
			{
				return;
			}
			this.txtActivationStatus.ForeColor = Color.Black;
			if (this.IsLicenseGettable())
			{
				if ((this._cysalinLicence as LimeLmLicense).TurboFloat.HasLease())
				{
					this.txtActivationStatus.Text = "Please 'Install' before activating";
					return;
				}
			}
			if (this._cysalinLicence != null && this.btnActivate.Text == strActivate)
			{
				this._cysalinLicence.DropLease();
			}
			if (this.txt_user1.Text == "")
			{
				System.Windows.Forms.MessageBox.Show("Must enter user ID", this._strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			if (this.txt_user2.Text == "")
			{
				System.Windows.Forms.MessageBox.Show("Must enter user access key", this._strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.AddLicenseButtons();
				user1 = this.txt_user1.Text;
				(this._cysalinLicence as LimeLmLicense).TurboFloat.SetServer(user1, ushort.Parse(this.txt_user2.Text), TF_Flags.TF_SYSTEM);
				this.txtActivationStatus.Text = "You now have a license for this server";
			}
			catch (Exception ex)
			{
				this.Cursor = Cursors.Default;
				System.Windows.Forms.MessageBox.Show("Failed to activate license " + ex.Message, this._strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtActivationStatus.Text = "You are not licensed for this server.";
				return;
			}
			try
			{
				this.Cursor = Cursors.WaitCursor;
				this.btnClose.Enabled = false;
				this.btnTrackerDoWork(this, null);
				return;
			}
			catch (NoFreeLeasesException)
			{
				this._status = LicenseStatus.NoFreeLeases;
			}
			catch (Exception ex)
			{
				System.Windows.Forms.MessageBox.Show("Failed to obtain lease " + ex.Message, this._strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Error);
				this.txtActivationStatus.Text = "Unable to obtain a lease for this server";
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}
		private void AddLicenseButtons()
		{
			if (this._cysalinLicence == null)
			{
				this._cysalinLicence = LicenseData.CreateLicense(true, this._proxySetting);
			}
		}
		private void GetLicenseType(TurboFloat turboFloat)
		{
			string user1;
			ushort user2;
			try
			{
				turboFloat.GetServer(out user1, out user2);
				this.txt_user1.Text = user1;
				this.txt_user2.Text = user2.ToString();
				return;
			}
			catch (Exception)
			{
				return;
			}
		}
		private bool IsLicenseGettable()
		{
			if ((this._cysalinLicence is LimeLmLicense) == false)
			{
				return true;
			}
			string user1;
			ushort user2;
			try
			{
				if (this._cysalinLicence != null )
				{
					if ((this._cysalinLicence as LimeLmLicense).TurboFloat != null)
					{
						(this._cysalinLicence as LimeLmLicense).TurboFloat.GetServer(out user1, out user2);
						if (user1 != null)
						{
							if (this.txt_user1.Text == user1)
							{
								if (this.txt_user2.Text == user2.ToString())
								{
									return true;
								}
							}
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}
		private void btnTrackerDoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
		{
			if ((this._cysalinLicence is LimeLmLicense) == false)
			{
				return;
			}
			try
			{
				this._cysalinLicence = LicenseData.CreateLicense(true, this._proxySetting);
				this.txtActivationStatus.Text = "This server has been successfully activated";
				this._cysalinLicence.RequestLease(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "licence.dat"));
				if (this._cysalinLicence.Permissions != null)
				{
					if (this._cysalinLicence.Permissions != null)
					{
						if ((this._cysalinLicence as LimeLmLicense).TurboFloat.HasLease())
						{
							this.txtActivationStatus.Text = "You must press Get lease to use this submachine";
						}
					}
					this.CheckLicense();
					this.btnActivate.Text = strActivate;
					this._status = LicenseStatus.Success;
					this.btnClose.Enabled = true;
				}
				else
				{
					this.txtPermissions.Text = "";
					this.txtLicStatus.Text = "";
				}
			}
			catch (Exception ex)
			{
				this._status = LicenseStatus.Unlicensed;
				System.Windows.Forms.MessageBox.Show("Failed to install licence " + ex.Message, this._strApplicationName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				this.txtActivationStatus.ForeColor = Color.Red;
				this.txtActivationStatus.Text = ex.Message;
				this.btnClose.Enabled = true;
				return;
			}
		}
		private void btnTrackerWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
		{
			this.btnClose.Enabled = true;
		}
		private void btnAbout_Click(object sender, EventArgs e)
		{
			LimeLmLicense limeLmLicense = this._cysalinLicence as LimeLmLicense;
			if (limeLmLicense == null)
			{
				return;
			}
			this.AddLicenseButtons();
			if ((this._cysalinLicence as LimeLmLicense).TurboFloat.HasLease() == false)
			{
				this.btnTrackerDoWork(this, null);
			}
		}
		private void txt_user_TextChanged(object sender, EventArgs e)
		{
			this.btnActivate.Enabled = true;
		}
		private void btnActivate_Click(object sender, EventArgs e)
		{
			frmActivate activateForm = null;
			bool isMachinePermanent = false;
			this._cysalinLicence.DropLease();
			this._cysalinLicence.IsFloating = false;
			activateForm = frmActivate.CreateFormSimple(this._cysalinLicence, this._proxySetting, this._licenceTypeChanged);
			activateForm.IsMachinePermanent = isMachinePermanent;
			activateForm.SimpleModeInit();
			isMachinePermanent = activateForm.IsMachinePermanent;
			this._cysalinLicence = activateForm.LimeLmLicense;
			this._status = activateForm.ActivateLicenseStatus;
			this._licenceTypeChanged(this, LicenceType.Activate);
			this.Close();
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmConfigServer));
			this.groupPanelServer = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.lblPort = new DevComponents.DotNetBar.LabelX();
			this.lblServer = new DevComponents.DotNetBar.LabelX();
			this.lblInstructions = new DevComponents.DotNetBar.LabelX();
			this.btnActivate = new DevComponents.DotNetBar.ButtonX();
			this.txt_user2 = new System.Windows.Forms.TextBox();
			this.txt_user1 = new System.Windows.Forms.TextBox();
			this.btnClose = new DevComponents.DotNetBar.ButtonX();
			this.btnTracker = new System.ComponentModel.BackgroundWorker();
			this.groupPanelStatus = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.txtActivationStatus = new DevComponents.DotNetBar.LabelX();
			this.groupPanelLicStatus = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.txtLicStatus = new DevComponents.DotNetBar.LabelX();
			this.groupPanelPermissions = new DevComponents.DotNetBar.Controls.GroupPanel();
			this.txtPermissions = new DevComponents.DotNetBar.LabelX();
			this.btn_GetFreeLicense = new DevComponents.DotNetBar.ButtonX();
			this.groupPanelServer.SuspendLayout();
			this.groupPanelStatus.SuspendLayout();
			this.groupPanelLicStatus.SuspendLayout();
			this.groupPanelPermissions.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupPanelServer
			// 
			this.groupPanelServer.AutoScroll = true;
			this.groupPanelServer.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelServer.CanvasColor = System.Drawing.Color.FromArgb(194, 217, 247);
			this.groupPanelServer.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelServer.Controls.Add(this.lblPort);
			this.groupPanelServer.Controls.Add(this.lblServer);
			this.groupPanelServer.Controls.Add(this.lblInstructions);
			this.groupPanelServer.Controls.Add(this.btnActivate);
			this.groupPanelServer.Controls.Add(this.txt_user2);
			this.groupPanelServer.Controls.Add(this.txt_user1);
			this.groupPanelServer.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelServer.Location = new System.Drawing.Point(3, 3);
			this.groupPanelServer.Name = "groupPanelServer";
			this.groupPanelServer.Size = new System.Drawing.Size(343, 113);
			this.groupPanelServer.Style.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelServer.Style.BackColor2 = System.Drawing.Color.Transparent;
			this.groupPanelServer.Style.BackColorGradientAngle = 90;
			this.groupPanelServer.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelServer.Style.BorderBottomWidth = 1;
			this.groupPanelServer.Style.BorderColor = System.Drawing.Color.DarkGray;
			this.groupPanelServer.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelServer.Style.BorderLeftWidth = 1;
			this.groupPanelServer.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelServer.Style.BorderRightWidth = 1;
			this.groupPanelServer.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelServer.Style.BorderTopWidth = 1;
			this.groupPanelServer.Style.CornerDiameter = 4;
			this.groupPanelServer.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelServer.Style.TextColor = System.Drawing.Color.Black;
			this.groupPanelServer.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelServer.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelServer.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelServer.TabIndex = 0;
			this.groupPanelServer.Text = "groupPanelServer";
			// 
			// lblPort
			// 
			this.lblPort.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblPort.Location = new System.Drawing.Point(251, 32);
			this.lblPort.Name = "lblPort";
			this.lblPort.Size = new System.Drawing.Size(28, 23);
			this.lblPort.TabIndex = 13;
			this.lblPort.Text = "lblPort";
			// 
			// lblServer
			// 
			this.lblServer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblServer.Location = new System.Drawing.Point(14, 29);
			this.lblServer.Name = "lblServer";
			this.lblServer.Size = new System.Drawing.Size(76, 23);
			this.lblServer.TabIndex = 12;
			this.lblServer.Text = "lblServer";
			// 
			// lblInstructions
			// 
			this.lblInstructions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblInstructions.Location = new System.Drawing.Point(14, 3);
			this.lblInstructions.Name = "lblInstructions";
			this.lblInstructions.Size = new System.Drawing.Size(291, 23);
			this.lblInstructions.TabIndex = 11;
			this.lblInstructions.Text = "lblInstructions";
			// 
			// btnActivate
			// 
			this.btnActivate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnActivate.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnActivate.Location = new System.Drawing.Point(99, 66);
			this.btnActivate.Name = "btnActivate";
			this.btnActivate.Size = new System.Drawing.Size(75, 23);
			this.btnActivate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnActivate.TabIndex = 59;
			this.btnActivate.Text = "btnActivate";
			this.btnActivate.Click += new System.EventHandler(this.btnGetFreeLicense_Click);
			// 
			// txt_user2
			// 
			this.txt_user2.Location = new System.Drawing.Point(284, 32);
			this.txt_user2.Name = "txt_user2";
			this.txt_user2.Size = new System.Drawing.Size(43, 20);
			this.txt_user2.TabIndex = 9;
			this.txt_user2.Text = "txt_user2";
			this.txt_user2.TextChanged += new System.EventHandler(this.txt_user_TextChanged);
			// 
			// txt_user1
			// 
			this.txt_user1.Location = new System.Drawing.Point(99, 32);
			this.txt_user1.Name = "txt_user1";
			this.txt_user1.Size = new System.Drawing.Size(146, 20);
			this.txt_user1.TabIndex = 7;
			this.txt_user1.TextChanged += new System.EventHandler(this.txt_user_TextChanged);
			// 
			// btnClose
			// 
			this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnClose.Location = new System.Drawing.Point(190, 280);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnClose.TabIndex = 4;
			this.btnClose.Text = "btnClose";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// btnTracker
			// 
			this.btnTracker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.btnTrackerDoWork);
			this.btnTracker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.btnTrackerWorkerCompleted);
			// 
			// groupPanelStatus
			// 
			this.groupPanelStatus.AutoScroll = true;
			this.groupPanelStatus.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelStatus.CanvasColor = System.Drawing.Color.FromArgb(194, 217, 247);
			this.groupPanelStatus.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelStatus.Controls.Add(this.txtActivationStatus);
			this.groupPanelStatus.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelStatus.Location = new System.Drawing.Point(3, 122);
			this.groupPanelStatus.Name = "groupPanelStatus";
			this.groupPanelStatus.Size = new System.Drawing.Size(343, 42);
			this.groupPanelStatus.Style.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelStatus.Style.BackColor2 = System.Drawing.Color.Transparent;
			this.groupPanelStatus.Style.BackColorGradientAngle = 90;
			this.groupPanelStatus.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelStatus.Style.BorderBottomWidth = 1;
			this.groupPanelStatus.Style.BorderColor = System.Drawing.Color.DarkGray;
			this.groupPanelStatus.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelStatus.Style.BorderLeftWidth = 1;
			this.groupPanelStatus.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelStatus.Style.BorderRightWidth = 1;
			this.groupPanelStatus.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelStatus.Style.BorderTopWidth = 1;
			this.groupPanelStatus.Style.CornerDiameter = 4;
			this.groupPanelStatus.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelStatus.Style.TextColor = System.Drawing.Color.Black;
			this.groupPanelStatus.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelStatus.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelStatus.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelStatus.TabIndex = 63;
			this.groupPanelStatus.Text = "groupPanelStatus";
			// 
			// txtActivationStatus
			// 
			this.txtActivationStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtActivationStatus.Location = new System.Drawing.Point(14, -1);
			this.txtActivationStatus.Name = "txtActivationStatus";
			this.txtActivationStatus.Size = new System.Drawing.Size(304, 23);
			this.txtActivationStatus.TabIndex = 12;
			this.txtActivationStatus.Text = "txtActivationStatus";
			// 
			// groupPanelLicStatus
			// 
			this.groupPanelLicStatus.AutoScroll = true;
			this.groupPanelLicStatus.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelLicStatus.CanvasColor = System.Drawing.Color.FromArgb(194, 217, 247);
			this.groupPanelLicStatus.CausesValidation = false;
			this.groupPanelLicStatus.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelLicStatus.Controls.Add(this.txtLicStatus);
			this.groupPanelLicStatus.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelLicStatus.Location = new System.Drawing.Point(3, 174);
			this.groupPanelLicStatus.Name = "groupPanelLicStatus";
			this.groupPanelLicStatus.Size = new System.Drawing.Size(343, 42);
			this.groupPanelLicStatus.Style.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelLicStatus.Style.BackColor2 = System.Drawing.Color.Transparent;
			this.groupPanelLicStatus.Style.BackColorGradientAngle = 90;
			this.groupPanelLicStatus.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelLicStatus.Style.BorderBottomWidth = 1;
			this.groupPanelLicStatus.Style.BorderColor = System.Drawing.Color.DarkGray;
			this.groupPanelLicStatus.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelLicStatus.Style.BorderLeftWidth = 1;
			this.groupPanelLicStatus.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelLicStatus.Style.BorderRightWidth = 1;
			this.groupPanelLicStatus.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelLicStatus.Style.BorderTopWidth = 1;
			this.groupPanelLicStatus.Style.CornerDiameter = 4;
			this.groupPanelLicStatus.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelLicStatus.Style.TextColor = System.Drawing.Color.Black;
			this.groupPanelLicStatus.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelLicStatus.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelLicStatus.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelLicStatus.TabIndex = 64;
			this.groupPanelLicStatus.Text = "groupPanelLicStatus";
			// 
			// txtLicStatus
			// 
			this.txtLicStatus.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtLicStatus.Location = new System.Drawing.Point(14, -1);
			this.txtLicStatus.Name = "txtLicStatus";
			this.txtLicStatus.Size = new System.Drawing.Size(304, 23);
			this.txtLicStatus.TabIndex = 13;
			this.txtLicStatus.Text = "txtLicStatus";
			// 
			// groupPanelPermissions
			// 
			this.groupPanelPermissions.AutoScroll = true;
			this.groupPanelPermissions.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelPermissions.CanvasColor = System.Drawing.Color.FromArgb(194, 217, 247);
			this.groupPanelPermissions.CausesValidation = false;
			this.groupPanelPermissions.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
			this.groupPanelPermissions.Controls.Add(this.txtPermissions);
			this.groupPanelPermissions.DisabledBackColor = System.Drawing.Color.Empty;
			this.groupPanelPermissions.Location = new System.Drawing.Point(3, 222);
			this.groupPanelPermissions.Name = "groupPanelPermissions";
			this.groupPanelPermissions.Size = new System.Drawing.Size(343, 42);
			this.groupPanelPermissions.Style.BackColor = System.Drawing.Color.Transparent;
			this.groupPanelPermissions.Style.BackColor2 = System.Drawing.Color.Transparent;
			this.groupPanelPermissions.Style.BackColorGradientAngle = 90;
			this.groupPanelPermissions.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPermissions.Style.BorderBottomWidth = 1;
			this.groupPanelPermissions.Style.BorderColor = System.Drawing.Color.DarkGray;
			this.groupPanelPermissions.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPermissions.Style.BorderLeftWidth = 1;
			this.groupPanelPermissions.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPermissions.Style.BorderRightWidth = 1;
			this.groupPanelPermissions.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
			this.groupPanelPermissions.Style.BorderTopWidth = 1;
			this.groupPanelPermissions.Style.CornerDiameter = 4;
			this.groupPanelPermissions.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
			this.groupPanelPermissions.Style.TextColor = System.Drawing.Color.Black;
			this.groupPanelPermissions.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
			this.groupPanelPermissions.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelPermissions.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.groupPanelPermissions.TabIndex = 65;
			this.groupPanelPermissions.Text = "groupPanelPermissions";
			// 
			// txtPermissions
			// 
			this.txtPermissions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtPermissions.Location = new System.Drawing.Point(14, -1);
			this.txtPermissions.Name = "txtPermissions";
			this.txtPermissions.Size = new System.Drawing.Size(304, 23);
			this.txtPermissions.TabIndex = 13;
			this.txtPermissions.Text = "txtPermissions";
			// 
			// btn_GetFreeLicense
			// 
			this.btn_GetFreeLicense.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btn_GetFreeLicense.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btn_GetFreeLicense.Location = new System.Drawing.Point(57, 280);
			this.btn_GetFreeLicense.Name = "btn_GetFreeLicense";
			this.btn_GetFreeLicense.Size = new System.Drawing.Size(114, 23);
			this.btn_GetFreeLicense.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btn_GetFreeLicense.TabIndex = 68;
			this.btn_GetFreeLicense.Text = "btn_GetFreeLicense";
			this.btn_GetFreeLicense.Click += new System.EventHandler(this.btnActivate_Click);
			// 
			// FrmConfigServer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(351, 315);
			this.Controls.Add(this.btn_GetFreeLicense);
			this.Controls.Add(this.groupPanelPermissions);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.groupPanelLicStatus);
			this.Controls.Add(this.groupPanelServer);
			this.Controls.Add(this.groupPanelStatus);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(367, 310);
			this.Name = "FrmConfigServer";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "FrmConfigServer";
			this.groupPanelServer.ResumeLayout(false);
			this.groupPanelServer.PerformLayout();
			this.groupPanelStatus.ResumeLayout(false);
			this.groupPanelLicStatus.ResumeLayout(false);
			this.groupPanelPermissions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
