/*
 * Turns a UK address into output lines by two separate paths. TheAddreess walks the parsed
 * elements of a UKCountry burst address. At each element it reads a template key character from
 * the cleaned source string and routes the text through the AddLineToFormattedAddress overloads
 * into the shared list ksg. Reformatted instead wraps each field of an IUKAddressRefomattable as a
 * typed chunk and orders the building parts by the layout DetermineBlock returns. It holds the
 * building prefix until FormatEntry merges it with the next thoroughfare or locality, then lets
 * FormatAddress drop chunk types until the block fits the Settings limits.
 */
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Burst.Base.Styling;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SydaVan.Core.Address.Burst.Formatter
{
    public class Formatter
    {
        /// <summary>
        /// Only the UKCountry constructor sets this, and TheAddreess reads it unconditionally, so
        /// that method needs a formatter built from a UKCountry.
        /// </summary>
        private UKCountry kse;
        /// <summary>
        /// The source for Reformatted; every constructor fills it.
        /// </summary>
        private IUKAddressRefomattable ksf;
        /// <summary>
        /// Output lines of TheAddreess, recreated at the start of each call; the
        /// AddLineToFormattedAddress overloads append to it, so they can run only after TheAddreess
        /// has created it.
        /// </summary>
        private List<string> ksg;
        private Settings ksd = null;
        /// <summary>
        /// Options read by Reformatted and FormatAddress directly, and by the chunk wrapping after
        /// conversion to ACSettings.
        /// </summary>
        public class Settings
        {
            public bool OfficalStyling = true,
                        UppercasePostalTown = true,
                        RemoveProviceNoise = true,
                        RemoveMailingCountry = true,
                        SplitLines = true,
                        JoinLines = true,
                        DropOrg = false,
                        DropDepartment = true,
                        DropExtras = true,
                        AllowCountryDrop = true,
                        AllowCountyDrop = true,
                        AllowLocailtyDrop = true,
                        AllowCompanyDrop = true,
                        AllowDeptDrop = true,
                        AllowExtrasDrop = true;
            /// <summary>
            /// The parameterless constructor leaves Casing at its default and Lines and LineLength
            /// at 0; FormatAddress compares the block against those two limits.
            /// </summary>
            public CasingType Casing;
            public int Lines;
            public int LineLength;

            public Settings()
            {

            }
            /// <summary>
            /// Sets only the eight flags passed in; the other flags keep their field defaults, and
            /// the limits become 10 lines of 100 characters.
            /// </summary>
            public Settings(bool splitLines, bool joinLines, bool dropOrg, bool dropDepartment, bool dropExtras, bool allowCountryDrop, bool allowCountyDrop, bool allowLocailtyDrop)
            {
                SplitLines = splitLines;
                JoinLines = joinLines;
                DropOrg = dropOrg;
                DropDepartment = dropDepartment;
                DropExtras = dropExtras;
                AllowCountryDrop = allowCountryDrop;
                AllowCountyDrop = allowCountyDrop;
                AllowLocailtyDrop = allowLocailtyDrop;
                Lines = 10;
                LineLength = 100;
            }
            /// <summary>
            /// Builds the ACSettings used when chunks are wrapped. DropOrg and the company,
            /// department and extras drop flags are not carried over; Reformatted and FormatAddress
            /// read those from Settings itself.
            /// </summary>
            public static implicit operator ACSettings(Settings settings)
            {
                ACSettings a = new ACSettings(settings.SplitLines, settings.JoinLines, settings.DropDepartment, settings.DropExtras, settings.AllowCountryDrop, settings.AllowCountyDrop, settings.AllowLocailtyDrop)
                {
                    RemoveProviceNoise = settings.RemoveProviceNoise,
                    Casing = settings.Casing,
                    OfficalStyling = settings.OfficalStyling,
                    RemoveMailingCountry = settings.RemoveMailingCountry,
                    UppercasePostalTown = settings.UppercasePostalTown
                };
                return a;
            }
        }
        public Formatter(UKCountry UKBurstAddress, Settings settings)
        {
            kse = UKBurstAddress;
            ksd = settings;
            // The same object serves as both the burst source and the reformattable source, so
            // both TheAddreess and Reformatted work from this constructor.
            ksf = UKBurstAddress;
        }
        public Formatter(IFullAddress PAFFullAddress, Settings settings)
        {
            kse = null;
            // The full address is converted once here, and Reformatted only ever sees the
            // converted form.
            ksf = PAFFullAddress.UKTypeAddress();
            ksd = settings;
        }
        public Formatter(IUKAddressRefomattable iUKAddressRefomattable, Settings settings)
        {
            kse = null;
            ksf = iUKAddressRefomattable;
            ksd = settings;
        }
        public List<string> TheAddreess(Styling style)
        {
            Paragraph SourceLocation = ParagraphManipulation.TopKeyOf(kse);
            // The text removed here is taken from the payload table; the resulting string is what
            // element values are searched in and where the template keys are read.
            string originalString = kse.BurstAddress.Replace(PayloadLoader.GetString(47809), "");

            // Text replacements run only when the top rule is not Quick, each list gated by its
            // own style flag, so the element search below runs against the replaced text.
            if (kse.TopRule != Country.TopRuleStatuses.Quick)
            {
                if (style.SplitLines)
                {
                    foreach (UKSplitJoinLineInformation op in StaticFacade.OfficalStylingfind())
                    {
                        originalString = originalString.Replace(op.MatchString(), op.MatchReplaced());
                    }
                }
                if (style.JoinLines)
                {
                    foreach (UKSplitJoinLineInformation op in StaticFacade.OfficalUppercaseFind())
                    {
                        originalString = originalString.Replace(op.MatchString(), op.MatchReplaced());
                    }
                }
            }

            // Starting at -1 makes the first search begin at position 0.
            var index = -1;
            ksg = new List<string>();
            StringBuilder theLine = new StringBuilder(100);
            // Starts true so an empty or short first line is treated as wanting a line break.
            var forceNewline = true;
            foreach (Element element in kse.parsedAddress)
            {
                // Each search begins one character past the previous match, so the element values
                // must occur in the string in the order of parsedAddress.
                index = originalString.IndexOf(element.Value, index + 1);

                // The character at the match position chooses how the element is formatted.
                char TemplateKey = originalString[index];
                switch (TemplateKey)
                {
                    case 'M':
                        // Elements listed in cross-reference table 20 become a town line of their
                        // own; any other element of this key is appended to the current line and
                        // keeps it open for joining.
                        if (kse.XRefTables[20].Contains(element))
                        {
                            if (element.Text.Length > 0)
                            {
                                AddLineToFormattedAddress(theLine, true);
                            }
                            string varx = UKHelper.Tidy(UKHelper.Str(element, DictionaryType.UKTown, style), PayloadLoader.GetString(47811));
                            // Only the first ten characters are tested: a 6-character town is
                            // tested whole, while a 15-character one is cut to 10 before the
                            // match.
                            if (style.UppercasePostalTown && UKHelper.RxPostalTown.IsMatch(varx.Substring(0, varx.Length < 10 ? varx.Length : 10)))
                            {
                                // The string overload forces a new line, so the town is never
                                // joined with the following text.
                                AddLineToFormattedAddress(UKHelper.UK_PostalTown(varx));
                            }
                            else
                            {
                                AddLineToFormattedAddress(varx);
                            }
                        }
                        else
                        {
                            theLine.Append(UKHelper.Str(element, DictionaryType.UKTown, style));

                            forceNewline = false;
                            theLine.Append(' ');
                        }
                        break;
                    case 'C':
                        // The county is written only when province noise is kept; any pending line
                        // is flushed first so the county stands alone.
                        if (!style.RemoveProviceNoise)
                        {
                            if (theLine.Length > 0)
                            {
                                AddLineToFormattedAddress(theLine, true);
                            }
                            AddLineToFormattedAddress(UKHelper.Str(element, style, false));
                        }
                        break;
                    // Both keys flush the pending line and write the element as its own line; they
                    // differ only in the dictionary used to format it.
                    case 'S':
                    case 'Z':
                        if (theLine.Length > 0)
                        {
                            AddLineToFormattedAddress(theLine, true);
                        }
                        bool shouldUkPost = TemplateKey == 'Z';
                        if (shouldUkPost)
                        {
                            AddLineToFormattedAddress(UKHelper.Str(element, DictionaryType.UKZIPFormatsDictionary, style));
                        }
                        else
                        {
                            AddLineToFormattedAddress(UKHelper.Str(element, DictionaryType.None, style));
                        }
                        break;
                    case 'V':
                        // The country is written on its own line only when the mailing country is
                        // kept.
                        if (!style.RemoveMailingCountry)
                        {
                            if (theLine.Length > 0)
                            {
                                AddLineToFormattedAddress(theLine, true);
                            }
                            AddLineToFormattedAddress(UKHelper.Str(element, DictionaryType.None, style));
                        }
                        break;
                    // These keys produce no output for their element.
                    case ' ':
                    case '=':
                    case '>':
                        break;
                    case '+':
                        theLine.Append(UKHelper.Clr(UKHelper.Str(element, DictionaryType.None, style), true));
                        theLine.Append(' ');
                        break;
                    case '!':
                    // All of these keys append the element with numeric formatting and leave the
                    // newline request unchanged.
                    case '#':
                    case '%':
                    case '\x0046':
                    case '\x0048':
                    case '\x004E':
                    case '\x005E':
                    case '~':
                        theLine.Append(UKHelper.Str(element, DictionaryType.UKNumericFormats, style));
                        theLine.Append(' ');
                        break;
                    // The two building keys format alike; this one clears the newline request so
                    // the line can keep joining, while the next one sets it.
                    case '\x0062':
                        theLine.Append(UKHelper.Str(element, DictionaryType.UKBuildingInfomation, style));
                        theLine.Append(' ');
                        forceNewline = false;
                        break;
                    case '\x0042':
                        theLine.Append(UKHelper.Str(element, DictionaryType.UKBuildingInfomation, style));
                        theLine.Append(' ');
                        forceNewline = true;
                        break;
                    default:
                        theLine.Append(UKHelper.Str(element, style, false));
                        theLine.Append(' ');
                        forceNewline = false;
                        break;
                }
                // The newline request is kept only while the line is under 5 characters and its
                // last character counts as a split-line part. Otherwise it is cleared here, so a
                // long or ordinary line goes on joining. An empty line leaves it set.
                if (forceNewline && theLine.Length > 0 && (theLine.Length < 5 && !UKHelper.ItIsSplitLineParrt(theLine, theLine.Length - 1) || !(theLine.Length < 5)))
                {
                    forceNewline = false;
                }
                // When the character right after the key is 0x2F and no newline is pending, the
                // current line is passed through the non-forced overload, which may keep it open
                // for joining, and a newline is requested for what follows.
                if (!forceNewline && originalString.Length > index + 1 && originalString[index + 1] == 0x2F)
                {
                    AddLineToFormattedAddress(theLine);
                    forceNewline = true;
                }
            }
            // Text still in the builder is added as it stands, without the trimming the
            // AddLineToFormattedAddress overloads apply.
            if (theLine.Length > 0)
            {
                ksg.Add(theLine.ToString());
            }
            return ksg;
        }
        public string Reformatted(bool topOnly = false)
        {
            // Uses the implicit operator on Settings.
            ACSettings formattingsettings = ksd;
            // Every non-empty field becomes a chunk of its own type and every empty field stays
            // null; the later steps test these nulls to tell which parts exist.
            var build = !string.IsNullOrEmpty(ksf.Org) ? ksf.Org.A(AddressChunk.ChunkType.Org, formattingsettings) : null;
            var dept = !string.IsNullOrEmpty(ksf.Dept) ? ksf.Dept.A(AddressChunk.ChunkType.Dept, formattingsettings) : null;
            var poBox = !string.IsNullOrEmpty(ksf.POBox) ? ("PO Box " + ksf.POBox).A(AddressChunk.ChunkType.POBox, formattingsettings) : null;
            var sbName = !string.IsNullOrEmpty(ksf.SubBuildingName) ? ksf.SubBuildingName.A(AddressChunk.ChunkType.SubBuildingName, formattingsettings) : null;
            var bldgName = !string.IsNullOrEmpty(ksf.BuildingName) ? ksf.BuildingName.A(AddressChunk.ChunkType.BuildingName, formattingsettings) : null;
            var bldgNlo = !string.IsNullOrEmpty(ksf.BuildingNumber) ? ksf.BuildingNumber.A(AddressChunk.ChunkType.BuildingNumber, formattingsettings) : null;
            var bldgNhi = !string.IsNullOrEmpty(ksf.BuildingNumberHigh) ? ksf.BuildingNumberHigh.A(AddressChunk.ChunkType.BuildingNumber, formattingsettings) : null;
            var depTfare = !string.IsNullOrEmpty(ksf.TFareDepartment) ? ksf.TFareDepartment.A(AddressChunk.ChunkType.DeptTfare, formattingsettings) : null;
            var tfare = !string.IsNullOrEmpty(ksf.TFare) ? ksf.TFare.A(AddressChunk.ChunkType.TFare, formattingsettings) : null;
            var ddLocal = !string.IsNullOrEmpty(ksf.DDLocality) ? ksf.DDLocality.A(AddressChunk.ChunkType.DDLocality, formattingsettings) : null;
            var dLocal = !string.IsNullOrEmpty(ksf.DLocality) ? ksf.DLocality.A(AddressChunk.ChunkType.DLocality, formattingsettings) : null;
            var prvce = !string.IsNullOrEmpty(ksf.County) ? ksf.County.A(AddressChunk.ChunkType.County, formattingsettings) : null;
            var pstTwn = !string.IsNullOrEmpty(ksf.Towm) ? ksf.Towm.A(AddressChunk.ChunkType.Towm, formattingsettings) : null;
            // Depends on PostTown alone: PostTown T with PostCode P gives one chunk "T P", and an
            // empty PostTown drops the postcode as well.
            var pstCde = !string.IsNullOrEmpty(ksf.PostTown) ? $"{ksf.PostTown} {ksf.PostCode}".A(AddressChunk.ChunkType.PostCode, formattingsettings) : null;
            var extras = !string.IsNullOrEmpty(ksf.Extras) ? ksf.Extras.A(AddressChunk.ChunkType.Extras, formattingsettings) : null;
            var cntry = !string.IsNullOrEmpty(ksf.Country) ? ksf.Country.A(AddressChunk.ChunkType.Country, formattingsettings) : null;
            // A sub-building with no building name or number is promoted to the building name
            // slot.
            if (sbName != null && bldgName == null && bldgNlo == null)
            {
                bldgName = sbName;
                sbName = null;
            }
            // A sub-building that passes Ucs and a number that passes Dgt are joined, number first
            // and with no separator, into a single building-name chunk. The chunk goes to the
            // sub-building slot when a building name exists, and to the name slot otherwise.
            if (sbName != null && sbName.Ucs() && bldgNlo != null && bldgNlo.Dgt())
            {
                var combinedbuilding = $"{bldgNlo.Cnt()}{sbName.Cnt()}".A(AddressChunk.ChunkType.BuildingName);
                sbName = null;
                bldgNlo = null;
                if(bldgName != null)
                {
                    sbName = combinedbuilding;
                }
                else
                {
                    bldgName = combinedbuilding;
                }
            }

            // A high number turns the low number into a range chunk "lo-hi"; the high chunk is
            // then cleared so it is not written again.
            if(bldgNhi != null)
            {
                bldgNlo = $"{bldgNlo.Cnt()}-{bldgNhi.Cnt()}".A(AddressChunk.ChunkType.BuildingNumber);
                bldgNhi = null;
            }
            var buildingFormat = ksf.DetermineBlock(bldgName, sbName, bldgNlo);

            var addressBlock = new AddressBlock();
            // Organisation, department, PO box and extras always come first, in this order; only
            // the PO box has no drop flag.
            if (ksd.DropOrg == false)
            {
                addressBlock.Add(build);
            }

            if (ksd.DropDepartment == false)
            {
                addressBlock.Add(dept);
            }

            addressBlock.Add(poBox);

            if (ksd.DropExtras == false)
            {
                addressBlock.Add(extras);
            }
            // a holds the building chunk that will lead the next thoroughfare or locality line,
            // and b2 a second chunk combined onto that same line.
            AddressChunk a = null, b2 = null;
            switch (buildingFormat)
            {
                case BuildingNameFormat.BuildingNumberOnly:
                    a = bldgNlo;
                    break;
                case BuildingNameFormat.BuildingNameOnly:
                    // A usable building name is held to prefix the street line; otherwise the null
                    // or empty name is added as it is.
                    if (bldgName != null && bldgName.NotNullOrEmptyString())
                    {
                        a = bldgName;
                    }
                    else
                    {
                        addressBlock.Add(bldgName);
                    }
                    break;
                case BuildingNameFormat.BldgThanBldgNu:
                    // In both branches the name takes its own line and the number is held for the
                    // street.
                    if (!ksf.OthereIsSANBeforeTheBuildingN())
                    {
                        addressBlock.Add(bldgName);
                        a = bldgNlo;
                    }
                    else
                    {
                        addressBlock.Add(bldgName);
                        a = bldgNlo;
                    }
                    break;
                case BuildingNameFormat.BldgNuThanBlgd:
                    // With a sub-building before the number, both are held so the number, the
                    // sub-building and the street share one line; otherwise the sub-building takes
                    // its own line.
                    if (ksf.OthereIsSANBeforeTheBuildingN())
                    {
                        a = bldgNlo;
                        b2 = sbName;
                    }
                    else
                    {
                        addressBlock.Add(sbName);
                        a = bldgNlo;
                    }
                    break;
                case BuildingNameFormat.FlatNumberOverBuildingName:
                    // A flat number is written with the building name combined onto its line, and
                    // nothing is held, so the street starts a fresh line.
                    if (sbName != null && sbName.NotNullOrEmptyString())
                    {
                        addressBlock.Add(sbName);
                        addressBlock.ToCombineWithNext(bldgName);
                    }
                    else if (bldgName != null && bldgName.NotNullOrEmptyString())
                    {
                        addressBlock.Add(sbName);
                        a = bldgName;
                    }
                    else
                    {
                        addressBlock.Add(sbName);
                        addressBlock.Add(bldgName);
                    }
                    break;
                case BuildingNameFormat.FlatNumberOverBuldingNumber:
                    if (sbName != null && sbName.NotNullOrEmptyString())
                    {
                        addressBlock.Add(sbName);
                        addressBlock.ToCombineWithNext(bldgName);
                        a = bldgNlo;
                    }
                    else
                    {
                        addressBlock.Add(sbName);
                        addressBlock.Add(bldgName);
                    }
                    // The number is held for the street line in every branch of this layout.
                    a = bldgNlo;
                    break;
            }


            // The first non-null of these entries receives the held building chunks; the later
            // ones are added as separate lines.
            FormatEntry(addressBlock, depTfare, ref a, ref b2);
            FormatEntry(addressBlock, tfare, ref a, ref b2);
            var addressLine5doneentry = false;
            // A dependent locality that passes the split-line test is written together with its
            // double-dependent locality even in top-only mode; the flag stops them being written a
            // second time below.
            if (!string.IsNullOrEmpty(dLocal?.Text))
            {
                if (UKHelper.ItIsSplitLineParrt(dLocal.Cnt()))
                {
                    FormatEntry(addressBlock, ddLocal, ref a, ref b2);
                    FormatEntry(addressBlock, dLocal, ref a, ref b2);
                    addressLine5doneentry = true;
                }
            }
            // Full output also adds the town, the optional county, the town-and-postcode line and
            // the optional country, then must fit the limits or the method throws
            // ArgumentException.
            if (!topOnly)
            {
                if (!addressLine5doneentry)
                {
                    FormatEntry(addressBlock, ddLocal, ref a, ref b2);
                    FormatEntry(addressBlock, dLocal, ref a, ref b2);
                }
                FormatEntry(addressBlock, pstTwn, ref a, ref b2);
                if (ksd.RemoveProviceNoise == false)
                {
                    addressBlock.Add(prvce);
                }
                addressBlock.Add(pstCde);
                if (ksd.RemoveMailingCountry == false)
                {
                    addressBlock.Add(cntry);
                }
                if (!FormatAddress(ref addressBlock))
                {
                    throw new ArgumentException("Format of address.. unlikely! Not even rated down to 45 chracters of 3 lines");
                }
            }
            else
            {
                // Top-only output ends here: the forced call adds any held building chunks even
                // when no street followed them.
                FormatEntry(addressBlock, null, ref a, ref b2, true);
            }

            return addressBlock.ToString();
        }
        /// <summary>
        /// Returns at once if the block already fits. Otherwise it removes chunk types in a fixed
        /// order (country, county, double-dependent locality, dependent locality, department,
        /// organisation, extras), each only when its Allow flag is set. The limits are rechecked
        /// only after a removal that reported success.
        /// </summary>
        private bool FormatAddress(ref AddressBlock a)
        {
            int SourceLength = a.JoinedLength();
            int desiredLineLength = ksd.LineLength;

            if (SourceLength <= desiredLineLength && a.TotatingLines() <= ksd.Lines)
            {
                return true;
            }

            bool i = false;
            if (ksd.AllowCountryDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.Country);//Country first
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }
            if (ksd.AllowCountyDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.County);//Then county
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }
            if (ksd.AllowLocailtyDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.DDLocality);//dd then d
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
                i = a.RemoveAll(AddressChunk.ChunkType.DLocality);//dd then d
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }

            if (ksd.AllowDeptDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.Dept);//Then dept
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }
            if (ksd.AllowCompanyDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.Org);//Then org
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }
            if (ksd.AllowExtrasDrop)
            {
                i = a.RemoveAll(AddressChunk.ChunkType.Extras);
                if (i && a.JoinedLength() <= ksd.LineLength && !(a.TotatingLines() > ksd.Lines))
                {
                    return true;
                }
            }

            // The loop only tests line count, so a block within ksd.Lines but still over
            // ksd.LineLength returns true here. Otherwise the result is whatever the last attempt
            // to re-space the lines reported.
            bool h = true;
            while (a.TotatingLines() > ksd.Lines && h)
            {
                h = a.TryToUseSpacesIfNeeded(ksd.Lines, ksd.LineLength, true);
            }

            return h;
        }
        /// <summary>
        /// When e exists, a held chunk b becomes a new line with c and then e combined onto it, and
        /// both held references are cleared so later entries get lines of their own. Without a held
        /// chunk, e is added alone. forcenofilter runs this path even when e or b is null.
        /// </summary>
        private void FormatEntry(AddressBlock a, AddressChunk e, ref AddressChunk b, ref AddressChunk c, bool forcenofilter = false)
        {
            if (e != null | forcenofilter)
            {
                if (b != null | forcenofilter)
                {
                    a.Add(b);
                    a.ToCombineWithNext(c);
                    a.ToCombineWithNext(e);
                    b = null;
                    c = null;
                }
                else
                {
                    a.Add(e);
                }
            }
        }

        /// <summary>
        /// Always forces a new line; the builder made here is discarded after the call.
        /// </summary>
        protected void AddLineToFormattedAddress(string str)
        {
            this.AddLineToFormattedAddress(new StringBuilder(str), true);
        }

        protected void AddLineToFormattedAddress(StringBuilder thisLine)
        {
            this.AddLineToFormattedAddress(thisLine, false);
        }

        protected void AddLineToFormattedAddress(StringBuilder thisLine, bool forceNewline)
        {
            // Trims the line with a payload string before testing whether anything is left.
            UKHelper.TrimLine(ref thisLine, PayloadLoader.GetString(41789));
            if (thisLine.Length > 0)
            {
                // Joining is allowed only while ksg has fewer than 3 lines. With 3 lines already
                // stored, even a joinable line is written out. A joined line keeps its text plus a
                // trailing space in the builder for the next append.
                bool appendASpace = ksg.Count < 3 && UKHelper.IsJoinable(thisLine) && !forceNewline;
                if (appendASpace)
                {
                    thisLine.Append(' ');
                }
                else
                {
                    // The proper-cased copy only decides whether the line is kept; the text stored
                    // is the trimmed line unchanged, and the builder is then emptied for reuse.
                    string str = UKHelper.UKProper(thisLine.ToString(), UKHelper.ProperCaseWords, null);
                    if (str.Length > 0)
                    {
                        ksg.Add(thisLine.ToString());
                    }
                    thisLine.Remove(0, thisLine.Length);
                }
            }
        }
    }
}
