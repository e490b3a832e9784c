using System;
using System.Data;
using System.Windows.Forms;
using SydaVan.SwiftSort.Updates;
using SydaVan.SwiftSort.DocProcSys;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    using System.ComponentModel;

    public partial class UcDpsUpdater : UserControl
    {
        /// <summary>
        /// Builds the grid source from up to three tables; returns null and sets hasLoadFailed when
        /// the check table's first cell matches the failure marker.
        /// </summary>
        private DataTable BuildUpdateTable(Updates updates)
        {
            DataTable check = ResourceLookup.aiwx(UpdateSourceResolver.akgh(updates), StringTable.Lookup(130527));
            // The check table's first row is read only when it has at least one row, so an empty
            // or missing table goes on to normal loading.
            if (check != null && RowCountProvider.uap(TableRowsProvider.uav(check)) > 0)
            {
                if (StringComparer2.rby(StringNormalizer.qxo(Convert.ToString(ChildRowGetter.uaz(RowIndexer.abto(TableRowsProvider.uav(check), 0), 0))), StringTable.Lookup(130531)))
                {
                    // The message box appears only in interactive mode; in auto mode the failure
                    // is just logged.
                    if (autoDownload == false)
                        MessageBoxShower.agkb(StringTable.Lookup(130541), StringTable.Lookup(130379), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    LogWriter2.ajwn(this, StringTable.Lookup(130404));
                    hasLoadFailed = true;
                    return null;
                }
            }
            DataTable result = ResourceLookup.aiwx(UpdateSourceResolver.akgh(updates), DpsTableKey);
            if (result != null)
            {
                // Each table gets the same column mapping and name column before merging, so
                // merged rows share one schema.
                TableColumnMapper.akgl(ColumnCollectionProvider.akgj(result), ColumnMapping);
                ColumnValueSetter.akgn(this, result, FileTypeColumn, DpsNameColumn);
            }
            DataTable tableT = ResourceLookup.aiwx(UpdateSourceResolver.akgh(updates), DpsSecondTableKey);
            if (tableT != null)
            {
                TableColumnMapper.akgl(ColumnCollectionProvider.akgj(tableT), ColumnMapping);
                ColumnValueSetter.akgn(this, tableT, FileTypeColumn, DpsSecondNameColumn);
            }
            DataTable tableK = ResourceLookup.aiwx(UpdateSourceResolver.akgh(updates), ThirdTableKey);
            if (tableK != null)
            {
                TableColumnMapper.akgl(ColumnCollectionProvider.akgj(tableK), ColumnMapping);
                ColumnValueSetter.akgn(this, tableK, FileTypeColumn, ThirdNameColumn);
            }
            // The first table that exists is the base and the later ones merge into it; for
            // example, with only the second and third tables present, the third merges into the
            // second.
            if (result != null)
            {
                if (tableT != null)
                    TableMerger.akgp(result, tableT);
                if (tableK != null)
                    TableMerger.akgp(result, tableK);
                return result;
            }
            else if( tableT != null)
            {
                if (tableK != null)
                    TableMerger.akgp(tableT, tableK);
                return tableT;
            }
            else if (tableK != null)
            {
                return tableK;
            }
            else return null;
        }

        /// <summary>
        /// Marks a row as pending when the file name resolved for its file type passes the string
        /// check.
        /// </summary>
        private void MarkPendingRows()
        {
            foreach (System.Windows.Forms.DataGridViewRow row in DataGridViewProvider.agfn(updateGrid))
            {
                string fileTypeText = Convert.ToString(CellValueReader.agin(CellLookup.ajkx(RowCellAccessor.aghd(row), FileTypeColumn)));
                // The file type cell is parsed into DownloadFileType ignoring case; text that is
                // not a member throws.
                DownloadFileType fileType = (DownloadFileType)InstanceHolder018.aead(RuntimeTypeResolver.qmw(typeof(DownloadFileType).TypeHandle), fileTypeText, true);
                if (string.IsNullOrEmpty(FileNameResolver.akad(this, fileType)))
                {
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ActionColumn), PendingText);
                    System.Windows.Forms.DataGridViewCell cell = CellLookup.ajkx(RowCellAccessor.aghd(row), ActionColumn);
                    // A new style is built for each cell so the rows do not share one style
                    // object.
                    System.Windows.Forms.DataGridViewCellStyle style = CellStyleFactory.agoj();
                    CellStyleSetter.agnz(style, DefaultStyleProvider.ahgb());
                    RowStyleApplier.akaf(cell, style);
                }
            }
        }

        /// <summary>
        /// Runs once per finished downloader; its id is dropped from SelectedIds and the row is
        /// marked as failed, succeeded, or newly installed with its date recorded.
        /// </summary>
        private void OnLocalDownloadCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                LocalDownloader downloader = (LocalDownloader)sender;
                // The id may already have been removed by the progress handler when the row was
                // cancelled, so it is only removed if it is still there.
                if (jdb.ajzd(SelectedIds, jgv.akgr(downloader)))
                    jdc.ajzf(SelectedIds, jgv.akgr(downloader));
                // When no selected ids remain, every download has ended, so the start, browse and
                // cancel buttons come back and stop is turned off.
                if (jdd.ajzh(SelectedIds) == 0)
                {
                    SingletonHolder564.xeo(startButton, true);
                    SingletonHolder564.xeo(stopButton, false);
                    SingletonHolder564.xeo(browseButton, true);
                    SingletonHolder564.xeo(cancelButton, true);
                    jfx.akev(this);
                }

                System.Windows.Forms.DataGridViewRow row = jcv.ajyr(this, jgv.akgr(downloader), updateGrid);
                // A downloader without a matching grid row cannot report its result, so this
                // throws and the error goes to the catch below.
                if (row == null)
                    throw ExceptionFactory3.raw(AliasBuilder.qmq(MissingDownloaderFormat, (object)jgv.akgr(downloader)));
                // Order matters: an error is checked first, then cancellation, then an exception
                // passed as the result; a download is treated as completed only when none of these
                // apply.
                if (jdf.ajzl(e) != null)
                {
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnSelected), ExceptionDescriber.udt(jdf.ajzl(e)));
                }
                else if (jdg.ajzn(e) == true)
                {
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnSelected), SuccessText);
                    // The download finished but reported a count above zero, so the row gets the
                    // error colour.
                    if (jgw.akgt(downloader) > 0)
                        hkk.agob(ColumnCellProvider.aglx(row), ErrorRowColor);
                    if (autoDownload == true)
                        LogWriter2.ajwn(this, AliasBuilder.qmq(StringTable.Lookup(130746), CellValueReader.agin(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnFileName))));
                }
                else if (jdi.ajzr(e) is System.Exception)
                {
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnSelected), ExceptionDescriber.udt(jdi.ajzr(e) as System.Exception));
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnProgress), StringTable.Lookup(130614));
                    LogWriter2.ajwn(this, StringFormatter.qlm(StringTable.Lookup(130575), iym.ajpz(jgx.akgv(downloader)), ExceptionDescriber.udt(jdi.ajzr(e) as System.Exception)));
                    // In auto mode a failed file records -1 through InstanceHolder412, the same
                    // value the catch blocks use.
                    if (autoDownload == true)
                        InstanceHolder412.afel(-1);
                }
                else
                {
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnSelected), UnknownActionText);
                    // The check box is cleared so a later run does not select this file again.
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), CheckColumn), (object)false);
                    // The same normalized time goes into the status cell, and a fresh reading is
                    // stored with the update item.
                    DateTime now = ComputerInfoReader.qli();
                    now = DateNormalizer.afur(ref now);
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnStatus), jdk.ajzv(ref now));
                    jbl.ajvx(updateItems, jbk.ajvv(jgy.akgx(jgx.akgv(downloader)), iym.ajpz(jgx.akgv(downloader)), ComputerInfoReader.qli()));
                    hkk.agob(ColumnCellProvider.aglx(row), NewRowColor);
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnProgress), StringTable.Lookup(130614));
                    LogWriter2.ajwn(this, AliasBuilder.qmq(StringTable.Lookup(130620), iym.ajpz(jgx.akgv(downloader))));
                    LogWriter2.ajwn(this, AliasBuilder.qmq(StringTable.Lookup(131029), iyp.ajqf(jgx.akgv(downloader))));
                }

                jcp.ajyf(this);
            }
            catch (Exception ex)
            {
                // In auto mode errors are only logged and no dialog is shown; otherwise the user
                // sees the message.
                if (autoDownload == true)
                {
                    LogWriter2.ajwn(this, AliasBuilder.qmq(UpdateErrorFormat, ExceptionDescriber.udt(ex)));
                    InstanceHolder412.afel(-1);
                }
                else
                {
                    hcd.afxn(AliasBuilder.qmq(UpdateErrorFormat, ExceptionDescriber.udt(ex)));
                }
            }
            // Kept outside the try so the panel can still close after a failure once the last
            // selected download ends, if auto mode or the auto check box asks for it.
            if ((jdd.ajzh(SelectedIds) == 0) && ((autoDownload == true) || (CheckStateReader.afuz(autoCheckBox) == true)))
            {
                hcm.afyf(jgl.akfx(this));
            }
        }

        /// <summary>
        /// Updates one grid row as the downloader moves through its stages, or stops it if the row
        /// was cancelled.
        /// </summary>
        private void OnLocalDownloadProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            try
            {
                LocalDownloader downloader = (LocalDownloader)sender;
                System.Windows.Forms.DataGridViewRow row = jcv.ajyr(this, jgv.akgr(downloader), updateGrid);
                if (row == null)
                    throw ExceptionFactory3.raw(AliasBuilder.qmq(MissingDownloaderFormat, (object)jgv.akgr(downloader)));
                // A cancelled row stops its downloader and takes its id out of SelectedIds, so the
                // completed handler does not wait for it.
                if ((bool)hxt.ahot(row) == true)
                {
                    jcw.ajyt(downloader);
                    jgz.akgz(downloader, true);
                    CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ColumnProgress), StringTable.Lookup(127195));
                    if (jdb.ajzd(SelectedIds, jgv.akgr(downloader)) == true)
                    {
                        jdc.ajzf(SelectedIds, jgv.akgr(downloader));
                    }
                }
                else
                {
                    // Actions not listed leave the row as it is.
                    switch (jha.akhb(downloader))
                    {
                        case DownloadAction.DownloadActionDownload:
                            CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ActionTextColumn), (object)ixh.ajnp(jhb.akhd(downloader)));
                            break;
                        case DownloadAction.DownloadActionUnzip:
                            // During unzip the action column shows the text of the progress
                            // event's value.
                            CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ActionColumn), Convert.ToString(jda.ajzb(e)));
                            break;
                        case DownloadAction.DownloadActionMove:
                            CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ActionColumn), moveActionText);
                            break;
                        case DownloadAction.DownloadActionAllDone:
                            CellValueWriter.aghv(CellLookup.ajkx(RowCellAccessor.aghd(row), ActionColumn), allDoneActionText);
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                if (autoDownload == true)
                {
                    LogWriter2.ajwn(this, AliasBuilder.qmq(DownloadErrorFormat, ExceptionDescriber.udt(ex)));
                    InstanceHolder412.afel(-1);
                }
                else
                {
                    hcd.afxn(AliasBuilder.qmq(DownloadErrorFormat, ExceptionDescriber.udt(ex)));
                }
            }

        }
        /// <summary> 
        /// Gets called when user control is to be disposed. 
        /// </summary> 
        protected override void Dispose(bool disposing)
        {
            // components is only disposed when the call comes from Dispose(), not from a
            // finalizer.
            if (disposing && (components != null))
                EnumeratorDisposer.qnk(components);
            base.Dispose(disposing);
        }
    }
}
