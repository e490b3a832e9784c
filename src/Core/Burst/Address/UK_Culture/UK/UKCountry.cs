/*
 * Describes a UK address for the parser. The constructor builds fixed tables of element pairs and
 * one empty element list per main element, which the two read-only properties expose. Setting
 * Style stores the new styling and first clears a set of cached text fields. HasCredentials
 * decides at one of three levels whether a paragraph looks like a UK address. Both FindDBMatches
 * overloads pass the work to FindRuleMatches, with or without a forced rule name.
 */
using System;
using System.Collections.Generic;

using SydaVan.Core.Burst.Base;

using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
       
    {
        private Styling storedStyle = null;
        /// <summary>
        /// Holds 38 slots; the constructor fills slot i with a pair for the UKElement whose numeric
        /// value is i, so indexes run 0 to 37.
        /// </summary>
        protected internal ElementPair[] MainElementPairs = new ElementPair[38];
        /// <summary>
        /// Holds 10 slots; slot i holds the pair for the UKSubElement with value i, for indexes 0
        /// to 9.
        /// </summary>
        protected internal ElementPair[] SubElementPairs = new ElementPair[10];
        /// <summary>
        /// Has one list per main element, on the same 0 to 37 indexes as MainElementPairs; each
        /// list starts empty in the constructor.
        /// </summary>
        protected List<Element>[] m_addressElements;
        /// <summary>
        /// Starts as an empty list in the constructor and is exposed through CompleteAddress.
        /// </summary>
        protected List<Element> m_completeAddress;
        protected bool m_ruleProcessed = false;
        protected Element m_lastPCodeElement = null;
        protected string m_lastCodeResult = "";
        protected Styling m_lastPCodeStyle = null;

        private bool concatIndicator = false;
        private string jobTitle = null;
        private string department = null;
        private string company = null;
        private string poBox = null;
        private string block = null;
        private string blockIdentifier = null;
        private string blockDerived = null;
        private string flat = null;
        private string flatIdentifier = null;
        private string flatDerived = null;
        private string floor = null;
        private string styleSlotText12 = null;
        private string buildingNumber = null;
        private string houseRange = null;
        private string qualifyingHouse = null;
        private string building = null;
        private string buildingDerived = null;
        private string buildingIdentifier = null;
        private string styleSlotText19 = null;
        private string styleSlotText20 = null;
        private string styleSlotText21 = null;
        private string dependantThroughfareWhole = null;
        private string dependantThroughfare = null;
        private string dependantThroughfareDescriptor = null;
        private string estateWhole = null;
        private string estateDerivedCache = null;
        private string estateIdentifierCache = null;
        private string indEstateWholeCache = null;
        private string indEstateDerivedCache = null;
        private string indEstateIdentifierCache = null;
        private string doubleDependantLocalityCache = null;
        private string ddLocalityNoiseCache = null;
        private string dependantLocalityCache = null;
        private string dLocalityNoiseCache = null;
        private string postTownCache = null;
        private string styleSlotText36 = null;
        private string areaCache = null;
        private string areaNoiseCache = null;
        private string countyCache = null;
        private string countyNoiseCache = null;
        private string outcodeCache = null;
        private string incodeCache = null;
        private string styleSlotText43 = null;
        private string provinceCache = null;
        private string provinceNoiseCache = null;
        private string countryCache = null;
        private string countryNoiseCache = null;
        private string extrasCache = null;
        private string bottomExtrasCache = null;
        private string dropCache = null;
        private string styleSlotText51 = null;
      

#region public_variables
        /// <summary>
        /// Returns the array itself, not a copy, so callers that change the inner lists change this
        /// object's state.
        /// </summary>
        public List<Element>[] AddressElements
        {
            get
            {
                return m_addressElements;
            }
        }
        public List<Element> CompleteAddress
        {
            get
            {
                return m_completeAddress;
            }
        }
        #endregion
       
      
        
       
        #region Construction & Destruction







        /// <summary>
        /// Fills both pair tables and the per-element lists, so no slot is left null once
        /// construction ends.
        /// </summary>
        public UKCountry()
        {

            int i;
            for (i = 0; i < 38; i++)
            {
                // Converts the loop index to the enum, so slot order follows the enum's numeric
                // order.
                MainElementPairs[i] = new ElementPair((UKCountry.UKElement)i);
            }
            for (i = 0; i < 10; i++)
            {
                SubElementPairs[i] = new ElementPair((UKCountry.UKSubElement)i);
            }

            // Sets the inherited country marker to UK for this instance.
            m_country = SydaVan.Core.Burst.Address.Country.Countrys.UK;
            m_addressElements = new List<Element>[38];
            for (i = 0; i < 38; i++)
                m_addressElements[i] = new List<Element>();
            m_completeAddress = new List<Element>();
           

        }


        #endregion


        /// <summary>
        /// The getter returns the last styling assigned, or null if none has been set.
        /// </summary>
        public override Styling Style
        {

            get { return storedStyle; }
            set
            {
                // Resets the cached strings so no text derived under the previous style survives
                // the change. Fields such as blockIdentifier, flatDerived and estateDerivedCache
                // are not in this list and keep their values.
                jobTitle = null;
                department = null;
                company = null;
                poBox = null;
                block = null;
                flat = null;
                floor = null;
                buildingNumber = null;
                houseRange = null;
                qualifyingHouse = null;
                building = null;
                styleSlotText19 = null;
                dependantThroughfareWhole = null;
                estateWhole = null;
                indEstateWholeCache = null;
                doubleDependantLocalityCache = null;
                ddLocalityNoiseCache = null;
                dependantLocalityCache = null;
                dLocalityNoiseCache = null;
                postTownCache = null;
                styleSlotText36 = null;
                areaCache = null;
                areaNoiseCache = null;
                countyCache = null;
                countyNoiseCache = null;
                outcodeCache = null;
                incodeCache = null;
                styleSlotText43 = null;
                provinceCache = null;
                provinceNoiseCache = null;
                countryCache = null;
                countryNoiseCache = null;
                extrasCache = null;
                bottomExtrasCache = null;
                dropCache = null;
                styleSlotText51 = null;
                // Stores the new style only after the caches are cleared.
                storedStyle = value;
            }

        }

        public override string Name
        {
            // Reads the display name from the string table by a fixed id.
            get { return StringTable.Lookup(26048); }
        }

        /// <summary>
        /// Level must be 1, 2 or 3, or an ArgumentOutOfRangeException is thrown. Levels 1 and 2
        /// return true on the first word that matches and false if none does.
        /// </summary>
        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            if (Level < 1 || Level > 3)
                throw new ArgumentOutOfRangeException(StringTable.Lookup(25623), StringTable.Lookup(25629));

            switch (Level)
            {
                case 1:

                    // Walks backwards from the last sentence through Prev until it returns null,
                    // so later lines are tested first.
                    Sentence sentence = Paragrapgh.Last();
                    while (sentence != null)
                    {
                        // Declared inside the loop, so each sentence begins its lookup with no
                        // carried-over match.
                        DictionaryDBItem found = null;
                        foreach (Word word in sentence)
                        {
                            // A positive return position counts as a hit against the UKLevel1
                            // dictionary. Zero or a negative value means no match, and the next
                            // word is tried.
                            int l1Pos = sentence.GetMatch(word, Resources.UKLevel1, ref found, null, Base.Functions.DoNothing);
                            if (l1Pos > 0)
                                return true;
                        }

                        sentence = sentence.Prev();
                    }

                    break;
                case 2:

                    // Uses the same backward walk as level 1, but judges each word with
                    // CheckCredential instead of a dictionary lookup.
                    Sentence sen1 = Paragrapgh.Last();
                    while (sen1 != null)
                    {
                        foreach (Word word in sen1)
                        {
                            bool l2Cred = CheckCredential(word, false, true);
                            if (l2Cred)
                                return true;
                        }

                        sen1 = sen1.Prev();
                    }


                    break;
                case 3:
                    // Tests only the sentence at the index returned by declaresWords(), and then
                    // the one just before it. The test is made on each sentence's first word only.
                    Sentence Sentence = Paragrapgh.sentenceAt(Paragrapgh.declaresWords());
                    if (Sentence != null)
                    {
                        int nPos = 0;
                        DictionaryDBItem item = null;

                        // Tries the house-number dictionary first and then the numeric formats;
                        // any positive position is enough.
                        nPos = Sentence.GetMatch(Sentence.FirstWord, Resources.UKHouseNumberDictionary, ref item, null, Base.Functions.DoNothing);
                        if (nPos > 0)
                            return true;

                        nPos = Sentence.GetMatch(Sentence.FirstWord, Resources.UKNumericFormats, ref item, null, Base.Functions.DoNothing);
                        if (nPos > 0)
                            return true;

                        // Skips the earlier sentence when it would have a negative index. For
                        // example, if declaresWords() returns 0, the check 0 - 1 >= 0 fails and
                        // the result is false.
                        if ((Paragrapgh.declaresWords() - 1) >= 0)
                        {
                            Sentence = Paragrapgh.sentenceAt(Paragrapgh.declaresWords() - 1);

                            nPos = Sentence.GetMatch(Sentence.FirstWord, Resources.UKHouseNumberDictionary, ref item, null, Base.Functions.DoNothing);
                            if (nPos > 0)
                                return true;

                            nPos = Sentence.GetMatch(Sentence.FirstWord, Resources.UKNumericFormats, ref item, null, Base.Functions.DoNothing);
                            if (nPos > 0)
                                return true;
                        }

                        // Reached when neither sentence matched, so level 3 falls through to
                        // return false.
                        break;
                    }
                    break;
            }


            return false;
        }


#region Hazards
        
        /// <summary>
        /// Starts as an empty public list of elements.
        /// </summary>
        public List<Element> Hazards = new List<Element>();

        public override void FindDBMatches(Paragraph address)
        {
            // Runs the rule matching with no forced rule and false as the third argument.
            FindRuleMatches(address, null, false);
        }


        public override void FindDBMatches(Paragraph address, string forcedRule)
        {
            // Same as the overload above, but passes forcedRule through so the matcher is told
            // which rule to use.
            FindRuleMatches(address, forcedRule, false);
        }

        #endregion Hazards
    }
}
