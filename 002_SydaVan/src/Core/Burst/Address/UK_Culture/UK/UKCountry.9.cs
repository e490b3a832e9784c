/*
 * Splits each field of a full UK address into words and tags them against dictionaries, building
 * per-field Element lists. FindDBMatches resets the top and bottom rule statuses to PAF, then
 * sends every non-empty field through AppendElement with an element slot and a one-letter rule
 * code. AppendElement wraps the text in a Sentence, runs ApplyDictionaryRules with the
 * dictionaries chosen for that element, then walks the words again to create and resolve one
 * Element per word. ElementGroup and ElementPair are small holders: a head element with its
 * members, and a main element with its identifier sub-element and a quantity limit.
 */
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        public void FindDBMatches(IFullAddress address)
        {
            // Only presence is recorded: any non-null ConcatIndicator sets the flag, whatever its
            // value.
            concatIndicator = address.ConcatIndicator != null;
            m_topRuleStatus = TopRuleStatuses.PAF;
            m_bottomRuleStatus = BottomRuleStatuses.PAF;
            // The order here sets the order in which fields reach their Elements lists; each call
            // returns at once for a null or empty field.
            this.AppendElement(address.Company, UKElement.Company, 'A');
            this.AppendElement(address.Department, UKElement.Department, 'G');
            this.AppendElement(address.House, UKElement.House, 'H');
            this.AppendElement(address.Building, UKElement.Building, 'B');
            // Flat is the only field with its own numeric-match code, so numbers matched in a flat
            // get 'F' rather than the default ' '.
            this.AppendElement(address.Flat, UKElement.Flat, 'f', 'F');
            this.AppendElement(address.TFare, UKElement.TFare, 'T');
            // The D-variants share their parent's element list and differ only by the lower-case
            // rule code.
            this.AppendElement(address.DTFare, UKElement.TFare, 't');
            this.AppendElement(address.IndEstate, UKElement.QualTFare, 'Q');
            this.AppendElement(address.DIndEstate, UKElement.QualTFare, 'q');
            // POBox and QualTFare have no case in AppendElement's switch, so these fields take the
            // default branch: a numeric lookup on the first word only.
            this.AppendElement(address.POBox, UKElement.POBox, 'P');
            // The three locality levels all use code 'M' and the Town dictionary, but each keeps
            // its own element list.
            this.AppendElement(address.DDLocality, UKElement.DDLocality, 'M');
            this.AppendElement(address.DLocality, UKElement.DLocality, 'M');
            this.AppendElement(address.Town, UKElement.Town, 'M');
            this.AppendElement(address.ZIP, UKElement.ZIP, 'Z');
        }

        /// <summary>
        /// Walks from currentWord to the end of the sentence, leaving currentWord null on return.
        /// Rule order is priority: the first rule whose TryMatchDictionary succeeds wins, and one
        /// that consumes several words moves currentWord to the last of them.
        /// </summary>
        private void ApplyDictionaryRules(ref Word currentWord, ref StringBuilder sb, params DictionaryRule[] req)
        {
            int lkm = req.Length;
            Word unmatched = null;
            do
            {
                // Loads candidate matches for the word, stopping at the first rule that yields
                // any. Numeric rules count numeric matches, the ZIP rule only checks that the word
                // is numerical, and other rules query the word's owner.
                for (var i = 0; i < lkm; i++)
                {
                    if (req[i].Dictionary.DictionaryType == DictionaryType.UKNumericFormats)
                    {
                        if (currentWord.FindNumericMatches() > 0)
                            break;
                    }
                    else if (req[i].Dictionary.DictionaryType == DictionaryType.UKZIPFormatsDictionary)
                    {
                        if (currentWord.Numerical)
                            break;
                    }
                    else if (currentWord.Owner.LookupPossibleMatchesFromDictionary(currentWord, req[i].Dictionary) > 0)
                    {
                        break;
                    }
                }

                // lWord keeps the word where this match began, since TryMatchDictionary may move
                // currentWord forward.
                Word lWord = currentWord;
                for (int lj = 0; lj < lkm; lj++)
                {
                    if (this.TryMatchDictionary(ref currentWord, ref sb, req[lj].DictionaryKind))
                    {
                        lWord.RuleTypeCode = req[lj].Code;
                        lWord.InnerWords = new List<Word>();
                        unmatched = lWord;
                        // Collects the words a match consumed. If currentWord moved from w1 to w3,
                        // w1.InnerWords becomes [w2, w3]; a single-word match adds none and is
                        // reset to null.
                        while (unmatched != null && unmatched != currentWord)
                        {
                            lWord.InnerWords.Add(unmatched.Next);
                            unmatched = unmatched.Next;
                        }
                        if (lWord.InnerWords.Count == 0)
                            lWord.InnerWords = null;
                        // A match ends any run of unmatched words, so the next failure starts a
                        // new run.
                        unmatched = null;
                        break;
                    }

                    // Only when every rule has failed is the word marked '?'. Consecutive failures
                    // are grouped under the first: if w1 and w2 both fail, w1 heads the run and w2
                    // is added to w1.InnerWords.
                    if (lj == (lkm - 1))
                    {
                        currentWord.PatternTypeCode = '?';
                        if (unmatched == null)
                        {
                            unmatched = currentWord;
                        }
                        else
                        {
                            if (unmatched.InnerWords == null)
                                unmatched.InnerWords = new List<Word>();
                            unmatched.InnerWords.Add(currentWord);
                        }
                    }
                }
                currentWord = currentWord.Next;
            }
            while (currentWord != null);
        }

        /// <summary>
        /// Converts a nullable number to text and delegates; a null value becomes a null string,
        /// which AppendElement skips.
        /// </summary>
        private void AppendNumber(int? value, UKCountry.UKElement element, char partOfSetString, char matchString = ' ')
        {
            this.AppendElement((value == null) ? null : value.ToString(), element, partOfSetString, matchString);
        }

        /// <summary>
        /// partOfSetString tags dictionary matches; matchString tags numeric-format matches only.
        /// </summary>
        private void AppendElement(string value, UKCountry.UKElement element, char partOfSetString, char matchString = ' ')
        {
            if (string.IsNullOrEmpty(value)) return;

            StringBuilder sb = new StringBuilder();
            // ss is the dictionary type whose match set each word resolves against in the second
            // pass; it is not always the first rule's dictionary, as for House.
            DictionaryType ss = DictionaryType.UKNumericFormats;
            Sentence currentSentence = Sentence.Create(value, Sentence.DefaultSeparators, Sentence.DefaultJoiners, Sentence.DefaultTerminators);
            Word currentWord = (Word)currentSentence.GetFirstWord;

            switch (element)
            {
                case UKCountry.UKElement.Flat:
                    // Block is tried before Flat, and both before plain numbers.
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.Block, DictionaryType.UKBlockInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.Flat, DictionaryType.UKFlatInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.NumericFormats, DictionaryType.UKNumericFormats, matchString));
                    ss = DictionaryType.UKFlatInfomation;
                    break;
                case UKCountry.UKElement.Company:
                    ss = DictionaryType.UKCompanyInfomation;
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.CompanyInformation, DictionaryType.UKCompanyInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.CompanyKnown, DictionaryType.UKCompanyKnown, partOfSetString));
                    break;
                case UKCountry.UKElement.Department:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.Department, DictionaryType.UKDepartmentInfomation, partOfSetString));
                    ss = DictionaryType.UKDepartmentInfomation;
                    break;
                case UKCountry.UKElement.House:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.Building, DictionaryType.UKBuildingInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.HouseNumber, DictionaryType.UKHouseNumberInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.NumericFormats, DictionaryType.UKNumericFormats, matchString));
                    ss = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.Building:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.Building, DictionaryType.UKBuildingInfomation, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.NumericFormats, DictionaryType.UKNumericFormats, matchString));
                    ss = DictionaryType.UKBuildingInfomation;
                    break;
                case UKCountry.UKElement.TFare:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.TFareKnown, DictionaryType.UKTFareKnownDictionary, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.TFareLeft, DictionaryType.UKTFareLeftDictionary, partOfSetString), new UKCountry.DictionaryRule(UKDictionaries.TFareRight, DictionaryType.UKTFareRightDictionary, partOfSetString));
                    ss = DictionaryType.UKTFareKnownDictionary;
                    break;
                case UKCountry.UKElement.DDLocality:
                case UKCountry.UKElement.DLocality:
                case UKCountry.UKElement.Town:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.Town, DictionaryType.UKTown, partOfSetString));
                    ss = DictionaryType.UKTown;
                    break;
                case UKCountry.UKElement.ZIP:
                    ApplyDictionaryRules(ref currentWord, ref sb, new UKCountry.DictionaryRule(UKDictionaries.ZIPFormats, DictionaryType.UKZIPFormatsDictionary, partOfSetString));
                    ss = DictionaryType.UKZIPFormatsDictionary;
                    break;
                default:
                    // Only the first word gets numeric matches here; no dictionary rules run and
                    // no rule codes are set.
                    currentWord.FindNumericMatches();
                    ss = DictionaryType.UKNumericFormats;
                    break;
            }

            // ApplyDictionaryRules left currentWord null, so the walk restarts from the sentence's
            // first word.
            currentWord = (Word)currentSentence.GetFirstWord;
            // The first word always carries the field's rule code, overwriting any code set by the
            // dictionary pass.
            currentWord.RuleTypeCode = partOfSetString;

            do
            {
                Element e = currentWord.CreateElement(ss, (int)element, null);
                // Elements is indexed by the UKElement value, so it needs a list for each element
                // reached here.
                this.Elements[(int)element].Add(e);
                // Turns the sentence-wide dictionary type into an index relative to the owner's
                // dictionary range.
                currentWord.m_RuleAllocatedActiveMatchSet = (int)ss - currentWord.Owner.DictionaryTypeOffset;
                // ResolveMatches takes the word by ref and may move it, so GetNextWord continues
                // from where resolving stopped.
                this.ResolveMatches(ref currentWord, false);
                currentWord = this.GetNextWord(currentWord, true);
            }
            while (currentWord != null);
        }

        /// <summary>
        /// A head element together with the elements grouped under it; the member list starts
        /// empty.
        /// </summary>
        internal class ElementGroup
        {
            public Element Head;
            public System.Collections.Generic.List<Element> Members;
            public ElementGroup(Element a)
            {
                Head = a;
                Members = new List<Element>();
            }
        }

        public partial struct ElementPair
        {
            /// <summary>
            /// Main is the element kind, Sub its matching identifier sub-element, and MaxQty how
            /// many may occur.
            /// </summary>
            public UKCountry.UKElement Main;
            public UKCountry.UKSubElement Sub;
            public int MaxQty;
            /// <summary>
            /// Defaults to no sub-element and no limit. POBox, Block, Floor and House take an
            /// identifier and a limit of one; Building, TFare, QualTFare and IndEstate take an
            /// identifier with no limit; every other main element keeps Undefined and int.MaxValue.
            /// </summary>
            public ElementPair(UKCountry.UKElement main)
            {
                MaxQty = int.MaxValue;
                Main = main;
                Sub = UKCountry.UKSubElement.Undefined;
                switch (main)
                {
                    case UKCountry.UKElement.POBox:
                        Sub = UKCountry.UKSubElement.POBoxIdentifier;
                        MaxQty = 1;
                        break;
                    case UKCountry.UKElement.Block:
                        Sub = UKCountry.UKSubElement.BlockIdentifier;
                        MaxQty = 1;
                        break;
                    case UKCountry.UKElement.Floor:
                        Sub = UKCountry.UKSubElement.FloorIdentifier;
                        MaxQty = 1;
                        break;
                    case UKCountry.UKElement.House:
                        Sub = UKCountry.UKSubElement.HouseIdentifier;
                        MaxQty = 1;
                        break;
                    case UKCountry.UKElement.Building:
                        Sub = UKCountry.UKSubElement.BuildingIdentifier;
                        break;
                    case UKCountry.UKElement.TFare:
                        Sub = UKCountry.UKSubElement.TFareIdentifier;
                        break;
                    case UKCountry.UKElement.QualTFare:
                        Sub = UKCountry.UKSubElement.QualTFareIdentifier;
                        break;
                    case UKCountry.UKElement.IndEstate:
                        Sub = UKCountry.UKSubElement.IndEstateIdentifier;
                        break;
                }
            }
        }
    }
}
