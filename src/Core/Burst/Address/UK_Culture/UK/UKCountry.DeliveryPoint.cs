/*
 * Turns parsed UK address elements into the delivery-point and thoroughfare strings this class
 * exposes. FormatElement picks the part of one element's text that a requested UKElement needs,
 * choosing the rule by the element's Unit character. ApplyElement records each new Element in
 * m_completeAddress and in the per-type style lists. FormatPostCode and the properties store their
 * results in fields, so they are computed once and reused on later reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SydaVan;
using SydaVan.Core;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using SydaVan.SwiftSort.Updates;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
	public partial class UKCountry : UK_Style, IUKAddressRefomattable
	{
		#region Element Extraction Code

		/// <summary>
		/// Returns the slice of ele's text for eleType. With strict set, the numeric units return
		/// the whole generated text without splitting; the '%' unit does so only when tempStorage
		/// is null or its slot 5 holds at most one element.
		/// </summary>
		internal static string FormatElement(Element ele, UKElement eleType, Styling stl, List<Element>[] tempStorage = null, bool strict = false)
		{
			char compoundType = ele.Unit;
			string compound;
			string[] compounds;

			switch (compoundType)
			{
				case 'Z':
				case 'z':
					// For postcode units, ZIP_Part1 takes the first token and ZIP_Part2 takes the
					// second, so "AB1 2CD" gives "AB1" and "2CD". Any other eleType gets the whole
					// text.
					compound = Base.Functions.RemoveDuplicates(ele.Text, ' ');

					switch (eleType)
					{
						case UKElement.ZIP_Part1:
							// Split() with no arguments always returns at least one entry, so an
							// empty compound yields an empty string here rather than null.
							compounds = compound.Split();

							if (compounds.Length > 0)
							{
								compound = compounds[0];
							}
							else
							{
								return null;
							}
							break;

						case UKElement.ZIP_Part2:
							// An empty separator array splits on whitespace, and
							// RemoveEmptyEntries drops blanks, so index 1 is the second real
							// token. Fewer than two tokens returns null.
							compounds = compound.Split(new char[0], StringSplitOptions.RemoveEmptyEntries);

							if (compounds.Length > 1)
							{
								compound = compounds[1];
							}
							else
							{
								return null;
							}
							break;
					}

					return compound;

				case 'H':
					compound = ele.GenerateNumericComponents(DictionaryType.UKNumericFormats, stl);

					if (strict)
					{
						return compound;
					}

					// When SubUnit is '~', a plain house number falls through to the range rule,
					// so House receives only the text before the hyphen.
					if (ele.SubUnit == '~')
					{
						goto case '~';
					}

					return (eleType == UKElement.House) ? compound : "";

				case '~':
					compound = ele.GenerateNumericComponents(DictionaryType.UKNumericFormats, stl);

					if (strict)
					{
						return compound;
					}

					// For example, "12-14" gives House "12" and HouseRange "14". Without a hyphen,
					// HouseRange gets "" because it is not House.
					compounds = compound.Split("-".ToCharArray());

					if ((eleType == UKElement.HouseRange) && (compounds.Length > 1))
					{
						return compounds[1].AddressCase();
					}
					else
					{
						return ((eleType == UKElement.House) ? compounds[0].AddressCase() : "");
					}

				case '!':
					compound = ele.GenerateNumericComponents(DictionaryType.UKNumericFormats, stl);

					if (strict)
					{
						return compound;
					}

					// Works like the hyphen rule but splits on a slash, so "3/5" gives House "3"
					// and HouseRange "5".
					compounds = compound.Split("/".ToCharArray());

					if ((eleType == UKElement.HouseRange) && (compounds.Length > 1))
					{
						return compounds[1].AddressCase();
					}
					else
					{
						return ((eleType == UKElement.House) ? compounds[0].AddressCase() : "");
					}

				case '%':
					compound = ele.GenerateNumericComponents(DictionaryType.UKNumericFormats, stl);

					// With no stored context, or at most one element in tempStorage[5], the text
					// is split at its first space. Flat takes the remainder and other types except
					// HouseRange take the first word, so "A B" gives Flat "B". Otherwise every
					// type but HouseRange gets the whole text.
					if ((tempStorage == null) || (tempStorage[5].Count <= 1))
					{
						if (strict)
						{
							return compound;
						}

						// This code reads index 1 for Flat and index 0 otherwise, so the Split is
						// relied on to return at least two entries for these units.
						compounds = compound.Split(new[] { ' ' }, 2);

						if (eleType == UKElement.Flat)
						{
							return compounds[1];
						}
						else if (eleType != UKElement.HouseRange)
						{
							return compounds[0];
						}
						else
						{
							return "";
						}
					}
					else
					{
						return (eleType == UKElement.HouseRange) ? "" : compound;
					}

				case '+':
					compound = ele.GenerateNumericComponents(DictionaryType.UKNumericFormats, stl);

					if (strict)
					{
						return compound;
					}

					// The text is split at its first space. For "10 High Street", TFare gets "High
					// Street" and House gets "10". TFare is re-cased only under CleansedNatural
					// casing, and HouseRange always gets "".
					compounds = compound.Split(new[] { ' ' }, 2);

					if (eleType == UKElement.TFare)
					{
						return (stl.Casing == Styling.CasingType.CleansedNatural) ? compounds[1].AddressCase() : compounds[1];
					}
					else if (eleType != UKElement.HouseRange)
					{
						return compounds[0];
					}
					else
					{
						return "";
					}

				default:
					// Any unit without a special rule returns the element's noun form, with the
					// second ToNoun argument passed as false.
					return ele.ToNoun(stl, false);
			}
		}

		/// <summary>
		/// Builds the Element from winner and appends it to the complete address list before the
		/// style lists.
		/// </summary>
		private void ApplyElement(UKElement elementType, DictionaryType address, ref Element elem, Element ele, ref Word winner, ref Word winnerDeltas)
		{
			elem = new Element(winner, address, (int)elementType, ele);
			m_completeAddress.Add(elem);

			if (elementType != UKElement.Town)
			{
				// Town elements go only into m_completeAddress, not into any slot of m_Styles.
				m_Styles[(int)elementType].Add(elem);
			}

			if (winner.ExistsAnd())
			{
				// winnerDeltas is set before PostProcess runs, so a reassignment of winner inside
				// PostProcess leaves winnerDeltas unchanged.
				winnerDeltas = winner;
				PostProcess(ref winner, false);
			}
		}

		private string FormatPostCode(Element elem)
		{
			// The cache is keyed by reference identity of both the element and MainStyle. The same
			// element under a different style object is reformatted, even if that style has equal
			// contents.
			if (ReferenceEquals(elem, m_lastPCodeElement) && ReferenceEquals(MainStyle, m_lastPCodeStyle))
			{
				return m_lastCodeResult;
			}

			m_lastPCodeStyle = MainStyle;
			m_lastPCodeElement = elem;

			// Spaces are removed and letters upper-cased, so "ab1 2cd" becomes "AB12CD". The
			// item's ItemValue is then appended when the element carries an item.
			string pcode = elem.Text.Replace(" ", "").ToUpper();
			string myPcodeComponents = "";

			if (elem.Item != null)
			{
				myPcodeComponents = ((CountrySpecificInfomationItem)elem.Item).ItemValue;
			}

			m_lastCodeResult = pcode + myPcodeComponents;

			return m_lastCodeResult;
		}

		#endregion

		#region Properties

		#region General Properties

		public bool ConcatIndicator
		{
			get
			{
				return concatIndicator;
			}
		}

		#endregion

		#region Delivery Point Data

		/// <summary>
		/// Each property getter here fills its field on first read and returns the stored value
		/// whenever that field is non-null.
		/// </summary>
		public string JobTitle
		{
			get
			{
				if (jobTitle == null)
				{
					jobTitle = this.GenerateTextualComponentsLessStop(UKElement.JobTitle, MainStyle);
				}

				return jobTitle;
			}
		}

		public string Department
		{
			get
			{
				if (department == null)
				{
					department = this.GenerateTextualComponentsLessStop(UKElement.Department, MainStyle);
				}

				return department;
			}
		}

		public string Company
		{
			get
			{
				if (company == null)
				{
					company = this.GenerateTextualComponentsLessStop(UKElement.Company, MainStyle);
				}

				return company;
			}
		}

		public string POBox
		{
			get
			{
				if (poBox == null)
				{
					// Unlike Company and the other plain properties, POBox passes false as the
					// third argument.
					poBox = this.GenerateTextualComponentsLessStop(UKElement.POBox, MainStyle, false);
				}

				return poBox;
			}
		}

		public string Block
		{
			get
			{
				if (block == null)
				{
					block = this.GenerateTextualComponentsLessStop(UKElement.Block, MainStyle);
				}

				return block;
			}
		}

		public string BlockDerived
		{
			get
			{
				if (blockDerived == null)
				{
					// Reads the same element as Block but passes false. It is cached in its own
					// field, so both forms can be held at once.
					blockDerived = this.GenerateTextualComponentsLessStop(UKElement.Block, MainStyle, false);
				}

				return blockDerived;
			}
		}

		public string BlockIdentifier
		{
			get
			{
				if (blockIdentifier == null)
				{
					// Reads a sub-component selected by UKSubElement rather than a whole element.
					blockIdentifier = this.GenerateTextualSubComponentLessStop(UKSubElement.BlockIdentifier, MainStyle);
				}

				return blockIdentifier;
			}
		}

		public string Flat
		{
			get
			{
				if (flat == null)
				{
					flat = this.GenerateTextualComponentsLessStop(UKElement.Flat, MainStyle);
				}

				return flat;
			}
		}

		public string FlatDerived
		{
			get
			{
				if (flatDerived == null)
				{
					// Like BlockDerived, but it also passes 0 as a fourth argument.
					flatDerived = this.GenerateTextualComponentsLessStop(UKElement.Flat, MainStyle, false, 0);
				}

				return flatDerived;
			}
		}

		public string FlatIdentifier
		{
			get
			{
				if (flatIdentifier == null)
				{
					flatIdentifier = this.GenerateTextualSubComponentLessStop(UKSubElement.FlatIdentifier, MainStyle);
				}

				return flatIdentifier;
			}
		}

		public string Floor
		{
			get
			{
				if (floor == null)
				{
					floor = this.GenerateTextualComponentsLessStop(UKElement.Floor, MainStyle);
				}

				return floor;
			}
		}

		#endregion

		#region Thoroughfare Data

		public string BuildingNumber
		{
			get
			{
				if (buildingNumber == null)
				{
					// Reads UKElement.House elements. For range-style units, FormatElement gives
					// this property only the first part.
					buildingNumber = this.GenerateTextualComponentsLessStop(UKElement.House, MainStyle);
				}

				return buildingNumber;
			}
		}

		public string HouseRange
		{
			get
			{
				if (houseRange == null)
				{
					// Receives the second half of a hyphen or slash range, or "" when the element
					// has no range.
					houseRange = this.GenerateTextualComponentsLessStop(UKElement.HouseRange, MainStyle);
				}

				return houseRange;
			}
		}

		public string QualifyingHouse
		{
			get
			{
				if (qualifyingHouse == null)
				{
					qualifyingHouse = this.GenerateTextualComponentsLessStop(UKElement.QualifyingHouse, MainStyle);
				}

				return qualifyingHouse;
			}
		}

		public string Building
		{
			get
			{
				if (building == null)
				{
					building = this.GenerateTextualComponentsLessStop(UKElement.Building, MainStyle);
				}

				return building;
			}
		}

		public string BuildingDerived
		{
			get
			{
				if (buildingDerived == null)
				{
					buildingDerived = this.GenerateTextualComponentsLessStop(UKElement.Building, MainStyle, false);
				}

				return buildingDerived;
			}
		}

		public string BuildingIdentifier
		{
			get
			{
				if (buildingIdentifier == null)
				{
					buildingIdentifier = this.GenerateTextualSubComponentLessStop(UKSubElement.BuildingIdentifier, MainStyle);
				}

				return buildingIdentifier;
			}
		}

		public string ThroughfareWhole
		{
			get
			{
				if (styleSlotText19 == null)
				{
					// The three thoroughfare forms are stored in styleSlotText19, styleSlotText20
					// and styleSlotText21, so those fields belong to these getters.
					styleSlotText19 = this.GenerateTextualComponentsLessStop(UKElement.TFare, MainStyle);
				}

				return styleSlotText19;
			}
		}

		public string Throughfare
		{
			get
			{
				if (styleSlotText20 == null)
				{
					// The same TFare element as ThroughfareWhole, passed false and cached
					// separately.
					styleSlotText20 = this.GenerateTextualComponentsLessStop(UKElement.TFare, MainStyle, false);
				}

				return styleSlotText20;
			}
		}

		public string ThroughfareDescriptor
		{
			get
			{
				if (styleSlotText21 == null)
				{
					styleSlotText21 = this.GenerateTextualSubComponentLessStop(UKSubElement.TFareIdentifier, MainStyle);
				}

				return styleSlotText21;
			}
		}

		public string DependantThroughfareWhole
		{
			get
			{
				if (dependantThroughfareWhole == null)
				{
					// The dependent thoroughfare forms mirror the main thoroughfare forms but read
					// QualTFare elements.
					dependantThroughfareWhole = this.GenerateTextualComponentsLessStop(UKElement.QualTFare, MainStyle);
				}

				return dependantThroughfareWhole;
			}
		}

		public string DependantThroughfare
		{
			get
			{
				if (dependantThroughfare == null)
				{
					dependantThroughfare = this.GenerateTextualComponentsLessStop(UKElement.QualTFare, MainStyle, false);
				}

				return dependantThroughfare;
			}
		}

		public string DependantThroughfareDescriptor
		{
			get
			{
				if (dependantThroughfareDescriptor == null)
				{
					dependantThroughfareDescriptor = this.GenerateTextualSubComponentLessStop(UKSubElement.QualTFareIdentifier, MainStyle);
				}

				return dependantThroughfareDescriptor;
			}
		}

		public string EstateWhole
		{
			get
			{
				if (estateWhole == null)
				{
					// Reads the whole Estate element text with the default arguments.
					estateWhole = this.GenerateTextualComponentsLessStop(UKElement.Estate, MainStyle);
				}

				return estateWhole;
			}
		}

		#endregion

		#endregion
	}
}
