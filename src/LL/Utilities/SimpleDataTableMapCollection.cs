/*
 * Describes how one data-table field maps onto a slice of a simple table (a chunk index, an offset
 * and a length or a delimiter token) plus a truncation window. It also keeps such maps in a typed
 * list that can be searched by field name. Several property pairs read and write one backing
 * field, so either name may be used.
 */
using System;
using System.Collections;

namespace SydaVan.LL.Utilities {

public class SimpleDataTableMap {
	#region Private Members
	Int32  dtIndex;
	string dtFieldName;
	Int32  tableIndex;
	Int32  offset;
	Int32  length;
	char   delimiter;
	bool   useToken;
	Int32  truncationOffset;
	Int32  truncationLength;
	#endregion
	
	#region Public Properties
	public Int32 DataTableFieldIndex {
		get { return dtIndex; }
		set { dtIndex = value; }
	}
	
	public string DataTableFieldName {
		get { return dtFieldName; }
		set { dtFieldName = value; }
	}

	public Int32 SimpleTableFieldIndex {
		get { return tableIndex; }
		set { tableIndex = value; }
	}

	public Int32 SimpleTableFieldOffset {
		get { return offset; }
		set { offset = value; }
	}

	public Int32 SimpleTableFieldLength {
		get { return length; }
		set { length = value; }
	}

	public char SimpleTableFieldLengthToken {
		get { return delimiter; }
		set { delimiter = value; }
	}

	public bool UseToken {
		get { return useToken; }
		set { useToken = value; }
	}

	public Int32 TruncationOffset {
		get { return truncationOffset; }
		set { truncationOffset = value; }
	}

	public Int32 TruncationLength {
		get { return truncationLength; }
		set { truncationLength = value; }
	}

	// The names under which DPSSimpleStructure fills a map.
	public string ColumnName { get { return dtFieldName; } set { dtFieldName = value; } }
	/// <summary>
	/// Each alias reads and writes the same field as its counterpart above, so setting Ordinal also
	/// changes DataTableFieldIndex.
	/// </summary>
	public Int32 Ordinal { get { return dtIndex; } set { dtIndex = value; } }
	public Int32 SourceChunk { get { return tableIndex; } set { tableIndex = value; } }
	public Int32 SourceAddress { get { return offset; } set { offset = value; } }
	public Int32 Length { get { return length; } set { length = value; } }
	public char Token { get { return delimiter; } set { delimiter = value; } }
	public bool Stack { get { return useToken; } set { useToken = value; } }
	// The names under which FileWriter reads the truncated part of a field.
	public Int32 StructureType { get { return truncationOffset; } }
	public Int32 Width { get { return truncationLength; } }

	#endregion

	#region Public Methods
	/// <summary>
	/// Leaves out UseToken and both truncation values. For example, index 3, name Amt, chunk 1,
	/// offset 10, length 5 and delimiter '|' give 3;Amt;1,10,5;|.
	/// </summary>
	public override string ToString() {
		return string.Format("{0};{1};{2},{3},{4};{5}", 
							 this.dtIndex, 
							 this.dtFieldName, 
							 this.tableIndex,
							 this.offset,
							 this.length,
							 this.delimiter);
	}

	/// <summary>
	/// Copies all nine fields into a new instance, so later edits to either map do not affect the
	/// other.
	/// </summary>
	public SimpleDataTableMap Clone() {
		SimpleDataTableMap map 			= new SimpleDataTableMap();
		map.dtFieldName 				= dtFieldName;
		map.dtIndex 					= dtIndex;
		map.length 						= length;
		map.tableIndex 					= tableIndex;
		map.delimiter 					= delimiter;
		map.offset 						= offset;
		map.useToken 					= useToken;
		map.truncationOffset 			= truncationOffset;
		map.truncationLength 			= truncationLength;
		
		return map;
	}
	#endregion
}

public class SimpleDataTableMapCollection : CollectionBase {
	// Accessor/Mutator
	public SimpleDataTableMap this[int index] {
		get { return (SimpleDataTableMap) List[index];  }
		set { List[index] = value; }
	}

	public int Add(SimpleDataTableMap map) {
		return List.Add(map);
	}
	
	public void Insert(int index, SimpleDataTableMap map) {
		List.Insert(index, map);
	}
	
	/// <summary>
	/// Remove and Contains match by reference, since SimpleDataTableMap does not override Equals,
	/// so a clone of a stored map is not found.
	/// </summary>
	public void Remove(SimpleDataTableMap map) {
		List.Remove(map);
	}

	public bool Contains(SimpleDataTableMap map) {
		return List.Contains(map);
	}

	/// <summary>
	/// Compares lower-cased names, so case is ignored. Returns the first match in list order, or
	/// null when none matches. A null argument or a stored map without a field name throws.
	/// </summary>
	public SimpleDataTableMap FindSourceField(string field) {
		string fl = field.ToLower();
		foreach (SimpleDataTableMap m in List) {
			if (m.DataTableFieldName.ToLower().Equals(fl)) {
				return m;
			}
		}
		
		return null;
	}
}
}
