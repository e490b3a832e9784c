namespace SydaVan.IO.Columns
{
    /// <summary>
    /// The dBase fields of a simple structure string ("NAME C 30, ..."), as SimpleStructure reads them.
    /// </summary>
    public class DbfFieldArray
    {
        public DbfFieldArray(string simpleStructure)
        {
            Fields = SimpleStructure.DbfFieldArrayFromSimpleStructure(simpleStructure);
        }

        public DbfField[] Fields { get; }
    }
}
