/*
 * Builds a two-character split or join rule on top of a country-specific row, rejecting other
 * dictionary types and other value lengths. Split rules leave ReplaceValue empty, and join rules
 * store the pair reversed. The static SplitItems and JoinItems views re-type the UK resource lists
 * as these items.
 */
using System;
using SydaVan.SwiftSort;

namespace SydaVan.Core.Burst.Resources
{
	public class UKSplitJoinLineInformation : CountrySpecificInfomationItem
	{
		private string	replaceValue;
		/// <summary>
		/// The value in the key column that is it's own replacement
		/// </summary>
		public string ReplaceValue
		{
			get
			{
				return replaceValue;
			}
		}

		public string SearchText => Value;
		public string ReplaceText => ReplaceValue;
		public string SplitToken => Value;
		public string JoinToken => ReplaceValue;

		/// <summary>
		/// Enumerable.Cast defers its check, so a non-matching element throws InvalidCastException
		/// only when enumerated.
		/// </summary>
		public static System.Collections.Generic.IEnumerable<UKSplitJoinLineInformation> SplitItems => System.Linq.Enumerable.Cast<UKSplitJoinLineInformation>(Address.UK_Culture.UK.Resources.UKSplitLines);
		public static System.Collections.Generic.IEnumerable<UKSplitJoinLineInformation> JoinItems => System.Linq.Enumerable.Cast<UKSplitJoinLineInformation>(Address.UK_Culture.UK.Resources.UKJoinLines);
    
		public static new UKSplitJoinLineInformation CreateFromSQLTable(string[] fields, DictionaryType type) => new UKSplitJoinLineInformation(fields, type);

		public UKSplitJoinLineInformation(string[] fields, DictionaryType type) : base(fields,type)
		{
			bool splitFile;
			if(type!= DictionaryType.UKSplitLinesDictionary&&
				type!= DictionaryType.UKJoinLinesDictionary)
			{
				throw new Exception("Invalid dictionary type in 'UKSplitJoinLineInformation'");			
			}
			splitFile = type==DictionaryType.UKSplitLinesDictionary;
			// This check runs after the base constructor, and any other length, including empty,
			// aborts construction.
			if(ValueUpperCased.Length!=2)
			{
				throw new Exception("A split or join entry must have two characters.");			
			}
			else
			{
				if(splitFile	==false)
				{
					// Join entries store last char then first, e.g. "AB" gives "BA", which
					// JoinToken and ReplaceText then return.
					replaceValue  = ValueUpperCased.Substring(ValueUpperCased.Length - 1)+ValueUpperCased.Substring(0, 1);

				}
				else
				{
					// Split entries have no replacement pair.
					replaceValue="";
				}
			}		
		}
	}
}
