using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Kent.Boogaart.HelperTrinity.Extensions;

namespace SydaVan.LL.kbCsv {
  /// <summary>The base class for all record types.</summary>
  [Serializable]
  public abstract class RecordBase {

    // Member variables
    private IList<string> _values = new List<string>();

    /// <summary>Gets / sets the value at a certain index. BE CAREFUL WITH SETTER!</summary>
    /// <param name="index">The index of the value to retrieve or set.</param>
    /// <returns>The retrieved value at <paramref name="index" />.</returns>
    /// <exception cref="ArgumentOutOfRangeException">The specified <paramref name="index" /> is out of range.</exception>
    public string this[int index] {
      get {
        return _values[index];
      }
      set {
        // Writes go straight to the list and do not update a HeaderRecord's name lookup. Read-only
        // records throw NotSupportedException.
        _values[index] = value;
      }
    }

    /// <summary>A single-character string that separates values when they are stored as strings (for example a record's ToString() method utilizes it)</summary>
    public const char ValueSeparator = '•';

    /// <summary>Gets the values of this record.</summary>
    public IList<string> Values {
      get {
        // Returns the live list, not a copy.
        return _values;
      }
    }

    /// <summary>The callers' name for <see cref="Values" />.</summary>
    public IList<string> Fields {
      get {
        return _values;
      }
    }

    /// <summary>Called to instantiate a new instance of the <see cref="RecordBase" /> class.</summary>
    protected RecordBase() {
    }

    /// <summary>Called to instantiate a new instance of the <see cref="RecordBase" /> class.</summary>
    /// <param name="values">The values.</param>
    /// <exception cref="ArgumentNullException"><paramref name="values" /> is <c>null</c>.</exception>
    protected RecordBase(IEnumerable<string> values) : this(values, false) {
    }

    /// <summary>Called to instantiate a new instance of the <see cref="RecordBase" /> class.</summary>
    /// <param name="values">The values.</param>
    /// <param name="readOnly">Whether or not the values are to be read-only.</param>
    /// <exception cref="ArgumentNullException"><paramref name="values" /> is <c>null</c>.</exception>
    protected RecordBase(IEnumerable<string> values, bool readOnly) {
      values.AssertNotNull(nameof(values));
      // Copies the input, so later changes to the caller's sequence do not reach the record.
      _values = new List<string>(values);

      if (readOnly) {
        _values = (_values as List<string>).AsReadOnly();
      }
    }

    /// <summary>Gets the value or null at the specified <paramref name="index" />.</summary>
    /// <param name="index">The index of the value to retrieve.</param>
    /// <returns>
    /// The retrieved value or <c>null</c> if the value doesn't exist with an <paramref name="index" />.
    /// </returns>
    public string GetValueOrNull(int index) {
      // Any out-of-range index, negative ones included, gives null instead of throwing.
      return _values.ElementAtOrDefault<string>(index);
    }

    /// <summary>Determines whether this instance equals the specified object.</summary>
    /// <param name="obj">The object to compare for equality.</param>
    /// <returns><c>True</c> if the objects are equal; <c>false</c> otherwise.</returns>
    public override bool Equals(object obj) {
      if (ReferenceEquals(obj, this)) {
        return true;
      }

      RecordBase other = obj as RecordBase;

      if (other == null) {
        return false;
      }

      // Equality is ordinal and order-sensitive over the values only. Records of different
      // subclasses, or headers with different widths, can therefore be equal.
      if (_values.Count != other._values.Count) {
        return false;
      }

      for (int i = 0; i < _values.Count; ++i) {
        if (_values[i] != other._values[i]) {
          return false;
        }
      }

      return true;
    }

    /// <summary>Gets the hash code for this instance.</summary>
    /// <returns>The hash code for this instance.</returns>
    public override int GetHashCode() {
      int hashCode = 17;

      foreach (string value in _values) {
        // A plain sum ignores order, so equal records hash alike; a null value throws here.
        hashCode += value.GetHashCode();
      }
      
      return hashCode;
    }

    /// <summary>Gets a string representation of this instance.</summary>
    /// <returns>
    /// A string delimited by the ValueSeparator '•' character representing this instance.
    /// </returns>
    public sealed override string ToString() {
      StringBuilder builder = new StringBuilder();

      foreach (string value in _values) {
        // Every value is followed by the separator: "a","b" gives "a•b•", and an empty record
        // gives "".
        builder.Append(value).Append(ValueSeparator);
      }

      return builder.ToString();
    }
  }
}
