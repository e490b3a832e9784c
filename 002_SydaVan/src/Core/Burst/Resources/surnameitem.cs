using SydaVan.Core.Burst.Name;
using SydaVan.Core.Burst.Name.Word;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.Contracts.Query;

namespace SydaVan.Core.Burst.Resources
{
   /// <summary>
   /// A MySql Item Class for Dictionary Surname Items
   /// </summary>
   public class SurnameItem : DictionaryDBItem
   {
      /// <summary>
      /// This Returns a Tidied Surname.
      /// </summary>
      public override string Tidied
      {
         get
         {
            // Column 2 holds the tidied surname, so rows need at least three fields.
            return Fields[2];
         }
      }
      /// <summary>
      /// This creates an instance of the class.
      /// </summary>
      /// <param name="fields">The SQLSDataReader fields</param>
      public SurnameItem( string[] fields )
         : base( fields, 1, 3, DictionaryType.Surname )
      {
         // The class is set to Surname for every row, and no field of the row can change it.
         wordType = WordTypes.Surname;
      }
      /// <summary>
      /// This will convert the Item to a string, Surname, Tidied
      /// </summary>
      public override string ToString()
      {
         return Preposition + ", " + Tidied;
      }

   }

}
