/*
 * Builds a dBase-style table file: a header block and a 32-byte field descriptor per field, then
 * fixed-width text records. The field layout comes from one of three places: fields added one at a
 * time with AppendField, fields and header copied with CloneFields and CloneHeader, or a layout
 * parsed from a structure string. Each of these also sets recordLen and headerLen, which the write
 * methods then check against and write out. The expected order is Open, then the header (written
 * on the first Write, or by calling WriteHeader), then the records, then Close. Close goes back
 * and writes the record count into the header.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using SydaVan.LL.Utilities;
using SydaVan.IO.Columns;

namespace SydaVan.IO.Writers
{
    public partial class DbfWriter : FileWriter
    {

        #region Constants

        public static int MAX_FIELD_LENGTH = 9999;

        #endregion
        #region Private_Members

        /// <summary>
        /// The header and field descriptors are marshalled byte for byte into the file, so their
        /// struct layout defines the on-disk format.
        /// </summary>
        private DbfHeader dbHeader;
        private DbfField[] dbFields;
        private System.Text.StringBuilder rowBuffer = new StringBuilder();
        private BinaryWriter dbWriter;
        /// <summary>
        /// Reset by Open and increased once for each record written. Close stores it in the header.
        /// </summary>
        private int recordCount;

        #endregion

        #region Public_Properties

        /// <summary>
        /// Replacing the array here leaves recordLen and headerLen as they were, so those lengths
        /// may no longer match the new fields.
        /// </summary>
        public DbfField[] FieldDefinitions
        {
            get
            {
                return dbFields;
            }
            set
            {
                dbFields = value;
            }
        }

        #endregion

        #region Private_Methods

        private void WriteDbfHeader()
        {
            // Copies the header struct into a pinned byte array sized by Marshal.SizeOf and then
            // writes it. The bytes therefore follow the struct's marshalled layout exactly.
            byte[] fileBuffer = new byte[Marshal.SizeOf(dbHeader)];
            GCHandle handle = GCHandle.Alloc(fileBuffer, GCHandleType.Pinned);
            Marshal.StructureToPtr(dbHeader, handle.AddrOfPinnedObject(), false);
            handle.Free();
            dbWriter.Write(fileBuffer);
        }

        private void WriteField(DbfField dbf)
        {
            byte[] fileBuffer = new byte[Marshal.SizeOf(dbf)];
            GCHandle handle = GCHandle.Alloc(fileBuffer, GCHandleType.Pinned);
            Marshal.StructureToPtr(dbf, handle.AddrOfPinnedObject(), false);
            handle.Free();
            dbWriter.Write(fileBuffer);
        }

        private void WriteFields()
        {
            // In the dBase format, a 0x0D byte ends the field descriptor array. It accounts for
            // the extra 1 in headerLen, which is 32 per descriptor plus 32 for the header plus
            // this byte.
            byte terminator = 0x0D;
            for (int i = 0; i < dbFields.Length; i++)
            {
                WriteField(dbFields[i]);
            }
            dbWriter.Write(terminator);
        }

        /// <summary>
        /// Right-pads a value with spaces to the column width, so ("AB", 5) gives "AB   ". A value
        /// of exactly the width is returned unchanged, and a longer value throws rather than being
        /// cut.
        /// </summary>
        private string PadValue(string value, int length)
        {
            if (value.Length >= length)
            {
                if (value.Length > length)
                    throw new Exception(string.Format(PayloadLoader.GetString(106332), value, length));
                return value;
            }
            return value.PadRight(length, ' ');
        }

        #endregion

        #region Constructors

        public DbfWriter(Encoding encoding)
        {
            this.encoding = encoding;
            DateTime dt = DateTime.Now;
            dbHeader.version = 3;
            dbHeader.updateDay = (byte)dt.Day;
            dbHeader.updateMonth = (byte)dt.Month;
            dbHeader.updateYear = (byte)(dt.Year - 1980);
            // The bases that AppendField adds to: the record's leading byte, and the 32-byte
            // header block with its terminating byte.
            dbHeader.recordLen = 1;
            dbHeader.headerLen = 33;
        }

        #endregion

        #region Public_Methods

        public override void Open()
        {
            // File.Create overwrites any existing file at TableSource. The count is reset so that
            // a reused writer starts again from zero.
            dbWriter = new BinaryWriter(File.Create(TableSource), encoding);
            recordCount = 0;
        }

        public void WriteHeader()
        {
            WriteDbfHeader();
            WriteFields();
        }

        public override void Initialise()
        {
            WriteHeader();
        }

        public override int Write(string dataRecord, SimpleDataTableMapCollection maps, LL.Logger.OperationLogger audit, int truncations)
        {
            SimpleDataTableMap map;
            string str;

            // The header is written once, just before the first record, so that any field changes
            // made after Open are still included in it.
            if (isOpen)
            {
                Initialise();
                isOpen = false;
            }

            rowBuffer.Clear();
            // The leading space is the dBase record flag for a record that is not deleted. It is
            // the extra 1 counted in recordLen.
            rowBuffer.Append(' ');

            for (int item = 0; item < maps.Count; item++)
            {
                map = maps[item];
                // Maps with Index -1 add nothing to the record, but the loop index still advances.
                // The item index selects both the map and the matching entry in columns.
                if (map.Index == -1)
                    continue;

                str = dataRecord.Substring(map.Offset, map.Length);
                // For a delimited map, the slice is cut at the first delimiter. If no delimiter is
                // found, the value becomes empty and is then padded out to blanks.
                if (map.IsDelimited)
                {
                    int len = str.IndexOf(map.Delimiter);
                    if (len == -1)
                        str = "";
                    else
                        str = str.Substring(0, len);
                }

                str = PadValue(str, columns[item].Length);
                rowBuffer.Append(str);
            }

            // The leading record byte and the padded values must add up to exactly recordLen.
            if (rowBuffer.Length != dbHeader.recordLen)
                throw new Exception(string.Format(PayloadLoader.GetString(106254), rowBuffer.Length, dbHeader.recordLen));

            byte[] dbRecordArray = encoding.GetBytes(rowBuffer.ToString());
            dbWriter.Write(dbRecordArray);
            recordCount++;

            return 0;
        }

        public void WriteDataRecord(string dataRecord)
        {
            // The caller's string must already include the leading record flag character. Its
            // length is compared in characters before it is encoded.
            if (dataRecord.Length != dbHeader.recordLen)
                throw new Exception(string.Format(PayloadLoader.GetString(106154), dataRecord.Length, dbHeader.recordLen));

            byte[] dataBytes = encoding.GetBytes(dataRecord);
            dbWriter.Write(dataBytes);
            recordCount++;
        }

        public override void Close(bool writeIFile)
        {
            // Goes back to byte 4 of the header, where the dBase record count sits, and overwrites
            // it with the 32-bit count of records written.
            dbWriter.Seek(4, SeekOrigin.Begin);
            dbWriter.Write(recordCount);
            dbWriter.Flush();
            dbWriter.Close();

            if (writeIFile)
            {
                // The companion file has TableSource's name with a different extension. It
                // contains one fixed first line, then one line for each field name with a fixed
                // suffix, in field order.
                using (StreamWriter iFile = new StreamWriter(Path.ChangeExtension(TableSource, PayloadLoader.GetString(106039))))
                {
                    iFile.WriteLine(PayloadLoader.GetString(106015));
                    foreach (DbfField field in dbFields)
                    {
                        iFile.WriteLine(field.fieldName + PayloadLoader.GetString(98588));
                    }
                }
            }
        }

        /// <summary>
        /// Copies every header value across except numRecords, which is set to a fixed value. Close
        /// overwrites that value with the actual count.
        /// </summary>
        public void CloneHeader(DbfHeader header)
        {
            dbHeader.version = header.version;
            dbHeader.updateYear = header.updateYear;
            dbHeader.updateMonth = header.updateMonth;
            dbHeader.updateDay = header.updateDay;
            dbHeader.numRecords = 5;
            dbHeader.headerLen = header.headerLen;
            dbHeader.recordLen = header.recordLen;
            dbHeader.reserved1 = header.reserved1;
            dbHeader.incompleteTrans = header.incompleteTrans;
            dbHeader.encryptionFlag = header.encryptionFlag;
            dbHeader.reserved2 = header.reserved2;
            dbHeader.language = header.language;
            dbHeader.reserved3 = header.reserved3;
            dbHeader.MDX = header.MDX;
            dbHeader.reserved4 = header.reserved4;
        }

        public void CloneFields(DbfField[] fields)
        {
            // Builds a new array and a new reserved3 array for each field, so that later changes
            // to either copy do not affect the other. Each source field must have at least seven
            // reserved3 bytes.
            dbFields = new DbfField[fields.Length];
            int totalFieldLength = 0;
            for (int i = 0; i < fields.Length; i++)
            {
                dbFields[i].fieldName = fields[i].fieldName;
                dbFields[i].fieldType = fields[i].fieldType;
                dbFields[i].address = fields[i].address;
                dbFields[i].fieldLen = fields[i].fieldLen;
                dbFields[i].char_C = fields[i].char_C;
                dbFields[i].char_Exclaim = fields[i].char_Exclaim;
                dbFields[i].workArea = fields[i].workArea;
                dbFields[i].reserved2 = fields[i].reserved2;
                dbFields[i].flag = fields[i].flag;
                dbFields[i].reserved3 = new byte[7];
                dbFields[i].reserved3[0] = fields[i].reserved3[0];
                dbFields[i].reserved3[1] = fields[i].reserved3[1];
                dbFields[i].reserved3[2] = fields[i].reserved3[2];
                dbFields[i].reserved3[3] = fields[i].reserved3[3];
                dbFields[i].reserved3[4] = fields[i].reserved3[4];
                dbFields[i].reserved3[5] = fields[i].reserved3[5];
                dbFields[i].reserved3[6] = fields[i].reserved3[6];
                dbFields[i].indexFlag = fields[i].indexFlag;
                totalFieldLength += fields[i].fieldLen;
            }
            // The lengths are recalculated from the copied fields, not taken from a cloned header.
            // For example, field lengths 10 and 8 give recordLen 19. Three fields give headerLen 1
            // + 4 × 32 = 129.
            dbHeader.recordLen = Convert.ToInt16(Convert.ToInt16(totalFieldLength) + 1);
            dbHeader.headerLen = Convert.ToInt16(1 + ((dbFields.Length + 1) * 32));
        }

        public void FromSimpleStructure(string structure)
        {
            try
            {
                // Both header and fields are replaced together. If parsing fails, the exception
                // message includes the structure text and keeps the original error as its inner
                // exception.
                dbHeader = DbfWriter.GetDbfHeader(structure);
                dbFields = DbfWriter.GetFieldDefinitions(structure);
            }
            catch (Exception e)
            {
                throw new Exception(PayloadLoader.GetString(98449) + structure + PayloadLoader.GetString(99113), e);
            }
        }

        public void AppendField(string fieldName, char fieldType, int fieldLen)
        {
            int offset = 0;

            // On the first call, GenerateField sees a one-element array holding a default field of
            // length 0, so the new field's address comes out as 1.
            if (dbFields == null)
            {
                dbFields = new DbfField[1];
                DbfField dbf = GenerateField(fieldName, fieldType, fieldLen);
                dbFields[0] = dbf;
                // Unlike CloneFields, these increments build on the current recordLen and
                // headerLen, which start from the bases the constructor sets.
                dbHeader.recordLen += Convert.ToInt16(fieldLen);
                dbHeader.headerLen += 32;
                return;
            }

            // Grows the array by one and keeps the existing fields in their order, so the new
            // field always goes last.
            DbfField[] dbfs = new DbfField[dbFields.Length + 1];
            foreach (DbfField field in dbFields)
            {
                dbfs[offset++] = field;
            }

            DbfField newField = GenerateField(fieldName, fieldType, fieldLen);
            dbfs[dbfs.Length - 1] = newField;
            dbFields = dbfs;
            dbHeader.recordLen += Convert.ToInt16(fieldLen);
            dbHeader.headerLen += 32;
        }

        private DbfField GenerateField(string fieldName, char fieldType, int fieldLen)
        {
            // A field's address is the sum of the earlier field lengths plus 1, which skips the
            // record flag byte. With existing fields of length 10 and 8, the new field's address
            // is 19.
            int offset = 0;
            foreach (DbfField field in dbFields)
            {
                offset += field.fieldLen;
            }

            DbfField dbf = new DbfField();
            dbf.fieldName = fieldName;
            dbf.fieldType = fieldType;
            dbf.fieldLen = Convert.ToInt16(fieldLen);
            dbf.address = Convert.ToInt16(offset + 1);
            dbf.char_Exclaim = '!';
            dbf.char_C = 'C';
            dbf.reserved3 = new byte[7];

            return dbf;
        }

        /// <summary>
        /// Writes one fixed-width entry: the name padded to 30, the running offset as 6 digits, and
        /// the length as 4 digits, with a fixed separator between them. The offset is advanced for
        /// the next field.
        /// </summary>
        private void WriteDbfField(ref int offset, DbfField dbf, StringBuilder s)
        {
            s.Append(dbf.fieldName.PadRight(30, ' '));
            s.Append(PayloadLoader.GetString(99115));
            s.Append(offset.ToString().PadLeft(6, '0'));
            s.Append(PayloadLoader.GetString(99115));
            s.Append(dbf.fieldLen.ToString().PadLeft(4, '0'));
            offset = offset + dbf.fieldLen;
        }

        public string GetSimpleStructure()
        {
            int totalFieldLength, i;
            // Offsets start at 1 because byte 0 of each record is the flag, which matches the
            // addresses GenerateField assigns.
            int offset = 1;
            bool writeFields = false;
            StringBuilder structure = new StringBuilder();
            // The structure string starts with the data width, excluding the flag byte, as 6
            // digits. For example, recordLen 19 gives "000018". The field count follows as 4
            // digits.
            totalFieldLength = dbHeader.recordLen - 1;

            structure.Append(totalFieldLength.ToString().PadLeft(6, '0'));
            structure.Append(PayloadLoader.GetString(99074));
            structure.Append(dbFields.Length.ToString().PadLeft(4, '0'));
            structure.Append(PayloadLoader.GetString(99074));

            for (i = 0; i < dbFields.Length; i++)
            {
                // The separator goes only between field entries, not after the last one.
                if (writeFields)
                {
                    structure.Append(PayloadLoader.GetString(99074));
                }

                WriteDbfField(ref offset, dbFields[i], structure);
                writeFields = true;
            }

            return structure.ToString();
        }

        private int GetFieldNumber(string fieldName)
        {
            int i;
            // The match ignores case by upper-casing both sides. The first matching field wins,
            // and -1 means no field matched.
            string tempFieldName = fieldName.ToUpper();
            for (i = 0; i < dbFields.Length; i++)
            {
                if (dbFields[i].fieldName.ToUpper() == tempFieldName)
                {
                    return i;
                }
            }

            return -1;
        }

        public OffsetMap MapFieldByName(string fieldName)
        {
            int fieldNumber;
            fieldNumber = GetFieldNumber(fieldName);
            if (fieldNumber == -1)
            {
                throw new Exception(string.Format(PayloadLoader.GetString(98989), fieldName));
            }

            OffsetMap om = new OffsetMap();
            om.Size = dbFields[fieldNumber].fieldLen;
            // Offset is the field's stored address, which counts the record flag byte, and Size is
            // its declared length.
            om.Offset = dbFields[fieldNumber].address;
            return om;
        }

        #endregion

    }

}
