// A helper of the update control that fills one column of a manifest table, nested in the control.
using System.Data;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public partial class UcDpsUpdater
    {
        /// <summary>
        /// Sets the type column of every row of one manifest table to the table's type name, adding
        /// the column first when the table has none.
        /// </summary>
        private static class ColumnValueSetter
        {
            public static void SetForAllRows(UcDpsUpdater updater, DataTable table, string column, string value)
            {
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column);
                foreach (DataRow row in table.Rows)
                    row[column] = value;
            }
        }
    }
}
