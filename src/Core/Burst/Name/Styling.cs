/*
 * Holds the name-formatting options layered over the base styling, serialized to XML under its own
 * namespace, plus a shared helper that reads an element's text for a given dictionary type and
 * style.
 */
namespace SydaVan.Core.Burst.Name {
	using System;
	using SydaVan.Core.Burst.Base;
	[System.Serializable]
	[System.Xml.Serialization.XmlRoot(Namespace = "SydaVan.Name")]
	public class Styling : Base.Styling {
		public Styling.ForenameStylingType ForenameStyling;
		public Styling.SalutationAndTalkStyleType SalutationStyle;
		public bool DropMillitaryConnections;
		/// <summary>
		/// The parameterless constructor, which XML serialization requires, passes true so the base
		/// is asked to apply defaults.
		/// </summary>
		public Styling() : this(true) {
		}
		public Styling(bool setDefaults) : base(setDefaults) {
		}

		internal ElementDictionary Dictionary => ElementDictionary.Instance;

		/// <summary>
		/// Gives an element's text in a style, from its dictionary match where it has one.
		/// </summary>
		internal class ElementDictionary {
			internal static readonly ElementDictionary Instance = new ElementDictionary();
			internal string Lookup(Element element, SydaVan.Core.Burst.Resources.DictionaryType type, Styling style) => element.GetValue(type, style);
		}
		public void SetDefaults() {
			// Base defaults are set first, then the three name fields: full forenames, individual
			// salutation, and military connections kept.
			base.SetDefaults();
			ForenameStyling = Styling.ForenameStylingType.FullNames;
			SalutationStyle = Styling.SalutationAndTalkStyleType.Individual;
			DropMillitaryConnections = false;
		}
		[Serializable]
		public enum ForenameStylingType: int {
			FullNames,
			FullNameInitial,
			Fullname,
			Initials,
			Initial,
			Unspecified
		}
		[Serializable]
		public enum SalutationAndTalkStyleType: int {
			Individual,
			Joint
		}
	}
}
