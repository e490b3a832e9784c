namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// Titles and descriptions of the database wizard's object page, one pair for each kind of object listed.
    /// </summary>
    internal static class WizardTexts
    {
        public const string TablesPageTitle = "Tables";
        public const string TablesPageDescription = "Choose the table to read.";
        public const string ViewsPageTitle = "Views";
        public const string ViewsPageDescription = "Choose the view to read.";
        public const string StoredProceduresPageTitle = "Stored procedures";
        public const string StoredProceduresPageDescription = "Choose the stored procedure to run.";
    }
}
