// Obfuscator helpers the updater pieces in this folder call: each member forwards to the framework
// or to a member of the control, worked out from the call site and its parallel line in the 002 copy.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SydaVan.Engine.Dps.Params;
using SydaVan.Winforms.Designer.UpdateControls;

namespace SydaVan.SwiftSort.DocProcSys
{
    internal static class ResourceLookup { public static DataTable aiwx(DataTableCollection tables, string name) => tables[name]; }
    internal static class UpdateSourceResolver { public static DataTableCollection akgh(DataSet updates) => updates.Tables; }
    internal static class RowCountProvider { public static int uap(DataRowCollection rows) => rows.Count; }
    internal static class TableRowsProvider { public static DataRowCollection uav(DataTable table) => table.Rows; }
    internal static class StringComparer2 { public static bool rby(string a, string b) => string.Equals(a, b); }
    internal static class StringNormalizer { public static string qxo(string text) => text.ToLower(); }
    internal static class BuilderText { public static string qsw(object value) => Convert.ToString(value); }
    internal static class ChildRowGetter { public static object uaz(DataRow row, int index) => row[index]; }
    internal static class RowIndexer { public static DataRow abto(DataRowCollection rows, int index) => rows[index]; }
    internal static class MessageBoxShower
    {
        public static DialogResult agkb(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon) => MessageBox.Show(text, caption, buttons, icon);
    }
    internal static class TableColumnMapper { public static DataColumn akgl(DataColumnCollection columns, string name) => columns.Add(name); }
    internal static class ColumnCollectionProvider { public static DataColumnCollection akgj(DataTable table) => table.Columns; }
    internal static class TableMerger { public static void akgp(DataTable table, DataTable other) => table.Merge(other); }
    internal static class DataGridViewProvider { public static DataGridViewRowCollection agfn(DataGridView grid) => grid.Rows; }
    internal static class CellValueReader { public static object agin(DataGridViewCell cell) => cell.Value; }
    internal static class CellLookup { public static DataGridViewCell ajkx(DataGridViewCellCollection cells, string name) => cells[name]; }
    internal static class RowCellAccessor { public static DataGridViewCellCollection aghd(DataGridViewRow row) => row.Cells; }
    internal static class InstanceHolder018 { public static object aead(Type type, string value, bool ignoreCase) => Enum.Parse(type, value, ignoreCase); }
    internal static class RuntimeTypeResolver { public static Type qmw(RuntimeTypeHandle handle) => Type.GetTypeFromHandle(handle); }
    internal static class StringChecks { public static bool qno(string text) => string.IsNullOrEmpty(text); }
    internal static class CellValueWriter { public static void aghv(DataGridViewCell cell, object value) => cell.Value = value; }
    internal static class CellStyleFactory { public static DataGridViewCellStyle agoj() => new DataGridViewCellStyle(); }
    internal static class CellStyleSetter { public static void agnz(DataGridViewCellStyle style, Color color) => style.ForeColor = color; }
    internal static class DefaultStyleProvider { public static Color ahgb() => Color.Red; }
    internal static class RowStyleApplier { public static void akaf(DataGridViewCell cell, DataGridViewCellStyle style) => cell.Style = style; }
    internal static class jdb { public static bool ajzd(List<Guid> ids, Guid id) => ids.Contains(id); }
    internal static class jdc { public static bool ajzf(List<Guid> ids, Guid id) => ids.Remove(id); }
    internal static class jdd { public static int ajzh(List<Guid> ids) => ids.Count; }
    internal static class jgv { public static Guid akgr(LocalDownloader downloader) => downloader.Id; }
    internal static class jgw { public static long akgt(LocalDownloader downloader) => downloader.TotalBytesDownloaded; }
    internal static class jgx { public static LocalDownloaderArgs akgv(LocalDownloader downloader) => downloader.DownloadArgs; }
    internal static class jgy { public static string akgx(LocalDownloaderArgs args) => args.DestFinalDir; }
    internal static class jgz { public static void akgz(LocalDownloader downloader, bool cancelled) => downloader.Cancelled = cancelled; }
    internal static class jha { public static DownloadAction akhb(LocalDownloader downloader) => downloader.Action; }
    internal static class jhb { public static decimal akhd(LocalDownloader downloader) => downloader.percent; }
    internal static class jcw { public static void ajyt(BackgroundWorker downloader) => downloader.CancelAsync(); }
    internal static class iym { public static string ajpz(LocalDownloaderArgs args) => args.SourceFile; }
    internal static class iyp { public static string ajqf(LocalDownloaderArgs args) => args.DestFinalDir; }
    internal static class ixh { public static int ajnp(decimal percent) => Convert.ToInt32(percent); }
    internal static class SingletonHolder564 { public static void xeo(Control control, bool enabled) => control.Enabled = enabled; }
    internal static class ExceptionFactory3 { public static Exception raw(string message) => new Exception(message); }
    internal static class AliasBuilder { public static string qmq(object text, object value) => string.Concat(text, value); }
    internal static class ExceptionDescriber { public static string udt(Exception exception) => exception.Message; }
    internal static class jdf { public static Exception ajzl(AsyncCompletedEventArgs e) => e.Error; }
    internal static class jdg { public static bool ajzn(AsyncCompletedEventArgs e) => e.Cancelled; }
    internal static class jdi { public static object ajzr(RunWorkerCompletedEventArgs e) => e.Result; }
    internal static class jda { public static object ajzb(ProgressChangedEventArgs e) => e.UserState; }
    internal static class hkk { public static void agob(DataGridViewCellStyle style, Color color) => style.BackColor = color; }
    internal static class ColumnCellProvider { public static DataGridViewCellStyle aglx(DataGridViewRow row) => row.DefaultCellStyle; }
    internal static class StringFormatter { public static string qlm(string format, object first, object second) => string.Format(format, first, second); }
    internal static class InstanceHolder412 { public static void afel(int exitCode) => Environment.Exit(exitCode); }
    internal static class ComputerInfoReader { public static DateTime qli() => DateTime.Now; }
    internal static class DateNormalizer { public static DateTime afur(ref DateTime date) => date.Date; }
    internal static class jdk { public static string ajzv(ref DateTime date) => date.ToShortDateString(); }
    internal static class jbl { public static void ajvx(List<UpdateRecord> records, UpdateRecord record) => records.Add(record); }
    internal static class jbk { public static UpdateRecord ajvv(string folder, string source, DateTime stamp) => new UpdateRecord(folder, source, stamp); }
    internal static class hcd { public static DialogResult afxn(string message) => MessageBox.Show(message); }
    internal static class CheckStateReader { public static bool afuz(CheckBox checkBox) => checkBox.Checked; }
    internal static class jgl { public static Form akfx(Control control) => control.FindForm(); }
    internal static class hcm { public static void afyf(Form form) => form.Close(); }
    internal static class hxt { public static object ahot(DataGridViewRow row) => row.Tag; }
    internal static class EnumeratorDisposer { public static void qnk(IDisposable disposable) => disposable.Dispose(); }
}

