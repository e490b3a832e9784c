/*
 * Sets up an update-list control. The static constructor looks up every display string, column
 * caption and the five byte-unit labels through PayloadLoader.GetString by integer key.
 * InitializeComponent builds a grid, a row of buttons, a checkbox and a timer, and wires their
 * events to this class's handlers. Because the static strings exist before any instance is built,
 * InitializeComponent and the handlers can read them freely.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Runs once per type, before first use, so a GetString call that throws here raises
        /// TypeInitializationException and leaves the whole type unusable. Some keys repeat (84745,
        /// 84985, 85193), so those field pairs get identical text.
        /// </summary>
        static UcDpsUpdater()
        {
            downloadedLineFormat = PayloadLoader.GetString(83993);
            // The five entries stay in array order, so any index into byteUnits must stay in the
            // range 0 to 4.
            byteUnits = new string[]
            {
                PayloadLoader.GetString(84983),
                PayloadLoader.GetString(84940),
                PayloadLoader.GetString(84933),
                PayloadLoader.GetString(84954),
                PayloadLoader.GetString(84947)
            };
            LabelText01 = PayloadLoader.GetString(84892);
            LabelText02 = PayloadLoader.GetString(85205);
            LabelText03 = PayloadLoader.GetString(85180);
            LabelText04 = PayloadLoader.GetString(84659);
            LabelText05 = PayloadLoader.GetString(84663);
            LabelText06 = PayloadLoader.GetString(84858);
            LabelText07 = PayloadLoader.GetString(84849);
            LabelText08 = PayloadLoader.GetString(85089);
            LabelText09 = PayloadLoader.GetString(85072);
            LabelText10 = PayloadLoader.GetString(84709);
            LabelText11 = PayloadLoader.GetString(84665);
            IdColumn = PayloadLoader.GetString(84739);
            LabelText13 = PayloadLoader.GetString(84765);
            LabelText14 = PayloadLoader.GetString(85193);
            DescriptionColumn = PayloadLoader.GetString(85006);
            LabelText16 = PayloadLoader.GetString(84757);
            fileNameColumn = PayloadLoader.GetString(84718);
            LabelText18 = PayloadLoader.GetString(84812);
            FileNameColumn = PayloadLoader.GetString(84803);
            LabelText20 = PayloadLoader.GetString(86009);
            progressColumn = PayloadLoader.GetString(84745);
            LabelText22 = PayloadLoader.GetString(84771);
            LabelText23 = PayloadLoader.GetString(84796);
            LabelText24 = PayloadLoader.GetString(84829);
            LabelText25 = PayloadLoader.GetString(84777);
            LabelText26 = PayloadLoader.GetString(84985);
            LabelText27 = PayloadLoader.GetString(84988);
            SizeColumn = PayloadLoader.GetString(84886);
            LabelText29 = PayloadLoader.GetString(84834);
            LabelText30 = PayloadLoader.GetString(85239);
            LabelText31 = PayloadLoader.GetString(85193);
            LabelText32 = PayloadLoader.GetString(84630);
            LabelText33 = PayloadLoader.GetString(85350);
            LabelText34 = PayloadLoader.GetString(84608);
            LabelText35 = PayloadLoader.GetString(84633);
            LabelText36 = PayloadLoader.GetString(84745);
            LabelText37 = PayloadLoader.GetString(84985);
            LabelText38 = PayloadLoader.GetString(85196);
            LabelText39 = PayloadLoader.GetString(85189);
            LabelText40 = PayloadLoader.GetString(85019);
            LabelText41 = PayloadLoader.GetString(85013);
            LabelText42 = PayloadLoader.GetString(83989);
            LabelText43 = PayloadLoader.GetString(84974);
        }

        /// <summary>
        /// BeginInit and SuspendLayout are paired with EndInit and ResumeLayout(false) at the end
        /// so that all property changes apply as one batch. refreshTimer gets a 50 ms interval but
        /// is not started here. browseButton starts disabled and browseButton2 starts hidden.
        /// Several Click handlers do not match their button's field name, so trace each event by
        /// its handler, not by the field.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle columnHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle rowHeadersStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.updateGrid = new DevComponents.DotNetBar.Controls.DataGridViewX();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            this.helpProvider = new System.Windows.Forms.HelpProvider();
            this.closeButton = new DevComponents.DotNetBar.ButtonX();
            this.topRightSecondButton = new DevComponents.DotNetBar.ButtonX();
            this.downloadButton = new DevComponents.DotNetBar.ButtonX();
            this.browseButton = new DevComponents.DotNetBar.ButtonX();
            this.clearButton = new DevComponents.DotNetBar.ButtonX();
            this.clearButton2 = new DevComponents.DotNetBar.ButtonX();
            this.fifthButton = new DevComponents.DotNetBar.ButtonX();
            this.browseButton2 = new DevComponents.DotNetBar.ButtonX();
            this.autoCloseCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.actionButton = new DevComponents.DotNetBar.ButtonX();
            ((System.ComponentModel.ISupportInitialize)(this.updateGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // updateGrid
            // 
            this.updateGrid.AllowUserToAddRows = false;
            this.updateGrid.AllowUserToDeleteRows = false;
            this.updateGrid.AllowUserToResizeColumns = false;
            this.updateGrid.AllowUserToResizeRows = false;
            this.updateGrid.BackgroundColor = System.Drawing.Color.White;
            columnHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            columnHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            columnHeadersStyle.Font = new System.Drawing.Font(PayloadLoader.GetString(84390), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            columnHeadersStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            columnHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            columnHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            columnHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.updateGrid.ColumnHeadersDefaultCellStyle = columnHeadersStyle;
            this.updateGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font(PayloadLoader.GetString(84390), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            defaultCellStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.updateGrid.DefaultCellStyle = defaultCellStyle;
            this.updateGrid.EnableHeadersVisualStyles = false;
            this.updateGrid.GridColor = System.Drawing.Color.FromArgb(208, 215, 229);
            this.updateGrid.Location = new System.Drawing.Point(12, 55);
            this.updateGrid.Name = PayloadLoader.GetString(84367);
            rowHeadersStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            rowHeadersStyle.BackColor = System.Drawing.SystemColors.Control;
            rowHeadersStyle.Font = new System.Drawing.Font(PayloadLoader.GetString(84390), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            rowHeadersStyle.ForeColor = System.Drawing.SystemColors.ControlText;
            rowHeadersStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            rowHeadersStyle.SelectionForeColor = System.Drawing.SystemColors.ControlText;
            rowHeadersStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.updateGrid.RowHeadersDefaultCellStyle = rowHeadersStyle;
            this.updateGrid.RowHeadersVisible = false;
            this.updateGrid.Size = new System.Drawing.Size(917, 190);
            this.updateGrid.TabIndex = 40;
            this.updateGrid.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.GridCellClick);
            this.updateGrid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OnActionCellClick);
            this.updateGrid.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.OpenCellPopup);
            this.updateGrid.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.UpdateApplyButton);
            this.updateGrid.SelectionChanged += new System.EventHandler(this.RefreshGrid);
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 50;
            this.refreshTimer.Tick += new System.EventHandler(this.OnRefreshTimerTick);
            // 
            // helpProvider
            // 
            this.helpProvider.HelpNamespace = PayloadLoader.GetString(84372);
            // 
            // closeButton
            // 
            this.closeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.closeButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.closeButton, PayloadLoader.GetString(84349));
            this.closeButton.Location = new System.Drawing.Point(723, 14);
            this.closeButton.Name = PayloadLoader.GetString(84302);
            this.helpProvider.SetShowHelp(this.closeButton, true);
            this.closeButton.Size = new System.Drawing.Size(100, 28);
            this.closeButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.closeButton.TabIndex = 54;
            this.closeButton.Text = PayloadLoader.GetString(84309);
            this.closeButton.Click += new System.EventHandler(this.ShowHelp);
            // 
            // topRightSecondButton
            // 
            this.topRightSecondButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.topRightSecondButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.helpProvider.SetHelpKeyword(this.topRightSecondButton, PayloadLoader.GetString(84349));
            this.topRightSecondButton.Location = new System.Drawing.Point(829, 14);
            this.topRightSecondButton.Name = PayloadLoader.GetString(84273);
            this.helpProvider.SetShowHelp(this.topRightSecondButton, true);
            this.topRightSecondButton.Size = new System.Drawing.Size(100, 28);
            this.topRightSecondButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.topRightSecondButton.TabIndex = 57;
            this.topRightSecondButton.Text = PayloadLoader.GetString(84237);
            this.topRightSecondButton.Click += new System.EventHandler(this.ShowDetails);
            // 
            // downloadButton
            // 
            this.downloadButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.downloadButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.downloadButton.Location = new System.Drawing.Point(12, 14);
            this.downloadButton.Name = PayloadLoader.GetString(84227);
            this.downloadButton.Size = new System.Drawing.Size(100, 28);
            this.downloadButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.downloadButton.TabIndex = 48;
            this.downloadButton.Text = PayloadLoader.GetString(84250);
            this.downloadButton.Click += new System.EventHandler(this.HandleRefreshClick);
            // 
            // browseButton
            // 
            this.browseButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.browseButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.browseButton.Enabled = false;
            this.browseButton.Location = new System.Drawing.Point(118, 14);
            this.browseButton.Name = PayloadLoader.GetString(84243);
            this.browseButton.Size = new System.Drawing.Size(100, 28);
            this.browseButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.browseButton.TabIndex = 49;
            this.browseButton.Text = PayloadLoader.GetString(84196);
            this.browseButton.Click += new System.EventHandler(this.SetAllRowsVisible);
            // 
            // clearButton
            // 
            this.clearButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.clearButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.clearButton.Location = new System.Drawing.Point(312, 14);
            this.clearButton.Name = PayloadLoader.GetString(84210);
            this.clearButton.Size = new System.Drawing.Size(100, 28);
            this.clearButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.clearButton.TabIndex = 50;
            this.clearButton.Text = PayloadLoader.GetString(84164);
            this.clearButton.Click += new System.EventHandler(this.RefreshDisplay);
            // 
            // clearButton2
            // 
            this.clearButton2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.clearButton2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.clearButton2.Location = new System.Drawing.Point(418, 14);
            this.clearButton2.Name = PayloadLoader.GetString(84182);
            this.clearButton2.Size = new System.Drawing.Size(100, 28);
            this.clearButton2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.clearButton2.TabIndex = 51;
            this.clearButton2.Text = PayloadLoader.GetString(84135);
            this.clearButton2.Click += new System.EventHandler(this.ApplyUpdates);
            // 
            // fifthButton
            // 
            this.fifthButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.fifthButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.fifthButton.Location = new System.Drawing.Point(524, 14);
            this.fifthButton.Name = PayloadLoader.GetString(84149);
            this.fifthButton.Size = new System.Drawing.Size(100, 28);
            this.fifthButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.fifthButton.TabIndex = 52;
            this.fifthButton.Text = PayloadLoader.GetString(84101);
            this.fifthButton.Click += new System.EventHandler(this.OnSelectAllClick);
            // 
            // browseButton2
            // 
            this.browseButton2.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.browseButton2.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.browseButton2.Location = new System.Drawing.Point(430, 251);
            this.browseButton2.Name = PayloadLoader.GetString(84114);
            this.browseButton2.Size = new System.Drawing.Size(77, 29);
            this.browseButton2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.browseButton2.TabIndex = 53;
            this.browseButton2.Text = PayloadLoader.GetString(84064);
            this.browseButton2.Visible = false;
            this.browseButton2.Click += new System.EventHandler(this.HandleFormLoad);
            // 
            // autoCloseCheckBox
            // 
            this.autoCloseCheckBox.BackColor = System.Drawing.Color.Transparent;
            this.autoCloseCheckBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.autoCloseCheckBox.Location = new System.Drawing.Point(533, 257);
            this.autoCloseCheckBox.Name = PayloadLoader.GetString(84095);
            this.autoCloseCheckBox.Size = new System.Drawing.Size(263, 23);
            this.autoCloseCheckBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.autoCloseCheckBox.TabIndex = 55;
            this.autoCloseCheckBox.Text = PayloadLoader.GetString(84087);
            // 
            // actionButton
            // 
            this.actionButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.actionButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.actionButton.Location = new System.Drawing.Point(854, 257);
            this.actionButton.Name = PayloadLoader.GetString(84005);
            this.actionButton.Size = new System.Drawing.Size(75, 23);
            this.actionButton.TabIndex = 56;
            this.actionButton.Text = PayloadLoader.GetString(84020);
            this.actionButton.Click += new System.EventHandler(this.OpenUpdateLink);
            // 
            // UcDpsUpdater
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.topRightSecondButton);
            this.Controls.Add(this.actionButton);
            this.Controls.Add(this.autoCloseCheckBox);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.browseButton2);
            this.Controls.Add(this.fifthButton);
            this.Controls.Add(this.clearButton2);
            this.Controls.Add(this.clearButton);
            this.Controls.Add(this.browseButton);
            this.Controls.Add(this.downloadButton);
            this.Controls.Add(this.updateGrid);
            this.Name = PayloadLoader.GetString(83978);
            this.Size = new System.Drawing.Size(943, 297);
            ((System.ComponentModel.ISupportInitialize)(this.updateGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
