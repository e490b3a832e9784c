using System;
using System.Collections.Generic;
using SydaVan.IO.Columns.LegacyFields;
using SydaVan.LL.Utilities;

namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Produces SimpleDataTableMapCollection for mapping between DPS columns converted from Swift 2 and the current system.
    /// </summary>
    public class DPSSimpleStructure
    {

        /// <summary>
        /// Returns the position of the first field whose trimmed name matches ignoring case, or -1.
        /// Only the stored name is trimmed, so a padded fieldName argument never matches. ToUpper
        /// depends on the current culture.
        /// </summary>
        public static int IndexOfField(DbfField[] fields, string fieldName)
        {
            for (int i = 0; i < fields.Length; i++)
            {
                // A null fieldName throws here. MapFileColumnListFromSimpleStructure can pass a
                // null column name or transfer text.
                if (String.Equals(fields[i].fieldName.Trim().ToUpper(),
                    fieldName.ToUpper()))
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Generates a SimpleDataTableMapCollection for mapping between DPS columns converted from Swift 2 and the current system.
        /// </summary>
        /// <param name="transferList">Transfers redirecting columns to other source fields (may be null)</param>
        /// <param name="dataColumns">Column names as defined by the current system (Swift 3)</param>
        /// <param name="simpleStructure">The original simple structure</param>
        /// <returns></returns>
        public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure(TransferList transferList, List<FileColumn> dataColumns, string simpleStructure)
        {
            SimpleDataTableMap map = null;
            SimpleDataTableMapCollection collection = new SimpleDataTableMapCollection();

            DbfFieldArray dbfFields = new DbfFieldArray(simpleStructure);
            DbfField[] fields = dbfFields.Fields;

            foreach (FileColumn col in dataColumns)
            {
                map = new SimpleDataTableMap();
                map.ColumnName = col.ColumnName;

                map.Ordinal = col.Ordinal;
                Transfer transfer = null;
                string value = null;

                if (transferList == null)
                {
                    value = map.ColumnName;
                }
                else
                {
                    // A transfer replaces the field looked up. Its Source.Text names the structure
                    // field to read instead of the column's own name.
                    transfer = transferList.Transfer(col.ColumnName);

                    if(transfer == null)
                    {
                        value = col.ColumnName;
                    }
                    else
                    {
                        value = transfer.Source.Text;
                    }
                }

                // SourceChunk is the index into fields, not a byte position. The byte position
                // goes in SourceAddress.
                map.SourceChunk = IndexOfField(fields, value);

                if (map.SourceChunk != -1)
                {
                    if (transfer == null)
                    {
                        map.Length = fields[map.SourceChunk].fieldLen;
                        map.SourceAddress = fields[map.SourceChunk].address;
                    }
                    else
                    {
                        // A transfer offset is added to the field start. For example, field
                        // address 40 with Offset 5 gives 45.
                        map.SourceAddress = fields[map.SourceChunk].address + transfer.Source.Offset;

                        // SourceWithLen sets the length outright, even past the end of the field.
                        // Other sources take the rest of the field measured from the offset.
                        if (transfer.Source is SourceWithLen len)
                        {
                            map.Length = len.Len;
                        }
                        else if (transfer.Source is SourceWithToken tok)
                        {
                            map.Length = fields[map.SourceChunk].fieldLen - transfer.Source.Offset;
                            map.Token = tok.Code;
                            // Token sources set Stack, and the length runs to the end of the field.
                            map.Stack = true;
                        }
                        else
                        {
                            map.Length = fields[map.SourceChunk].fieldLen - transfer.Source.Offset;
                        }
                    }
                }

                collection.Add(map);
            }

            return collection;
        }


        /// <summary>
        /// Same as above with no transfers. Every column maps to the field of the same name.
        /// </summary>
        public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure(List<FileColumn> dataColumns, string simpleStructure)
        {
            return MapFileColumnListFromSimpleStructure(null, dataColumns, simpleStructure);
        }

    }
}
