using System.Drawing;
using System.Windows.Forms;

namespace SydaVan.UI.Dialogs
{
    /// <summary>
    /// Asks for one line of text: a prompt, a text box holding the proposed value, OK and Cancel.
    /// </summary>
    public class InputBoxDialog : Form
    {
        private readonly Label promptLabel = new Label { Location = new Point(12, 12), Size = new Size(360, 32) };
        private readonly TextBox valueBox = new TextBox { Location = new Point(12, 48), Size = new Size(360, 20) };
        /// <summary>
        /// Each button's DialogResult closes a modal dialog with that result when clicked, so no
        /// click handlers are needed.
        /// </summary>
        private readonly Button okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(216, 80) };
        private readonly Button cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(297, 80) };

        public InputBoxDialog(string prompt, string title, string value)
        {
            Text = title;
            promptLabel.Text = prompt;
            valueBox.Text = value;
            ClientSize = new Size(384, 115);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // CenterParent takes effect when the dialog is shown with ShowDialog and has an owner.
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            // Enter triggers OK and Escape triggers Cancel.
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Controls.AddRange(new Control[] { promptLabel, valueBox, okButton, cancelButton });
        }

        /// <summary>The text as entered, trimmed.</summary>
        public string Value => valueBox.Text.Trim();
    }
}
