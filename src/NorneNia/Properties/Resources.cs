using System.Drawing;

namespace SydaVan.NorneNia.Properties
{
    /// <summary>
    /// The main window's images and texts. No resource file ships with the parts, so each image is none and each
    /// text empty.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap DPSMainWindowFileDropHere => null;
        internal static Bitmap DPSLogo1 => null;
        internal static Bitmap licence => null;
        internal static string OUTPUTFOLDERNOTFOUND => "";
    }
}
