/*
 * Describes one output field: its name, length, description, the source field it is filled from
 * and an alternative client address name, all set by constructor or property.
 */
namespace SydaVan.IO.Options
{
   public class OutputField
   {
      string _fieldName;
      public string FieldName
      {
         get => _fieldName;
         set => _fieldName = value;
      }

      public OutputField()
      {
      }

      public OutputField( string fieldName, int len, string description )
      {
         _fieldName = fieldName;
         _len = len;
         _description = description;
      }

      /// <summary>
      /// Works like the three-argument form but also records the source field name; unset names
      /// stay null and length starts at 0.
      /// </summary>
      public OutputField( string fieldName, int len, string description, string sourcefield )
      {
         _fieldName = fieldName;
         _sourcefield = sourcefield;
         _len = len;
         _description = description;
      }

      int _len = 0;
      public int Len { get => _len; set => _len = value; }

      string _description;
      public string Description { get => _description; set => _description = value; }

      string _sourcefield;
      public string SourceField { get => _sourcefield; set => _sourcefield = value; }

      string _clientFieldName;
      public string ClientAddressFieldName { get => _clientFieldName; set => _clientFieldName = value; }
   }
}
