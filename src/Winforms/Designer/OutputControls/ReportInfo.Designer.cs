namespace SydaVan.Winforms.Designer.OutputControls
{
    partial class ReportInfo
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupPanelReportInfo = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.txtTimeStamp = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.txtReportTitle = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.tboxOutputFilename = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblTimeStamp = new DevComponents.DotNetBar.LabelX();
            this.lblReportTitle = new DevComponents.DotNetBar.LabelX();
            this.lblOutputFilename = new DevComponents.DotNetBar.LabelX();
            this.lblHeader = new DevComponents.DotNetBar.LabelX();
            this.groupPanelReportInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanelReportInfo
            // 
            this.groupPanelReportInfo.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelReportInfo.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelReportInfo.Controls.Add(this.txtTimeStamp);
            this.groupPanelReportInfo.Controls.Add(this.txtReportTitle);
            this.groupPanelReportInfo.Controls.Add(this.tboxOutputFilename);
            this.groupPanelReportInfo.Controls.Add(this.lblTimeStamp);
            this.groupPanelReportInfo.Controls.Add(this.lblReportTitle);
            this.groupPanelReportInfo.Controls.Add(this.lblOutputFilename);
            this.groupPanelReportInfo.Controls.Add(this.lblHeader);
            this.groupPanelReportInfo.Location = new System.Drawing.Point(0, 0);
            this.groupPanelReportInfo.Name = "groupPanelReportInfo";
            this.groupPanelReportInfo.Size = new System.Drawing.Size(282, 143);
            this.groupPanelReportInfo.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelReportInfo.Style.BackColorGradientAngle = 90;
            this.groupPanelReportInfo.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelReportInfo.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelReportInfo.Style.BorderBottomWidth = 1;
            this.groupPanelReportInfo.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelReportInfo.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelReportInfo.Style.BorderLeftWidth = 1;
            this.groupPanelReportInfo.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelReportInfo.Style.BorderRightWidth = 1;
            this.groupPanelReportInfo.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelReportInfo.Style.BorderTopWidth = 1;
            this.groupPanelReportInfo.Style.Class = "";
            this.groupPanelReportInfo.Style.CornerDiameter = 4;
            this.groupPanelReportInfo.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelReportInfo.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelReportInfo.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelReportInfo.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.groupPanelReportInfo.StyleMouseDown.Class = "";
            this.groupPanelReportInfo.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelReportInfo.StyleMouseOver.Class = "";
            this.groupPanelReportInfo.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelReportInfo.TabIndex = 0;
            // 
            // txtTimeStamp
            // 
            this.txtTimeStamp.BackColor = System.Drawing.SystemColors.Control;
            this.txtTimeStamp.Border.Class = "TextBoxBorder";
            this.txtTimeStamp.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtTimeStamp.ForeColor = System.Drawing.Color.Black;
            this.txtTimeStamp.Location = new System.Drawing.Point(72, 102);
            this.txtTimeStamp.Name = "txtTimeStamp";
            this.txtTimeStamp.Size = new System.Drawing.Size(187, 20);
            this.txtTimeStamp.TabIndex = 26;
            // 
            // txtReportTitle
            // 
            this.txtReportTitle.BackColor = System.Drawing.SystemColors.Control;
            this.txtReportTitle.Border.Class = "TextBoxBorder";
            this.txtReportTitle.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtReportTitle.ForeColor = System.Drawing.Color.Black;
            this.txtReportTitle.Location = new System.Drawing.Point(72, 70);
            this.txtReportTitle.Name = "txtReportTitle";
            this.txtReportTitle.Size = new System.Drawing.Size(187, 20);
            this.txtReportTitle.TabIndex = 25;
            // 
            // tboxOutputFilename
            // 
            this.tboxOutputFilename.BackColor = System.Drawing.SystemColors.Control;
            this.tboxOutputFilename.Border.Class = "TextBoxBorder";
            this.tboxOutputFilename.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tboxOutputFilename.ForeColor = System.Drawing.Color.Black;
            this.tboxOutputFilename.Location = new System.Drawing.Point(73, 39);
            this.tboxOutputFilename.Name = "tboxOutputFilename";
            this.tboxOutputFilename.Size = new System.Drawing.Size(186, 20);
            this.tboxOutputFilename.TabIndex = 24;
            // 
            // lblTimeStamp
            // 
            this.lblTimeStamp.BackColor = System.Drawing.Color.Transparent;
            this.lblTimeStamp.BackgroundStyle.Class = "";
            this.lblTimeStamp.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblTimeStamp.Location = new System.Drawing.Point(7, 102);
            this.lblTimeStamp.Name = "lblTimeStamp";
            this.lblTimeStamp.Size = new System.Drawing.Size(59, 23);
            this.lblTimeStamp.TabIndex = 23;
            this.lblTimeStamp.Text = "Time Stamp:";
            // 
            // lblReportTitle
            // 
            this.lblReportTitle.BackColor = System.Drawing.Color.Transparent;
            this.lblReportTitle.BackgroundStyle.Class = "";
            this.lblReportTitle.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblReportTitle.Location = new System.Drawing.Point(7, 70);
            this.lblReportTitle.Name = "lblReportTitle";
            this.lblReportTitle.Size = new System.Drawing.Size(59, 23);
            this.lblReportTitle.TabIndex = 22;
            this.lblReportTitle.Text = "Title:";
            // 
            // lblOutputFilename
            // 
            this.lblOutputFilename.BackColor = System.Drawing.Color.Transparent;
            this.lblOutputFilename.BackgroundStyle.Class = "";
            this.lblOutputFilename.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblOutputFilename.Location = new System.Drawing.Point(7, 39);
            this.lblOutputFilename.Name = "lblOutputFilename";
            this.lblOutputFilename.Size = new System.Drawing.Size(59, 23);
            this.lblOutputFilename.TabIndex = 21;
            this.lblOutputFilename.Text = "Filename:";
            // 
            // lblHeader
            // 
            this.lblHeader.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            this.lblHeader.BackgroundStyle.Class = "";
            this.lblHeader.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Location = new System.Drawing.Point(0, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(276, 23);
            this.lblHeader.TabIndex = 13;
            this.lblHeader.Text = "Report Information";
            this.lblHeader.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // ReportInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanelReportInfo);
            this.Name = "ReportInfo";
            this.Size = new System.Drawing.Size(282, 143);
            this.groupPanelReportInfo.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelReportInfo;
        private DevComponents.DotNetBar.LabelX lblHeader;
        private DevComponents.DotNetBar.Controls.TextBoxX txtTimeStamp;
        private DevComponents.DotNetBar.Controls.TextBoxX txtReportTitle;
        private DevComponents.DotNetBar.Controls.TextBoxX tboxOutputFilename;
        private DevComponents.DotNetBar.LabelX lblTimeStamp;
        private DevComponents.DotNetBar.LabelX lblReportTitle;
        private DevComponents.DotNetBar.LabelX lblOutputFilename;
    }
}
