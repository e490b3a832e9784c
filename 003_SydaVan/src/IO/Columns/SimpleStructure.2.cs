/*
 * Turns a comma-separated structure string into DbfField entries. The first two entries are
 * skipped, and each following triple of name, address and size becomes one character-typed field
 * with a trimmed, lowercased name. Any failure is rethrown with the structure text attached.
 */
using SydaVan.IO.Columns.LegacyFields;
using System;

namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Summary description for DbfFieldArrayFromSimpleStructure.
    /// </summary>
    public partial class SimpleStructure 
	{
		public static DbfField[] DbfFieldArrayFromSimpleStructure(string structure) 
		{
			try 
			{
                string[] entries = structure.Split(new char[] { ',' });
                int fieldQty;
				int cursor;
				DbfField[] dbfFields;
				
				// Integer division drops leftover entries. Eight entries give (8-2)/3 = 2 fields,
				// and an empty string gives one entry and (1-2)/3 = 0 fields.
				fieldQty = (entries.Length - 2) / 3;    // Each entry has: FieldName, Address, FieldSize.
				dbfFields = new DbfField[fieldQty];		
				
				cursor = 0;
				while (cursor < fieldQty) 
				{
					int nextPointer = 2 + (cursor * 3);

					dbfFields[cursor].fieldName = entries[nextPointer].Trim().ToLower();
					dbfFields[cursor].fieldType = 'C';
					dbfFields[cursor].address = Convert.ToInt32(entries[nextPointer + 1]);
					dbfFields[cursor].fieldLen = Convert.ToInt32(entries[nextPointer + 2]);	
					dbfFields[cursor].char_C = 'C';
					dbfFields[cursor].char_Exclaim = 'C';
					dbfFields[cursor].reserved3 = new byte[7];
					cursor++;
				}

				return dbfFields;
			}
			catch(Exception e) 
			{
				throw new Exception("question marks. Structure=" + structure + ". DbfFieldArrayFromSimpleStructure exception.", e);
			}
		}
	}
}
