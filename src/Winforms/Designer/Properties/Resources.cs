using System.Drawing;

namespace SydaVan.Winforms.Designer.Properties
{
    /// <summary>
    /// Images of the designer controls. No image ships with the parts, so each one is none.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap picnav_starts_first_24x24 => null;
        internal static Bitmap picnav_starts_prev_24x24 => null;
        internal static Bitmap picnav_starts_next_24x24 => null;
        internal static Bitmap picnav_starts_last_24x24 => null;
    }
}
