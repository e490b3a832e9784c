/*
 * Exposes one affix dictionary row as named properties over its positional fields. On construction
 * it links the row to the social-status entry whose key equals its Value, when such an entry
 * exists.
 */
using SydaVan.Core.Burst.Name;
using System;
using NameResources = SydaVan.Core.Burst.Name.Resources;
using WordTypes = SydaVan.Core.Burst.Name.Word.WordTypes;
namespace SydaVan.Core.Burst.Resources
{
	public class AffixItem : DictionaryDBItem
	{
		public override string Tidied
		{
			get
			{
				return base.Fields[2];
			}
		}

		public string Merit
		{
			get
			{
				return base.Fields[3];
			}
		}

		public string AffixStatus
		{
			get
			{
				return base.Fields[4];
			}
		}

		public bool TakeTitle
		{
			get
			{
				// True only when field 4 is exactly "Y". The comparison is case-sensitive, so "y"
				// or a null field gives false. Field 4 is also what AffixStatus returns.
				return "Y".Equals(base.Fields[4]);
			}
		}

		public string MaleTitle
		{
			get
			{
				return base.Fields[5];
			}
		}

		public string FemaleTitle
		{
			get
			{
				return base.Fields[6];
			}
		}

		public string Description
		{
			get
			{
				return base.Fields[7];
			}
		}

		/// <summary>
		/// Stays null when the social-status dictionary has no entry for Value.
		/// </summary>
		public SocStatItem SocialStatus;

		public string MTitle => MaleTitle;
		public string FTitle => FemaleTitle;

		public static AffixItem CreateFromSQLTable(string[] fields) => new AffixItem(fields);

		public AffixItem(string[] fields) : base(fields, 1, 9, DictionaryType.Affix)
		{
			this.wordType = WordTypes.Affix;
			// Checked before indexing, so rows without a matching status skip the lookup and the
			// cast.
			if (NameResources.socialStatusDictionary.Contains(this.Value))
			{
				this.SocialStatus = (SocStatItem)NameResources.socialStatusDictionary[this.Value].DBItem;
			}
		}

		public override string ToString()
		{
			// Joins fields 0, 1 and 5 with dashes; for example "a", "b" and "t" give "a-b-t".
			return string.Concat(new string[]
			{
				base.Fields[0],
				"-",
				base.Fields[1],
				"-",
				base.Fields[5]
			});
		}
	}
}
