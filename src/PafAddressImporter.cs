/*
 * Builds a BurstAddress from one AddressRecord and a Styling, then reports it through a callback
 * together with the command, this importer's sequence and the record's rank and sequence. Run and
 * RunImport do the same work. A handler must be set, through SetImportCallback or the event,
 * before running, because ImportCompleted is invoked without a null check.
 */
using System;
using System.Data.SQLite;

internal class PafAddressImporter
{
    public event ImportCallback ImportCompleted;

    public delegate void ImportCallback(SQLiteCommand p0, int p1, int p2, int p3, SydaVan.Core.PAF.Import.BurstAddress p4);

    private AddressRecord address;
    private SydaVan.Core.Burst.Address.Styling styling;
    private SydaVan.Core.PAF.Import.BurstAddress importedAddress;
    private System.Data.SQLite.SQLiteCommand command;
    private int sequence;

    public SydaVan.Core.PAF.Import.BurstAddress ImportedAddress
    {
        get { return importedAddress; }
    }
    public int Sequence
    {
        get { return sequence; }
    }

    public PafAddressImporter(AddressRecord address, SydaVan.Core.Burst.Address.Styling styling, int sequence, System.Data.SQLite.SQLiteCommand command)
    {
        this.command = command;
        this.address = address;
        this.sequence = sequence;
        this.styling = styling;
    }

    /// <summary>
    /// Replaces any handlers already subscribed instead of adding one.
    /// </summary>
    public void SetImportCallback(ImportCallback callback) { ImportCompleted = callback; }

    public void Run() { RunImport(); }

    public void RunImport()
    {
        // Cleared first so ImportedAddress stays null if construction throws.
        importedAddress = null;
        try
        {
            importedAddress = new SydaVan.Core.PAF.Import.BurstAddress(address.Code, address.Name, address.Street, address.City, address.Region, address.PostalCode, address.Country, address.Phone, address.Email, address.Fax, address.Mobile, address.Website, address.Notes, address.Flags, styling);
            // The first sequence passed is the importer's own; the second is the record's.
            ImportCompleted(command, this.Sequence, address.Rank, address.Sequence, importedAddress);
        }
        catch (Exception ex)
        {
            throw;
        }
    }
}
