using System.Data.SQLite;

using SydaVan.Core.Burst.Address;

internal struct AddressRecord
{
	internal string Code;

	internal string Name;

	internal string Street;

	internal string City;

	internal string Region;

	internal string PostalCode;

	internal string Country;

	internal string Phone;

	internal string Email;

	internal string Fax;

	internal string Mobile;

	internal string Notes;

	internal string Website;

	internal int Rank;

	internal int Sequence;

	internal int Flags;

	internal AddressRecord(string code, string name, string street, string city, string region, string postalCode, string country, string phone, string email, string fax, string mobile, string website, string notes, int rank, int sequence, int flags)
	{
		this.Code = code;
		this.Name = name;
		this.Street = street;
		this.City = city;
		this.Region = region;
		this.PostalCode = postalCode;
		this.Country = country;
		this.Phone = phone;
		this.Email = email;
		this.Fax = fax;
		this.Mobile = mobile;
		this.Website = website;
		this.Notes = notes;
		this.Rank = rank;
		this.Sequence = sequence;
		this.Flags = flags;
	}

	/// <summary>
	/// Builds a record from the current row of the reader; the reader must already be positioned on
	/// a row.
	/// </summary>
	internal AddressRecord(SQLiteDataReader reader, Styling styling)
	{
		// Code and Name go through a different conversion than the other text columns.
		Code = BuilderText.qsw(ColumnReader.twd(reader, StringTable.Lookup(3722)));
		Name = BuilderText.qsw(ColumnReader.twd(reader, StringTable.Lookup(3747)));
		Street = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3684)));
		City = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3604)));
		Region = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3651)));
		PostalCode = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3730)));
		Country = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3754)));
		Phone = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3642)));
		Email = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3381)));
		Fax = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3691)));
		Mobile = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3339)));
		Website = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3667)));
		Notes = SelfHolder249.zqi(ColumnReader.twd(reader, StringTable.Lookup(3826)));
		// Rank and Sequence are converted to integers from their columns by a separate helper.
		Rank = SelfHolder250.zqk(ColumnReader.twd(reader, StringTable.Lookup(3718)));
		Sequence = SelfHolder250.zqk(ColumnReader.twd(reader, StringTable.Lookup(3585)));
		// Notes is wrapped in a format string only when the check on its converted value fails;
		// otherwise it keeps the converted value.
		bool flag = !StringChecks.qno(Notes);
		if (flag)
		{
			Notes = MessageFormatter2.FormatMessage(StringTable.Lookup(4059), Notes);
		}
		// Flags is read after Notes is formatted, but it does not depend on Notes.
		Flags = SelfHolder251.zqm(ColumnReader.twd(reader, StringTable.Lookup(4067)));
	}
}
