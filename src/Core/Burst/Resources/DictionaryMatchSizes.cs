/*
 * Enum giving Name, Address and Internet the fixed values 12, 50 and 2.
 */
namespace SydaVan.Core.Burst.Resources
{
    public enum DictionaryMatchSizes
    {
        Name = 12,
        Address = 50,
        Internet = 2
    }
}
