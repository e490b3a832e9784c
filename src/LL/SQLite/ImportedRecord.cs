namespace SydaVan.LL.SQLite
{
    /// <summary>Progress of an import: the number of records written so far.</summary>
    public delegate void ImportedRecord(int processed);

    /// <summary>End of an import: the number of records written.</summary>
    public delegate void FinishedImporting(int processed);
}
