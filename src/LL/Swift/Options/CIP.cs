/*
 * Holds a program flag: Active starts false, the identifier starts as Guid.Empty and Ask starts
 * true. Because the class is its own expandable TypeConverter, a property grid shows the three
 * values nested under their category.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SydaVan.LL.Swift.Options
{
	/// <summary>
	/// Summary description for CIP.
	/// </summary>
	[Serializable()]
	[TypeConverter(typeof(CIP))]
	[Category("Continuous Improvement Program")]
	[Description("Expand to set continuous improvement program on/off.")]
	public class CIP : ExpandableObjectConverter
	{
		#region Public Properties
		
		public bool Active
		{
			get { return _active; }
			set { _active = value; }
		}

		public Guid Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public bool Ask
		{
			get { return _ask; }
			set { _ask = value; }
		}
		
		#endregion

		#region Private Member Attributes
		
		private bool _active;
		private Guid _id = Guid.Empty;
		private bool _ask = true;
		
		#endregion
	}
}
