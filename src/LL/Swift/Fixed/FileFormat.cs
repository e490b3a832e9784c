/*
 * Input file formats numbered implicitly from zero; NotDefined is 0, so a default-initialised
 * value means no format.
 */
namespace SydaVan.LL.Swift.Fixed    
{
    public enum FileFormat
    {
        NotDefined,
        TabDelimited,
        CSVDelimited,
        PipeDelimited,
        FlatDelimited,
        Delimited,
        FlatFixed,
        XLS,
        DBF,
        ICL,
        Foxpro,
        SQL,
        CygnusDBF,
        CygnusDataset,
        Access,
        Text,
        Datastream,
        XML
    }
}
