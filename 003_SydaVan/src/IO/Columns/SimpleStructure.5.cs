/*
 * Builds one SimpleDataTableMap per input column, saying which field of the simple structure it
 * fills, where in the record it starts and how many characters it takes. The structure is parsed
 * once and then searched by name for each column. Without a transfer list, columns match fields by
 * their own names. With one, a transfer whose destination is the column redirects the lookup to
 * its source field, offset and either length or token. A column with no matching field is still
 * added, with targetColumnNumber left at -1.
 */
using SydaVan.IO.Columns.LegacyFields;
using SydaVan.LL.Utilities;
using System;
using System.Collections.Generic;

namespace SydaVan.IO.Columns
{
    /// <summary>
    /// Summary description for MapFileColumnListFromSimpleStructure.
    /// </summary>
    public partial class SimpleStructure
    {
        public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure(TransferList transferList, List<FileColumn> dataColumns, string simpleStructure)
        {
            SimpleDataTableMapCollection mapCollection = new SimpleDataTableMapCollection();
            DbfField[] dbfFields1 = DbfFieldArrayFromSimpleStructure(simpleStructure);

            foreach (FileColumn fileColumn in dataColumns)
            {
                SimpleDataTableMap map = new SimpleDataTableMap();
                map.sourceColumnNumber = fileColumn.ColumnNumber;
                map.columnName = fileColumn.ColumnName;
                if (transferList == null)
                {
                    string targetName = map.columnName;
                    // Columns named by CygnusHashField are looked up as '?' plus the name, so Hash
                    // matches a structure field named ?hash.
                    if (CygnusHashField(map.columnName))
                        targetName = "?" + map.columnName;

                    map.targetColumnNumber = IndexOfField(dbfFields1, targetName);
                    if (map.targetColumnNumber != -1)
                    {
                        // On this path a column narrower than its field aborts the whole mapping.
                        // Otherwise the map takes the field's full length, even if MaxLen is
                        // larger.
                        if (fileColumn.MaxLen < dbfFields1[map.targetColumnNumber].fieldLen)
                        {
                            map.fieldSize = fileColumn.MaxLen;
                            map.targetColumncursor = dbfFields1[map.targetColumnNumber].address;
                            throw new Exception("Source file columns are narrower than destination file columns.");
                        }
                        map.fieldSize = dbfFields1[map.targetColumnNumber].fieldLen;
                        map.targetColumncursor = dbfFields1[map.targetColumnNumber].address;
                        map.truncateLeft = NotTruncated;
                    }
                }
                else
                {
                    string sourceColumn = null;
                    // A column named xid is looked up as the barcode transfer.
                    Transfer transfer = transferList.FindByDestFieldName(fileColumn.ColumnName);
                    if (transfer == null)
                    {
                        sourceColumn = fileColumn.ColumnName;
                        map.targetColumnNumber = IndexOfField(dbfFields1, sourceColumn);
                        if (map.targetColumnNumber != -1)
                        {
                            // Unlike the path without a list, a narrower column is allowed here:
                            // for a field at address 20 of length 10 and MaxLen 6, fieldSize is 6,
                            // truncateLeft 26 and truncateLength 4.
                            if (fileColumn.MaxLen < dbfFields1[map.targetColumnNumber].fieldLen)
                            {
                                map.fieldSize = fileColumn.MaxLen;
                                map.truncateLeft = dbfFields1[map.targetColumnNumber].address + fileColumn.MaxLen;
                                map.truncateLength = dbfFields1[map.targetColumnNumber].fieldLen - fileColumn.MaxLen;
                            }
                            else
                            {
                                map.fieldSize = dbfFields1[map.targetColumnNumber].fieldLen;
                                map.truncateLeft = NotTruncated;
                            }
                            map.targetColumncursor = dbfFields1[map.targetColumnNumber].address;
                        }
                    }
                    else
                    {
                        map.truncateLeft = NotTruncated;
                        // The structure is searched for the transfer's source field rather than
                        // the column name.
                        sourceColumn = transfer.Source.Field;

                        map.targetColumnNumber = IndexOfField(dbfFields1, sourceColumn);
                        if (map.targetColumnNumber != -1)
                        {
                            // Start is the field address plus Offset. For address 40 and Offset 3
                            // it is 43, and the default size below is the field length minus 3.
                            map.targetColumncursor = dbfFields1[map.targetColumnNumber].address + transfer.Source.Offset;

                            if (transfer.Source is SourceWithLen)
                            {
                                // An explicit Len is used as given, without checking it against
                                // the field's length.
                                map.fieldSize = ((SourceWithLen)transfer.Source).Len;
                            }
                            else if (transfer.Source is SourceWithToken)
                            {
                                map.fieldSize = dbfFields1[map.targetColumnNumber].fieldLen - transfer.Source.Offset;
                                map.token = (transfer.Source as SourceWithToken).Token;
                                // Token sources copy the rest of the field from the offset and
                                // scan it for the token character.
                                map.scanForToken = true;
                            }
                            else
                            {
                                map.fieldSize = dbfFields1[map.targetColumnNumber].fieldLen - transfer.Source.Offset;
                            }
                        }
                    }
                }

                mapCollection.Add(map);
            }

            return mapCollection;
        }

        /// <summary>
        /// Sentinel stored in truncateLeft when no trailing part of the target field is left
        /// unfilled.
        /// </summary>
        public static int NotTruncated = -1;
    }
}
