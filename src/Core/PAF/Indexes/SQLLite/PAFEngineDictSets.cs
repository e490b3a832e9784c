using SydaVan.Core.Indexes.Sets;
using System.Collections.Generic;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
	/// <summary>
	/// Do NOT change the static memebers defined in this class
	/// </summary>
	public static class PAFEngineDictSets
	{
		/// <summary>
		/// Note: PAFEngineDictSets.PostcodeDictSets, PAFEngineDictSets.TfaresDictSets, 
		/// PAFEngineDictSets.TownsDictSets and PAFEngineDictSets.OrgsDictSets are specifically 
		/// named and declared to act as links to memory images created in the following memory 
		/// image declarations **AND** used in each of the engines
		/// </summary>
		public static Dictionary<string, IStructuredSet> PostcodeDictSets = null;//all major versions up to SwiftSort version 2
		/// <summary>
		/// Starts null and stays null until assigned outside this class, so code that reads any of
		/// these sets must allow for null.
		/// </summary>
		public static Dictionary<string, IStructuredSet> TfaresDictSets = null;//all version 3+ TradingPostcodes.pfi
		public static Dictionary<string, IStructuredSet> TownsDictSets = null;//all version 3+ TradingLocalities.pfi
		/// <summary>
		/// Each dictionary maps a string key to a structured set and is shared process-wide, so a
		/// write through any engine is seen by every other.
		/// </summary>
		public static Dictionary<string, IStructuredSet> OrgsDictSets = null;//all version 3+ Organisations.pfi
	}
}
