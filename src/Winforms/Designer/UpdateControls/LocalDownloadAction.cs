/*
 * Values 0 to 3, matching DownloadAction and HttpDownloadAction by name and number.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{
    public enum LocalDownloadAction
    {
        DownloadActionDownload,
        DownloadActionMove,
        DownloadActionUnzip,
        DownloadActionAllDone
    }
}