namespace SydaVan.Winforms.Designer.UpdateControls
{
    // Helpers that reach the control's own private members, so they sit inside the control.
    public partial class UcDpsUpdater
    {
        private static class LogWriter2 { public static void ajwn(UcDpsUpdater updater, string message) => updater.WriteLog(message); }
        private static class FileNameResolver { public static string akad(UcDpsUpdater updater, DownloadFileType fileType) => updater.GetPathFor(fileType); }
        private static class jfx { public static void akev(UcDpsUpdater updater) => updater.ApplySortMode(DataGridViewColumnSortMode.Automatic); }
        private static class jcv { public static DataGridViewRow ajyr(UcDpsUpdater updater, Guid id, DataGridView grid) => updater.FindRowByGuid(id, grid); }
        private static class jcp { public static void ajyf(UcDpsUpdater updater) => updater.ApplyRowStyles(); }

        /// <summary>
        /// Sets the type column of every row of one manifest table to the table's type name, adding
        /// the column first when the table has none.
        /// </summary>
        private static class ColumnValueSetter
        {
            public static void akgn(UcDpsUpdater updater, DataTable table, string column, string value)
            {
                if (!table.Columns.Contains(column))
                    table.Columns.Add(column);
                foreach (DataRow row in table.Rows)
                    row[column] = value;
            }
        }
    }
}
