// Stand-in for DevComponents DotNetBar (DevComponents.DotNetBar, DevComponents.DotNetBar.Controls), which no package
// serves: the controls, enums and styles the updater files call, each derived from the matching WinForms control.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public enum eButtonColor { BlueWithBackground, OrangeWithBackground }

    public enum eDotNetBarStyle { Office2010, Metro, StyleManagerControlled }

    public enum eCornerType { Square }

    public enum eProgressBarItemColor { Normal }

    /// <summary>Background style of a DotNetBar control; it only keeps its values.</summary>
    public class ElementStyle
    {
        public Color BackColor { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
    }

    public class Office2007Form : Form
    {
    }

    public class ButtonX : Button
    {
        public eButtonColor ColorTable { get; set; }
        public eDotNetBarStyle Style { get; set; }
    }
}

namespace DevComponents.DotNetBar.Controls
{
    public class CheckBoxX : CheckBox
    {
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eDotNetBarStyle Style { get; set; }
    }

    public class DataGridViewX : DataGridView
    {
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
