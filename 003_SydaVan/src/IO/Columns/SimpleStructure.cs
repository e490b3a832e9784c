/*
 * Derives DBF header sizes from a simple structure string, counting fields by the same triple rule
 * as the field parser. Header length is 1 + (fields + 1) × 32, so two fields give 97, and record
 * length is the first entry plus one.
 */
using System;

namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Summary description for DbfHeaderFromSimpleStructure.
    /// </summary>
    public partial class SimpleStructure 
	{
		public static DbfHeader DbfHeaderFromSimpleStructure(string structure) 
		{
			try 
			{
                string[] entries = structure.Split(new char[] { ',' });
				int fieldQty;
				DbfHeader dbfHeader = new DbfHeader();
				
				fieldQty = (entries.Length - 2) / 3;    // Each entry has: FieldName, Address, FieldSize.
				dbfHeader.headerLen = Convert.ToInt16(1 + ((fieldQty + 1) * 32));
				dbfHeader.recordLen = Convert.ToInt16(Convert.ToInt32(entries[0]) + 1);
			
				return dbfHeader;
			} 
			catch(Exception e) 
			{
				throw new Exception("question marks. Structure=" + structure + ". DbfHeader exception.", e);
			}
		}
	}
}
