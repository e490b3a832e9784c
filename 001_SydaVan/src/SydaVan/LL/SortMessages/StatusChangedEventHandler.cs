/*
 * Handler signature for status-change events; the event data arrives as
 * CYSALINStatusChangedEventArgs.
 */
namespace SydaVan.LL.SortMessages
{
    public delegate void StatusChangedEventHandler(object sender,
                                            CYSALINStatusChangedEventArgs e);
}
