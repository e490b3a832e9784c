/*
 * Values 0 to 3, with the same names and numbers as DownloadAction and LocalDownloadAction.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{
    public enum HttpDownloadAction
    {
        DownloadActionDownload,
        DownloadActionMove,
        DownloadActionUnzip,
        DownloadActionAllDone
    }
}
