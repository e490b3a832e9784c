using System.Windows.Forms;

namespace SydaVan.Winforms.Utils
{
    /// <summary>
    /// Message boxes the designer controls show.
    /// </summary>
    public static class Messager
    {
        public static void showError(string message)
        {
            MessageBox.Show(message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    /// <summary>
    /// Texts of the designer controls' messages.
    /// </summary>
    public static class MessagingTemplates
    {
        public const string SchemaMissmatch = "The record does not match the file definition.";
    }
}
