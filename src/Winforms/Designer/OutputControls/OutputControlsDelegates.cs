/*
 * Delegate that passes a single bool to a handler, with no sender.
 */
namespace SydaVan.Winforms.Designer.OutputControls {
    public delegate void BoolChangedEvent(bool value);
}
