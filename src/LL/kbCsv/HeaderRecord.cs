using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Kent.Boogaart.HelperTrinity.Extensions;

namespace SydaVan.LL.kbCsv {
  /// <summary>A set of column headers for a document.</summary>
  /// <remarks>
  /// <para><c>HeaderRecord</c> retains the indexes of the names and can be queried to return the index of
  /// a name via its <see cref="HeaderRecord.IndexOf" /> method. It also keeps a length for each column.</para>
  /// <para>In keeping with most other .NET collections, this class is not thread-safe.</para></remarks>
  [Serializable]
  public sealed class HeaderRecord : RecordBase {

    // Member variables
    private IList<int> _lengths = new List<int>();
    /// <summary>
    /// Filled by the constructor and AccomodateHeader, so only columns added straight through
    /// Values are not found by IndexOf or the indexer.
    /// </summary>
    private readonly IDictionary<string,int> _columnToIndexMap;
    /// <summary>
    /// One width per column, matched to Values by position; the constructors leave it empty.
    /// </summary>
    public IList<int> Lengths { get { return _lengths; } }

    /// <summary>The callers' name for <see cref="Lengths" />.</summary>
    public IList<int> FieldLengths { get { return _lengths; } }

    /// <summary>Called to instantiate a new instance of the <see cref="HeaderRecord" /> class.</summary>
    public HeaderRecord() : this(new string[0]) {
    }

    /// <summary>Called to instantiate a new instance of the <see cref="HeaderRecord" /> class.</summary>
    /// <param name="columns">The columns.</param>
    /// <exception cref="ArgumentNullException"><paramref name="columns" /> is <c>null</c>.</exception>
    /// <exception cref="InvalidOperationException">If <paramref name="columns" /> contains duplicates.</exception>
    public HeaderRecord(IEnumerable<string> columns) : this(columns, false) {
    }

    /// <summary>Called to instantiate a new instance of the <see cref="HeaderRecord" /> class.</summary>
    /// <param name="columns">The columns.</param>
    /// <param name="readOnly">Indicates whether or not the values are to be read only.</param>
    /// <exception cref="ArgumentNullException"><paramref name="columns" /> is <c>null</c>.</exception>
    /// <exception cref="InvalidOperationException">If <paramref name="columns" /> contains duplicates.</exception>
    public HeaderRecord(IEnumerable<string> columns, bool readOnly) : base(columns, readOnly) {
      // Check for duplicates
      _columnToIndexMap = new Dictionary<string,int>();
      // Keys compare case-sensitively, so "Id" and "id" may both appear; only exact repeats throw.
      for (int i = 0; i < Values.Count; ++i) {
        string column = Values[i];
        if (_columnToIndexMap.ContainsKey(column)) {
          throw new InvalidOperationException(string.Format("Column '{0}' appears multiple times.", column));
        }
        _columnToIndexMap[column] = i;
      }
    }

    /// <summary>Gets a fixed-width description of the record layout.</summary>
    /// <returns>
    /// The record length and the number of columns, followed by the name, one-based start position and length of each column.
    /// </returns>
    public string SimpleStructure() {
      // Calculate the record length (i.e. sum of all field lengths)
      int recordLength = 0;
      foreach (int l in _lengths)
        recordLength += l;
      StringBuilder builder = new StringBuilder();
      // With columns "Id" (10) and "Name" (5) this gives "000015 0002 ", then "Id" padded to 30, "
      // 000001 0010 ", then "Name" padded, " 000011 0005 ". Padding never truncates, so a long
      // name or value shifts later fields.
      builder.Append(recordLength.ToString().PadLeft(6, '0'));
      builder.Append(' ');
      builder.Append(_lengths.Count.ToString().PadLeft(4, '0'));
      builder.Append(' ');
      int index = 1;
      // Loop until all fields are generated
      for (int position = 0; position < _lengths.Count; position++) {
        int length = _lengths[position];
        builder.Append(Values[position].PadRight(30, ' '));
        builder.Append(' ');
        builder.Append(index.ToString().PadLeft(6, '0'));
        builder.Append(' ');
        builder.Append(length.ToString().PadLeft(4, '0'));
        builder.Append(' ');
        index += length;
      }
      return builder.ToString();
    }

