/*
 * NullField is 0, so it is default(ParseNameFrom) and the value of any unassigned field of this
 * type.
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
