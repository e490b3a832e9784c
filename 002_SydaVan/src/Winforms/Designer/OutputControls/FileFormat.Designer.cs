namespace SydaVan.Winforms.Designer.OutputControls
{
    partial class FileFormat
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.groupPanel1 = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.alternateNameTxtBox = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.m_trMergeOutputs = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.radSQLite = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.radXml = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.radDbf = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.text3 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblFileRoot = new DevComponents.DotNetBar.LabelX();
            this.btnOpenFolder = new DevComponents.DotNetBar.ButtonX();
            this.lblTitle = new DevComponents.DotNetBar.LabelX();
            this.m_vSplitOutfiles = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.extensionComboEx = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.radFixedWidth = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.radCsv = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.lblFormat = new DevComponents.DotNetBar.LabelX();
            this.text2 = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblDataFolder = new DevComponents.DotNetBar.LabelX();
            this.openFileDialog1 = new System.Windows.Forms.FolderBrowserDialog();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanel1
            // 
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.alternateNameTxtBox);
            this.groupPanel1.Controls.Add(this.m_trMergeOutputs);
            this.groupPanel1.Controls.Add(this.radSQLite);
            this.groupPanel1.Controls.Add(this.radXml);
            this.groupPanel1.Controls.Add(this.radDbf);
            this.groupPanel1.Controls.Add(this.text3);
            this.groupPanel1.Controls.Add(this.lblFileRoot);
            this.groupPanel1.Controls.Add(this.btnOpenFolder);
            this.groupPanel1.Controls.Add(this.lblTitle);
            this.groupPanel1.Controls.Add(this.m_vSplitOutfiles);
            this.groupPanel1.Controls.Add(this.extensionComboEx);
            this.groupPanel1.Controls.Add(this.radFixedWidth);
            this.groupPanel1.Controls.Add(this.radCsv);
            this.groupPanel1.Controls.Add(this.lblFormat);
            this.groupPanel1.Controls.Add(this.text2);
            this.groupPanel1.Controls.Add(this.lblDataFolder);
            this.groupPanel1.Location = new System.Drawing.Point(0, 0);
            this.groupPanel1.Name = PayloadLoader.GetString(97643);
            this.groupPanel1.Size = new System.Drawing.Size(410, 143);
            this.groupPanel1.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel1.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 0;
            // 
            // alternateNameTxtBox
            // 
            this.alternateNameTxtBox.Border.Class = PayloadLoader.GetString(97639);
            this.alternateNameTxtBox.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.helpProvider1.SetHelpKeyword(this.alternateNameTxtBox, PayloadLoader.GetString(97653));
            this.helpProvider1.SetHelpNavigator(this.alternateNameTxtBox, System.Windows.Forms.HelpNavigator.TopicId);
            this.alternateNameTxtBox.Location = new System.Drawing.Point(304, 90);
            this.alternateNameTxtBox.Name = PayloadLoader.GetString(97608);
            this.helpProvider1.SetShowHelp(this.alternateNameTxtBox, true);
            this.alternateNameTxtBox.Size = new System.Drawing.Size(55, 20);
            this.alternateNameTxtBox.TabIndex = 40;
            // 
            // m_trMergeOutputs
            // 
            this.m_trMergeOutputs.BackColor = System.Drawing.Color.Transparent;
            this.m_trMergeOutputs.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_trMergeOutputs.Checked = true;
            this.m_trMergeOutputs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.m_trMergeOutputs.CheckValue = PayloadLoader.GetString(97603);
            this.m_trMergeOutputs.Location = new System.Drawing.Point(198, 111);
            this.m_trMergeOutputs.Name = PayloadLoader.GetString(97605);
            this.m_trMergeOutputs.Size = new System.Drawing.Size(67, 23);
            this.m_trMergeOutputs.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_trMergeOutputs.TabIndex = 39;
            this.m_trMergeOutputs.Text = PayloadLoader.GetString(97629);
            this.m_trMergeOutputs.CheckedChanged += new System.EventHandler(this.m_trMergeOutputs_CheckedChanged);
            // 
            // radSQLite
            // 
            this.radSQLite.BackColor = System.Drawing.Color.Transparent;
            this.radSQLite.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.radSQLite.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radSQLite.Checked = true;
            this.radSQLite.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radSQLite.CheckValue = PayloadLoader.GetString(97603);
            this.radSQLite.Location = new System.Drawing.Point(274, 58);
            this.radSQLite.Name = PayloadLoader.GetString(97619);
            this.radSQLite.Size = new System.Drawing.Size(53, 23);
            this.radSQLite.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.radSQLite.TabIndex = 38;
            this.radSQLite.Text = PayloadLoader.GetString(97568);
            this.radSQLite.CheckedChanged += new System.EventHandler(this.radSQLite_CheckedChanged);
            // 
            // radXml
            // 
            this.radXml.BackColor = System.Drawing.Color.Transparent;
            this.radXml.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.radXml.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radXml.Checked = true;
            this.radXml.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radXml.CheckValue = PayloadLoader.GetString(97603);
            this.radXml.Location = new System.Drawing.Point(189, 58);
            this.radXml.Name = PayloadLoader.GetString(97593);
            this.radXml.Size = new System.Drawing.Size(53, 23);
            this.radXml.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.radXml.TabIndex = 37;
            this.radXml.Text = PayloadLoader.GetString(97589);
            // 
            // radDbf
            // 
            this.radDbf.BackColor = System.Drawing.Color.Transparent;
            this.radDbf.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.radDbf.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radDbf.Checked = true;
            this.radDbf.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radDbf.CheckValue = PayloadLoader.GetString(97603);
            this.radDbf.Enabled = false;
            this.radDbf.Location = new System.Drawing.Point(356, 58);
            this.radDbf.Name = PayloadLoader.GetString(97545);
            this.radDbf.Size = new System.Drawing.Size(39, 23);
            this.radDbf.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.radDbf.TabIndex = 36;
            this.radDbf.Text = PayloadLoader.GetString(97541);
            this.radDbf.Visible = false;
            // 
            // text3
            // 
            this.text3.BackColor = System.Drawing.SystemColors.Control;
            this.text3.Border.Class = PayloadLoader.GetString(97639);
            this.text3.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.text3.ForeColor = System.Drawing.SystemColors.ControlText;
            this.text3.Location = new System.Drawing.Point(74, 115);
            this.text3.Name = PayloadLoader.GetString(97561);
            this.text3.Size = new System.Drawing.Size(83, 20);
            this.text3.TabIndex = 34;
            // 
            // lblFileRoot
            // 
            this.lblFileRoot.BackColor = System.Drawing.Color.Transparent;
            this.lblFileRoot.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFileRoot.Location = new System.Drawing.Point(4, 115);
            this.lblFileRoot.Name = PayloadLoader.GetString(97557);
            this.lblFileRoot.Size = new System.Drawing.Size(73, 23);
            this.lblFileRoot.TabIndex = 33;
            this.lblFileRoot.Text = PayloadLoader.GetString(97517);
            // 
            // btnOpenFolder
            // 
            this.btnOpenFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOpenFolder.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.helpProvider1.SetHelpKeyword(this.btnOpenFolder, PayloadLoader.GetString(97511));
            this.helpProvider1.SetHelpNavigator(this.btnOpenFolder, System.Windows.Forms.HelpNavigator.TopicId);
            this.btnOpenFolder.Location = new System.Drawing.Point(375, 30);
            this.btnOpenFolder.Name = PayloadLoader.GetString(97530);
            this.helpProvider1.SetShowHelp(this.btnOpenFolder, true);
            this.btnOpenFolder.Size = new System.Drawing.Size(20, 20);
            this.btnOpenFolder.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOpenFolder.TabIndex = 28;
            this.btnOpenFolder.Text = PayloadLoader.GetString(97482);
            this.btnOpenFolder.Tooltip = PayloadLoader.GetString(97486);
            this.btnOpenFolder.Click += new System.EventHandler(this.OpenFileDialog_Click);
            // 
            // lblTitle
            // 
            this.lblTitle.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTitle.Location = new System.Drawing.Point(1, -2);
            this.lblTitle.Name = PayloadLoader.GetString(97493);
            this.lblTitle.Size = new System.Drawing.Size(403, 23);
            this.lblTitle.TabIndex = 25;
            this.lblTitle.Text = PayloadLoader.GetString(97444);
            this.lblTitle.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // m_vSplitOutfiles
            // 
            this.m_vSplitOutfiles.BackColor = System.Drawing.Color.Transparent;
            this.m_vSplitOutfiles.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.m_vSplitOutfiles.Location = new System.Drawing.Point(275, 111);
            this.m_vSplitOutfiles.Name = PayloadLoader.GetString(97379);
            this.m_vSplitOutfiles.Size = new System.Drawing.Size(120, 23);
            this.m_vSplitOutfiles.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.m_vSplitOutfiles.TabIndex = 35;
            this.m_vSplitOutfiles.Text = PayloadLoader.GetString(97345);
            // 
            // extensionComboEx
            // 
            this.extensionComboEx.DisplayMember = PayloadLoader.GetString(97362);
            this.extensionComboEx.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.extensionComboEx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.extensionComboEx.FormattingEnabled = true;
            this.extensionComboEx.ItemHeight = 14;
            this.extensionComboEx.Items.AddRange(new object[] {
            this.comboItem1,
            this.comboItem2});
            this.extensionComboEx.Location = new System.Drawing.Point(179, 90);
            this.extensionComboEx.Name = PayloadLoader.GetString(97321);
            this.extensionComboEx.Size = new System.Drawing.Size(106, 20);
            this.extensionComboEx.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.extensionComboEx.TabIndex = 32;
            this.extensionComboEx.SelectedIndexChanged += new System.EventHandler(this.Extension_SelectedIndexChanged);
            // 
            // comboItem1
            // 
            this.comboItem1.Text = PayloadLoader.GetString(97342);
            // 
            // comboItem2
            // 
            this.comboItem2.Text = PayloadLoader.GetString(97332);
            // 
            // radFixedWidth
            // 
            this.radFixedWidth.BackColor = System.Drawing.Color.Transparent;
            this.radFixedWidth.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.radFixedWidth.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radFixedWidth.Checked = true;
            this.radFixedWidth.CheckState = System.Windows.Forms.CheckState.Checked;
            this.radFixedWidth.CheckValue = PayloadLoader.GetString(97603);
            this.radFixedWidth.Location = new System.Drawing.Point(70, 58);
            this.radFixedWidth.Name = PayloadLoader.GetString(97291);
            this.radFixedWidth.Size = new System.Drawing.Size(87, 23);
            this.radFixedWidth.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.radFixedWidth.TabIndex = 30;
            this.radFixedWidth.Text = PayloadLoader.GetString(97308);
            // 
            // radCsv
            // 
            this.radCsv.BackColor = System.Drawing.Color.Transparent;
            this.radCsv.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.radCsv.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.radCsv.Location = new System.Drawing.Point(70, 87);
            this.radCsv.Name = PayloadLoader.GetString(98280);
            this.radCsv.Size = new System.Drawing.Size(93, 23);
            this.radCsv.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.radCsv.TabIndex = 31;
            this.radCsv.Text = PayloadLoader.GetString(98298);
            // 
            // lblFormat
            // 
            this.lblFormat.BackColor = System.Drawing.Color.Transparent;
            this.lblFormat.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblFormat.Location = new System.Drawing.Point(8, 58);
            this.lblFormat.Name = PayloadLoader.GetString(98249);
            this.lblFormat.Size = new System.Drawing.Size(75, 23);
            this.lblFormat.TabIndex = 29;
            this.lblFormat.Text = PayloadLoader.GetString(98267);
            // 
            // text2
            // 
            this.text2.BackColor = System.Drawing.SystemColors.Control;
            this.text2.Border.Class = PayloadLoader.GetString(97639);
            this.text2.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.text2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.text2.Location = new System.Drawing.Point(74, 30);
            this.text2.Name = PayloadLoader.GetString(98256);
            this.text2.Size = new System.Drawing.Size(285, 20);
            this.text2.TabIndex = 27;
            // 
            // lblDataFolder
            // 
            this.lblDataFolder.BackColor = System.Drawing.Color.Transparent;
            this.lblDataFolder.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblDataFolder.Location = new System.Drawing.Point(8, 27);
            this.lblDataFolder.Name = PayloadLoader.GetString(98208);
            this.lblDataFolder.Size = new System.Drawing.Size(73, 23);
            this.lblDataFolder.TabIndex = 26;
            this.lblDataFolder.Text = PayloadLoader.GetString(98236);
            // 
            // helpProvider1
            // 
            this.helpProvider1.HelpNamespace = PayloadLoader.GetString(98229);
            // 
            // FileFormat
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanel1);
            this.Name = PayloadLoader.GetString(98176);
            this.Size = new System.Drawing.Size(410, 143);
            this.groupPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanel1;
        private DevComponents.DotNetBar.Controls.CheckBoxX radSQLite;
        private DevComponents.DotNetBar.Controls.CheckBoxX radXml;
        private DevComponents.DotNetBar.Controls.CheckBoxX radDbf;
        private DevComponents.DotNetBar.Controls.TextBoxX text3;
        private DevComponents.DotNetBar.LabelX lblFileRoot;
        private DevComponents.DotNetBar.ButtonX btnOpenFolder;
        private DevComponents.DotNetBar.LabelX lblTitle;
        private DevComponents.DotNetBar.Controls.CheckBoxX m_vSplitOutfiles;
        private DevComponents.DotNetBar.Controls.ComboBoxEx extensionComboEx;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.DotNetBar.Controls.CheckBoxX radFixedWidth;
        private DevComponents.DotNetBar.Controls.CheckBoxX radCsv;
        private DevComponents.DotNetBar.LabelX lblFormat;
        private DevComponents.DotNetBar.Controls.TextBoxX text2;
        private DevComponents.DotNetBar.LabelX lblDataFolder;
        private System.Windows.Forms.FolderBrowserDialog openFileDialog1;
        private DevComponents.DotNetBar.Controls.CheckBoxX m_trMergeOutputs;
        private DevComponents.DotNetBar.Controls.TextBoxX alternateNameTxtBox;
        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
