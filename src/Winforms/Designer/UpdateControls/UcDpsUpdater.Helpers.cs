using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    // Members the other pieces of this part call but none of them defines, written from their callers.
    public partial class UcDpsUpdater
    {
        private void SetProductText(string product)
        {
            Text = product;
        }

        /// <summary>
        /// The folder local updates are read and copied from.
        /// </summary>
        private string GetSourceFolder()
        {
            return settings.ResourceUpdatesPath;
        }

        private Image GetColumnImage()
        {
            return Properties.Resources.PrimaryImage;
        }

        private static void SetHeaderText(DataGridViewColumnCollection columns, string name, string text)
        {
            columns[name].HeaderText = text;
        }

        private static string Localize(string text)
        {
            return text;
        }

        private static string GetSortKey(string fileName)
        {
            return Path.GetFileNameWithoutExtension(fileName);
        }

        /// <summary>
        /// Adds the columns the grid fills besides the manifest's own, then fills the sort key.
        /// </summary>
        private void PrepareTable(ref DataTable table)
        {
            foreach (string column in new[] { SizeColumn, ActionColumn, ColumnSelected, idColumn, orderColumn })
            {
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column);
            }
            NormalizeRowData(ref table);
        }

        /// <summary>
        /// Enables the start button when a row is ticked, as a change of the tick column does.
        /// </summary>
        private void UpdateSelectionState()
        {
            UpdateApplyState(this, new DataGridViewCellEventArgs(StatusColumn.Index, -1));
        }

        private void EndLoading()
        {
            IsLoading = false;
        }

        /// <summary>
        /// Shows the details of the row whose info cell was clicked.
        /// </summary>
        private void ExecuteRowAction(int index)
        {
            using (fmInfo info = new fmInfo(updateGrid.Rows[index]))
            {
                info.ShowDialog(this);
            }
        }
    }
}
