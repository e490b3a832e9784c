/*
 * Sources for parsing a name; NullField is 0 and therefore the default.
 */
namespace SydaVan.LL.Swift.Options.Inputs
{
    public enum ParseNameFrom
    {
        NullField,
        NameField,
        TFSXFields,
        MostComplete
    }
}
