using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using static SydaVan.Core.Burst.Name.Word;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Resources
{
	/// <summary>
	/// An entry in a given dictionary. Realistically n dictionary loaded
	/// into the DB should all be the same type. But it isn't guaranteeed.
	/// The number of fields holded in this class will depend on the underlying
	/// dictionary.
	/// </summary>
	public class DictionaryDBItem 
	{
				
		/// <summary>
		/// The ID of this record
		/// </summary>
		/// <value>The ID.</value>
		public virtual int ID 
		{
			get	
			{
				// The ID is always taken from the first field, whatever the key position.
				return int.Parse(Fields[0]);
			}
		}



		/// <summary>
		/// The value being held
		/// </summary>
		/// <value>The value.</value>
		public string Value 
		{ 
			get 
			{ 
				// Assumes KeyPosition is a valid index into Fields; an out-of-range key position
				// throws here.
				return Fields[KeyPosition];
			} 	
		}



		/// <summary>
		/// The status field of this record - might be NULL depending
		/// on the underlying dictionary.
		/// </summary>
		/// <value>The status.</value>
		public virtual char Status 	
		{  
			get  
			{
				return _Status;
			} 
			set  
			{
				_Status = value;
			} 
		}



		/// <summary>
		/// The tidied TEXT
		/// </summary>
		/// <value>The tidied.</value>
		public virtual string Tidied 
		{ 
			get 
			{
				return ValueNaturalCased;
			} 
		}
		
		
		/// <summary>
		/// The position of the key within the fields.
		/// </summary>
		internal int KeyPosition 
		{ 
			get 
			{
				return _KeyPosition;
			} 
		}
		
		/// <summary>
		/// The actual field values from the dictionary line
		/// </summary>
		public string[] Fields;
		
		/// <summary>
		/// Whether the letter style should be ignored.
		/// </summary>
		public bool IgnoreStyle = false;
		
		/// <summary>
		/// To be used wth TRun Containers - n the original Input Corrected, Natural Cased.
		/// </summary>
		public string ValueNaturalCased;
		
		/// <summary>
		/// To be used ith TRun containers, an upper cased
		/// version of the value.
		/// </summary>
		public string ValueUpperCased;
		
		/// <summary>
		/// The parent of this dictionary item node
		/// </summary>
		internal DictionaryDBItem parent;
		
		/// <summary>
		/// The set this item belongs to
		/// </summary>
		internal DictionaryDBSet owningSet;
		
		internal WordTypes wordType;
		
		/// <summary>
		/// The token is the numeric value of wordType cast to a char.
		/// </summary>
		public char NameToken { get { return (char) wordType; } } 
		
		public char AddressToken { get { return addressToken; } } 
			
		internal char addressToken;
		
		char _Status;
		
		/// <summary>
		/// The dictionary type of this Dictionary Item.
		/// </summary>
		DictionaryType _Type;
		
		internal DictionaryType DictionaryKind { get {return _Type;}  }

		public DictionaryType TargetDictionaryType { get { return _Type; } }

		public string ConvertToRequired { get { return ValueNaturalCased; } }

		public string Key { get { return Value; } }
		
		int _KeyPosition;
		
		int _FieldsLength;
		
		public ResourceDictionary NextItems;
		

		/// <summary>
		/// Builds an entry from one dictionary line. Throws when the field count differs from
		/// fieldsLength, before any field is stored or read.
		/// </summary>
		public DictionaryDBItem (string[] fields, int keyPosition, int fieldsLength, DictionaryType type)
		{
			if( fields.Length != fieldsLength )
			{
				throw new ArgumentException(StringTable.Lookup(28043));
			}
			
			// Fields, type and key position must all be set here, because the cased-form calls
			// below receive this partly built item.
			Fields = fields;
			_Type = type;
			_FieldsLength = fieldsLength;
			_KeyPosition = keyPosition;
			// Runs before the cased forms are built, so it cannot depend on them.
			NextItems = new ResourceDictionary(type);
			
			// Forename, Territory and Surname values go through the name normaliser; every other
			// dictionary type goes through the word resolver.
			if( type == DictionaryType.Forename || type == DictionaryType.Territory || type == DictionaryType.Surname)
			{
				ValueNaturalCased = this.Value.NameCase();
			}
			else
			{
				ValueNaturalCased = this.Value.CamelCase();
			}
			// The upper-cased form is built for every dictionary type, whichever branch produced
			// the natural-cased form.
			ValueUpperCased = this.Value.ToUpper();

		}
		
		/// <summary>
		/// </summary>
		/// <param name="Parent">The parent of this dictionary item node</param>
		public DictionaryDBItem (string[] fields, int keyPosition, int fieldsLength, DictionaryDBItem Parent, DictionaryType type)
		: this( fields,  keyPosition,  fieldsLength,  type )
		{
			parent = Parent;
		}
		
		
		/// <summary>
		/// Leaves Fields null, so ID, Value and the cased forms are unusable until Fields is
		/// assigned.
		/// </summary>
		public DictionaryDBItem ()
		{
		}
		
		
		public static implicit operator string(DictionaryDBItem item)
		{
			// A null item converts to a null string instead of throwing.
			if( item != null )
			{
				return item.Value;
			}
			return null;
		}
		
		
	}
}
