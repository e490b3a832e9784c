/*
 * Describes one destination output field by name, description and length.
 */
using System;

namespace SydaVan.IO.Columns.LegacyFields
{
   [Serializable]
   public class Dest
   {
      public string Field { get; set; }
      public string Description { get; set; }
      public int Len { get; set; }
   }
}
