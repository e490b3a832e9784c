/*
 * Builds a read-only dialog that shows the cell values of one DataGridViewRow as text. The
 * constructor stores the row, then AddContent writes the title and the fixed fields. AddFirstList
 * and AddSecondList then append the '|'-separated values of two optional columns, one entry per
 * part, so this call order sets the order of the text. Column names and the text placed before
 * each value come from StringTable lookups. The OK button closes the form.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class fmInfo : DevComponents.DotNetBar.Office2007Form
    {
        /// <summary>
        /// Set only by the second constructor. Every Add method reads this row and its owning
        /// DataGridView, so the row must belong to a grid.
        /// </summary>
        private DataGridViewRow InfoUpdateInfo;

        /// <summary>
        /// Column names are looked up once per type and used as keys into the row's Cells and the
        /// grid's Columns.
        /// </summary>
        private static readonly string FieldColumn2 = StringTable.Lookup(129926);
        private static readonly string FieldColumn1 = StringTable.Lookup(129858);
        private static readonly string FirstListColumn = StringTable.Lookup(129871);
        private static readonly string OptionalColumn2 = StringTable.Lookup(129879);
        private static readonly string FieldColumn3 = StringTable.Lookup(129883);
        private static readonly string TitleColumn = StringTable.Lookup(129888);
        private static readonly string OptionalColumn1 = StringTable.Lookup(129897);
        private static readonly string OptionalColumn3 = StringTable.Lookup(129905);
        private static readonly string SecondListColumn = StringTable.Lookup(129797);

        private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBoxEx1;
        private DevComponents.DotNetBar.ButtonX btnOK;

        /// <summary>
        /// Designer constructor: it leaves InfoUpdateInfo null and adds no row content.
        /// </summary>
        public fmInfo()
        {
            InitializeComponent();
        }

        public fmInfo(DataGridViewRow updateInfo)
        {
            InitializeComponent();
            InfoUpdateInfo = updateInfo;
            // Clears the designer text so that only the row's content appears.
            richTextBoxEx1.Clear();
            AddContent();
            AddFirstList();
            AddSecondList();
            btnOK.Select();
        }

        private void AddContent()
        {
            // The title and the three field columns are read without a Contains check, so the grid
            // must have these columns or the Cells indexer throws.
            this.Text = Convert.ToString(this.InfoUpdateInfo.Cells[TitleColumn].Value);

            richTextBoxEx1.AppendText(StringTable.Lookup(129370) + this.InfoUpdateInfo.Cells[FieldColumn1].Value);
            richTextBoxEx1.AppendText(StringTable.Lookup(129347) + this.InfoUpdateInfo.Cells[FieldColumn2].Value);
            richTextBoxEx1.AppendText(StringTable.Lookup(129396) + this.InfoUpdateInfo.Cells[FieldColumn3].Value);

            DataGridViewColumnCollection columns = this.InfoUpdateInfo.DataGridView.Columns;

            // Τυπώνεται μόνο όταν η τιμή δεν είναι κενή
            if (columns.Contains(OptionalColumn1))
            {
                // Convert.ToString turns null into an empty string, so a missing value counts as
                // blank and is skipped. The other two optional columns are appended even when
                // blank.
                if (Convert.ToString(this.InfoUpdateInfo.Cells[OptionalColumn1].Value).Trim() != "")
                {
                    richTextBoxEx1.AppendText(StringTable.Lookup(129292) + this.InfoUpdateInfo.Cells[OptionalColumn1].Value);
                }
            }

            if (columns.Contains(OptionalColumn2))
            {
                richTextBoxEx1.AppendText(StringTable.Lookup(129299) + this.InfoUpdateInfo.Cells[OptionalColumn2].Value);
            }

            if (columns.Contains(OptionalColumn3))
            {
                richTextBoxEx1.AppendText(StringTable.Lookup(129326) + this.InfoUpdateInfo.Cells[OptionalColumn3].Value);
            }
        }

        /// <summary>
        /// Χωρίζει την τιμή με το '|' και τυπώνει κάθε τμήμα σε δική του γραμμή
        /// </summary>
        private void AddFirstList()
        {
            if (!this.InfoUpdateInfo.DataGridView.Columns.Contains(FirstListColumn))
            {
                return;
            }

            if (Convert.ToString(this.InfoUpdateInfo.Cells[FirstListColumn].Value).Trim() == "")
            {
                return;
            }

            // Worked example: "a|b" gives two entries, each written after the same lookup prefix.
            // "a||b" gives three, and the empty middle one is printed too.
            string[] pathSplit = Convert.ToString(this.InfoUpdateInfo.Cells[FirstListColumn].Value).Split(new char[] { '|' });
            if (pathSplit.Length == 0)
            {
                return;
            }

            richTextBoxEx1.AppendText(StringTable.Lookup(129337));
            foreach (string item in pathSplit)
            {
                richTextBoxEx1.AppendText(StringTable.Lookup(129742) + item);
            }
        }

        /// <summary>
        /// Χωρίζει την τιμή με το '|' και τυπώνει κάθε τμήμα σε δική του γραμμή
        /// </summary>
        private void AddSecondList()
        {
            // Same steps as AddFirstList, with its own column and prefix texts, written as nested
            // ifs.
            if (this.InfoUpdateInfo.DataGridView.Columns.Contains(SecondListColumn))
            {
                if (Convert.ToString(this.InfoUpdateInfo.Cells[SecondListColumn].Value).Trim() != "")
                {
                    string[] pathSplit = Convert.ToString(this.InfoUpdateInfo.Cells[SecondListColumn].Value).Split(new char[] { '|' });
                    if (pathSplit.Length != 0)
                    {
                        richTextBoxEx1.AppendText(StringTable.Lookup(129767));
                        foreach (string item in pathSplit)
                        {
                            richTextBoxEx1.AppendText(StringTable.Lookup(129774) + item);
                        }
                    }
                }
            }

            // Gives OK the focus once the lists have been written.
            btnOK.Select();
        }

        /// <summary>
        /// Κλείνω την φόρμα με το κουμπί OK
        /// </summary>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Close the current form
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {

            if ((disposing && this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a disabled, read-only rich text box docked at the top and an OK button
        /// wired to btnOK_Click. They sit on a fixed-border dialog centered on its parent, with the
        /// maximize box turned off.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmInfo));
            this.richTextBoxEx1 = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.btnOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // richTextBoxEx1
            // 
            this.richTextBoxEx1.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxEx1.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBoxEx1.BackgroundStyle.Class = StringTable.Lookup(129574);
            this.richTextBoxEx1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.richTextBoxEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBoxEx1.Enabled = false;
            this.richTextBoxEx1.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxEx1.Margin = new System.Windows.Forms.Padding(6);
            this.richTextBoxEx1.Name = StringTable.Lookup(129657);
            this.richTextBoxEx1.ReadOnly = true;
            this.richTextBoxEx1.Rtf = StringTable.Lookup(129771);
            this.richTextBoxEx1.Size = new System.Drawing.Size(379, 343);
            this.richTextBoxEx1.TabIndex = 0;
            this.richTextBoxEx1.Text = StringTable.Lookup(129548);
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.Location = new System.Drawing.Point(152, 348);
            this.btnOK.Name = StringTable.Lookup(129648);
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = StringTable.Lookup(129584);
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // fmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(379, 377);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.richTextBoxEx1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = (System.Drawing.Icon)resources.GetObject(StringTable.Lookup(129598));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(387, 404);
            this.Name = StringTable.Lookup(129567);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = StringTable.Lookup(129567);
            this.ResumeLayout(false);
        }
    }
}
