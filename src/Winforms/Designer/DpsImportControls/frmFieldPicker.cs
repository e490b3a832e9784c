using System.Linq;
using System.Windows.Forms;
using SydaVan.LL.Swift.Options.Inputs;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// A small window listing the field names the mapping knows (name, company, DPS and weight fields); a double
    /// click hands the name to the wizard's column naming.
    /// </summary>
    public class frmFieldPicker : Form
    {
        private readonly ListBox names = new ListBox { Dock = DockStyle.Fill };

        public frmFieldPicker()
        {
            Text = "Field names";
            Width = 200;
            Height = 260;
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            names.Items.AddRange(new[]
            {
                MapList.NameToken, MapList.TitleToken, MapList.ForenameToken, MapList.SurnameToken, MapList.AffixToken,
                MapList.CompanyToken, MapList.DPSToken, MapList.WeightToken,
            }.Where(n => !string.IsNullOrEmpty(n)).Cast<object>().ToArray());
            names.DoubleClick += (s, e) =>
            {
                if (names.SelectedItem != null)
                    CalledByDelegate?.Invoke((string)names.SelectedItem);
            };
            Controls.Add(names);
        }

        public frmFileFormatWizardDps.FieldPickedDelegate CalledByDelegate { get; set; }
    }
}
