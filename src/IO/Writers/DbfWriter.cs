/*
 * Builds a dBase-style table file from a header, an array of field descriptors and fixed-length
 * records. The field list comes from AppendField, from CloneHeader and CloneFields, or from a
 * parsed structure string, and the header's recordLen and headerLen are kept in step with it. Open
 * creates the file, and the first Write call emits the header and descriptors before its record.
 * Each Write then builds one space-padded record from slices of a fixed-width source line. Close
 * goes back to patch the real record count and can write a companion file of field names.
 * GetSimpleStructure and MapFieldByName read the same layout back as text or offsets.
 */
#pragma warning disable 219

namespace SydaVan.IO.Writers
{
	using System;
	using System.IO;
	using System.Text;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Summary description for DbfWriter.
	/// 
	/// </summary>
	public class DbfWriter : FileWriter 
	{
		/// <summary>
		/// Written byte for byte by WriteHeader; its recordLen is the exact character count that
		/// Write and WriteDataRecord demand, so it must agree with the field list.
		/// </summary>
		private SydaVan.IO.Columns.DbfHeader dbfHeader;
		/// <summary>
		/// Array order is both the order of descriptors in the header and the left-to-right order
		/// of columns in each record.
		/// </summary>
		private SydaVan.IO.Columns.DbfField[] fields;
		private BinaryWriter writer;
		/// <summary>
		/// Reused buffer that is cleared at the start of every Write call; inside Write the string
		/// parameter of the same name hides it, so the buffer is reached only through this.
		/// </summary>
		private System.Text.StringBuilder dataRecord = new StringBuilder();
		/// <summary>
		/// Counted by both record writers and written into the header only at Close.
		/// </summary>
		private int recordsWritten = 0;

		public SydaVan.IO.Columns.DbfField[] FieldDefinitions
		{
			get
			{
				return fields;
			}
			set
			{
				fields = value;
			}
		}

		private void WriteHeader(SydaVan.IO.Columns.DbfHeader header)
		{
			GCHandle handle;
			// The array is sized by the marshaled size of the structure, not its managed size.
			byte[] bytes = new byte[Marshal.SizeOf(dbfHeader)];
			
			// Pinning keeps the array at a fixed address while StructureToPtr copies the
			// structure's marshaled layout into it; the handle is freed before the bytes are
			// written.
			handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			Marshal.StructureToPtr(dbfHeader, handle.AddrOfPinnedObject(), false);
			handle.Free();

			writer.Write(bytes);
		}

		private void WriteField(SydaVan.IO.Columns.DbfField field)
		{
			GCHandle handle;
			byte[] bytes = new byte[Marshal.SizeOf(field)];
			
			handle = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			Marshal.StructureToPtr(field, handle.AddrOfPinnedObject(), false);
			handle.Free();

			writer.Write(bytes);
		}

		private void WriteFields()
		{
			//write out the fields
			int count;
			// Descriptors go out in array order, each marshaled the same way as the header.
			for (count = 0; count < fields.Length; count++)
			{
				WriteField(fields[count]);
			}

			//trailing \r
			byte trailing = 13;
			// This terminator byte is the extra 1 in headerLen, for example 33 with no fields.
			writer.Write(trailing);
		}

		public DbfWriter(Encoding encoding)
		{
			this.encoding = encoding;

			DateTime now;

			now = DateTime.Now;
			dbfHeader.updateMonth = (byte) now.Month;
			dbfHeader.updateDay = (byte) now.Day;
			// The year is stored as an offset from 1900 in a single byte.
			dbfHeader.updateYear = (byte) (now.Year - 1900);
			dbfHeader.version = 3;
			// The bases that AppendField adds to: the record's deletion flag byte, and the header
			// block with its terminating byte.
			dbfHeader.recordLen = 1;
			dbfHeader.headerLen = 33;
		}

		public override void Open()
		{
			// File.Create replaces any existing file, so the header is written again through Write
			// or WriteHeader. The encoding affects only char and string writes, because records
			// are converted to bytes before they are written.
			writer = new System.IO.BinaryWriter(System.IO.File.Create(this.FileName), this.encoding);
			recordsWritten = 0;
		}

		/// <summary>
		/// Write the header structure and the field structures as well to the
		/// file.
		/// </summary>
		public void WriteHeader()
		{
			// Header first, then descriptors and the 13 terminator, which gives exactly headerLen
			// bytes before the first record.
			this.WriteHeader(dbfHeader);
			this.WriteFields();
		}

