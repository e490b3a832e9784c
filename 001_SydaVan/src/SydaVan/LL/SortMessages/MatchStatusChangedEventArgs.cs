/*
 * Handler signature for match-status change events, passing the sender and a
 * CYSALINMatchStatusChangedEventArgs.
 */
namespace SydaVan.LL.SortMessages
{
    public delegate void MatchStatusChangedEventHandler(object sender, 
        CYSALINMatchStatusChangedEventArgs e);
}
