/*
 * Modal dialog that asks whether the user will join an anonymous analysis of stored behaviours.
 * Callers show it and then read TakePart, which reports the check box state.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

namespace SydaVan.UI.Dialogs
{
    /// <summary>
    /// QuestionBox to ask whether or not user is prepared to contribute anonymous data.
    /// </summary>
    public class CipQuestionBox : Office2007Form
    {
        private System.ComponentModel.IContainer components;

        private global::DevComponents.DotNetBar.Controls.CheckBoxX checkBoxX1;
        private global::DevComponents.DotNetBar.LabelX labelX1;
        private global::DevComponents.DotNetBar.ButtonX btnOK;

        /// <summary>
        /// Constructor.
        /// </summary>
        public CipQuestionBox()
        {
            // Creates checkBoxX1, so it must run before TakePart is read.
            this.InitializeComponent();
        }
        /// <summary>
        /// Property defining whether the user confirmed they are prepared to contribute data.
        /// </summary>
        public bool TakePart
        {
            get 
            {
                // Reflects only the check box, whatever way the dialog was closed; it starts
                // checked, so a user who closes without touching it reads as taking part.
                return this.checkBoxX1.Checked;
            }
        }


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

        #region Windows Form Designer generated code

        /// <summary>
        /// The OK button's DialogResult closes a modal showing with OK, without any click handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new global::DevComponents.DotNetBar.ButtonX();
            this.labelX1 = new global::DevComponents.DotNetBar.LabelX();
            this.checkBoxX1 = new global::DevComponents.DotNetBar.Controls.CheckBoxX();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.AccessibleRole = global::System.Windows.Forms.AccessibleRole.PushButton;
            this.btnOK.ColorTable = global::DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btnOK.DialogResult = global::System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new global::System.Drawing.Point(266, 92);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new global::System.Drawing.Size(75, 23);
            this.btnOK.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.btnOK.TabIndex = 18;
            this.btnOK.Text = "OK";
            // 
            // labelX1
            // 
            this.labelX1.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            // 
            // 
            // 
            this.labelX1.BackgroundStyle.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
            this.labelX1.Dock = global::System.Windows.Forms.DockStyle.Top;
            this.labelX1.Location = new global::System.Drawing.Point(0, 0);
            this.labelX1.Name = "labelX1";
            this.labelX1.Size = new global::System.Drawing.Size(353, 47);
            this.labelX1.TabIndex = 17;
            this.labelX1.Text = "This product stores user selected additional behaviour in this computer’s Windows" +
                " Registry. Would you like to take part in the anonymous analysis of these behavi" +
                "ours?";
            this.labelX1.TextAlignment = global::System.Drawing.StringAlignment.Center;
            // 
            // checkBoxX1
            // 
            // 
            // 
            // 
            this.checkBoxX1.BackgroundStyle.CornerType = global::DevComponents.DotNetBar.eCornerType.Square;
            this.checkBoxX1.Checked = true;
            this.checkBoxX1.CheckState = global::System.Windows.Forms.CheckState.Checked;
            this.checkBoxX1.Location = new global::System.Drawing.Point(136, 65);
            this.checkBoxX1.Name = "checkBoxX1";
            this.checkBoxX1.Size = new global::System.Drawing.Size(76, 23);
            this.checkBoxX1.Style = global::DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.checkBoxX1.TabIndex = 0;
            this.checkBoxX1.Text = "Yes, I would.";
            // 
            // CipQuestionBox
            // 
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new global::System.Drawing.Size(353, 124);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.labelX1);
            this.Controls.Add(this.checkBoxX1);
            this.FormBorderStyle = global::System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CipQuestionBox";
            this.StartPosition = global::System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Customer Improvement Programme";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
