/*
 * Describes where a transferred value is read from: a named structure field and an offset into it,
 * optionally with a fixed length or a split token.
 */
using System;

namespace SydaVan.IO.Columns.LegacyFields
{
   [Serializable]
   public class Source
   {
      internal string _field;
      public string Field { get => _field; set => _field = value; }

      internal int _offset;
      public int Offset { get => _offset; set => _offset = value; }
   }

   [Serializable]
   public class SourceWithLen : Source
   {
      public int Len { get; set; }
   }

   [Serializable]
   public class SourceWithToken : Source
   {
      public char Token { get; set; }
   }
}
