/*
 * Provides a record navigator strip over a CysalinDataReader. It has first, previous, next and
 * last buttons, plus a text box where a record number can be typed and confirmed with Enter. Each
 * move that is not rejected asks the reader for a record, stores it in cur_record, writes the
 * reader's Current() position into the text box and raises Navigated with that position and
 * record. A reader must be supplied through SetTheFileReader or OpenDataFileReader before
 * navigating. The text box key handlers share a flag so that only digits and Backspace are typed
 * into it.
 */
using System;
using System.Xml.Linq;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;

using System.Xml.Serialization;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.TSBdataReader;

namespace SydaVan.Winforms.Designer.UserControls
{
    public class CYSALINNavigator : UserControl
    {
        public CYSALINNavigator(){ InitializeComponent(); }

        /// <summary>
        /// Null until SetTheFileReader or OpenDataFileReader assigns it; every navigation handler
        /// except Go Last calls it without a null check, so one of those must run first.
        /// </summary>
        CysalinDataReader the_cysalin_reader = null;
        /// <summary>
        /// Can be null after Go First, which still raises Navigated with it.
        /// </summary>
        SydaVan.LL.kbCsv.DataRecord cur_record = null;
        public SydaVan.LL.kbCsv.DataRecord CurrentRecord { get { return cur_record; } }

        public event NavigatedEventHandler Navigated;
        protected virtual void OnNavigatedEvent(CYSALINNavigatedEventArgs e)
        {
            if(Navigated != null) Navigated(this, e);
        }

        public void SetTheFileReader(CysalinDataReader  textReader)
        {
            the_cysalin_reader = textReader ;
        }
        public CysalinDataReader GetTheFileReader()
        {
            return the_cysalin_reader;
        }
        public void OpenDataFileReader(string filePath, string xmlDefinition) {

            // Parses the XML text, takes its root element and deserializes that as a
            // FileDefinitionInput; the new reader replaces any earlier one, while cur_record keeps
            // its old value until the next move.
            the_cysalin_reader = new SydaVan.LL.TSBdataReader.CysalinDataReader(
                filePath,
                (FileDefinitionInput)new XmlSerializer(typeof(FileDefinitionInput)).Deserialize(XDocument.Parse(xmlDefinition).Elements().First().CreateReader())
            );
        }

        public void GoFirst()
        {
            // Runs the same path as the button, passing null sender and arguments, which the
            // handler never reads.
            btnGoFirst_Click(null, null);
        }

        //GO FIRST
        private void btnGoFirst_Click(object sender, EventArgs e)
        {
           var tmp_cur_record =  the_cysalin_reader.First();
            this.cur_record = tmp_cur_record;
            if (this.cur_record == null)
            {
                // A null first record is reported as a schema mismatch and the text box keeps its
                // old value, but Navigated is still raised below.
                SydaVan.Winforms.Utils.Messager.showError(Utils.MessagingTemplates.SchemaMissmatch);
            }
            else
            {
                this.txtID.Text = this.the_cysalin_reader.Current().ToString();
            }
            //EVENT
            OnNavigatedEvent(new CYSALINNavigatedEventArgs(this.the_cysalin_reader.Current(),this.cur_record ));
        }

        //GO NEXT
        private void btnGoNext_Click(object sender, EventArgs e)
        {
            cur_record = the_cysalin_reader.ReadDataRecord();

            this.txtID.Text = this.the_cysalin_reader.Current().ToString();
            
            //EVENT
            OnNavigatedEvent(new CYSALINNavigatedEventArgs(this.the_cysalin_reader.Current(), this.cur_record));
        }

        //GO PREV
        private void btnGoPrev_Click(object sender, EventArgs e)
        {
            long curIndex = the_cysalin_reader.Current();
            // Positions 1 and below have no predecessor, so the move is refused without an event;
            // otherwise, e.g., Current() 5 reads record 4.
            if(curIndex <= 1)
            {
                SydaVan.Winforms.Utils.Messager.showError(Utils.MessagingTemplates.SchemaMissmatch);
                return;
            }
            cur_record = the_cysalin_reader.ReadRecordNumber(curIndex - 1);
            if(cur_record == null)
            {
                SydaVan.Winforms.Utils.Messager.showError(Utils.MessagingTemplates.SchemaMissmatch);
                return;
            }
            this.txtID.Text = this.the_cysalin_reader.Current().ToString();
            //EVENT
            OnNavigatedEvent(new CYSALINNavigatedEventArgs(this.the_cysalin_reader.Current(), this.cur_record));
        }

