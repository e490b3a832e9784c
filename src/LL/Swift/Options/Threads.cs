/*
 * Threading settings in which Priority starts at 1 and Number at 0. Both setters store any int, so
 * the ranges named in the descriptions are not enforced here. The class is its own expandable
 * TypeConverter for the property grid.
 */
using System.ComponentModel;
using System.Xml.Serialization;
using System;

namespace SydaVan.LL.Swift.Options
{
	/// <summary>
	/// Summary description for Threads.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(Threads))]
	[Category("Threading Behaviour")]
	[Description("Expand to set threading behaviour.")]
	public class Threads : ExpandableObjectConverter 
	{
		#region Public Properties

		[Description("Set priority to 1, 2, 3 or 4.")]
		public int Priority
		{
			get { return _priority; }
			set { _priority = value; }
		}

		[Description("Set to 0 to use same number of threads as there are cores.")]
		public int Number
		{
			get { return _number; }
			set { _number = value; }
		}

		#endregion
		#region Private Member Attributes
		
		private int _priority = 1;
		private int _number;

		#endregion
	}
}
