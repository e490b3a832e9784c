/*
 * Declares the nested types that UKCountry uses to classify and rebuild UK addresses: a
 * main-element enumeration, an intra-element sub-element enumeration, and a word-type enumeration
 * whose values are character codes. The ElementPair constructor links a sub-element back to the
 * main element that owns it. ElementList holds parsed Element values and prints them as one
 * space-separated line by passing each through FormatElement. DictionaryRule bundles a resource
 * dictionary with its kind and a separator character.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Resources;
using SydaVan.LL;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK {
    public partial class UKCountry : UK_Style, IUKAddressRefomattable {
        /// <summary>
        /// A structure defining a valid address element of the United Kingdom, together with a index
        /// and maximum limit. In many cultures, implied syntax will be limited to a single instance
        /// of each element - main and sub. In some cultures this may not always be the case. In the event
        /// where more than one instance is valid, a limit can be placed upon the number that has valid syntax
        /// bearing grammatical consideration.
        /// </summary>
        public partial struct ElementPair
        {
            /// <summary>
            /// Derives Main from the given sub-element, so callers supply only the identifier; for
            /// example, FlatIdentifier yields Main = Flat and Sub = FlatIdentifier. Each of the ten
            /// identifiers from POBoxIdentifier to IndEstateIdentifier has its own case.
            /// </summary>
            public ElementPair(UKSubElement sub)
            {
                UKSubElement pT_subElement = sub;
                switch (pT_subElement)
                {
                    case UKSubElement.POBoxIdentifier:
                        Main = UKElement.POBox;
                        break;
                    case UKSubElement.BlockIdentifier:
                        Main = UKElement.Block;
                        break;
                    case UKSubElement.FlatIdentifier:
                        Main = UKElement.Flat;
                        break;
                    case UKSubElement.RoomIdentifier:
                        Main = UKElement.Room;
                        break;
                    case UKSubElement.FloorIdentifier:
                        Main = UKElement.Floor;
                        break;
                    case UKSubElement.HouseIdentifier:
                        Main = UKElement.House;
                        break;
                    case UKSubElement.BuildingIdentifier:
                        Main = UKElement.Building;
                        break;
                    case UKSubElement.TFareIdentifier:
                        Main = UKElement.TFare;
                        break;
                    case UKSubElement.QualTFareIdentifier:
                        Main = UKElement.QualTFare;
                        break;
                    case UKSubElement.IndEstateIdentifier:
                        Main = UKElement.IndEstate;
                        break;
                    // Undefined, MaxValue and any integer cast to UKSubElement outside 0..9 land
                    // here, giving Main = Undefined while Sub still keeps the value passed in.
                    default:
                        Main = UKElement.Undefined;
                        break;
                }
                Sub = sub;
                // int.MaxValue places no practical cap on how many instances of this pair count as
                // valid syntax.
                MaxQty = int.MaxValue;
            }
        }

        /// <summary>
        /// A List of Element with pass-through constructors, adding only string rendering for a
        /// whole run of elements.
        /// </summary>
        public class ElementList : List<Element> {
            public ElementList() : base() { }

            public ElementList(List<Element> l) : base(l) { }

            public ElementList(Int32 capacity) : base(capacity) { }

            public ElementList(IEnumerable<Element> collection) : base(collection) { }

            /// <summary>
            /// The default rendering uses a UKStyle built with true and passes false for
            /// ignoreDrops, so both parameterless and Styling-only calls end in the three-argument
            /// overload.
            /// </summary>
            public override String ToString()
            {
                return ToString(new UKStyle(true), false);
            }

            public String ToString(Styling style)
            {
                return ToString(style, false);
            }

            /// <summary>
            /// Each element is prefixed with one space and the first space is removed at the end;
            /// for example, elements rendering as "12" and "High Street" build " 12 High Street",
            /// which becomes "12 High Street".
            /// </summary>
            public String ToString(Styling style, Boolean ignoreDrops)
            {
                StringBuilder sb = new StringBuilder();
                foreach (Element e in this)
                {
                    sb.Append(' ');
                    // ElementType is cast to UKElement, so its numeric value must match a
                    // UKElement member for FormatElement to treat the element as the intended
                    // kind.
                    sb.Append(FormatElement(e, (UKElement)e.ElementType, style, null, false));
                }
                // The length check keeps Remove from running on an empty builder, where
                // StringBuilder.Remove(0, 1) would throw; an empty list therefore returns an empty
                // string.
                if (sb.Length > 0)
                    sb.Remove(0, 1);
                return sb.ToString();
            }
        }

        /// <summary>
        /// The space's of the UKCountry which determine how the logic
        /// tree resolves the appropriate address components.
        /// </summary>
        public enum UKElement {
            /// <summary>
            /// Undefined sits below the zero-based range, and MaxValue (38) equals the count of
            /// members from JobTitle (0) to Unknown (37).
            /// </summary>
            Undefined = -1,
            JobTitle = 0,
            Department = 1,
            Company = 2,
            POBox = 3,
            Block = 4,
            Flat = 5,
            Floor = 6,
            Room = 7,
            House = 8,
            HouseRange = 9,
            QualifyingHouse = 10,
            Building = 11,
            TFare = 12,
            QualTFare = 13,
            Estate = 14,
            IndEstate = 15,
            DDLocality = 16,
            DDLocalityNoise = 17,
            DLocality = 18,
            DLocalityNoise = 19,
            Town = 20,
            TownNoise = 21,
            Area = 22,
            AreaNoise = 23,
            County = 24,
            CountyNoise = 25,
            ZIP = 26,
            ZIP_Part1 = 27,
            ZIP_Part2 = 28,
            ZIPNoise = 29,
            Province = 30,
            ProvinceNoise = 31,
            Country = 32,
            CountryNoise = 33,
            Extras = 34,
            BottomExtras = 35,
            Drop = 36,
            Unknown = 37,
            MaxValue = 38
        }

        /// <summary>
        /// The spaces which define the intra-element syntax of space's containing
        /// more than one syntactic component.
        /// </summary>
        public enum UKSubElement {
            /// <summary>
            /// MaxValue (10) equals the count of identifiers 0..9, each of which maps to a main
            /// element in the ElementPair constructor.
            /// </summary>
            Undefined = -1,
            POBoxIdentifier = 0,
            BlockIdentifier = 1,
            FlatIdentifier = 2,
            RoomIdentifier = 3,
            FloorIdentifier = 4,
            HouseIdentifier = 5,
            BuildingIdentifier = 6,
            TFareIdentifier = 7,
            QualTFareIdentifier = 8,
            IndEstateIdentifier = 9,
            MaxValue = 10
        }

        /// <summary>
        /// All three fields are public and writable, and the constructor sets every one of them.
        /// </summary>
        internal struct DictionaryRule {
            public ResourceDictionary Dictionary;
            public DictionaryType DictionaryKind;
            public Char Separator;

            public DictionaryRule(ResourceDictionary dictionary, DictionaryType kind, Char separator) {
                Dictionary = dictionary;
                DictionaryKind = kind;
                Separator = separator;
            }
        }

        #region Enumerations
        /// <summary>
        /// Each member's integer value is the code of its character, so a word type can be written
        /// or read as a single char. Most identifier members use a lowercase letter, and their
        /// derived or confirmed counterpart uses the matching capital, such as FlatIdentifier 'f'
        /// and FlatDerived 'F'. The room pair instead uses the digits '1' and '2'.
        /// </summary>
        public enum UKWordTypes {
            CompanyIdentifier = 'a',
            BuildingIdentifier = 'b',
            DirectionalWord = 'd',
            JobTitle = 'e',
            FlatIdentifier = 'f',
            RoomIdentifier = '1',
            DepartmentIdentifier = 'g',
            HouseIdentifier = 'h',
            IndustrialEstateIdentifier = 'i',
            ThoroughfareIdentifireJoined = 'j',
            BlockIdentifier = 'k',
            ThroughfareIdentifierLeft = 'l',
            TownPossible = 'm',
            FloorIdentifier = 'o',
            POBoxIdentifier = 'p',
            QualififyingThroughfareIdentifier = 'q',
            ThroughfareIdentifierRight = 'r',
            StateCountyPossible = 's',
            ThroughfareIdentifier = 't',
            TextToBeDroppedBottom = 'u',
            Province = 'v',
            GeoArea = 'w',
            TextToKeepBottom = 'x',
            ResidentialEstateIdentifier = 'y',
            ZipPart = 'z',
            LineBreak = '/',
            CompassPoint = '*',
            /// <summary>
            /// Symbol characters here mark shapes of numeric or short tokens rather than word
            /// meanings, keeping them apart from the letter codes.
            /// </summary>
            Number = '#',
            NumberWithTrailingAlpha = '%',
            NumberWithEmbeddedHypen = '~',
            NumberWithEmbeddedSlash = '!',
            N9NScottishTenement = '^',
            LeadingNumber = '+',
            TrailingNumber = '-',
            HasNumbers = '&',
            SingleAlpha = '@',
            TwoAlpha = '$',
            DontKnow = '?',
            DuplicateLine = '"',
            CareOfInAddress = ':',
            SplitShireToken = ')',
            OfThe = '{',
            CompanyRecognised = 'A',
            BuildingDerived = 'B',
            CountryRecognised = 'C',
            DirectionalWordConfirmed = 'D',
            FlatDerived = 'F',
            RoomDerived = '2',
            DepartmentDerived = 'G',
            HouseNumberDerived = 'H',
            IndustrialEstateDerived = 'I',
            JoinedThoroughfareConfirmed = 'J',
            BlockDerived = 'K',
            TownConfirmed = 'M',
            QualifyingThroughfareHouseDerived = 'N',
            FloorDerived = 'O',
            POBoxDerived = 'P',
            QualifyingThroughfareDerived = 'Q',
            StateCountyConfirmed = 'S',
            ThroughfareDerived = 'T',
            UnwantedText = 'U',
            ProvinceConfirmed = 'V',
            GeoAreaConfirmed = 'W',
            ExtraKeptText = 'X',
            ResidentialEstateDerived = 'Y',
            ZipRecognised = 'Z',
            /// <summary>
            /// From here on, the values are characters outside ASCII; And, for example, has the
            /// value 0x22C5, so these members do not fit in a single byte.
            /// </summary>
            And = '\u22C5',
            OrgAlias = '£',
            BFPO = '¬',
            Undefined = '■',
            CompanyEnding = '€'
        }
        #endregion
    }
}
