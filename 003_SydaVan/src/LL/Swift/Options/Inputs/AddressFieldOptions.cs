/*
 * Holds field-list strings beside boolean switches for postcode, union-word, duplicate-line and
 * punctuation handling, plus a town field list that has no switch of its own. Every value starts
 * as null or false. The type converter lets a property grid expand the object in place, and Clone
 * returns an independent copy.
 */
using System;
using System.ComponentModel;

namespace SydaVan.LL.Swift.Options.Inputs
{
	/// <summary>
	/// Summary description for AddressFieldOptions.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class AddressFieldOptions
	{
		#region public properties

		public string PostcodeFields
		{
			get { return _postcodeFields; }
			set { _postcodeFields = value; }
		}

		/// <summary>
		/// Provided here for backwards compatibility with old xml files
		/// </summary>
		public string CygnusPostcodeFields
		{
			// Shares _postcodeFields with PostcodeFields, so both properties always read the same
			// value. When XML carries both elements, whichever one the serializer sets last wins.
			get { return _postcodeFields; }
			set { _postcodeFields = value; }
		}

		public string TownFields
		{
			get { return _townFields; }
			set { _townFields = value; }
		}
		
		public string UnionFields
		{
			get { return _unionFields; }
			set { _unionFields = value; }
		}
 		public string DuplicateLineFields
		{
			get { return _duplicateLineFields; }
			set { _duplicateLineFields = value; }
		}
		
		public string PunctuationFields
		{
			get { return _punctuationFields; }
			set { _punctuationFields = value; }
		}

		public bool FixPostcode
		{
			get { return _fixPostcode; }
			set { _fixPostcode = value; }
		}

		public bool RemoveUnionWords
		{
			get { return _removeUnionWords; }
			set { _removeUnionWords = value; }
		}

		public bool RemoveDuplicateLines
		{
			get { return _removeDuplicateLines; }
			set { _removeDuplicateLines = value; }
		}

		public bool RemovePunctuation
		{
			get { return _removePunctuation; }
			set { _removePunctuation = value; }
		}

		#endregion
	
		#region Public methods
		/// <summary>
		/// Copies all nine fields one by one. Because they are strings and bools, a later change to
		/// either object leaves the other unchanged. Any new field must be added here as well, or
		/// the copy will drop it.
		/// </summary>
		public AddressFieldOptions Clone()
		{
			AddressFieldOptions tempFileOptions = new AddressFieldOptions();
			tempFileOptions._postcodeFields = _postcodeFields;
			tempFileOptions._townFields = _townFields;
			tempFileOptions._unionFields = _unionFields;
			tempFileOptions._duplicateLineFields = _duplicateLineFields;
			tempFileOptions._punctuationFields = _punctuationFields;
			tempFileOptions._fixPostcode = _fixPostcode;
			tempFileOptions._removeUnionWords = _removeUnionWords;
			tempFileOptions._removeDuplicateLines = _removeDuplicateLines;
			tempFileOptions._removePunctuation = _removePunctuation;
			return tempFileOptions;
		}


		#endregion

		#region Private Member Attributes

		private string _postcodeFields;
		private bool _removePunctuation;
		private bool _removeDuplicateLines;
		private bool _removeUnionWords;
		private bool _fixPostcode;
		private string _punctuationFields;
		private string _duplicateLineFields;
		private string _unionFields;
		private string _townFields;

		#endregion
	}
}