    /// <summary>Determines the index of the column with the specified name, perfomring a case-insensitive comparison.</summary>
    /// <param name="fieldName">The column name to use when determining the index (perform case-insensitive comparison).</param>
    /// <returns>The index of the first matching column, or -1 if there is no such column.</returns>
    public int InefficientCISearchFor(string fieldName) {
      // ToLower uses the current culture. When names differ only by case, the first match wins.
      string name = fieldName.ToLower();
      for (int i = 0; i < Values.Count; i++) {
        if (Values[i].ToLower().Equals(name))
          return i;
      }
      return -1;
    }

    /// <summary>
    /// Despite its name, this is the case-sensitive dictionary lookup.
    /// </summary>
    public int InefficientSearchFor(string fieldName) {
      return this.IndexOf(fieldName);
    }

    // Takes an alternate header and NEVER removes a column from this header.
    public void AccomodateHeader(HeaderRecord alternateHeader) {
      for (int index = 0; index < alternateHeader.Values.Count; index++) {
        int fileIndex = InefficientCISearchFor(alternateHeader[index]);
        if (fileIndex == -1) {
          // If the column doesn't exist, make it
          Values.Add(alternateHeader[index]);
          _columnToIndexMap[alternateHeader[index]] = Values.Count - 1;
          Lengths.Add(alternateHeader.Lengths[index]);
        } else if (Lengths[fileIndex] < alternateHeader.Lengths[index]) {
          Lengths[fileIndex] = alternateHeader.Lengths[index]; // Store the greater of the horizontal lengths for the given column.
        }
      }
    }

    /// <summary>
    /// One entry per column of this header, giving its case-insensitive position in the source or
    /// -1. For example, "A","B" against a source of "b","x" gives -1, 0.
    /// </summary>
    public List<int> CreateMapping(HeaderRecord sourceDataHeader) {
      var mapping = new List<int>();
      foreach (var key in Values) {
        mapping.Add(sourceDataHeader.InefficientCISearchFor(key));
      }
      return mapping;
    }

    /// <summary>
    /// Same shape as above, but each column is matched case-sensitively to the first equal field.
    /// </summary>
    public List<int> CreateMapping(List<string> sourceDataFields) {
      var mapping = new List<int>();
      foreach (var key in Values) {
        mapping.Add(sourceDataFields.IndexOf(key));
      }
      return mapping;
    }

    /// <summary>Gets the index of the specified column.</summary>
    /// <param name="column">The name of the column.</param>
    /// <returns>The index of the specified <paramref name="column" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">There is no column named <paramref name="column" />.</exception>
    public int this[string column] {
      get {
        if (!_columnToIndexMap.ContainsKey(column)) {
          throw new ArgumentOutOfRangeException(string.Format("There is no column named '{0}'.", column));
        }
        return _columnToIndexMap[column];
      }
    }

    /// <summary>Determines the index of the column with the specified <paramref name="column" />.</summary>
    /// <param name="column">The column name to use when determining the index.</param>
    /// <returns>The index of the column, or -1 if there is no such column.</returns>
    public int IndexOf(string column) {
      column.AssertNotNull(nameof(column));
      int index;
      if (_columnToIndexMap.TryGetValue(column, out index)) {
        return index;
      }
      return -1;
    }

    internal static HeaderRecord ReadHeader(ITextfileParser parser) {
      HeaderRecord header = null;
      string[] columns = parser.ParseHeaderRecord();

      // A null field array yields a null header, which callers must check.
      if (columns != null) {
        header = new HeaderRecord(columns, true);
      }

      return header;
    }
  }
}
