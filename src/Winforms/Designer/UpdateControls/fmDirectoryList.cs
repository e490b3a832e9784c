/*
 * Shows a fixed-size dialog listing named directories in a three-column grid of label, path and
 * folder icon. The path-taking constructor adds three rows, then runs the sizing step, which
 * shrinks the grid and form to fit the row count. Clicking a folder icon opens that row's path in
 * the shell, or warns if it is missing. Clicks on the icon and double-clicks anywhere set
 * DialogResult to OK.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class fmDirectoryList : Office2007Form
    {
        /// <summary>
        /// Points at the Folder column so the cell handlers can recognise icon clicks. Only
        /// fmDirectoryList_Load assigns it, so the parameterless constructor leaves it null.
        /// </summary>
        private DataGridViewColumn clFolder;
        private IContainer components;
        private ButtonX buttonX1;
        private DataGridViewX dataGridViewX1;
        private DataGridViewTextBoxColumn colItem;
        private DataGridViewTextBoxColumn colValue;
        private DataGridViewImageColumn colFolder;

        public fmDirectoryList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The rows must be added before fmDirectoryList_Load runs, because the grid height is
        /// computed from the row count.
        /// </summary>
        public fmDirectoryList(string xslPath, string pafPath)
        {
            InitializeComponent();

            AddData("XSL Directory", xslPath);
            AddData("PAF Directory", pafPath);
            AddData("Program Directory", System.IO.Path.GetDirectoryName(Application.ExecutablePath));

            fmDirectoryList_Load();
        }

        private void ReleaseWindow(object sender, EventArgs e)
        {
            this.Close();
        }

        private void fmDirectoryList_Load()
        {
            // Keeps the current size for grids with five or more rows.
            Size size = Size;
            dataGridViewX1.Columns["Item"].Width = 116;
            dataGridViewX1.Columns["Value"].Width = 398;
            dataGridViewX1.Columns["Folder"].Width = 33;
            clFolder = dataGridViewX1.Columns["Folder"];

            // For example, three rows give a grid height of 3 × 23 = 69 and a form height of 133,
            // and the Close button moves to y = 78. Grids with fewer than three rows get 2 extra
            // pixels.
            if (dataGridViewX1.Rows.Count < 5)
            {
                dataGridViewX1.Height = dataGridViewX1.Rows.Count * 23;
                if (dataGridViewX1.Rows.Count < 3)
                    dataGridViewX1.Height = dataGridViewX1.Height + 2;

                int height = dataGridViewX1.Height + 64;
                size = new Size(Width, height);
                ButtonX obj = buttonX1;
                Point location = obj.Location;
                obj.Location = new Point(location.X, height - 55);
            }

            // Setting the minimum and maximum to the same size stops the user from resizing the
            // form.
            Size = size;
            MinimumSize = size;
            MaximumSize = size;
        }

        /// <summary>
        /// The two values fill the Item and Value cells. The Folder cell shows the column's default
        /// image.
        /// </summary>
        private void AddData(string its_name, string its_value)
        {
            string[] values = new string[2]
            {
                its_name,
                its_value
            };
            dataGridViewX1.Rows.Add(values);
        }

        /// <summary>
        /// The path is handed to the shell only after it is confirmed to exist. Otherwise a message
        /// box names the missing path.
        /// </summary>
        private void OpenDirectory(string istr_dir)
        {
            if (System.IO.Directory.Exists(istr_dir))
                global::System.Diagnostics.Process.Start(istr_dir);
            else
                MessageBox.Show(string.Concat("Sorry, ", istr_dir, " Does not exist on your system", global::System.Environment.NewLine, "please verify the file path and try again"), "Update Number", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }

        private void dataGridViewX1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(clFolder))
            {
                OpenDirectory(Convert.ToString(dataGridViewX1.Rows[e.RowIndex].Cells["Value"].Value));
            }
        }

        private void dataGridViewX1_SelectionChanged(object sender, EventArgs e)
        {
            // Clearing the selection on every change means no row ever stays highlighted.
            dataGridViewX1.ClearSelection();
        }

        private void dataGridViewX1_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Gives each folder icon a tooltip with its row's path.
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(clFolder))
                dataGridViewX1.Rows[e.RowIndex].Cells[e.ColumnIndex].ToolTipText = Convert.ToString(dataGridViewX1.Rows[e.RowIndex].Cells["Value"].Value);
        }

        private void dataGridViewX1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Only clicks on the folder icon set the dialog result.
            if (e.ColumnIndex == dataGridViewX1.Columns.IndexOf(clFolder))
                base.DialogResult = DialogResult.OK;
        }

        private void dataGridViewX1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // Unlike CellClick, a double-click on any cell sets the result.
            base.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            DataGridViewCellStyle cellStyle = new DataGridViewCellStyle();
            buttonX1 = new ButtonX();
            dataGridViewX1 = new DataGridViewX();
            colItem = new DataGridViewTextBoxColumn();
            colValue = new DataGridViewTextBoxColumn();
            colFolder = new DataGridViewImageColumn();
            ((ISupportInitialize)dataGridViewX1).BeginInit();
            SuspendLayout();

            buttonX1.AccessibleRole = AccessibleRole.PushButton;
            buttonX1.ColorTable = eButtonColor.BlueWithBackground;
            buttonX1.Location = new Point(236, 120);
            buttonX1.Name = "buttonX1";
            buttonX1.Size = new Size(75, 23);
            buttonX1.Style = eDotNetBarStyle.Metro;
            buttonX1.TabIndex = 40;
            buttonX1.Text = "Close";
            buttonX1.Click += new EventHandler(ReleaseWindow);

            dataGridViewX1.AllowUserToAddRows = false;
            dataGridViewX1.AllowUserToDeleteRows = false;
            dataGridViewX1.AllowUserToResizeColumns = false;
            dataGridViewX1.AllowUserToResizeRows = false;
            dataGridViewX1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridViewX1.ColumnHeadersVisible = false;
            dataGridViewX1.Columns.AddRange(new DataGridViewColumn[] { colItem, colValue, colFolder });
            cellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            cellStyle.BackColor = SystemColors.Window;
            cellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, 0);
            cellStyle.ForeColor = SystemColors.ControlText;
            cellStyle.SelectionBackColor = SystemColors.Highlight;
            cellStyle.SelectionForeColor = SystemColors.ControlText;
            cellStyle.WrapMode = DataGridViewTriState.False;
            dataGridViewX1.DefaultCellStyle = cellStyle;
            dataGridViewX1.GridColor = Color.FromArgb(208, 215, 229);
            dataGridViewX1.Location = new Point(0, 0);
            dataGridViewX1.Name = "dataGridViewX1";
            dataGridViewX1.ReadOnly = true;
            dataGridViewX1.RowHeadersVisible = false;
            dataGridViewX1.ShowEditingIcon = false;
            dataGridViewX1.ShowRowErrors = false;
            dataGridViewX1.Size = new Size(551, 114);
            dataGridViewX1.TabIndex = 43;
            dataGridViewX1.CellContentClick += new DataGridViewCellEventHandler(dataGridViewX1_CellContentClick);
            dataGridViewX1.CellFormatting += new DataGridViewCellFormattingEventHandler(dataGridViewX1_CellFormatting);
            dataGridViewX1.CellClick += new DataGridViewCellEventHandler(dataGridViewX1_CellClick);
            dataGridViewX1.CellDoubleClick += new DataGridViewCellEventHandler(dataGridViewX1_CellDoubleClick);
            dataGridViewX1.SelectionChanged += new EventHandler(dataGridViewX1_SelectionChanged);

            colItem.HeaderText = "Item";
            colItem.Name = "Item";
            colItem.ReadOnly = true;
            colItem.Resizable = DataGridViewTriState.False;
            colItem.Width = 20;

            colValue.HeaderText = "Value";
            colValue.Name = "Value";
            colValue.ReadOnly = true;
            colValue.Resizable = DataGridViewTriState.False;

            colFolder.HeaderText = "Folder";
            colFolder.Image = Properties.Resources.SecondaryImage;
            colFolder.Name = "Folder";
            colFolder.ReadOnly = true;
            colFolder.Resizable = DataGridViewTriState.False;

            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(551, 153);
            Controls.Add(dataGridViewX1);
            Controls.Add(buttonX1);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "fmDirectoryList";
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Directories";
            ((ISupportInitialize)dataGridViewX1).EndInit();
            ResumeLayout(false);
        }
    }
}
