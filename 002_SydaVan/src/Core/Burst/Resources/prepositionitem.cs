using System;
using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Name.Word;
using SydaVan.Core.Contracts.Query;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Resources
{
   /// <summary>
   /// A MySql Item Class for Dictionary Preposition Items
   /// </summary>
   public class PrepositionItem : DictionaryDBItem
   {
      /// <summary>
      /// This Returns a Tidied Preposition.
      /// </summary>
      public override string Tidied
      {
         get
         {
            return Fields[2];
         }
      }
      /// <summary>
      /// This returns the value that Joins them together.
      /// </summary>
      public bool Joined
      {
         get
         {
            return Fields[3].ToBool();
         }
      }
      /// <summary>
      /// This returns the value that determines if it is Hyphenated.
      /// </summary>
      public bool Hyphenated
      {
         get
         {
            return Fields[4].ToBool();
         }
      }
      /// <summary>
      /// This returns the value that determines if it is a Surname.
      /// </summary>
      public bool Surname
      {
         get
         {
            return Fields[5].ToBool();
         }
      }
      /// <summary>
      /// This returns the value that determines if it is a Territory.
      /// </summary>
      public bool Territory
      {
         get
         {
            return Fields[6].ToBool();
         }
      }
      /// <summary>
      /// This creates an instance of the class.
      /// </summary>
      /// <param name="fields">The SQLSDataReader fields</param>
      public PrepositionItem( string[] fields )
         : base( fields, 1, 7, DictionaryType.Preposition )
      {
         // Fields[6] is read here through the Territory property, so the base constructor must
         // already have stored the row; a false value leaves the word class the base chose.
         if ( Territory )
         {
            wordType = WordTypes.TeritoryPreposition;
         }
         // The surname check runs after the territory check, so an entry flagged as both ends up
         // as a surname prefix, not a territory preposition.
         if ( Surname )
         {
            // Prepositions found in InstanceHolder478's set are classed as definite surname
            // prefixes; all other surname prepositions become plain surname prefixes.
            if ( InstanceHolder479.Contains( InstanceHolder478.GetInstance(), Preposition ) )
            {
               wordType = WordTypes.DefinateSurnamePrefix;
            }
            else
            {
               wordType = WordTypes.SurnamePrefix;
            }
         }
      }
      /// <summary>
      /// This will convert the Item to a String, Preposition, Tidied, Joined, Hyphenated, Surname, Territory
      /// </summary>
      public override string ToString()
      {
         // The six values are in column order 1 to 6; the booleans print as "True" or "False".
         return Preposition + ", " + Tidied + ", " + Joined + ", " + Hyphenated + ", " + Surname + ", " + Territory;
      }

   }

}
