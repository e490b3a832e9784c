/*
 * Holds the forename style, salutation style and military-connections flag for name formatting,
 * and is serialized to XML in the SydaVan.Name namespace.
 */
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System;
using System.Xml.Serialization;

namespace SydaVan.Core.Burst.Name
{
	[Serializable]
	[XmlRoot (Namespace = "SydaVan.Name")]
	public class Styling : Base.Styling
	{
		public Styling.ForenameStylingType ForenameStyling;

		public Styling.SalutationAndTalkStyleType SalutationStyle;

		public bool DropMillitaryConnections;

		public Styling ()
			: this (setDefaults: true)
		{
		}

		public Styling (bool setDefaults)
			: base (setDefaults)
		{
		}

		/// <summary>
		/// Sets full names, individual salutation and keeping military connections, after first
		/// passing this instance to vmy.
		/// </summary>
		public void SetDefaults ()
		{
			InstanceHolder561.vmy (this);
			ForenameStyling = Styling.ForenameStylingType.FullNames;
			SalutationStyle = Styling.SalutationAndTalkStyleType.Individual;
			DropMillitaryConnections = false;
		}

		[Serializable]
		public enum ForenameStylingType : int
		{
			FullNames = 0,
			FullNameInitial = 1,
			Fullname = 2,
			Initials = 3,
			Initial = 4,
			/// <summary>
			/// XML stores this member as X.
			/// </summary>
			[XmlEnum ("X")]
			Other = 5,
		}

		[Serializable]
		public enum SalutationAndTalkStyleType : int
		{
			Individual = 0,
			Joint = 1,
		}
	}
}
