/*
 * Turns a parsed UK address into output lines in two independent ways. TheAddreess walks the
 * elements of a UKCountry paragraph. The character at each element's position in a pattern string
 * decides whether the element joins the current line, gets its own line or is skipped, and lines
 * collect in the shared Lines list through the AddLineToFormattedAddress overloads. Reformatted
 * instead reads named fields from an IUKAddressRefomattable, turns each into a typed AddressChunk,
 * and places premises ahead of thoroughfares and localities with DoDelta. It then calls
 * ShrinkCheck to drop or substitute chunks until the block fits the configured line count and
 * length.
 */
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Indexes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Address.UK_Culture.UK;


namespace SydaVan.Core.Address.Burst.Formatter
{
    /// <summary>
    /// Holds one input address and one Settings instance; the constructor chosen decides which of
    /// the two input fields are set, and therefore which formatting routine can run.
    /// </summary>
    public class Formatter
    {
        #region Input dictionary
        /// <summary>
        /// Input read by TheAddreess; only the UKCountry constructor sets it, and the other two
        /// constructors leave it null.
        /// </summary>
        private UKCountry UKAddressInputDictionary;
        /// <summary>
        /// Input read by Reformatted; every constructor sets it, wrapping a PAF IFullAddress in a
        /// UkAddressFormatter where needed.
        /// </summary>
        private IUKAddressRefomattable UKRefomatableAddressInputDictionary;
        #endregion
        /// <summary>
        /// Settings for the formatter
        /// </summary>
        public class Settings
        {
            /// <summary>
            /// Uses official PAF data styling if present. Otherwise uses organic styling extracted from business/intra correspondence for other aspects of the address.
            /// </summary>
            public bool OfficalStyling = true;
            /// <summary>
            /// Uppercases the posttown if returned in lowercase, as it should be.
            /// </summary>
            public bool UppercasePostalTown = true;
            /// <summary>
            /// Removes the province data occasionally returned as noise
            /// </summary>
            public bool RemoveProviceNoise = true;

            /// <summary>
            /// Removes the mailing country UK supplied as postal noise
            /// </summary>
            public bool RemoveMailingCountry = true;

            /// <summary>
            /// If the address exceeds the line length with the current number of lines, split lines!
            /// </summary>
            public bool SplitLines = true;

            /// <summary>
            /// Paricularly used to drop the county from the address
            /// </summary>
            public bool JoinLines = true;
            /// <summary>
            /// Currently addresses with a line drop the owner = Owner label -  when used. Default is false as unofficial usage should be dropping the =OWNER/ORG line
            /// </summary>
            public bool DropOrg = false;
            /// <summary>
            /// Drops the '~' = dept component of the address
            /// </summary>
            public bool DropDepartment = true;
            /// <summary>
            /// Drop scritio tabellis like unofficial addresses to fit them in
            /// </summary>
            public bool DropExtras = true;
            /// <summary>
            /// Drops the country if needed for space
            /// </summary>
            public bool AllowCountryDrop = true;

            /// <summary>
            /// Drops the county if set
            /// </summary>
            public bool AllowCountyDrop = true;

            /// <summary>
            /// Drops the locallity count an dutilises a double delta if enabled
            /// </summary>
            public bool AllowLocailtyDrop = true;

            /// <summary>
            /// Drops the company name value
            /// </summary>
            public bool AllowCompanyDrop = true;

            /// <summary>
            /// Drops the provision of dept services label if deemed necessary
            /// </summary>
            public bool AllowDeptDrop = true;

            /// <summary>
            /// Drops any extrics noted on the address such as box numbers for those carry many aggregated addresses.
            /// </summary>
            public bool AllowExtrasDrop = true;

            /// <summary>
            /// The casing style to apply in the formatted address.
            /// </summary>
            public SydaVan.Core.Burst.Base.Styling.CasingType Casing;

            /// <summary>
            /// The number of lines to use in the formatting.
            /// </summary>
            public int Lines;

