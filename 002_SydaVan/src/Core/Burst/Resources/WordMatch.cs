/*
 * Holds a matched string with an optional dictionary record, a follow-on item dictionary built for
 * the given type, and an optional nested match.
 */
#nullable disable
using SydaVan.Core.Indexes.SQLLite;

#pragma warning disable CA1050 // Declare types in namespaces
namespace SydaVan.Core.Burst.Resources;

public class WordMatch
{
  public string Value;
  public DictionaryDBItem DBItem;
  public ResourceDictionary NextItems;
  internal WordMatch SubMatch;

  /// <summary>
  /// Used when no record backs the match, leaving DBItem null.
  /// </summary>
  public WordMatch(string value, DictionaryType type)
    : this(value, (DictionaryDBItem) null, type)
  {
  }

  public WordMatch(string value, DictionaryDBItem dbItem, DictionaryType type)
  {
    this.Value = value;
    this.NextItems = InstanceHolder449.vei(type);
    this.DBItem = dbItem;
  }

  public override string ToString() => this.Value;
}
