namespace SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// Same members and order as LocalDownloadFileType.
    /// </summary>
    public enum DownloadFileType
    {
        Repository,
        Paf,
        Xsl,
        Home,
        Help // refers to Training videos now
    }
    
}
