/*
 * Option panel with one checkbox, checked at start, that its methods never read: validation always
 * passes, loading ignores its argument, and reading returns default parameters.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using SydaVan.Engine.Dps.Params;

namespace SydaVan.Winforms.Designer.DPSOutputControls
{
    public class ucDPSOptions : UserControl
    {
        private IContainer components = null;
        private CheckBoxX OptionCheckBox;

        public ucDPSOptions()
        {
            InitializeComponent();
        }

        public bool DisplayOptionsValid() => true;

        public void ObjectToDisplay(ApplicationParams parameters)
        {
        }

        /// <summary>
        /// Builds a new ApplicationParams on every call, so callers never share one and the
        /// checkbox state is not carried into it.
        /// </summary>
        public ApplicationParams DisplayToObject() => new ApplicationParams();

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            OptionCheckBox = new CheckBoxX();
            SuspendLayout();

            OptionCheckBox.BackgroundStyle.CornerType = eCornerType.Square;
            OptionCheckBox.Checked = true;
            OptionCheckBox.CheckState = CheckState.Checked;
            OptionCheckBox.CheckValue = StringTable.Lookup(126774);
            OptionCheckBox.Location = new Point(37, 27);
            OptionCheckBox.Name = StringTable.Lookup(126768);
            OptionCheckBox.Size = new Size(158, 23);
            OptionCheckBox.Style = (eDotNetBarStyle)9;
            OptionCheckBox.TabIndex = 0;
            OptionCheckBox.Text = StringTable.Lookup(126812);

            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(OptionCheckBox);
            Name = StringTable.Lookup(126733);
            Size = new Size(233, 175);
            ResumeLayout(false);
        }
    }
}