		/// <summary>Writes what is buffered (the header) through to the file.</summary>
		public void FlushAndCommitWriter()
		{
			writer.Flush();
		}

		public override void Initialise()
		{
			base.Initialise();
		}

		/// <summary>
		/// Format a string to the length required putting it as it would 
		/// to a memory mapped FoxPro database filling with blanks.
		/// </summary>
		/// <param name="len">The length required.</param>
		/// <returns></returns>
		private string GetFoxProExpandedString(string value, int len)
		{
			// Longer text is rejected rather than cut. Shorter text is padded with spaces, so "AB"
			// with len 5 becomes "AB" followed by three spaces.
			if (value.Length > len)
			{
				throw new ApplicationException("The amount of text data specified is longer than allowed for field.");
			}

			string ret = value;
			while (ret.Length < len)
			{
				ret += ' ';
			}

			return ret;
		}
		
		public override int Write(string dataRecord, SydaVan.LL.Utilities.SimpleDataTableMapCollection maps, SydaVan.LL.Logger.OperationLogger audit, int truncations)
		{
			SydaVan.LL.Utilities.SimpleDataTableMap map;
			string value;

			// isOpen comes from the base class; clearing it here makes only the first record after
			// opening write the header and descriptors.
			if (this.isOpen)
			{
				this.WriteHeader();
				this.isOpen = false;
			}

			this.dataRecord.Length = 0;
			// The leading space is the record's deletion-flag byte that recordLen counts.
			this.dataRecord.Append(' ');

			byte[] output;
			int index;

			for (int i = 0; i < maps.Count; i++)
			{
				map = maps[i];

				if (map.SimpleTableFieldIndex == -1)
				{
					continue;
				}

				// This dataRecord is the source string parameter, cut at the mapped offset and
				// length.
				value = dataRecord.Substring(map.SimpleTableFieldOffset, map.SimpleTableFieldLength);

				if (map.UseToken)
				{
					// With a token the value is cut just before its first occurrence, and a
					// missing token gives an empty value, which then pads to all spaces.
					if ((index = value.IndexOf(map.SimpleTableFieldLengthToken)) == -1)
					{
						value = "";
					} 
					else 
					{
						value = value.Substring(0, index);
					}
				}

				// The width comes from columns at the map's position i, so maps and columns must
				// line up by index.
				value = GetFoxProExpandedString(value, Convert.ToInt32(this.columns[i].Len));

				this.dataRecord.Append(value);
			}

			// Example: fields of 10 and 5 give recordLen 16, so the buffer must hold 1 + 10 + 5
			// characters. Skipped maps or mismatched widths fail here before anything is written.
			if (this.dataRecord.Length != this.dbfHeader.recordLen)
			{
				throw new ApplicationException("Record length computed " + this.dataRecord.Length + " does not match required length of " + this.dbfHeader.recordLen + ".");
			}

			output = this.encoding.GetBytes(this.dataRecord.ToString());

			writer.Write(output);

			recordsWritten++;

			return 0;
		}

		/// <summary>
		/// Write a record of data from a string.
		/// </summary>
		/// <param name="dataRecord"></param>
		public void WriteDataRecord(string dataRecord)
		{
			// The caller's string must already hold the deletion-flag character and every padded
			// field, with its length equal to recordLen.
			if (dataRecord.Length != this.dbfHeader.recordLen)
			{
				throw new ApplicationException("The computed length (" + dataRecord.Length + ") of the record does not match the defined length (" + this.dbfHeader.recordLen + ") of the record.");
			} 
			else 
			{
				byte[] output = this.encoding.GetBytes(dataRecord);

				writer.Write(output);
				recordsWritten++;
			}
		}

		/// <summary>
		/// Update the dBase record count, and close the file.
		/// </summary>
		public override void Close(bool writeIFile)
		{
			//seek to the record count position
			this.writer.Seek(4, SeekOrigin.Begin);

			//replace the value in the file for record count
			this.writer.Write(recordsWritten);

			// The four bytes just written at offset 4 hold the true record count, replacing
			// whatever the header carried, such as the 5 that CloneHeader sets.
			this.writer.Close();

			if (writeIFile)
			{
				// The name is FileName with ".i" added, so "out.dbf" gives "out.dbf.i". It holds a
				// blank line, then one field name per line, and the finally block closes it even
				// if a write fails.
				StreamWriter iFile = File.CreateText(FileName + ".i");

				try
				{
					iFile.WriteLine();

					SydaVan.IO.Columns.DbfField[] list = this.fields;

					for (int i = 0; i < list.Length; i++)
					{
						iFile.WriteLine(list[i].fieldName);
					}
				}
				finally
				{
					iFile.Close();
				}
			}
		}

