namespace SydaVan.LL.SortMessages {
    /// <summary>
    /// Carries warnings that do not stop processing, reported through CYSALINWarningEventArgs.
    /// </summary>
    public delegate void WarningReceivedHandler( object sender, CYSALINWarningEventArgs e );
}
