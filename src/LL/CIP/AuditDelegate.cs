namespace SydaVan.LL.CIP
{
    /// <summary>Receives a progress message or a warning from the CIP capture and upload.</summary>
    public delegate void AuditDelegate(string message);
}