        /// <summary>
        /// Reads the given record number, updates cur_record and the text box, and returns the
        /// record; it raises no event itself, leaving that to its caller.
        /// </summary>
        SydaVan.LL.kbCsv.DataRecord goto_record(long recordNumber) {

            cur_record = the_cysalin_reader.ReadRecordNumber(recordNumber);
            // The reader's position after the read is compared with the request; on a mismatch the
            // user is told, and the text box then shows where the reader actually stands.
            if (this.the_cysalin_reader.Current() != recordNumber)
            {
                MessageBox.Show("Record not found. Current record: " + this.the_cysalin_reader.Current().ToString());
            }
            this.txtID.Text = this.the_cysalin_reader.Current().ToString();
            return cur_record;

        }

        //GO LAST
        private void btnGoLast_Click(object sender, EventArgs e)
        {
            // The is test is false only for null here, so Go Last does nothing until a reader
            // exists.
            if (!(the_cysalin_reader is CysalinDataReader))
            {
                return;
            }
            cur_record = the_cysalin_reader.Last();
            this.txtID.Text = this.the_cysalin_reader.Current().ToString();

            //EVENT
            OnNavigatedEvent(new CYSALINNavigatedEventArgs(this.the_cysalin_reader.Current(), this.cur_record));
        }

        /// <summary>
        /// Written by KeyDown and read by KeyPress for the same keystroke, relying on WinForms
        /// raising KeyDown before KeyPress.
        /// </summary>
        private bool txtIDIsTextNumeric = true;


        //KeyDown
        private void txtID_OnKeydown(object sender, KeyEventArgs e)
        {
            txtIDIsTextNumeric = true;
            // Allow only digits and the Backspace key.
            // Allow only digits on the number pad or top row of the keyboard.
            if (!((e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9) ||
                (e.KeyCode >= Keys.NumPad0 && e.KeyCode <= Keys.NumPad9) ||
                e.KeyCode == Keys.Back))
            {
                txtIDIsTextNumeric = false;
            }
            // Shift with a top-row digit produces a symbol, so any key pressed while only Shift is
            // held is rejected.
            if (Control.ModifierKeys == Keys.Shift)
            {
                txtIDIsTextNumeric = false;
            }
        }

        //KeyPress
        private void txtID_OnKeypress(object sender, KeyPressEventArgs e)
        {
            if(!(txtIDIsTextNumeric))
            {
                // Marking the KeyPress handled keeps the character out of the text box; Enter is
                // blocked here too but is acted on in KeyUp.
                e.Handled = true; return;
            }

        }

