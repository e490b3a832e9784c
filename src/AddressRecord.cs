/*
 * Holds one address entry as a value type, built either from sixteen given values or from the
 * current row of an SQLite reader. The reader path looks up each column name through StringTable
 * and wraps non-empty notes in a format string.
 */
using System;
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

	/// <summary>
	/// Copies each argument into its field; notes are stored as given, without the formatting that
	/// the reader constructor applies.
	/// </summary>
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
	/// Reads whatever row the reader is on, so the caller must have called Read first.
	/// </summary>
	internal AddressRecord(SQLiteDataReader reader, Styling styling)
	{
		Code = Convert.ToString(reader[StringTable.Lookup(3722)]);
		Name = Convert.ToString(reader[StringTable.Lookup(3747)]);
		Street = reader[StringTable.Lookup(3684)].ToString();
		City = reader[StringTable.Lookup(3604)].ToString();
		Region = reader[StringTable.Lookup(3651)].ToString();
		PostalCode = reader[StringTable.Lookup(3730)].ToString();
		Country = reader[StringTable.Lookup(3754)].ToString();
		Phone = reader[StringTable.Lookup(3642)].ToString();
		Email = reader[StringTable.Lookup(3381)].ToString();
		Fax = reader[StringTable.Lookup(3691)].ToString();
		Mobile = reader[StringTable.Lookup(3339)].ToString();
		Website = reader[StringTable.Lookup(3667)].ToString();
		Notes = reader[StringTable.Lookup(3826)].ToString();
		// Convert.ToInt32 throws on DBNull, so the rank, sequence and flags columns must hold
		// values.
		Rank = Convert.ToInt32(reader[StringTable.Lookup(3718)]);
		Sequence = Convert.ToInt32(reader[StringTable.Lookup(3585)]);
		// Empty notes skip formatting, so they stay empty instead of becoming the bare format
		// text.
		bool flag = !string.IsNullOrEmpty(Notes);
		if (flag)
		{
			Notes = string.Format(StringTable.Lookup(4059), Notes);
		}
		Flags = Convert.ToInt32(reader[StringTable.Lookup(4067)]);
	}
}
