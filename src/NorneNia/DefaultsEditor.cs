/*
 * A settings dialog that shows one object in a property grid docked above a strip of buttons. The
 * caller assigns the object to SelectedObject and reads the caption through FormCaption. The
 * title-bar control box is off and the Cancel button is hidden, so the visible OK button, which
 * returns DialogResult.OK, is the usual way to close it. SettingsBundle pairs a UserOptions with a
 * DpsSystemSettings in one object.
 */
using System.Text;
using SydaVan.Engine.Dps;
using SydaVan.Engine.Dps.Params;
using System.Windows.Forms;


namespace SydaVan.NorneNia
{
    public class DefaultsEditor : Form
    {
        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.GroupPanel panelButtons;
        private DevComponents.DotNetBar.ButtonX btnCancel;
        private DevComponents.DotNetBar.ButtonX btnOK;
        private DevComponents.DotNetBar.Controls.GroupPanel panelGrid;
        private DevComponents.DotNetBar.AdvPropertyGrid propGrid;

        public DefaultsEditor()
        {
            InitializeComponent();
        }

        public string FormCaption
        {
            get { return this.Text; }
            set { this.Text = value; }
        }

        /// <summary>
        /// Reads and writes the grid's own SelectedObject, so the form keeps no copy of what it
        /// shows.
        /// </summary>
        public object SelectedObject
        {
            get { return propGrid.SelectedObject; }
            set { propGrid.SelectedObject = value; }
        }

        private void DefaultsEditor_FormClosing(object sender, FormClosingEventArgs e)
        {
            if ( propGrid.SelectedObject is DpsSystemSettings )
            {
                DpsSystemSettings settings = (DpsSystemSettings)propGrid.SelectedObject;
            }
        }

        private void propGrid_PropertyValueChanged(object s, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        private void propGrid_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// InitializeComponent never assigns components, so it can be null here, and the null check
        /// keeps Dispose from failing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The grid panel is added before the button panel, so the 36-pixel bottom strip is docked
        /// first and the fill panel gets the remaining 551 of 587 pixels.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelButtons = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.btnCancel = new DevComponents.DotNetBar.ButtonX();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.panelGrid = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.propGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
            this.panelButtons.SuspendLayout();
            this.panelGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.propGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelButtons.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelButtons.Controls.Add(this.btnCancel);
            this.panelButtons.Controls.Add(this.btnOK);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 551);
            this.panelButtons.Name = PayloadLoader.GetString(36865);
            this.panelButtons.Size = new System.Drawing.Size(684, 36);
            this.panelButtons.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelButtons.Style.BackColorGradientAngle = 90;
            this.panelButtons.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelButtons.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelButtons.Style.BorderBottomWidth = 1;
            this.panelButtons.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelButtons.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelButtons.Style.BorderLeftWidth = 1;
            this.panelButtons.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelButtons.Style.BorderRightWidth = 1;
            this.panelButtons.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelButtons.Style.BorderTopWidth = 1;
            this.panelButtons.Style.Class = "";
            this.panelButtons.Style.CornerDiameter = 4;
            this.panelButtons.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.panelButtons.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.panelButtons.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelButtons.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.panelButtons.StyleMouseDown.Class = "";
            this.panelButtons.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelButtons.StyleMouseOver.Class = "";
            this.panelButtons.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelButtons.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(519, 3);
            this.btnCancel.Name = PayloadLoader.GetString(37863);
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = PayloadLoader.GetString(37850);
            this.btnCancel.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(600, 3);
            this.btnOK.Name = PayloadLoader.GetString(37843);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = PayloadLoader.GetString(37818);
            // 
            // panelGrid
            // 
            this.panelGrid.CanvasColor = System.Drawing.SystemColors.Control;
            this.panelGrid.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelGrid.Controls.Add(this.propGrid);
            this.panelGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrid.Location = new System.Drawing.Point(0, 0);
            this.panelGrid.Name = PayloadLoader.GetString(37808);
            this.panelGrid.Size = new System.Drawing.Size(684, 551);
            this.panelGrid.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelGrid.Style.BackColorGradientAngle = 90;
            this.panelGrid.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelGrid.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelGrid.Style.BorderBottomWidth = 1;
            this.panelGrid.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.panelGrid.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelGrid.Style.BorderLeftWidth = 1;
            this.panelGrid.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelGrid.Style.BorderRightWidth = 1;
            this.panelGrid.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.panelGrid.Style.BorderTopWidth = 1;
            this.panelGrid.Style.Class = "";
            this.panelGrid.Style.CornerDiameter = 4;
            this.panelGrid.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.panelGrid.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.panelGrid.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelGrid.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            this.panelGrid.StyleMouseDown.Class = "";
            this.panelGrid.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelGrid.StyleMouseOver.Class = "";
            this.panelGrid.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.panelGrid.TabIndex = 2;
            // 
            // propGrid
            // 
            this.propGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.propGrid.GridLinesColor = System.Drawing.Color.WhiteSmoke;
            this.propGrid.Location = new System.Drawing.Point(0, 0);
            this.propGrid.Name = PayloadLoader.GetString(37791);
            this.propGrid.Size = new System.Drawing.Size(678, 545);
            this.propGrid.TabIndex = 1;
            this.propGrid.Text = PayloadLoader.GetString(39356);
            this.propGrid.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.propGrid_PropertyChanged);
            this.propGrid.PropertyValueChanged += new System.ComponentModel.PropertyChangedEventHandler(this.propGrid_PropertyValueChanged);
            // 
            // DefaultsEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(684, 587);
            this.ControlBox = false;
            this.Controls.Add(this.panelGrid);
            this.Controls.Add(this.panelButtons);
            this.Name = PayloadLoader.GetString(39311);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = PayloadLoader.GetString(39324);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DefaultsEditor_FormClosing);
            this.panelButtons.ResumeLayout(false);
            this.panelGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.propGrid)).EndInit();
            this.ResumeLayout(false);
        }
    }
}

/// <summary>
/// The parameterless constructor leaves both settings null until the properties are set.
/// </summary>
class SettingsBundle
{
    private SydaVan.Engine.Dps.Params.UserOptions userOptions;
    private SydaVan.Engine.Dps.Params.DpsSystemSettings systemSettings;
    public SydaVan.Engine.Dps.Params.UserOptions UserOptions
    {
        get { return userOptions; }
        set { userOptions = value; }
    }
    public SydaVan.Engine.Dps.Params.DpsSystemSettings SystemSettings
    {
        get { return systemSettings; }
        set { systemSettings = value; }
    }
    public SettingsBundle() { }
    public SettingsBundle(SydaVan.Engine.Dps.Params.UserOptions uo, SydaVan.Engine.Dps.Params.DpsSystemSettings ss)
    {
        userOptions = uo;
        systemSettings = ss;
    }
}
