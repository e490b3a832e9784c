namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// What the evaluation check is given.
    /// </summary>
    public class ReportParams
    {
        public string LicenceKey { get; set; }
    }
}
