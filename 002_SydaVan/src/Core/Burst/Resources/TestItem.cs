/*
 * Exposes a Test-type dictionary record as four read-only string properties, each reading a fixed
 * slot of the inherited Fields array, so Fields must hold at least four entries.
 */
#nullable disable
using System.Diagnostics;
using System.Runtime.CompilerServices;
using SydaVan;
using SydaVan.Core.Indexes.SQLLite;

#pragma warning disable CA1050 // Declare types in namespaces
namespace SydaVan.Core.Burst.Resources;

public class TestItem : DictionaryDBItem
{
  public string Key
  {
    [DebuggerHidden] get => this.Fields[0];
  }

  public string Name
  {
    [DebuggerHidden] get => this.Fields[1];
  }

  public string PrimaryKey
  {
    [DebuggerHidden] get => this.Fields[2];
  }

  public string AlternateKey
  {
    [DebuggerHidden] get => this.Fields[3];
  }

  /// <summary>
  /// The raw fields go to the base type tagged with DictionaryType.Test.
  /// </summary>
  public TestItem(string[] fields)
    : base(fields, 0, 4, DictionaryType.Test)
  {
  }

  public override string ToString() => InstanceHolder534.vkw(this);
}