            /// <summary>
            /// The number of characters that can be on each line of the formatted address.
            /// </summary>
            public int LineLength;
            /// <summary>
            /// Initialises an instance of the settings class
            /// </summary>
            public Settings()
            {
            }
            /// <summary>
            /// Initialises an instance of the settings class
            /// </summary>
            public Settings(
                bool splitLines,
                bool joinLines,
                bool dropOrg,
                bool dropDepartment,
                bool dropExtras,
                
                bool allowCountryDrop,
                bool allowCountyDrop,
                bool allowLocailtyDrop
                )
            {
                // Only this constructor gives Lines and LineLength values; the parameterless one
                // leaves both at 0, and ShrinkCheck compares block size and entry count against
                // them. Fields without a parameter here, such as AllowCompanyDrop and Casing, keep
                // their initializer or default values.
                LineLength = 100;
                Lines = 10;
                SplitLines = splitLines;
                DropOrg = dropOrg;
                DropDepartment = dropDepartment;
                DropExtras = dropExtras;
                
                AllowCountryDrop = allowCountryDrop;
                JoinLines = joinLines;
                AllowCountyDrop = allowCountyDrop;
                AllowLocailtyDrop = allowLocailtyDrop;
            }

            /// <summary>
            /// Builds the ACSettings passed to every GetChunk call in Reformatted. Lines,
            /// LineLength, DropOrg and the company, department and extras drop switches are not
            /// copied; Reformatted and ShrinkCheck read those from this Settings directly.
            /// </summary>
            public static implicit operator ACSettings(Settings settings)
            {
                ACSettings sett = new ACSettings(settings.SplitLines, settings.JoinLines, settings.DropDepartment, settings.DropExtras, settings.AllowCountryDrop, settings.AllowCountyDrop, settings.AllowLocailtyDrop);

                sett.RemoveProviceNoise = settings.RemoveProviceNoise;
                sett.OfficalStyling = settings.OfficalStyling;
                sett.UppercasePostalTown = settings.UppercasePostalTown;
                sett.RemoveMailingCountry = settings.RemoveMailingCountry;
                sett.Casing = settings.Casing;

                return sett;
            }
        }
        #region Data and inputs
        /// <summary>
        /// Read without a null check, so a null Settings makes Reformatted throw a
        /// NullReferenceException as soon as it converts it.
        /// </summary>
        private Formatter.Settings settings = null;

        
        /// <summary>
        /// Output of TheAddreess, replaced by a new list on each call and returned as is, so a list
        /// handed out earlier is not changed by later calls; AddLineToFormattedAddress appends to
        /// it and reads its Count.
        /// </summary>
        private List<string> Lines;
        /// <summary>
        /// Formatter to format the address to UPU S42 specification
        /// </summary>
        /// <param name="UKBurstAddress">A loaded UUKBurstAddress from an address</param>
        /// <param name="settings">Formatter settings to be applied for formatting</param>
        public Formatter(UKCountry UKBurstAddress, Formatter.Settings settings)
        {
            this.settings = settings;
            UKAddressInputDictionary = UKBurstAddress;
            // The same object serves as both inputs, so either TheAddreess or Reformatted can run
            // on an instance built this way.
            UKRefomatableAddressInputDictionary = UKBurstAddress;
        }



        /// <summary>
        /// Formatter to format the address to UPU S42 specification
        /// </summary>
        /// <param name="PAFFullAddress">A loaded PAF FullAddress from an address</param>
        /// <param name="settings">Formatter settings to be applied for formatting</param>
        public Formatter(IFullAddress PAFFullAddress, Formatter.Settings settings)
        {
            this.settings = settings;
            // PAF data is reached only through the wrapper, so this instance supports Reformatted,
            // while TheAddreess would read the null UKAddressInputDictionary.
            UKRefomatableAddressInputDictionary = new UkAddressFormatter(PAFFullAddress);
            UKAddressInputDictionary = null;
        }