        //KeyUp
        private void txtID_OnKeyUp(object sender, KeyEventArgs e)
        {
            long readIndex = 0;
            if(e.KeyCode == Keys.Enter)
            {
                // Text that does not parse as a long, including an empty box, is ignored without a
                // message.
                if (!long.TryParse(this.txtID.Text, out readIndex))
                {
                    return;
                }
                cur_record = goto_record(readIndex);
                OnNavigatedEvent(new CYSALINNavigatedEventArgs(this.the_cysalin_reader.Current(), this.cur_record));
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal, then lets the base class
            // release the child controls.
            if(disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);

        }

        /// <summary>
        /// Lays out the label, text box and four buttons and wires their click and key handlers; by
        /// X position the buttons run Last, Prev, First, Next from left to right.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtID = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblInfo = new DevComponents.DotNetBar.LabelX();
            this.btnGoPrev = new DevComponents.DotNetBar.ButtonX();
            this.btnGoNext = new DevComponents.DotNetBar.ButtonX();
            this.btnGoLast = new DevComponents.DotNetBar.ButtonX();
            this.btnGoFirst = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // txtID
            // 
            this.txtID.Border.Class = "";
            this.txtID.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtID.Location = new System.Drawing.Point(278, 11);
            this.txtID.Name = "txtID";
            this.txtID.PreventEnterBeep = true;
            this.txtID.Size = new System.Drawing.Size(86, 20);
            this.txtID.TabIndex = 5;
            this.txtID.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtID_OnKeydown);
            this.txtID.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtID_OnKeypress);
            this.txtID.KeyUp += new System.Windows.Forms.KeyEventHandler(this.txtID_OnKeyUp);
            // 
            // lblInfo
            // 
            this.lblInfo.BackgroundStyle.Class = "";
            this.lblInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblInfo.Location = new System.Drawing.Point(230, 11);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(42, 23);
            this.lblInfo.TabIndex = 4;
            this.lblInfo.Text = "Record";
            // 
            // btnGoPrev
            // 
            this.btnGoPrev.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGoPrev.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGoPrev.Image = global::SydaVan.Winforms.Designer.Properties.Resources.picnav_starts_prev_24x24;
            this.btnGoPrev.ImageFixedSize = new System.Drawing.Size(36, 36);
            this.btnGoPrev.Location = new System.Drawing.Point(65, 3);
            this.btnGoPrev.Name = "btnGoPrev";
            this.btnGoPrev.Size = new System.Drawing.Size(36, 36);
            this.btnGoPrev.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGoPrev.TabIndex = 1;
            this.btnGoPrev.Text = "buttonX1";
            this.btnGoPrev.Click += new System.EventHandler(this.btnGoPrev_Click);
            // 
            // btnGoNext
            // 
            this.btnGoNext.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGoNext.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGoNext.Image = global::SydaVan.Winforms.Designer.Properties.Resources.picnav_starts_next_24x24;
            this.btnGoNext.ImageFixedSize = new System.Drawing.Size(36, 36);
            this.btnGoNext.Location = new System.Drawing.Point(171, 3);
            this.btnGoNext.Name = "btnGoNext";
            this.btnGoNext.Size = new System.Drawing.Size(36, 36);
            this.btnGoNext.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGoNext.TabIndex = 3;
            this.btnGoNext.Text = "bttonX1";
            this.btnGoNext.Click += new System.EventHandler(this.btnGoNext_Click);
            // 
            // btnGoLast
            // 
            this.btnGoLast.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGoLast.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGoLast.Image = global::SydaVan.Winforms.Designer.Properties.Resources.picnav_starts_last_24x24;
            this.btnGoLast.ImageFixedSize = new System.Drawing.Size(36, 36);
            this.btnGoLast.Location = new System.Drawing.Point(12, 3);
            this.btnGoLast.Name = "btnGoLast";
            this.btnGoLast.Size = new System.Drawing.Size(36, 36);
            this.btnGoLast.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGoLast.TabIndex = 0;
            this.btnGoLast.Text = "buttonX2";
            this.btnGoLast.Click += new System.EventHandler(this.btnGoLast_Click);
            // 
            // btnGoFirst
            // 
            this.btnGoFirst.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnGoFirst.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnGoFirst.Image = global::SydaVan.Winforms.Designer.Properties.Resources.picnav_starts_first_24x24;
            this.btnGoFirst.ImageFixedSize = new System.Drawing.Size(36, 36);
            this.btnGoFirst.Location = new System.Drawing.Point(119, 3);
            this.btnGoFirst.Name = "btnGoFirst";
            this.btnGoFirst.Size = new System.Drawing.Size(36, 36);
            this.btnGoFirst.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.btnGoFirst.TabIndex = 2;
            this.btnGoFirst.Text = "buttonX1";
            this.btnGoFirst.Click += new System.EventHandler(this.btnGoFirst_Click);

            // CYSALINNavigator
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtID);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnGoNext);
            this.Controls.Add(this.btnGoFirst);
            this.Controls.Add(this.btnGoPrev);
            this.Controls.Add(this.btnGoLast);
            this.Name = "CYSALINNavigator";
            this.Size = new System.Drawing.Size(378, 44);
            this.ResumeLayout(false);

        }

        private DevComponents.DotNetBar.Controls.TextBoxX txtID;
        private DevComponents.DotNetBar.LabelX lblInfo;
        private DevComponents.DotNetBar.ButtonX btnGoPrev;
        private DevComponents.DotNetBar.ButtonX btnGoNext;
        private DevComponents.DotNetBar.ButtonX btnGoLast;
        private DevComponents.DotNetBar.ButtonX btnGoFirst;
        private System.ComponentModel.IContainer components = null;

    }
}