		public void CloneHeader(SydaVan.IO.Columns.DbfHeader header)
		{
			this.dbfHeader.version = header.version;
			this.dbfHeader.recordLen = header.recordLen;
			this.dbfHeader.reserved3 = header.reserved3;
			this.dbfHeader.updateDay = header.updateDay;
			// Only a placeholder, because Close overwrites the count with recordsWritten.
			this.dbfHeader.numRecords = 5;
			this.dbfHeader.headerLen = header.headerLen;
			this.dbfHeader.encryptionFlag = header.encryptionFlag;
			this.dbfHeader.incompleteTrans = header.incompleteTrans;
			this.dbfHeader.updateYear = header.updateYear;
			this.dbfHeader.language = header.language;
			this.dbfHeader.MDX = header.MDX;
			this.dbfHeader.updateMonth = header.updateMonth;
			this.dbfHeader.reserved1 = header.reserved1;
			this.dbfHeader.reserved2 = header.reserved2;
			this.dbfHeader.reserved4 = header.reserved4;
		}

		public void CloneFields(SydaVan.IO.Columns.DbfField[] fields)
		{
			int fieldLen = 0;
			this.fields = new SydaVan.IO.Columns.DbfField[fields.Length];
			for (int i = 0; i < fields.Length; i++)
			{
				this.fields[i].fieldName = fields[i].fieldName;
				this.fields[i].fieldType = fields[i].fieldType;
				this.fields[i].address = fields[i].address;
				this.fields[i].fieldLen = fields[i].fieldLen;
				this.fields[i].char_C = fields[i].char_C;
				this.fields[i].char_Exclaim = fields[i].char_Exclaim;
				this.fields[i].workArea = fields[i].workArea;
				this.fields[i].reserved2 = fields[i].reserved2;
				this.fields[i].flag = fields[i].flag;
				// A new 7-byte array keeps the clone from sharing reserved bytes with the source;
				// each source array must hold at least seven bytes.
				this.fields[i].reserved3 = new byte[7];
				this.fields[i].reserved3[0] = fields[i].reserved3[0];
				this.fields[i].reserved3[1] = fields[i].reserved3[1];
				this.fields[i].reserved3[2] = fields[i].reserved3[2];
				this.fields[i].reserved3[3] = fields[i].reserved3[3];
				this.fields[i].reserved3[4] = fields[i].reserved3[4];
				this.fields[i].reserved3[5] = fields[i].reserved3[5];
				this.fields[i].reserved3[6] = fields[i].reserved3[6];
				this.fields[i].indexFlag = fields[i].indexFlag;
				fieldLen += fields[i].fieldLen;
			}

			// Adds the deletion-flag byte: fields of 10 and 5 give 16. A total above the Int16
			// range makes Convert.ToInt16 throw OverflowException.
			dbfHeader.recordLen = Convert.ToInt16(Convert.ToInt16(fieldLen) + 1);
			// Header block plus 32 bytes per descriptor plus the terminator: 3 fields give 1 + 4 *
			// 32 = 129.
			dbfHeader.headerLen = Convert.ToInt16(1 + (this.fields.Length + 1) * 32);
		}

		public void FromSimpleStructure(string structure)
		{
			try
			{
				this.dbfHeader = SydaVan.IO.Columns.SimpleStructure.DbfHeaderFromSimpleStructure(structure);
				this.fields = SydaVan.IO.Columns.SimpleStructure.DbfFieldArrayFromSimpleStructure(structure);
			}
			catch (Exception e)
			{
				// Any parsing failure is rethrown with the whole structure text and the original
				// exception as inner exception.
				throw new ApplicationException("Problem decoding structure. Structure is not valid.\r\n\r\n" + structure + "\r\n\r\n", e);
			}
		}

