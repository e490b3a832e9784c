/*
 * Turns the building and thoroughfare parts of a UK address into a parsed UKCountry model, then
 * copies the extracted elements (house number, range, building, flat, block, floor, thoroughfare,
 * qualifying thoroughfare, industrial estate) into the fields of a BuildingInfo. The constructor
 * and ParseAddress both fill _country first and then pull each element out of it, so Pattern, Rule
 * and ToString depend on that shared model. Many setters keep only the first non-empty value or
 * pass a later one on to a sub-building slot, so the order of assignments decides where each value
 * ends up. The comparison methods then judge whether two instances could be the same building,
 * using exact number equality, numeric range overlap and helper comparisons. CompileBuilding is a
 * separate static formatter that reads no instance state.
 */
using System;
using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Extentions;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF
{
    public class BuildingInfo : IBuildingInfo
    {
        /// <summary>
        /// Static character set that NotSameDP checks for; its special comparison runs only when
        /// one of the two compared values contains one of these characters.
        /// </summary>
        private static char[] _specialChars;

        private string _buildingNumber;
        private string _buildingNameWhole;
        private string _buildingName;
        private string _buildingNumberRange;
        private Styling _style;
        /// <summary>
        /// Parsed address model that the parser fills during construction; ParseAddress replaces it
        /// with a new instance. Pattern, Rule and ToString read from it.
        /// </summary>
        private UKCountry _country;

        public string Pattern
        {
            get
            {
                // Returns null when no model exists; otherwise the pattern comes from
                // SingletonHolder190 for the current model. Rule below follows the same null rule.
                return _country != null ? SingletonHolder190.GetPattern(_country) : null;
            }
        }

        public string Rule
        {
            get
            {
                return _country != null ? SingletonHolder191.GetRule(_country) : null;
            }
        }

        public string Throughfare
        {
            // This setter and the other thoroughfare setters simply overwrite, unlike the
            // first-write setters below. SetThoroughfare writes the fields directly and uses a
            // non-empty _throughfare to choose between the main and the qualifying slots.
            set
            {
                _throughfare = value;
            }

            get
            {
                return _throughfare;
            }
        }

        public string ThroughfareDescriptor
        {
            get
            {
                return _throughfareDescriptor;
            }
            set
            {
                _throughfareDescriptor = value;
            }
        }

        public string ThroughfareWhole
        {
            get
            {
                return _throughfareWhole;
            }
            set
            {
                _throughfareWhole = value;
            }
        }

        public string QualTfare
        {
            get
            {
                return _qualTfare;
            }
            set
            {
                _qualTfare = value;
            }
        }

        public string QualTfareIdent
        {
            get
            {
                return _qualTfareIdent;
            }
            set
            {
                _qualTfareIdent = value;
            }
        }


        public string QualTfareWhole
        {
            get
            {
                return _qualTfareWhole;
            }
            set
            {
                _qualTfareWhole = value;
            }
        }


        public string IndEstate
        {
            // The industrial estate values have no setter; only the constructor and ParseAddress
            // assign their fields.
            get
            {
                return _indEstate;
            }

        }

        public string IndEstateIdent
        {
            get
            {
                return _indEstateIdent;
            }

        }

        public string IndustrialEstateWhole
        {
            get
            {
                return _industrialEstateWhole;
            }

        }

        private string _buildingIdent = null;
        private string _floor = null;
        private string _floorIdent = null;
        private string _block = null;
        private string _blockIdent = null;
        private string _subBuildingName = null;
        private string _subBuildingIdent = null;
        private string _throughfare = null;
        private string _throughfareDescriptor = null;
        private string _throughfareWhole = null;
        private string _qualTfare = null;
        private string _qualTfareIdent = null;
        private string _qualTfareWhole = null;
        private string _indEstate = null;
        private string _indEstateIdent = null;
        private string _industrialEstateWhole = null;
        private string _organisationWhole = null;

        /// <summary>
        /// Cache for BuildingNumberPattern. It stays Undefined until the getter classifies a
        /// non-empty BuildingNumber.
        /// </summary>
        private UKCountry.UKWordTypes _buildingNumberPattern = UKCountry.UKWordTypes.Undefined;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _buildingNumberRaw;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _subBuildingNameWhole;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _extras;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _bottomExtras;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _outcode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private string _incode;

        public string BuildingNumberRaw
        {
            get
            {
                return _buildingNumberRaw;
            }

            set
            {
                _buildingNumberRaw = value;
            }
        }

        public string BuildingNumber
        {
            get
            {
                return _buildingNumber;
            }
            set
            {
                _buildingNumber = value;
            }
        }

        public UKCountry.UKWordTypes BuildingNumberPattern
        {
            get
            {
                // Classifies lazily and caches the result. An empty number leaves the cache at
                // Undefined, so the getter tries again on the next read. The BuildingNumber setter
                // does not reset the cache, so a value computed earlier stays in place after the
                // number changes.
                if (_buildingNumberPattern == UKCountry.UKWordTypes.Undefined && !string.IsNullOrEmpty(_buildingNumber))
                    _buildingNumberPattern = SingletonHolder193.GetWordType(BuildingNumber);

                return _buildingNumberPattern;
            }

        }

        public string BuildingIdent
        {
            get
            {
                return _buildingIdent;
            }

            set
            {
                // First write wins: once the field holds a non-empty value, later assignments are
                // ignored. Floor, FloorIdent, Block, BlockIdent, SubBuildingName and
                // SubBuildingIdent follow the same rule.
                if (string.IsNullOrEmpty(_buildingIdent))
                    _buildingIdent = value;
            }
        }

        public string BuildingNumberRange
        {
            get
            {
                return _buildingNumberRange;
            }

            set
            {
                _buildingNumberRange = value;
            }
        }

        public string BuildingNameWhole
        {
            get
            {
                return _buildingNameWhole;
            }

            set
            {
                // The first non-empty value lands here; any later assignment goes to
                // SubBuildingNameWhole, which overwrites without a check.
                if (string.IsNullOrEmpty(_buildingNameWhole))
                    _buildingNameWhole = value;
                else
                    SubBuildingNameWhole = value;
            }
        }

        public string BuildingName
        {
            get
            {
                return _buildingName;
            }

            set
            {
                // A second value spills into SubBuildingName, which is itself first-write, so a
                // third value is dropped. For example, assigning "A", "B" and then "C" leaves
                // BuildingName "A" and SubBuildingName "B".
                if (string.IsNullOrEmpty(_buildingName))
                    _buildingName = value;
                else
                    SubBuildingName = value;
            }
        }

        public string SubBuildingName
        {
            get
            {
                return _subBuildingName;
            }

            set
            {
                if (string.IsNullOrEmpty(_subBuildingName))
                    _subBuildingName = value;
            }
        }

        public string SubBuildingIdent
        {
            get
            {
                return _subBuildingIdent;
            }

            set
            {
                if (string.IsNullOrEmpty(_subBuildingIdent))
                    _subBuildingIdent = value;
            }
        }

        public string SubBuildingNameWhole
        {
            get
            {
                return _subBuildingNameWhole;
            }

            set
            {
                _subBuildingNameWhole = value;
            }
        }

        public string Floor
        {
            get
            {
                return _floor;
            }

            set
            {
                if (string.IsNullOrEmpty(_floor))
                    _floor = value;
            }
        }

        public string FloorIdent
        {
            get
            {
                return _floorIdent;
            }

            set
            {
                if (string.IsNullOrEmpty(_floorIdent))
                    _floorIdent = value;
            }
        }

        public string Block
        {
            get
            {
                return _block;
            }

            set
            {
                if (string.IsNullOrEmpty(_block))
                    _block = value;
            }
        }

        public string BlockIdent
        {
            get
            {
                return _blockIdent;
            }

            set
            {
                if (string.IsNullOrEmpty(_blockIdent))
                    _blockIdent = value;
            }
        }


        public string Extras
        {
            get
            {
                return _extras;
            }
            set
            {
                _extras = value;
            }

        }
        public string BottomExtras
        {
            get
            {
                return _bottomExtras;
            }
            set
            {
                _bottomExtras = value;
            }
        }

        public string OrganisationWhole
        {
            get
            {
                return _organisationWhole;
            }
            set
            {
                _organisationWhole = value;
            }
        }

        public string Outcode
        {
            get
            {
                return _outcode;
            }
            set
            {
                _outcode = value;
            }
        }

        public string Incode
        {
            get
            {
                return _incode;
            }
            set
            {
                _incode = value;
            }

        }

        public bool SubBuildingInfoPresent
        {
            get
            {
                // True when either of the two values read through the helpers is non-empty; null
                // and empty are treated the same.
                return !string.IsNullOrEmpty(SingletonHolder196.Read(this)) || !string.IsNullOrEmpty(SingletonHolder197.Read(this));
            }
        }

        /// <summary>
        /// Passes only the building, thoroughfare and postcode parts of the address on to the main
        /// constructor, so force and forcedRule keep their defaults.
        /// </summary>
        public BuildingInfo(FullAddress addr, Styling style) : this(addr.BuildingNumber, addr.BuildingName, addr.SubBuildingName, addr.ThoroughfareName, addr.ThoroughfareDescriptor, addr.Outcode, addr.Incode, style)
        {
        }

        public BuildingInfo(string buildingNumber, string buildingName, string subBuildingName, string Throughfare,
            string throughfareDescriptor, string outcode, string incode, Styling style,
            bool force = false, string forcedRule = null)
        {
            // Builds one address string from the parts, with null in every slot this class does
            // not supply. The outcode and incode are not part of this text; they are stored
            // directly further down.
            string addressText = SingletonHolder206.ComposeAddressText(null, buildingNumber, buildingName, subBuildingName, Throughfare,
                throughfareDescriptor, null, null, null, null, null, null, true);

            // _country is created first so that the parser fills it with the parsed data.
            _country = CountryFactory.Create();
            // The parser writes its results into _country, so every element read below comes from
            // this call.
            Paragraph paragraph = ParagraphParser.Parse(addressText, StringTable.Lookup(19869), ParserSettingA.Get(), ParserSettingB.Get(), ParserSettingC.Get(), ParserSettingD.Get(), _country);
            _style = style;

            // Postcode rules are fetched before they are applied to the same model and paragraph;
            // the element reads that follow see the result of both steps.
            SingletonHolder207.GetPostcodeRules(_country, paragraph);
            SingletonHolder208.ApplyPostcodeRules(_country, paragraph, false);

            // All these reads go to the same model. The fourth argument is true only for the
            // *Whole values and Extras, and the last argument is true only for BuildingNumberRaw,
            // which otherwise asks for the same House element as house.
            string extras = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Extras, _style, true, -1, false);
            string flat = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Flat, _style, false, -1, false);
            string house = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.House, _style, false, -1, false);
            BuildingNumberRaw = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.House, _style, false, -1, true);
            string houseRange = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.HouseRange, _style, false, -1, false);
            string flatIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.FlatIdentifier, _style);
            string block = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Block, _style, false, -1, false);
            string blockIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.BlockIdentifier, _style);
            string floor = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Floor, _style, false, -1, false);
            string floorIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.FloorIdentifier, _style);
            string buildingWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Building, _style, true, -1, false);
            string building = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Building, _style, false, -1, false);
            string buildingIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.BuildingIdentifier, _style);
            string tfare = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.TFare, _style, false, -1, false);
            string tfareIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.TFareIdentifier, _style);
            string tfareWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.TFare, _style, true, -1, false);
            string qualTfare = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.QualTFare, _style, false, -1, false);
            string qualTfareIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.QualTFareIdentifier, _style);
            string qualTfareWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.QualTFare, _style, true, -1, false);
            _indEstate = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.IndEstate, _style, false, -1, false);
            _indEstateIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.IndEstateIdentifier, _style);
            _industrialEstateWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.IndEstate, _style, true, -1, false);

            Outcode = outcode;
            Incode = incode;

            // The guard leaves BuildingNumber null instead of empty when no house number was
            // found; CompareBuildings, Equals and ToString all test it against null.
            if (!string.IsNullOrEmpty(house))
                BuildingNumber = house;

            if (!string.IsNullOrEmpty(houseRange))
                BuildingNumberRange = houseRange;

            // On a new instance these fields are still empty, so the first-write setters store the
            // values in the main building fields rather than passing them on to the sub-building
            // ones.
            BuildingNameWhole = buildingWhole;
            BuildingName = building;
            BuildingIdent = buildingIdent;

            // Flat goes first: SetSubBuilding fills only when both sub-building fields are empty,
            // so a block becomes the sub-building only when the flat and its identifier are both
            // empty.
            SetSubBuilding(flat, flatIdent);
            SetSubBuilding(block, blockIdent);
            // Overwrites any value that BuildingNameWhole may have passed on; this is the whole
            // Flat element.
            SubBuildingNameWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Flat, _style, true, -1, false);

            // The main thoroughfare goes first. If it is empty, SetThoroughfare puts the
            // qualifying thoroughfare into the main slots instead. For example, an empty tfare
            // with a qualTfare of "X" leaves Throughfare as "X" and QualTfare null.
            SetThoroughfare(tfare, tfareIdent, tfareWhole);
            SetThoroughfare(qualTfare, qualTfareIdent, qualTfareWhole);

            // Block is stored here even when it was already used as the sub-building above.
            Block = block;
            BlockIdent = blockIdent;
            Floor = floor;
            FloorIdent = floorIdent;

            // Extras are kept only when there is no building number and the value read through
            // SingletonHolder223 is empty.
            if (string.IsNullOrEmpty(SingletonHolder223.Read(this)) && string.IsNullOrEmpty(BuildingNumber))
                Extras = extras;
        }

        /// <summary>
        /// Each argument is parsed as an integer, and text that does not parse becomes null. The
        /// ranges compared are a..b and c..e.
        /// </summary>
        private bool NumberRangesOverlap(string a, string b, string c, string e)
        {
            int? first = ParseNumber(a);
            int? second = ParseNumber(b);
            int? third = ParseNumber(c);
            int? fourth = ParseNumber(e);

            return RangesOverlap(first, second, third, fourth);
        }

        private int? ParseNumber(string a)
        {
            int number;
            if (int.TryParse(a, out number))
            {
                return number;
            }

            return null;
        }


        private bool RangesOverlap(int? a, int? b, int? c, int? e)
        {
            // A missing bound takes the other bound of the same range, so a single number works as
            // a one-point range.
            if (!a.HasValue)
                a = b;

            if (!b.HasValue)
                b = a;

            if (!c.HasValue)
                c = e;

            if (!e.HasValue)
                e = c;

            // The overlap runs from the larger start to the smaller end. For example, 10..20
            // against 15..(none) gives c = e = 15, start 15, end 15, so they overlap; 2..4 against
            // 6..8 gives start 6, end 4, so they do not. If one range has no numbers at all,
            // lifted comparisons with null are false, start > end is false, and the result is
            // true.
            int? start = a > c ? a : c;
            int? end = b < e ? b : e;

            return !(start > end);
        }

        /// <summary>
        /// Checks are made in order, and the first one that passes returns true. Equal numbers come
        /// first, and two null numbers count as equal. `other` must not be null.
        /// </summary>
        public bool CompareBuildings(BuildingInfo other)
        {
            if (string.Equals(BuildingNumber, other.BuildingNumber))
                return true;

            bool overlap = false;

            // A range check runs in each direction, and only when that side's second value read
            // through SingletonHolder230 or SingletonHolder231 is non-null.
            if (SingletonHolder230.Read(this) != null)
                overlap = NumberRangesOverlap(BuildingNumber, SingletonHolder230.Read(this), other.BuildingNumber, SingletonHolder231.Read(other));

            if (overlap)
                return true;

            if (SingletonHolder231.Read(other) != null)
                overlap = NumberRangesOverlap(other.BuildingNumber, SingletonHolder231.Read(other), BuildingNumber, SingletonHolder230.Read(this));

            if (overlap)
                return true;

            int number, otherNumber;

            // -1 marks a value that is not numeric. Only in that case is it compared as text
            // against the other side's BuildingNumber.
            if (!int.TryParse(SingletonHolder197.Read(this), out number))
                number = -1;

            if (!int.TryParse(SingletonHolder233.Read(other), out otherNumber))
                otherNumber = -1;

            if ((number == -1 && string.Equals(BuildingNumber, SingletonHolder233.Read(other))) ||
                (otherNumber == -1 && string.Equals(other.BuildingNumber, SingletonHolder197.Read(this))))
                return true;

            // Last rule: the result is true when exactly one of the two sides has a building
            // number, and false when both have one or neither does.
            return (BuildingNumber == null) != (other.BuildingNumber == null);
        }

        public bool SameBuildingPossible(BuildingInfo other)
        {
            string number = BuildingNumber;
            string otherNumber = other.BuildingNumber;
            string detail = SingletonHolder230.Read(this);
            string otherDetail = SingletonHolder231.Read(other);
            UKCountry.UKWordTypes pattern = BuildingNumberPattern;
            UKCountry.UKWordTypes otherPattern = other.BuildingNumberPattern;

            // When both numbers are plain numbers and neither side has the extra detail value,
            // only exact string equality counts; "12" against "13" returns false at once.
            if (pattern == UKCountry.UKWordTypes.Number && otherPattern == pattern &&
                string.IsNullOrEmpty(detail) && string.IsNullOrEmpty(otherDetail))
                return string.Equals(number, otherNumber);

            bool possible = false;

            // A loose comparison, with its flag set to false, is tried when either number contains
            // digits mixed with other text or an embedded hyphen.
            if (pattern == UKCountry.UKWordTypes.HasNumbers || pattern == UKCountry.UKWordTypes.NumberWithEmbeddedHypen ||
                otherPattern == UKCountry.UKWordTypes.HasNumbers || otherPattern == UKCountry.UKWordTypes.NumberWithEmbeddedHypen)
                possible = SingletonHolder163.Compare(number, otherNumber, false);

            if (possible)
                return true;

            // When either side has a detail value, the values read through SingletonHolder236 and
            // SingletonHolder237 are compared with the flag set to true.
            if (!string.IsNullOrEmpty(SingletonHolder230.Read(this)) || !string.IsNullOrEmpty(SingletonHolder231.Read(other)))
                possible |= SingletonHolder163.Compare(SingletonHolder236.Read(this), SingletonHolder237.Read(other), true);

            if (possible)
                return true;

            // Plain numbers are converted directly, and any other pattern has a number extracted
            // from it. If either side yields no number the method returns true, so missing
            // information counts as a possible match.
            int? value = pattern != UKCountry.UKWordTypes.Number ? SingletonHolder238.ExtractNumber(number) : CharCodeConverter.ToInt32(number);
            int? otherValue = otherPattern != UKCountry.UKWordTypes.Number ? SingletonHolder238.ExtractNumber(otherNumber) : CharCodeConverter.ToInt32(otherNumber);

            return value == otherValue || !value.HasValue || !otherValue.HasValue;
        }

        public bool SameDP(BuildingInfo other)
        {
            if (!SingletonHolder239.Check(this, other))
                return false;

            return false;
        }

        /// <summary>
        /// Returns true when the two buildings are judged different. A failed SingletonHolder239
        /// check means they are different, and equal numbers together with equal helper values mean
        /// they are the same.
        /// </summary>
        public bool NotSameDP(BuildingInfo other)
        {
            string number = BuildingNumber;
            string otherNumber = other.BuildingNumber;

            if (!SingletonHolder239.Check(this, other))
                return true;

            if (string.Equals(number, otherNumber) && string.Equals(SingletonHolder197.Read(this), SingletonHolder233.Read(other)))
                return false;

            string part = SingletonHolder197.Read(this);
            string otherPart = SingletonHolder233.Read(other);
            bool match = false;

            // The special-character compare runs only when both sides have text.
            if (!string.IsNullOrEmpty(part) && !string.IsNullOrEmpty(otherPart))
            {
                // Without a special character on either side, match stays false, so the method
                // reports that the buildings differ.
                if (StringSearch.IndexOfAny(part, _specialChars) > -1 || StringSearch.IndexOfAny(otherPart, _specialChars) > -1)
                    match = SingletonHolder163.Compare(part, otherPart, false);
            }

            return !match;
        }

        /// <summary>
        /// Same rule set as the end of CompareBuildings, with plain parameters: a and e are
        /// compared directly, c and i are the values tried as integers, and -1 marks a value that
        /// is not numeric. The result is true when exactly one of a and e is null.
        /// </summary>
        private static bool BuildingsMatch(string a, string b, string c, string e, string f, string i)
        {
            if (string.Equals(a, e))
                return true;

            int first, second;

            if (!int.TryParse(c, out first))
                first = -1;

            if (!int.TryParse(i, out second))
                second = -1;

            if ((first == -1 && string.Equals(a, i)) || (second == -1 && string.Equals(e, c)))
                return true;

            return (a == null) != (e == null);
        }
        
        public static string CompileBuilding(int? BuildingNumber, string BuildingName, string SubBuildingName)
        {
            StringBuilder builder = new StringBuilder(20);

            // A positive number with no names gives just the number and a space; for example, 12
            // gives "12 ".
            if (BuildingNumber > 0 && string.IsNullOrEmpty(SubBuildingName) && string.IsNullOrEmpty(BuildingName))
            {
                builder.Append(BuildingNumber.ToString());
                builder.Append(' ');
                return builder.ToString();
            }

            builder.Append(SubBuildingName);
            // Sub-building text shorter than 4 characters is followed by a space, and longer text
            // by a comma. A null or empty sub-building appends nothing and gets no separator.
            if (!string.IsNullOrEmpty(SubBuildingName) && SubBuildingName.Length < 4)
            {
                builder.Append(' ');
            }
            else if (!string.IsNullOrEmpty(SubBuildingName))
            {
                builder.Append(',');
            }

            // A null number also passes this test, because a lifted comparison with null is not
            // equal to 0; Nullable ToString then gives an empty string, so only the space is
            // added.
            if (BuildingNumber != 0)
            {
                builder.Append(BuildingNumber.ToString());
                builder.Append(' ');
            }

            builder.Append(BuildingName);
            // An empty building name is followed by a space, and a non-empty one by a comma, so
            // the result ends with a separator in every case.
            if (string.IsNullOrEmpty(BuildingName))
            {
                builder.Append(' ');
            }
            else
            {
                builder.Append(',');
            }

            return builder.ToString();
        }

        /// <summary>
        /// Parses a full address string again into a new model and refills the fields in almost the
        /// same order as the constructor. The existing field values are not cleared, so on an
        /// instance that is already filled the first-write setters keep the old values. Unlike the
        /// constructor, it reads Flat with a fifth argument of 0, can swap the building and the
        /// thoroughfare, reads company, postcode and bottom extras, and never uses a block as the
        /// sub-building.
        /// </summary>
        private void ParseAddress(string address, bool reclean = false)
        {
            _country = CountryFactory.Create();
            Paragraph paragraph = ParagraphParser.Parse(address, StringTable.Lookup(19884), ParserSettingA.Get(), ParserSettingB.Get(), ParserSettingC.Get(), ParserSettingD.Get(), _country);
            SingletonHolder207.GetPostcodeRules(_country, paragraph);
            SingletonHolder208.ApplyPostcodeRules(_country, paragraph, false);

            string extras = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Extras, _style, true, -1, false);
            string flat = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Flat, _style, false, 0, false);
            string house = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.House, _style, false, -1, false);
            string houseRange = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.HouseRange, _style, false, -1, false);
            BuildingNumberRaw = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.House, _style, false, -1, true);
            string flatIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.FlatIdentifier, _style);
            string block = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Block, _style, false, -1, false);
            string blockIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.BlockIdentifier, _style);
            string floor = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Floor, _style, false, -1, false);
            string floorIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.FloorIdentifier, _style);
            string buildingWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Building, _style, true, -1, false);
            string building = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Building, _style, false, -1, false);
            string buildingIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.BuildingIdentifier, _style);
            string tfare = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.TFare, _style, false, -1, false);
            string tfareIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.TFareIdentifier, _style);
            string tfareWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.TFare, _style, true, -1, false);

            // When the two model values match the two table strings, the whole, plain and
            // identifier values of the building and the thoroughfare are exchanged before they are
            // stored.
            if (string.Equals(SingletonHolder240.Read(_country), StringTable.Lookup(19873)) &&
                string.Equals(SingletonHolder241.Read(_country), StringTable.Lookup(19887)))
            {
                GenericExtentions.Swap<string>(ref buildingWhole, ref tfareWhole);
                GenericExtentions.Swap<string>(ref building, ref tfare);
                GenericExtentions.Swap<string>(ref buildingIdent, ref tfareIdent);
            }

            string qualTfare = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.QualTFare, _style, false, -1, false);
            string qualTfareIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.QualTFareIdentifier, _style);
            string qualTfareWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.QualTFare, _style, true, -1, false);
            _indEstate = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.IndEstate, _style, false, -1, false);
            _indEstateIdent = SingletonHolder210.GetUKSubElement(_country, UKCountry.UKSubElement.IndEstateIdentifier, _style);
            _industrialEstateWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.IndEstate, _style, true, -1, false);
            _organisationWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Company, _style, true, -1, false);
            string zipPart1 = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.ZIP_Part1, _style, true, -1, false);
            string zipPart2 = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.ZIP_Part2, _style, true, -1, false);
            BottomExtras = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.BottomExtras, _style, true, -1, false);

            // With reclean set, a house number with no flat becomes the flat; for example, house
            // "3" gives flat "3" and leaves BuildingNumber unset. Extras then move to the flat
            // only if the flat is still empty after that step.
            if (reclean)
            {
                if (!string.IsNullOrEmpty(house) && string.IsNullOrEmpty(flat) && string.IsNullOrEmpty(flatIdent))
                {
                    flat = house;
                    house = null;
                }

                if (!string.IsNullOrEmpty(extras) && string.IsNullOrEmpty(flat) && string.IsNullOrEmpty(flatIdent))
                {
                    flat = extras;
                    extras = null;
                }
            }

            if (!string.IsNullOrEmpty(house))
                BuildingNumber = house;

            if (!string.IsNullOrEmpty(houseRange))
                BuildingNumberRange = houseRange;

            BuildingNameWhole = buildingWhole;
            BuildingName = building;
            BuildingIdent = buildingIdent;

            SetSubBuilding(flat, flatIdent);
            SubBuildingNameWhole = SingletonHolder043.GetUKElement(_country, UKCountry.UKElement.Flat, _style, true, -1, false);

            SetThoroughfare(tfare, tfareIdent, tfareWhole);
            SetThoroughfare(qualTfare, qualTfareIdent, qualTfareWhole);

            Block = block;
            BlockIdent = blockIdent;
            Floor = floor;
            FloorIdent = floorIdent;
            // The incode comes from the second postcode part. The outcode is read through a helper
            // from this instance after all the other fields are set, so the order matters.
            Incode = zipPart2;
            Outcode = SingletonHolder244.Read(this);
            // Unlike the constructor, Extras is assigned here unconditionally, and may be null
            // after reclean.
            Extras = extras;
        }

        private void SetSubBuilding(string a, string b)
        {
            // Both fields are written together, and only when both are empty. The property setters
            // are bypassed, so a sub-building name that BuildingName passed on earlier blocks this
            // write.
            if (string.IsNullOrEmpty(_subBuildingName) && string.IsNullOrEmpty(_subBuildingIdent))
            {
                _subBuildingName = a;
                _subBuildingIdent = b;
            }
        }

        private void SetThoroughfare(string a, string b, string c)
        {
            // Once a main thoroughfare exists, every later call overwrites the qualifying slots,
            // with no first-write check. The second argument becomes the descriptor in the main
            // slot and the identifier in the qualifying slot.
            if (!string.IsNullOrEmpty(_throughfare))
            {
                _qualTfare = a;
                _qualTfareIdent = b;
                _qualTfareWhole = c;
            }
            else
            {
                _throughfare = a;
                _throughfareDescriptor = b;
                _throughfareWhole = c;
            }
        }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(200);

            // Each section is added only when its value is non-empty, and each is followed by the
            // separator from the table. Model details are appended at the end only when _country
            // is set.
            if (BuildingNumber != null)
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(19772), BuildingNumber));
                builder.Append(StringTable.Lookup(20172));
            }

            if (!string.IsNullOrEmpty(SingletonHolder223.Read(this)))
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20191), SingletonHolder223.Read(this)));
                builder.Append(StringTable.Lookup(20172));
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20175), SingletonHolder245.Read(this)));
                builder.Append(StringTable.Lookup(20172));
            }

            if (!string.IsNullOrEmpty(SingletonHolder197.Read(this)))
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20217), SingletonHolder197.Read(this)));
                builder.Append(StringTable.Lookup(20172));
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20206), SingletonHolder196.Read(this)));
                builder.Append(StringTable.Lookup(20172));
            }

            if (!string.IsNullOrEmpty(SingletonHolder246.Read(this)))
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20120), SingletonHolder246.Read(this)));
                builder.Append(StringTable.Lookup(20172));
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20107), SingletonHolder247.Read(this)));
                builder.Append(StringTable.Lookup(20172));
            }

            if (!string.IsNullOrEmpty(SingletonHolder248.Read(this)))
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20128), SingletonHolder248.Read(this)));
                builder.Append(StringTable.Lookup(20172));
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20136), SingletonHolder249.Read(this)));
                builder.Append(StringTable.Lookup(20172));
            }

            builder.Append(StringTable.Lookup(20157));

            if (_country != null)
            {
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20155), SingletonHolder241.Read(_country)));
                builder.Append(StringTable.Lookup(20153));
                builder.Append(MessageFormatter2.FormatMessage(StringTable.Lookup(20034), SingletonHolder250.Read(_country)));
            }

            return builder.ToString();
        }

        public bool Equals(BuildingInfo other)
        {
            // All three pairs must match, and null equals null. This overload does not override
            // object.Equals, so default-equality collections and the == operator do not use it.
            // `other` must not be null.
            return string.Equals(BuildingNumber, other.BuildingNumber) &&
                   string.Equals(SingletonHolder244.Read(this), SingletonHolder251.Read(other)) &&
                   string.Equals(SingletonHolder252.Read(this), SingletonHolder253.Read(other));
        }
    }
}
