/*
 * Steps numbered 0 to 3, laid out exactly like HttpDownloadAction and LocalDownloadAction.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{
    public enum DownloadAction
    {
        DownloadActionDownload,
        DownloadActionMove,
        DownloadActionUnzip,
        DownloadActionAllDone
    }
}
