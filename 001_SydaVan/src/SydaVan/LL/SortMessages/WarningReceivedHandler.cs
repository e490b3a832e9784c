/*
 * Handler signature for warning events; the warning data arrives as CYSALINWarningEventArgs.
 */
namespace SydaVan.LL.SortMessages
{
    public delegate void WarningReceivedHandler(object sender,
                                            CYSALINWarningEventArgs e);
}
