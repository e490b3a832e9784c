/*
 * Splits one address's building, sub-building and street parts into separate fields. It compiles
 * them into one line of text, parses that line with a Paragraph and the UKCountry instance, and
 * reads each element back out. The constructor sends the parsed values through set-once property
 * setters and two routing helpers, so the order of assignments decides which value lands in which
 * field. The style and the culture instance are kept in fields for the re-parse in
 * SetBuildingNumberInformation and for ToString. CompileBuilding formats a building line on its
 * own, and the comparison methods test whether this address and a BuildingInfo could name the same
 * building, including overlap of numeric house ranges.
 */
using SydaVan.Core.Burst.Address;
using System;
using System.Text;
using UK_Culture = SydaVan.Core.Burst.Address.UK_Culture;

namespace SydaVan.Core.PAF
{
    /// <summary>
    /// TopInfo holds the parsed version of a PAF record in a format that is easier to access.
    /// </summary>
    public class TopInfo
    {
        /// <summary>
        /// Style given to the constructor; SetBuildingNumberInformation reuses it for every
        /// GetElementData call.
        /// </summary>
        private Styling _style;
        /// <summary>
        /// Culture instance that parsed the address; SetBuildingNumberInformation replaces it with
        /// a new Instance() result, and ToString prints its Name and Code when it is not null.
        /// </summary>
        private UK_Culture.UK.UKCountry _theme;

        #region Addressing Properties

        #region Building Properties

        public string BuildingNumber { get; set; }

        private string _BuildingIdent;
        /// <summary>
        /// Set-once against null only: the first assignment sticks while the field is null, even an
        /// empty string, and every later value is then ignored.
        /// </summary>
        public string BuildingIdent
        {
            get { return _BuildingIdent; }
            set
            {
                if (_BuildingIdent == null)
                    _BuildingIdent = value;
            }
        }

        public string BuildingNumberRange { get; set; }

        private string _BuildingName;
        /// <summary>
        /// The first non-empty value is kept, and any later assignment is forwarded to
        /// SubBuildingName, which is itself set-once. Example: assigning "Rose House" and then
        /// "Annexe" leaves BuildingName as "Rose House" and puts "Annexe" into SubBuildingName if
        /// that was still empty; otherwise "Annexe" is dropped.
        /// </summary>
        public string BuildingName
        {
            get { return _BuildingName; }
            set
            {
                if (String.IsNullOrEmpty(_BuildingName))
                    _BuildingName = value;
                else
                    SubBuildingName = value;
            }
        }

        #endregion Building Properties

        #region Sub Building Properties
        private string _SubBuildingName = null;
        /// <summary>
        /// This and the Floor and Block properties below take an assignment only while the current
        /// value is null or empty, so the first non-empty value wins; SetSubBuildingInformation
        /// writes these backing fields directly and follows its own rule.
        /// </summary>
        public string SubBuildingName
        {
            get { return _SubBuildingName; }
            set
            {
                if (String.IsNullOrEmpty(_SubBuildingName))
                    _SubBuildingName = value;
            }
        }

        private string _SubBuildingIdentifier = null;
        public string SubBuildingIdentifier
        {
            get { return _SubBuildingIdentifier; }
            set
            {
                if (String.IsNullOrEmpty(_SubBuildingIdentifier))
                    _SubBuildingIdentifier = value;
            }
        }

        /// <summary>
        /// A plain property that each assignment overwrites; the constructor fills it with the Flat
        /// element read with its flag set to true.
        /// </summary>
        public string SubBuildingWhole { get; set; }
        #endregion

        #region Floor Properties
        private string _Floor = null;
        public string Floor
        {
            get { return _Floor; }
            set
            {
                if (String.IsNullOrEmpty(_Floor))
                    _Floor = value;
            }
        }

        private string _FloorIdent = null;
        public string FloorIdent
        {
            get { return _FloorIdent; }
            set
            {
                if (String.IsNullOrEmpty(_FloorIdent))
                    _FloorIdent = value;
            }
        }
        #endregion Floor Properties

        #region Block Properties
        private string _Block = null;
        public string Block
        {
            get { return _Block; }
            set
            {
                if (String.IsNullOrEmpty(_Block))
                    _Block = value;
            }
        }

