/*
 * Exposes the parts of a parsed UK address as read-only strings, each computed on first read by a
 * determination call under the current casing and then kept in its own CachedText slot. The static
 * FormatElement turns one extracted Element into the text for a requested UKElement. It picks a
 * branch by the element's code character and, for compound numbers, returns one half of a split.
 * AppendElement records an extracted element in the address lists and moves the word cursor on.
 * GetPostcode builds a comparable postcode key and remembers the last one it built.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Words;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.PAF.Data;
using SydaVan.Core.PAF.Address;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        #region Address Properties

        /// <summary>
        /// Returns the concatIndicator field as it stands; nothing in these members sets it.
        /// </summary>
        public bool ConcatIndicator
        {
            get
            {
                return concatIndicator;
            }
        }
        public string JobTitle
        {
            get
            {
                // A null slot means not yet computed. If the determination itself returns null,
                // the call is repeated on every read. Otherwise the value computed under the
                // casing in force at first read is returned until the slot is set back to null.
                // Every property below follows this pattern with its own slot.
                if (CachedText01 == null)
                {                    
                    CachedText01 = DetermmineDeterminationElement(UKElement.JobTitle, casing, true, -1, false);                    
                }
                return CachedText01;
            }
        }
        public string Department
        {
            get
            {
                if (CachedText02 == null)
                {                   
                    CachedText02 = DetermmineDeterminationElement(UKElement.Department, casing, true, -1, false);                    
                }
                return CachedText02;
            }
        }
        public string Company
        {
            get
            {
                if (CachedText03 == null)
                {                   
                    CachedText03 = DetermmineDeterminationElement(UKElement.Company, casing, true, -1, false);                    
                }
                return CachedText03;
            }
        }

        public string POBox
        {
            get
            {
                if (CachedText04 == null)
                {                   
                    // Unlike job title, department and company, the PO box passes false as the
                    // third argument, the same flag value the Derived variants use.
                    CachedText04 = DetermmineDeterminationElement(UKElement.POBox, casing, false, -1, false);                    
                }
                return CachedText04;
            }
        }
        /// <summary>
        /// Block and BlockDerived query the same UKElement.Block and differ only in the third
        /// argument (true here, false there). They are therefore cached in separate slots and can
        /// hold different text.
        /// </summary>
        public string Block
        {
            get
            {
                if (CachedText05 == null)
                {                    
                    CachedText05 = DetermmineDeterminationElement(UKElement.Block, casing, true, -1, false);                    
                }
                return CachedText05;
            }
        }
        public string BlockDerived
        {
            get
            {
                if (CachedText07 == null)
                {                   
                    CachedText07 = DetermmineDeterminationElement(UKElement.Block, casing, false, -1, false);                    
                }
                return CachedText07;
            }
        }
        /// <summary>
        /// Identifiers come from the sub-element lookup, which takes only the sub-element and the
        /// casing. Slot numbers are not in declaration order (BlockIdentifier uses 06, BlockDerived
        /// 07), so a new property must pick a slot that no other property uses.
        /// </summary>
        public string BlockIdentifier
        {
            get
            {
                if (CachedText06 == null)
                {                    
                    CachedText06 = DetermmineSubDeterminationElement(UKSubElement.BlockIdentifier, casing);                    
                }
                return CachedText06;
            }
        }

        public string Flat
        {
            get
            {
                if (CachedText08 == null)
                {                   
                    CachedText08 = DetermmineDeterminationElement(UKElement.Flat, casing, true, -1, false);                    
                }
                return CachedText08;
            }
        }
        public string FlatDerived
        {
            get
            {
                if (CachedText10 == null)
                {                   
                    // FlatDerived is the only property here that passes 0 rather than -1 as the
                    // fourth argument.
                    CachedText10 = DetermmineDeterminationElement(UKElement.Flat, casing, false, 0, false);                    
                }
                return CachedText10;
            }
        }
        public string FlatIdentifier
        {
            get
            {
                if (CachedText09 == null)
                {                    
                    CachedText09 = DetermmineSubDeterminationElement(UKSubElement.FlatIdentifier, casing);                    
                }
                return CachedText09;
            }
        }
        public string Floor
        {
            get
            {
                if (CachedText11 == null)
                {                    
                    CachedText11 = DetermmineDeterminationElement(UKElement.Floor, casing, true, -1, false);                    
                }
                return CachedText11;
            }
        }
        /// <summary>
        /// BuildingNumber reads UKElement.House, the element that FormatElement fills from 'H'
        /// codes and from the first half of '~' and '!' ranges.
        /// </summary>
        public string BuildingNumber
        {
            get
            {
                if (CachedText13 == null)
                {                    
                    CachedText13 = DetermmineDeterminationElement(UKElement.House, casing, true, -1, false);                    
                }
                return CachedText13;
            }
        }
        /// <summary>
        /// HouseRange reads UKElement.HouseRange, which FormatElement fills only from the second
        /// half of a '~' or '!' number and leaves empty for every other code.
        /// </summary>
        public string HouseRange
        {
            get
            {
                if (CachedText14 == null)
                {                    
                    CachedText14 = DetermmineDeterminationElement(UKElement.HouseRange, casing, true, -1, false);                    
                }
                return CachedText14;
            }
        }
        public string QualifyingHouse
        {
            get
            {
                if (CachedText15 == null)
                {                    
                    CachedText15 = DetermmineDeterminationElement(UKElement.QualifyingHouse, casing, true, -1, false);                    
                }
                return CachedText15;
            }
        }
        public string Building
        {
            get
            {
                if (CachedText16 == null)
                {                    
                    CachedText16 = DetermmineDeterminationElement(UKElement.Building, casing, true, -1, false);                    
                }
                return CachedText16;
            }
        }
        public string BuildingDerived
        {
            get
            {
                if (CachedText17 == null)
                {                    
                    CachedText17 = DetermmineDeterminationElement(UKElement.Building, casing, false, -1, false);                    
                }
                return CachedText17;
            }
        }
        public string BuildingIdentifier
        {
            get
            {
                if (CachedText18 == null)
                {                    
                    CachedText18 = DetermmineSubDeterminationElement(UKSubElement.BuildingIdentifier, casing);                    
                }
                return CachedText18;
            }
        }
        
        /// <summary>
        /// The thoroughfare, dependant thoroughfare and estate pairs follow the Block convention.
        /// The Whole value passes true, the other passes false, and each has its own slot.
        /// </summary>
        public string ThroughfareWhole
        {
            get
            {
                if (CachedText19 == null)
                {                    
                    CachedText19 = DetermmineDeterminationElement(UKElement.TFare, casing, true, -1, false);                    
                }
                return CachedText19;
            }
        }
        public string Throughfare
        {
            get
            {
                if (CachedText20 == null)
                {                
                    CachedText20 = DetermmineDeterminationElement(UKElement.TFare, casing, false, -1, false);                    
                }
                return CachedText20;
            }
        }
        public string ThroughfareDescriptor
        {
            get
            {
                if (CachedText21 == null)
                {                   
                    // Descriptors come from the sub-element lookup for TFareIdentifier, separately
                    // from the two thoroughfare texts above.
                    CachedText21 = DetermmineSubDeterminationElement(UKSubElement.TFareIdentifier, casing);                    
                }
                return CachedText21;
            }
        }
        public string DependantThroughfareWhole
        {
            get
            {
                if (CachedText22 == null)
                {                   
                    CachedText22 = DetermmineDeterminationElement(UKElement.QualTFare, casing, true, -1, false);                    
                }
                return CachedText22;
            }
        }
        public string DependantThroughfare
        {
            get
            {
                if (CachedText23 == null)
                {                    
                    CachedText23 = DetermmineDeterminationElement(UKElement.QualTFare, casing, false, -1, false);                    
                }
                return CachedText23;
            }
        }
        public string DependantThroughfareDescriptor
        {
            get
            {
                if (CachedText24 == null)
                {                    
                    CachedText24 = DetermmineSubDeterminationElement(UKSubElement.QualTFareIdentifier, casing);                    
                }
                return CachedText24;
            }
        }
        public string EstateWhole
        {
            get
            {
                if (CachedText25 == null)
                {                    
                    CachedText25 = DetermmineDeterminationElement(UKElement.Estate, casing, true, -1, false);                    
                }
                return CachedText25;
            }
        }
        public string EstateDerived
        {
            get
            {
                if (CachedText26 == null)
                {                    
                    CachedText26 = DetermmineDeterminationElement(UKElement.Estate, casing, false, -1, false);                    
                }
                return CachedText26;
            }
        }
        #endregion

        /// <summary>
        /// Returns the text of e as it should appear for the requested UKElement, branching on
        /// e.Code. st supplies the casing for numeric and simple formatting. ae, when given, holds
        /// the per-element lists indexed by UKElement, and only the '%' branch reads it.
        /// ensureMinimal makes the number branches return the whole formatted number without
        /// splitting.
        /// </summary>
        internal static string FormatElement(Element e, UKElement element, Styling st, List<Element>[] ae = null, bool ensureMinimal = false)
        {
            char c = e.Code;
            string[] parts;
            switch (c)
            {
                case 'Z':
                case 'z':
                    // Postcode text is trimmed of spaces at both ends before any split, so leading
                    // or trailing spaces add no empty parts.
                    var blldz = e.ExtractWord.Text.Trim(' ');
                    switch (element)
                    {
                        // ZIP returns the whole trimmed postcode; any UKElement not listed in this
                        // inner switch gets the same whole value.
                        case UKElement.ZIP:
                            break;
                        case UKElement.ZIP_Part1:
                            // A null separator array splits on whitespace: "AB1 2CD" gives
                            // ["AB1","2CD"], so Part1 is "AB1".
                            parts = blldz.Split((char[])null);
                            if (parts.Length > 0)
                            {
                                blldz = parts[0];
                            }
                            else
                            {
                                return null;
                            }
                            break;
                        case UKElement.ZIP_Part2:
                            // Empty entries are dropped so that repeated spaces do not shift the
                            // index, and "AB1  2CD" still yields "2CD". A postcode with no space,
                            // such as "AB12CD", has one part and gives null.
                            parts = blldz.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                            if (parts.Length > 1)
                            {
                                blldz = parts[1];
                            }
                            else
                            {
                                return null;
                            }
                            break;
                    }
                    return blldz;
                    
                case 'H':
                    // A plain house number is formatted with the UK numeric format table. It maps
                    // only to UKElement.House; every other element gets an empty string.
                    var nfrm = e.ExtractWord.ToNumericFormat(DictionaryType.UKNumericFormats, st);
                                        
                    if (ensureMinimal)
                        return nfrm;

                    var cd = e.Code;

                    if(cd == '~')
                        goto case '~';

                    if (element == UKElement.House)
                        return nfrm;
                    else
                        return "";
                case '~':
                    nfrm = e.ExtractWord.ToNumericFormat(DictionaryType.UKNumericFormats, st);

                    if (ensureMinimal)
                        return nfrm;

                    // For a hyphenated range, "12-14" splits to ["12","14"], so House gets "12"
                    // and HouseRange gets "14", each passed through Num. Without a hyphen,
                    // HouseRange gets an empty string while House gets the whole value.
                    parts = nfrm.Split('-');

                    if (element == UKElement.HouseRange && parts.Length > 1)
                        return parts[1].Num();
                    else if (element == UKElement.House)
                        return parts[0].Num();
                    else
                        return "";
                case '%':
                    nfrm = e.ExtractWord.ToNumericFormat(DictionaryType.UKNumericFormats, st);

                    // With no element lists, or at most one Building element recorded, the number
                    // is split in two with Split(null, null). Flat takes the second part and every
                    // element other than HouseRange takes the first. ae must be long enough to
                    // index UKElement.Building.
                    if (ae == null || !(ae[(int)UKElement.Building].Count > 1))
                    {
                        if (ensureMinimal)
                            return nfrm;
                        var np = nfrm.Split(null, null);
                        if (element == UKElement.Flat)
                            return np[1];
                        else if (element != UKElement.HouseRange)
                            return np[0];
                        else
                            return "";
                    }
                    else
                    {
                        // With more than one Building element recorded, the number is not split
                        // and is returned whole for every element except HouseRange.
                        if (element != UKElement.HouseRange)
                            return nfrm;                        
                        else
                            return "";
                    }
                    
                case '!':
                    nfrm = e.ExtractWord.ToNumericFormat(DictionaryType.UKNumericFormats, st);

                    if (ensureMinimal)
                        return nfrm;

                    // Works like the '~' case, but the halves are separated by '/': "3/5" gives
                    // House "3" and HouseRange "5".
                    parts = nfrm.Split('/');

                    if (element == UKElement.HouseRange && parts.Length > 1)
                        return parts[1].Num();
                    else if (element == UKElement.House)
                        return parts[0].Num();
                    else
                        return "";
                case '+':
                    nfrm = e.ExtractWord.ToNumericFormat(DictionaryType.UKNumericFormats, st);

                    if (ensureMinimal)
                        return nfrm;

                    // TFare takes the second part, run through ReplaceWithNumber only under
                    // CleansedNatural casing. HouseRange gets an empty string and any other
                    // element takes the first part.
                    parts = nfrm.Split(null, null);

                    if(element == UKElement.TFare)
                    {
                        return st.Casing == Styling.CasingType.CleansedNatural ? parts[1].ReplaceWithNumber() : parts[1];
                    }
                    else if (element != UKElement.HouseRange)
                        return parts[0];
                    else
                        return "";

                default:
                    // Any other code is treated as plain text and formatted with ToSimpleElement
                    // under the given styling.
                    return e.ExtractWord.Text.ToSimpleElement(st, false);
            }
        }

        /// <summary>
        /// Extracts an element for slot t from the word that last points at and hands it back
        /// through d. Extraction must run before the cursor moves, because it reads that word and
        /// the supplied nextElement. When last is non-null, lastMatch is set to the consumed word
        /// and last is then advanced, so the caller holds both the consumed word and the next one.
        /// </summary>
        void AppendElement(UKElement t, DictionaryType type, ref Element d, Element nextElement, ref Word last, ref Word lastMatch)
        {
            d = ExtractElement(last, type, (int)t, nextElement);
            m_completeAddress.Add(d);

            // Towns go only into the complete address list, never into Tokenised.
            if (t != UKElement.Town)
                Tokenised[(int)t].Add(d);

            if (last != null)
            {
                lastMatch = last;
                AdvanceWord(ref last, false);
            }
        }

        /// <summary>
        /// Keeps a one-entry memo. If the same element (compared with ==) is requested again under
        /// the same casing, the stored result is returned without recomputing.
        /// </summary>
        string GetPostcode(Element e)
        { 
            string result = null, pc = null, pct = null;

            if (e == m_lastPCodeElement && casing == m_lastPCodeStyle)
            {
                result = m_lastCodeResult;
            }
            else
            {
                // The key fields are written before the value is built, so the next call compares
                // against this element and casing.
                m_lastPCodeStyle = casing;
                m_lastPCodeElement = e;

                // The result is the comparable form of the word text, followed by the
                // country-specific value when CountryInfo is set or by an empty string when it is
                // not. CountryInfo must be a CountrySpecificInfomationItem, or the cast throws.
                pct = e.ExtractWord.Text.ToComparable();
                pc = "";

                if (e.CountryInfo != null)
                    pc = ((CountrySpecificInfomationItem)e.CountryInfo).Value;

                m_lastCodeResult = pct + pc;
                result = m_lastCodeResult;
            }

            return result;
        }
    }
}
