using System;
using System.Drawing;
using System.ComponentModel;

partial class LicenseAboutForm
{
    private IContainer components;
    private System.Windows.Forms.PictureBox pictureBox1;
    private DevComponents.DotNetBar.LabelX lblTitle;
    private DevComponents.DotNetBar.LabelX lblProduct;
    private DevComponents.DotNetBar.LabelX lblValid;
    private DevComponents.DotNetBar.ButtonX btnClose;
    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.LinkLabel lblWeb;
    private DevComponents.DotNetBar.LabelX lblLicense2;
    private DevComponents.DotNetBar.LabelX label5;
    private DevComponents.DotNetBar.LabelX lblPhone;
    private DevComponents.DotNetBar.LabelX label6;
    private DevComponents.DotNetBar.LabelX label7;
    private System.Windows.Forms.GroupBox groupBox1;
    private DevComponents.DotNetBar.LabelX lblValidated;
    private DevComponents.DotNetBar.LabelX lblLicenceDescription;
    private DevComponents.DotNetBar.LabelX lblOrg;
    private System.Windows.Forms.GroupBox groupBox4;
    private DevComponents.DotNetBar.LabelX lblDatabase;
    private DevComponents.DotNetBar.LabelX label17;
    private System.Windows.Forms.GroupBox grpActivation;
    private DevComponents.DotNetBar.LabelX lblActivationKey;
    private DevComponents.DotNetBar.LabelX lblActivationCode;
    private DevComponents.DotNetBar.ButtonX btnXml;
    private DevComponents.DotNetBar.LabelX lblDatabaseInfo;
    private DevComponents.DotNetBar.LabelX label8;
    private DevComponents.DotNetBar.LabelX lblLicenceType;
    private DevComponents.DotNetBar.LabelX lblLicenceKey;
    private DevComponents.DotNetBar.ButtonX btnActivate;
    private DevComponents.DotNetBar.LabelX lblLicenceSeats;

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        this.lblTitle = new DevComponents.DotNetBar.LabelX();
        this.lblProduct = new DevComponents.DotNetBar.LabelX();
        this.lblValid = new DevComponents.DotNetBar.LabelX();
        this.btnClose = new DevComponents.DotNetBar.ButtonX();
        this.groupBox2 = new System.Windows.Forms.GroupBox();
        this.lblWeb = new System.Windows.Forms.LinkLabel();
        this.lblLicense2 = new DevComponents.DotNetBar.LabelX();
        this.label5 = new DevComponents.DotNetBar.LabelX();
        this.lblPhone = new DevComponents.DotNetBar.LabelX();
        this.label6 = new DevComponents.DotNetBar.LabelX();
        this.label7 = new DevComponents.DotNetBar.LabelX();
        this.groupBox1 = new System.Windows.Forms.GroupBox();
        this.lblLicenceSeats = new DevComponents.DotNetBar.LabelX();
        this.btnActivate = new DevComponents.DotNetBar.ButtonX();
        this.lblLicenceType = new DevComponents.DotNetBar.LabelX();
        this.lblLicenceKey = new DevComponents.DotNetBar.LabelX();
        this.lblValidated = new DevComponents.DotNetBar.LabelX();
        this.lblLicenceDescription = new DevComponents.DotNetBar.LabelX();
        this.lblOrg = new DevComponents.DotNetBar.LabelX();
        this.groupBox4 = new System.Windows.Forms.GroupBox();
        this.lblDatabaseInfo = new DevComponents.DotNetBar.LabelX();
        this.label8 = new DevComponents.DotNetBar.LabelX();
        this.lblDatabase = new DevComponents.DotNetBar.LabelX();
        this.label17 = new DevComponents.DotNetBar.LabelX();
        this.grpActivation = new System.Windows.Forms.GroupBox();
        this.lblActivationKey = new DevComponents.DotNetBar.LabelX();
        this.lblActivationCode = new DevComponents.DotNetBar.LabelX();
        this.btnXml = new DevComponents.DotNetBar.ButtonX();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.groupBox2.SuspendLayout();
        this.groupBox1.SuspendLayout();
        this.groupBox4.SuspendLayout();
        this.grpActivation.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
        this.SuspendLayout();
        // 
        // lblTitle
        // 
        this.lblTitle.AutoSize = true;
        this.lblTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblTitle.Location = new System.Drawing.Point(12, 9);
        this.lblTitle.Name = "lblTitle";
        this.lblTitle.Size = new System.Drawing.Size(63, 15);
        this.lblTitle.TabIndex = 33;
        this.lblTitle.Text = "lblTitle";
        // 
        // lblProduct
        // 
        this.lblProduct.AutoSize = true;
        this.lblProduct.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblProduct.Location = new System.Drawing.Point(12, 30);
        this.lblProduct.Name = "lblProduct";
        this.lblProduct.Size = new System.Drawing.Size(73, 15);
        this.lblProduct.TabIndex = 34;
        this.lblProduct.Text = "lblProduct";
        // 
        // lblValid
        // 
        this.lblValid.AutoSize = true;
        this.lblValid.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblValid.Location = new System.Drawing.Point(12, 51);
        this.lblValid.Name = "lblValid";
        this.lblValid.Size = new System.Drawing.Size(102, 15);
        this.lblValid.TabIndex = 35;
        this.lblValid.Text = "lblValid";
        // 
        // btnClose
        // 
        this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
        this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
        this.btnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.btnClose.Location = new System.Drawing.Point(429, 438);
        this.btnClose.Name = "btnClose";
        this.btnClose.Size = new System.Drawing.Size(75, 21);
        this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        this.btnClose.TabIndex = 45;
        this.btnClose.Text = "Cl&ose";
        // 
        // groupBox2
        // 
        this.groupBox2.Controls.Add(this.lblWeb);
        this.groupBox2.Controls.Add(this.lblLicense2);
        this.groupBox2.Controls.Add(this.label5);
        this.groupBox2.Controls.Add(this.lblPhone);
        this.groupBox2.Controls.Add(this.label6);
        this.groupBox2.Controls.Add(this.label7);
        this.groupBox2.Location = new System.Drawing.Point(0, 74);
        this.groupBox2.Name = "groupBox2";
        this.groupBox2.Size = new System.Drawing.Size(505, 81);
        this.groupBox2.TabIndex = 50;
        this.groupBox2.TabStop = false;
        this.groupBox2.Text = "Contact";
        // 
        // lblWeb
        // 
        this.lblWeb.AutoSize = true;
        this.lblWeb.Location = new System.Drawing.Point(107, 21);
        this.lblWeb.Name = "lblWeb";
        this.lblWeb.Size = new System.Drawing.Size(173, 13);
        this.lblWeb.TabIndex = 53;
        this.lblWeb.TabStop = true;
        this.lblWeb.Text = "www.vendor.example";
        this.lblWeb.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lblWeb_LinkClicked);
        // 
        // lblLicense2
        // 
        this.lblLicense2.AutoSize = true;
        this.lblLicense2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblLicense2.Location = new System.Drawing.Point(111, 60);
        this.lblLicense2.Name = "lblLicense2";
        this.lblLicense2.Size = new System.Drawing.Size(76, 15);
        this.lblLicense2.TabIndex = 52;
        this.lblLicense2.Text = "Get License &URL";
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.label5.Location = new System.Drawing.Point(111, 40);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(76, 15);
        this.label5.TabIndex = 51;
        this.label5.Text = "Phone";
        // 
        // lblPhone
        // 
        this.lblPhone.AutoSize = true;
        this.lblPhone.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblPhone.Location = new System.Drawing.Point(11, 61);
        this.lblPhone.Name = "lblPhone";
        this.lblPhone.Size = new System.Drawing.Size(48, 15);
        this.lblPhone.TabIndex = 49;
        this.lblPhone.Text = "555-0100";
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.label6.Location = new System.Drawing.Point(11, 40);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(59, 15);
        this.label6.TabIndex = 48;
        this.label6.Text = "License 2:";
        // 
        // label7
        // 
        this.label7.AutoSize = true;
        this.label7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.label7.Location = new System.Drawing.Point(11, 19);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(72, 15);
        this.label7.TabIndex = 47;
        this.label7.Text = "License 1:";
        // 
        // groupBox1
        // 
        this.groupBox1.Controls.Add(this.lblLicenceSeats);
        this.groupBox1.Controls.Add(this.btnActivate);
        this.groupBox1.Controls.Add(this.lblLicenceType);
        this.groupBox1.Controls.Add(this.lblLicenceKey);
        this.groupBox1.Controls.Add(this.lblValidated);
        this.groupBox1.Controls.Add(this.lblLicenceDescription);
        this.groupBox1.Controls.Add(this.lblOrg);
        this.groupBox1.Location = new System.Drawing.Point(0, 161);
        this.groupBox1.Name = "groupBox1";
        this.groupBox1.Size = new System.Drawing.Size(505, 113);
        this.groupBox1.TabIndex = 51;
        this.groupBox1.TabStop = false;
        this.groupBox1.Text = "License";
        // 
        // lblLicenceSeats
        // 
        this.lblLicenceSeats.AutoSize = true;
        this.lblLicenceSeats.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblLicenceSeats.Location = new System.Drawing.Point(343, 62);
        this.lblLicenceSeats.Name = "lblLicenceSeats";
        this.lblLicenceSeats.Size = new System.Drawing.Size(70, 15);
        this.lblLicenceSeats.TabIndex = 60;
        this.lblLicenceSeats.Text = "Seat Count";
        // 
        // btnActivate
        // 
        this.btnActivate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
        this.btnActivate.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
        this.btnActivate.Location = new System.Drawing.Point(424, 11);
        this.btnActivate.Name = "btnActivate";
        this.btnActivate.Size = new System.Drawing.Size(75, 23);
        this.btnActivate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        this.btnActivate.TabIndex = 59;
        this.btnActivate.Text = "&Activate Registration";
        this.btnActivate.Click += new System.EventHandler(this.btnGetLicence_Click);
        // 
        // lblLicenceType
        // 
        this.lblLicenceType.AutoSize = true;
        this.lblLicenceType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblLicenceType.Location = new System.Drawing.Point(148, 62);
        this.lblLicenceType.Name = "lblLicenceType";
        this.lblLicenceType.Size = new System.Drawing.Size(152, 15);
        this.lblLicenceType.TabIndex = 58;
        this.lblLicenceType.Text = "Licence Type";
        // 
        // lblLicenceKey
        // 
        this.lblLicenceKey.AutoSize = true;
        this.lblLicenceKey.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblLicenceKey.Location = new System.Drawing.Point(11, 62);
        this.lblLicenceKey.Name = "lblLicenceKey";
        this.lblLicenceKey.Size = new System.Drawing.Size(91, 15);
        this.lblLicenceKey.TabIndex = 57;
        this.lblLicenceKey.Text = "Serial Number";
        // 
        // lblValidated
        // 
        this.lblValidated.AutoSize = true;
        this.lblValidated.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblValidated.Location = new System.Drawing.Point(13, 83);
        this.lblValidated.Name = "lblValidated";
        this.lblValidated.Size = new System.Drawing.Size(50, 15);
        this.lblValidated.TabIndex = 53;
        this.lblValidated.Text = "lblValidated";
        // 
        // lblLicenceDescription
        // 
        this.lblLicenceDescription.AutoSize = true;
        this.lblLicenceDescription.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblLicenceDescription.Location = new System.Drawing.Point(11, 41);
        this.lblLicenceDescription.Name = "lblLicenceDescription";
        this.lblLicenceDescription.Size = new System.Drawing.Size(52, 15);
        this.lblLicenceDescription.TabIndex = 51;
        this.lblLicenceDescription.Text = "lblLicenceDescription";
        // 
        // lblOrg
        // 
        this.lblOrg.AutoSize = true;
        this.lblOrg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblOrg.Location = new System.Drawing.Point(11, 19);
        this.lblOrg.Name = "lblOrg";
        this.lblOrg.Size = new System.Drawing.Size(52, 15);
        this.lblOrg.TabIndex = 50;
        this.lblOrg.Text = "lblOrg";
        // 
        // groupBox4
        // 
        this.groupBox4.Controls.Add(this.lblDatabaseInfo);
        this.groupBox4.Controls.Add(this.label8);
        this.groupBox4.Controls.Add(this.lblDatabase);
        this.groupBox4.Controls.Add(this.label17);
        this.groupBox4.Location = new System.Drawing.Point(0, 280);
        this.groupBox4.Name = "groupBox4";
        this.groupBox4.Size = new System.Drawing.Size(505, 79);
        this.groupBox4.TabIndex = 52;
        this.groupBox4.TabStop = false;
        this.groupBox4.Text = "Database";
        // 
        // lblDatabaseInfo
        // 
        this.lblDatabaseInfo.AutoSize = true;
        this.lblDatabaseInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblDatabaseInfo.Location = new System.Drawing.Point(112, 50);
        this.lblDatabaseInfo.Name = "lblDatabaseInfo";
        this.lblDatabaseInfo.Size = new System.Drawing.Size(78, 15);
        this.lblDatabaseInfo.TabIndex = 23;
        this.lblDatabaseInfo.Text = "Version:";
        // 
        // label8
        // 
        this.label8.AutoSize = true;
        this.label8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.label8.Location = new System.Drawing.Point(11, 50);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(78, 15);
        this.label8.TabIndex = 22;
        this.label8.Text = "Version:";
        // 
        // lblDatabase
        // 
        this.lblDatabase.AutoSize = true;
        this.lblDatabase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblDatabase.Location = new System.Drawing.Point(112, 29);
        this.lblDatabase.Name = "lblDatabase";
        this.lblDatabase.Size = new System.Drawing.Size(74, 15);
        this.lblDatabase.TabIndex = 15;
        this.lblDatabase.Text = "Database:";
        // 
        // label17
        // 
        this.label17.AutoSize = true;
        this.label17.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.label17.Location = new System.Drawing.Point(11, 29);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(74, 15);
        this.label17.TabIndex = 11;
        this.label17.Text = "Database:";
        // 
        // grpActivation
        // 
        this.grpActivation.Controls.Add(this.lblActivationKey);
        this.grpActivation.Controls.Add(this.lblActivationCode);
        this.grpActivation.Location = new System.Drawing.Point(0, 365);
        this.grpActivation.Name = "grpActivation";
        this.grpActivation.Size = new System.Drawing.Size(505, 67);
        this.grpActivation.TabIndex = 53;
        this.grpActivation.TabStop = false;
        this.grpActivation.Text = "Activation";
        // 
        // lblActivationKey
        // 
        this.lblActivationKey.AutoSize = true;
        this.lblActivationKey.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblActivationKey.Location = new System.Drawing.Point(12, 41);
        this.lblActivationKey.Name = "lblActivationKey";
        this.lblActivationKey.Size = new System.Drawing.Size(101, 15);
        this.lblActivationKey.TabIndex = 43;
        this.lblActivationKey.Text = "lblActivationKey";
        // 
        // lblActivationCode
        // 
        this.lblActivationCode.AutoSize = true;
        this.lblActivationCode.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        this.lblActivationCode.Location = new System.Drawing.Point(12, 19);
        this.lblActivationCode.Name = "lblActivationCode";
        this.lblActivationCode.Size = new System.Drawing.Size(102, 15);
        this.lblActivationCode.TabIndex = 42;
        this.lblActivationCode.Text = "lblActivationCode";
        // 
        // btnXml
        // 
        this.btnXml.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
        this.btnXml.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
        this.btnXml.Location = new System.Drawing.Point(167, 438);
        this.btnXml.Name = "btnXml";
        this.btnXml.Size = new System.Drawing.Size(181, 21);
        this.btnXml.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        this.btnXml.TabIndex = 54;
        this.btnXml.Text = "Sh&ow Xml";
        this.btnXml.Click += new System.EventHandler(this.btnShowXml_Click);
        // 
        // pictureBox1
        // 
        this.pictureBox1.Image = global::SydaVan.NorneNia.Properties.Resources.licence;
        this.pictureBox1.InitialImage = global::SydaVan.NorneNia.Properties.Resources.licence;
        this.pictureBox1.Location = new System.Drawing.Point(262, 12);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(240, 49);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox1.TabIndex = 26;
        this.pictureBox1.TabStop = false;
        // 
        // LicenseAboutForm
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.ClientSize = new System.Drawing.Size(507, 463);
        this.Controls.Add(this.btnXml);
        this.Controls.Add(this.grpActivation);
        this.Controls.Add(this.groupBox4);
        this.Controls.Add(this.groupBox1);
        this.Controls.Add(this.groupBox2);
        this.Controls.Add(this.btnClose);
        this.Controls.Add(this.lblValid);
        this.Controls.Add(this.lblProduct);
        this.Controls.Add(this.lblTitle);
        this.Controls.Add(this.pictureBox1);
        this.DoubleBuffered = true;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.MinimumSize = new System.Drawing.Size(513, 453);
        this.Name = "LicenseAboutForm";
        this.Padding = new System.Windows.Forms.Padding(9);
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "License Details";
        this.Load += new System.EventHandler(this.LicenseAboutForm_Load);
        this.groupBox2.ResumeLayout(false);
        this.groupBox2.PerformLayout();
        this.groupBox1.ResumeLayout(false);
        this.groupBox1.PerformLayout();
        this.groupBox4.ResumeLayout(false);
        this.groupBox4.PerformLayout();
        this.grpActivation.ResumeLayout(false);
        this.grpActivation.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion
}
