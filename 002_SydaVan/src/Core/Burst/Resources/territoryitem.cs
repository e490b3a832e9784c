using System;
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Name.Word;
using SydaVan.Core.Contracts.Query;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Resources
{
   /// <summary>
   /// A MySQL Item Class for Dictionary Territory items.
   /// </summary>
   public class TerritoryItem : DictionaryDBItem
   {
      /// <summary>
      /// This creates an instance of the class.
      /// </summary>
      /// <param name="fields">The SQLSDataReader fields</param>
      public TerritoryItem( string[] fields ) : base( fields, 1, 2, DictionaryType.Territory )
      {
         // Every territory row gets the Territory class; no flag columns are read.
         wordType = WordTypes.Territory;
      }
      /// <summary>
      /// This will convert the item to a String.
      /// </summary>
      public override string ToString()
      {
         // Only the word itself is printed, since a territory entry carries no tidied form here.
         return Preposition;
      }
   }

}
