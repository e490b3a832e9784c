/*
 * Builds one styled address from an imported record and passes it to any SaveRequested subscriber,
 * along with the shared SQLite command, row number, zone code and record id. The constructor only
 * stores its inputs. ImportAddress does the work. With no subscriber, the address is built but
 * nothing is saved.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Import;

internal class AddressImportWriter
{
	private AddressRecord record;

	private Styling styling;

	private BurstAddress currentAddress;

	private SQLiteCommand command;

	private int rowNumber;

	public BurstAddress CurrentAddress
	{
		get
		{
			return currentAddress;
		}
	}

	public int RowNumber
	{
		get
		{
			return rowNumber;
		}
	}

	public event AddressSaveHandler SaveRequested;

	public AddressImportWriter(AddressRecord record, Styling styling, int rowNumber, SQLiteCommand command)
	{
		this.record = record;
		this.styling = styling;
		this.rowNumber = rowNumber;
		this.command = command;
	}

	public void ImportAddress()
	{
		// Clearing first means that if the BurstAddress constructor throws, CurrentAddress is null
		// rather than an earlier address.
		currentAddress = null;
		try
		{
			currentAddress = new BurstAddress(record.Line1, record.Line2, record.Line3, record.Line4, record.Line5, record.Postcode, record.Town, record.County, record.Country, record.Region, record.District, record.Ward, record.Reference, record.RecordLength, styling);
			SaveRequested?.Invoke(command, RowNumber, record.ZoneCode, record.RecordId, currentAddress);
		}
		catch (Exception)
		{
			// Rethrows with the original stack trace kept.
			throw;
		}
	}

	public delegate void AddressSaveHandler(SQLiteCommand command, int rowNumber, int zoneCode, int recordId, BurstAddress address);
}
