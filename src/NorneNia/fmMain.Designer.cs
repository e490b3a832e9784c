namespace SydaVan.NorneNia {
    public partial class fmMain {
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmMain));
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.mmiHome = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiHomeVisitWebsite = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiHomeDonateOrSubscribe = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.mmiHomeDisclaimerAndWarranty = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.mmiAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiAboutGetSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiAboutReportBug = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiAboutCheckForUpdates = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.mmiAboutManagePreferences = new System.Windows.Forms.ToolStripMenuItem();
            this.mmiDonate = new System.Windows.Forms.ToolStripMenuItem();
            this.mainTabControl = new DevComponents.DotNetBar.SuperTabControl();
            this.mainTabPanel = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.defineInputsControl = new SydaVan.Winforms.Designer.DpsImportControls.ucDefineInputsDps();
            this.definePageTab = new DevComponents.DotNetBar.SuperTabItem();
            this.outputTabPanel = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.leftGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.leftSplitter = new DevComponents.DotNetBar.ExpandableSplitter();
            this.topGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.logTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.rightGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.summaryControl = new SydaVan.Winforms.Designer.GenerateControls.ucSummary();
            this.buttonGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.runButton = new DevComponents.DotNetBar.ButtonX();
            this.cancelButton = new DevComponents.DotNetBar.ButtonX();
            this.closeButton = new DevComponents.DotNetBar.ButtonX();
            this.statusGroupPanel = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.statusLabel = new DevComponents.DotNetBar.LabelX();
            this.countLabel = new DevComponents.DotNetBar.LabelX();
            this.countLabel2 = new DevComponents.DotNetBar.LabelX();
            this.detailLabel = new DevComponents.DotNetBar.LabelX();
            this.fileLabel = new DevComponents.DotNetBar.LabelX();
            this.messageLabel = new DevComponents.DotNetBar.LabelX();
            this.errorLabel = new DevComponents.DotNetBar.LabelX();
            this.browseButton = new DevComponents.DotNetBar.ButtonX();
            this.saveButton = new DevComponents.DotNetBar.ButtonX();
            this.loadButton = new DevComponents.DotNetBar.ButtonX();
            this.optionsTab = new DevComponents.DotNetBar.SuperTabItem();
            this.summaryTabPanel = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.outputControl = new SydaVan.Winforms.Designer.DPSOutputControls.OutputTabDPS();
            this.reportTab = new DevComponents.DotNetBar.SuperTabItem();
            this.optionsTabPanel = new DevComponents.DotNetBar.SuperTabControlPanel();
            this.statusTextBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.optionsControl = new SydaVan.Winforms.Designer.DPSOutputControls.ucDPSOptions();
            this.optionsTab2 = new DevComponents.DotNetBar.SuperTabItem();
            this.mainBar = new DevComponents.DotNetBar.Bar();
            this.totalLabel = new DevComponents.DotNetBar.LabelX();
            this.remainingLabel = new DevComponents.DotNetBar.LabelX();
            this.statusLabel2 = new DevComponents.DotNetBar.LabelX();
            this.fileMenuItem = new DevComponents.DotNetBar.ButtonItem();
            this.exportMenuItem = new DevComponents.DotNetBar.ButtonItem();
            this.helpMenuItem = new DevComponents.DotNetBar.ButtonItem();
            this.backgroundWorker = new System.ComponentModel.BackgroundWorker();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveDialog = new System.Windows.Forms.SaveFileDialog();
            this.autoUpdater = new wyDay.Controls.AutomaticUpdater();
            this.licenceWorker = new System.ComponentModel.BackgroundWorker();
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.progressIndicator = new DevComponents.DotNetBar.Controls.CircularProgress();
            this.cleanupWorker = new System.ComponentModel.BackgroundWorker();
            this.uiTimer = new System.Windows.Forms.Timer(this.components);
            this.pollTimer = new System.Windows.Forms.Timer(this.components);
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).BeginInit();
            this.mainTabControl.SuspendLayout();
            this.mainTabPanel.SuspendLayout();
            this.outputTabPanel.SuspendLayout();
            this.leftGroupPanel.SuspendLayout();
            this.topGroupPanel.SuspendLayout();
            this.rightGroupPanel.SuspendLayout();
            this.buttonGroupPanel.SuspendLayout();
            this.statusGroupPanel.SuspendLayout();
            this.summaryTabPanel.SuspendLayout();
            this.optionsTabPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainBar)).BeginInit();
            this.mainBar.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoUpdater)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.AutoSize = false;
            this.toolStrip.CanOverflow = false;
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mmiHome,
            this.mmiHomeVisitWebsite,
            this.mmiHomeDonateOrSubscribe,
            this.toolStripSeparator7,
            this.mmiHomeDisclaimerAndWarranty,
            this.toolStripSeparator9,
            this.mmiAbout,
            this.mmiAboutGetSupport,
            this.mmiAboutReportBug,
            this.mmiAboutCheckForUpdates,
            this.toolStripSeparator10,
            this.mmiAboutManagePreferences,
            this.mmiDonate});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "msMenu";
            this.toolStrip.Size = new System.Drawing.Size(744, 50);
            this.toolStrip.TabIndex = 6;
            this.toolStrip.Text = "msMenu";
            // 
            // mmiHome
            // 
            this.mmiHome.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiHome.Image = ((System.Drawing.Image)(resources.GetObject("mmiHome.Image")));
            this.mmiHome.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiHome.Name = "mmiHome";
            this.mmiHome.Size = new System.Drawing.Size(36, 47);
            this.mmiHome.Tag = "1";
            this.mmiHome.Text = "Home";
            this.mmiHome.ToolTipText = "Home (Click on large labels for related help)";
            // 
            // mmiHomeVisitWebsite
            // 
            this.mmiHomeVisitWebsite.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiHomeVisitWebsite.Image = ((System.Drawing.Image)(resources.GetObject("mmiHomeVisitWebsite.Image")));
            this.mmiHomeVisitWebsite.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiHomeVisitWebsite.Name = "mmiHomeVisitWebsite";
            this.mmiHomeVisitWebsite.Size = new System.Drawing.Size(36, 47);
            this.mmiHomeVisitWebsite.Tag = "2";
            this.mmiHomeVisitWebsite.Text = "Home";
            this.mmiHomeVisitWebsite.ToolTipText = "Visit our website {DPS Mysql loader}";
            // 
            // mmiHomeDonateOrSubscribe
            // 
            this.mmiHomeDonateOrSubscribe.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiHomeDonateOrSubscribe.Image = ((System.Drawing.Image)(resources.GetObject("mmiHomeDonateOrSubscribe.Image")));
            this.mmiHomeDonateOrSubscribe.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiHomeDonateOrSubscribe.Name = "mmiHomeDonateOrSubscribe";
            this.mmiHomeDonateOrSubscribe.Size = new System.Drawing.Size(36, 47);
            this.mmiHomeDonateOrSubscribe.Tag = "3";
            this.mmiHomeDonateOrSubscribe.Text = "Home";
            this.mmiHomeDonateOrSubscribe.ToolTipText = "Donate or subscribe";
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(6, 50);
            // 
            // mmiHomeDisclaimerAndWarranty
            // 
            this.mmiHomeDisclaimerAndWarranty.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiHomeDisclaimerAndWarranty.Image = ((System.Drawing.Image)(resources.GetObject("mmiHomeDisclaimerAndWarranty.Image")));
            this.mmiHomeDisclaimerAndWarranty.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiHomeDisclaimerAndWarranty.Name = "mmiHomeDisclaimerAndWarranty";
            this.mmiHomeDisclaimerAndWarranty.Size = new System.Drawing.Size(36, 47);
            this.mmiHomeDisclaimerAndWarranty.Tag = "4";
            this.mmiHomeDisclaimerAndWarranty.Text = "Home";
            this.mmiHomeDisclaimerAndWarranty.ToolTipText = "Disclaimer and warranty";
            this.mmiHomeDisclaimerAndWarranty.Click += new System.EventHandler(this.ValidateCredentials);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(6, 50);
            // 
            // mmiAbout
            // 
            this.mmiAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiAbout.Image = ((System.Drawing.Image)(resources.GetObject("mmiAbout.Image")));
            this.mmiAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiAbout.Name = "mmiAbout";
            this.mmiAbout.Size = new System.Drawing.Size(36, 47);
            this.mmiAbout.Tag = "5";
            this.mmiAbout.Text = "About";
            this.mmiAbout.ToolTipText = "About";
            // 
            // mmiAboutGetSupport
            // 
            this.mmiAboutGetSupport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiAboutGetSupport.Image = ((System.Drawing.Image)(resources.GetObject("mmiAboutGetSupport.Image")));
            this.mmiAboutGetSupport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiAboutGetSupport.Name = "mmiAboutGetSupport";
            this.mmiAboutGetSupport.Size = new System.Drawing.Size(36, 47);
            this.mmiAboutGetSupport.Tag = "6";
            this.mmiAboutGetSupport.Text = "Support";
            this.mmiAboutGetSupport.ToolTipText = "Send an email msg to support";
            // 
            // mmiAboutReportBug
            // 
            this.mmiAboutReportBug.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mmiAboutReportBug.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiAboutReportBug.Image = ((System.Drawing.Image)(resources.GetObject("mmiAboutReportBug.Image")));
            this.mmiAboutReportBug.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiAboutReportBug.Name = "mmiAboutReportBug";
            this.mmiAboutReportBug.Size = new System.Drawing.Size(36, 47);
            this.mmiAboutReportBug.Tag = "7";
            this.mmiAboutReportBug.Text = "Help";
            this.mmiAboutReportBug.ToolTipText = "Report a bug... send an email msg";
            this.mmiAboutReportBug.Click += new System.EventHandler(this.OpenHelpPage);
            // 
            // mmiAboutCheckForUpdates
            // 
            this.mmiAboutCheckForUpdates.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mmiAboutCheckForUpdates.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiAboutCheckForUpdates.Image = ((System.Drawing.Image)(resources.GetObject("mmiAboutCheckForUpdates.Image")));
            this.mmiAboutCheckForUpdates.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiAboutCheckForUpdates.Name = "mmiAboutCheckForUpdates";
            this.mmiAboutCheckForUpdates.Size = new System.Drawing.Size(36, 47);
            this.mmiAboutCheckForUpdates.Tag = "8";
            this.mmiAboutCheckForUpdates.Text = "Support";
            this.mmiAboutCheckForUpdates.ToolTipText = "Check for updates to this software";
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator10.Margin = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(6, 50);
            // 
            // mmiAboutManagePreferences
            // 
            this.mmiAboutManagePreferences.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mmiAboutManagePreferences.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiAboutManagePreferences.Image = ((System.Drawing.Image)(resources.GetObject("mmiAboutManagePreferences.Image")));
            this.mmiAboutManagePreferences.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiAboutManagePreferences.Name = "mmiAboutManagePreferences";
            this.mmiAboutManagePreferences.Size = new System.Drawing.Size(36, 47);
            this.mmiAboutManagePreferences.Tag = "9";
            this.mmiAboutManagePreferences.Text = "Preferences";
            this.mmiAboutManagePreferences.ToolTipText = "Manage preferences";
            // 
            // mmiDonate
            // 
            this.mmiDonate.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.mmiDonate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mmiDonate.Image = ((System.Drawing.Image)(resources.GetObject("mmiDonate.Image")));
            this.mmiDonate.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mmiDonate.Name = "mmiDonate";
            this.mmiDonate.Size = new System.Drawing.Size(36, 47);
            this.mmiDonate.Tag = "10";
            this.mmiDonate.Text = "Donate";
            this.mmiDonate.ToolTipText = "Donate";
            // 
            // mainTabControl
            // 
            // 
            // 
            // 
            this.mainTabControl.ControlBox.CloseBox.Name = "";
            // 
            // 
            // 
            this.mainTabControl.ControlBox.MenuBox.Name = "";
            this.mainTabControl.ControlBox.Name = "";
            this.mainTabControl.ControlBox.SubItems.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.mainTabControl.ControlBox.MenuBox,
            this.mainTabControl.ControlBox.CloseBox});
            this.mainTabControl.Controls.Add(this.mainTabPanel);
            this.mainTabControl.Controls.Add(this.outputTabPanel);
            this.mainTabControl.Controls.Add(this.summaryTabPanel);
            this.mainTabControl.Controls.Add(this.optionsTabPanel);
            this.mainTabControl.Location = new System.Drawing.Point(0, 50);
            this.mainTabControl.Name = "tcMain";
            this.mainTabControl.ReorderTabsEnabled = false;
            this.mainTabControl.SelectedTabFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold);
            this.mainTabControl.SelectedTabIndex = 3;
            this.mainTabControl.Size = new System.Drawing.Size(765, 532);
            this.mainTabControl.TabAlignment = DevComponents.DotNetBar.eTabStripAlignment.Left;
            this.mainTabControl.TabFont = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mainTabControl.TabIndex = 7;
            this.mainTabControl.Tabs.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.definePageTab,
            this.optionsTab2,
            this.reportTab,
            this.optionsTab});
            this.mainTabControl.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.VisualStudio2008Document;
            this.mainTabControl.Text = "tcMain";
            // 
            // mainTabPanel
            // 
            this.mainTabPanel.Controls.Add(this.defineInputsControl);
            this.mainTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainTabPanel.Location = new System.Drawing.Point(77, 0);
            this.mainTabPanel.Name = "pnlForwardMoveMain";
            this.mainTabPanel.Size = new System.Drawing.Size(688, 532);
            this.mainTabPanel.TabIndex = 1;
            this.mainTabPanel.TabItem = this.definePageTab;
            // 
            // defineInputsControl
            // 
            this.defineInputsControl.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.defineInputsControl.Location = new System.Drawing.Point(0, 0);
            this.defineInputsControl.Name = "ucInputsMaintenance";
            this.defineInputsControl.Size = new System.Drawing.Size(677, 530);
            this.defineInputsControl.TabIndex = 0;
            this.defineInputsControl.InputsChanged += new SydaVan.Winforms.Designer.DpsImportControls.ucDefineInputsDps.InputsChangedHandler(this.SaveOptions);
            // 
            // definePageTab
            // 
            this.definePageTab.AttachedControl = this.mainTabPanel;
            this.definePageTab.GlobalItem = false;
            this.definePageTab.Name = "tpForwardMove";
            this.definePageTab.Text = "Forward Move";
            // 
            // outputTabPanel
            // 
            this.outputTabPanel.Controls.Add(this.leftGroupPanel);
            this.outputTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.outputTabPanel.Location = new System.Drawing.Point(77, 0);
            this.outputTabPanel.Name = "tpMaintenance";
            this.outputTabPanel.Size = new System.Drawing.Size(688, 532);
            this.outputTabPanel.TabIndex = 0;
            this.outputTabPanel.TabItem = this.optionsTab;
            // 
            // leftGroupPanel
            // 
            this.leftGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.leftGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.leftGroupPanel.Controls.Add(this.leftSplitter);
            this.leftGroupPanel.Controls.Add(this.topGroupPanel);
            this.leftGroupPanel.Controls.Add(this.rightGroupPanel);
            this.leftGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.leftGroupPanel.Location = new System.Drawing.Point(0, 0);
            this.leftGroupPanel.Name = "leftGroupPanel";
            this.leftGroupPanel.Size = new System.Drawing.Size(667, 522);
            this.leftGroupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.leftGroupPanel.Style.BackColorGradientAngle = 90;
            this.leftGroupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.leftGroupPanel.Style.BorderBottomWidth = 1;
            this.leftGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.leftGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.leftGroupPanel.Style.BorderLeftWidth = 1;
            this.leftGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.leftGroupPanel.Style.BorderRightWidth = 1;
            this.leftGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.leftGroupPanel.Style.BorderTopWidth = 1;
            this.leftGroupPanel.Style.CornerDiameter = 4;
            this.leftGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.leftGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.leftGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.leftGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.leftGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.leftGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.leftGroupPanel.TabIndex = 7;
            // 
            // leftSplitter
            // 
            this.leftSplitter.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.leftSplitter.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.leftSplitter.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.leftSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.leftSplitter.ExpandableControl = this.topGroupPanel;
            this.leftSplitter.ExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.leftSplitter.ExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.leftSplitter.ExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.ExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.GripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.GripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.GripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.leftSplitter.GripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.leftSplitter.HotBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(151)))), ((int)(((byte)(61)))));
            this.leftSplitter.HotBackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(184)))), ((int)(((byte)(94)))));
            this.leftSplitter.HotBackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground2;
            this.leftSplitter.HotBackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemPressedBackground;
            this.leftSplitter.HotExpandFillColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.leftSplitter.HotExpandFillColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.leftSplitter.HotExpandLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.leftSplitter.HotExpandLineColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.leftSplitter.HotGripDarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.leftSplitter.HotGripDarkColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.leftSplitter.HotGripLightColor = System.Drawing.Color.FromArgb(((int)(((byte)(227)))), ((int)(((byte)(239)))), ((int)(((byte)(255)))));
            this.leftSplitter.HotGripLightColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.leftSplitter.Location = new System.Drawing.Point(0, 416);
            this.leftSplitter.Name = "grpMaintenance";
            this.leftSplitter.Size = new System.Drawing.Size(661, 10);
            this.leftSplitter.Style = DevComponents.DotNetBar.eSplitterStyle.Office2007;
            this.leftSplitter.TabIndex = 8;
            this.leftSplitter.TabStop = false;
            this.leftSplitter.ExpandedChanged += new DevComponents.DotNetBar.ExpandChangeEventHandler(this.OnExpandedChanged);
            this.leftSplitter.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.OnSplitterMoved);
            // 
            // topGroupPanel
            // 
            this.topGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.topGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.topGroupPanel.Controls.Add(this.logTextBox);
            this.topGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.topGroupPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.topGroupPanel.Location = new System.Drawing.Point(0, 426);
            this.topGroupPanel.Name = "topGroupPanel";
            this.topGroupPanel.Size = new System.Drawing.Size(661, 90);
            this.topGroupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.topGroupPanel.Style.BackColorGradientAngle = 90;
            this.topGroupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.topGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.topGroupPanel.Style.BorderBottomWidth = 1;
            this.topGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.topGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.topGroupPanel.Style.BorderLeftWidth = 1;
            this.topGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.topGroupPanel.Style.BorderRightWidth = 1;
            this.topGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.topGroupPanel.Style.BorderTopWidth = 1;
            this.topGroupPanel.Style.CornerDiameter = 4;
            this.topGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.topGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.topGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.topGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.topGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.topGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.topGroupPanel.TabIndex = 7;
            this.topGroupPanel.Text = "Log";
            // 
            // logTextBox
            // 
            this.logTextBox.BackColor = System.Drawing.SystemColors.Control;
            // 
            // 
            // 
            this.logTextBox.Border.Class = "TextBoxBorder";
            this.logTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.logTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logTextBox.Font = new System.Drawing.Font("Segoe UI", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.logTextBox.ForeColor = System.Drawing.Color.Black;
            this.logTextBox.Location = new System.Drawing.Point(0, 0);
            this.logTextBox.Multiline = true;
            this.logTextBox.Name = "logTextBox";
            this.logTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.logTextBox.Size = new System.Drawing.Size(655, 69);
            this.logTextBox.TabIndex = 1;
            this.logTextBox.WordWrap = false;
            // 
            // rightGroupPanel
            // 
            this.rightGroupPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rightGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.rightGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.rightGroupPanel.Controls.Add(this.summaryControl);
            this.rightGroupPanel.Controls.Add(this.buttonGroupPanel);
            this.rightGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.rightGroupPanel.Location = new System.Drawing.Point(0, 0);
            this.rightGroupPanel.Name = "rightGroupPanel";
            this.rightGroupPanel.Size = new System.Drawing.Size(667, 421);
            this.rightGroupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.rightGroupPanel.Style.BackColorGradientAngle = 90;
            this.rightGroupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.rightGroupPanel.Style.BorderBottomWidth = 1;
            this.rightGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.rightGroupPanel.Style.BorderLeftWidth = 1;
            this.rightGroupPanel.Style.BorderRightWidth = 1;
            this.rightGroupPanel.Style.BorderTopWidth = 1;
            this.rightGroupPanel.Style.CornerDiameter = 4;
            this.rightGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.rightGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.rightGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.rightGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.rightGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rightGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.rightGroupPanel.TabIndex = 6;
            // 
            // summaryControl
            // 
            this.summaryControl.Dock = System.Windows.Forms.DockStyle.Left;
            this.summaryControl.Location = new System.Drawing.Point(344, 0);
            this.summaryControl.Name = "panel14";
            this.summaryControl.Size = new System.Drawing.Size(314, 421);
            this.summaryControl.TabIndex = 5;
            // 
            // buttonGroupPanel
            // 
            this.buttonGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.buttonGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.buttonGroupPanel.Controls.Add(this.runButton);
            this.buttonGroupPanel.Controls.Add(this.cancelButton);
            this.buttonGroupPanel.Controls.Add(this.closeButton);
            this.buttonGroupPanel.Controls.Add(this.statusGroupPanel);
            this.buttonGroupPanel.Controls.Add(this.browseButton);
            this.buttonGroupPanel.Controls.Add(this.saveButton);
            this.buttonGroupPanel.Controls.Add(this.loadButton);
            this.buttonGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.buttonGroupPanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonGroupPanel.Location = new System.Drawing.Point(0, 0);
            this.buttonGroupPanel.Name = "buttonGroupPanel";
            this.buttonGroupPanel.Size = new System.Drawing.Size(344, 421);
            this.buttonGroupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.buttonGroupPanel.Style.BackColorGradientAngle = 90;
            this.buttonGroupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.buttonGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.buttonGroupPanel.Style.BorderBottomWidth = 1;
            this.buttonGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.buttonGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.buttonGroupPanel.Style.BorderLeftWidth = 1;
            this.buttonGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.buttonGroupPanel.Style.BorderRightWidth = 1;
            this.buttonGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.buttonGroupPanel.Style.BorderTopWidth = 1;
            this.buttonGroupPanel.Style.CornerDiameter = 4;
            this.buttonGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.buttonGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.buttonGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.buttonGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.buttonGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.buttonGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.buttonGroupPanel.TabIndex = 4;
            // 
            // runButton
            // 
            this.runButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.runButton.AutoCheckOnClick = true;
            this.runButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.runButton, "1010");
            this.helpProvider.SetHelpNavigator(this.runButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.helpProvider.SetHelpString(this.runButton, "");
            this.runButton.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.runButton.Location = new System.Drawing.Point(151, 311);
            this.runButton.Name = "btnSave";
            this.helpProvider.SetShowHelp(this.runButton, true);
            this.runButton.Size = new System.Drawing.Size(50, 50);
            this.runButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.runButton.TabIndex = 14;
            this.runButton.Text = "Save";
            this.runButton.Click += new System.EventHandler(this.OpenOutputFile);
            // 
            // cancelButton
            // 
            this.cancelButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.cancelButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.cancelButton, "1020");
            this.helpProvider.SetHelpNavigator(this.cancelButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.cancelButton.Image = ((System.Drawing.Image)(resources.GetObject("btnLoadFile.Image")));
            this.cancelButton.Location = new System.Drawing.Point(246, 29);
            this.cancelButton.Name = "btnLoadFile";
            this.helpProvider.SetShowHelp(this.cancelButton, true);
            this.cancelButton.Size = new System.Drawing.Size(50, 50);
            this.cancelButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.cancelButton.TabIndex = 11;
            this.cancelButton.Text = "Load";
            this.cancelButton.Click += new System.EventHandler(this.SaveOptionsToFile);
            // 
            // closeButton
            // 
            this.closeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.closeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.closeButton, "1030");
            this.helpProvider.SetHelpNavigator(this.closeButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.closeButton.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
            this.closeButton.Location = new System.Drawing.Point(246, 311);
            this.closeButton.Name = "btnClose";
            this.helpProvider.SetShowHelp(this.closeButton, true);
            this.closeButton.Size = new System.Drawing.Size(50, 50);
            this.closeButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.closeButton.TabIndex = 13;
            this.closeButton.Text = "Close";
            this.closeButton.Click += new System.EventHandler(this.ShowOptionsFilePath);
            // 
            // statusGroupPanel
            // 
            this.statusGroupPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusGroupPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.statusGroupPanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.statusGroupPanel.Controls.Add(this.statusLabel);
            this.statusGroupPanel.Controls.Add(this.countLabel);
            this.statusGroupPanel.Controls.Add(this.countLabel2);
            this.statusGroupPanel.Controls.Add(this.detailLabel);
            this.statusGroupPanel.Controls.Add(this.fileLabel);
            this.statusGroupPanel.Controls.Add(this.messageLabel);
            this.statusGroupPanel.Controls.Add(this.errorLabel);
            this.statusGroupPanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.statusGroupPanel.Location = new System.Drawing.Point(36, 98);
            this.statusGroupPanel.Name = "grpSettingsMysqlConnection";
            this.statusGroupPanel.Size = new System.Drawing.Size(280, 182);
            this.statusGroupPanel.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.statusGroupPanel.Style.BackColorGradientAngle = 90;
            this.statusGroupPanel.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.statusGroupPanel.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.statusGroupPanel.Style.BorderBottomWidth = 1;
            this.statusGroupPanel.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.statusGroupPanel.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.statusGroupPanel.Style.BorderLeftWidth = 1;
            this.statusGroupPanel.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.statusGroupPanel.Style.BorderRightWidth = 1;
            this.statusGroupPanel.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.statusGroupPanel.Style.BorderTopWidth = 1;
            this.statusGroupPanel.Style.CornerDiameter = 4;
            this.statusGroupPanel.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.statusGroupPanel.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.statusGroupPanel.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.statusGroupPanel.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.statusGroupPanel.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.statusGroupPanel.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.statusGroupPanel.TabIndex = 15;
            this.statusGroupPanel.TabStop = true;
            this.statusGroupPanel.Text = "MySql connection";
            // 
            // statusLabel
            // 
            this.statusLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.statusLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.statusLabel.Location = new System.Drawing.Point(79, 50);
            this.statusLabel.Name = "tbPortNumber";
            this.statusLabel.Size = new System.Drawing.Size(192, 23);
            this.statusLabel.TabIndex = 6;
            this.statusLabel.Text = "";
            // 
            // countLabel
            // 
            this.countLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.countLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.countLabel.Location = new System.Drawing.Point(79, 14);
            this.countLabel.Name = "tbDb";
            this.countLabel.Size = new System.Drawing.Size(192, 23);
            this.countLabel.TabIndex = 5;
            this.countLabel.Text = "";
            // 
            // countLabel2
            // 
            this.countLabel2.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.countLabel2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.countLabel2.Location = new System.Drawing.Point(3, 14);
            this.countLabel2.Name = "userLable";
            this.countLabel2.Size = new System.Drawing.Size(56, 23);
            this.countLabel2.TabIndex = 4;
            this.countLabel2.Text = "DB:";
            // 
            // detailLabel
            // 
            this.detailLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.detailLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.detailLabel.Location = new System.Drawing.Point(79, 122);
            this.detailLabel.Name = "cbOptForceFreshMysqlConnection";
            this.detailLabel.Size = new System.Drawing.Size(192, 23);
            this.detailLabel.TabIndex = 3;
            this.detailLabel.Text = "Reset database to username";
            // 
            // fileLabel
            // 
            this.fileLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.fileLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.fileLabel.Location = new System.Drawing.Point(3, 122);
            this.fileLabel.Name = "labelX2";
            this.fileLabel.Size = new System.Drawing.Size(56, 23);
            this.fileLabel.TabIndex = 2;
            this.fileLabel.Text = "Reset Flag:";
            // 
            // messageLabel
            // 
            this.messageLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.messageLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.messageLabel.Location = new System.Drawing.Point(79, 86);
            this.messageLabel.Name = "tbPassword";
            this.messageLabel.Size = new System.Drawing.Size(192, 23);
            this.messageLabel.TabIndex = 1;
            this.messageLabel.Text = "";
            // 
            // errorLabel
            // 
            this.errorLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.errorLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.errorLabel.Location = new System.Drawing.Point(3, 86);
            this.errorLabel.Name = "labelX3";
            this.errorLabel.Size = new System.Drawing.Size(56, 23);
            this.errorLabel.TabIndex = 0;
            this.errorLabel.Text = "Password:";
            // 
            // browseButton
            // 
            this.browseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.browseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.browseButton, "1040");
            this.helpProvider.SetHelpNavigator(this.browseButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.browseButton.Image = ((System.Drawing.Image)(resources.GetObject("btnMaintenanceRebuildMysqlTbl.Image")));
            this.browseButton.Location = new System.Drawing.Point(56, 311);
            this.browseButton.Name = "btnMaintenanceRebuildMysqlTbl";
            this.helpProvider.SetShowHelp(this.browseButton, true);
            this.browseButton.Size = new System.Drawing.Size(50, 50);
            this.browseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.browseButton.TabIndex = 12;
            this.browseButton.Text = "Rebuild mySql table";
            this.browseButton.Click += new System.EventHandler(this.OnShowUserInfoClick);
            // 
            // saveButton
            // 
            this.saveButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.saveButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.saveButton, "1050");
            this.helpProvider.SetHelpNavigator(this.saveButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.saveButton.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.saveButton.Location = new System.Drawing.Point(151, 29);
            this.saveButton.Name = "btnCancel";
            this.helpProvider.SetShowHelp(this.saveButton, true);
            this.saveButton.Size = new System.Drawing.Size(50, 50);
            this.saveButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.saveButton.TabIndex = 10;
            this.saveButton.Text = "Cancel";
            this.saveButton.Click += new System.EventHandler(this.CancelProcessing);
            // 
            // loadButton
            // 
            this.loadButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.loadButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.loadButton, "1060");
            this.helpProvider.SetHelpNavigator(this.loadButton, System.Windows.Forms.HelpNavigator.TopicId);
            this.loadButton.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
            this.loadButton.Location = new System.Drawing.Point(56, 29);
            this.loadButton.Name = "btnStart";
            this.helpProvider.SetShowHelp(this.loadButton, true);
            this.loadButton.Size = new System.Drawing.Size(50, 50);
            this.loadButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.loadButton.TabIndex = 9;
            this.loadButton.Text = "Start";
            this.loadButton.Click += new System.EventHandler(this.ShowSummaryAndStart);
            // 
            // optionsTab
            // 
            this.optionsTab.AttachedControl = this.outputTabPanel;
            this.optionsTab.GlobalItem = false;
            this.optionsTab.Name = "stiMaintenance";
            this.optionsTab.Text = "Maintenance";
            // 
            // summaryTabPanel
            // 
            this.summaryTabPanel.Controls.Add(this.outputControl);
            this.summaryTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryTabPanel.Location = new System.Drawing.Point(77, 0);
            this.summaryTabPanel.Name = "superTabControlPanel1";
            this.summaryTabPanel.Size = new System.Drawing.Size(688, 532);
            this.summaryTabPanel.TabIndex = 0;
            this.summaryTabPanel.TabItem = this.reportTab;
            // 
            // outputControl
            // 
            this.outputControl.Location = new System.Drawing.Point(0, 0);
            this.outputControl.Name = "outputControl";
            this.outputControl.Size = new System.Drawing.Size(693, 524);
            this.outputControl.TabIndex = 0;
            // 
            // reportTab
            // 
            this.reportTab.AttachedControl = this.summaryTabPanel;
            this.reportTab.GlobalItem = false;
            this.reportTab.Name = "superTabItem1";
            this.reportTab.Text = "Report";
            // 
            // optionsTabPanel
            // 
            this.optionsTabPanel.Controls.Add(this.statusTextBox);
            this.optionsTabPanel.Controls.Add(this.optionsControl);
            this.optionsTabPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.optionsTabPanel.Location = new System.Drawing.Point(80, 0);
            this.optionsTabPanel.Name = "tpSettings";
            this.optionsTabPanel.Size = new System.Drawing.Size(685, 532);
            this.optionsTabPanel.TabIndex = 0;
            this.optionsTabPanel.TabItem = this.optionsTab2;
            // 
            // statusTextBox
            // 
            // 
            // 
            // 
            this.statusTextBox.Border.Class = "TextBoxBorder";
            this.statusTextBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.statusTextBox.Location = new System.Drawing.Point(14, 21);
            this.statusTextBox.Multiline = true;
            this.statusTextBox.Name = "grpSplitContainer2";
            this.statusTextBox.ReadOnly = true;
            this.statusTextBox.Size = new System.Drawing.Size(660, 395);
            this.statusTextBox.TabIndex = 1;
            this.statusTextBox.Text = resources.GetString("grpSplitContainer2.Text");
            // 
            // optionsControl
            // 
            this.optionsControl.Location = new System.Drawing.Point(192, 164);
            this.optionsControl.Name = "optionsControl";
            this.optionsControl.Size = new System.Drawing.Size(233, 175);
            this.optionsControl.TabIndex = 0;
            // 
            // optionsTab2
            // 
            this.optionsTab2.AttachedControl = this.optionsTabPanel;
            this.optionsTab2.GlobalItem = false;
            this.optionsTab2.Name = "stiSettings";
            this.optionsTab2.Text = "Settings";
            // 
            // mainBar
            // 
            this.mainBar.AntiAlias = true;
            this.mainBar.BarType = DevComponents.DotNetBar.eBarType.StatusBar;
            this.mainBar.Controls.Add(this.totalLabel);
            this.mainBar.Controls.Add(this.remainingLabel);
            this.mainBar.Controls.Add(this.statusLabel2);
            this.mainBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.mainBar.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.mainBar.IsMaximized = false;
            this.mainBar.Items.AddRange(new DevComponents.DotNetBar.BaseItem[] {
            this.fileMenuItem,
            this.exportMenuItem,
            this.helpMenuItem});
            this.mainBar.Location = new System.Drawing.Point(0, 574);
            this.mainBar.Name = "mainBar";
            this.mainBar.Size = new System.Drawing.Size(744, 27);
            this.mainBar.Stretch = true;
            this.mainBar.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.mainBar.TabIndex = 8;
            this.mainBar.TabStop = false;
            this.mainBar.Text = "mainBar";
            // 
            // totalLabel
            // 
            this.totalLabel.AutoSize = true;
            this.totalLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.totalLabel.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.totalLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.totalLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(93)))), ((int)(((byte)(0)))));
            this.totalLabel.Image = global::SydaVan.NorneNia.Properties.Resources.DPSMainWindowFileDropHere;
            this.totalLabel.Location = new System.Drawing.Point(441, 4);
            this.totalLabel.Name = "totalLabel";
            this.totalLabel.Size = new System.Drawing.Size(81, 20);
            this.totalLabel.TabIndex = 5;
            this.totalLabel.Text = "0";
            this.totalLabel.Visible = false;
            // 
            // remainingLabel
            // 
            this.remainingLabel.AutoSize = true;
            this.remainingLabel.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.remainingLabel.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.remainingLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.remainingLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.remainingLabel.Image = global::SydaVan.NorneNia.Properties.Resources.DPSLogo1;
            this.remainingLabel.Location = new System.Drawing.Point(256, 4);
            this.remainingLabel.Name = "remainingLabel";
            this.remainingLabel.Size = new System.Drawing.Size(81, 20);
            this.remainingLabel.TabIndex = 4;
            this.remainingLabel.Text = "0";
            this.remainingLabel.Visible = false;
            // 
            // statusLabel2
            // 
            this.statusLabel2.AutoSize = true;
            this.statusLabel2.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.statusLabel2.BackgroundStyle.BackColor = System.Drawing.Color.Transparent;
            this.statusLabel2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.statusLabel2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.statusLabel2.Image = global::SydaVan.NorneNia.Properties.Resources.DPSLogo1;
            this.statusLabel2.Location = new System.Drawing.Point(342, 4);
            this.statusLabel2.Name = "statusLabel2";
            this.statusLabel2.Size = new System.Drawing.Size(81, 20);
            this.statusLabel2.TabIndex = 2;
            this.statusLabel2.Text = "0";
            this.statusLabel2.Visible = false;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.FixedSize = new System.Drawing.Size(70, 23);
            this.fileMenuItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.fileMenuItem.Name = "fileMenuItem";
            this.fileMenuItem.Text = "Back";
            this.fileMenuItem.Click += new System.EventHandler(this.OnBackClicked);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.FixedSize = new System.Drawing.Size(70, 23);
            this.exportMenuItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.exportMenuItem.Name = "exportMenuItem";
            this.exportMenuItem.Text = "Next";
            this.exportMenuItem.Click += new System.EventHandler(this.OnNextClicked);
            // 
            // helpMenuItem
            // 
            this.helpMenuItem.FixedSize = new System.Drawing.Size(70, 23);
            this.helpMenuItem.ItemAlignment = DevComponents.DotNetBar.eItemAlignment.Far;
            this.helpMenuItem.Name = "helpMenuItem";
            this.helpMenuItem.Text = "About";
            this.helpMenuItem.Click += new System.EventHandler(this.HandleAboutClick);
            // 
            // backgroundWorker
            // 
            this.backgroundWorker.WorkerReportsProgress = true;
            this.backgroundWorker.WorkerSupportsCancellation = true;
            this.backgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.OnWorkerDoWork);
            this.backgroundWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.OnWorkerProgressChanged);
            this.backgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnWorkerCompleted);
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Options files (*.xml)|*.xml";
            // 
            // saveDialog
            // 
            this.saveDialog.DefaultExt = "xml";
            this.saveDialog.Filter = "Options files (*.xml)|*.xml";
            // 
            // autoUpdater
            // 
            this.autoUpdater.ContainerForm = this;
            this.autoUpdater.DaysBetweenChecks = 0;
            this.autoUpdater.Enabled = false;
            this.autoUpdater.GUID = "00000000-0000-0000-0000-000000000000";
            this.autoUpdater.Location = new System.Drawing.Point(301, 16);
            this.autoUpdater.Name = "autoUpdater";
            this.autoUpdater.Size = new System.Drawing.Size(16, 16);
            this.autoUpdater.TabIndex = 9;
            this.autoUpdater.UpdateType = wyDay.Controls.UpdateType.DoNothing;
            this.autoUpdater.wyUpdateCommandline = "";
            // 
            // licenceWorker
            // 
            this.licenceWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoUploadWork);
            this.licenceWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnUploadCompleted);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = "NorneNia.chm";
            // 
            // progressIndicator
            // 
            this.progressIndicator.BackColor = System.Drawing.Color.Transparent;
            // 
            // 
            // 
            this.progressIndicator.BackgroundStyle.BackColor = System.Drawing.Color.White;
            this.progressIndicator.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.progressIndicator.BackgroundStyle.BorderBottomWidth = 1;
            this.progressIndicator.BackgroundStyle.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.progressIndicator.BackgroundStyle.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.progressIndicator.BackgroundStyle.BorderLeftWidth = 1;
            this.progressIndicator.BackgroundStyle.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.progressIndicator.BackgroundStyle.BorderRightWidth = 1;
            this.progressIndicator.BackgroundStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.progressIndicator.BackgroundStyle.BorderTopWidth = 1;
            this.progressIndicator.BackgroundStyle.CornerDiameter = 4;
            this.progressIndicator.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.progressIndicator.BackgroundStyle.PaddingBottom = 2;
            this.progressIndicator.BackgroundStyle.PaddingLeft = 2;
            this.progressIndicator.BackgroundStyle.PaddingRight = 2;
            this.progressIndicator.BackgroundStyle.PaddingTop = 2;
            this.progressIndicator.BackgroundStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Far;
            this.progressIndicator.BackgroundStyle.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.progressIndicator.BackgroundStyle.TextTrimming = DevComponents.DotNetBar.eStyleTextTrimming.Word;
            this.progressIndicator.Enabled = false;
            this.progressIndicator.Location = new System.Drawing.Point(260, 12);
            this.progressIndicator.Name = "progressIndicator";
            this.progressIndicator.PieBorderDark = System.Drawing.Color.Transparent;
            this.progressIndicator.PieBorderLight = System.Drawing.Color.Transparent;
            this.progressIndicator.ProgressBarType = DevComponents.DotNetBar.eCircularProgressType.Dot;
            this.progressIndicator.ProgressColor = System.Drawing.Color.Green;
            this.progressIndicator.ProgressText = "{0}%";
            this.progressIndicator.ProgressTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(64)))), ((int)(((byte)(0)))));
            this.progressIndicator.ProgressTextFormat = "{0}%";
            this.progressIndicator.ProgressTextVisible = true;
            this.progressIndicator.Size = new System.Drawing.Size(27, 25);
            this.progressIndicator.SpokeBorderDark = System.Drawing.Color.Green;
            this.progressIndicator.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
            this.progressIndicator.TabIndex = 10;
            this.progressIndicator.Value = 100;
            this.progressIndicator.Visible = false;
            // 
            // cleanupWorker
            // 
            this.cleanupWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.RunInstallerWork);
            this.cleanupWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.OnInstallerCompleted);
            // 
            // uiTimer
            // 
            this.uiTimer.Tick += new System.EventHandler(this.OnUiTimerTick);
            // 
            // pollTimer
            // 
            this.pollTimer.Interval = 3600000;
            this.pollTimer.Tick += new System.EventHandler(this.HandleLoad);
            // 
            // fmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(744, 601);
            this.Controls.Add(this.progressIndicator);
            this.Controls.Add(this.autoUpdater);
            this.Controls.Add(this.mainBar);
            this.Controls.Add(this.mainTabControl);
            this.Controls.Add(this.toolStrip);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(764, 644);
            this.MinimumSize = new System.Drawing.Size(764, 644);
            this.Name = "fmMain";
            this.Tag = "Main";
            this.Text = "NorneNia MySql data loader";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.HandleFormClosing);
            this.VisibleChanged += new System.EventHandler(this.CommitSettings);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.mainTabControl)).EndInit();
            this.mainTabControl.ResumeLayout(false);
            this.mainTabPanel.ResumeLayout(false);
            this.outputTabPanel.ResumeLayout(false);
            this.leftGroupPanel.ResumeLayout(false);
            this.topGroupPanel.ResumeLayout(false);
            this.rightGroupPanel.ResumeLayout(false);
            this.buttonGroupPanel.ResumeLayout(false);
            this.statusGroupPanel.ResumeLayout(false);
            this.summaryTabPanel.ResumeLayout(false);
            this.optionsTabPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.mainBar)).EndInit();
            this.mainBar.ResumeLayout(false);
            this.mainBar.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.autoUpdater)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripMenuItem mmiHome;
        private System.Windows.Forms.ToolStripMenuItem mmiHomeVisitWebsite;
        private System.Windows.Forms.ToolStripMenuItem mmiHomeDonateOrSubscribe;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
        private System.Windows.Forms.ToolStripMenuItem mmiHomeDisclaimerAndWarranty;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
        private System.Windows.Forms.ToolStripMenuItem mmiAbout;
        private System.Windows.Forms.ToolStripMenuItem mmiAboutGetSupport;
        private System.Windows.Forms.ToolStripMenuItem mmiAboutReportBug;
        private System.Windows.Forms.ToolStripMenuItem mmiAboutCheckForUpdates;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
        private System.Windows.Forms.ToolStripMenuItem mmiAboutManagePreferences;
        private System.Windows.Forms.ToolStripMenuItem mmiDonate;
    }
}
