namespace SydaVan.Winforms.Designer.OutputControls
{
    partial class FieldSelector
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FieldSelector));
            this.groupPanelMain = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.groupPanelOutperformmanceSelection = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.ButtonOutperformanceAdd = new DevComponents.DotNetBar.ButtonX();
            this.ButtonOutperformanceRemove = new DevComponents.DotNetBar.ButtonX();
            this.ButtonOutperformanceDown = new DevComponents.DotNetBar.ButtonX();
            this.ButtonOutperformanceUp = new DevComponents.DotNetBar.ButtonX();
            this.groupPanelDisplayOrder = new DevComponents.DotNetBar.Controls.GroupPanel();
            this.checkBoxSortable = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxOutput = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.checkBoxSetAll = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.buttonAddToOutput = new DevComponents.DotNetBar.ButtonX();
            this.buttonMoveSourceDown = new DevComponents.DotNetBar.ButtonX();
            this.buttonMoveSourceUp = new DevComponents.DotNetBar.ButtonX();
            this.buttonRemoveFromOutput = new DevComponents.DotNetBar.ButtonX();
            this.listViewExSource = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeaderSourceField = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSourceType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderSourceLength = new System.Windows.Forms.ColumnHeader();
            this.listViewExPerformance1 = new DevComponents.DotNetBar.Controls.ListViewEx();
            this.columnHeaderDNBField = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDNBType = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderDNBLength = new System.Windows.Forms.ColumnHeader();
            this.labelX1 = new DevComponents.DotNetBar.LabelX();
            this.labelXFilesSelected = new DevComponents.DotNetBar.LabelX();
            this.labelXPerformanceFields = new DevComponents.DotNetBar.LabelX();
            this.styleManager1 = new DevComponents.DotNetBar.StyleManager(this.components);
            this.groupPanelMain.SuspendLayout();
            this.groupPanelOutperformmanceSelection.SuspendLayout();
            this.groupPanelDisplayOrder.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupPanelMain
            // 
            this.groupPanelMain.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelMain.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelMain.Controls.Add(this.groupPanelOutperformmanceSelection);
            this.groupPanelMain.Controls.Add(this.groupPanelDisplayOrder);
            this.groupPanelMain.Controls.Add(this.buttonAddToOutput);
            this.groupPanelMain.Controls.Add(this.buttonMoveSourceDown);
            this.groupPanelMain.Controls.Add(this.buttonMoveSourceUp);
            this.groupPanelMain.Controls.Add(this.buttonRemoveFromOutput);
            this.groupPanelMain.Controls.Add(this.listViewExSource);
            this.groupPanelMain.Controls.Add(this.listViewExPerformance1);
            this.groupPanelMain.Controls.Add(this.labelX1);
            this.groupPanelMain.Controls.Add(this.labelXFilesSelected);
            this.groupPanelMain.Controls.Add(this.labelXPerformanceFields);
            this.groupPanelMain.Location = new System.Drawing.Point(0, 0);
            this.groupPanelMain.Name = "groupPanelMain";
            this.groupPanelMain.Size = new System.Drawing.Size(693, 380);
            // 
            // 
            // 
            this.groupPanelMain.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelMain.Style.BackColorGradientAngle = 90;
            this.groupPanelMain.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelMain.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMain.Style.BorderBottomWidth = 1;
            this.groupPanelMain.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelMain.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMain.Style.BorderLeftWidth = 1;
            this.groupPanelMain.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMain.Style.BorderRightWidth = 1;
            this.groupPanelMain.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelMain.Style.BorderTopWidth = 1;
            this.groupPanelMain.Style.Class = "";
            this.groupPanelMain.Style.CornerDiameter = 4;
            this.groupPanelMain.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelMain.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelMain.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelMain.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.groupPanelMain.StyleMouseDown.Class = "";
            this.groupPanelMain.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.groupPanelMain.StyleMouseOver.Class = "";
            this.groupPanelMain.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelMain.TabIndex = 0;
            // 
            // groupPanelOutperformmanceSelection
            // 
            this.groupPanelOutperformmanceSelection.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.groupPanelOutperformmanceSelection.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelOutperformmanceSelection.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelOutperformmanceSelection.Controls.Add(this.ButtonOutperformanceAdd);
            this.groupPanelOutperformmanceSelection.Controls.Add(this.ButtonOutperformanceRemove);
            this.groupPanelOutperformmanceSelection.Controls.Add(this.ButtonOutperformanceDown);
            this.groupPanelOutperformmanceSelection.Controls.Add(this.ButtonOutperformanceUp);
            this.groupPanelOutperformmanceSelection.Location = new System.Drawing.Point(419, 324);
            this.groupPanelOutperformmanceSelection.Name = "groupPanelOutperformmanceSelection";
            this.groupPanelOutperformmanceSelection.Size = new System.Drawing.Size(268, 47);
            // 
            // 
            // 
            this.groupPanelOutperformmanceSelection.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelOutperformmanceSelection.Style.BackColorGradientAngle = 90;
            this.groupPanelOutperformmanceSelection.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelOutperformmanceSelection.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOutperformmanceSelection.Style.BorderBottomWidth = 1;
            this.groupPanelOutperformmanceSelection.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelOutperformmanceSelection.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOutperformmanceSelection.Style.BorderLeftWidth = 1;
            this.groupPanelOutperformmanceSelection.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOutperformmanceSelection.Style.BorderRightWidth = 1;
            this.groupPanelOutperformmanceSelection.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelOutperformmanceSelection.Style.BorderTopWidth = 1;
            this.groupPanelOutperformmanceSelection.Style.Class = "";
            this.groupPanelOutperformmanceSelection.Style.CornerDiameter = 4;
            this.groupPanelOutperformmanceSelection.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelOutperformmanceSelection.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelOutperformmanceSelection.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelOutperformmanceSelection.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.groupPanelOutperformmanceSelection.StyleMouseDown.Class = "";
            this.groupPanelOutperformmanceSelection.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.groupPanelOutperformmanceSelection.StyleMouseOver.Class = "";
            this.groupPanelOutperformmanceSelection.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelOutperformmanceSelection.TabIndex = 16;
            this.groupPanelOutperformmanceSelection.Text = "Outperformance selection";
            // 
            // ButtonOutperformanceAdd
            // 
            this.ButtonOutperformanceAdd.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonOutperformanceAdd.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonOutperformanceAdd.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOutperformanceAdd.Image")));
            this.ButtonOutperformanceAdd.ImageFixedSize = new System.Drawing.Size(40, 32);
            this.ButtonOutperformanceAdd.Location = new System.Drawing.Point(17, 3);
            this.ButtonOutperformanceAdd.Name = "ButtonOutperformanceAdd";
            this.ButtonOutperformanceAdd.Size = new System.Drawing.Size(40, 20);
            this.ButtonOutperformanceAdd.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.ButtonOutperformanceAdd.TabIndex = 0;
            this.ButtonOutperformanceAdd.Tooltip = "Move to top";
            this.ButtonOutperformanceAdd.Click += new System.EventHandler(this.ButtonOutperformanceAdd_Click);
            // 
            // ButtonOutperformanceRemove
            // 
            this.ButtonOutperformanceRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonOutperformanceRemove.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonOutperformanceRemove.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOutperformanceRemove.Image")));
            this.ButtonOutperformanceRemove.ImageFixedSize = new System.Drawing.Size(40, 32);
            this.ButtonOutperformanceRemove.Location = new System.Drawing.Point(65, 3);
            this.ButtonOutperformanceRemove.Name = "ButtonOutperformanceRemove";
            this.ButtonOutperformanceRemove.Size = new System.Drawing.Size(40, 20);
            this.ButtonOutperformanceRemove.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.ButtonOutperformanceRemove.TabIndex = 1;
            this.ButtonOutperformanceRemove.Tooltip = "Move up";
            this.ButtonOutperformanceRemove.Click += new System.EventHandler(this.ButtonOutperformanceRemove_Click);
            // 
            // ButtonOutperformanceDown
            // 
            this.ButtonOutperformanceDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonOutperformanceDown.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonOutperformanceDown.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOutperformanceDown.Image")));
            this.ButtonOutperformanceDown.ImageFixedSize = new System.Drawing.Size(40, 32);
            this.ButtonOutperformanceDown.Location = new System.Drawing.Point(209, 3);
            this.ButtonOutperformanceDown.Name = "ButtonOutperformanceDown";
            this.ButtonOutperformanceDown.Size = new System.Drawing.Size(40, 20);
            this.ButtonOutperformanceDown.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.ButtonOutperformanceDown.TabIndex = 3;
            this.ButtonOutperformanceDown.Tooltip = "Move to bottom";
            this.ButtonOutperformanceDown.Click += new System.EventHandler(this.ButtonOutperformanceDown_Click);
            // 
            // ButtonOutperformanceUp
            // 
            this.ButtonOutperformanceUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.ButtonOutperformanceUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.ButtonOutperformanceUp.Image = ((System.Drawing.Image)(resources.GetObject("ButtonOutperformanceUp.Image")));
            this.ButtonOutperformanceUp.ImageFixedSize = new System.Drawing.Size(40, 32);
            this.ButtonOutperformanceUp.Location = new System.Drawing.Point(161, 3);
            this.ButtonOutperformanceUp.Name = "ButtonOutperformanceUp";
            this.ButtonOutperformanceUp.Size = new System.Drawing.Size(40, 20);
            this.ButtonOutperformanceUp.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.ButtonOutperformanceUp.TabIndex = 2;
            this.ButtonOutperformanceUp.Tooltip = "Move down";
            this.ButtonOutperformanceUp.Click += new System.EventHandler(this.ButtonOutperformanceUp_Click);
            // 
            // groupPanelDisplayOrder
            // 
            this.groupPanelDisplayOrder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            this.groupPanelDisplayOrder.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanelDisplayOrder.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanelDisplayOrder.Controls.Add(this.checkBoxSortable);
            this.groupPanelDisplayOrder.Controls.Add(this.checkBoxOutput);
            this.groupPanelDisplayOrder.Controls.Add(this.checkBoxSetAll);
            this.groupPanelDisplayOrder.Location = new System.Drawing.Point(0, 321);
            this.groupPanelDisplayOrder.Name = "groupPanelDisplayOrder";
            this.groupPanelDisplayOrder.Size = new System.Drawing.Size(329, 50);
            // 
            // 
            // 
            this.groupPanelDisplayOrder.Style.BackColor2SchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanelDisplayOrder.Style.BackColorGradientAngle = 90;
            this.groupPanelDisplayOrder.Style.BackColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanelDisplayOrder.Style.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDisplayOrder.Style.BorderBottomWidth = 1;
            this.groupPanelDisplayOrder.Style.BorderColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanelDisplayOrder.Style.BorderLeft = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDisplayOrder.Style.BorderLeftWidth = 1;
            this.groupPanelDisplayOrder.Style.BorderRight = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDisplayOrder.Style.BorderRightWidth = 1;
            this.groupPanelDisplayOrder.Style.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Solid;
            this.groupPanelDisplayOrder.Style.BorderTopWidth = 1;
            this.groupPanelDisplayOrder.Style.Class = "";
            this.groupPanelDisplayOrder.Style.CornerDiameter = 4;
            this.groupPanelDisplayOrder.Style.CornerType = DevComponents.DotNetBar.eCornerType.Rounded;
            this.groupPanelDisplayOrder.Style.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
            this.groupPanelDisplayOrder.Style.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanelDisplayOrder.Style.TextLineAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Near;
            // 
            // 
            // 
            this.groupPanelDisplayOrder.StyleMouseDown.Class = "";
            this.groupPanelDisplayOrder.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.groupPanelDisplayOrder.StyleMouseOver.Class = "";
            this.groupPanelDisplayOrder.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.groupPanelDisplayOrder.TabIndex = 15;
            this.groupPanelDisplayOrder.Text = "File ordering";
            // 
            // checkBoxSortable
            // 
            // 
            // 
            // 
            this.checkBoxSortable.BackgroundStyle.Class = "";
            this.checkBoxSortable.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxSortable.Location = new System.Drawing.Point(252, 3);
            this.checkBoxSortable.Name = "checkBoxSortable";
            this.checkBoxSortable.Size = new System.Drawing.Size(68, 23);
            this.checkBoxSortable.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.checkBoxSortable.TabIndex = 2;
            this.checkBoxSortable.Text = "Sort by name";
            this.checkBoxSortable.Click += new System.EventHandler(this.CheckBoxSortable_Click);
            // 
            // checkBoxOutput
            // 
            // 
            // 
            // 
            this.checkBoxOutput.BackgroundStyle.Class = "";
            this.checkBoxOutput.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxOutput.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxOutput.Location = new System.Drawing.Point(136, 3);
            this.checkBoxOutput.Name = "checkBoxOutput";
            this.checkBoxOutput.Size = new System.Drawing.Size(66, 23);
            this.checkBoxOutput.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.checkBoxOutput.TabIndex = 1;
            this.checkBoxOutput.Text = "Order output file";
            // 
            // checkBoxSetAll
            // 
            // 
            // 
            // 
            this.checkBoxSetAll.BackgroundStyle.Class = "";
            this.checkBoxSetAll.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxSetAll.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            this.checkBoxSetAll.Checked = true;
            this.checkBoxSetAll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxSetAll.CheckValue = "Y";
            this.checkBoxSetAll.Location = new System.Drawing.Point(20, 3);
            this.checkBoxSetAll.Name = "checkBoxSetAll";
            this.checkBoxSetAll.Size = new System.Drawing.Size(66, 23);
            this.checkBoxSetAll.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.checkBoxSetAll.TabIndex = 0;
            this.checkBoxSetAll.Text = "Use all fields";
            // 
            // buttonAddToOutput
            // 
            this.buttonAddToOutput.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAddToOutput.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAddToOutput.Location = new System.Drawing.Point(335, 197);
            this.buttonAddToOutput.Name = "buttonAddToOutput";
            this.buttonAddToOutput.Size = new System.Drawing.Size(75, 23);
            this.buttonAddToOutput.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.buttonAddToOutput.TabIndex = 14;
            this.buttonAddToOutput.Text = "Add Field  >>";
            this.buttonAddToOutput.Tooltip = "Include this column in export";
            this.buttonAddToOutput.Click += new System.EventHandler(this.ButtonAddToOutput_Click);
            // 
            // buttonMoveSourceDown
            // 
            this.buttonMoveSourceDown.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonMoveSourceDown.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonMoveSourceDown.Location = new System.Drawing.Point(335, 168);
            this.buttonMoveSourceDown.Name = "buttonMoveSourceDown";
            this.buttonMoveSourceDown.Size = new System.Drawing.Size(75, 23);
            this.buttonMoveSourceDown.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.buttonMoveSourceDown.TabIndex = 13;
            this.buttonMoveSourceDown.Text = "Move Down";
            this.buttonMoveSourceDown.Tooltip = "Move this column down in this file";
            this.buttonMoveSourceDown.Click += new System.EventHandler(this.ButtonMoveSourceDown_Click);
            // 
            // buttonMoveSourceUp
            // 
            this.buttonMoveSourceUp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonMoveSourceUp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonMoveSourceUp.Location = new System.Drawing.Point(335, 115);
            this.buttonMoveSourceUp.Name = "buttonMoveSourceUp";
            this.buttonMoveSourceUp.Size = new System.Drawing.Size(75, 23);
            this.buttonMoveSourceUp.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.buttonMoveSourceUp.TabIndex = 12;
            this.buttonMoveSourceUp.Text = "Move Up";
            this.buttonMoveSourceUp.Tooltip = "Move this column up in this file";
            this.buttonMoveSourceUp.Click += new System.EventHandler(this.ButtonMoveSourceUp_Click);
            // 
            // buttonRemoveFromOutput
            // 
            this.buttonRemoveFromOutput.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRemoveFromOutput.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonRemoveFromOutput.Location = new System.Drawing.Point(335, 86);
            this.buttonRemoveFromOutput.Name = "buttonRemoveFromOutput";
            this.buttonRemoveFromOutput.Size = new System.Drawing.Size(75, 23);
            this.buttonRemoveFromOutput.Style = DevComponents.DotNetBar.eDotNetBarStyle.Metro;
            this.buttonRemoveFromOutput.TabIndex = 11;
            this.buttonRemoveFromOutput.Text = "<<  Remove";
            this.buttonRemoveFromOutput.Tooltip = "Remove this column from the export";
            this.buttonRemoveFromOutput.Click += new System.EventHandler(this.ButtonRemoveFromOutput_Click);
            // 
            // listViewExSource
            // 
            // 
            // 
            // 
            this.listViewExSource.Border.Class = "ListViewBorder";
            this.listViewExSource.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listViewExSource.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSourceField,
            this.columnHeaderSourceType,
            this.columnHeaderSourceLength});
            this.listViewExSource.FullRowSelect = true;
            this.listViewExSource.Location = new System.Drawing.Point(416, 77);
            this.listViewExSource.Name = "listViewExSource";
            this.listViewExSource.Size = new System.Drawing.Size(268, 238);
            this.listViewExSource.TabIndex = 10;
            this.listViewExSource.UseCompatibleStateImageBehavior = false;
            this.listViewExSource.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderSourceField
            // 
            this.columnHeaderSourceField.Text = "Field";
            this.columnHeaderSourceField.Width = 85;
            // 
            // columnHeaderSourceType
            // 
            this.columnHeaderSourceType.Text = "Type";
            this.columnHeaderSourceType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderSourceType.Width = 40;
            // 
            // columnHeaderSourceLength
            // 
            this.columnHeaderSourceLength.Text = "Length";
            this.columnHeaderSourceLength.Width = 120;
            // 
            // listViewExPerformance1
            // 
            // 
            // 
            // 
            this.listViewExPerformance1.Border.Class = "ListViewBorder";
            this.listViewExPerformance1.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.listViewExPerformance1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderDNBField,
            this.columnHeaderDNBType,
            this.columnHeaderDNBLength});
            this.listViewExPerformance1.FullRowSelect = true;
            this.listViewExPerformance1.Location = new System.Drawing.Point(0, 77);
            this.listViewExPerformance1.Name = "listViewExPerformance1";
            this.listViewExPerformance1.Size = new System.Drawing.Size(329, 238);
            this.listViewExPerformance1.TabIndex = 9;
            this.listViewExPerformance1.UseCompatibleStateImageBehavior = false;
            this.listViewExPerformance1.View = System.Windows.Forms.View.Details;
            // 
            // columnHeaderDNBField
            // 
            this.columnHeaderDNBField.Text = "Field";
            this.columnHeaderDNBField.Width = 85;
            // 
            // columnHeaderDNBType
            // 
            this.columnHeaderDNBType.Text = "Type";
            this.columnHeaderDNBType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.columnHeaderDNBType.Width = 40;
            // 
            // columnHeaderDNBLength
            // 
            this.columnHeaderDNBLength.Text = "Length";
            this.columnHeaderDNBLength.Width = 186;
            // 
            // labelX1
            // 
            this.labelX1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.Class = "";
            this.labelX1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Location = new System.Drawing.Point(416, 48);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new System.Drawing.Size(265, 23);
            this.labelX1.TabIndex = 4;
            this.labelX1.Text = "Output fields";
            this.labelX1.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelXFilesSelected
            // 
            this.labelXFilesSelected.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(252)))), ((int)(((byte)(252)))), ((int)(((byte)(252)))));
            // 
            // 
            // 
            this.labelXFilesSelected.BackgroundStyle.Class = "";
            this.labelXFilesSelected.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelXFilesSelected.Location = new System.Drawing.Point(0, 47);
            this.labelXFilesSelected.Name = "labelXFilesSelected";
            this.labelXFilesSelected.Size = new System.Drawing.Size(290, 23);
            this.labelXFilesSelected.TabIndex = 3;
            this.labelXFilesSelected.Text = "Available fields";
            this.labelXFilesSelected.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // labelXPerformanceFields
            // 
            this.labelXPerformanceFields.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            // 
            // 
            // 
            this.labelXPerformanceFields.BackgroundStyle.Class = "";
            this.labelXPerformanceFields.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.labelXPerformanceFields.Dock = System.Windows.Forms.DockStyle.Top;
            this.labelXPerformanceFields.Location = new System.Drawing.Point(0, 0);
            this.labelXPerformanceFields.Name = "labelXPerformanceFields";
            this.labelXPerformanceFields.Size = new System.Drawing.Size(687, 41);
            this.labelXPerformanceFields.TabIndex = 1;
            this.labelXPerformanceFields.Text = "Legacy sorted fields";
            this.labelXPerformanceFields.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // styleManager1
            // 
            this.styleManager1.ManagerStyle = DevComponents.DotNetBar.eStyle.Windows7Blue;
            this.styleManager1.MetroColorParameters = new DevComponents.DotNetBar.Metro.ColorTables.MetroColorGeneratorParameters(System.Drawing.Color.White, System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(163)))), ((int)(((byte)(26))))));
            // 
            // FieldSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupPanelMain);
            this.Name = "FieldSelector";
            this.Size = new System.Drawing.Size(693, 380);
            this.groupPanelMain.ResumeLayout(false);
            this.groupPanelOutperformmanceSelection.ResumeLayout(false);
            this.groupPanelDisplayOrder.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private SydaVan.IO.Columns.LegacyFields.TransferList outputSourceFields;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelMain;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelDisplayOrder;
        private DevComponents.DotNetBar.LabelX labelXPerformanceFields;
        private DevComponents.DotNetBar.LabelX labelX1;
        private DevComponents.DotNetBar.LabelX labelXFilesSelected;
        private DevComponents.DotNetBar.Controls.ListViewEx listViewExSource;
        private System.Windows.Forms.ColumnHeader columnHeaderSourceField;
        private System.Windows.Forms.ColumnHeader columnHeaderSourceType;
        private System.Windows.Forms.ColumnHeader columnHeaderSourceLength;
        private DevComponents.DotNetBar.Controls.ListViewEx listViewExPerformance1;
        private System.Windows.Forms.ColumnHeader columnHeaderDNBField;
        private System.Windows.Forms.ColumnHeader columnHeaderDNBType;
        private System.Windows.Forms.ColumnHeader columnHeaderDNBLength;
        private DevComponents.DotNetBar.StyleManager styleManager1;
        private DevComponents.DotNetBar.ButtonX buttonAddToOutput;
        private DevComponents.DotNetBar.ButtonX buttonMoveSourceDown;
        private DevComponents.DotNetBar.ButtonX buttonMoveSourceUp;
        private DevComponents.DotNetBar.ButtonX buttonRemoveFromOutput;
        private DevComponents.DotNetBar.Controls.GroupPanel groupPanelOutperformmanceSelection;
        private DevComponents.DotNetBar.ButtonX ButtonOutperformanceAdd;
        private DevComponents.DotNetBar.ButtonX ButtonOutperformanceRemove;
        private DevComponents.DotNetBar.ButtonX ButtonOutperformanceDown;
        private DevComponents.DotNetBar.ButtonX ButtonOutperformanceUp;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSortable;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxSetAll;
        private DevComponents.DotNetBar.Controls.CheckBoxX checkBoxOutput;
    }
}
