/*
 * Shows one grid row's details in a read-only rich text dialog, and defines a plain holder for
 * download parameters. The row constructor stores the row, clears the text box, then appends a
 * fixed block of fields and two optional pipe-separated lists, in that order. Cell lookups use
 * column names that PayloadLoader.GetString supplies. The OK button only closes the form.
 * HttpDownloaderArgs just carries a source Uri, a temp file path, a final directory and a size.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public class fmInfo : DevComponents.DotNetBar.Office2007Form
    {
        private DataGridViewRow _dvRowInfo;
        /// <summary>
        /// Column keys are resolved once, when the type loads, so every instance reads cells by the
        /// same names.
        /// </summary>
        private static readonly string ColumnA = PayloadLoader.GetString(68690);
        private static readonly string ColumnB = PayloadLoader.GetString(69488);
        private static readonly string ColumnC = PayloadLoader.GetString(69121);
        private static readonly string ColumnD = PayloadLoader.GetString(69184);
        private static readonly string ColumnE = PayloadLoader.GetString(69129);
        private static readonly string ListColumnB = PayloadLoader.GetString(78311);
        private static readonly string ColumnF = PayloadLoader.GetString(78279);
        private static readonly string ListColumnA = PayloadLoader.GetString(69475);
        private static readonly string TitleColumn = PayloadLoader.GetString(69521);
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Builds only the controls. _dvRowInfo stays null, so the Write methods would throw if
        /// called on this instance.
        /// </summary>
        public fmInfo() {
            InitializeComponent();
        }

        public fmInfo(DataGridViewRow updateInfo) {
            InitializeComponent();
            _dvRowInfo = updateInfo;
            // Clear drops the Rtf and Text that InitializeComponent set, so only the row's lines
            // appear.
            richTextBox1.Clear();
            WriteInfo();
            WriteColouredInfo();
            WriteHashCheck();
            btOK.Focus();
        }

        private void WriteInfo() {
            // These cells are read without a Contains check, so the grid must have all four
            // columns. A null title value throws on ToString, while string.Format accepts the
            // other null values.
            Text = _dvRowInfo.Cells[TitleColumn].Value.ToString();
            richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67148), _dvRowInfo.Cells[ColumnB].Value));
            richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67196), _dvRowInfo.Cells[ColumnA].Value));
            richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67166), _dvRowInfo.Cells[ColumnC].Value));
            // The && short-circuit avoids reading a missing cell. Blank or whitespace values are
            // skipped, whereas ColumnF and ColumnD print even when empty.
            if (_dvRowInfo.DataGridView.Columns.Contains(ColumnE) && _dvRowInfo.Cells[ColumnE].Value.ToString().Trim() != "") {
                richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67104), _dvRowInfo.Cells[ColumnE].Value));
            }
            if (_dvRowInfo.DataGridView.Columns.Contains(ColumnF)) {
                richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67123), _dvRowInfo.Cells[ColumnF].Value));
            }
            if (_dvRowInfo.DataGridView.Columns.Contains(ColumnD)) {
                richTextBox1.AppendText(string.Format(PayloadLoader.GetString(67076), _dvRowInfo.Cells[ColumnD].Value));
            }
        }

        private void WriteColouredInfo() {
            if (!_dvRowInfo.DataGridView.Columns.Contains(ListColumnA)) {
                return;
            }
            // A null cell value throws here, after the column check passed.
            if (_dvRowInfo.Cells[ListColumnA].Value.ToString().Trim() == "") {
                return;
            }
            // For example, "a|b" yields two formatted lines and "a||b" yields three, the middle
            // one empty.
            string[] array = _dvRowInfo.Cells[ListColumnA].Value.ToString().Split(new char[1]
            {
                '|'
            });
            if (array.Length == 0) {
                return;
            }
            richTextBox1.AppendText(PayloadLoader.GetString(68502));
            foreach (string item in array) {
                richTextBox1.AppendText(string.Format(PayloadLoader.GetString(68434), item));
            }
        }

        /// <summary>
        /// Same split-and-list pattern as WriteColouredInfo, appended after it.
        /// </summary>
        private void WriteHashCheck() {
            if (_dvRowInfo.DataGridView.Columns.Contains(ListColumnB)
                && _dvRowInfo.Cells[ListColumnB].Value.ToString().Trim() != "") {
                string[] array = _dvRowInfo.Cells[ListColumnB].Value.ToString().Split(new char[1]
                {
                    '|'
                });
                if (array.Length != 0) {
                    richTextBox1.AppendText(PayloadLoader.GetString(68334));
                    foreach (string item in array) {
                        richTextBox1.AppendText(string.Format(PayloadLoader.GetString(68338), item));
                    }
                }
            }
            // Runs whether or not the list was written, so focus ends on OK.
            btOK.Focus();
        }

        private void btOK_Click(object sender, EventArgs e) {
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The box is docked top at 343 pixels high, and the button sits just below it at y 348
        /// inside a fixed 379×377 client area.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmInfo));
            this.richTextBox1 = new DevComponents.DotNetBar.Controls.RichTextBoxEx();
            this.btOK = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // richTextBox1
            // 
            this.richTextBox1.BackColorRichTextBox = System.Drawing.SystemColors.Window;
            this.richTextBox1.BackgroundStyle.BackColor = System.Drawing.SystemColors.Window;
            this.richTextBox1.BackgroundStyle.Class = PayloadLoader.GetString(68221);
            this.richTextBox1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.richTextBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.richTextBox1.HideSelection = false;
            this.richTextBox1.Location = new System.Drawing.Point(0, 0);
            this.richTextBox1.Margin = new System.Windows.Forms.Padding(6);
            this.richTextBox1.Name = PayloadLoader.GetString(68983);
            this.richTextBox1.ReadOnly = true;
            this.richTextBox1.Rtf = PayloadLoader.GetString(68111);
            this.richTextBox1.Size = new System.Drawing.Size(379, 343);
            this.richTextBox1.TabIndex = 0;
            this.richTextBox1.Text = PayloadLoader.GetString(68966);
            // 
            // btOK
            // 
            this.btOK.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btOK.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btOK.Location = new System.Drawing.Point(152, 348);
            this.btOK.Name = PayloadLoader.GetString(68148);
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btOK.TabIndex = 1;
            this.btOK.Text = PayloadLoader.GetString(68838);
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // fmInfo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(379, 377);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.richTextBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(PayloadLoader.GetString(68845))));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(387, 404);
            this.Name = PayloadLoader.GetString(68912);
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = PayloadLoader.GetString(68912);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.ButtonX btOK;

        private DevComponents.DotNetBar.Controls.RichTextBoxEx richTextBox1;
    }
    public class HttpDownloaderArgs
    {
        private string _destFinalDir = "";
        private string _destTempFile = "";
        private Uri _sourceUri;
        private int _size;

        /// <summary>
        /// Values are stored without checks, so a null Uri or path passes through to whatever reads
        /// them.
        /// </summary>
        public HttpDownloaderArgs(Uri source, string destTemp, string destFinalDir, int size) {
            _sourceUri = source;
            _destTempFile = destTemp;
            _destFinalDir = destFinalDir;
            _size = size;
        }

        public string DestFinalDir {
            get {
                return _destFinalDir;
            }
            set {
                _destFinalDir = value;
            }
        }

        public Uri SourceUri {
            get {
                return _sourceUri;
            }
            set {
                _sourceUri = value;
            }
        }

        public string DestTempFile {
            get {
                return _destTempFile;
            }
            set {
                _destTempFile = value;
            }
        }

        /// <summary>
        /// An int caps the size at about 2 GB.
        /// </summary>
        public int Size {
            get {
                return _size;
            }
            set {
                _size = value;
            }
        }
    }
}
