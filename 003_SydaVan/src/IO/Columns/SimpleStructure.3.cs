/*
 * Returns the index of the first field whose trimmed name equals the given name ignoring case, or
 * -1 when none does.
 */
using System;

namespace SydaVan.IO.Columns 
{
    /// <summary>
    /// Summary description for IndexOfField.
    /// </summary>
    public partial class SimpleStructure 
	{
		public static int IndexOfField(DbfField[] fields, string fieldName) 
		{
			for (int i = 0; i < fields.Length; i++)
				if (fields[i].fieldName.Trim().ToLower() == fieldName.ToLower())
					return i;
			return -1; 
		}
	}
}
