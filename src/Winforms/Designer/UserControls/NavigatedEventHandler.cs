namespace SydaVan.Winforms.Designer.UserControls {
	/// <summary>
	/// Raised with CYSALINNavigatedEventArgs after navigation.
	/// </summary>
	public delegate void NavigatedEventHandler( object sender, CYSALINNavigatedEventArgs e );

}