        /// <summary>
        /// Formatter to format the address to UPU S42 specification
        /// </summary>
        /// <param name="settings">Formatter settings to be applied for formatting</param>
        public Formatter(IUKAddressRefomattable iUKAddressRefomattable, Formatter.Settings settings)
        {
            this.settings = settings;
            UKRefomatableAddressInputDictionary = iUKAddressRefomattable;
            UKAddressInputDictionary = null;
        }
        #endregion

        #region Routines for formatting
        /// <summary>
        /// Returns the address as lines in the given style. Each element's text is searched for in
        /// the pattern p from just past the previous match, and the character at the match start
        /// chooses how the element is placed. A '/' right after the match ends the current line. If
        /// a text is not found, IndexOf gives -1 and indexing p with it throws.
        /// </summary>
        public List<string> TheAddreess(Styling style)
        {

            Paragraph para = UKAddressInputDictionary.Address;

            // Pattern string: the country's stock element with every occurrence of a string-table
            // entry removed.
            string p = UKAddressInputDictionary.GetElement(UKCountry.CountryElement.CountryStock).Replace(StringTable.Lookup(27752), "");
            // Unless the mailing product's top rule status is Quick, the Uppercase and Lowercase
            // styles rewrite each split token in the pattern to its join token; other styles leave
            // the pattern unchanged.
            if (UKAddressInputDictionary.MailingProductTopRuleStatus != Country.TopRuleStatuses.Quick)
            {
                if (style == Styling.Uppercase)
                {
                    foreach (UKSplitJoinLineInformation dctItem in UKSplitJoinLineInformation.JoinItems)
                    {
                        p = p.Replace(dctItem.SplitToken, dctItem.JoinToken);
                    }
                }
                if (style == Styling.Lowercase)
                {
                    foreach (UKSplitJoinLineInformation dctItem in UKSplitJoinLineInformation.JoinItems)
                    {
                        p = p.Replace(dctItem.SplitToken, dctItem.JoinToken);
                    }
                }
            }
            // Starts at -1 so the first search begins at index 0; each later search starts one
            // past the previous match, so repeated element text is matched at successive
            // positions.
            int ci = -1;
            Lines = new List<string>();
            StringBuilder sbLine = new StringBuilder(100);
            // Starts true, so a '/' is ignored until the check after the switch clears the flag.
            bool forceNewline = true;
            foreach (Element element in UKAddressInputDictionary.Address.GetElements())
            {
                ci = p.IndexOf(element.GetString(), ci + 1);
                char split = p[ci];
                switch (split)
                {
                    case 'M':
                        // Only the element equal to PostcodeValues[20] is flushed onto a line of
                        // its own; any other 'M' element is appended to the current line through
                        // the town dictionary.
                        if (UKAddressInputDictionary.PostcodeValues[20] == element)
                        {
                            // The flush depends on the element's own text being non-empty, not on
                            // the builder; a forced flush of an empty builder changes nothing.
                            if (element.GetString().Length > 0)
                            {
                                AddLineToFormattedAddress(sbLine, true);
                            }
                            string acc = UKAddressInputDictionary.GetElement(element, DictionaryType.UKTown, style) + " ";
                            // In Lowercase style the town is uppercased when its first ten
                            // characters, or fewer if it is shorter, already occur in the lines
                            // committed so far, including the one just flushed; for example 'Leeds
                            // ' has six characters, so all six are searched for.
                            if (style == Styling.Lowercase && String.Join(" ", Lines).Contains(acc.Substring(0, acc.Length < 10 ? acc.Length : 10)))
                                AddLineToFormattedAddress(acc.ToUpper());
                            else
                                AddLineToFormattedAddress(acc);
                        }
                        else
                        {
                            sbLine.Append(UKAddressInputDictionary.GetElement(element, DictionaryType.UKTown, style));
                            forceNewline = false;
                            sbLine.Append(' ');
                        }
                        break;

                    case 'C':
                        // Lowercase style omits 'C' and 'V' elements entirely; other styles flush
                        // the builder and give the element its own line.
                        if (style != Styling.Lowercase)
                        {
                            if (sbLine.Length > 0)
                            {
                                AddLineToFormattedAddress(sbLine, true);
                            }
                            AddLineToFormattedAddress(UKAddressInputDictionary.GetElement(element, style));
                        }
                        break;
                    case 'S':
                    case 'Z':
                        // 'S' and 'Z' get their own line in every style; only 'Z' goes through the
                        // ZIP formats dictionary.
                        if (sbLine.Length > 0)
                        {
                            AddLineToFormattedAddress(sbLine, true);
                        }
                        if (split == 'Z')
                        {
                            AddLineToFormattedAddress(UKAddressInputDictionary.GetElement(element, DictionaryType.UKZIPFormatsDictionary, style));
                        }
                        else
                        {
                            AddLineToFormattedAddress(UKAddressInputDictionary.GetElement(element, DictionaryType.None, style));
                        }
                        break;

                    case 'V':
                        if (style != Styling.Lowercase)
                        {
                            if (sbLine.Length > 0)
                            {
                                AddLineToFormattedAddress(sbLine, true);
                            }
                            AddLineToFormattedAddress(UKAddressInputDictionary.GetElement(element, DictionaryType.None, style));
                        }
                        break;

                    case '+':
                        // Appended with the extra true argument to GetElement, and the force flag
                        // is left as it is.
                        sbLine.Append(UKAddressInputDictionary.GetElement(element, DictionaryType.None, style, true));
                        sbLine.Append(' ');
                        break;
                    case 'b':
                        sbLine.Append(UKAddressInputDictionary.GetElement(element, DictionaryType.UKBuildingInfomation, style));
                        sbLine.Append(' ');
                        forceNewline = false;
                        break;
                    case 'B':
                        sbLine.Append(UKAddressInputDictionary.GetElement(element, DictionaryType.UKBuildingInfomation, style));
                        sbLine.Append(' ');
                        forceNewline = true;
                        break;
                    // Space, '=' and '>' elements are dropped from the output.
                    case ' ':
                    case '=':
                    case '>':
                        break;

                    case 'F':
                    case 'N':
                    case '^':
                    case '~':
                    case '!':
                    case '%':
                    case '#':
                    case 'H':
                        // Numeric-style codes go through the UKNumericFormats dictionary and leave
                        // the force flag as it is.
                        sbLine.Append(UKAddressInputDictionary.GetElement(element, DictionaryType.UKNumericFormats, style));
                        sbLine.Append(' ');
                        break;

                    default:
                        // Any other code is formatted without a dictionary and clears the force
                        // flag.
                        sbLine.Append(UKAddressInputDictionary.GetElement(element, style));
                        sbLine.Append(' ');
                        forceNewline = false;
                        break;
                }
                // The forced flag is cleared once the line has five or more characters, or when it
                // is shorter and its last character is not punctuation. An empty builder leaves
                // the flag set.
                if (forceNewline && sbLine.Length > 0 && (sbLine.Length < 5 && !Char.IsPunctuation(sbLine[sbLine.Length - 1]) || sbLine.Length >= 5))
                {
                    forceNewline = false;
                }
                // Every branch that appends ends the builder with a space, which is not
                // punctuation, so the check above clears the flag whenever the builder holds text;
                // the flag survives only when a flush has left the builder empty, so a '/' then
                // starts no empty line.
                if (!forceNewline && p.Length > ci + 1 && p[ci + 1] == '/')
                {
                    // Non-forced commit: while fewer than three lines exist and the trimmed text
                    // does not end in punctuation, the overload only appends a space and keeps
                    // building, so early '/' breaks can merge lines.
                    AddLineToFormattedAddress(sbLine);
                    forceNewline = true;
                }
            }
            // Leftover text is added directly, without the right-trim and empty-content check that
            // AddLineToFormattedAddress applies.
            if (sbLine.Length > 0)
            {
                Lines.Add(sbLine.ToString());
            }
            return Lines;
        }

