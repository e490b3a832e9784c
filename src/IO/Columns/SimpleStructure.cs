/*
 * Parses a compact structure string of comma- or space-separated tokens into DBF header and field
 * descriptors, then maps a data file's columns onto those fields. The mapper parses the structure
 * once. It resolves each column either through a transfer list keyed by destination name or
 * directly by its own name, and records offset, length and truncation for each column;
 * NotTruncated marks maps with no truncated tail.
 */
using SydaVan.IO.Columns.LegacyFields;
using SydaVan.LL.Utilities;
using System;
using System.Collections.Generic;

namespace SydaVan.IO.Columns
{
   public class SimpleStructure
   {
      /// <summary>
      /// Its text "-1" is also the destination name that [LEAVEBLANK] lookups search for.
      /// </summary>
      public static int NotTruncated = -1;

      /// <summary>
      /// Token one is the record length and token two is not read; the rest form name, address,
      /// length triples. "20, X, NAME, 1, 10, TOWN, 11, 9" has 8 tokens, so 2 fields, and a ninth
      /// leftover token would still give 2.
      /// </summary>
      public static DbfHeader DbfHeaderFromSimpleStructure( string structure )
      {
         DbfHeader structureHeader = new DbfHeader();

         try
         {
            string[] elements = structure.Split( new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries );

            int numFields = ( elements.Length - 2 ) / 3;

            // One byte is added to each record, and the header holds 32 bytes for itself and for
            // each field plus a terminator byte, so 20 and 2 fields give 21 and 97.
            structureHeader.recordLen = ( short )( Convert.ToInt32( elements[ 0 ] ) + 1 );
            structureHeader.headerLen = ( short )( 1 + ( numFields + 1 ) * 32 );
         }
         catch ( Exception err )
         {
            // Missing tokens, non-numeric lengths or a null string all surface as this exception,
            // with the original as inner exception.
            throw new Exception( "cannot decode DBF header from '" + structure + "'", err );
         }

         return structureHeader;
      }

      public static DbfField[] DbfFieldArrayFromSimpleStructure( string structure )
      {
         DbfField[] structureFields = null;

         try
         {
            string[] elements = structure.Split( new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries );

            int numFields = ( elements.Length - 2 ) / 3;

            structureFields = new DbfField[ numFields ];

            int element;
            for ( int i = 0; i < numFields; i++ )
            {
               // Triple i starts at token 2 + 3i and is read as name, address, then length.
               element = 2 + ( i * 3 );
               structureFields[ i ].fieldName = elements[ element ].Trim().ToUpper();
               structureFields[ i ].fieldLen = Convert.ToInt16( elements[ element + 2 ] );
               structureFields[ i ].fieldType = 'C';
               structureFields[ i ].address = Convert.ToInt32( elements[ element + 1 ] );
               structureFields[ i ].char_C = 'C';
               structureFields[ i ].reserved3 = new byte[ 7 ];
               structureFields[ i ].char_Exclaim = 'C';
            }
         }
         catch ( Exception err )
         {
            throw new Exception( "cannot decode DBF header from '" + structure + "'", err );
         }

         return structureFields;
      }

      /// <summary>
      /// Returns the first matching index or -1. Stored names are trimmed and uppercased before
      /// comparing but the searched name is only uppercased, so padded searched names never match.
      /// </summary>
      public static int IndexOfField( DbfField[] fields, string fieldName )
      {
         for ( int i = 0; i < fields.Length; i++ )
         {
            if ( fields[ i ].fieldName.ToUpper().Trim() == fieldName.ToUpper() )
               return i;
         }

         return -1;
      }

      /// <summary>
      /// Exact, case-sensitive match against nine fixed names, which the mapper then looks up under
      /// a prefix.
      /// </summary>
      public static bool CygnusHashField( string fieldName )
      {
         return fieldName == "HASH$" ||
                fieldName == "HASHAS$" ||
                fieldName == "UHASH$" ||
                fieldName == "SHASH$" ||
                fieldName == "UPRN$" ||
                fieldName == "USRN$" ||
                fieldName == "LAT$" ||
                fieldName == "LON$" ||
                fieldName == "STATUS$";
      }