        private string _BlockIdent = null;
        public string BlockIdent
        {
            get { return _BlockIdent; }
            set
            {
                if (String.IsNullOrEmpty(_BlockIdent))
                    _BlockIdent = value;
            }
        }
        #endregion Block Properties

        #region Extra Property
        /// <summary>
        /// Receives the House element when that is non-empty, not the Extras element; the Extras
        /// element may instead become BuildingName.
        /// </summary>
        public string Extras { get; set; }
        #endregion

        #region Postcode Properties
        public string Outcode { get; set; }
        public string Incode { get; set; }
        /// <summary>
        /// True when either the sub-building identifier or the name is non-empty, including values
        /// written directly by SetSubBuildingInformation, because the getters read the same backing
        /// fields.
        /// </summary>
        public bool SubBuildingInfoPresent { get { return !(String.IsNullOrEmpty(SubBuildingIdentifier)) || !(String.IsNullOrEmpty(SubBuildingName)); } }
        #endregion Postcode Properties

        #endregion Addressing Properties

        #region Constructors
        /// <summary>
        /// Construct a TopInfo item out of an initialised PAF Top record
        /// </summary>
        /// <param name="addr">a PAF Top record.</param>
        public TopInfo(PAF.Indexes.FullAddress addr, Burst.Address.Styling style) :
            this(
                addr.BuildingNumber,
                addr.BuildingName,
                addr.SubBuildingName,
                addr.Throughfare,
                addr.ThroughfareDescriptor,
                addr.Outcode,
                addr.Incode,
                style
              )
        { }
        #endregion

        #region Typical Properties

        private string _TFare = null;
        /// <summary>
        /// The street properties are plain, not set-once; SetTfareInformation decides whether a
        /// street goes here or to the Qual fields.
        /// </summary>
        public string Tfare
        {
            get { return _TFare; }
            set { _TFare = value; }
        }

        private string _TFareIdent = null;
        public string TfareIdent
        {
            get { return _TFareIdent; }
            set { _TFareIdent = value; }
        }

        private string _ThroughfareFull = null;
        public string ThroughfareFull
        {
            get { return _ThroughfareFull; }
            set { _ThroughfareFull = value; }
        }

        private string _QualTFare = null;
        /// <summary>
        /// A second SetTfareInformation call can overwrite these Qual fields after the first call
        /// filled them.
        /// </summary>
        public string QualTfare
        {
            get { return _QualTFare; }
            set { _QualTFare = value; }
        }

        private string _QualTFareIdent = null;
        public string QualTfareIdent
        {
            get { return _QualTFareIdent; }
            set { _QualTFareIdent = value; }
        }

        private string _QualTFareFull = null;
        public string QualTfareFull
        {
            get { return _QualTFareFull; }
            set { _QualTFareFull = value; }
        }

        #endregion
        /// <summary>
        /// A TopInfo with all fields specified
        /// </summary>
        public TopInfo(string buildingNumber, string buildingName, string subBuildingName, string TF, string TFI, string outcode, string incode, Styling style)
        {
            // The separate parts are joined into one text line so that the culture parser can
            // split them again into its own elements.
            string compiled = Functions.CompileAddress(null, buildingNumber, buildingName, subBuildingName, TF, TFI, null, null, null, null, null, null, true);

            // tempStyle is the same reference as style; the reads below use the two names
            // interchangeably.
            Styling tempStyle = style;

            // The culture instance from Instance() does the parsing and is stored in _theme, so
            // ToString can later report its name and code.
            UK_Culture.UK.UKCountry theme = UK_Culture.UK.UKCountry.Instance();

            _style = tempStyle;
            _theme = theme;

            Paragraph paragraph = new Paragraph(compiled, StringTable.Lookup(17053), SydaVan.Core.Burst.Address.Resources.SecondarySplit, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached, theme);

            // SetParagraph must come before FindDBMatches and before any GetElementData call, because
            // the element reads below depend on the paragraph being loaded into the theme.
            theme.SetParagraph(paragraph);
            theme.FindDBMatches(paragraph, null, false);

            // The Extras element is used only at the end of the constructor, as a fallback
            // building name.
            string extra = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Extras, tempStyle, true);

            string flat = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Flat, tempStyle, false);

