/*
 * Loads every row of the SourceFiles table into a dictionary keyed by each row's Name, storing
 * each row as an InfoRecord whose records compare by edition and count and merge by summing
 * counts.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using SydaVan.Core;

namespace SydaVan.Core.Indexes.SQLLite
{
	public struct InfoRecord
	{
		public string Name;

		public string Edition;

		public long Count;

		public InfoRecord(string name, string edition, long count)
		{
			Name = name ;
			Edition = edition ;
			Count = count ;
		}

		public InfoRecord(SQLiteDataReader r)
		{
			Name = r["Name"].ToString() ; 
			Edition = r["Edition"].ToString() ; 
			// Count is read through its string form, so a non-numeric value throws
			// FormatException.
			Count = Convert.ToInt64(r["Count"].ToString()) ; 
		}

		public bool Equals(InfoRecord obj)
		{
			// Name is not compared, so records with equal edition and count are equal.
			return (Count == obj.Count) && (Edition == obj.Edition) ;
		}

		public static bool operator ==(InfoRecord x, InfoRecord y)
		{
			return x.Equals(y) ; 
		}

		public static bool operator !=(InfoRecord x, InfoRecord y)
		{
			return !x.Equals(y) ; 
		}

		public static InfoRecord operator +(InfoRecord x, InfoRecord y)
		{
			// Keeps x's name and edition; counts 3 and 4 give 7.
			return new InfoRecord(x.Name, x.Edition, x.Count + y.Count) ; 
		}

		public override string ToString()
		{
			return "Name: "+Name+"; Edition: "+Edition+"; Count: "+Count ; 
		}

	}
	public class ImportInfo : Dictionary<string, InfoRecord>
	{
		public ImportInfo(SQLiteConnection conn)
		{
			using ( var c = new SQLiteCommand("SELECT * FROM SourceFiles", conn))
			using ( var r = c.ExecuteReader())
			{
				while (r.Read())
				{
					var ir = new InfoRecord(r) ; 
					// Dictionary.Add throws if two rows share a Name.
					this.Add(ir.Name, ir) ; 
				}
			}
		}

		public override string ToString()
		{
			string rv = null ; 
			foreach ( InfoRecord i in Values)
			{
				rv = Strings.Add(rv, i.ToString(), "\r\n") ; 
			}
			return rv ; 
		}

	}
}
