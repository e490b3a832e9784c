/*
 * Holds one address as plain fields, filled either from sixteen values or from the current row of
 * an SQLite reader. The reader constructor looks up each column name through
 * PayloadLoader.GetString and reads text columns as strings and three columns as Int32. It also
 * prefixes Reference when it has a value.
 */
using System;
using System.Data.SQLite;

//====================================================
internal struct AddressRecord
{
	internal string Line1;
	internal string Line2;
	internal string Line3;
	internal string Line4;
	internal string Line5;
	internal string Postcode;
	internal string Town;
	internal string County;
	internal string Country;
	internal string Region;
	internal string District;
	internal string Reference;
	internal string Ward;
	internal int ZoneCode;
	internal int RecordId;
	internal int RecordLength;

	//----------------------------------------------------
	internal AddressRecord(string line1, string line2, string line3, string line4, string line5,
		string postcode, string town, string county, string country, string region, string district,
		string ward, string reference, int zoneCode, int recordId, int recordLength)
	{
		Line1 = line1;
		Line2 = line2;
		Line3 = line3;
		Line4 = line4;
		Line5 = line5;
		Postcode = postcode;
		Town = town;
		County = county;
		Country = country;
		Region = region;
		District = district;
		Ward = ward;
		Reference = reference;
		ZoneCode = zoneCode;
		RecordId = recordId;
		RecordLength = recordLength;
	}

	//----------------------------------------------------
	internal AddressRecord(SQLiteDataReader reader, SydaVan.Core.Burst.Address.Styling styling)
	{
		// The indexer reads the row the reader is currently on, so Read() must already have
		// returned true.
		Line1 = Convert.ToString(reader[PayloadLoader.GetString(7994)]);
		Line2 = Convert.ToString(reader[PayloadLoader.GetString(5910)]);
		Line3 = reader[PayloadLoader.GetString(7399)].ToString();
		Line4 = reader[PayloadLoader.GetString(8058)].ToString();
		Line5 = reader[PayloadLoader.GetString(8031)].ToString();
		Postcode = reader[PayloadLoader.GetString(7485)].ToString();
		Town = reader[PayloadLoader.GetString(7450)].ToString();
		County = reader[PayloadLoader.GetString(7500)].ToString();
		Country = reader[PayloadLoader.GetString(7469)].ToString();
		Region = reader[PayloadLoader.GetString(8009)].ToString();
		District = reader[PayloadLoader.GetString(8122)].ToString();
		Ward = reader[PayloadLoader.GetString(7365)].ToString();
		Reference = reader[PayloadLoader.GetString(7536)].ToString();
		// Convert.ToInt32 throws on a DBNull value, so ZoneCode, RecordId and RecordLength need
		// non-null columns, while a DBNull text column becomes an empty string.
		ZoneCode = Convert.ToInt32(reader[PayloadLoader.GetString(8046)]);
		RecordId = Convert.ToInt32(reader[PayloadLoader.GetString(7983)]);

		// A null or empty Reference stays as read. Otherwise the PayloadLoader prefix goes in
		// front, so "123" becomes that prefix followed by "123".
		if (!string.IsNullOrEmpty(Reference))
		{
			Reference = string.Concat(PayloadLoader.GetString(7986), Reference);
		}

		RecordLength = Convert.ToInt32(reader[PayloadLoader.GetString(7946)]);
	}
}
