namespace SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// Same members and order as DownloadFileType.
    /// </summary>
    public enum HttpDownloadFileType
    {
        Repository,
        Paf,
        Xsl,
        Home,
        Help // refers to Training videos now
    }
    
}
