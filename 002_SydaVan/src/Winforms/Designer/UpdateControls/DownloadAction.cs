/*
 * Holds three parallel pairs of enums, one pair each for plain, HTTP and local downloads. In every
 * pair, one enum names the same four steps (download, move, unzip, all done) and the other the
 * same five file kinds. Every enum is numbered implicitly from zero.
 */
using SydaVan.LL.SortMessages;

namespace SydaVan.Winforms.Designer.UpdateControls
{
    public enum DownloadAction
    {
        DownloadActionDownload = 0,
        DownloadActionMove,
        DownloadActionUnzip,
        /// <summary>
        /// AllDone takes the value 3 implicitly, after Download 0, Move 1 and Unzip 2.
        /// </summary>
        DownloadActionAllDone
    }

    public enum DownloadFileType
    {
        Repository = 0,
        Paf,
        Xsl,
        Home,
        Help
    }

    public enum HttpDownloadAction
    {
        DownloadActionDownload = 0,
        DownloadActionMove,
        DownloadActionUnzip,
        DownloadActionAllDone
    }

    public enum HttpDownloadFileType
    {
        Repository = 0,
        Paf,
        Xsl,
        Home,
        Help
    }

    public enum LocalDownloadAction
    {
        DownloadActionDownload = 0,
        DownloadActionMove,
        DownloadActionUnzip,
        DownloadActionAllDone
    }

    public enum LocalDownloadFileType
    {
        Repository = 0,
        Paf,
        Xsl,
        Home,
        Help
    }
}
