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
        /// Both rule statuses are set to PAF before any element is written, so every element below
        /// is recorded as coming from the matched database record rather than from free-text
        /// parsing.
        /// </summary>
        public void FindDBMatches(IFullAddress address)
        {
            concatIndicator = qu.rbw(address) != null;
            m_topRuleStatus = TopRuleStatuses.PAF;
            m_bottomRuleStatus = BottomRuleStatuses.PAF;
            AddressElementWriter.trz(this, rb.rck(address), UKCountry.UKElement.Company, 'A', ' ');
            AddressElementWriter.trz(this, ra.rci(address), UKCountry.UKElement.Department, 'G', ' ');
            AddressElementWriter.trz(this, rf.rcq(address), UKCountry.UKElement.House, 'H', ' ');
            AddressElementWriter.trz(this, rg.rcs(address), UKCountry.UKElement.Building, 'B', ' ');
            // Flat is the only call here that passes 'F' as the numeric code. Numeric flat words
            // are therefore coded 'F' instead of a blank.
            AddressElementWriter.trz(this, re.rco(address), UKCountry.UKElement.Flat, 'f', 'F');
            // Thoroughfare is written twice, with 'T' and then 't', so both values land in the
            // same TFare element list under different codes. Swapping the two calls changes the
            // order of the entries in that list.
            AddressElementWriter.trz(this, rh.rcu(address), UKCountry.UKElement.TFare, 'T', ' ');
            AddressElementWriter.trz(this, ri.rcw(address), UKCountry.UKElement.TFare, 't', ' ');
            // Qualified thoroughfare follows the same two-call pattern, with 'Q' and then 'q'.
            AddressElementWriter.trz(this, rj.rcy(address), UKCountry.UKElement.QualTFare, 'Q', ' ');
            AddressElementWriter.trz(this, rk.rda(address), UKCountry.UKElement.QualTFare, 'q', ' ');
            AddressElementWriter.trz(this, rc.rcm(address), UKCountry.UKElement.POBox, 'P', ' ');
            // The three locality levels and the town all share code 'M'. Only the element slot
            // tells them apart.
            AddressElementWriter.trz(this, rl.rdc(address), UKCountry.UKElement.DDLocality, 'M', ' ');
            AddressElementWriter.trz(this, rm.rde(address), UKCountry.UKElement.DLocality, 'M', ' ');
            AddressElementWriter.trz(this, rn.rdg(address), UKCountry.UKElement.Town, 'M', ' ');
            AddressElementWriter.trz(this, azc.cysalin(address), UKCountry.UKElement.ZIP, 'Z', ' ');
        }

        /// <summary>
        /// Walks every word from wd1 to the end of the sentence. wd1 must not be null on entry,
        /// because the do-while body runs before any null check.
        /// </summary>
        private void ApplyDictionaries(ref Word wd1, ref StringBuilder LUIndex, params DictionaryRule[] dck)
        {
            bool isExisting = false;
            int end = dck.Length;
            Word itemData = null;
            do
            {
                for (int meaningOffset = 0; meaningOffset < end; meaningOffset++)
                {
                    if (dck[meaningOffset].Dictionary.DictionaryType == DictionaryType.UKNumericFormats)
                    {
                        if (WordIdsTester.tje(wd1) > 0)
                            break;
                    }
                    else if (dck[meaningOffset].Dictionary.DictionaryType == DictionaryType.UKZIPFormatsDictionary)
                    {
                        if (avy.tls(wd1))
                            break;
                    }
                    else if (ava.tjw(WordTextAccessor.tdw(wd1), wd1, dck[meaningOffset].Dictionary) > 0)
                    {
                        break;
                    }
                }

                Word temp = wd1;
                // The first rule whose lookup succeeds wins, so the order of dck sets priority. A
                // word matching several dictionaries gets the earliest rule's separator.
                for (int meaningOffset = 0; meaningOffset < end; meaningOffset++)
                {
                    // A successful lookup can advance wd1 through the ref parameter. The words it
                    // skipped become children of the starting word, collected in the loop below.
                    if (DictionaryMatcher.tmi(this, ref wd1, ref LUIndex, dck[meaningOffset].DictionaryKind))
                    {
                        temp.RuleTypeCode = dck[meaningOffset].Separator;
                        temp.ChildWords = ash.tei();
                        itemData = temp;
                        while (WordChecker.sdf(itemData, null) && WordChecker.sdf(itemData, wd1))
                        {
                            asj.ten(temp.ChildWords, SentenceNextAccessor.szs(itemData));
                            itemData = SentenceNextAccessor.szs(itemData);
                        }
                        // A match that consumed only its own word leaves the list empty. That list
                        // is dropped so ChildWords stays null instead of empty.
                        if (atm.tgt(temp.ChildWords) == 0)
                        {
                            temp.ChildWords = null;
                        }
                        // Clearing itemData after a match ensures that unmatched words appear
                        // later start a new group. They are never appended to an earlier run.
                        itemData = null;
                        break;
                    }

                    // This branch is reached only when no rule matched this word, because a match
                    // breaks out before the last index is checked.
                    if (meaningOffset == end - 1)
                    {
                        wd1.PatternTypeCode = '?';
                        isExisting = WordComparer.sop(itemData, null);
                        // In a run of unmatched '?' words, the first word becomes the group head.
                        // Each following unmatched word is appended to the head's children.
                        if (isExisting)
                        {
                            itemData = wd1;
                        }
                        else
                        {
                            if (itemData.ChildWords == null)
                            {
                                itemData.ChildWords = ash.tei();
                            }
                            asj.ten(asi.tek(itemData), wd1);
                        }
                    }
                }

                wd1 = SentenceNextAccessor.szs(wd1);
            }
            while (WordChecker.sdf(wd1, null));
        }

        private void WriteNumber(Nullable<int> value, UKElement element, char code, char numericCode = ' ')
        {
            UKCountry kcc = this;
            // A missing value is passed on as null rather than as an empty string.
            AddressElementWriter.trz(kcc, NullableHasValue.tsd(ref value) ? value.ToString() : null, element, code, numericCode);
        }

        private void WriteText(string value, UKCountry.UKElement element, char code, char numericCode = ' ')
        {
            // Null or empty input writes nothing and leaves the element list unchanged.
            if (StringChecks.qno(value))
                return;

            StringBuilder LUIndex = StringBuilderFactory.qsq();
            DictionaryType dck;
            Sentence s = aju.snl(value, arb.tca(), arc.tcc(), ard.tce());
            Word wd1 = SentenceWordAccessor.sdv(s);

            // Each element type picks its own dictionary rules and the dictionary type recorded on
            // the resulting elements. Numeric-format rules take numericCode, and all other rules
            // take code.
            switch (element)
            {
                case UKCountry.UKElement.Flat:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(aze.tsf(), DictionaryType.UKBlockInfomation, code), new DictionaryRule(azf.tsh(), DictionaryType.UKFlatInfomation, code), new DictionaryRule(anu.svm(), DictionaryType.UKNumericFormats, numericCode) });
                    dck = DictionaryType.UKFlatInfomation;
                    break;
                case UKCountry.UKElement.Company:
                    dck = DictionaryType.UKCompanyInfomation;
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azo.tsz(), DictionaryType.UKCompanyInfomation, code), new DictionaryRule(azp.ttb(), DictionaryType.UKCompanyKnown, code) });
                    break;
                case UKCountry.UKElement.Department:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azq.ttd(), DictionaryType.UKDepartmentInfomation, code) });
                    dck = DictionaryType.UKDepartmentInfomation;
                    break;
                case UKCountry.UKElement.House:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azh.tsl(), DictionaryType.UKBuildingInfomation, code), new DictionaryRule(azn.tsx(), DictionaryType.UKHouseNumberInfomation, code), new DictionaryRule(anu.svm(), DictionaryType.UKNumericFormats, numericCode) });
                    dck = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.Building:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azh.tsl(), DictionaryType.UKBuildingInfomation, code), new DictionaryRule(anu.svm(), DictionaryType.UKNumericFormats, numericCode) });
                    dck = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.TFare:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azi.tsn(), DictionaryType.UKTFareKnownDictionary, code), new DictionaryRule(azj.tsp(), DictionaryType.UKTFareLeftDictionary, code), new DictionaryRule(ClockSource.tsr(), DictionaryType.UKTFareRightDictionary, code) });
                    dck = DictionaryType.UKTFareKnownDictionary;
                    break;
                case UKCountry.UKElement.DDLocality:
                case UKCountry.UKElement.DLocality:
                case UKCountry.UKElement.Town:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(ResourceDictionaryLoader.tst(), DictionaryType.UKTown, code) });
                    dck = DictionaryType.UKTown;
                    break;
                case UKCountry.UKElement.ZIP:
                    DictionaryLookup.tsj(this, ref wd1, ref LUIndex, new DictionaryRule[] { new DictionaryRule(azm.tsv(), DictionaryType.UKZIPFormatsDictionary, code) });
                    dck = DictionaryType.UKZIPFormatsDictionary;
                    break;
                // Element types with no case of their own are recorded as numeric formats.
                default:
                    WordIdsTester.tje(wd1);
                    dck = DictionaryType.UKNumericFormats;
                    break;
            }

            // The lookup may have advanced wd1, so it is reset to the first word. Every word of
            // the value then gets its own Element.
            wd1 = SentenceWordAccessor.sdv(s);
            // Only the first word gets this code here; the following words keep whatever the
            // lookup assigned.
            wd1.RuleTypeCode = code;
            do
            {
                Element elm = ElementFactory.tli(wd1, dck, (int)element, null);
                ElementListAdder.tlk(ElementArrayAccessor.tkc(this)[(int)element], elm);
                wd1.m_RuleAllocatedActiveMatchSet = (int)dck - OffsetCalculator.tdq(WordTextAccessor.tdw(wd1));
                WordAdvancer2.tpm(this, ref wd1, false);
                wd1 = WordResetter.tqk(this, wd1, true);
            }
            while (WordChecker.sdf(wd1, null));
        }

        internal class ElementGroup
        {
            public Element Source;
            public List<Element> Elements;

            public ElementGroup(Element source)
            {
                Source = source;
                Elements = avc.tka();
            }
        }

        public partial struct ElementPair
        {
            public UKElement Main;
            public UKSubElement Sub;
            public int MaxQty;

            public ElementPair(UKElement main)
            {
                // Element types without a case keep int.MaxValue as their limit, meaning any
                // number of occurrences is allowed.
                MaxQty = int.MaxValue;
                Main = main;
                Sub = UKSubElement.Undefined;
                switch (main)
                {
                    case UKElement.POBox:
                        Sub = UKSubElement.POBoxIdentifier;
                        // PO box, block, floor and house allow one occurrence each. Building,
                        // thoroughfare, qualified thoroughfare and industrial estate get an
                        // identifier sub-element but no limit.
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
