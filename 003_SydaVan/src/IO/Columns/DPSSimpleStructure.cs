/*
 * Builds column-to-record maps that say where each logical column's bytes sit in a fixed-layout
 * record described by a structure string. MapFileColumnListFromSimpleStructure parses that string
 * with DBF.ParseStructureString. For each FileColumn it then finds the matching structure field
 * with IndexOfField, optionally through a TransferList entry that renames the source and can add
 * an offset, an explicit length or a token. FileColumn and OffsetMap are plain data holders for
 * names, lengths, ordinals and offsets.
 */
using System;
using System.Collections.Generic;
using SydaVan.LL.Swift.Options;
using SydaVan.LL.Utilities;
using SydaVan.IO.FPLegacy;
using SydaVan.IO.Columns.LegacyFields;

namespace SydaVan.IO.Columns
{
  public class DPSSimpleStructure
  {
    /// <summary>
    /// Case-insensitive linear search. Each stored field name is upper-cased and trimmed, but the
    /// search name is only upper-cased, so a search name with surrounding spaces never matches.
    /// Returns the first matching index, or -1 when nothing matches or the array is empty.
    /// </summary>
    public static int IndexOfField(DbfField[] fields, string fieldName)
    {
      for (int i = 0; i < fields.Length; i++)
      {
        if (fields[i].fieldName.ToUpper().Trim().Equals(fieldName.ToUpper()))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Produces one SimpleDataTableMap per data column, in the same order, even when no structure
    /// field matches. Unmatched maps keep FieldIndex -1 and the default start and length.
    /// </summary>
    public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure(
        TransferList transferList,
        List<FileColumn> dataColumns, string simpleStructure)
    {
      SimpleDataTableMapCollection repCollection = new SimpleDataTableMapCollection();
      DbfField[] repField = DBF.ParseStructureString(simpleStructure);

      foreach (FileColumn c in dataColumns)
      {
        SimpleDataTableMap me = new SimpleDataTableMap();
        me.ColumnWidth = c.Len;
        me.ColumnName = c.ColumnName;

        // With no transfer list, the column name is looked up directly and the field's full length
        // and address are used.
        if (transferList == null)
        {
          me.FieldIndex = IndexOfField(repField, me.ColumnName);
          if (me.FieldIndex != -1)
          {
            me.FromFileLength = repField[me.FieldIndex].fieldLen;
            me.FromFileStart = repField[me.FieldIndex].address;
          }
          repCollection.Add(me);
          continue;
        }

        String repName = null;
        // A column with no transfer entry is handled exactly like the no-list case.
        Transfer t = transferList.Transfer(c.ColumnName);
        if (t == null)
        {
          // no rename, so just transfer as is.
          repName = c.ColumnName;
          me.FieldIndex = IndexOfField(repField, repName);
          if (me.FieldIndex != -1)
          {
            me.FromFileLength = repField[me.FieldIndex].fieldLen;
            me.FromFileStart = repField[me.FieldIndex].address;
          }
        }
        else
        {
          repName = t.Source.Field;
          me.FieldIndex = IndexOfField(repField, repName);
          if (me.FieldIndex != -1)
          {
            // The source offset shifts the start inside the field. For example, a field at address
            // 40 with length 20 and offset 5 starts at 45.
            me.FromFileStart = repField[me.FieldIndex].address + t.Source.Offset;
            if (t.Source is SourceWithLen)
            {
              // An explicit length overrides the remaining field width. In that example, a Len of
              // 8 reads the 8 bytes from 45 to 52.
              me.FromFileLength = ((SourceWithLen)t.Source).Len;
            }
            else
              if (t.Source is SourceWithToken)
              {
                // Token sources take the rest of the field from the offset; the token is applied
                // later through ReplaceSourceToken.
                me.FromFileLength = repField[me.FieldIndex].fieldLen - t.Source.Offset;
                me.SourceToken = ((SourceWithToken)t.Source).Token;
                me.ReplaceSourceToken = true;
              }
              else
              {
                // Plain sources read from the offset to the end of the field, so the example gives
                // 20 - 5 = 15 bytes.
                me.FromFileLength = repField[me.FieldIndex].fieldLen - t.Source.Offset;
              }
          }
        }
        repCollection.Add(me);
      }
      return repCollection;
    }
    /// <summary>
    /// Convenience overload that passes no transfer list, so every column maps by its own name.
    /// </summary>
    public static SimpleDataTableMapCollection MapFileColumnListFromSimpleStructure(List<FileColumn> dataColumns, string simpleStructure)
    {
      return MapFileColumnListFromSimpleStructure(null, dataColumns, simpleStructure);
    }
  }


  public class FileColumn
  {
    /// <summary>
    /// This constructor leaves Len at 0, which then becomes the map's ColumnWidth.
    /// </summary>
    public FileColumn(string columnName, Type dataType, int ordinal, int offset)
    {
      _columnName = columnName;
      _dataType = dataType;
      _ordinal = ordinal;
      _offset = offset;
    }
    public FileColumn(string columnName, Type dataType, int len, int ordinal, int offset)
    {
      _columnName = columnName;
      _dataType = dataType;
      _ordinal = ordinal;
      _offset = offset;
      _len = len;
    }
    private Type _dataType;
    public string ColumnName { get { return _columnName; } set { _columnName = value; } }
    private string _columnName;
    public string SourceName { get { return _sourceName; } set { _sourceName = value; } }
    private string _sourceName;
    public string ClientName { get { return _clientName; } set { _clientName = value; } }
    private string _clientName;
    public int Len { get { return _len; } set { _len = value; } }
    private int _len;
    public int Ordinal { get { return _ordinal; } set { _ordinal = value; } }
    private int _ordinal;
    public int Offset { get { return _offset; } set { _offset = value; } }
    private int _offset;
    public string OutputName { get { return _outputName; } set { _outputName = value; } }
    private string _outputName;

  }

  /// <summary>
  /// Plain holder for a start offset and length pair.
  /// </summary>
  public class OffsetMap
  {
    public int Offset { get { return _offset; } set { _offset = value; } }
    private int _offset;
    public int Len { get { return _len; } set { _len = value; } }
    private int _len;
  }
}
