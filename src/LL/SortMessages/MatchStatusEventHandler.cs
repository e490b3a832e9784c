namespace SydaVan.LL.SortMessages {
    /// <summary>
    /// Raised with the sender and CYSALINMatchStatusChangedEventArgs, whose fields are defined with
    /// that type.
    /// </summary>
    public delegate void MatchStatusChangedEventHandler( object sender, CYSALINMatchStatusChangedEventArgs e );
}
