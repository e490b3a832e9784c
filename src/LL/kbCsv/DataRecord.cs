using System;
using System.Collections.Generic;

namespace SydaVan.LL.kbCsv {
  /// <summary>A record of data values read from a document, with the header it was read against.</summary>
  [Serializable]
  public sealed class DataRecord : RecordBase {

    private readonly HeaderRecord _headerRecord;

    /// <summary>Gets the header record of this data record, or <c>null</c> when it has none.</summary>
    public HeaderRecord HeaderRecord {
      get {
        return _headerRecord;
      }
    }

    public DataRecord(HeaderRecord headerRecord) {
      _headerRecord = headerRecord;
    }

    public DataRecord(HeaderRecord headerRecord, IEnumerable<string> values) : base(values) {
      _headerRecord = headerRecord;
    }
  }
}