            // The House element is stored in Extras, not in BuildingName.
            string sbname = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.House, tempStyle, false);

            string BuildingNoRange = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.HouseRange, style, false);

            string flatIdent = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.FlatIdentifier, tempStyle);

            string blk = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Block, tempStyle, false);

            string blockIdent = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.BlockIdentifier, tempStyle);

            string flr = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Floor, tempStyle, false);

            string flrIdent = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.FloorIdentifier, tempStyle);

            string BuildingNo = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Building, style, true);

            string BuildingId = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.BuildingIdentifier, style);

            // TFare is read twice, with the flag false and with the flag true, and the two results
            // go to the street and full-street fields; QualTFare follows the same pattern.
            string TFare = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.TFare, tempStyle, false);
            string TFareIdent = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.TFareIdentifier, tempStyle);
            string TFareFull = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.TFare, tempStyle, true);
            string qualtfare = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.QualTFare, tempStyle, false);
            string qualTFareIdent = theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.QualTFareIdentifier, tempStyle);
            string qualTFareFull = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.QualTFare, tempStyle, true);

            // The postcode halves are copied straight from the arguments, not taken from the
            // parse.
            this.Outcode = outcode;
            this.Incode = incode;

            // Empty results are skipped, so Extras and BuildingNumberRange stay null rather than
            // becoming empty strings.
            if (!String.IsNullOrEmpty(sbname))
                this.Extras = sbname;
            if (!String.IsNullOrEmpty(BuildingNoRange))
                this.BuildingNumberRange = BuildingNoRange;

            // BuildingNumber is plain and takes the parsed Building element as it is, while
            // BuildingIdent keeps its first non-null value.
            this.BuildingNumber = BuildingNo;
            this.BuildingIdent = BuildingId;
            // The flat pair fills the sub-building fields first; the block pair lands there only
            // when the flat pair left both fields empty, so an address with a block but no flat
            // reports the block as its sub-building.
            SetSubBuildingInformation(flat, flatIdent);
            SetSubBuildingInformation(blk, blockIdent);
            this.SubBuildingWhole = theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Flat, tempStyle, true);
            // Example: with TFare "High Street" and qualtfare "Mill Lane", the first call sets
            // Tfare and the second sets QualTfare. With no TFare, the first call writes empty
            // values to the Qual fields, and the second call then finds Tfare empty and puts "Mill
            // Lane" into Tfare.
            SetTfareInformation(TFare, TFareIdent, TFareFull);
            SetTfareInformation(qualtfare, qualTFareIdent, qualTFareFull);
            // The block and floor are also stored in their own set-once fields, separately from
            // any copy held as the sub-building.
            this.Block = blk;
            this.BlockIdent = blockIdent;
            this.Floor = flr;
            this.FloorIdent = flrIdent;

            // The buildingName argument is never assigned directly, so at this point BuildingName
            // is still empty and the test reduces to an empty BuildingNumber; in that case the
            // Extras element becomes the building name.
            if (String.IsNullOrEmpty(BuildingName) && String.IsNullOrEmpty(BuildingNumber))
                this.BuildingName = extra;
        }

        /// <summary>
        /// Compiles a building & Sub-Building into a single string.
        /// </summary>
        /// <param name="BuildingNumber"></param>
        /// <param name="BuildingName"></param>
        /// <param name="SubBuildingName"></param>
        /// <returns></returns>
        public static string CompileBuilding(int? BuildingNumber, string BuildingName, string SubBuildingName)
        {
            // Builds a one-line building string from a number, a name and a sub-building name,
            // with a trailing separator.
            StringBuilder b = new StringBuilder(20);

            // A null number fails the > 0 test. Example: (12, null, null) takes this branch and
            // gives "12 ".
            if (BuildingNumber > 0 && String.IsNullOrEmpty(SubBuildingName) && String.IsNullOrEmpty(BuildingName))
            {
                b.Append(BuildingNumber.ToString());
                b.Append(' ');
            }
            else
            {
                // A null sub-building name appends nothing here.
                b.Append(SubBuildingName);

                // Sub-building names shorter than four characters, such as "2A", are joined with a
                // space, and longer ones with a comma. A null or empty name gets no separator.
                if (!String.IsNullOrEmpty(SubBuildingName) && SubBuildingName.Length < 4)
                    b.Append(' ');
                else if (!String.IsNullOrEmpty(SubBuildingName))
                    b.Append(',');

                // A null number passes this test, and ToString on a null int? gives an empty
                // string, so only a space is added; a number of 0 adds nothing.
                if (BuildingNumber != 0)
                {
                    b.Append(BuildingNumber.ToString());
                    b.Append(' ');
                }

                // The name ends with a comma, or with a space when it is empty. Example: (12,
                // "Rose House", "2A") gives "2A 12 Rose House,", and (0, "Mill", "Flat 3") gives
                // "Flat 3,Mill,".
                b.Append(BuildingName);
                if (String.IsNullOrEmpty(BuildingName))
                    b.Append(' ');
                else
                    b.Append(',');
            }

            return b.ToString();
        }

        #region Private Setter Methods

        /// <summary>
        /// Re-parses a compiled building string with the stored style and a new culture instance,
        /// then fills the fields the same way the constructor does, but takes the postcode halves
        /// from the parse.
        /// </summary>
        private void SetBuildingNumberInformation(string compiled, bool mergeFlat = false)
        {
            // Null or empty input leaves every field unchanged.
            if (String.IsNullOrEmpty(compiled))
                return;

            // Replaces the stored culture instance, so ToString afterwards reports this instance.
            _theme = UK_Culture.UK.UKCountry.Instance();

            Paragraph p = new Paragraph(compiled, StringTable.Lookup(16953), SydaVan.Core.Burst.Address.Resources.SecondarySplit, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached, _theme);

            _theme.SetParagraph(p);
            _theme.FindDBMatches(p, null, false);

            string extra = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Extras, _style, true);
            string flat = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Flat, _style, false);
            string house = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.House, _style, false);
            string range = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.HouseRange, _style, false);
            string flatIdent = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.FlatIdentifier, _style);
            string blk = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Block, _style, false);
            string blockIdent = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.BlockIdentifier, _style);
            string flr = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Floor, _style, false);
            string flrIdent = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.FloorIdentifier, _style);
            string buildingNo = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Building, _style, true);
            string buildingId = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.BuildingIdentifier, _style);
            string tfare = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.TFare, _style, false);
            string tfareIdent = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.TFareIdentifier, _style);
            string tfareFull = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.TFare, _style, true);
            string qualTfare = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.QualTFare, _style, false);
            string qualTFareIdent = _theme.GetElementData(UK_Culture.UK.UKCountry.UKSubElement.QualTFareIdentifier, _style);
            string qualTfareFull = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.QualTFare, _style, true);
            // The two postcode elements are read here and later overwrite Outcode and Incode
            // unconditionally.
            string outcode = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.ZIP_Part1, _style, true);
            string incode = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.ZIP_Part2, _style, true);

            // When mergeFlat is set and no flat or flat identifier was found, a House value, or
            // failing that an Extras value, is treated as the flat. House is checked first, so
            // when it moves, the Extras value stays where it is.
            if (mergeFlat)
            {
                if (!String.IsNullOrEmpty(house) && String.IsNullOrEmpty(flat) && String.IsNullOrEmpty(flatIdent))
                {
                    flat = house;
                    house = null;
                }

                if (!String.IsNullOrEmpty(extra) && String.IsNullOrEmpty(flat) && String.IsNullOrEmpty(flatIdent))
                {
                    flat = extra;
                    extra = null;
                }
            }

            // The set-once setters below keep values from an earlier parse, while plain properties
            // such as BuildingNumber, Incode and Outcode are replaced.
            if (!String.IsNullOrEmpty(house))
                this.Extras = house;
            if (!String.IsNullOrEmpty(range))
                this.BuildingNumberRange = range;

            this.BuildingNumber = buildingNo;
            this.BuildingIdent = buildingId;
            SetSubBuildingInformation(flat, flatIdent);
            SetSubBuildingInformation(blk, blockIdent);
            this.SubBuildingWhole = _theme.GetElementData(UK_Culture.UK.UKCountry.UKElement.Flat, _style, true);
            SetTfareInformation(tfare, tfareIdent, tfareFull);
            SetTfareInformation(qualTfare, qualTFareIdent, qualTfareFull);
            this.Block = blk;
            this.BlockIdent = blockIdent;
            this.Floor = flr;
            this.FloorIdent = flrIdent;
            this.Incode = incode;
            this.Outcode = outcode;

            // BuildingName may already hold a value from the constructor here, in which case the
            // Extras value is not used.
            if (String.IsNullOrEmpty(BuildingName) && String.IsNullOrEmpty(BuildingNumber))
                this.BuildingName = extra;
        }

        /// <summary>
        /// Writes the name and the identifier together, and only while both are still empty, so the
        /// first pair wins as a unit. It bypasses the set-once setters, so a pair that is all null
        /// or empty leaves the fields open for the next call.
        /// </summary>
        private void SetSubBuildingInformation(string name, string ident)
        {
            if (String.IsNullOrEmpty(_SubBuildingName) && String.IsNullOrEmpty(_SubBuildingIdentifier))
            {
                _SubBuildingName = name;
                _SubBuildingIdentifier = ident;
            }
        }

        /// <summary>
        /// The caller's order matters: the first call decides the plain street, and any later call
        /// goes to, and overwrites, the Qual fields.
        /// </summary>
        private void SetTfareInformation(string tf, string tfi, string tfFull)
        {
            // An empty street value, or any value once the plain street is filled, is routed to
            // the qualified street fields; otherwise it goes to the plain street fields.
            if (String.IsNullOrEmpty(tf) || !String.IsNullOrEmpty(this.Tfare))
            {
                this.QualTfare = tf;
                this.QualTfareIdent = tfi;
                this.QualTfareFull = tfFull;
            }
            else
            {
                this.Tfare = tf;
                this.TfareIdent = tfi;
                this.ThroughfareFull = tfFull;
            }
        }
        #endregion

        #region ConsistancyTesting Methods
        /// <summary>
        /// Returns the parsed integer, or null for text such as "12A", an empty string or null.
        /// </summary>
        private Nullable<int> TryParseAcceptStringID(string value)
        {
            int index;
            if (Int32.TryParse(value, out index))
                return index;
            return null;
        }

        /// <summary>
        /// Each side's number is taken as the start of its range and its range value as the end;
        /// text that does not parse becomes null.
        /// </summary>
        private bool BuildingRangesOverlap(string start, string end, string otherStart, string otherEnd)
        {
            return RangesOverlap(
                TryParseAcceptStringID(start),
                TryParseAcceptStringID(end),
                TryParseAcceptStringID(otherStart),
                TryParseAcceptStringID(otherEnd));
        }

        /// <summary>
        /// Tests two closed integer ranges, [a,b] and [c,d], for overlap by comparing the larger
        /// start with the smaller end.
        /// </summary>
        private bool RangesOverlap(Nullable<int> a, Nullable<int> b, Nullable<int> c, Nullable<int> d)
        {
            // A missing end takes the other end of the same range, so a single number acts as a
            // one-point range. When both ends of a range are null, the lifted comparisons below
            // are false and the method returns true.
            if (a == null) a = b;
            if (b == null) b = a;
            if (c == null) c = d;
            if (d == null) d = c;

            // Example: [10,20] against 15 with no end becomes [15,15]; start is 15 and end is 15,
            // so they overlap. [10,12] against 15 gives start 15 and end 12, so they do not.
            int? start = a > c ? a : c;

            int? end = b < d ? b : d;

            return !(start > end);
        }

        /// <summary>
        /// Tests whether the other building could be the same as this one; the checks run in order
        /// and the first match returns true. other must not be null.
        /// </summary>
        public bool CompareBuildings(BuildingInfo other)
        {
            // String.Equals treats two nulls as equal, so two addresses without building numbers
            // match at once.
            if (String.Equals(this.BuildingNumber, other.BuildingNumber))
                return true;

            // The range check runs when this side has a range; the second check covers the case
            // where only the other side has one.
            if (this.BuildingNumberRange != null &&
                BuildingRangesOverlap(BuildingNumber, BuildingNumberRange, other.BuildingNumber, other.BuildingNumberRange))
                return true;

            if (other.BuildingNumberRange != null &&
                BuildingRangesOverlap(other.BuildingNumber, other.BuildingNumberRange, BuildingNumber, BuildingNumberRange))
                return true;

            int bnum;
            int obnum;

            // A sub-building name that is not a plain integer, or that parses to exactly -1,
            // leaves its variable at -1.
            if (!Int32.TryParse(SubBuildingName, out bnum))
                bnum = -1;

            if (!Int32.TryParse(other.SubBuildingName, out obnum))
                obnum = -1;

            // When a side's sub-building name is not numeric, its building number is compared with
            // the other side's sub-building name. Example: this has number "12" and sub-building
            // "Flat A", and the other has sub-building "12"; bnum is -1 and the strings are equal,
            // so the result is true.
            if (bnum == -1 && String.Equals(BuildingNumber, other.SubBuildingName) ||
                obnum == -1 && String.Equals(other.BuildingNumber, SubBuildingName))
                return true;

            // If exactly one side has no building number, the buildings are treated as a match;
            // two different non-null numbers that passed no earlier check give false.
            if ((BuildingNumber == null) != (other.BuildingNumber == null))
                return true;

            return false;
        }

        /// <summary>
        /// The same tests as the public CompareBuildings on loose values, without the range checks.
        /// </summary>
        private static bool CompareBuildings(string number, string range, string subBuilding, string otherNumber, string otherRange, string otherSubBuilding)
        {
            if (String.Equals(number, otherNumber))
                return true;

            int bnum;
            int obnum;

            if (!Int32.TryParse(subBuilding, out bnum))
                bnum = -1;

            if (!Int32.TryParse(otherSubBuilding, out obnum))
                obnum = -1;

            if (bnum == -1 && String.Equals(number, otherSubBuilding) ||
                obnum == -1 && String.Equals(otherNumber, subBuilding))
                return true;

            if ((number == null) != (otherNumber == null))
                return true;

            return false;
        }

        #endregion

        #region Overrides, Operators & Comparisons
        /// <summary>
        /// Each part that is present is formatted with a format string from StringTable and
        /// followed by a separator entry, also looked up by key.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder(200);

            // BuildingNumber is printed whenever it is not null, even when empty, while the other
            // parts need a non-empty value. Each part's identifier is printed with it, and a null
            // identifier formats as empty.
            if (BuildingNumber != null)
            {
                builder.Append(String.Format(StringTable.Lookup(17573), BuildingNumber));
                builder.Append(StringTable.Lookup(17589));
            }

            if (!String.IsNullOrEmpty(BuildingName))
            {
                builder.Append(String.Format(StringTable.Lookup(17472), BuildingName));
                builder.Append(StringTable.Lookup(17589));
                builder.Append(String.Format(StringTable.Lookup(17584), BuildingIdent));
                builder.Append(StringTable.Lookup(17589));
            }

            if (!String.IsNullOrEmpty(SubBuildingName))
            {
                builder.Append(String.Format(StringTable.Lookup(17526), SubBuildingName));
                builder.Append(StringTable.Lookup(17589));
                builder.Append(String.Format(StringTable.Lookup(17445), SubBuildingIdentifier));
                builder.Append(StringTable.Lookup(17589));
            }

            if (!String.IsNullOrEmpty(Floor))
            {
                builder.Append(String.Format(StringTable.Lookup(17870), Floor));
                builder.Append(StringTable.Lookup(17589));
                builder.Append(String.Format(StringTable.Lookup(17456), FloorIdent));
                builder.Append(StringTable.Lookup(17589));
            }

            if (!String.IsNullOrEmpty(Block))
            {
                builder.Append(String.Format(StringTable.Lookup(17899), Block));
                builder.Append(StringTable.Lookup(17589));
                builder.Append(String.Format(StringTable.Lookup(17878), BlockIdent));
                builder.Append(StringTable.Lookup(17589));
            }

            builder.Append(StringTable.Lookup(17907));

            // The culture's Name and Code are appended last, and only when a culture instance is
            // stored.
            if (_theme != null)
            {
                builder.Append(String.Format(StringTable.Lookup(17718), _theme.Name));
                builder.Append(StringTable.Lookup(17919));
                builder.Append(String.Format(StringTable.Lookup(18121), _theme.Code));
            }

            return builder.ToString();
        }

        /// <summary>
        /// Matches on building number and both postcode halves using ordinal, case-sensitive string
        /// equality, so names, sub-buildings and streets do not affect the result. other must not
        /// be null.
        /// </summary>
        public bool Equals(BuildingInfo other)
        {
            bool result = String.Equals(this.BuildingNumber, other.BuildingNumber) &&
                          String.Equals(this.Outcode, other.Outcode) &&
                          String.Equals(this.Incode, other.Incode);

            return result;
        }
        #endregion
    }
}
