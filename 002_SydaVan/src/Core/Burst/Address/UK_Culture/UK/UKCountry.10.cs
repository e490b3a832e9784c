namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    using INF.Extensions;
    using Extensions;
    using Formatter;
    using Indexes.SQLLite;
    using ManagedIbex;
    using PAF.Indexes.SQLLite;
    using Resources;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region Internal structures maintains the final Address format

        public partial struct ElementPair
        {
            /// <summary>
            /// Maps an identifier sub element to the main element it qualifies, e.g. FlatIdentifier
            /// pairs with Flat. Undefined, MaxValue and any value without a case give Main
            /// Undefined.
            /// </summary>
            public ElementPair(UKSubElement sub)
            {
                switch(sub)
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
                    default:
                        Main = UKElement.Undefined;
                        break;
                }
                // Sub always keeps the value passed in, even when no main element matched it.
                Sub = sub;
                // Int32.MaxValue sets no practical limit on how many times this pair may occur.
                MaxQty = Int32.MaxValue;
            }
        }

        public class ElementList : List<Element>
        {
            public ElementList() : base() { }

            public ElementList( List<Element> l ) : base( l ) { }

            public ElementList( int capacity ) : base( capacity ) { }

            public ElementList( IEnumerable<Element> collection ) : base( collection ) { }

            /// <summary>
            /// Returns the elements formatted according to a default address style.
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // The default style is built fresh on every call, and drop settings are honoured.
                return ToString( new Styling( true ), false );
            }

            /// <summary>
            /// Returns the elements formatted according to the specified address style.
            /// </summary>
            /// <param name="style">The address style.</param>
            /// <returns></returns>
            public string ToString( Styling style )
            {
                return ToString( style, false );
            }

            /// <summary>
            /// Returns the elements formatted according to the specified address style.
            /// </summary>
            /// <param name="style">The address style.</param>
            /// <param name="ignoreDrops">
            ///  Ignore the drop settings of the Address
            ///     Elements. This should only be true for
            ///     addresses that do not match a style, and
            ///     therefore display a warning indicator.
            /// </param>
            /// <returns></returns>
            public string ToString( Styling style, bool ignoreDrops )
            {
                StringBuilder sb = new StringBuilder();

                // Elements print in list order, so the order of the list is the order of the
                // output line.
                foreach( Element el in this )
                {
                    // Each element is written with a trailing space; el.Type is cast to UKElement,
                    // so it must hold a UKElement value.
                    sb.AppendFormat( "{0} ", el.ToString( (UKElement)el.Type, style, null, false ) );
                }


                // This removes only the final separator space. An empty list skips this and
                // returns an empty string. For elements "12" and "HIGH STREET" the result is "12
                // HIGH STREET".
                if( sb.Length > 0 ) sb.Remove( sb.Length - 1, 1 );

                return sb.ToString();
            }
        }
        #endregion

        // Associates a resource dictionary and its kind with the character code used for its entries.
        internal struct DictionaryRule
        {
            public ResourceDictionary Dictionary;
            public DictionaryType DictionaryKind;
            /// <summary>
            /// The character this rule's dictionary entries are tagged with.
            /// </summary>
            public char Code;
            #region Reformatted Structure
            public DictionaryRule( ResourceDictionary dictionary, DictionaryType kind, char code )
            {

                Dictionary = dictionary;
                DictionaryKind = kind;
                Code = code;
            }
            #endregion
        }

        // An UKWordType is assigned to each word read from the address line. It will be one of two types: a word specific to the
        // normalisation code e.g. the dependent localilty and a word defined externally in the dictionaries.
        //
        public enum UKWordTypes
        {
            /// <summary>
            /// Each value is the character code of the letter or symbol that marks the word type,
            /// e.g. 'a' is 97. Two members sharing a code could not be told apart once read back as
            /// a number.
            /// </summary>
            CompanyIdentifier = (ushort)'a',            /* 97 */
            BuildingIdentifier = (ushort)'b',           /* 98 */
            DirectionalWord = (ushort)'d',
            JobTitle = (ushort)'e',
            FlatIdentifier = (ushort)'f',
            /// <summary>
            /// Room types use the digits '1' and '2' rather than letters.
            /// </summary>
            RoomIdentifier = (ushort)'1',
            DepartmentIdentifier = (ushort)'g',
            HouseIdentifier = (ushort)'h',
            IndustrialEstateIdentifier = (ushort)'i',
            ThoroughfareIdentifireJoined = (ushort)'j',  /* 106 */
            BlockIdentifier = (ushort)'k',
            ThroughfareIdentifierLeft = (ushort)'l',    /* 108 */
            TownPossible = (ushort)'m',                 /* 109 */
            FloorIdentifier = (ushort)'o',              /* 111 */
            POBoxIdentifier = (ushort)'p',              /* 112 */
            QualififyingThroughfareIdentifier = (ushort)'q',
            ThroughfareIdentifierRight = (ushort)'r',   /* 114 */
            StateCountyPossible = (ushort)'s',          /* 115 */
            ThroughfareIdentifier = (ushort) 't',
            TextToBeDroppedBottom = (ushort)'u',        /* 117 */
            Province = (ushort)'v',                     /* 118 */
            GeoArea = (ushort)'w',                      /* 119 */
            TextToKeepBottom = (ushort)'x',             /* 120 */
            ResidentialEstateIdentifier = (ushort)'y',  /* 121 */
            ZipPart = (ushort)'z',                      /* 122 */
            LineBreak = (ushort)'/',                    /* 47 */
            CompassPoint = (ushort)'*',                 /* 42 */
            Number = (ushort)'#',                       /* 35 */
            NumberWithTrailingAlpha = (ushort)'%',      /* 37 */
            NumberWithEmbeddedHypen = (ushort)'~',
            NumberWithEmbeddedSlash = (ushort)'!',      /* full12466/1C,  */
            N9NScottishTenement = (ushort)'^',      /* full12446/2C */
            LeadingNumber = (ushort)'+',                /* 43 */
            TrailingNumber = (ushort)'-',               /* 45 */
            HasNumbers = (ushort)'&',                   /* 38 */
            SingleAlpha = (ushort)'@',                  /* 64 */
            TwoAlpha = (ushort)'$',                     /* 36 */
            DontKnow = (ushort)'?',                     /* 63 */
            DuplicateLine = (ushort)'"',                /* 34 */
            CareOfInAddress = (ushort)':',              /* 58 */
            SplitShireToken = (ushort)')',              /* 41 */
            /// <summary>
            /// Values above 127 never collide with the single ASCII character codes used above.
            /// </summary>
            OfThe = (ushort)'{',                        /* CHARACTER CODE 123. Required to be part of the code32 set of characters for excape files i.e. sd.8 files.*/
                                                        // Confirmed Types.
                                                        //
            CompanyRecognised = (ushort)'A',
            /// <summary>
            /// Upper case codes mark confirmed or derived types, and most pair with the lower case
            /// tentative code of the same letter, e.g. 'b' and 'B'.
            /// </summary>
            BuildingDerived = (ushort)'B',
            CountryRecognised = (ushort)'C',
            DirectionalWordConfirmed = (ushort)'D',
            FlatDerived = (ushort)'F',
            RoomDerived = (ushort)'2',
            DepartmentDerived = (ushort)'G',
            HouseNumberDerived = (ushort)'H',
            IndustrialEstateDerived = (ushort)'I',
            JoinedThoroughfareConfirmed = (ushort)'J',
            BlockDerived = (ushort)'K',
            // 'L' not to be defined in the dictionaries as it stands for ThroughfareIdentifierLeft.
            TownConfirmed = (ushort)'M',
            QualifyingThroughfareHouseDerived = (ushort)'N',
            FloorDerived = (ushort)'O',
            POBoxDerived = (ushort)'P',
            QualifyingThroughfareDerived = (ushort)'Q',
            // 'R' not defined, the escaped value is different from the normal value.
            StateCountyConfirmed = (ushort)'S',
            ThroughfareDerived = (ushort)'T',
            UnwantedText = (ushort)'U',
            ProvinceConfirmed = (ushort)'V',
            GeoAreaConfirmed = (ushort)'W',
            ExtraKeptText = (ushort)'X',
            ResidentialEstateDerived = (ushort)'Y',
            ZipRecognised = (ushort)'Z',
            //
            // 3 digit dictionary entries.
            //
            And = 8901,
            OrgAlias = 163,
            BFPO = 172,
            //
            // Fictional types.
            //
            Undefined = (ushort)9632,
            CompanyEnding = (ushort)8364,
        }

        #region ElementType & SubElementType
        /*******************************************************************
        * UK Element & Subelement 
        * These values need to match the mapping in the USOResult 
        *******************************************************************/
        // An UKElement is asigned for every UKWord. UKElements and UKWords do not have a one to one mapping.
        // UKWord may have other functions during address normalisation that are inaccessible from the output address.
        /********************** KEEP IN SYNC WITH USOResult Element Types *************************/
        public enum UKElement
        {
            /// <summary>
            /// Undefined is -1, so the real elements are numbered from 0 upward in declaration
            /// order. Inserting or reordering a member shifts every later value and breaks the
            /// required match with USOResult.
            /// </summary>
            Undefined = -1,
            JobTitle,
            Department,
            Company,
            POBox,
            Block,
            Flat,        //  From here roughly, the same as USOResult
            Floor,
            Room,
            House,
            HouseRange,
            QualifyingHouse,
            Building,
            TFare,
            QualTFare,
            Estate,
            IndEstate,
            DDLocality,
            DDLocalityNoise,
            DLocality,
            DLocalityNoise,
            Town,
            TownNoise,
            Area,
            AreaNoise,
            County,
            CountyNoise,
            ZIP,
            ZIP_Part1,
            ZIP_Part2,
            ZIPNoise,
            Province,         /* For China */
            ProvinceNoise,
            Country,
            CountryNoise,
            Extras,
            BottomExtras,
            Drop,
            Unknown,
            /// <summary>
            /// MaxValue equals the number of defined elements and serves as an upper bound, not as
            /// a real element.
            /// </summary>
            MaxValue
        };

        public enum UKSubElement
        {
            /// <summary>
            /// Undefined is -1, so the sub elements number from 0 in declaration order. Each one
            /// except MaxValue has a matching case in the ElementPair constructor, which must be
            /// extended when a member is added.
            /// </summary>
            Undefined = -1,
            POBoxIdentifier,
            BlockIdentifier,
            FlatIdentifier,
            RoomIdentifier,
            FloorIdentifier,
            HouseIdentifier,
            BuildingIdentifier,
            TFareIdentifier,
            QualTFareIdentifier,
            IndEstateIdentifier,
            /// <summary>
            /// MaxValue equals the count of real sub elements, 10 here.
            /// </summary>
            MaxValue
        };
        #endregion
    }
}
