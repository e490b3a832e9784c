namespace SydaVan.Winforms.Designer.UpdateControls
{
    /// <summary>
    /// Which product the updater serves; Show until Product names one. Its name goes into the
    /// history and log file names.
    /// </summary>
    public enum ApplicationKind
    {
        Show,
        Local,
        Internet
    }
}
