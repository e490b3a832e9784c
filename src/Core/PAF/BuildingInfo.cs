/*
 * Turns one address line, built from a building number, building name, sub-building name and
 * thoroughfare, into separate building, sub-building, floor, block, thoroughfare and estate parts,
 * then compares two such records. Each parse creates a new UKCountry engine, wraps the text in a
 * Paragraph, runs SetParagraph and then FindDBMatches, and reads each element back with
 * GetElementData. Most setters keep the first non-blank value they receive, so the order in which
 * parsed parts are assigned decides which part fills the main field and which spills into the
 * sub-building or qualifying thoroughfare. The comparison methods use the stored numbers, ranges
 * and word patterns to decide whether two records may be the same building or delivery point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Extentions;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.PAF
{
    public class BuildingInfo : IBuildingInfo
    {

        /// <summary>
        /// Building number as the engine returns it when GetElementData is called with its last
        /// flag set to true. The range-based check in SameBuildingPossible compares this value
        /// rather than BuildingNumber.
        /// </summary>
        string _BuildingNumberRaw;
        #region Properties
        /// <summary>
        /// Returns null until a parse has created Engine. The constructor and SetAddress both
        /// create one, and each parse replaces the engine from the one before.
        /// </summary>
        public string Pattern
        {
            get { return (Engine == null ? null : Engine.Pattern); }
        }

        /// <summary>
        /// Gives the engine's CompleteRule from the most recent parse, or null if no engine exists
        /// yet.
        /// </summary>
        public string Rule
        {
            get { return (Engine == null ? null : Engine.CompleteRule); }
        }

        /// <summary>
        /// Streeet / lane etc
        /// </summary>
        public string Throughfare { get; set; }
        /// <summary>
        /// Holds the identifier sub-element that ManageTFare stores with the first non-blank
        /// thoroughfare.
        /// </summary>
        public string ThroughfareDescriptor { get; set; }
        public string ThroughfareWhole { get; set; }

        /// <summary>
        /// ManageTFare fills this only once Throughfare already holds a value. It writes the field
        /// directly, so the last call replaces any earlier qualifying thoroughfare.
        /// </summary>
        public string QualTfare { get; set; }
        public string QualTfareIdent { get; set; }
        public string QualTfareWhole { get; set; }


        /// <summary>
        /// The three estate values are read-only. They are written only from engine output during a
        /// parse.
        /// </summary>
        public string IndEstate
        {
            get { return _IndEstate; }
        }
        public string IndEstateIdent
        {
            get { return _IndEstateIdent; }
        }
        public string IndustrialEstateWhole
        {
            get { return _IndEstateWhole; }
        }

        /// <summary>
        /// Computed on first read and cached. Undefined means not yet computed. While
        /// BuildingNumber is blank, the value stays Undefined and is looked up again on every read.
        /// Once cached, later changes to BuildingNumber do not update it.
        /// </summary>
        public UKCountry.UKWordTypes BuildingNumberPattern
        {
            get
            {
                // The cast turns the value from WordTypeOf into a UKWordTypes member.
                // SameBuildingPossible branches on that member.
                if (_BuildingNumberPattern == UKCountry.UKWordTypes.Undefined)
                {
                    if (!string.IsNullOrWhiteSpace(_BuildingNumber))
                        _BuildingNumberPattern = (UKCountry.UKWordTypes)Score.PremisesPattern.WordTypeOf(this.BuildingNumber);
                }
                return _BuildingNumberPattern;
            }
        }

        public string BuildingNumberRaw
        {
            get { return _BuildingNumberRaw; }
            set { _BuildingNumberRaw = value; }
        }
        /// <summary>
        /// Unlike most setters here, this one overwrites. Parsing assigns it only when the engine
        /// found a non-blank house value, so an absent number stays null rather than empty.
        /// </summary>
        public string BuildingNumber
        {
            get { return _BuildingNumber; }
            set { _BuildingNumber = value; }
        }
        /// <summary>
        /// The first non-blank value wins and later writes are ignored. A null or whitespace value
        /// written while the field is blank leaves it open for a later write.
        /// </summary>
        public string BuildingIdent
        {
            get { return _BuildingIdent; }
            set
            {
                if (string.IsNullOrWhiteSpace(_BuildingIdent))
                    _BuildingIdent = value;
            }
        }
        /// <summary>
        /// End of a number range such as "10-14". The constructor and SetAddress set it only when
        /// the engine returns a non-blank HouseRange.
        /// </summary>
        public string BuildingNumberRange { get; set; }


        string _BuildingNameWhole;
        /// <summary>
        /// The first write fills the building name. Any write after a non-blank value is already
        /// stored goes to SubBuildingNameWhole instead, even a blank one. For example, "Mill House"
        /// then "Annex" stores "Annex" as the sub-building whole.
        /// </summary>
        public string BuildingNameWhole
        {
            get { return _BuildingNameWhole; }
            set
            {
                if (string.IsNullOrWhiteSpace(_BuildingNameWhole))
                    _BuildingNameWhole = value;
                else
                    SubBuildingNameWhole = value;
            }
        }

        string _BuildingName;
        /// <summary>
        /// Same overflow rule as BuildingNameWhole. A second name goes to SubBuildingName, whose
        /// own first-write rule drops a third name.
        /// </summary>
        public string BuildingName
        {
            get { return _BuildingName; }
            set
            {
                if (string.IsNullOrWhiteSpace(_BuildingName))
                    _BuildingName = value;
                else
                    SubBuildingName = value;
            }
        }

        string _SubBuildingName;
        /// <summary>
        /// Keeps its first non-blank value. SetSubBuilding writes the backing field directly and
        /// bypasses this check.
        /// </summary>
        public string SubBuildingName
        {
            get { return _SubBuildingName; }
            set
            {
                if (string.IsNullOrWhiteSpace(_SubBuildingName))
                    _SubBuildingName = value;
            }
        }

        string _SubBuildingIdent;
        public string SubBuildingIdent
        {
            get { return _SubBuildingIdent; }
            set
            {
                if (string.IsNullOrWhiteSpace(_SubBuildingIdent))
                    _SubBuildingIdent = value;
            }
        }
        /// <summary>
        /// A plain setter. The parse assigns it after BuildingNameWhole, so the engine's flat whole
        /// replaces any value that the overflow put here.
        /// </summary>
        public string SubBuildingNameWhole { get; set; }

        /// <summary>
        /// Floor, FloorIdent, Block and BlockIdent keep their first non-blank value and ignore
        /// later writes.
        /// </summary>
        public string Floor
        {
            get { return _Floor; }
            set
            {
                if (string.IsNullOrWhiteSpace(_Floor))
                    _Floor = value;
            }
        }
        public string FloorIdent
        {
            get { return _FloorIdent; }
            set
            {
                if (string.IsNullOrWhiteSpace(_FloorIdent))
                    _FloorIdent = value;
            }
        }

        public string Block
        {
            get { return _Block; }
            set
            {
                if (string.IsNullOrWhiteSpace(_Block))
                    _Block = value;
            }
        }
        public string BlockIdent
        {
            get { return _BlockIdent; }
            set
            {
                if (string.IsNullOrWhiteSpace(_BlockIdent))
                    _BlockIdent = value;
            }
        }

        /// <summary>
        /// The constructor keeps extras only when no building name or number was found. SetAddress
        /// always assigns them.
        /// </summary>
        public string Extras { get; set; }

        // Numbers found inside the description of a building or sub-building, and the parts of a
        // number that PAF keeps apart.
        public string BuildingNumberSuffix { get; set; }
        public string RangeIdent { get; set; }
        public string UnitIdent { get; set; }
        /// <summary>
        /// Starts as an empty string, while every other string here starts as null.
        /// </summary>
        public string BuildingDescriptionNumericIdentifiers { get; set; } = string.Empty;
        public string iBuildingNumber { get; set; }
        public string iBuildingNumberRange { get; set; }
        public string iBuildingNumberSuffix { get; set; }
        public string iSubBuildingNumber { get; set; }
        public string iSubBuildingNumberRange { get; set; }
        public string iSubBuildingNumberSuffix { get; set; }
        /// <summary>
        /// Filled only by SetAddress, from the engine's BottomExtras element.
        /// </summary>
        public string BottomExtras { get; set; }

        /// <summary>
        /// Filled only by SetAddress, from the engine's Company element.
        /// </summary>
        public string OrganisationWhole { get; set; }

        /// <summary>
        /// The constructor takes Outcode and Incode from its arguments. SetAddress reads them from
        /// the engine's ZIP_Part1 and ZIP_Part2 elements.
        /// </summary>
        public string Outcode { get; set; }

        public string Incode { get; set; }

        /// <summary>
        /// True when either the sub-building name or its identifier is non-blank. Only one of the
        /// two is needed.
        /// </summary>
        public bool SubBuildingInfoPresent
        {
            get
            {
                return !string.IsNullOrWhiteSpace(SubBuildingName) || !string.IsNullOrWhiteSpace(SubBuildingIdent);
            }
        }
        #endregion
        /// <summary>
        /// Undefined is the "not yet computed" marker for the lazy BuildingNumberPattern getter.
        /// </summary>
        UKCountry.UKWordTypes _BuildingNumberPattern = UKCountry.UKWordTypes.Undefined;
        string _BuildingNumber;
        string _Floor;
        string _FloorIdent;
        string _Block;
        string _BlockIdent;
        string _IndEstate;
        string _IndEstateIdent;
        string _IndEstateWhole;
        string _BuildingIdent;
        /// <summary>
        /// Passed to every GetElementData call, so it shapes all the values read out of a parse.
        /// </summary>
        Styling Style;
        /// <summary>
        /// Replaced by each parse. Pattern, Rule and ToString read it.
        /// </summary>
        UKCountry Engine;
        /// <summary>
        /// NotSameDP passes these characters to IndexOfAny to detect a sub-building identifier
        /// written as a range.
        /// </summary>
        static char[] RangeSeparators;
        #region Constructors

        /// <summary>
        /// Copies a PAF based address into the building structure.
        /// </summary>
        /// <param name="addr">The address.</param>
        /// <param name="style">Formatting styles.</param>
        public BuildingInfo(FullAddress addr,  Styling style)
            : this(
            addr.BuildingNumber, addr.BuildingName, addr.SubBuildingName, addr.Throughfare, addr.ThroughfareFull, addr.Outcode, addr.Incode, style)
        { }
        #endregion Constructors
        /// <summary>
        /// Parses the given parts on a fresh object. The postcode parts go straight into Outcode
        /// and Incode without passing through the engine.
        /// </summary>
        public BuildingInfo(string buildingNumber, string buildingName, string subBuildingName, string Throughfare, string throughfareDescriptor, string outcode, string incode, Styling style, bool force = false, string forcedRule = null)
        {
            // Only the building and thoroughfare slots are filled. The other parts of the address
            // are passed as null.
            string addressText = Functions.CompileAddress(null, buildingNumber, buildingName, subBuildingName, Throughfare, throughfareDescriptor, null, null, null, null, null, null, true);
            Engine = new UKCountry();
            // The Paragraph receives the split resources and the engine it is bound to.
            // SetParagraph then attaches it to the same engine.
            Paragraph addressMapping = new Paragraph(addressText, PayloadLoader.GetString(52289), SydaVan.Core.Burst.Address.Resources.SecondarySplit, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached, Engine);
            Style = style;
            Engine.SetParagraph(addressMapping);
            // Must follow SetParagraph. Every GetElementData call below reads the result of this
            // match.
            Engine.FindDBMatches(addressMapping, null, false);

            // The third argument selects the whole form (true) or the bare form (false). For
            // example, tfare and tfareWhole are the same element read both ways.
            string extras = Engine.GetElementData(UKCountry.UKElement.Extras, Style, true, -1, false);
            string flat = Engine.GetElementData(UKCountry.UKElement.Flat, Style, false, -1, false);
            string house = Engine.GetElementData(UKCountry.UKElement.House, Style, false, -1, false);
            BuildingNumberRaw = Engine.GetElementData(UKCountry.UKElement.House, Style, false, -1, true);
            string houseRange = Engine.GetElementData(UKCountry.UKElement.HouseRange, Style, false, -1, false);
            string flatIdent = Engine.GetElementData(UKCountry.UKSubElement.FlatIdentifier, Style);
            string block = Engine.GetElementData(UKCountry.UKElement.Block, Style, false, -1, false);
            string blockIdent = Engine.GetElementData(UKCountry.UKSubElement.BlockIdentifier, Style);
            string floor = Engine.GetElementData(UKCountry.UKElement.Floor, Style, false, -1, false);
            string floorIdent = Engine.GetElementData(UKCountry.UKSubElement.FloorIdentifier, Style);
            string buildingWhole = Engine.GetElementData(UKCountry.UKElement.Building, Style, true, -1, false);
            // The parsed building name replaces both the property and the buildingName argument.
            // The argument has already served its purpose in building the address text.
            BuildingName = buildingName = Engine.GetElementData(UKCountry.UKElement.Building, Style, false, -1, false);
            string buildingIdent = Engine.GetElementData(UKCountry.UKSubElement.BuildingIdentifier, Style);
            string tfare = Engine.GetElementData(UKCountry.UKElement.TFare, Style, false, -1, false);
            string tfareIdent = Engine.GetElementData(UKCountry.UKSubElement.TFareIdentifier, Style);
            string tfareWhole = Engine.GetElementData(UKCountry.UKElement.TFare, Style, true, -1, false);
            string qualTfare = Engine.GetElementData(UKCountry.UKElement.QualTFare, Style, false, -1, false);
            string qualTfareIdent = Engine.GetElementData(UKCountry.UKSubElement.QualTFareIdentifier, Style);
            string qualTfareWhole = Engine.GetElementData(UKCountry.UKElement.QualTFare, Style, true, -1, false);
            _IndEstate = Engine.GetElementData(UKCountry.UKElement.IndEstate, Style, false, -1, false);
            _IndEstateIdent = Engine.GetElementData(UKCountry.UKSubElement.IndEstateIdentifier, Style);
            _IndEstateWhole = Engine.GetElementData(UKCountry.UKElement.IndEstate, Style, true, -1, false);
            Outcode = outcode;
            Incode = incode;

            // Blank results are not assigned, so the number stays null. string.Equals(null, "") is
            // false, which matters in Equals and CompareBuildings.
            if (!string.IsNullOrWhiteSpace(house))
                BuildingNumber = house;
            if (!string.IsNullOrWhiteSpace(houseRange))
                BuildingNumberRange = houseRange;
            BuildingNameWhole = buildingWhole;
            BuildingIdent = buildingIdent;
            // SetSubBuilding fills only while both the sub-building name and identifier are empty.
            // A flat therefore takes priority, and the block pair is used only when no flat was
            // found.
            SetSubBuilding(flat, flatIdent);
            SetSubBuilding(block, blockIdent);
            // Assigned after BuildingNameWhole, so this flat whole replaces any overflow value
            // written by that setter.
            SubBuildingNameWhole = Engine.GetElementData(UKCountry.UKElement.Flat, Style, true, -1, false);
            // The thoroughfare is handled first, so it takes the main Throughfare slot. The
            // qualifying thoroughfare lands there only if no thoroughfare was found.
            ManageTFare(tfare, tfareIdent, tfareWhole);
            ManageTFare(qualTfare, qualTfareIdent, qualTfareWhole);
            Block = block;
            BlockIdent = blockIdent;
            Floor = floor;
            FloorIdent = floorIdent;

            // Extras are kept only when neither a building name nor a number was recognised.
            if (string.IsNullOrWhiteSpace(BuildingNameWhole) && string.IsNullOrWhiteSpace(BuildingNumber))
                Extras = extras;
        }


        #region Comparison

        /// <summary>
        /// Parses the four strings to integers, turning non-numeric text into null, and hands them
        /// to the overlap test.
        /// </summary>
        private bool ManageQueryComponents(string thisBuilding, string thisBuildingRange, string otherBuilding, string otherBuildingRange)
        {
            int? thisBuildingNumber, thisBuildingRangeEnd, otherBuildingNumber, otherBuildingRangeEnd;
            thisBuildingNumber = QualTFareIdentifierComponent(thisBuilding);
            thisBuildingRangeEnd = QualTFareIdentifierComponent(thisBuildingRange);
            otherBuildingNumber = QualTFareIdentifierComponent(otherBuilding);
            otherBuildingRangeEnd = QualTFareIdentifierComponent(otherBuildingRange);

            return ManageQueryComponents(thisBuildingNumber, thisBuildingRangeEnd, otherBuildingNumber, otherBuildingRangeEnd);
        }

        /// <summary>
        /// Uses int.TryParse, so "12" gives 12, while "12A", an empty string or null give null.
        /// </summary>
        private int? QualTFareIdentifierComponent(string thisQualTFareIdent)
        {
            int numericLocalBuild;
            int? thisQualTFareNumberPattern;
            if ((int.TryParse(thisQualTFareIdent, out numericLocalBuild)))
                thisQualTFareNumberPattern = numericLocalBuild;
            else
                thisQualTFareNumberPattern = null;
            return thisQualTFareNumberPattern;
        }

        /// <summary>
        /// Treats each side as a closed interval and reports whether the two intervals intersect.
        /// </summary>
        private bool ManageQueryComponents(int? thisBuildingNumber, int? thisBuildingRangeEnd, int? otherBuildingNumber, int? otherBuildingRangeEnd)
        {
            // A lone number or a lone range end becomes a one-value interval. For example, (7,
            // null) becomes 7..7.
            thisBuildingNumber = thisBuildingNumber.HasValue ? thisBuildingNumber : thisBuildingRangeEnd;
            thisBuildingRangeEnd = thisBuildingRangeEnd.HasValue ? thisBuildingRangeEnd : thisBuildingNumber;
            otherBuildingNumber = otherBuildingNumber.HasValue ? otherBuildingNumber : otherBuildingRangeEnd;
            otherBuildingRangeEnd = otherBuildingRangeEnd.HasValue ? otherBuildingRangeEnd : otherBuildingNumber;

            // The intersection runs from the larger start to the smaller end. For 10..20 against
            // 15..15, that is 15..15, which overlaps. For 10..20 against 25..25, it is 25..20,
            // which does not.
            int? rangeStart = thisBuildingNumber > otherBuildingNumber ? thisBuildingNumber : otherBuildingNumber;
            int? rangeEnd = thisBuildingRangeEnd < otherBuildingRangeEnd ? thisBuildingRangeEnd : otherBuildingRangeEnd;

            // Lifted comparisons with null are false. A side with no numeric value at all
            // therefore makes this return true.
            return !(rangeStart > rangeEnd);
        }
        /// <summary>
        /// Compares the building numbers, their ranges and the sub-building identifiers.
        /// </summary>
        /// <param name="other">The other address to compare to this one.</param>
        /// <returns>True if they may be the same building, false otherwise.</returns>
        public bool CompareBuildings(BuildingInfo other)
        {
            int otherBuildingNo, thisBuildingNo;
            // Equal numbers match, and so do two null numbers.
            if (string.Equals(this.BuildingNumber, other.BuildingNumber))
                return true;
            // The range test runs only when this side has a range. The next test covers a range on
            // the other side.
            if (this.BuildingNumberRange != null
                && ManageQueryComponents(this.BuildingNumber, this.BuildingNumberRange, other.BuildingNumber, other.BuildingNumberRange))
                return true;
            if (other.BuildingNumberRange != null
                && ManageQueryComponents(other.BuildingNumber, other.BuildingNumberRange, this.BuildingNumber, this.BuildingNumberRange))
                return true;
            // A non-numeric or blank sub-building identifier becomes -1. Only then is it compared
            // with the other side's building number.
            if (!int.TryParse(this.SubBuildingIdent, out thisBuildingNo))
                thisBuildingNo = -1;
            if (!int.TryParse(other.SubBuildingIdent, out otherBuildingNo))
                otherBuildingNo = -1;
            // For example, this number "4" with no sub identifier matches another record whose
            // SubBuildingIdent is "4".
            if ((thisBuildingNo == -1 && string.Equals(this.BuildingNumber, other.SubBuildingIdent))
                || (otherBuildingNo == -1 && string.Equals(other.BuildingNumber, this.SubBuildingIdent)))
                return true;
            // Returns true when exactly one side has a building number. Two different non-null
            // numbers give false.
            return (this.BuildingNumber == null) != (other.BuildingNumber == null);
        }

        public bool SameBuildingPossible(BuildingInfo other)
        {
            string thisBuilding, otherBuilding, thisBuildingRange, otherBuildingRange;
            UKCountry.UKWordTypes thisBuildingPattern, otherBuildingPattern;
            int? thisBuildingAsInt, otherBuildingAsInt;
            bool retVal;
            thisBuilding = this.BuildingNumber;
            otherBuilding = other.BuildingNumber;
            thisBuildingRange = this.BuildingNumberRange;
            otherBuildingRange = other.BuildingNumberRange;

            thisBuildingPattern = this.BuildingNumberPattern;
            otherBuildingPattern = other.BuildingNumberPattern;
            // When both sides are plain numbers without ranges, only an exact string match counts.
            if (thisBuildingPattern == UKCountry.UKWordTypes.Number && otherBuildingPattern == thisBuildingPattern
                && string.IsNullOrWhiteSpace(thisBuildingRange) && string.IsNullOrWhiteSpace(otherBuildingRange))
                return string.Equals(thisBuilding, otherBuilding);

            retVal = false;
            // When either side has a mixed or hyphenated pattern, a shared number run between the
            // two building numbers is enough.
            if (thisBuildingPattern == UKCountry.UKWordTypes.HasNumbers
                || thisBuildingPattern == UKCountry.UKWordTypes.NumberWithEmbeddedHypen
                || otherBuildingPattern == UKCountry.UKWordTypes.HasNumbers
                || otherBuildingPattern == UKCountry.UKWordTypes.NumberWithEmbeddedHypen)
                retVal = BuildingNumbers.ContainsNumberRun(thisBuilding, otherBuilding, false);
            if (retVal == true)
                return retVal;

            // When either side has a range, the raw engine values are checked for a shared run,
            // with the last argument set to true.
            if (!string.IsNullOrWhiteSpace(thisBuildingRange) || !string.IsNullOrWhiteSpace(otherBuildingRange))
                retVal |= BuildingNumbers.ContainsNumberRun(this.BuildingNumberRaw, other.BuildingNumberRaw, true);
            if (retVal == true)
                return retVal;

            // int.Parse is used only when the pattern is Number. Other patterns go through
            // GetBuildingNumber.
            thisBuildingAsInt = thisBuildingPattern != UKCountry.UKWordTypes.Number ? BuildingNumbers.GetBuildingNumber(thisBuilding) : int.Parse(thisBuilding);
            otherBuildingAsInt = otherBuildingPattern != UKCountry.UKWordTypes.Number ? BuildingNumbers.GetBuildingNumber(otherBuilding) : int.Parse(otherBuilding);
            // A side without a numeric value counts as a possible match. For example, "12" against
            // "12" is true, and "12" against "14" is false.
            retVal = thisBuildingAsInt == otherBuildingAsInt || !thisBuildingAsInt.HasValue || !otherBuildingAsInt.HasValue;
            return retVal;
        }

        public bool SameDP(BuildingInfo other)
        {
            if (!this.SameBuildingPossible(other))
                return false;
            return false;
        }

        public bool NotSameDP(BuildingInfo other)
        {
            // Buildings that cannot be the same are different delivery points, so the method
            // returns true at once.
            bool retVal = !this.SameBuildingPossible(other);
            if (retVal)
                return retVal;

            // The same number with the same sub-building identifier, including two null values, is
            // the same delivery point.
            if (string.Equals(this.BuildingNumber, other.BuildingNumber)
                && string.Equals(this.SubBuildingIdent, other.SubBuildingIdent))
                return false;

            string thisSubBuilding = this.SubBuildingIdent;
            string otherSubBuilding = other.SubBuildingIdent;
            bool sameRun = false;
            // Both sub identifiers must be present, and one must contain a range separator, for a
            // shared run to count. Otherwise, for example "1" against "2", sameRun stays false and
            // the result is true.
            if (!string.IsNullOrWhiteSpace(thisSubBuilding) && !string.IsNullOrWhiteSpace(otherSubBuilding))
            {
                if (thisSubBuilding.IndexOfAny(RangeSeparators) > -1 || otherSubBuilding.IndexOfAny(RangeSeparators) > -1)
                    sameRun = BuildingNumbers.ContainsNumberRun(thisSubBuilding, otherSubBuilding, false);
            }
            return !sameRun;
        }


        /// <summary>
        /// Without the range step, follows the same order as CompareBuildings: equal numbers, then
        /// a number matching the other side's non-numeric sub identifier, then exactly one side
        /// having a number.
        /// </summary>
        static bool ManageQueryComponents(string thisBuildingNumber, string thisBuildingNumberRange, string thisSubBuildingIdent, string otherBuildingNumber, string otherBuildingNumberRange, string otherSubBuildingIdent)
        {
            int thisSubBuildingNo, otherSubBuildingNo;
            if (string.Equals(thisBuildingNumber, otherBuildingNumber))
                return true;
            if (!int.TryParse(thisSubBuildingIdent, out thisSubBuildingNo))
                thisSubBuildingNo = -1;
            if (!int.TryParse(otherSubBuildingIdent, out otherSubBuildingNo))
                otherSubBuildingNo = -1;
            if ((thisSubBuildingNo == -1 && string.Equals(thisBuildingNumber, otherSubBuildingIdent))
                || (otherSubBuildingNo == -1 && string.Equals(otherBuildingNumber, thisSubBuildingIdent)))
                return true;
            return (thisBuildingNumber == null) != (otherBuildingNumber == null);
        }

        /// <summary>
        /// Compares only the building number and the two postcode parts. Names and sub-buildings
        /// are ignored. other must not be null.
        /// </summary>
        public bool Equals(BuildingInfo other)
        {
            return string.Equals(this.BuildingNumber, other.BuildingNumber)
                && string.Equals(this.Outcode, other.Outcode)
                && string.Equals(this.Incode, other.Incode);
        }

        #endregion Comparison

        #region Set & Build

        /// <summary>
        /// Builds a display fragment ending in a space or a comma. (0, null, null) gives " ", and
        /// (5, "Mill House", "Flat 2") gives "Flat 2,5 Mill House,".
        /// </summary>
        public static string CompileBuilding(int? BuildingNumber, string BuildingName, string SubBuildingName)
        {
            StringBuilder building = new StringBuilder(20);
            // A positive number with no names gives just the number and a space, for example "12
            // ".
            if (BuildingNumber > 0 && string.IsNullOrWhiteSpace(SubBuildingName) && string.IsNullOrWhiteSpace(BuildingName))
            {
                building.Append(BuildingNumber.ToString());
                building.Append(' ');
                return building.ToString();
            }
            building.Append(SubBuildingName);
            // A sub-building name shorter than 4 characters, such as "2A", is followed by a space.
            // Longer names are followed by a comma.
            if (!string.IsNullOrWhiteSpace(SubBuildingName) && SubBuildingName.Length < 4)
                building.Append(' ');
            else if (!string.IsNullOrWhiteSpace(SubBuildingName))
                building.Append(',');
            // A null number passes this test. Its ToString is empty, so only the space is added.
            // (null, "Mill", null) gives " Mill,".
            if (BuildingNumber != 0)
            {
                building.Append(BuildingNumber.ToString());
                building.Append(' ');
            }
            building.Append(BuildingName);
            if (string.IsNullOrWhiteSpace(BuildingName))
                building.Append(' ');
            else
                building.Append(',');
            return building.ToString();
        }

        /// <summary>
        /// Re-parses address text into this object and replaces Engine. Setters with a first-write
        /// rule keep any values already present, so only blank fields or overflow targets take the
        /// new parts.
        /// </summary>
        void SetAddress(string address, bool moveToFlat = false)
        {
            Engine = new UKCountry();
            Paragraph addressMapping = new Paragraph(address, PayloadLoader.GetString(53213), SydaVan.Core.Burst.Address.Resources.SecondarySplit, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached, Engine);
            Engine.SetParagraph(addressMapping);
            Engine.FindDBMatches(addressMapping, null, false);

            string extras = Engine.GetElementData(UKCountry.UKElement.Extras, Style, true, -1, false);
            // The flat element is read with 0 here, where the constructor passes -1.
            string flat = Engine.GetElementData(UKCountry.UKElement.Flat, Style, false, 0, false);
            string house = Engine.GetElementData(UKCountry.UKElement.House, Style, false, -1, false);
            string houseRange = Engine.GetElementData(UKCountry.UKElement.HouseRange, Style, false, -1, false);
            BuildingNumberRaw = Engine.GetElementData(UKCountry.UKElement.House, Style, false, -1, true);
            string flatIdent = Engine.GetElementData(UKCountry.UKSubElement.FlatIdentifier, Style);
            string block = Engine.GetElementData(UKCountry.UKElement.Block, Style, false, -1, false);
            string blockIdent = Engine.GetElementData(UKCountry.UKSubElement.BlockIdentifier, Style);
            string floor = Engine.GetElementData(UKCountry.UKElement.Floor, Style, false, -1, false);
            string floorIdent = Engine.GetElementData(UKCountry.UKSubElement.FloorIdentifier, Style);
            string buildingWhole = Engine.GetElementData(UKCountry.UKElement.Building, Style, true, -1, false);
            string building = Engine.GetElementData(UKCountry.UKElement.Building, Style, false, -1, false);
            string buildingIdent = Engine.GetElementData(UKCountry.UKSubElement.BuildingIdentifier, Style);
            string tfare = Engine.GetElementData(UKCountry.UKElement.TFare, Style, false, -1, false);
            string tfareIdent = Engine.GetElementData(UKCountry.UKSubElement.TFareIdentifier, Style);
            string tfareWhole = Engine.GetElementData(UKCountry.UKElement.TFare, Style, true, -1, false);

            // When the engine's pattern and rule both equal the two stored strings, the building
            // and thoroughfare readings are exchanged. The whole, bare and identifier forms are
            // swapped together.
            if (string.Equals(Engine.Pattern, PayloadLoader.GetString(53214))
                && string.Equals(Engine.CompleteRule, PayloadLoader.GetString(53203)))
            {
                GenericExtentions.Swap<string>(ref buildingWhole, ref tfareWhole);
                GenericExtentions.Swap<string>(ref building, ref tfare);
                GenericExtentions.Swap<string>(ref buildingIdent, ref tfareIdent);
            }

            // Read after the swap, so the qualifying thoroughfare and the estate values are not
            // affected by it.
            string qualTfare = Engine.GetElementData(UKCountry.UKElement.QualTFare, Style, false, -1, false);
            string qualTfareIdent = Engine.GetElementData(UKCountry.UKSubElement.QualTFareIdentifier, Style);
            string qualTfareWhole = Engine.GetElementData(UKCountry.UKElement.QualTFare, Style, true, -1, false);
            _IndEstate = Engine.GetElementData(UKCountry.UKElement.IndEstate, Style, false, -1, false);
            _IndEstateIdent = Engine.GetElementData(UKCountry.UKSubElement.IndEstateIdentifier, Style);
            _IndEstateWhole = Engine.GetElementData(UKCountry.UKElement.IndEstate, Style, true, -1, false);
            OrganisationWhole = Engine.GetElementData(UKCountry.UKElement.Company, Style, true, -1, false);
            string outcode = Engine.GetElementData(UKCountry.UKElement.ZIP_Part1, Style, true, -1, false);
            string incode = Engine.GetElementData(UKCountry.UKElement.ZIP_Part2, Style, true, -1, false);
            BottomExtras = Engine.GetElementData(UKCountry.UKElement.BottomExtras, Style, true, -1, false);

            // With moveToFlat set, a house value becomes the flat when no flat was found. Extras
            // move only when the flat is still empty after that step.
            if (moveToFlat)
            {
                if (!string.IsNullOrWhiteSpace(house) && string.IsNullOrWhiteSpace(flat) && string.IsNullOrWhiteSpace(flatIdent))
                {
                    flat = house;
                    house = null;
                }
                if (!string.IsNullOrWhiteSpace(extras) && string.IsNullOrWhiteSpace(flat) && string.IsNullOrWhiteSpace(flatIdent))
                {
                    flat = extras;
                    extras = null;
                }
            }

            if (!string.IsNullOrWhiteSpace(house))
                BuildingNumber = house;
            if (!string.IsNullOrWhiteSpace(houseRange))
                BuildingNumberRange = houseRange;
            // The whole form is assigned before the bare name, in the same order as the
            // constructor.
            BuildingNameWhole = buildingWhole;
            BuildingName = building;
            BuildingIdent = buildingIdent;
            SetSubBuilding(flat, flatIdent);
            SubBuildingNameWhole = Engine.GetElementData(UKCountry.UKElement.Flat, Style, true, -1, false);
            ManageTFare(tfare, tfareIdent, tfareWhole);
            ManageTFare(qualTfare, qualTfareIdent, qualTfareWhole);
            Block = block;
            BlockIdent = blockIdent;
            Floor = floor;
            FloorIdent = floorIdent;
            Incode = incode;
            Outcode = outcode;
            // Unlike the constructor, this always assigns extras, even null.
            Extras = extras;
        }
        #endregion Set & Build

        #region Management

        /// <summary>
        /// Writes the name and identifier only as a pair, and only while both are empty, so a name
        /// from one source is never combined with an identifier from another.
        /// </summary>
        void SetSubBuilding(string subBuildingName, string subBuildingIdent)
        {
            if (string.IsNullOrWhiteSpace(_SubBuildingName) && string.IsNullOrWhiteSpace(_SubBuildingIdent))
            {
                _SubBuildingName = subBuildingName;
                _SubBuildingIdent = subBuildingIdent;
            }
        }

        /// <summary>
        /// The first non-blank thoroughfare fills the main fields. Any later call overwrites all
        /// three qualifying fields, even with null values.
        /// </summary>
        void ManageTFare(string Throughfare, string ThroughfareDescriptor, string ThroughfareWhole)
        {
            BuildingInfo building = this;
            if (string.IsNullOrWhiteSpace(building.Throughfare))
            {
                building.Throughfare = Throughfare;
                building.ThroughfareDescriptor = ThroughfareDescriptor;
                building.ThroughfareWhole = ThroughfareWhole;
            }
            else
            {
                building.QualTfare = Throughfare;
                building.QualTfareIdent = ThroughfareDescriptor;
                building.QualTfareWhole = ThroughfareWhole;
            }
        }
        #endregion Management

        /// <summary>
        /// Builds a labelled text of the parsed parts, using format strings loaded by id. Each
        /// section appears only when its leading value is present. The number section appears
        /// whenever the number is non-null, even if it is empty.
        /// </summary>
        public override string ToString()
        {
            StringBuilder text = new StringBuilder(200);
            if (BuildingNumber != null)
            {
                text.Append(string.Format(PayloadLoader.GetString(53019), BuildingNumber));
                text.Append(PayloadLoader.GetString(52971));
            }
            if (!string.IsNullOrWhiteSpace(BuildingNameWhole))
            {
                text.Append(string.Format(PayloadLoader.GetString(52972), BuildingNameWhole));
                text.Append(PayloadLoader.GetString(52971));
                text.Append(string.Format(PayloadLoader.GetString(52989), BuildingIdent));
                text.Append(PayloadLoader.GetString(52971));
            }
            if (!string.IsNullOrWhiteSpace(SubBuildingIdent))
            {
                text.Append(string.Format(PayloadLoader.GetString(52941), SubBuildingIdent));
                text.Append(PayloadLoader.GetString(52971));
                text.Append(string.Format(PayloadLoader.GetString(52959), SubBuildingName));
                text.Append(PayloadLoader.GetString(52971));
            }
            if (!string.IsNullOrWhiteSpace(Floor))
            {
                text.Append(string.Format(PayloadLoader.GetString(52903), Floor));
                text.Append(PayloadLoader.GetString(52971));
                text.Append(string.Format(PayloadLoader.GetString(52927), FloorIdent));
                text.Append(PayloadLoader.GetString(52971));
            }
            if (!string.IsNullOrWhiteSpace(Block))
            {
                text.Append(string.Format(PayloadLoader.GetString(52890), Block));
                text.Append(PayloadLoader.GetString(52971));
                text.Append(string.Format(PayloadLoader.GetString(52879), BlockIdent));
                text.Append(PayloadLoader.GetString(52971));
            }
            text.Append(PayloadLoader.GetString(52882));
            // The rule and pattern are added only after a parse has created an engine.
            if (Engine != null)
            {
                text.Append(string.Format(PayloadLoader.GetString(52834), Engine.CompleteRule));
                text.Append(PayloadLoader.GetString(52886));
                text.Append(string.Format(PayloadLoader.GetString(52840), Engine.Pattern));
            }
            return text.ToString();
        }
    }
}
