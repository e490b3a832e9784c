/*
 * Holds an ordered list of FileDefinitionField entries that describes a fixed-width record layout,
 * in which each field's start position follows from the lengths of the fields before it. Every
 * lookup, length update and text rendering walks the underlying list in order, so insertion order
 * decides field positions. Field lengths can be widened, but never narrowed, to match a parallel
 * list of lengths. The collection can also be rebuilt from its XML serialized form.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using System.Data;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

using SydaVan.LL;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.Core;

#endregion

namespace SydaVan.LL.FileAnalyserObjects {
  /// <summary>
  /// Collection of FileDefinitionFields
  /// </summary>
  [Serializable()]
  [TypeConverter(typeof(FileDefinitionFieldCollection))]
  [Browsable(true)]
  public class FileDefinitionFieldCollection : CollectionBase {
    public FileDefinitionField this[int index] {
      get { return ((FileDefinitionField)(this.List[index])); }
      set { this.List[index] = value; }
    }
    public int Add(FileDefinitionField field) {
      return (this.List.Add(field));
    }
    public void Insert(int index, FileDefinitionField field) {
      this.List.Insert(index, field);
    }
    public void Remove(FileDefinitionField field) {
      this.List.Remove(field);
    }
    public bool Contains(FileDefinitionField field) {
      return this.List.Contains(field);
    }
    /// <summary>
    /// Compares lower-cased names, so the match ignores case. Returns the index of the first match,
    /// or -1 if there is none. A null fieldName throws when ToLower is called on it.
    /// </summary>
    public int FindFieldByName(string fieldName) {
      string lfieldName = fieldName.ToLower();
      for (int i = 0; i < this.Count; i++) {
        if (lfieldName == this[i].name.ToLower())
          return i;
      }

      return -1;

    }
    /// <summary>
    /// Builds a one-line summary: the total record length as 6 digits, the field count as 4 digits,
    /// then for each field its name padded to 30 characters, its 1-based start position as 6 digits
    /// and its length as 4 digits. Each part is followed by a space, so the result ends with one.
    /// PadLeft and PadRight never truncate, so wider values overflow their columns.
    /// </summary>
    public string SimpleStructure() {

      int recordLength = 0;
      foreach (FileDefinitionField field in this.List)
        recordLength += field.Length;

      StringBuilder sb = new StringBuilder();

      sb.Append(recordLength.ToString().PadLeft(6, '0'));
      sb.Append(" ");
      sb.Append(this.List.Count.ToString().PadLeft(4, '0'));
      sb.Append(" ");

      // With fields A (length 5) and B (length 3), A starts at 000001 and B at 000006, and the
      // header reads "000008 0002".
      int start = 1;
      foreach (FileDefinitionField field in this.List) {
        int length = field.Length;
        sb.Append(field.name.PadRight(30, ' '));
        sb.Append(" ");
        sb.Append(start.ToString().PadLeft(6, '0'));
        sb.Append(" ");
        sb.Append(field.Length.ToString().PadLeft(4, '0'));
        sb.Append(" ");
        start += length;
      }

      return sb.ToString();
    }
    /// <summary>
    /// Raises each field's length to the matching entry of lengthsToUse when that entry is larger.
    /// A length of 4 paired with 7 becomes 7, while a length of 9 paired with 7 stays 9. Any
    /// difference in count throws before any field is changed.
    /// </summary>
    public void AccomodateFields(IList<int> lengthsToUse) {
      // the two lists should contain the same number of elements
      if (this.Count != lengthsToUse.Count)
        throw new ApplicationException($"lengths-to-use list ({lengthsToUse.Count}) contains fewer elements than the FileDefinition list ({this.Count})");

      // the two lists contain the same number of elements, so update
      for(int i = 0; i < this.Count; i++) {
        if (((FileDefinitionField)(this.List[i])).Length < lengthsToUse[i])
          ((FileDefinitionField)(this.List[i])).Length = lengthsToUse[i];
      }
    }
    /// <summary>
    /// Update this FileDefinition's FileDefinitionFields lengths properties by widening them to the given lengths
    /// </summary>
    /// <param name="lengthsToUse"></param>
    public void UpdateLengths(IList<int> lengthsToUse) {
      // the two lists should contain the same number of elements
      if (this.Count != lengthsToUse.Count)
        throw new ApplicationException($"lengths-to-use list ({lengthsToUse.Count}) contains fewer elements than the FileDefinition list ({this.Count})");

      // the two lists contain the same number of elements, so update
      for (int i = 0; i < this.Count; i++) {
        // The lengths are only widened, never shrunk.
        if (((FileDefinitionField)(this.List[i])).Length < lengthsToUse[i])
          ((FileDefinitionField)(this.List[i])).Length = lengthsToUse[i];
      }
    }
    public int TotalLength() {
      int tempFieldCount = 0;
      foreach (FileDefinitionField fieldx in List)
        tempFieldCount += fieldx.Length;
      return tempFieldCount;
    }
    /// <summary>
    /// Get as line-feed delimited definition
    /// </summary>
    public string AsLFDelimitedString() {
      // An empty collection gives an empty string rather than a lone separator.
      if (this.Count == 0)
        return "";

      FileDefinitionField firstField = this.List[0] as FileDefinitionField;
      // Writes one "name|length" line per field, joined by "\n" with no trailing newline. For
      // example, A and B give "A|5\nB|3".
      string result = $"{firstField.name}|{firstField.Length}";

      for(int i = 1; i < this.Count; i++) {
        FileDefinitionField field = this.List[i] as FileDefinitionField;
        result = $"{result}\n{field.name}|{field.Length}";
      }
      return result;
    }
    /// <summary>
    /// Construct a FileDefinitionFieldCollection from its XML serialized form
    /// </summary>
    public static FileDefinitionFieldCollection FromXmlString(string xmlString) {
      XmlSerializer cds = new XmlSerializer(typeof(FileDefinitionFieldCollection));
      // The string is encoded as UTF-8 bytes and read back by XmlSerializer from an in-memory
      // stream.
      MemoryStream ms = new MemoryStream(UTF8Encoding.UTF8.GetBytes(xmlString));
      return (FileDefinitionFieldCollection)cds.Deserialize(ms);
    }
  }
}