        /// <summary>
        /// Shrink checks whether all of the seperate checks pass against the defined address.
        /// </summary>
        /// <param name="block">The address containing the information to shrink.</param>
        /// <returns>True if all the validation forms have passed.</returns>
        private bool ShrinkCheck(ref AddressBlock block)
        {
            // The block needs work when its total size is over LineLength or it has more entries
            // than Lines; otherwise it passes untouched.
            bool reshuffle = (block.GetSize() > settings.LineLength || block.Count() > settings.Lines);
            if (!reshuffle)
                return true;

            // Each allowed drop step removes its chunk (ContainsChunk removes the chunks of its type)
            // and passes once the block fits, in a fixed order: country, county, double dependent
            // locality, dependent locality, department, organisation, extras.
            if (settings.AllowCountryDrop
                && block.ContainsChunk(AddressChunk.ChunkType.Country)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            if (settings.AllowCountyDrop
                && block.ContainsChunk(AddressChunk.ChunkType.County)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            // Both locality steps are governed by AllowLocailtyDrop; the double dependent locality
            // has no switch of its own.
            if (settings.AllowLocailtyDrop
                && block.ContainsChunk(AddressChunk.ChunkType.DDLocality)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            if (settings.AllowLocailtyDrop
                && block.ContainsChunk(AddressChunk.ChunkType.DLocality)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            if (settings.AllowDeptDrop
                && block.ContainsChunk(AddressChunk.ChunkType.Dept)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            if (settings.AllowCompanyDrop
                && block.ContainsChunk(AddressChunk.ChunkType.Org)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;

            if (settings.AllowExtrasDrop
                && block.ContainsChunk(AddressChunk.ChunkType.Extras)
                && block.GetSize() <= settings.LineLength && block.Count() <= settings.Lines)
                return true;
            // Reset to true so that, when no drop made the block fit but its entry count is
            // already within Lines and only the size is over, the loop is skipped and the check
            // still passes.
            reshuffle = true;

            while (block.Count() > settings.Lines && reshuffle)
            {
                // Substitution repeats while the block has too many entries and RunSubstitution
                // returns true; the last result is returned, and false makes Reformatted throw.
                reshuffle = block.RunSubstitution(settings.Lines, settings.LineLength, true);
            }
            return reshuffle;
        }

        /// <summary>
        /// Places a chunk, attaching any pending premise items to it. With a pending doubleDelta,
        /// the delta goes in through Add and singleDelta and the chunk through Append. Both pending
        /// refs are then cleared so they are used only once; without one, the chunk is added alone.
        /// A null chunk does nothing unless force is set, in which case the pending items are
        /// written with no chunk after them.
        /// </summary>
        private void DoDelta(AddressBlock block, AddressChunk chunk, ref AddressChunk doubleDelta, ref AddressChunk singleDelta, bool force = false)
        {
            if (chunk != null || force)
            {
                if (doubleDelta != null || force)
                {
                    block.Add(doubleDelta);
                    block.Append(singleDelta);
                    block.Append(chunk);
                    doubleDelta = null;
                    singleDelta = null;
                }
                else
                {
                    block.Add(chunk);
                }
            }
        }
        /// <summary>
        /// Formats address to acccording to S42 formatting rules
        /// </summary>
        public string Reformatted(bool topOnly = false)
        {
            // Builds the block in a fixed order: organisation, department, PO box, extras,
            // premises, dependent thoroughfare, thoroughfare, localities, town, county, postcode
            // and country, then shrinks it to fit. topOnly stops after the thoroughfares and any
            // valid double dependent locality.
            ACSettings s = settings;
            // Each field becomes a typed chunk, or null when empty or null; the type given here
            // decides which ShrinkCheck step can remove it.
            AddressChunk org = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Company) ? null : UKRefomatableAddressInputDictionary.Company.GetChunk(AddressChunk.ChunkType.Org, s);
            AddressChunk dept = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Department) ? null : UKRefomatableAddressInputDictionary.Department.GetChunk(AddressChunk.ChunkType.Dept, s);
            // The PO box text is prefixed with 'PO Box ', and the house range below is typed as a
            // building number.
            AddressChunk poBox = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.POBox) ? null : ("PO Box " + UKRefomatableAddressInputDictionary.POBox).GetChunk(AddressChunk.ChunkType.POBox, s);
            AddressChunk subBuildingName = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Flat) ? null : UKRefomatableAddressInputDictionary.Flat.GetChunk(AddressChunk.ChunkType.SubBuildingName, s);
            AddressChunk buildingName = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Building) ? null : UKRefomatableAddressInputDictionary.Building.GetChunk(AddressChunk.ChunkType.BuildingName, s);
            AddressChunk buildingNumber = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.BuildingNumber) ? null : UKRefomatableAddressInputDictionary.BuildingNumber.GetChunk(AddressChunk.ChunkType.BuildingNumber, s);
            AddressChunk buildingNumberSuffix = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.HouseRange) ? null : UKRefomatableAddressInputDictionary.HouseRange.GetChunk(AddressChunk.ChunkType.BuildingNumber, s);
            AddressChunk delDept = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.DependantThroughfareWhole) ? null : UKRefomatableAddressInputDictionary.DependantThroughfareWhole.GetChunk(AddressChunk.ChunkType.DeptTfare, s);
            AddressChunk delBase = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.ThroughfareWhole) ? null : UKRefomatableAddressInputDictionary.ThroughfareWhole.GetChunk(AddressChunk.ChunkType.TFare, s);
            // DependantLocality is typed DDLocality and DoubleDependantLocality is typed
            // DLocality, so ShrinkCheck removes DependantLocality first.
            AddressChunk dependRegional = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.DependantLocality) ? null : UKRefomatableAddressInputDictionary.DependantLocality.GetChunk(AddressChunk.ChunkType.DDLocality, s);
            AddressChunk doubleDependRegional = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.DoubleDependantLocality) ? null : UKRefomatableAddressInputDictionary.DoubleDependantLocality.GetChunk(AddressChunk.ChunkType.DLocality, s);
            // The variable named locality holds the County field.
            AddressChunk locality = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.County) ? null : UKRefomatableAddressInputDictionary.County.GetChunk(AddressChunk.ChunkType.County, s);
            AddressChunk postTown = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.PostTown) ? null : UKRefomatableAddressInputDictionary.PostTown.GetChunk(AddressChunk.ChunkType.Towm, s);
            // The postcode is Outcode and Incode joined with no separator, and is built only when
            // Outcode is non-empty.
            AddressChunk postcode = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Outcode) ? null : string.Join("", new string[] { UKRefomatableAddressInputDictionary.Outcode, UKRefomatableAddressInputDictionary.Incode }).GetChunk(AddressChunk.ChunkType.PostCode, s);
            AddressChunk extras = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Extras) ? null : UKRefomatableAddressInputDictionary.Extras.GetChunk(AddressChunk.ChunkType.Extras, s);
            AddressChunk country = string.IsNullOrEmpty(UKRefomatableAddressInputDictionary.Country) ? null : UKRefomatableAddressInputDictionary.Country.GetChunk(AddressChunk.ChunkType.Country, s);
            // A flat with no building name or number is promoted to building name, so the premise
            // rule places it as a building.
            if (subBuildingName != null && buildingName == null && buildingNumber == null)
            {
                buildingName = subBuildingName;
                subBuildingName = null;
            }
            // A valid flat together with a valid number becomes one building-name chunk of the
            // number's text followed by the flat's, e.g. '12' and 'A' give '12A'. It takes the
            // building name slot if that is free, otherwise the sub-building slot, and the number
            // is cleared. It is built with null settings.
            if (subBuildingName != null && subBuildingName.Valid() && (buildingNumber != null && buildingNumber.Valid()))
            {
                AddressChunk mixed = (buildingNumber.ToString() + subBuildingName.ToString()).GetChunk(AddressChunk.ChunkType.BuildingName, null);
                subBuildingName = null;
                buildingNumber = null;
                if (buildingName == null)
                {
                    buildingName = mixed;
                }
                else
                {
                    subBuildingName = mixed;
                }
            }

            // A house range is joined to the number with '-', e.g. '12' and '14' give '12-14',
            // replacing the number chunk, again with null settings.
            if (buildingNumberSuffix != null)
            {
                buildingNumber = (buildingNumber.ToString() + "-" + buildingNumberSuffix.ToString()).GetChunk(AddressChunk.ChunkType.BuildingNumber, null);
                buildingNumberSuffix = null;
            }

            // The premise rule number picks the layout in the switch below; values outside 2 to 7
            // add no premise chunks at all.
            int options = UKRefomatableAddressInputDictionary.GetPremiseElemetRule(buildingName, subBuildingName, buildingNumber);

            AddressBlock line1 = new AddressBlock();

            // DropOrg and DropDepartment leave these out before any fitting, whereas the
            // Allow…Drop switches act later in ShrinkCheck.
            if (!settings.DropOrg)
                line1.Add(org);

            if (!settings.DropDepartment)
                line1.Add(dept);
            
            // The PO box is added in every case, so Add receives null when there is none.
            line1.Add(poBox);

            if (!settings.DropExtras)
                line1.Add(extras);

            // Pending premise items: the rule below may hold doubleDelta, with singleDelta after
            // it, for DoDelta to emit with the first later non-null chunk.
            AddressChunk singleDelta = null;
            AddressChunk doubleDelta = null;

            switch (options)
            {
                // Rule 2: the number alone waits to lead the next placed chunk.
                case 2:
                    doubleDelta = buildingNumber;
                    break;
                case 3:
                    // Rule 3: a valid building name waits for the next chunk; otherwise it gets
                    // its own entry.
                    if (buildingName != null && buildingName.Valid())
                        doubleDelta = buildingName;
                    else
                        line1.Add(buildingName);
                    break;
                case 4:
                    // Rule 4: in either ConcatIndicator state the building name gets its own entry
                    // and the number is held.
                    if (UKRefomatableAddressInputDictionary.ConcatIndicator)
                    {
                        line1.Add(buildingName);
                        doubleDelta = buildingNumber;
                    }
                    else
                    {
                        line1.Add(buildingName);
                        doubleDelta = buildingNumber;
                    }
                    break;
                case 5:
                    // Rule 5: with ConcatIndicator both number and flat are held for the next
                    // chunk; without it the flat gets its own entry and only the number is held.
                    if (UKRefomatableAddressInputDictionary.ConcatIndicator)
                    {
                        doubleDelta = buildingNumber;
                        singleDelta = subBuildingName;
                    }
                    else
                    {
                        line1.Add(subBuildingName);
                        doubleDelta = buildingNumber;
                    }
                    break;
                case 6:
                    // Rule 6 has no number: a valid flat is added with the building name appended,
                    // a valid building name alone is held, and otherwise each gets its own entry.
                    if (subBuildingName != null && subBuildingName.Valid())
                    {
                        line1.Add(subBuildingName);
                        line1.Append(buildingName);
                    }
                    else if (buildingName != null && buildingName.Valid())
                    {
                        line1.Add(subBuildingName);
                        doubleDelta = buildingName;
                    }
                    else
                    {
                        line1.Add(subBuildingName);
                        line1.Add(buildingName);
                    }
                    break;
                case 7:
                    if (subBuildingName != null && subBuildingName.Valid())
                    {
                        line1.Add(subBuildingName);
                        line1.Append(buildingName);
                        doubleDelta = buildingNumber;
                    }
                    else
                    {
                        line1.Add(subBuildingName);
                        line1.Add(buildingName);
                    }
                    // Rule 7 holds the number in every branch.
                    doubleDelta = buildingNumber;
                    break;
            }

            // The first non-null of the chunks passed to DoDelta receives the pending items; if
            // both thoroughfares are null, the items pass on to the localities or the town.
            DoDelta(line1, delDept, ref doubleDelta, ref singleDelta);

            DoDelta(line1, delBase, ref doubleDelta, ref singleDelta);

            bool cannotDouble = false;
            // A valid double dependent locality places both localities here, ahead of the topOnly
            // test, so they appear even in the top-only result; cannotDouble keeps them from being
            // placed a second time.
            if (!string.IsNullOrEmpty(doubleDependRegional != null ? doubleDependRegional.ToString() : null))
            {
                if (doubleDependRegional.Valid())
                {
                    DoDelta(line1, dependRegional, ref doubleDelta, ref singleDelta);
                    DoDelta(line1, doubleDependRegional, ref doubleDelta, ref singleDelta);
                    cannotDouble = true;
                }
            }

            // Top-only output skips the shrink check, and the forced DoDelta in the else branch
            // writes out any premise items still pending because no chunk took them.
            if (!topOnly)
            {
                if (!cannotDouble)
                {
                    DoDelta(line1, dependRegional, ref doubleDelta, ref singleDelta);
                    DoDelta(line1, doubleDependRegional, ref doubleDelta, ref singleDelta);
                }

                DoDelta(line1, postTown, ref doubleDelta, ref singleDelta);

                // County is added only when province-noise removal is off, and country only when
                // mailing-country removal is off.
                if (!settings.RemoveProviceNoise)
                    line1.Add(locality);
                line1.Add(postcode);
                if (!settings.RemoveMailingCountry)
                    line1.Add(country);
                // If drops and substitution cannot fit the block, formatting ends with an
                // exception instead of returning an oversized address.
                if (!ShrinkCheck(ref line1))
                    throw new Exception("Address cannot be shrunk within required lines.");
            }
            else
                DoDelta(line1, null, ref doubleDelta, ref singleDelta, true);


            return line1.ToString();
        }


        protected void AddLineToFormattedAddress(string str)
        {
            // A string is wrapped in a new builder that cannot be kept open, so it is always
            // committed as its own line.
            AddLineToFormattedAddress(new StringBuilder(str), true);
        }


        /// <summary>
        /// Non-forced form, used by TheAddreess at '/' breaks, which lets one of the first three
        /// lines stay open.
        /// </summary>
        protected void AddLineToFormattedAddress(StringBuilder thisLine)
        {
            AddLineToFormattedAddress(thisLine, false);
        }

        /// <summary>
        /// Commits a line to Lines or keeps it open. After the characters from a string-table entry
        /// are trimmed from the right, a non-forced line stays open with a trailing space. That
        /// happens while fewer than three lines are committed and the line does not end in
        /// punctuation. Otherwise its text, with left whitespace kept, is added unless it is all
        /// whitespace, and the builder is emptied so the caller can reuse it.
        /// </summary>
        protected void AddLineToFormattedAddress(StringBuilder thisLine, bool forceNewline)
        {
            SydaVan.Core.Burst.Base.Case.TrimRightChars(ref thisLine, StringTable.Lookup(28411));

            if (thisLine.Length > 0)
            {
                // For example, with two lines committed and the trimmed builder holding 'Flat 3',
                // a space is appended and nothing is committed; with three lines committed, the
                // same call adds 'Flat 3' as the fourth line.
                if (Lines.Count < 3 && !char.IsPunctuation(thisLine[thisLine.Length - 1]) && !forceNewline)
                {
                    thisLine.Append(' ');
                }
                else
                {
                    string content = thisLine.ToString().Trim();
                    if (content.Length > 0)
                    {
                        Lines.Add(thisLine.ToString());
                    }
                    thisLine.Remove(0, thisLine.Length);
                }
            }
        }
        #endregion
    }
}
