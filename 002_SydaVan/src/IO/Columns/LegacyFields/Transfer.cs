/*
 * Pairs a source location with a destination field and keeps the pairs in a list that XML
 * serialization can read with either derived source type. Lookups scan the list by destination
 * name.
 */
using System;
using System.Collections.Generic;

namespace SydaVan.IO.Columns.LegacyFields
{
   [Serializable]
   public class Transfer
   {
      public Source Source { get; set; }
      public Dest Dest { get; set; }
   }

   [Serializable]
   [System.Xml.Serialization.XmlInclude( typeof( SourceWithLen ) )]
   [System.Xml.Serialization.XmlInclude( typeof( SourceWithToken ) )]
   public class TransferList
   {
      private List<Transfer> _items = new List<Transfer>();
      public List<Transfer> Items { get => _items; set => _items = value; }

      public Transfer FindByDestFieldName( string fieldName )
      {
         // [LEAVEBLANK] in any casing is searched for as the text of NotTruncated, "-1"; a null
         // name throws here.
         if ( fieldName.ToUpper() == "[LEAVEBLANK]" )
            fieldName = SimpleStructure.NotTruncated.ToString();

         // Case-sensitive linear scan where the first match wins; null means no transfer targets
         // the name.
         foreach ( Transfer t in _items )
         {
            if ( t.Dest.Field == fieldName )
               return t;
         }

         return null;
      }
   }
}
