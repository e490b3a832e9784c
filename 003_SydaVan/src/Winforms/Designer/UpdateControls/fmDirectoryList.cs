/*
 * Shows a fixed-size dialog that lists three file locations in a grid, one row each, with an image
 * column the user clicks to open that file. The second constructor adds the rows first, then calls
 * populateRepository, which sets the column widths, caches the image column in Details and shrinks
 * the grid and form to fit the rows. The cell handlers compare the event's column index against
 * Details to find clicks, tooltips and hover on that column. ViewFile opens an existing file with
 * the shell and otherwise shows a message.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class fmDirectoryList : Office2007Form
    {
        private DataGridViewColumn Details;
        private IContainer components = null;
        private ButtonX buttonX1;
        private DataGridViewX dataGridViewX1;
        private DataGridViewTextBoxColumn ColumnFile;
        private DataGridViewTextBoxColumn ColumnDatabase;
        private DataGridViewImageColumn ColumnDetails;

        public fmDirectoryList()
        {
            InitializeComponent();
        }

        public fmDirectoryList(string xslPath, string pafPath)
        {
            InitializeComponent();

            // Rows are added in this order, so the grid shows them top to bottom this way.
            addNewFile(StringTable.Lookup(129261), xslPath);
            addNewFile(StringTable.Lookup(129252), pafPath);
            addNewFile(StringTable.Lookup(124183), ProgramDirectoryLocator.Locate(Application.StartupPath));
            // Must follow the rows being added, because the grid and form heights come from
            // Rows.Count.
            populateRepository();
        }

        private void buttonX1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        void populateRepository() 
        {
            Size fSize = this.Size;

            dataGridViewX1.Columns[StringTable.Lookup(129272)].Width = 116;
            dataGridViewX1.Columns[StringTable.Lookup(129181)].Width = 398;
            dataGridViewX1.Columns[StringTable.Lookup(129270)].Width = 33;
            // Cached so the cell handlers can find this column by index without a name lookup.
            Details = dataGridViewX1.Columns[StringTable.Lookup(129270)];

            // Fewer than five rows gives 23 pixels per row. For three rows the grid is 69 high,
            // the form 133 and the button Y 78. For two rows it is 46 plus 2, so 48, with a form
            // of 112. Otherwise the designer sizes stay.
            if (dataGridViewX1.Rows.Count < 5)
            {
                dataGridViewX1.Height = dataGridViewX1.Rows.Count * 23;
                if (dataGridViewX1.Rows.Count < 3)
                {
                    dataGridViewX1.Height = dataGridViewX1.Height + 2;
                }
                fSize = new Size(this.Width, dataGridViewX1.Height + 64);

                buttonX1.Location = new System.Drawing.Point(buttonX1.Location.X,fSize.Height-55);
            }
            // Minimum and maximum equal the size, so the form cannot be resized.
            this.Size = fSize;
            this.MinimumSize = fSize;
            this.MaximumSize = fSize;
        }

        void addNewFile(string filename,string databasename) 
        {
            string[] row = { filename,databasename};
            dataGridViewX1.Rows.Add(row);
        }

        void ViewFile(string xslName) 
        {
            // A missing path gets a message box instead of a shell launch.
            if (File.Exists(xslName))
            {
                Process.Start(xslName);
            }
            else 
            {
                MessageBox.Show(string.Format(StringTable.Lookup(129186), xslName, StringTable.Lookup(129039), MessageBoxButtons.OK, MessageBoxIcon.Hand));
            }
        }

        private void DataGridView_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(Details))
            {
                // The clicked row's value, read from the column looked up by name, is passed as
                // the path to open.
                ViewFile(Convert.ToString(dataGridViewX1.Rows[e.RowIndex].Cells[StringTable.Lookup(129065)].Value));
            }   
        }

        private void DataGridView_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing on every change keeps any row from staying highlighted.
            dataGridViewX1.ClearSelection();
        }

        private void DataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(Details))
            {
                DataGridViewCell linkCell = dataGridViewX1.Rows[e.RowIndex].Cells[e.ColumnIndex];
                // The tooltip comes from another cell in the same row and is refreshed on every
                // format pass.
                linkCell.ToolTipText = Convert.ToString(dataGridViewX1.Rows[e.RowIndex].Cells[StringTable.Lookup(129073)].Value);
            }
        }

        private void DataGridView_CellMouseEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(Details))
            {
                this.Cursor = Cursors.Hand;
            }
        }

        private void DataGridView_CellMouseLeave(object sender, DataGridViewCellEventArgs e)
        {
            // Resets the cursor on leaving any cell, not only the image column.
            this.Cursor = Cursors.Default;
        }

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
            DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
            this.buttonX1 = new ButtonX();
            this.dataGridViewX1 = new DataGridViewX();
            this.ColumnFile = new DataGridViewTextBoxColumn();
            this.ColumnDatabase = new DataGridViewTextBoxColumn();
            this.ColumnDetails = new DataGridViewImageColumn();
            ((ISupportInitialize)this.dataGridViewX1).BeginInit();
            this.SuspendLayout();
            // 
            // buttonX1
            // 
            this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
            this.buttonX1.ColorTable = eButtonColor.OrangeWithBackground;
            this.buttonX1.Location = new Point(236, 120);
            this.buttonX1.Name = StringTable.Lookup(129526);
            this.buttonX1.Size = new Size(75, 23);
            this.buttonX1.Style = eDotNetBarStyle.StyleManagerControlled;
            this.buttonX1.TabIndex = 40;
            this.buttonX1.Text = StringTable.Lookup(129081);
            this.buttonX1.Click += new EventHandler(this.buttonX1_Click);
            // 
            // dataGridViewX1
            // 
            this.dataGridViewX1.AllowUserToAddRows = false;
            this.dataGridViewX1.AllowUserToDeleteRows = false;
            this.dataGridViewX1.AllowUserToResizeColumns = false;
            this.dataGridViewX1.AllowUserToResizeRows = false;
            this.dataGridViewX1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewX1.ColumnHeadersVisible = false;
            this.dataGridViewX1.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnFile,
            this.ColumnDatabase,
            this.ColumnDetails});
            dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = SystemColors.Window;
            dataGridViewCellStyle1.Font = new Font(StringTable.Lookup(129480), 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
            dataGridViewCellStyle1.WrapMode = DataGridViewTriState.False;
            this.dataGridViewX1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewX1.GridColor = Color.FromArgb(208, 215, 229);
            this.dataGridViewX1.Location = new Point(0, 0);
            this.dataGridViewX1.Name = StringTable.Lookup(129479);
            this.dataGridViewX1.ReadOnly = true;
            this.dataGridViewX1.RowHeadersVisible = false;
            this.dataGridViewX1.SelectAllSignVisible = false;
            this.dataGridViewX1.ShowEditingIcon = false;
            this.dataGridViewX1.Size = new Size(551, 114);
            this.dataGridViewX1.TabIndex = 43;
            this.dataGridViewX1.CellClick += new DataGridViewCellEventHandler(this.DataGridView_CellClick);
            this.dataGridViewX1.CellFormatting += new DataGridViewCellFormattingEventHandler(this.DataGridView_CellFormatting);
            this.dataGridViewX1.CellMouseEnter += new DataGridViewCellEventHandler(this.DataGridView_CellMouseEnter);
            this.dataGridViewX1.CellMouseLeave += new DataGridViewCellEventHandler(this.DataGridView_CellMouseLeave);
            this.dataGridViewX1.SelectionChanged += new EventHandler(this.DataGridView_SelectionChanged);
            // 
            // ColumnFile
            // 
            this.ColumnFile.HeaderText = StringTable.Lookup(129446);
            this.ColumnFile.Name = StringTable.Lookup(129450);
            this.ColumnFile.ReadOnly = true;
            this.ColumnFile.Resizable = DataGridViewTriState.False;
            this.ColumnFile.Width = 20;
            // 
            // ColumnDatabase
            // 
            this.ColumnDatabase.HeaderText = StringTable.Lookup(129535);
            this.ColumnDatabase.Name = StringTable.Lookup(129412);
            this.ColumnDatabase.ReadOnly = true;
            this.ColumnDatabase.Resizable = DataGridViewTriState.False;
            // 
            // ColumnDetails
            // 
            this.ColumnDetails.HeaderText = StringTable.Lookup(129467);
            this.ColumnDetails.Image = Properties.Resources.Details;
            this.ColumnDetails.Name = StringTable.Lookup(129420);
            this.ColumnDetails.ReadOnly = true;
            this.ColumnDetails.Resizable = DataGridViewTriState.False;
            // 
            // fmDirectoryList
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(551, 153);
            this.Controls.Add(this.dataGridViewX1);
            this.Controls.Add(this.buttonX1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = StringTable.Lookup(129430);
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.Lookup(129509);
            ((ISupportInitialize)this.dataGridViewX1).EndInit();
            this.ResumeLayout(false);
        }
    }
}
