namespace SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// The kind of item downloaded. Its values are positional.
    /// </summary>
    public enum LocalDownloadFileType
    {
        Repository,
        Paf,
        Xsl,
        Home,
        Help // refers to Training videos now
    }
    
}