		public void AppendField(string fieldName, char fieldType, int fieldLen)
		{
			SydaVan.IO.Columns.DbfField newField;
			if (this.fields == null)
			{
				// The one-slot array is assigned before CreateNewField runs, so its offset loop
				// iterates over this slot instead of a null array.
				this.fields = new SydaVan.IO.Columns.DbfField[1];

				newField = CreateNewField(fieldName, fieldType, fieldLen);
				this.fields[0] = newField;
				dbfHeader.recordLen += Convert.ToInt16(fieldLen);
				dbfHeader.headerLen += 32;
			} 
			else { 
				int copy;
				// Grows by copying into an array one longer; CreateNewField runs while this.fields
				// still holds only the old fields.
				SydaVan.IO.Columns.DbfField[] store = new SydaVan.IO.Columns.DbfField[this.fields.Length+1];

				for (copy = 0; copy < this.fields.Length; copy++)
				{
					store[copy] = this.fields[copy];
				}

				newField = CreateNewField(fieldName, fieldType, fieldLen);

				store[store.Length-1] = newField;
				dbfHeader.recordLen += Convert.ToInt16(fieldLen);
				dbfHeader.headerLen += 32;
				this.fields = store;
			}
		}

		private SydaVan.IO.Columns.DbfField CreateNewField(string fieldName, char fieldType, int fieldLen)
		{
			int address = 0, count;
			SydaVan.IO.Columns.DbfField[] temp = this.fields;

			for (count = 0; count < temp.Length; count++)
			{
				address += temp[count].fieldLen;
			}

			SydaVan.IO.Columns.DbfField field = new SydaVan.IO.Columns.DbfField();
			field.char_C = 'C';
			field.fieldType = fieldType;
			field.reserved3 = new byte[7];
			field.char_Exclaim = '!';
			field.fieldName = fieldName;
			field.fieldLen = Convert.ToInt16(fieldLen);
			// The 1 skips the deletion-flag byte, so after fields of 10 and 5 the next field
			// starts at 16.
			field.address = Convert.ToInt16(address + 1);

			return field;
		}

		public string GetSimpleStructure()
		{
			int copy;
			StringBuilder t = new StringBuilder();


			#region compute the true length

			// recordLen includes the deletion-flag byte, which the structure text leaves out.
			int recordLen = this.dbfHeader.recordLen - 1;
			#endregion

			#region add the record length and the number of fields

			// Produces text like "000015;0002;" followed by each field as a 30-wide name, a
			// 6-digit start and a 4-digit length, with fields joined by ";". With no fields the
			// text ends after the count's semicolon.
			t.Append(recordLen.ToString().PadLeft(6, '0'));

			t.Append(";");

			t.Append(this.fields.Length.ToString().PadLeft(4, '0'));

			t.Append(";");
			#endregion

			#region add each fields structure
			// Starts are renumbered from 1 here by adding up lengths, whatever the stored address
			// values are.
			copy = 1;

			if (this.fields.Length != 0)
			{
				this.AppendFieldString(ref copy, this.fields[0], t);

				SydaVan.IO.Columns.DbfField field;

				for (int i = 1; i < this.fields.Length; i++)
				{
					field = this.fields[i];
					t.Append(";");
					this.AppendFieldString(ref copy, field, t);
				}
			}

			#endregion

			return t.ToString();
		}

		private int FindField(string name)
		{
			int copy;
			// Names match case-insensitively, and the first match wins.
			string m = name.ToUpper();
			for (copy = 0; copy < this.fields.Length; copy++)
			{
				if (this.fields[copy].fieldName.ToUpper() == m)
				{
					return copy;
				}
			}

			return -1;
		}

		private void AppendFieldString(ref int start, SydaVan.IO.Columns.DbfField field, System.Text.StringBuilder t)
		{
			t.Append(field.fieldName.PadRight(30, ' '));
			t.Append(";");
			t.Append(start.ToString().PadLeft(6, '0'));
			t.Append(";");
			t.Append(field.fieldLen.ToString().PadLeft(4, '0'));

			// Advancing start through ref gives the next field the position right after this one.
			start += field.fieldLen;
		}

		/// <summary>
		/// Find a field by name and return its offset.
		/// </summary>
		/// <param name="fieldName"></param>
		/// <returns></returns>
		public SydaVan.IO.Columns.OffsetMap MapFieldByName(string fieldName)
		{
			int index = this.FindField(fieldName);
			
			if (index == -1)
			{
				throw new ApplicationException("The field with name " + fieldName + " could not be located in the structure.");
			}

			SydaVan.IO.Columns.OffsetMap map = new SydaVan.IO.Columns.OffsetMap();

			map.Len = this.fields[index].fieldLen;
			// The stored address counts the deletion-flag byte, so a field made by AppendField at
			// the front gets 1; cloned fields keep their source's address.
			map.Offset = this.fields[index].address;

			return map;
		}

		/// <summary>
		/// The maximum length allowed for a dBase III structure.
		/// </summary>
		public static int MAX_FIELD_LENGTH = 9999;
	}
}
