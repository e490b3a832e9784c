using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace SydaVan.LL.kbCsv {
  /// <summary>
  /// Reads records from delimited (Xsv) or fixed-width (Fxd) text. Delimited values are split at
  /// FieldDelimiter; when Qualified, a value enclosed in QualifierCharacter may hold delimiters and
  /// line breaks, and a doubled qualifier stands for one. Fixed-width lines are cut by the lengths of
  /// HeadersRecord (the whole line is one value when it has none).
  /// </summary>
  public class CsvReader {

    /// <summary>The encoding a text source is read in when none is named.</summary>
    public static Encoding defaultEncoding = Encoding.Default;

    private TextReader _reader;
    private readonly KBFileFormat _format;
    private long _current;

    public CsvReader(TextReader reader) : this(reader, KBFileFormat.Xsv) {
    }

    public CsvReader(TextReader reader, KBFileFormat format) {
      _reader = reader;
      _format = format;
      FieldDelimiter = ',';
      QualifierCharacter = '"';
      Qualified = true;
    }

    public HeaderRecord HeadersRecord { get; set; }

    public HeaderRecord HeadersRecordData { get; set; }

    public char FieldDelimiter { get; set; }

    public char QualifierCharacter { get; set; }

    public bool Qualified { get; set; }

    public bool PreserveLeadingWhiteSpace { get; set; }

    public bool PreserveTrailingWhiteSpace { get; set; }

    /// <summary>The number of records read so far.</summary>
    public long Current {
      get {
        return _current;
      }
    }

    /// <summary>Reads the next record, or returns <c>null</c> at the end of the input.</summary>
    public DataRecord ReadDataRecord() {
      string line = _reader.ReadLine();
      if (line == null) {
        return null;
      }
      List<string> values = _format == KBFileFormat.Fxd ? SplitFixed(line) : SplitDelimited(line);
      for (int i = 0; i < values.Count; i++) {
        if (!PreserveLeadingWhiteSpace) {
          values[i] = values[i].TrimStart();
        }
        if (!PreserveTrailingWhiteSpace) {
          values[i] = values[i].TrimEnd();
        }
      }
      _current++;
      return new DataRecord(HeadersRecord, values);
    }

    /// <summary>Reads up to <paramref name="count" /> records.</summary>
    public IEnumerable<DataRecord> ReadDataRecords(int count) {
      DataRecord record;
      for (int i = 0; i < count && (record = ReadDataRecord()) != null; i++) {
        yield return record;
      }
    }

    public void Close() {
      if (_reader != null) {
        _reader.Close();
        _reader = null;
      }
    }

    private List<string> SplitFixed(string line) {
      List<string> values = new List<string>();
      if (HeadersRecord == null || HeadersRecord.Lengths.Count == 0) {
        values.Add(line);
        return values;
      }
      int start = 0;
      foreach (int length in HeadersRecord.Lengths) {
        values.Add(start >= line.Length ? "" : line.Substring(start, Math.Min(length, line.Length - start)));
        start += length;
      }
      return values;
    }

    private List<string> SplitDelimited(string line) {
      List<string> values = new List<string>();
      StringBuilder value = new StringBuilder();
      bool inQuotes = false;
      int i = 0;
      while (true) {
        if (i == line.Length) {
          if (!inQuotes) {
            break;
          }
          // A qualified value goes on over the line break.
          string next = _reader.ReadLine();
          if (next == null) {
            break;
          }
          value.Append(Environment.NewLine);
          line = next;
          i = 0;
          continue;
        }
        char c = line[i++];
        if (inQuotes) {
          if (c != QualifierCharacter) {
            value.Append(c);
          } else if (i < line.Length && line[i] == QualifierCharacter) {
            value.Append(c);
            i++;
          } else {
            inQuotes = false;
          }
        } else if (c == FieldDelimiter) {
          values.Add(value.ToString());
          value.Length = 0;
        } else if (Qualified && c == QualifierCharacter && value.ToString().Trim().Length == 0) {
          value.Length = 0;
          inQuotes = true;
        } else {
          value.Append(c);
        }
      }
      values.Add(value.ToString());
      return values;
    }
  }
}
