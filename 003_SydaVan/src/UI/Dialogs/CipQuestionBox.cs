/*
 * Shows a fixed-size dialog centred on screen, with a prompt, a "3rd Party" checkbox that starts
 * checked and an OK button that closes it with DialogResult.OK. The caller shows the form, then
 * reads TakePart to get the checkbox choice.
 */
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Windows.Forms;
using System.Media;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar.Metro;

namespace SydaVan.UI.Dialogs
{
    public class CipQuestionBox : Office2007Form
    {
        /// <summary>
        /// Never assigned by InitializeComponent, so it can stay null, which is why Dispose checks
        /// it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private CheckBoxX ThirdPartySoftwareCheckBox;
        private LabelX promptLabel;
        private ButtonX promptOKButton;
        
        public CipQuestionBox()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Returns value of the checkbox.
        /// </summary>
        public bool TakePart
        {
            // Read live from the control, so a user who never touches the box gets true.
            get { return this.ThirdPartySoftwareCheckBox.Checked; }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Owned components are released only on an explicit Dispose, not from a finalizer.
            if( disposing )
            {
                if (this.components != null)
                {
                    this.components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ThirdPartySoftwareCheckBox = new DevComponents.DotNetBar.Controls.CheckBoxX();
            this.promptLabel = new DevComponents.DotNetBar.LabelX();
            this.promptOKButton = new DevComponents.DotNetBar.ButtonX();
            this.SuspendLayout();
            // 
            // CipAnomolyCheckBox
            // 
            this.ThirdPartySoftwareCheckBox.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.ThirdPartySoftwareCheckBox.Checked = true;
            this.ThirdPartySoftwareCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ThirdPartySoftwareCheckBox.CheckValue = "Y";
            this.ThirdPartySoftwareCheckBox.Location = new System.Drawing.Point(136, 65);
            this.ThirdPartySoftwareCheckBox.Name = "CipAnomolyCheckBox";
            this.ThirdPartySoftwareCheckBox.Size = new System.Drawing.Size(76, 23);
            this.ThirdPartySoftwareCheckBox.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.ThirdPartySoftwareCheckBox.TabIndex = 0;
            this.ThirdPartySoftwareCheckBox.Text = "3rd Party";
            // 
            // promptLabel
            // 
            this.promptLabel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            // 
            // 
            // 
            this.promptLabel.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.promptLabel.Dock = System.Windows.Forms.DockStyle.Top;
            this.promptLabel.Location = new System.Drawing.Point(0, 0);
            this.promptLabel.Name = "promptLabel";
            this.promptLabel.Size = new System.Drawing.Size(353, 47);
            this.promptLabel.TabIndex = 17;
            this.promptLabel.Text = "Docprep is about to import docinfo database.";
            this.promptLabel.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // promptOKButton
            // 
            this.promptOKButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.promptOKButton.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            this.promptOKButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.promptOKButton.Location = new System.Drawing.Point(266, 92);
            this.promptOKButton.Name = "promptOKButton";
            this.promptOKButton.Size = new System.Drawing.Size(75, 23);
            this.promptOKButton.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.promptOKButton.TabIndex = 18;
            this.promptOKButton.Text = "OK";
            // 
            // QuestionBox
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(353, 124);
            this.Controls.Add(this.promptOKButton);
            this.Controls.Add(this.promptLabel);
            this.Controls.Add(this.ThirdPartySoftwareCheckBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "QuestionBox";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "QuestionBox";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
