/*
 * File format kinds numbered from zero, so Xsv is the default.
 */
namespace SydaVan.LL.kbCsv
{
    public enum KBFileFormat
    {
        Xsv = 0,
        Fxd,
        Odbc
    }
}
