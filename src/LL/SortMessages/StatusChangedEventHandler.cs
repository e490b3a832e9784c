/*
 * Delegate for status-change notifications, passing the sender and CYSALINStatusChangedEventArgs.
 */
namespace SydaVan.LL.SortMessages {
	public delegate void StatusChangedEventHandler( object sender, CYSALINStatusChangedEventArgs e );
}
