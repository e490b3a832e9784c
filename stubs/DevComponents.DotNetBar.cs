// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar, DevComponents.DotNetBar.Controls), which no package
// serves: the controls, enums and styles the updater and main-window files call, each derived from the matching
// WinForms control. Styles only keep their values.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { BlueWithBackground, OrangeWithBackground, Orange }

    public enum eDotNetBarStyle { Office2010, Metro, StyleManagerControlled, Office2007, OfficeXP }

    public enum eCornerType { Square, Rounded }

    public enum eBarType { Toolbar, StatusBar }

    public enum eCheckBoxStyle { CheckBox, RadioButton }

    public enum eCircularProgressType { Line, Dot }

    public enum eColorSchemePart
    {
        None, BarBackground, ItemCheckedBackground, ItemPressedBackground, ItemPressedBackground2, ItemText,
        PanelBackground, PanelBackground2, PanelBorder, PanelText
    }

    public enum eItemAlignment { Near, Far }

    public enum ePopupSide { Default, Top }

    public enum eSplitterStyle { Office2007 }

    public enum eStyle { Windows7Blue }

    public enum eStyleBorderType { None, Solid, Etched }

    public enum eStyleTextAlignment { Near, Center, Far }

    public enum eStyleTextTrimming { None, Word }

    public enum eSuperTabStyle { Office2007, VisualStudio2008Document }

    public enum eTabStripAlignment { Top, Left }

    public enum eWizardFormAcceptButton { None, FinishAndNext }

    public enum eProgressBarItemColor { Normal }

    /// <summary>Background style of a DotNetBar control; it only keeps its values.</summary>
    public class ElementStyle
    {
        public string Name { get; set; }
        public Color BackColor { get; set; }
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public int BackColorGradientAngle { get; set; }
        public eStyleBorderType BorderBottom { get; set; }
        public int BorderBottomWidth { get; set; }
        public eStyleBorderType BorderLeft { get; set; }
        public int BorderLeftWidth { get; set; }
        public eStyleBorderType BorderRight { get; set; }
        public int BorderRightWidth { get; set; }
        public eStyleBorderType BorderTop { get; set; }
        public int BorderTopWidth { get; set; }
        public Color BorderColor { get; set; }
        public Color BorderTopColor { get; set; }
        public eColorSchemePart BorderColorSchemePart { get; set; }
        public string Class { get; set; }
        public int CornerDiameter { get; set; }
        public eCornerType CornerType { get; set; }
        public eStyleTextAlignment TextAlignment { get; set; }
        public eStyleTextAlignment TextLineAlignment { get; set; }
        public Color TextColor { get; set; }
        public eColorSchemePart TextColorSchemePart { get; set; }
        public eStyleTextTrimming TextTrimming { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
    }

    public class Office2007Form : Form
    {
    }

    /// <summary>A command a button runs: clicking the button raises Executed.</summary>
    public class Command : Component
    {
        public Command() { }

        public Command(IContainer container)
        {
            container.Add(this);
        }

        public event EventHandler Executed;

        public string Name { get; set; }

        public void Execute(object source) => Executed?.Invoke(source, EventArgs.Empty);
    }

    /// <summary>A button; with AutoCheckOnClick a click toggles Checked; a click runs its Command.</summary>
    public class ButtonX : Button
    {
        public Command Command { get; set; }

        private bool isChecked;

        public event EventHandler CheckedChanged;

        public bool AutoCheckOnClick { get; set; }

        public bool Checked
        {
            get { return isChecked; }
            set
            {
                if (isChecked == value)
                    return;
                isChecked = value;
                CheckedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (AutoCheckOnClick)
                Checked = !Checked;
            base.OnClick(e);
            Command?.Execute(this);
        }

        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public Size ImageFixedSize { get; set; }
        public ePopupSide PopupSide { get; set; }
        public bool ShowSubItems { get; set; }
        public string Tooltip { get; set; }
    }

    public class LabelX : Label
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public StringAlignment TextAlignment { get; set; }
        public bool WordWrap { get; set; }
    }

    /// <summary>An item of a bar or menu: a component with a text and a click.</summary>
    public class BaseItem : Component
    {
        public string Name { get; set; }
        public virtual string Text { get; set; }
        public bool GlobalItem { get; set; }
        public eItemAlignment ItemAlignment { get; set; }
        public List<BaseItem> SubItems { get; } = new List<BaseItem>();
        public event EventHandler Click;

        public void RaiseClick() => Click?.Invoke(this, EventArgs.Empty);
    }

    public class ButtonItem : BaseItem
    {
        public Size FixedSize { get; set; }
    }

    /// <summary>A status or tool bar: its items are shown as link labels docked to the bottom.</summary>
    public class Bar : FlowLayoutPanel, ISupportInitialize
    {
        public List<BaseItem> Items { get; } = new List<BaseItem>();
        public eBarType BarType { get; set; }
        public bool AntiAlias { get; set; }
        public bool IsMaximized { get; set; }
        public bool Stretch { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public void BeginInit() { }

        public void EndInit()
        {
            foreach (BaseItem item in Items)
            {
                var link = new LinkLabel { Text = item.Text, AutoSize = true, Name = item.Name };
                BaseItem current = item;
                link.LinkClicked += (s, e) => current.RaiseClick();
                Controls.Add(link);
            }
        }
    }

    /// <summary>A tab of a SuperTabControl; its page is the attached panel.</summary>
    public class SuperTabItem : BaseItem
    {
        public Control AttachedControl { get; set; }
    }

    /// <summary>The page of a SuperTabItem.</summary>
    public class SuperTabControlPanel : TabPage
    {
        public SuperTabItem TabItem { get; set; }
    }

    public class SuperTabStripSelectedTabChangingEventArgs : CancelEventArgs
    {
        public SuperTabStripSelectedTabChangingEventArgs(BaseItem oldValue, BaseItem newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public BaseItem OldValue { get; }
        public BaseItem NewValue { get; }
    }

    /// <summary>Close and menu boxes of a tab strip (kept, not drawn).</summary>
    public class SuperTabControlBox : BaseItem
    {
        public BaseItem CloseBox { get; } = new BaseItem();
        public BaseItem MenuBox { get; } = new BaseItem();
    }

    /// <summary>
    /// Tab control whose tabs are SuperTabItems; each item's attached panel is its page, shown in the order of Tabs.
    /// Selecting a tab raises SelectedTabChanging first; a cancelled change keeps the current tab.
    /// </summary>
    public class SuperTabControl : TabControl, ISupportInitialize
    {
        private bool syncing;

        public SuperTabControl()
        {
            Tabs = new SuperTabItemCollection(this);
        }

        public event EventHandler<SuperTabStripSelectedTabChangingEventArgs> SelectedTabChanging;

        public SuperTabItemCollection Tabs { get; }
        public SuperTabControlBox ControlBox { get; } = new SuperTabControlBox();
        public bool ReorderTabsEnabled { get; set; }
        public eTabStripAlignment TabAlignment { get; set; }
        public eSuperTabStyle TabStyle { get; set; }
        public Font TabFont { get => Font; set => Font = value; }
        public Font SelectedTabFont { get; set; }

        public SuperTabItem SelectedTab
        {
            get { return SelectedIndex < 0 || SelectedIndex >= Tabs.Count ? null : Tabs[SelectedIndex]; }
            set { SelectedTabIndex = Tabs.IndexOf(value); }
        }

        public int SelectedTabIndex
        {
            get { return SelectedIndex; }
            set { SelectedIndex = value; }
        }

        public void BeginInit() { }

        public void EndInit() => Sync();

        internal void Sync()
        {
            syncing = true;
            try
            {
                TabPages.Clear();
                foreach (SuperTabItem item in Tabs)
                {
                    var page = item.AttachedControl as TabPage;
                    if (page == null)
                    {
                        page = new TabPage();
                        if (item.AttachedControl != null)
                        {
                            item.AttachedControl.Dock = DockStyle.Fill;
                            page.Controls.Add(item.AttachedControl);
                        }
                    }
                    page.Text = item.Text;
                    TabPages.Add(page);
                }
            }
            finally
            {
                syncing = false;
            }
        }

        protected override void OnSelecting(TabControlCancelEventArgs e)
        {
            base.OnSelecting(e);
            if (syncing || e.Cancel || e.Action != TabControlAction.Selecting)
                return;
            var args = new SuperTabStripSelectedTabChangingEventArgs(SelectedTab, e.TabPageIndex < 0 ? null : Tabs[e.TabPageIndex]);
            SelectedTabChanging?.Invoke(this, args);
            e.Cancel = args.Cancel;
        }
    }

    public class SuperTabItemCollection : Collection<SuperTabItem>
    {
        private readonly SuperTabControl owner;

        internal SuperTabItemCollection(SuperTabControl owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// Neither this nor Add rebuilds the pages; only EndInit and a removal do. So tabs added
        /// afterwards stay hidden here, whereas the DotNetBar control shows a tab once it is added.
        /// </summary>
        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                Items.Add((SuperTabItem)item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            owner.Sync();
        }
    }

    public class ExpandedChangeEventArgs : EventArgs
    {
        public ExpandedChangeEventArgs(bool newExpandedValue)
        {
            NewExpandedValue = newExpandedValue;
        }

        public bool NewExpandedValue { get; }
    }

    public delegate void ExpandChangeEventHandler(object sender, ExpandedChangeEventArgs e);

    /// <summary>A splitter that can collapse the control it is bound to; a double click toggles it.</summary>
    public class ExpandableSplitter : Splitter
    {
        private bool expanded = true;

        public event ExpandChangeEventHandler ExpandedChanged;

        public Control ExpandableControl { get; set; }
        public bool Expandable { get; set; } = true;
        public Color BackColor2 { get; set; }
        public eColorSchemePart BackColor2SchemePart { get; set; }
        public eColorSchemePart BackColorSchemePart { get; set; }
        public Color ExpandFillColor { get; set; }
        public eColorSchemePart ExpandFillColorSchemePart { get; set; }
        public Color ExpandLineColor { get; set; }
        public eColorSchemePart ExpandLineColorSchemePart { get; set; }
        public Color GripDarkColor { get; set; }
        public eColorSchemePart GripDarkColorSchemePart { get; set; }
        public Color GripLightColor { get; set; }
        public eColorSchemePart GripLightColorSchemePart { get; set; }
        public Color HotBackColor { get; set; }
        public Color HotBackColor2 { get; set; }
        public eColorSchemePart HotBackColor2SchemePart { get; set; }
        public eColorSchemePart HotBackColorSchemePart { get; set; }
        public Color HotExpandFillColor { get; set; }
        public eColorSchemePart HotExpandFillColorSchemePart { get; set; }
        public Color HotExpandLineColor { get; set; }
        public eColorSchemePart HotExpandLineColorSchemePart { get; set; }
        public Color HotGripDarkColor { get; set; }
        public eColorSchemePart HotGripDarkColorSchemePart { get; set; }
        public Color HotGripLightColor { get; set; }
        public eColorSchemePart HotGripLightColorSchemePart { get; set; }
        public eSplitterStyle Style { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value)
                    return;
                expanded = value;
                if (ExpandableControl != null)
                    ExpandableControl.Visible = value;
                ExpandedChanged?.Invoke(this, new ExpandedChangeEventArgs(value));
            }
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            Expanded = !Expanded;
        }
    }

    public static class MessageBoxEx
    {
        public static DialogResult Show(string text) => MessageBox.Show(text);

        public static DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) =>
            MessageBox.Show(text, caption, buttons, icon);
    }

    /// <summary>Property grid; PropertyChanged and PropertyValueChanged follow the grid's value changes.</summary>
    public class AdvPropertyGrid : PropertyGrid, ISupportInitialize
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public new event PropertyChangedEventHandler PropertyValueChanged;

        public Color GridLinesColor
        {
            get { return LineColor; }
            set { LineColor = value; }
        }

        public void BeginInit() { }

        public void EndInit() { }

        protected override void OnPropertyValueChanged(PropertyValueChangedEventArgs e)
        {
            base.OnPropertyValueChanged(e);
            var args = new PropertyChangedEventArgs(e.ChangedItem?.Label);
            PropertyChanged?.Invoke(this, args);
            PropertyValueChanged?.Invoke(this, args);
        }
    }

    /// <summary>Applies a colour style to the application's DotNetBar controls (kept, not drawn).</summary>
    public class StyleManager : Component
    {
        public StyleManager() { }

        public StyleManager(IContainer container)
        {
            container.Add(this);
        }

        public eStyle ManagerStyle { get; set; }
        public Metro.ColorTables.MetroColorGeneratorParameters MetroColorParameters { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    /// <summary>
    /// A check box; in RadioButton style a click checks it and unchecks the other radio-style boxes beside it.
    /// CheckValue "Y" (or true) checks it and "N" (or false) unchecks it; another value leaves it as it is.
    /// </summary>
    public class CheckBoxX : CheckBox
    {
        private eCheckBoxStyle checkBoxStyle;

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }

        public eCheckBoxStyle CheckBoxStyle
        {
            get { return checkBoxStyle; }
            set
            {
                checkBoxStyle = value;
                AutoCheck = value != eCheckBoxStyle.RadioButton;
            }
        }

        public object CheckValue
        {
            get { return Checked ? "Y" : "N"; }
            set
            {
                if (Equals(value, "Y") || Equals(value, true))
                    Checked = true;
                else if (Equals(value, "N") || Equals(value, false))
                    Checked = false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton)
                Checked = true;
            base.OnClick(e);
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (checkBoxStyle == eCheckBoxStyle.RadioButton && Checked && Parent != null)
            {
                foreach (Control sibling in Parent.Controls)
                {
                    var box = sibling as CheckBoxX;
                    if (box != null && box != this && box.checkBoxStyle == eCheckBoxStyle.RadioButton)
                        box.Checked = false;
                }
            }
            base.OnCheckedChanged(e);
        }
    }

    public class TextBoxX : TextBox
    {
        public ElementStyle Border { get; } = new ElementStyle();
        public bool PreventEnterBeep { get; set; }
        public string WatermarkText { get; set; }
    }

    /// <summary>A panel with a caption and a style.</summary>
    public class GroupPanel : Panel
    {
        public Color CanvasColor { get; set; }
        public eDotNetBarStyle ColorSchemeStyle { get; set; }
        public Color DisabledBackColor { get; set; }
        public bool DrawTitleBox { get; set; }
        public ElementStyle Style { get; } = new ElementStyle();
        public ElementStyle StyleMouseDown { get; } = new ElementStyle();
        public ElementStyle StyleMouseOver { get; } = new ElementStyle();

        [Browsable(true)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; }
        }
    }

    public class ListViewEx : ListView
    {
        public ElementStyle Border { get; } = new ElementStyle();
    }

    /// <summary>A combo box (its tree drop-down and its node events are not offered).</summary>
    public class ComboBoxEx : ComboBox
    {
        public event DevComponents.AdvTree.AdvTreeNodeCancelEventHandler BeforeNodeSelect;

        public eDotNetBarStyle Style { get; set; }
        public string DropDownColumns { get; set; }
        public string DropDownColumnsHeaders { get; set; }
    }

    /// <summary>Busy indicator: a circle filled to Value percent, with the value as text.</summary>
    public class CircularProgress : Control
    {
        private int value;

        public CircularProgress()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        /// <summary>
        /// IsRunning is only kept in this stub; the DotNetBar control animates while it is true.
        /// </summary>
        public bool IsRunning { get; set; }
        public Color PieBorderDark { get; set; }
        public Color PieBorderLight { get; set; }
        public eCircularProgressType ProgressBarType { get; set; }
        public Color ProgressColor { get; set; } = Color.Green;
        public string ProgressText { get; set; }
        public Color ProgressTextColor { get; set; }
        public string ProgressTextFormat { get; set; } = "{0}%";
        public bool ProgressTextVisible { get; set; }
        public Color SpokeBorderDark { get; set; }
        public eDotNetBarStyle Style { get; set; }

        public int Value
        {
            get { return value; }
            set
            {
                this.value = Math.Max(0, Math.Min(100, value));
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var bounds = new Rectangle(1, 1, Math.Min(Width, Height) - 3, Math.Min(Width, Height) - 3);
            if (bounds.Width <= 0)
                return;
            using (var brush = new SolidBrush(ProgressColor))
                e.Graphics.FillPie(brush, bounds, -90, 360f * value / 100);
            if (ProgressTextVisible)
                TextRenderer.DrawText(e.Graphics, string.Format(ProgressTextFormat, value), Font, bounds, ProgressTextColor);
        }
    }

    public class DataGridViewX : DataGridView
    {
        public bool HighlightSelectedColumnHeaders { get; set; }
    }

    public class DataGridViewButtonXColumn : DataGridViewButtonColumn
    {
        public Image Image { get; set; }
        public Size ImageFixedSize { get; set; }
    }

    public class DataGridViewLabelXColumn : DataGridViewTextBoxColumn
    {
        public bool UseMnemonic { get; set; }
    }

    public class DataGridViewIntegerInputColumn : DataGridViewTextBoxColumn
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    /// <summary>The drop-down calendar of a date column (kept, not drawn).</summary>
    public class MonthCalendarAdv
    {
        public DateTime[] AnnuallyMarkedDates { get; set; }
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public Size CalendarDimensions { get; set; }
        public ElementStyle CommandsBackgroundStyle { get; } = new ElementStyle();
        public DateTime DisplayMonth { get; set; }
        public DayOfWeek FirstDayOfWeek { get; set; }
        public DateTime[] MarkedDates { get; set; }
        public DateTime[] MonthlyMarkedDates { get; set; }
        public ElementStyle NavigationBackgroundStyle { get; } = new ElementStyle();
        public DayOfWeek[] WeeklyMarkedDays { get; set; }
    }

    public class DataGridViewDateTimeInputColumn : DataGridViewTextBoxColumn
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public DevComponents.Editors.eHorizontalAlignment InputHorizontalAlignment { get; set; }
        public MonthCalendarAdv MonthCalendar { get; } = new MonthCalendarAdv();
    }

    public class RichTextBoxEx : RichTextBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
    }

    public class BeforeCellPaintEventArgs : EventArgs
    {
        public BeforeCellPaintEventArgs(int rowIndex, int columnIndex)
        {
            RowIndex = rowIndex;
            ColumnIndex = columnIndex;
        }

        public int RowIndex { get; }
        public int ColumnIndex { get; }
    }

    /// <summary>
    /// A grid column that paints its cell value (0-100) as a progress bar. Before each cell is painted the column
    /// takes the cell's value into Value and raises BeforeCellPaint, so a handler may set Text and ColorTable.
    /// </summary>
    public class DataGridViewProgressBarXColumn : DataGridViewColumn
    {
        public DataGridViewProgressBarXColumn() : base(new DataGridViewProgressBarXCell())
        {
        }

        public event EventHandler<BeforeCellPaintEventArgs> BeforeCellPaint;

        public eProgressBarItemColor ColorTable { get; set; }
        public eProgressBarItemColor ProgressBarColor { get; set; }
        public eDotNetBarStyle Style { get; set; }
        public bool TextVisible { get; set; }
        public int Value { get; set; }
        public string Text { get; set; }

        internal void OnBeforeCellPaint(int rowIndex, int value)
        {
            Value = value;
            Text = "";
            BeforeCellPaint?.Invoke(this, new BeforeCellPaintEventArgs(rowIndex, Index));
        }
    }

    public class DataGridViewProgressBarXCell : DataGridViewTextBoxCell
    {
        protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex,
            DataGridViewElementStates cellState, object value, object formattedValue, string errorText,
            DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle,
            DataGridViewPaintParts paintParts)
        {
            int percent;
            int.TryParse(Convert.ToString(value), out percent);
            percent = Math.Max(0, Math.Min(100, percent));
            var column = OwningColumn as DataGridViewProgressBarXColumn;
            column?.OnBeforeCellPaint(rowIndex, percent);
            base.Paint(graphics, clipBounds, cellBounds, rowIndex, cellState, value, "", errorText, cellStyle,
                advancedBorderStyle, paintParts & ~DataGridViewPaintParts.ContentForeground);
            var bar = new Rectangle(cellBounds.X + 2, cellBounds.Y + 2, (cellBounds.Width - 5) * percent / 100,
                cellBounds.Height - 5);
            if (bar.Width > 0)
                graphics.FillRectangle(Brushes.LightGreen, bar);
            if (column != null && column.TextVisible && !string.IsNullOrEmpty(column.Text))
                TextRenderer.DrawText(graphics, column.Text, cellStyle.Font, cellBounds, cellStyle.ForeColor);
        }
    }
}

namespace DevComponents.DotNetBar.Metro.ColorTables
{
    public class MetroColorGeneratorParameters
    {
        public MetroColorGeneratorParameters(Color canvasColor, Color baseColor)
        {
            CanvasColor = canvasColor;
            BaseColor = baseColor;
        }

        public Color CanvasColor { get; }
        public Color BaseColor { get; }
    }
}
