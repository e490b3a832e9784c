/*
 * Breaks a full UK address into parsed address elements, one field at a time. FindDBMatches resets
 * the shared rule status fields and then passes each address field, with its element kind and code
 * characters, to WriteElementText. WriteText splits one field's text into a word chain, runs
 * dictionary lookups chosen by the element kind, and appends one Element per word to the
 * AddressElements list for that kind. ApplyDictionaries walks a word chain against an ordered rule
 * list, attaches the words a successful rule consumes to the word where it began, and gathers runs
 * of unmatched words under the run's first word. ElementGroup and ElementPair are small holders
 * for grouped elements and per-element limits.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        /// <summary>
        /// Fields are written in a fixed order, from organisation down to postcode, each tagged
        /// with one code character; empty fields still make the call, and any handling of them is
        /// left to WriteElementText.
        /// </summary>
        public void FindDBMatches(IFullAddress address)
        {
            // Records only whether a concatenation type is present; its value is not examined
            // here.
            concatIndicator = address.ConcatenationType != null;
            // Both rule statuses are set before any field is written, so the element writes below
            // run with the PAF status in place.
            m_topRuleStatus = TopRuleStatuses.PAF;
            m_bottomRuleStatus = BottomRuleStatuses.PAF;
            WriteElementText(address.OrganisationName, UKCountry.UKElement.Company, 'A', ' ');
            WriteElementText(address.DepartmentName, UKCountry.UKElement.Department, 'G', ' ');
            WriteElementText(address.BuildingNumber, UKCountry.UKElement.House, 'H', ' ');
            WriteElementText(address.BuildingName, UKCountry.UKElement.Building, 'B', ' ');
            // Only the sub-building field passes a numeric code other than a space ('F'), so
            // numeric parts of a flat name can be told apart from its other words.
            WriteElementText(address.SubBuildingName, UKCountry.UKElement.Flat, 'f', 'F');
            WriteElementText(address.Throughfare, UKCountry.UKElement.TFare, 'T', ' ');
            // Dependant thoroughfare and its descriptor share the main fields' elements and differ
            // only in the lower-case code ('t', 'q').
            WriteElementText(address.DependantThroughfare, UKCountry.UKElement.TFare, 't', ' ');
            WriteElementText(address.ThroughfareDescriptor, UKCountry.UKElement.QualTFare, 'Q', ' ');
            WriteElementText(address.DependantThroughfareDescriptor, UKCountry.UKElement.QualTFare, 'q', ' ');
            WriteElementText(address.POBoxNumber, UKCountry.UKElement.POBox, 'P', ' ');
            // All three locality levels use the same code 'M' and are distinguished only by their
            // element kind.
            WriteElementText(address.DoubleDependantLocality, UKCountry.UKElement.DDLocality, 'M', ' ');
            WriteElementText(address.DependantLocality, UKCountry.UKElement.DLocality, 'M', ' ');
            WriteElementText(address.PostTown, UKCountry.UKElement.Town, 'M', ' ');
            WriteElementText(address.PostCode, UKCountry.UKElement.ZIP, 'Z', ' ');
        }

        /// <summary>
        /// Requires wd1 to be non-null on entry, since the loop reads wd1.Next even when rules is
        /// empty. wd1 and LUIndex are passed on by ref to AddWordStatusToSB, which may move wd1
        /// forward past several words.
        /// </summary>
        private void ApplyDictionaries(ref Word wd1, ref StringBuilder LUIndex, params DictionaryRule[] rules)
        {
            bool isExisting = false;
            int end = rules.Length;
            // Holds the first word of the current run of unmatched words, or null when no run is
            // open.
            Word itemData = null;
            do
            {
                // The match result is not stored. The loop only stops at the first rule that
                // reports a match, so later dictionaries are not tried for that word.
                for (int meaningOffset = 0; meaningOffset < end; meaningOffset++)
                {
                    if (rules[meaningOffset].Dictionary.DictionaryType == DictionaryType.UKNumericFormats)
                    {
                        if (Match.Numerics(wd1) > 0)
                            break;
                    }
                    else if (rules[meaningOffset].Dictionary.DictionaryType == DictionaryType.UKZIPFormatsDictionary)
                    {
                        if (Match.Zip(wd1))
                            break;
                    }
                    else if (TokenExtractor.MarkMatches(wd1, rules[meaningOffset].Dictionary, null, Base.Functions.DoNothing, true) > 0)
                    {
                        break;
                    }
                }

                // Keeps the word where this step began, because the AddWordStatusToSB call below
                // may move wd1 on.
                Word temp = wd1;
                // The first rule whose lookup succeeds wins, so the order of rules sets priority. A
                // word matching several dictionaries gets the earliest rule's separator.
                for (int meaningOffset = 0; meaningOffset < end; meaningOffset++)
                {
                    // Example: if the call moves wd1 from word A to its next word B, the walk adds
                    // A.Next (B) and then stops, so A gets children [B]. If wd1 did not move, A
                    // gets no children.
                    if (AddWordStatusToSB(ref wd1, ref LUIndex, rules[meaningOffset].DictionaryKind))
                    {
                        temp.RuleTypeCode = rules[meaningOffset].Separator;
                        temp.ChildWords = new List<Word>();
                        itemData = temp;
                        // Compared as objects: the loop stops at the very word wd1 reached, not at an
                        // earlier word with the same text (Word's == compares text).
                        while (itemData != null && itemData != (object)wd1)
                        {
                            temp.ChildWords.Add(itemData.Next);
                            itemData = itemData.Next;
                        }
                        // An empty list is turned back into null, so a null ChildWords means "no
                        // children".
                        if (temp.ChildWords.Count == 0)
                        {
                            temp.ChildWords = null;
                        }
                        // A successful rule closes any open run of unmatched words, so the next
                        // unmatched word starts a new run.
                        itemData = null;
                        break;
                    }

                    // This point is reached only after the last rule has also failed for this
                    // word.
                    if (meaningOffset == end - 1)
                    {
                        wd1.PatternTypeCode = '?';
                        // Consecutive unmatched words gather under the first one. For "X Y" with
                        // neither matching, X becomes the run head and Y is added to X.ChildWords,
                        // and both are marked '?'.
                        isExisting = itemData == null;
                        if (isExisting)
                        {
                            itemData = wd1;
                        }
                        else
                        {
                            if (itemData.ChildWords == null)
                            {
                                itemData.ChildWords = new List<Word>();
                            }
                            itemData.ChildWords.Add(wd1);
                        }
                    }
                }

                wd1 = wd1.Next;
            }
            while (wd1 != null);
        }

        /// <summary>
        /// Turns a missing value into null rather than an empty string, then hands it to
        /// WriteElementText.
        /// </summary>
        private void WriteNumber(Nullable<int> value, UKElement element, char code, char numericCode = ' ')
        {
            this.WriteElementText(value.HasValue ? value.ToString() : null, element, code, numericCode);
        }

        private void WriteText(string value, UKCountry.UKElement element, char code, char numericCode = ' ')
        {
            // Null or empty text adds no elements to AddressElements.
            if (string.IsNullOrEmpty(value))
                return;

            StringBuilder LUIndex = new StringBuilder();
            DictionaryType dictionaryType;
            Sentence s = new Sentence(value, SydaVan.Core.Burst.Address.Resources.Split, SydaVan.Core.Burst.Address.Resources.SplitKeep, SydaVan.Core.Burst.Address.Resources.SplitAttached);
            Word wd1 = s.FirstWord;

            // The rule list and its order depend on the element. The dictionaryType chosen here is
            // applied to every word of the field below, even when a word was matched by a
            // different rule in the list.
            switch (element)
            {
                case UKCountry.UKElement.Flat:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKBlockDictionary, DictionaryType.UKBlockInfomation, code), new DictionaryRule(Resources.UKFlatDictionary, DictionaryType.UKFlatInfomation, code), new DictionaryRule(Resources.UKNumericFormats, DictionaryType.UKNumericFormats, numericCode) });
                    dictionaryType = DictionaryType.UKFlatInfomation;
                    break;
                case UKCountry.UKElement.Company:
                    dictionaryType = DictionaryType.UKCompanyInfomation;
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKCompanyDictionary, DictionaryType.UKCompanyInfomation, code), new DictionaryRule(Resources.UKCompanyKnownDictionary, DictionaryType.UKCompanyKnown, code) });
                    break;
                case UKCountry.UKElement.Department:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKDepartmentDictionary, DictionaryType.UKDepartmentInfomation, code) });
                    dictionaryType = DictionaryType.UKDepartmentInfomation;
                    break;
                case UKCountry.UKElement.House:
                    // A house field is tried against building words first, then house numbers,
                    // then numeric formats, but its elements are still typed as building
                    // information.
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKBuildingDictionary, DictionaryType.UKBuildingInfomation, code), new DictionaryRule(Resources.UKHouseNumberDictionary, DictionaryType.UKHouseNumberInfomation, code), new DictionaryRule(Resources.UKNumericFormats, DictionaryType.UKNumericFormats, numericCode) });
                    dictionaryType = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.Building:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKBuildingDictionary, DictionaryType.UKBuildingInfomation, code), new DictionaryRule(Resources.UKNumericFormats, DictionaryType.UKNumericFormats, numericCode) });
                    dictionaryType = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.TFare:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKTFareKnownDictionary, DictionaryType.UKTFareKnownDictionary, code), new DictionaryRule(Resources.UKTFareLeftDictionary, DictionaryType.UKTFareLeftDictionary, code), new DictionaryRule(Resources.UKTFareRightDictionary, DictionaryType.UKTFareRightDictionary, code) });
                    dictionaryType = DictionaryType.UKTFareKnownDictionary;
                    break;
                case UKCountry.UKElement.DDLocality:
                case UKCountry.UKElement.DLocality:
                case UKCountry.UKElement.Town:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKTownDictionary, DictionaryType.UKTown, code) });
                    dictionaryType = DictionaryType.UKTown;
                    break;
                case UKCountry.UKElement.ZIP:
                    LookUpDictionaries(ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(Resources.UKZIPFormatsDictionary, DictionaryType.UKZIPFormatsDictionary, code) });
                    dictionaryType = DictionaryType.UKZIPFormatsDictionary;
                    break;
                // Element kinds not listed only run a numeric-format check, and their words are
                // typed as numeric formats.
                default:
                    Match.Numerics(wd1);
                    dictionaryType = DictionaryType.UKNumericFormats;
                    break;
            }

            // The lookup may have moved wd1 by ref, so the loop starts again from the sentence's
            // first word.
            wd1 = s.FirstWord;
            // Only the first word gets the element's code. Later words keep whatever RuleTypeCode
            // the lookup set.
            wd1.RuleTypeCode = code;
            do
            {
                Element elm = wd1.CreateElement(dictionaryType, (int)element, null);
                AddressElements[(int)element].Add(elm);
                // Stored relative to the sentence's type offset. For example, a type value of 12
                // with an offset of 10 stores 2.
                wd1.m_RuleAllocatedActiveMatchSet = (int)dictionaryType - wd1.Sentence.TypeOffset;
                SkipPatternSet(ref wd1, false);
                // SkipPatternSet and NextWord move wd1 on, and the loop ends when NextWord returns
                // null.
                wd1 = NextWord(wd1, true);
            }
            while (wd1 != null);
        }

        /// <summary>
        /// Pairs a source element with the elements grouped under it. The list is created empty in
        /// the constructor, so it is never null after construction.
        /// </summary>
        internal class ElementGroup
        {
            public Element Source;
            public List<Element> Elements;

            public ElementGroup(Element source)
            {
                Source = source;
                Elements = new List<Element>();
            }
        }

        public partial struct ElementPair
        {
            public UKElement Main;
            public UKSubElement Sub;
            public int MaxQty;

            /// <summary>
            /// Defaults are Sub Undefined and no effective limit (int.MaxValue). Element kinds
            /// without a case keep both defaults.
            /// </summary>
            public ElementPair(UKElement main)
            {
                MaxQty = int.MaxValue;
                Main = main;
                Sub = UKSubElement.Undefined;
                switch (main)
                {
                    // PO box, block, floor and house are capped at one occurrence each.
                    case UKElement.POBox:
                        Sub = UKSubElement.POBoxIdentifier;
                        MaxQty = 1;
                        break;
                    case UKElement.Block:
                        Sub = UKSubElement.BlockIdentifier;
                        MaxQty = 1;
                        break;
                    case UKElement.Floor:
                        Sub = UKSubElement.FloorIdentifier;
                        MaxQty = 1;
                        break;
                    case UKElement.House:
                        Sub = UKSubElement.HouseIdentifier;
                        MaxQty = 1;
                        break;
                    // Building, thoroughfare, qualified thoroughfare and industrial estate get an
                    // identifier sub-element but keep the unlimited quantity.
                    case UKElement.Building:
                        Sub = UKSubElement.BuildingIdentifier;
                        break;
                    case UKElement.TFare:
                        Sub = UKSubElement.TFareIdentifier;
                        break;
                    case UKElement.QualTFare:
                        Sub = UKSubElement.QualTFareIdentifier;
                        break;
                    case UKElement.IndEstate:
                        Sub = UKSubElement.IndEstateIdentifier;
                        break;
                }
            }
        }
    }
}
