namespace SydaVan.Core.PAF
{
    partial class ctlPAFAddress
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtRightRow4 = new System.Windows.Forms.TextBox();
            this.txtDepartment = new System.Windows.Forms.TextBox();
            this.txtSubBuildingName = new System.Windows.Forms.TextBox();
            this.lblSubBuildingName = new System.Windows.Forms.Label();
            this.lblPOBox = new System.Windows.Forms.Label();
            this.txtCounty = new System.Windows.Forms.TextBox();
            this.txtTown = new System.Windows.Forms.TextBox();
            this.txtLocality = new System.Windows.Forms.TextBox();
            this.txtStreet = new System.Windows.Forms.TextBox();
            this.txtBuildingNo = new System.Windows.Forms.TextBox();
            this.txtOrganisation = new System.Windows.Forms.TextBox();
            this.txtPostBarcode = new System.Windows.Forms.TextBox();
            this.txtUPRN = new System.Windows.Forms.TextBox();
            this.txtPostcode = new System.Windows.Forms.TextBox();
            this.txtDependentLocality = new System.Windows.Forms.TextBox();
            this.txtCounty2 = new System.Windows.Forms.TextBox();
            this.txtTown2 = new System.Windows.Forms.TextBox();
            this.lblBarcode = new System.Windows.Forms.Label();
            this.lblUPRN = new System.Windows.Forms.Label();
            this.lblCounty1 = new System.Windows.Forms.Label();
            this.lblPostal = new System.Windows.Forms.Label();
            this.txtLeftRow2 = new System.Windows.Forms.TextBox();
            this.txtBuildingName = new System.Windows.Forms.TextBox();
            this.txtPostcode2 = new System.Windows.Forms.TextBox();
            this.txtPOBox = new System.Windows.Forms.TextBox();
            this.txtStreet2 = new System.Windows.Forms.TextBox();
            this.txtStreet3 = new System.Windows.Forms.TextBox();
            this.txtStreet1 = new System.Windows.Forms.TextBox();
            this.txtOrganisation2 = new System.Windows.Forms.TextBox();
            this.txtOrganisation1 = new System.Windows.Forms.TextBox();
            this.txtPostTown = new System.Windows.Forms.TextBox();
            this.txtLeftRow12 = new System.Windows.Forms.TextBox();
            this.txtPostcode3 = new System.Windows.Forms.TextBox();
            this.chkPreferred = new System.Windows.Forms.CheckBox();
            this.txtBuildingNo1 = new System.Windows.Forms.TextBox();
            this.txtPreferredFullAddress = new System.Windows.Forms.TextBox();
            this.lblPreferred = new System.Windows.Forms.Label();
            this.lblPreferredOut = new System.Windows.Forms.Label();
            this.lblMatchType = new System.Windows.Forms.Label();
            this.lblCompany = new System.Windows.Forms.Label();
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblCaptionRow4 = new System.Windows.Forms.Label();
            this.lblBuildingNo = new System.Windows.Forms.Label();
            this.lblCaptionRow12 = new System.Windows.Forms.Label();
            this.lblCaptionRight7 = new System.Windows.Forms.Label();
            this.lblCaptionRow8 = new System.Windows.Forms.Label();
            this.lblCounty = new System.Windows.Forms.Label();
            this.lblTown = new System.Windows.Forms.Label();
            this.lblCaptionRow7 = new System.Windows.Forms.Label();
            this.lblCaptionRow5 = new System.Windows.Forms.Label();
            this.lblCaptionRow6 = new System.Windows.Forms.Label();
            this.lblUdate = new System.Windows.Forms.Label();
            this.lblCaptionRow3 = new System.Windows.Forms.Label();
            this.lblProcessDate = new System.Windows.Forms.Label();
            this.lblOrganisation2 = new System.Windows.Forms.Label();
            this.lblStreet2 = new System.Windows.Forms.Label();
            this.lblBuildingName = new System.Windows.Forms.Label();
            this.lblOrganisation = new System.Windows.Forms.Label();
            this.lblPostcode1 = new System.Windows.Forms.Label();
            this.lblPostcode = new System.Windows.Forms.Label();
            this.lblOrganisation1 = new System.Windows.Forms.Label();
            this.lblStreet = new System.Windows.Forms.Label();
            this.lblStreet3 = new System.Windows.Forms.Label();
            this.lblLocality = new System.Windows.Forms.Label();
            this.lblDependentLocality = new System.Windows.Forms.Label();
            this.lblPostTown = new System.Windows.Forms.Label();
            this.lblIsSmall = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lblCaptionRow4
            // 
            this.lblCaptionRow4.AutoSize = true;
            this.lblCaptionRow4.Location = new System.Drawing.Point(320, 60);
            this.lblCaptionRow4.Name = PayloadLoader.GetString(102921);
            this.lblCaptionRow4.Size = new System.Drawing.Size(43, 13);
            this.lblCaptionRow4.TabIndex = 313;
            this.lblCaptionRow4.Text = PayloadLoader.GetString(103879);
            // 
            // lblBuildingNo
            // 
            this.lblBuildingNo.AutoSize = true;
            this.lblBuildingNo.Enabled = false;
            this.lblBuildingNo.Location = new System.Drawing.Point(3, 136);
            this.lblBuildingNo.Name = "lblBuildingNo";
            this.lblBuildingNo.Size = new System.Drawing.Size(72, 13);
            this.lblBuildingNo.TabIndex = 311;
            this.lblBuildingNo.Text = "Mill Lane";
            // 
            // lblCaptionRow12
            // 
            this.lblCaptionRow12.AutoSize = true;
            this.lblCaptionRow12.Location = new System.Drawing.Point(320, 211);
            this.lblCaptionRow12.Name = PayloadLoader.GetString(103819);
            this.lblCaptionRow12.Size = new System.Drawing.Size(138, 13);
            this.lblCaptionRow12.TabIndex = 306;
            this.lblCaptionRow12.Text = PayloadLoader.GetString(103795);
            // 
            // lblCaptionRight7
            // 
            this.lblCaptionRight7.AutoSize = true;
            this.lblCaptionRight7.Location = new System.Drawing.Point(530, 137);
            this.lblCaptionRight7.Name = PayloadLoader.GetString(103684);
            this.lblCaptionRight7.Size = new System.Drawing.Size(44, 13);
            this.lblCaptionRight7.TabIndex = 300;
            this.lblCaptionRight7.Text = PayloadLoader.GetString(103661);
            // 
            // lblCaptionRow8
            // 
            this.lblCaptionRow8.AutoSize = true;
            this.lblCaptionRow8.Location = new System.Drawing.Point(320, 136);
            this.lblCaptionRow8.Name = PayloadLoader.GetString(103653);
            this.lblCaptionRow8.Size = new System.Drawing.Size(104, 13);
            this.lblCaptionRow8.TabIndex = 298;
            this.lblCaptionRow8.Text = PayloadLoader.GetString(103628);
            // 
            // lblCounty
            // 
            this.lblCounty.AutoSize = true;
            this.lblCounty.Location = new System.Drawing.Point(320, 22);
            this.lblCounty.Name = "lblCounty";
            this.lblCounty.Size = new System.Drawing.Size(102, 13);
            this.lblCounty.TabIndex = 287;
            this.lblCounty.Text = "County";
            // 
            // lblTown
            // 
            this.lblTown.AutoSize = true;
            this.lblTown.Location = new System.Drawing.Point(320, 4);
            this.lblTown.Name = "lblTown";
            this.lblTown.Size = new System.Drawing.Size(139, 13);
            this.lblTown.TabIndex = 285;
            this.lblTown.Text = "Delivery Town";
            // 
            // lblCaptionRow7
            // 
            this.lblCaptionRow7.AutoSize = true;
            this.lblCaptionRow7.Location = new System.Drawing.Point(320, 117);
            this.lblCaptionRow7.Name = PayloadLoader.GetString(104184);
            this.lblCaptionRow7.Size = new System.Drawing.Size(120, 13);
            this.lblCaptionRow7.TabIndex = 296;
            this.lblCaptionRow7.Text = PayloadLoader.GetString(104645);
            // 
            // lblCaptionRow5
            // 
            this.lblCaptionRow5.AutoSize = true;
            this.lblCaptionRow5.Location = new System.Drawing.Point(320, 79);
            this.lblCaptionRow5.Name = PayloadLoader.GetString(104626);
            this.lblCaptionRow5.Size = new System.Drawing.Size(55, 13);
            this.lblCaptionRow5.TabIndex = 291;
            this.lblCaptionRow5.Text = PayloadLoader.GetString(105065);
            // 
            // lblCaptionRow6
            // 
            this.lblCaptionRow6.AutoSize = true;
            this.lblCaptionRow6.Location = new System.Drawing.Point(320, 98);
            this.lblCaptionRow6.Name = PayloadLoader.GetString(104986);
            this.lblCaptionRow6.Size = new System.Drawing.Size(83, 13);
            this.lblCaptionRow6.TabIndex = 294;
            this.lblCaptionRow6.Text = PayloadLoader.GetString(105951);
            // 
            // lblUdate
            // 
            this.lblUdate.AutoSize = true;
            this.lblUdate.Location = new System.Drawing.Point(320, 173);
            this.lblUdate.Name = "lblUdate";
            this.lblUdate.Size = new System.Drawing.Size(86, 13);
            this.lblUdate.TabIndex = 304;
            this.lblUdate.Text = "label37";
            // 
            // lblCaptionRow3
            // 
            this.lblCaptionRow3.AutoSize = true;
            this.lblCaptionRow3.Location = new System.Drawing.Point(320, 41);
            this.lblCaptionRow3.Name = PayloadLoader.GetString(105877);
            this.lblCaptionRow3.Size = new System.Drawing.Size(61, 13);
            this.lblCaptionRow3.TabIndex = 289;
            this.lblCaptionRow3.Text = PayloadLoader.GetString(105842);
            // 
            // lblProcessDate
            // 
            this.lblProcessDate.AutoSize = true;
            this.lblProcessDate.Location = new System.Drawing.Point(320, 155);
            this.lblProcessDate.Name = "lblProcessDate";
            this.lblProcessDate.Size = new System.Drawing.Size(80, 13);
            this.lblProcessDate.TabIndex = 302;
            this.lblProcessDate.Text = "label34";
            // 
            // lblOrganisation2
            // 
            this.lblOrganisation2.AutoSize = true;
            this.lblOrganisation2.Location = new System.Drawing.Point(3, 22);
            this.lblOrganisation2.Name = "lblOrganisation2";
            this.lblOrganisation2.Size = new System.Drawing.Size(69, 13);
            this.lblOrganisation2.TabIndex = 261;
            this.lblOrganisation2.Text = "Max 2 Lines";
            // 
            // lblStreet2
            // 
            this.lblStreet2.AutoSize = true;
            this.lblStreet2.Location = new System.Drawing.Point(3, 98);
            this.lblStreet2.Name = "lblStreet2";
            this.lblStreet2.Size = new System.Drawing.Size(78, 13);
            this.lblStreet2.TabIndex = 269;
            this.lblStreet2.Text = "Secondary Street";
            // 
            // lblBuildingName
            // 
            this.lblBuildingName.AutoSize = true;
            this.lblBuildingName.Location = new System.Drawing.Point(3, 117);
            this.lblBuildingName.Name = "lblBuildingName";
            this.lblBuildingName.Size = new System.Drawing.Size(87, 13);
            this.lblBuildingName.TabIndex = 271;
            this.lblBuildingName.Text = "Building Name";
            // 
            // lblOrganisation
            // 
            this.lblOrganisation.AutoSize = true;
            this.lblOrganisation.Location = new System.Drawing.Point(3, 60);
            this.lblOrganisation.Name = "lblOrganisation";
            this.lblOrganisation.Size = new System.Drawing.Size(96, 13);
            this.lblOrganisation.TabIndex = 265;
            this.lblOrganisation.Text = "Organisation";
            // 
            // lblPostcode1
            // 
            this.lblPostcode1.AutoSize = true;
            this.lblPostcode1.Location = new System.Drawing.Point(3, 155);
            this.lblPostcode1.Name = "lblPostcode1";
            this.lblPostcode1.Size = new System.Drawing.Size(91, 13);
            this.lblPostcode1.TabIndex = 273;
            this.lblPostcode1.Text = "Post Code 2";
            // 
            // lblPostcode
            // 
            this.lblPostcode.AutoSize = true;
            this.lblPostcode.Location = new System.Drawing.Point(3, 175);
            this.lblPostcode.Name = "lblPostcode";
            this.lblPostcode.Size = new System.Drawing.Size(119, 13);
            this.lblPostcode.TabIndex = 275;
            this.lblPostcode.Text = "Delivery Post Code";
            // 
            // lblOrganisation1
            // 
            this.lblOrganisation1.AutoSize = true;
            this.lblOrganisation1.Location = new System.Drawing.Point(3, 4);
            this.lblOrganisation1.Name = "lblOrganisation1";
            this.lblOrganisation1.Size = new System.Drawing.Size(21, 13);
            this.lblOrganisation1.TabIndex = 259;
            this.lblOrganisation1.Text = "Address";
            // 
            // lblStreet
            // 
            this.lblStreet.AutoSize = true;
            this.lblStreet.Location = new System.Drawing.Point(3, 40);
            this.lblStreet.Name = "lblStreet";
            this.lblStreet.Size = new System.Drawing.Size(100, 13);
            this.lblStreet.TabIndex = 263;
            this.lblStreet.Text = "Street Name";
            // 
            // lblStreet3
            // 
            this.lblStreet3.AutoSize = true;
            this.lblStreet3.Location = new System.Drawing.Point(3, 79);
            this.lblStreet3.Name = "lblStreet3";
            this.lblStreet3.Size = new System.Drawing.Size(100, 13);
            this.lblStreet3.TabIndex = 267;
            this.lblStreet3.Text = "Street 3";
            // 
            // lblLocality
            // 
            this.lblLocality.AutoSize = true;
            this.lblLocality.Location = new System.Drawing.Point(3, 193);
            this.lblLocality.Name = "lblLocality";
            this.lblLocality.Size = new System.Drawing.Size(68, 13);
            this.lblLocality.TabIndex = 277;
            this.lblLocality.Text = "Post Town";
            // 
            // lblDependentLocality
            // 
            this.lblDependentLocality.AutoSize = true;
            this.lblDependentLocality.Location = new System.Drawing.Point(3, 212);
            this.lblDependentLocality.Name = "lblDependentLocality";
            this.lblDependentLocality.Size = new System.Drawing.Size(119, 13);
            this.lblDependentLocality.TabIndex = 279;
            this.lblDependentLocality.Text = "Dependent Locality";
            // 
            // lblPostTown
            // 
            this.lblPostTown.AutoSize = true;
            this.lblPostTown.Location = new System.Drawing.Point(530, 102);
            this.lblPostTown.Name = "lblPostTown";
            this.lblPostTown.Size = new System.Drawing.Size(46, 13);
            this.lblPostTown.TabIndex = 315;
            this.lblPostTown.Text = "label27";
            // 
            // lblIsSmall
            // 
            this.lblIsSmall.AutoSize = true;
            this.lblIsSmall.Location = new System.Drawing.Point(320, 192);
            this.lblIsSmall.Name = "lblIsSmall";
            this.lblIsSmall.Size = new System.Drawing.Size(109, 13);
            this.lblIsSmall.TabIndex = 320;
            this.lblIsSmall.Text = "Small Organisation";
            // 
            // txtRightRow4
            // 
            this.txtRightRow4.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtRightRow4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtRightRow4.Enabled = false;
            this.txtRightRow4.Location = new System.Drawing.Point(464, 57);
            this.txtRightRow4.Name = PayloadLoader.GetString(98417);
            this.txtRightRow4.Size = new System.Drawing.Size(203, 20);
            this.txtRightRow4.TabIndex = 314;
            // 
            // txtDepartment
            // 
            this.txtDepartment.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtDepartment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDepartment.Enabled = false;
            this.txtDepartment.Location = new System.Drawing.Point(125, 133);
            this.txtDepartment.Name = "txtDepartment";
            this.txtDepartment.Size = new System.Drawing.Size(189, 20);
            this.txtDepartment.TabIndex = 312;
            // 
            // txtSubBuildingName
            // 
            this.txtSubBuildingName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtSubBuildingName.Location = new System.Drawing.Point(495, 209);
            this.txtSubBuildingName.Name = "txtSubBuildingName";
            this.txtSubBuildingName.Size = new System.Drawing.Size(32, 20);
            this.txtSubBuildingName.TabIndex = 310;
            // 
            // lblSubBuildingName
            // 
            this.lblSubBuildingName.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblSubBuildingName.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubBuildingName.ForeColor = System.Drawing.Color.Gray;
            this.lblSubBuildingName.Location = new System.Drawing.Point(567, 77);
            this.lblSubBuildingName.Margin = new System.Windows.Forms.Padding(0);
            this.lblSubBuildingName.Name = "lblSubBuildingName";
            this.lblSubBuildingName.Size = new System.Drawing.Size(20, 18);
            this.lblSubBuildingName.TabIndex = 309;
            this.lblSubBuildingName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPOBox
            // 
            this.lblPOBox.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblPOBox.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPOBox.ForeColor = System.Drawing.Color.Gray;
            this.lblPOBox.Location = new System.Drawing.Point(643, 39);
            this.lblPOBox.Margin = new System.Windows.Forms.Padding(0);
            this.lblPOBox.Name = "lblPOBox";
            this.lblPOBox.Size = new System.Drawing.Size(23, 18);
            this.lblPOBox.TabIndex = 308;
            this.lblPOBox.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtCounty
            // 
            this.txtCounty.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCounty.Location = new System.Drawing.Point(464, 209);
            this.txtCounty.Name = "txtCounty";
            this.txtCounty.Size = new System.Drawing.Size(32, 20);
            this.txtCounty.TabIndex = 307;
            // 
            // txtTown
            // 
            this.txtTown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTown.Location = new System.Drawing.Point(591, 134);
            this.txtTown.Name = "txtTown";
            this.txtTown.Size = new System.Drawing.Size(77, 20);
            this.txtTown.TabIndex = 301;
            // 
            // txtLocality
            // 
            this.txtLocality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLocality.Location = new System.Drawing.Point(464, 133);
            this.txtLocality.Name = "txtLocality";
            this.txtLocality.Size = new System.Drawing.Size(63, 20);
            this.txtLocality.TabIndex = 299;
            // 
            // txtStreet
            // 
            this.txtStreet.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtStreet.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStreet.Location = new System.Drawing.Point(464, 19);
            this.txtStreet.Name = "txtStreet";
            this.txtStreet.Size = new System.Drawing.Size(203, 20);
            this.txtStreet.TabIndex = 288;
            // 
            // txtBuildingNo
            // 
            this.txtBuildingNo.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtBuildingNo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBuildingNo.Location = new System.Drawing.Point(464, 0);
            this.txtBuildingNo.Name = "txtBuildingNo";
            this.txtBuildingNo.Size = new System.Drawing.Size(203, 20);
            this.txtBuildingNo.TabIndex = 286;
            // 
            // txtOrganisation
            // 
            this.txtOrganisation.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtOrganisation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOrganisation.Location = new System.Drawing.Point(526, 76);
            this.txtOrganisation.Name = "txtOrganisation";
            this.txtOrganisation.Size = new System.Drawing.Size(63, 20);
            this.txtOrganisation.TabIndex = 293;
            // 
            // txtPostBarcode
            // 
            this.txtPostBarcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostBarcode.Location = new System.Drawing.Point(464, 114);
            this.txtPostBarcode.Name = "txtPostBarcode";
            this.txtPostBarcode.Size = new System.Drawing.Size(63, 20);
            this.txtPostBarcode.TabIndex = 297;
            // 
            // txtUPRN
            // 
            this.txtUPRN.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtUPRN.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtUPRN.Location = new System.Drawing.Point(464, 76);
            this.txtUPRN.Name = "txtUPRN";
            this.txtUPRN.Size = new System.Drawing.Size(63, 20);
            this.txtUPRN.TabIndex = 292;
            // 
            // txtPostcode
            // 
            this.txtPostcode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostcode.Location = new System.Drawing.Point(464, 95);
            this.txtPostcode.Name = "txtPostcode";
            this.txtPostcode.Size = new System.Drawing.Size(63, 20);
            this.txtPostcode.TabIndex = 295;
            // 
            // txtDependentLocality
            // 
            this.txtDependentLocality.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtDependentLocality.Location = new System.Drawing.Point(464, 171);
            this.txtDependentLocality.Name = "txtDependentLocality";
            this.txtDependentLocality.Size = new System.Drawing.Size(63, 20);
            this.txtDependentLocality.TabIndex = 305;
            // 
            // txtCounty2
            // 
            this.txtCounty2.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtCounty2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtCounty2.Location = new System.Drawing.Point(464, 38);
            this.txtCounty2.Name = "txtCounty2";
            this.txtCounty2.Size = new System.Drawing.Size(203, 20);
            this.txtCounty2.TabIndex = 290;
            // 
            // txtTown2
            // 
            this.txtTown2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtTown2.Location = new System.Drawing.Point(464, 152);
            this.txtTown2.Name = "txtTown2";
            this.txtTown2.Size = new System.Drawing.Size(63, 20);
            this.txtTown2.TabIndex = 303;
            // 
            // lblBarcode
            // 
            this.lblBarcode.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.lblBarcode.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBarcode.ForeColor = System.Drawing.Color.Gray;
            this.lblBarcode.Location = new System.Drawing.Point(290, 191);
            this.lblBarcode.Margin = new System.Windows.Forms.Padding(0);
            this.lblBarcode.Name = "lblBarcode";
            this.lblBarcode.Size = new System.Drawing.Size(23, 18);
            this.lblBarcode.TabIndex = 284;
            this.lblBarcode.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblUPRN
            // 
            this.lblUPRN.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblUPRN.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUPRN.ForeColor = System.Drawing.Color.Gray;
            this.lblUPRN.Location = new System.Drawing.Point(290, 115);
            this.lblUPRN.Margin = new System.Windows.Forms.Padding(0);
            this.lblUPRN.Name = "lblUPRN";
            this.lblUPRN.Size = new System.Drawing.Size(23, 18);
            this.lblUPRN.TabIndex = 283;
            this.lblUPRN.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblCounty1
            // 
            this.lblCounty1.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblCounty1.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCounty1.ForeColor = System.Drawing.Color.Gray;
            this.lblCounty1.Location = new System.Drawing.Point(290, 96);
            this.lblCounty1.Margin = new System.Windows.Forms.Padding(0);
            this.lblCounty1.Name = "lblCounty1";
            this.lblCounty1.Size = new System.Drawing.Size(23, 18);
            this.lblCounty1.TabIndex = 282;
            this.lblCounty1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lblPostal
            // 
            this.lblPostal.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.lblPostal.Font = new System.Drawing.Font("Tahoma", 6F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPostal.ForeColor = System.Drawing.Color.Gray;
            this.lblPostal.Location = new System.Drawing.Point(290, 39);
            this.lblPostal.Margin = new System.Windows.Forms.Padding(0);
            this.lblPostal.Name = "lblPostal";
            this.lblPostal.Size = new System.Drawing.Size(23, 18);
            this.lblPostal.TabIndex = 281;
            this.lblPostal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // txtLeftRow2
            // 
            this.txtLeftRow2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLeftRow2.Location = new System.Drawing.Point(125, 19);
            this.txtLeftRow2.Name = PayloadLoader.GetString(99476);
            this.txtLeftRow2.Size = new System.Drawing.Size(189, 20);
            this.txtLeftRow2.TabIndex = 262;
            // 
            // txtBuildingName
            // 
            this.txtBuildingName.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtBuildingName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBuildingName.Location = new System.Drawing.Point(125, 95);
            this.txtBuildingName.Name = "txtBuildingName";
            this.txtBuildingName.Size = new System.Drawing.Size(189, 20);
            this.txtBuildingName.TabIndex = 270;
            // 
            // txtPostcode2
            // 
            this.txtPostcode2.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtPostcode2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostcode2.Location = new System.Drawing.Point(125, 114);
            this.txtPostcode2.Name = "txtPostcode2";
            this.txtPostcode2.Size = new System.Drawing.Size(189, 20);
            this.txtPostcode2.TabIndex = 272;
            // 
            // txtPOBox
            // 
            this.txtPOBox.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPOBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPOBox.Location = new System.Drawing.Point(125, 57);
            this.txtPOBox.Name = "txtPOBox";
            this.txtPOBox.Size = new System.Drawing.Size(189, 20);
            this.txtPOBox.TabIndex = 266;
            // 
            // txtStreet2
            // 
            this.txtStreet2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtStreet2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStreet2.Location = new System.Drawing.Point(125, 152);
            this.txtStreet2.Name = "txtStreet2";
            this.txtStreet2.Size = new System.Drawing.Size(189, 20);
            this.txtStreet2.TabIndex = 274;
            // 
            // txtStreet3
            // 
            this.txtStreet3.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtStreet3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStreet3.Location = new System.Drawing.Point(125, 171);
            this.txtStreet3.Name = "txtStreet3";
            this.txtStreet3.Size = new System.Drawing.Size(189, 20);
            this.txtStreet3.TabIndex = 276;
            // 
            // txtStreet1
            // 
            this.txtStreet1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtStreet1.Location = new System.Drawing.Point(125, 0);
            this.txtStreet1.Name = "txtStreet1";
            this.txtStreet1.Size = new System.Drawing.Size(189, 20);
            this.txtStreet1.TabIndex = 260;
            // 
            // txtOrganisation2
            // 
            this.txtOrganisation2.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtOrganisation2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOrganisation2.Location = new System.Drawing.Point(125, 38);
            this.txtOrganisation2.Name = "txtOrganisation2";
            this.txtOrganisation2.Size = new System.Drawing.Size(189, 20);
            this.txtOrganisation2.TabIndex = 264;
            // 
            // txtOrganisation1
            // 
            this.txtOrganisation1.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtOrganisation1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtOrganisation1.Location = new System.Drawing.Point(125, 76);
            this.txtOrganisation1.Name = "txtOrganisation1";
            this.txtOrganisation1.Size = new System.Drawing.Size(189, 20);
            this.txtOrganisation1.TabIndex = 268;
            // 
            // txtPostTown
            // 
            this.txtPostTown.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtPostTown.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostTown.Location = new System.Drawing.Point(125, 190);
            this.txtPostTown.Name = "txtPostTown";
            this.txtPostTown.Size = new System.Drawing.Size(189, 20);
            this.txtPostTown.TabIndex = 278;
            // 
            // txtLeftRow12
            // 
            this.txtLeftRow12.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtLeftRow12.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtLeftRow12.Location = new System.Drawing.Point(125, 209);
            this.txtLeftRow12.Name = PayloadLoader.GetString(100069);
            this.txtLeftRow12.Size = new System.Drawing.Size(189, 20);
            this.txtLeftRow12.TabIndex = 280;
            // 
            // txtPostcode3
            // 
            this.txtPostcode3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPostcode3.Location = new System.Drawing.Point(590, 95);
            this.txtPostcode3.Name = "txtPostcode3";
            this.txtPostcode3.Size = new System.Drawing.Size(77, 20);
            this.txtPostcode3.TabIndex = 316;
            this.txtPostcode3.TabStop = false;
            // 
            // chkPreferred
            // 
            this.chkPreferred.AutoCheck = false;
            this.chkPreferred.AutoSize = true;
            this.chkPreferred.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.chkPreferred.Location = new System.Drawing.Point(528, 116);
            this.chkPreferred.Margin = new System.Windows.Forms.Padding(0);
            this.chkPreferred.Name = "chkPreferred";
            this.chkPreferred.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.chkPreferred.Size = new System.Drawing.Size(73, 17);
            this.chkPreferred.TabIndex = 317;
            this.chkPreferred.Text = "Preferred";
            this.chkPreferred.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.chkPreferred.UseVisualStyleBackColor = false;
            // 
            // txtBuildingNo1
            // 
            this.txtBuildingNo1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBuildingNo1.Location = new System.Drawing.Point(495, 190);
            this.txtBuildingNo1.Name = "txtBuildingNo1";
            this.txtBuildingNo1.Size = new System.Drawing.Size(32, 20);
            this.txtBuildingNo1.TabIndex = 319;
            // 
            // txtPreferredFullAddress
            // 
            this.txtPreferredFullAddress.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtPreferredFullAddress.Location = new System.Drawing.Point(464, 190);
            this.txtPreferredFullAddress.Name = "txtPreferredFullAddress";
            this.txtPreferredFullAddress.Size = new System.Drawing.Size(32, 20);
            this.txtPreferredFullAddress.TabIndex = 318;
            // 
            // lblPreferred
            // 
            this.lblPreferred.AutoSize = true;
            this.lblPreferred.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreferred.Location = new System.Drawing.Point(533, 155);
            this.lblPreferred.Name = "lblPreferred";
            this.lblPreferred.Size = new System.Drawing.Size(128, 16);
            this.lblPreferred.TabIndex = 321;
            this.lblPreferred.Text = PayloadLoader.GetString(100563);
            // 
            // lblPreferredOut
            // 
            this.lblPreferredOut.AutoSize = true;
            this.lblPreferredOut.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreferredOut.Location = new System.Drawing.Point(533, 169);
            this.lblPreferredOut.Name = "lblPreferredOut";
            this.lblPreferredOut.Size = new System.Drawing.Size(16, 16);
            this.lblPreferredOut.TabIndex = 322;
            this.lblPreferredOut.Text = "...";
            // 
            // lblMatchType
            // 
            this.lblMatchType.AutoSize = true;
            this.lblMatchType.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMatchType.Location = new System.Drawing.Point(533, 198);
            this.lblMatchType.Name = "lblMatchType";
            this.lblMatchType.Size = new System.Drawing.Size(16, 16);
            this.lblMatchType.TabIndex = 323;
            this.lblMatchType.Text = "...";
            // 
            // lblCompany
            // 
            this.lblCompany.AutoSize = true;
            this.lblCompany.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompany.Location = new System.Drawing.Point(533, 214);
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.Size = new System.Drawing.Size(16, 16);
            this.lblCompany.TabIndex = 324;
            this.lblCompany.Text = "...";
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(533, 184);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(16, 16);
            this.lblTitle.TabIndex = 325;
            this.lblTitle.Text = "...";
            // 
            // ctlPAFAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblCompany);
            this.Controls.Add(this.lblMatchType);
            this.Controls.Add(this.lblPreferredOut);
            this.Controls.Add(this.lblPreferred);
            this.Controls.Add(this.lblIsSmall);
            this.Controls.Add(this.txtBuildingNo1);
            this.Controls.Add(this.txtPreferredFullAddress);
            this.Controls.Add(this.chkPreferred);
            this.Controls.Add(this.lblPostTown);
            this.Controls.Add(this.txtPostcode3);
            this.Controls.Add(this.txtRightRow4);
            this.Controls.Add(this.lblCaptionRow4);
            this.Controls.Add(this.txtDepartment);
            this.Controls.Add(this.lblBuildingNo);
            this.Controls.Add(this.txtSubBuildingName);
            this.Controls.Add(this.lblSubBuildingName);
            this.Controls.Add(this.lblPOBox);
            this.Controls.Add(this.lblCaptionRow12);
            this.Controls.Add(this.txtCounty);
            this.Controls.Add(this.lblCaptionRight7);
            this.Controls.Add(this.txtTown);
            this.Controls.Add(this.lblCaptionRow8);
            this.Controls.Add(this.txtLocality);
            this.Controls.Add(this.lblCounty);
            this.Controls.Add(this.txtStreet);
            this.Controls.Add(this.lblTown);
            this.Controls.Add(this.txtBuildingNo);
            this.Controls.Add(this.txtOrganisation);
            this.Controls.Add(this.lblCaptionRow7);
            this.Controls.Add(this.txtPostBarcode);
            this.Controls.Add(this.lblCaptionRow5);
            this.Controls.Add(this.txtUPRN);
            this.Controls.Add(this.lblCaptionRow6);
            this.Controls.Add(this.txtPostcode);
            this.Controls.Add(this.lblUdate);
            this.Controls.Add(this.txtDependentLocality);
            this.Controls.Add(this.lblCaptionRow3);
            this.Controls.Add(this.txtCounty2);
            this.Controls.Add(this.lblProcessDate);
            this.Controls.Add(this.txtTown2);
            this.Controls.Add(this.lblBarcode);
            this.Controls.Add(this.lblUPRN);
            this.Controls.Add(this.lblCounty1);
            this.Controls.Add(this.lblPostal);
            this.Controls.Add(this.lblOrganisation2);
            this.Controls.Add(this.txtLeftRow2);
            this.Controls.Add(this.lblStreet2);
            this.Controls.Add(this.txtBuildingName);
            this.Controls.Add(this.lblBuildingName);
            this.Controls.Add(this.txtPostcode2);
            this.Controls.Add(this.lblOrganisation);
            this.Controls.Add(this.txtPOBox);
            this.Controls.Add(this.lblPostcode1);
            this.Controls.Add(this.txtStreet2);
            this.Controls.Add(this.lblPostcode);
            this.Controls.Add(this.txtStreet3);
            this.Controls.Add(this.lblOrganisation1);
            this.Controls.Add(this.txtStreet1);
            this.Controls.Add(this.lblStreet);
            this.Controls.Add(this.txtOrganisation2);
            this.Controls.Add(this.lblStreet3);
            this.Controls.Add(this.txtOrganisation1);
            this.Controls.Add(this.lblLocality);
            this.Controls.Add(this.txtPostTown);
            this.Controls.Add(this.lblDependentLocality);
            this.Controls.Add(this.txtLeftRow12);
            this.Name = "ctlPAFAddress";
            this.Size = new System.Drawing.Size(668, 229);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.DataGridView grdAddresses;
        private System.Windows.Forms.ToolTip ttHint;
        private System.Windows.Forms.TextBox txtRightRow4;
        private System.Windows.Forms.TextBox txtDepartment;
        private System.Windows.Forms.TextBox txtSubBuildingName;
        private System.Windows.Forms.Label lblSubBuildingName;
        private System.Windows.Forms.Label lblPOBox;
        private System.Windows.Forms.TextBox txtCounty;
        private System.Windows.Forms.TextBox txtTown;
        private System.Windows.Forms.TextBox txtLocality;
        private System.Windows.Forms.TextBox txtStreet;
        private System.Windows.Forms.TextBox txtBuildingNo;
        private System.Windows.Forms.TextBox txtOrganisation;
        private System.Windows.Forms.TextBox txtPostBarcode;
        private System.Windows.Forms.TextBox txtUPRN;
        private System.Windows.Forms.TextBox txtPostcode;
        private System.Windows.Forms.TextBox txtDependentLocality;
        private System.Windows.Forms.TextBox txtCounty2;
        private System.Windows.Forms.TextBox txtTown2;
        private System.Windows.Forms.Label lblBarcode;
        private System.Windows.Forms.Label lblUPRN;
        private System.Windows.Forms.Label lblCounty1;
        private System.Windows.Forms.Label lblPostal;
        private System.Windows.Forms.TextBox txtLeftRow2;
        private System.Windows.Forms.TextBox txtBuildingName;
        private System.Windows.Forms.TextBox txtPostcode2;
        private System.Windows.Forms.TextBox txtPOBox;
        private System.Windows.Forms.TextBox txtStreet2;
        private System.Windows.Forms.TextBox txtStreet3;
        private System.Windows.Forms.TextBox txtStreet1;
        private System.Windows.Forms.TextBox txtOrganisation2;
        private System.Windows.Forms.TextBox txtOrganisation1;
        private System.Windows.Forms.TextBox txtPostTown;
        private System.Windows.Forms.TextBox txtLeftRow12;
        private System.Windows.Forms.TextBox txtPostcode3;
        private System.Windows.Forms.CheckBox chkPreferred;
        private System.Windows.Forms.TextBox txtBuildingNo1;
        private System.Windows.Forms.TextBox txtPreferredFullAddress;
        private System.Windows.Forms.Label lblPreferred;
        private System.Windows.Forms.Label lblPreferredOut;
        private System.Windows.Forms.Label lblMatchType;
        private System.Windows.Forms.Label lblCompany;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblCaptionRow4;
        private System.Windows.Forms.Label lblBuildingNo;
        private System.Windows.Forms.Label lblCaptionRow12;
        private System.Windows.Forms.Label lblCaptionRight7;
        private System.Windows.Forms.Label lblCaptionRow8;
        private System.Windows.Forms.Label lblCounty;
        private System.Windows.Forms.Label lblTown;
        private System.Windows.Forms.Label lblCaptionRow7;
        private System.Windows.Forms.Label lblCaptionRow5;
        private System.Windows.Forms.Label lblCaptionRow6;
        private System.Windows.Forms.Label lblUdate;
        private System.Windows.Forms.Label lblCaptionRow3;
        private System.Windows.Forms.Label lblProcessDate;
        private System.Windows.Forms.Label lblOrganisation2;
        private System.Windows.Forms.Label lblStreet2;
        private System.Windows.Forms.Label lblBuildingName;
        private System.Windows.Forms.Label lblOrganisation;
        private System.Windows.Forms.Label lblPostcode1;
        private System.Windows.Forms.Label lblPostcode;
        private System.Windows.Forms.Label lblOrganisation1;
        private System.Windows.Forms.Label lblStreet;
        private System.Windows.Forms.Label lblStreet3;
        private System.Windows.Forms.Label lblLocality;
        private System.Windows.Forms.Label lblDependentLocality;
        private System.Windows.Forms.Label lblPostTown;
        private System.Windows.Forms.Label lblIsSmall;
    }
}
