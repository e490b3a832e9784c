namespace SydaVan.Core.PAF
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using SydaVan.Core.PAF.Indexes;

    [ComplexBindingProperties("DataSource", "DataMember")]
    public class ctlPAFAddress : UserControl
    {
        private DataGridView dgDeliveryPoints;
        private ToolTip ttToolTip;
        private IContainer components;
        private TextBox txtBuildingName;
        private TextBox txtSubBuildingName;
        private TextBox txtBuildingNumber;
        private Label lblDataCarrierCheck;
        private Label lblLBSCheck;
        private TextBox txtLine1;
        private TextBox txtLine2;
        private TextBox txtLine3;
        private TextBox txtCounty;
        private TextBox txtDependentLocality;
        private TextBox txtDependentLocalityName;
        private TextBox txtDoubleDependentLocalityName;
        private TextBox txtMatchLevel;
        private TextBox txtPostcode;
        private TextBox txtOptSValidationCheck;
        private TextBox txtPostTown;
        private TextBox txtminiPAFNumber;
        private Label lblWelshDependentLocality;
        private Label lblWelshDependentLocalityName;
        private Label lblWelshDoubleDependentLocalityName;
        private Label lblWelshThoroughfareName;
        private TextBox txtoorBuildingName;
        private TextBox txtoorBuildingNumber;
        private TextBox txtoorDependentLocalityName;
        private TextBox txtoorDoubleDependentLocalityName;
        private TextBox txtoorPOBoxNumber;
        private TextBox txtoorPOBoxWelshNumber;
        private TextBox txtoorPostTown;
        private TextBox txtoorPostcode;
        private TextBox txtoorSubBuildingName;
        private TextBox txtoorWelshDependentThoroughfareName;
        private TextBox txtoorWelshThoroughfareName;
        private TextBox txtUDPRN;
        private CheckBox chkSmallUser;
        private TextBox txtPOBoxNumber;
        private TextBox txtPOBoxWelshNumber;
        private Label lblPOBoxNumber;
        private Label lblPOBoxWelshNumber;
        private Label lblPostTown;
        private Label lblPostcode;
        private Label lblminiPAFNumber;
        public object DataSource
        {
            get => dgDeliveryPoints.DataSource;
            set
            {
                dgDeliveryPoints.DataSource = value;
                if (value != null)
                {
                    SetupBinding(lblPOBoxWelshNumber, "ThoroughfarePreDirection");
                    SetupBinding(lblminiPAFNumber, "DependentThoroughfarePostDirection");
                    SetupBinding(lblPostTown, "ThoroughfareLeadingDependentText");
                    SetupBinding(lblPostcode, "ThoroughfareTrailingDependentText");
                    SetupBinding(txtoorPostTown, "OORPostTown");
                    SetupBinding(txtoorBuildingName, "OORBuildingName");
                    SetupBinding(txtoorPostcode, "OORPostcode");
                    SetupBinding(lblWelshThoroughfareName, "WelshThoroughfareName");
                    SetupBinding(txtoorDoubleDependentLocalityName, "OORDoubleDependentLocalityName");
                    SetupBinding(txtoorSubBuildingName, "OORSubBuildingName");
                    SetupBinding(txtoorBuildingNumber, "OORBuildingNumber");
                    SetupBinding(lblWelshDoubleDependentLocalityName, "WelshDoubleDependentLocalityName");
                    SetupBinding(txtoorDependentLocalityName, "OORDependentLocalityName");
                    SetupBinding(txtoorPOBoxNumber, "OORPoBoxBigUserIdentifier");
                    SetupBinding(txtoorPOBoxWelshNumber, "OORPoBoxBigUserWelshIdentifier");
                    SetupBinding(txtoorWelshDependentThoroughfareName, "OORWelshDependentThoroughfareName");
                    SetupBinding(lblWelshDependentLocality, "WelshDependentLocality");
                    SetupBinding(txtoorWelshThoroughfareName, "OORWelshThoroughfareName");
                    SetupBinding(txtDependentLocality, "ThoroughfareName");
                    SetupBinding(txtCounty, "County");
                    SetupBinding(txtPostTown, "PostTown");
                    SetupBinding(lblLBSCheck, "LBSCheck");
                    SetupBinding(txtMatchLevel, "MatchLevel");
                    SetupBinding(txtDependentLocalityName, "WelshDependentLocalityName");
                    SetupBinding(lblDataCarrierCheck, "DataCarrierCheck");
                    SetupBinding(txtPostcode, "Postcode");
                    SetupBinding(txtDoubleDependentLocalityName, "DependentThoroughfareName");
                    SetupBinding(txtLine3, "AddresseeLine3");
                    SetupBinding(txtLine2, "AddresseeLine2");
                    SetupBinding(txtminiPAFNumber, "UDPRN");
                    SetupBinding(txtOptSValidationCheck, "LandmarkIdentifierCode");
                    SetupBinding(txtLine1, "AddresseeLine1");
                    SetupBinding(txtBuildingNumber, "BuildingNumber");
                    SetupBinding(txtPOBoxWelshNumber, "PoBoxBigUserWelshIdentifier");
                    SetupBinding(txtPOBoxNumber, "PoBoxBigUserIdentifier");
                    if (DataSource.GetType() == typeof(List<ReturnAddress>))
                    {
                        txtBuildingName.Enabled = true;
                        txtSubBuildingName.Enabled = true;
                        SetupBinding(txtSubBuildingName, "SubBuildingName");
                        SetupBinding(txtBuildingName, "BuildingName");
                        SetupBinding(chkSmallUser, "SmallUser", "Checked");
                    }
                    else
                    {
                        txtBuildingName.Enabled = false;
                        txtSubBuildingName.Enabled = false;
                    }
                }
            }
        }
        public string DataMember
        {
            get => dgDeliveryPoints.DataMember;
            set => dgDeliveryPoints.DataMember = value;
        }

        public string UDPRN
        {
            get => txtUDPRN.Text;
            set
            {
                if (string.IsNullOrEmpty(value))
                    txtUDPRN.Visible = false;
                else
                {
                    txtUDPRN.Visible = true;
                    txtUDPRN.Text = value;
                }
            }
        }

        void SetupBinding(Control con, string sTxt, string eTxt = "Text", bool clearFirst = true)
        {
            try
            {
                if (clearFirst)
                    con.DataBindings.Clear();
                con.DataBindings.Add(eTxt, DataSource, sTxt);
                con.DoubleClick += Con_DoubleClick;
                ttToolTip.SetToolTip(con, "Double click to show the value");
            }
            catch
            {
                con.DataBindings.Clear();
            }
        }

        public void ClearBindings()
        {
            foreach (Control Obj in Controls)
            {
                if (Obj is TextBox)
                {
                    ((TextBox)Obj).DataBindings.Clear();
                    ((TextBox)Obj).Text = "";
                }
            }
            txtLine1.DataBindings.Clear();
            txtUDPRN.Text = "";
        }

        void Con_DoubleClick(object sender, EventArgs e)
        {
            var Sender = (Control)sender;
            ttToolTip.SetToolTip(Sender, Sender.Text);
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.txtBuildingName = new TextBox();
            this.txtSubBuildingName = new TextBox();
            this.txtBuildingNumber = new TextBox();
            this.lblDataCarrierCheck = new Label();
            this.lblLBSCheck = new Label();
            this.txtLine1 = new TextBox();
            this.txtLine2 = new TextBox();
            this.txtLine3 = new TextBox();
            this.txtCounty = new TextBox();
            this.txtDependentLocality = new TextBox();
            this.txtDependentLocalityName = new TextBox();
            this.txtDoubleDependentLocalityName = new TextBox();
            this.txtMatchLevel = new TextBox();
            this.txtPostcode = new TextBox();
            this.txtOptSValidationCheck = new TextBox();
            this.txtPostTown = new TextBox();
            this.txtminiPAFNumber = new TextBox();
            this.lblWelshDependentLocality = new Label();
            this.lblWelshDependentLocalityName = new Label();
            this.lblWelshDoubleDependentLocalityName = new Label();
            this.lblWelshThoroughfareName = new Label();
            this.txtoorBuildingName = new TextBox();
            this.txtoorBuildingNumber = new TextBox();
            this.txtoorDependentLocalityName = new TextBox();
            this.txtoorDoubleDependentLocalityName = new TextBox();
            this.txtoorPOBoxNumber = new TextBox();
            this.txtoorPOBoxWelshNumber = new TextBox();
            this.txtoorPostTown = new TextBox();
            this.txtoorPostcode = new TextBox();
            this.txtoorSubBuildingName = new TextBox();
            this.txtoorWelshDependentThoroughfareName = new TextBox();
            this.txtoorWelshThoroughfareName = new TextBox();
            this.txtUDPRN = new TextBox();
            this.chkSmallUser = new CheckBox();
            this.txtPOBoxNumber = new TextBox();
            this.txtPOBoxWelshNumber = new TextBox();
            this.lblPOBoxNumber = new Label();
            this.lblPOBoxWelshNumber = new Label();
            this.lblPostTown = new Label();
            this.lblPostcode = new Label();
            this.lblminiPAFNumber = new Label();
            Label label6 = new Label();
            Label label2 = new Label();
            Label label21 = new Label();
            Label label10 = new Label();
            Label label11 = new Label();
            Label label12 = new Label();
            Label label13 = new Label();
            Label label14 = new Label();
            Label label15 = new Label();
            Label label5 = new Label();
            Label label8 = new Label();
            Label label9 = new Label();
            Label label7 = new Label();
            Label label16 = new Label();
            Label label18 = new Label();
            Label label19 = new Label();
            Label label1 = new Label();
            Label label3 = new Label();
            Label label4 = new Label();
            Label label17 = new Label();
            Label label20 = new Label();
            Label label22 = new Label();
            Label label23 = new Label();
            Label label24 = new Label();
            Label label25 = new Label();
            Label label26 = new Label();
            this.SuspendLayout();
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new Point(320, 60);
            label6.Name = "label6";
            label6.Size = new Size(43, 13);
            label6.TabIndex = 313;
            label6.Text = "Overseas";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Enabled = false;
            label2.Location = new Point(3, 136);
            label2.Name = "label2";
            label2.Size = new Size(72, 13);
            label2.TabIndex = 311;
            label2.Text = "Mini CC";
            // 
            // label21
            // 
            label21.AutoSize = true;
            label21.Location = new Point(320, 211);
            label21.Name = "label21";
            label21.Size = new Size(138, 13);
            label21.TabIndex = 306;
            label21.Text = "Country or Town if International";
            // 
            // label10
            // 
            label10.AutoSize = true;
            label10.Location = new Point(530, 137);
            label10.Name = "label10";
            label10.Size = new Size(44, 13);
            label10.TabIndex = 300;
            label10.Text = "Data CC";
            // 
            // label11
            // 
            label11.AutoSize = true;
            label11.Location = new Point(320, 136);
            label11.Name = "label11";
            label11.Size = new Size(104, 13);
            label11.TabIndex = 298;
            label11.Text = "Overseas Postcode";
            // 
            // label12
            // 
            label12.AutoSize = true;
            label12.Location = new Point(320, 22);
            label12.Name = "label12";
            label12.Size = new Size(102, 13);
            label12.TabIndex = 287;
            label12.Text = "Organisation Name";
            // 
            // label13
            // 
            label13.AutoSize = true;
            label13.Location = new Point(320, 4);
            label13.Name = "label13";
            label13.Size = new Size(139, 13);
            label13.TabIndex = 285;
            label13.Text = "DPS-Dependent Thoroughfare";
            // 
            // label14
            // 
            label14.AutoSize = true;
            label14.Location = new Point(320, 117);
            label14.Name = "label14";
            label14.Size = new Size(120, 13);
            label14.TabIndex = 296;
            label14.Text = "Line 1 (Organisation Name)";
            // 
            // label15
            // 
            label15.AutoSize = true;
            label15.Location = new Point(320, 79);
            label15.Name = "label15";
            label15.Size = new Size(55, 13);
            label15.TabIndex = 291;
            label15.Text = "DPS-Line3";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new Point(320, 98);
            label5.Name = "label5";
            label5.Size = new Size(83, 13);
            label5.TabIndex = 294;
            label5.Text = "DPS- Locale (Dep)";
            // 
            // label8
            // 
            label8.AutoSize = true;
            label8.Location = new Point(320, 173);
            label8.Name = "label8";
            label8.Size = new Size(86, 13);
            label8.TabIndex = 304;
            label8.Text = "Post Town or City";
            // 
            // label9
            // 
            label9.AutoSize = true;
            label9.Location = new Point(320, 41);
            label9.Name = "label9";
            label9.Size = new Size(61, 13);
            label9.TabIndex = 289;
            label9.Text = "Post Town";
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Location = new Point(320, 155);
            label7.Name = "label7";
            label7.Size = new Size(80, 13);
            label7.TabIndex = 302;
            label7.Text = "DPS-Delivery 1";
            // 
            // label16
            // 
            label16.AutoSize = true;
            label16.Location = new Point(3, 22);
            label16.Name = "label16";
            label16.Size = new Size(69, 13);
            label16.TabIndex = 261;
            label16.Text = "Buidling Name";
            // 
            // label18
            // 
            label18.AutoSize = true;
            label18.Location = new Point(3, 98);
            label18.Name = "label18";
            label18.Size = new Size(78, 13);
            label18.TabIndex = 269;
            label18.Text = "Building Number";
            // 
            // label19
            // 
            label19.AutoSize = true;
            label19.Location = new Point(3, 117);
            label19.Name = "label19";
            label19.Size = new Size(87, 13);
            label19.TabIndex = 271;
            label19.Text = "Dependent Locale";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new Point(3, 60);
            label1.Name = "label1";
            label1.Size = new Size(96, 13);
            label1.TabIndex = 265;
            label1.Text = "Dependent Thorough";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new Point(3, 155);
            label3.Name = "label3";
            label3.Size = new Size(91, 13);
            label3.TabIndex = 273;
            label3.Text = "PO Box Big User ";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new Point(3, 175);
            label4.Name = "label4";
            label4.Size = new Size(119, 13);
            label4.TabIndex = 275;
            label4.Text = "Welsh Big User POB No";
            // 
            // label17
            // 
            label17.AutoSize = true;
            label17.Location = new Point(3, 4);
            label17.Name = "label17";
            label17.Size = new Size(21, 13);
            label17.TabIndex = 259;
            label17.Text = "Org";
            // 
            // label20
            // 
            label20.AutoSize = true;
            label20.Location = new Point(3, 40);
            label20.Name = "label20";
            label20.Size = new Size(100, 13);
            label20.TabIndex = 263;
            label20.Text = "Double Dependant Locale";
            // 
            // label22
            // 
            label22.AutoSize = true;
            label22.Location = new Point(3, 79);
            label22.Name = "label22";
            label22.Size = new Size(100, 13);
            label22.TabIndex = 267;
            label22.Text = "Sub Build Name";
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new Point(3, 193);
            label23.Name = "label23";
            label23.Size = new Size(68, 13);
            label23.TabIndex = 277;
            label23.Text = "Postcode Line";
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new Point(3, 212);
            label24.Name = "label24";
            label24.Size = new Size(119, 13);
            label24.TabIndex = 279;
            label24.Text = "Welsh Thoroughfare";
            // 
            // label25
            // 
            label25.AutoSize = true;
            label25.Location = new Point(530, 102);
            label25.Name = "label25";
            label25.Size = new Size(46, 13);
            label25.TabIndex = 315;
            label25.Text = "Postcode";
            // 
            // label26
            // 
            label26.AutoSize = true;
            label26.Location = new Point(320, 192);
            label26.Name = "label26";
            label26.Size = new Size(109, 13);
            label26.TabIndex = 320;
            label26.Text = "PO Box Number / City";
            // 
            // txtBuildingName
            // 
            this.txtBuildingName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtBuildingName.BorderStyle = BorderStyle.FixedSingle;
            this.txtBuildingName.Enabled = false;
            this.txtBuildingName.Location = new Point(464, 57);
            this.txtBuildingName.Name = "txtBuildingName";
            this.txtBuildingName.Size = new Size(203, 20);
            this.txtBuildingName.TabIndex = 314;
            // 
            // txtSubBuildingName
            // 
            this.txtSubBuildingName.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtSubBuildingName.BorderStyle = BorderStyle.FixedSingle;
            this.txtSubBuildingName.Enabled = false;
            this.txtSubBuildingName.Location = new Point(125, 133);
            this.txtSubBuildingName.Name = "txtSubBuildingName";
            this.txtSubBuildingName.Size = new Size(189, 20);
            this.txtSubBuildingName.TabIndex = 312;
            // 
            // txtBuildingNumber
            // 
            this.txtBuildingNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtBuildingNumber.Location = new Point(495, 209);
            this.txtBuildingNumber.Name = "txtBuildingNumber";
            this.txtBuildingNumber.Size = new Size(32, 20);
            this.txtBuildingNumber.TabIndex = 310;
            // 
            // lblDataCarrierCheck
            // 
            this.lblDataCarrierCheck.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblDataCarrierCheck.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblDataCarrierCheck.ForeColor = System.Drawing.Color.Navy;
            this.lblDataCarrierCheck.Location = new Point(567, 77);
            this.lblDataCarrierCheck.Margin = new Padding(0);
            this.lblDataCarrierCheck.Name = "lblDataCarrierCheck";
            this.lblDataCarrierCheck.Size = new Size(20, 18);
            this.lblDataCarrierCheck.TabIndex = 309;
            this.lblDataCarrierCheck.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblLBSCheck
            // 
            this.lblLBSCheck.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblLBSCheck.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblLBSCheck.ForeColor = System.Drawing.Color.Navy;
            this.lblLBSCheck.Location = new Point(643, 39);
            this.lblLBSCheck.Margin = new Padding(0);
            this.lblLBSCheck.Name = "lblLBSCheck";
            this.lblLBSCheck.Size = new Size(23, 18);
            this.lblLBSCheck.TabIndex = 308;
            this.lblLBSCheck.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtLine1
            // 
            this.txtLine1.BorderStyle = BorderStyle.FixedSingle;
            this.txtLine1.Location = new Point(464, 209);
            this.txtLine1.Name = "txtLine1";
            this.txtLine1.Size = new Size(32, 20);
            this.txtLine1.TabIndex = 307;
            // 
            // txtLine2
            // 
            this.txtLine2.BorderStyle = BorderStyle.FixedSingle;
            this.txtLine2.Location = new Point(591, 134);
            this.txtLine2.Name = "txtLine2";
            this.txtLine2.Size = new Size(77, 20);
            this.txtLine2.TabIndex = 301;
            // 
            // txtLine3
            // 
            this.txtLine3.BorderStyle = BorderStyle.FixedSingle;
            this.txtLine3.Location = new Point(464, 133);
            this.txtLine3.Name = "txtLine3";
            this.txtLine3.Size = new Size(63, 20);
            this.txtLine3.TabIndex = 299;
            // 
            // txtCounty
            // 
            this.txtCounty.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtCounty.BorderStyle = BorderStyle.FixedSingle;
            this.txtCounty.Location = new Point(464, 19);
            this.txtCounty.Name = "txtCounty";
            this.txtCounty.Size = new Size(203, 20);
            this.txtCounty.TabIndex = 288;
            // 
            // txtDependentLocality
            // 
            this.txtDependentLocality.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtDependentLocality.BorderStyle = BorderStyle.FixedSingle;
            this.txtDependentLocality.Location = new Point(464, 0);
            this.txtDependentLocality.Name = "txtDependentLocality";
            this.txtDependentLocality.Size = new Size(203, 20);
            this.txtDependentLocality.TabIndex = 286;
            // 
            // txtDependentLocalityName
            // 
            this.txtDependentLocalityName.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtDependentLocalityName.BorderStyle = BorderStyle.FixedSingle;
            this.txtDependentLocalityName.Location = new Point(526, 76);
            this.txtDependentLocalityName.Name = "txtDependentLocalityName";
            this.txtDependentLocalityName.Size = new Size(63, 20);
            this.txtDependentLocalityName.TabIndex = 293;
            // 
            // txtDoubleDependentLocalityName
            // 
            this.txtDoubleDependentLocalityName.BorderStyle = BorderStyle.FixedSingle;
            this.txtDoubleDependentLocalityName.Location = new Point(464, 114);
            this.txtDoubleDependentLocalityName.Name = "txtDoubleDependentLocalityName";
            this.txtDoubleDependentLocalityName.Size = new Size(63, 20);
            this.txtDoubleDependentLocalityName.TabIndex = 297;
            // 
            // txtMatchLevel
            // 
            this.txtMatchLevel.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtMatchLevel.BorderStyle = BorderStyle.FixedSingle;
            this.txtMatchLevel.Location = new Point(464, 76);
            this.txtMatchLevel.Name = "txtMatchLevel";
            this.txtMatchLevel.Size = new Size(63, 20);
            this.txtMatchLevel.TabIndex = 292;
            // 
            // txtPostcode
            // 
            this.txtPostcode.BorderStyle = BorderStyle.FixedSingle;
            this.txtPostcode.Location = new Point(464, 95);
            this.txtPostcode.Name = "txtPostcode";
            this.txtPostcode.Size = new Size(63, 20);
            this.txtPostcode.TabIndex = 295;
            // 
            // txtOptSValidationCheck
            // 
            this.txtOptSValidationCheck.BorderStyle = BorderStyle.FixedSingle;
            this.txtOptSValidationCheck.Location = new Point(464, 171);
            this.txtOptSValidationCheck.Name = "txtOptSValidationCheck";
            this.txtOptSValidationCheck.Size = new Size(63, 20);
            this.txtOptSValidationCheck.TabIndex = 305;
            // 
            // txtPostTown
            // 
            this.txtPostTown.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtPostTown.BorderStyle = BorderStyle.FixedSingle;
            this.txtPostTown.Location = new Point(464, 38);
            this.txtPostTown.Name = "txtPostTown";
            this.txtPostTown.Size = new Size(203, 20);
            this.txtPostTown.TabIndex = 290;
            // 
            // txtminiPAFNumber
            // 
            this.txtminiPAFNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtminiPAFNumber.Location = new Point(464, 152);
            this.txtminiPAFNumber.Name = "txtminiPAFNumber";
            this.txtminiPAFNumber.Size = new Size(63, 20);
            this.txtminiPAFNumber.TabIndex = 303;
            // 
            // lblWelshDependentLocality
            // 
            this.lblWelshDependentLocality.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.lblWelshDependentLocality.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblWelshDependentLocality.ForeColor = System.Drawing.Color.Navy;
            this.lblWelshDependentLocality.Location = new Point(290, 191);
            this.lblWelshDependentLocality.Margin = new Padding(0);
            this.lblWelshDependentLocality.Name = "lblWelshDependentLocality";
            this.lblWelshDependentLocality.Size = new Size(23, 18);
            this.lblWelshDependentLocality.TabIndex = 284;
            this.lblWelshDependentLocality.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblWelshDependentLocalityName
            // 
            this.lblWelshDependentLocalityName.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblWelshDependentLocalityName.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblWelshDependentLocalityName.ForeColor = System.Drawing.Color.Navy;
            this.lblWelshDependentLocalityName.Location = new Point(290, 115);
            this.lblWelshDependentLocalityName.Margin = new Padding(0);
            this.lblWelshDependentLocalityName.Name = "lblWelshDependentLocalityName";
            this.lblWelshDependentLocalityName.Size = new Size(23, 18);
            this.lblWelshDependentLocalityName.TabIndex = 283;
            this.lblWelshDependentLocalityName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblWelshDoubleDependentLocalityName
            // 
            this.lblWelshDoubleDependentLocalityName.BackColor = System.Drawing.Color.FromArgb(210, 210, 255);
            this.lblWelshDoubleDependentLocalityName.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblWelshDoubleDependentLocalityName.ForeColor = System.Drawing.Color.Navy;
            this.lblWelshDoubleDependentLocalityName.Location = new Point(290, 96);
            this.lblWelshDoubleDependentLocalityName.Margin = new Padding(0);
            this.lblWelshDoubleDependentLocalityName.Name = "lblWelshDoubleDependentLocalityName";
            this.lblWelshDoubleDependentLocalityName.Size = new Size(23, 18);
            this.lblWelshDoubleDependentLocalityName.TabIndex = 282;
            this.lblWelshDoubleDependentLocalityName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // lblWelshThoroughfareName
            // 
            this.lblWelshThoroughfareName.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.lblWelshThoroughfareName.Font = new Font("Microsoft Sans Serif", 6F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblWelshThoroughfareName.ForeColor = System.Drawing.Color.Navy;
            this.lblWelshThoroughfareName.Location = new Point(290, 39);
            this.lblWelshThoroughfareName.Margin = new Padding(0);
            this.lblWelshThoroughfareName.Name = "lblWelshThoroughfareName";
            this.lblWelshThoroughfareName.Size = new Size(23, 18);
            this.lblWelshThoroughfareName.TabIndex = 281;
            this.lblWelshThoroughfareName.TextAlign = ContentAlignment.MiddleRight;
            // 
            // txtoorBuildingName
            // 
            this.txtoorBuildingName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorBuildingName.Location = new Point(125, 19);
            this.txtoorBuildingName.Name = "txtoorBuildingName";
            this.txtoorBuildingName.Size = new Size(189, 20);
            this.txtoorBuildingName.TabIndex = 262;
            // 
            // txtoorBuildingNumber
            // 
            this.txtoorBuildingNumber.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtoorBuildingNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorBuildingNumber.Location = new Point(125, 95);
            this.txtoorBuildingNumber.Name = "txtoorBuildingNumber";
            this.txtoorBuildingNumber.Size = new Size(189, 20);
            this.txtoorBuildingNumber.TabIndex = 270;
            // 
            // txtoorDependentLocalityName
            // 
            this.txtoorDependentLocalityName.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtoorDependentLocalityName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorDependentLocalityName.Location = new Point(125, 114);
            this.txtoorDependentLocalityName.Name = "txtoorDependentLocalityName";
            this.txtoorDependentLocalityName.Size = new Size(189, 20);
            this.txtoorDependentLocalityName.TabIndex = 272;
            // 
            // txtoorDoubleDependentLocalityName
            // 
            this.txtoorDoubleDependentLocalityName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorDoubleDependentLocalityName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorDoubleDependentLocalityName.Location = new Point(125, 57);
            this.txtoorDoubleDependentLocalityName.Name = "txtoorDoubleDependentLocalityName";
            this.txtoorDoubleDependentLocalityName.Size = new Size(189, 20);
            this.txtoorDoubleDependentLocalityName.TabIndex = 266;
            // 
            // txtoorPOBoxNumber
            // 
            this.txtoorPOBoxNumber.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorPOBoxNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorPOBoxNumber.Location = new Point(125, 152);
            this.txtoorPOBoxNumber.Name = "txtoorPOBoxNumber";
            this.txtoorPOBoxNumber.Size = new Size(189, 20);
            this.txtoorPOBoxNumber.TabIndex = 274;
            // 
            // txtoorPOBoxWelshNumber
            // 
            this.txtoorPOBoxWelshNumber.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorPOBoxWelshNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorPOBoxWelshNumber.Location = new Point(125, 171);
            this.txtoorPOBoxWelshNumber.Name = "txtoorPOBoxWelshNumber";
            this.txtoorPOBoxWelshNumber.Size = new Size(189, 20);
            this.txtoorPOBoxWelshNumber.TabIndex = 276;
            // 
            // txtoorPostTown
            // 
            this.txtoorPostTown.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorPostTown.Location = new Point(125, 0);
            this.txtoorPostTown.Name = "txtoorPostTown";
            this.txtoorPostTown.Size = new Size(189, 20);
            this.txtoorPostTown.TabIndex = 260;
            // 
            // txtoorPostcode
            // 
            this.txtoorPostcode.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorPostcode.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorPostcode.Location = new Point(125, 38);
            this.txtoorPostcode.Name = "txtoorPostcode";
            this.txtoorPostcode.Size = new Size(189, 20);
            this.txtoorPostcode.TabIndex = 264;
            // 
            // txtoorSubBuildingName
            // 
            this.txtoorSubBuildingName.BackColor = System.Drawing.Color.FromArgb(230, 230, 255);
            this.txtoorSubBuildingName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorSubBuildingName.Location = new Point(125, 76);
            this.txtoorSubBuildingName.Name = "txtoorSubBuildingName";
            this.txtoorSubBuildingName.Size = new Size(189, 20);
            this.txtoorSubBuildingName.TabIndex = 268;
            // 
            // txtoorWelshDependentThoroughfareName
            // 
            this.txtoorWelshDependentThoroughfareName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorWelshDependentThoroughfareName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorWelshDependentThoroughfareName.Location = new Point(125, 190);
            this.txtoorWelshDependentThoroughfareName.Name = "txtoorWelshDependentThoroughfareName";
            this.txtoorWelshDependentThoroughfareName.Size = new Size(189, 20);
            this.txtoorWelshDependentThoroughfareName.TabIndex = 278;
            // 
            // txtoorWelshThoroughfareName
            // 
            this.txtoorWelshThoroughfareName.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.txtoorWelshThoroughfareName.BorderStyle = BorderStyle.FixedSingle;
            this.txtoorWelshThoroughfareName.Location = new Point(125, 209);
            this.txtoorWelshThoroughfareName.Name = "txtoorWelshThoroughfareName";
            this.txtoorWelshThoroughfareName.Size = new Size(189, 20);
            this.txtoorWelshThoroughfareName.TabIndex = 280;
            // 
            // txtUDPRN
            // 
            this.txtUDPRN.BorderStyle = BorderStyle.FixedSingle;
            this.txtUDPRN.Location = new Point(590, 95);
            this.txtUDPRN.Name = "txtUDPRN";
            this.txtUDPRN.Size = new Size(77, 20);
            this.txtUDPRN.TabIndex = 316;
            this.txtUDPRN.TabStop = false;
            // 
            // chkSmallUser
            // 
            this.chkSmallUser.AutoCheck = false;
            this.chkSmallUser.AutoSize = true;
            this.chkSmallUser.FlatStyle = FlatStyle.Flat;
            this.chkSmallUser.Location = new Point(528, 116);
            this.chkSmallUser.Margin = new Padding(0);
            this.chkSmallUser.Name = "chkSmallUser";
            this.chkSmallUser.RightToLeft = RightToLeft.Yes;
            this.chkSmallUser.Size = new Size(73, 17);
            this.chkSmallUser.TabIndex = 317;
            this.chkSmallUser.Text = "Small User";
            this.chkSmallUser.TextAlign = ContentAlignment.MiddleCenter;
            this.chkSmallUser.UseVisualStyleBackColor = false;
            // 
            // txtPOBoxNumber
            // 
            this.txtPOBoxNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtPOBoxNumber.Location = new Point(495, 190);
            this.txtPOBoxNumber.Name = "txtPOBoxNumber";
            this.txtPOBoxNumber.Size = new Size(32, 20);
            this.txtPOBoxNumber.TabIndex = 319;
            // 
            // txtPOBoxWelshNumber
            // 
            this.txtPOBoxWelshNumber.BorderStyle = BorderStyle.FixedSingle;
            this.txtPOBoxWelshNumber.Location = new Point(464, 190);
            this.txtPOBoxWelshNumber.Name = "txtPOBoxWelshNumber";
            this.txtPOBoxWelshNumber.Size = new Size(32, 20);
            this.txtPOBoxWelshNumber.TabIndex = 318;
            // 
            // lblPOBoxNumber
            // 
            this.lblPOBoxNumber.AutoSize = true;
            this.lblPOBoxNumber.Font = new Font("Arial", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblPOBoxNumber.Location = new Point(533, 155);
            this.lblPOBoxNumber.Name = "lblPOBoxNumber";
            this.lblPOBoxNumber.Size = new Size(128, 16);
            this.lblPOBoxNumber.TabIndex = 321;
            this.lblPOBoxNumber.Text = "PO Box No:";
            // 
            // lblPOBoxWelshNumber
            // 
            this.lblPOBoxWelshNumber.AutoSize = true;
            this.lblPOBoxWelshNumber.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPOBoxWelshNumber.Location = new Point(533, 169);
            this.lblPOBoxWelshNumber.Name = "lblPOBoxWelshNumber";
            this.lblPOBoxWelshNumber.Size = new Size(16, 16);
            this.lblPOBoxWelshNumber.TabIndex = 322;
            this.lblPOBoxWelshNumber.Text = "O";
            // 
            // lblPostTown
            // 
            this.lblPostTown.AutoSize = true;
            this.lblPostTown.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPostTown.Location = new Point(533, 198);
            this.lblPostTown.Name = "lblPostTown";
            this.lblPostTown.Size = new Size(16, 16);
            this.lblPostTown.TabIndex = 323;
            this.lblPostTown.Text = "O";
            // 
            // lblPostcode
            // 
            this.lblPostcode.AutoSize = true;
            this.lblPostcode.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblPostcode.Location = new Point(533, 214);
            this.lblPostcode.Name = "lblPostcode";
            this.lblPostcode.Size = new Size(16, 16);
            this.lblPostcode.TabIndex = 324;
            this.lblPostcode.Text = "O";
            // 
            // lblminiPAFNumber
            // 
            this.lblminiPAFNumber.AutoSize = true;
            this.lblminiPAFNumber.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.lblminiPAFNumber.Location = new Point(533, 184);
            this.lblminiPAFNumber.Name = "lblminiPAFNumber";
            this.lblminiPAFNumber.Size = new Size(16, 16);
            this.lblminiPAFNumber.TabIndex = 325;
            this.lblminiPAFNumber.Text = "O";
            // 
            // ctlPAFAddress
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.lblminiPAFNumber);
            this.Controls.Add(this.lblPostcode);
            this.Controls.Add(this.lblPostTown);
            this.Controls.Add(this.lblPOBoxWelshNumber);
            this.Controls.Add(this.lblPOBoxNumber);
            this.Controls.Add(label26);
            this.Controls.Add(this.txtPOBoxNumber);
            this.Controls.Add(this.txtPOBoxWelshNumber);
            this.Controls.Add(this.chkSmallUser);
            this.Controls.Add(label25);
            this.Controls.Add(this.txtUDPRN);
            this.Controls.Add(this.txtBuildingName);
            this.Controls.Add(label6);
            this.Controls.Add(this.txtSubBuildingName);
            this.Controls.Add(label2);
            this.Controls.Add(this.txtBuildingNumber);
            this.Controls.Add(this.lblDataCarrierCheck);
            this.Controls.Add(this.lblLBSCheck);
            this.Controls.Add(label21);
            this.Controls.Add(this.txtLine1);
            this.Controls.Add(label10);
            this.Controls.Add(this.txtLine2);
            this.Controls.Add(label11);
            this.Controls.Add(this.txtLine3);
            this.Controls.Add(label12);
            this.Controls.Add(this.txtCounty);
            this.Controls.Add(label13);
            this.Controls.Add(this.txtDependentLocality);
            this.Controls.Add(this.txtDependentLocalityName);
            this.Controls.Add(label14);
            this.Controls.Add(this.txtDoubleDependentLocalityName);
            this.Controls.Add(label15);
            this.Controls.Add(this.txtMatchLevel);
            this.Controls.Add(label5);
            this.Controls.Add(this.txtPostcode);
            this.Controls.Add(label8);
            this.Controls.Add(this.txtOptSValidationCheck);
            this.Controls.Add(label9);
            this.Controls.Add(this.txtPostTown);
            this.Controls.Add(label7);
            this.Controls.Add(this.txtminiPAFNumber);
            this.Controls.Add(this.lblWelshDependentLocality);
            this.Controls.Add(this.lblWelshDependentLocalityName);
            this.Controls.Add(this.lblWelshDoubleDependentLocalityName);
            this.Controls.Add(this.lblWelshThoroughfareName);
            this.Controls.Add(label16);
            this.Controls.Add(this.txtoorBuildingName);
            this.Controls.Add(label18);
            this.Controls.Add(this.txtoorBuildingNumber);
            this.Controls.Add(label19);
            this.Controls.Add(this.txtoorDependentLocalityName);
            this.Controls.Add(label1);
            this.Controls.Add(this.txtoorDoubleDependentLocalityName);
            this.Controls.Add(label3);
            this.Controls.Add(this.txtoorPOBoxNumber);
            this.Controls.Add(label4);
            this.Controls.Add(this.txtoorPOBoxWelshNumber);
            this.Controls.Add(label17);
            this.Controls.Add(this.txtoorPostTown);
            this.Controls.Add(label20);
            this.Controls.Add(this.txtoorPostcode);
            this.Controls.Add(label22);
            this.Controls.Add(this.txtoorSubBuildingName);
            this.Controls.Add(label23);
            this.Controls.Add(this.txtoorWelshDependentThoroughfareName);
            this.Controls.Add(label24);
            this.Controls.Add(this.txtoorWelshThoroughfareName);
            this.Name = "ctlPAFAddress";
            this.Size = new Size(668, 229);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