      /// <summary>
      /// Returns one map per data column in column order, including columns that match no structure
      /// field; those keep SimpleTableFieldIndex -1 and otherwise unset values.
      /// </summary>
      public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure( TransferList transferList, List<FileColumn> dataColumns, string simpleStructure )
      {
         SimpleDataTableMapCollection dataStructureMapping = new SimpleDataTableMapCollection();
         SimpleDataTableMap columnMap;

         DbfField[] structureFields = DbfFieldArrayFromSimpleStructure( simpleStructure );

         foreach ( FileColumn col in dataColumns )
         {
            columnMap = new SimpleDataTableMap();
            columnMap.DataTableFieldIndex = col.Ordinal;
            columnMap.DataTableFieldName = col.ColumnName;

            if ( transferList != null )
            {
               string fieldName = null;
               Transfer t = transferList.FindByDestFieldName( col.ColumnName );
               if ( t == null )
               {
                  fieldName = col.ColumnName;

                  columnMap.SimpleTableFieldIndex = SimpleStructure.IndexOfField( structureFields, fieldName );
                  if ( columnMap.SimpleTableFieldIndex != -1 )
                  {
                     // A shorter column takes only its own length, and the rest of the field is
                     // recorded as truncated: address 11, field length 9 and column length 5 give
                     // offset 11, length 5, truncation offset 16 and truncation length 4.
                     if ( col.Len < structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen )
                     {
                        columnMap.SimpleTableFieldLength = col.Len;
                        columnMap.TruncationOffset = structureFields[ columnMap.SimpleTableFieldIndex ].address + col.Len;
                        columnMap.TruncationLength = structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen - col.Len;
                     }
                     else
                     {
                        columnMap.SimpleTableFieldLength = structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen;
                        columnMap.TruncationOffset = NotTruncated;
                     }
                     columnMap.SimpleTableFieldOffset = structureFields[ columnMap.SimpleTableFieldIndex ].address;
                  }
               }
               else
               {
                  // Transferred values are never marked truncated, and the source field name is
                  // looked up instead of the column name.
                  columnMap.TruncationOffset = NotTruncated;

                  //Lookup source column
                  Source src = t.Source;
                  fieldName = src.Field;

                  columnMap.SimpleTableFieldIndex = SimpleStructure.IndexOfField( structureFields, fieldName );
                  if ( columnMap.SimpleTableFieldIndex != -1 )
                  {
                     // The source offset shifts into the field: address 11, length 9 and offset 3
                     // give offset 14 and, unless the source has a fixed length, length 6; a fixed
                     // length is checked first.
                     columnMap.SimpleTableFieldOffset = structureFields[ columnMap.SimpleTableFieldIndex ].address + src.Offset;

                     if ( src is SourceWithLen )
                     {
                        columnMap.SimpleTableFieldLength = ( ( SourceWithLen )src ).Len;
                     }
                     else if ( !( src is SourceWithToken ) )
                     {
                        columnMap.SimpleTableFieldLength = structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen - src.Offset;
                     }
                     else
                     {
                        // Token sources take the rest of the field from the offset and are marked
                        // so the field is split on the token character.
                        columnMap.SimpleTableFieldLength = structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen - src.Offset;
                        columnMap.SimpleTableFieldLengthToken = ( ( SourceWithToken )src ).Token;
                        columnMap.UseToken = true;
                     }
                  }
               }
            }
            else
            {
               string fieldName = null;
               // Names accepted by CygnusHashField get the CYGNUS_ prefix, so STATUS$ is matched
               // to the structure field CYGNUS_STATUS$.
               if ( SimpleStructure.CygnusHashField( columnMap.DataTableFieldName ) )
                  fieldName = "CYGNUS_" + columnMap.DataTableFieldName;
               else
                  fieldName = columnMap.DataTableFieldName;

               columnMap.SimpleTableFieldIndex = SimpleStructure.IndexOfField( structureFields, fieldName );
               if ( columnMap.SimpleTableFieldIndex != -1 )
               {
                  // Without a transfer list, a column shorter than its field stops the whole
                  // mapping; equal or longer columns take the full field length and address.
                  if ( col.Len < structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen )
                  {
                     columnMap.SimpleTableFieldLength = col.Len;
                     columnMap.SimpleTableFieldOffset = structureFields[ columnMap.SimpleTableFieldIndex ].address;
                     throw new Exception( "Column length mis-match" );
                  }

                  columnMap.SimpleTableFieldLength = structureFields[ columnMap.SimpleTableFieldIndex ].fieldLen;
                  columnMap.SimpleTableFieldOffset = structureFields[ columnMap.SimpleTableFieldIndex ].address;
                  columnMap.TruncationOffset = NotTruncated;
               }
            }

            dataStructureMapping.Add( columnMap );
         }

         return dataStructureMapping;
      }
   }
}
