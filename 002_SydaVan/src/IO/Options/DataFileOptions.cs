/*
 * Holds the output file settings and the output field list, and flattens the main settings into a
 * string dictionary. The class serves as its own expandable type converter, so a property grid can
 * show the options as a nested group.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace SydaVan.IO.Options
{
   [TypeConverter( typeof( DataFileOptions ) )]
   [Category( "Output" )]
   [Description( "Expand to change the output default settings for the application." )]
   [Browsable( true )]
   public class DataFileOptions : ExpandableObjectConverter
   {
      private List<OutputField> _outputFields = new List<OutputField>();

      string _folder;
      string _fileRoot;
      OutputFileFormat _format;
      string _fieldDelimiter;
      bool _includeFieldHeaderRow;
      /// <summary>
      /// Merging and enclosing default to true, while the other flags start false.
      /// </summary>
      bool _mergeInputs = true;
      bool _encloseField = true;
      bool _useClientAddressFieldnames;
      public bool UseClientAddressFieldnames { get => _useClientAddressFieldnames; set => _useClientAddressFieldnames = value; }

      public string Folder { get => _folder; set => _folder = value; }
      public string FileRoot { get => _fileRoot; set => _fileRoot = value; }
      public OutputFileFormat Format { get => _format; set => _format = value; }
      public string FieldDelimiter
      {
         get => _fieldDelimiter;
         set
         {
            // Only the exact text CSV becomes a comma; any other value, including lowercase csv,
            // is stored as given.
            if ( value == "CSV" )
               _fieldDelimiter = ",";
            else
               _fieldDelimiter = value;
         }
      }
      public bool IncludeFieldHeaderRow { get => _includeFieldHeaderRow; set => _includeFieldHeaderRow = value; }
      public List<OutputField> OutputFields { get => _outputFields; set => _outputFields = value; }
      public bool EncloseField { get => _encloseField; set => _encloseField = value; }
      public bool MergeInputs { get => _mergeInputs; set => _mergeInputs = value; }

      /// <summary>
      /// Keys are lowercase, and merging, enclosing, the output fields and client name use are not
      /// included.
      /// </summary>
      public System.Collections.Generic.Dictionary<string, string> MainOptionsToDictionary()
      {
         System.Collections.Generic.Dictionary<string, string> d = new System.Collections.Generic.Dictionary<string, string>();
         d.Add( "folder", _folder );
         d.Add( "fileroot", _fileRoot );
         d.Add( "format", _format.ToString() );

         // The delimiter entry appears only for delimited output, so callers must not expect the
         // key otherwise.
         if ( _format == OutputFileFormat.Delimited )
         {
            d.Add( "fielddelimiter", _fieldDelimiter.Encode() );
         }
         d.Add( "includefieldheaderrow", _includeFieldHeaderRow.ToString() );
         return d;
      }
   }
}
