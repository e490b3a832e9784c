/*
 * Holds the per-instance state for UK address handling and is one part of a partial class. The
 * constructor builds fixed-size tables: 38 main and 10 sub element pairs, 38 per-element lists of
 * Element, a complete-address list and a Hazards list. Setting Style swaps the styling and nulls a
 * subset of the cached text fields. HasCredentials applies one of three checks to a Paragraph,
 * chosen by Level. Both FindDBMatches overloads hand this instance to
 * FormatCore.FindFormattedPatterns, with or without a forced rule.
 */
using SydaVan.Core.Address.Burst.Countrys;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Address.Burst.LanguageEngine.AddressFlow.UK;
using SydaVan.Core.Address.Burst.LanguageEngine.NetworkDatabases;
using SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.ExtraTypeAndMethod;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.HashSites.Burst.Format;
using SydaVan.Core.PAF.Address.Burst.Formatter;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Threading.Burst.Model;
using System;
using System.Collections.Generic;
using System.Text;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        protected bool m_ruleProcessed = false;
        protected Element m_lastPCodeElement= null ;
        
        protected string m_lastCodeResult="";
        protected Styling m_lastPCodeStyle = null;

        /// <summary>
        /// Entry i is built from (UKElement)i, so an array index equals the enum value, from 0 to
        /// 37.
        /// </summary>
        protected internal UKCountry.ElementPair[] MainElementPairs;
        /// <summary>
        /// Entry i is built from (UKSubElement)i, for values 0 to 9.
        /// </summary>
        protected internal UKCountry.ElementPair[] SubElementPairs;

        /// <summary>
        /// Holds one list per main element index, 38 in all, matching the positions in
        /// MainElementPairs.
        /// </summary>
        protected System.Collections.Generic.List<Element>[] m_addressElements;
        /// <summary>
        /// Returns the array itself rather than a copy, so changes a caller makes to these lists
        /// affect this instance.
        /// </summary>
        public List<Element>[] AddressElements
        {
            get
            {
                return this.m_addressElements;
            }
        }
        /// <summary>
        /// Also returns the live list, so callers share it with this instance.
        /// </summary>
        public List<Element> CompleteAddress
        {
            get
            {
                return this.m_completeAddress;
            }
        }
        /// <summary>
        /// A public field that the constructor sets to an empty list; callers can replace it.
        /// </summary>
        public List<Element> Hazards;
        protected System.Collections.Generic.List<Element> m_completeAddress;

        /// <summary>
        /// The three tables sized 38 must stay the same length as each other and as the number of
        /// UKElement values the loops cast to; changing one count means changing all of them.
        /// </summary>
        public UKCountry()
        {
            this.MainElementPairs = new UKCountry.ElementPair[38];
            for (int index = 0; index < 38; index++)
            {
                this.MainElementPairs[index] = new UKCountry.ElementPair((UKCountry.UKElement)index);
            }
            this.SubElementPairs = new UKCountry.ElementPair[10];
            for (int subIndex = 0; subIndex < 10; subIndex++)
            {
                this.SubElementPairs[subIndex] = new UKCountry.ElementPair((UKCountry.UKSubElement)subIndex);
            }
            // Tags the instance with the UK country value held in the inherited m_country field.
            this.m_country = Countrys.UK;
            this.m_addressElements = new System.Collections.Generic.List<Element>[38];
            for (int i = 0; i < 38; i++)
            {
                this.m_addressElements[i] = ListBook.New<Element>();
            }
            this.m_completeAddress = ListBook.New<Element>();
            this.Hazards = ListBook.New<Element>();
        }

        /// <summary>
        /// Backing field for Style; it stays null until the setter runs.
        /// </summary>
        private Styling styling = null;
        private bool concatIndicator = false;
        /// <summary>
        /// The cache fields all start null; the Style setter nulls most of them again.
        /// </summary>
        private string CachedText01 = null;
        private string CachedText02 = null;
        private string CachedText03 = null;
        private string CachedText04 = null;
        private string CachedText05 = null;
        private string CachedText06 = null;
        private string CachedText07 = null;
        private string CachedText08 = null;
        private string CachedText09 = null;
        private string CachedText10 = null;
        private string CachedText11 = null;
        private string CachedText12 = null;
        private string CachedText13 = null;
        private string CachedText14 = null;
        private string CachedText15 = null;
        private string CachedText16 = null;
        private string CachedText17 = null;
        private string CachedText18 = null;
        private string CachedText19 = null;
        private string CachedText20 = null;
        private string CachedText21 = null;
        private string CachedText22 = null;
        private string CachedText23 = null;
        private string CachedText24 = null;
        private string CachedText25 = null;
        private string CachedText26 = null;
        private string CachedText27 = null;
        private string CachedText28 = null;
        private string CachedText29 = null;
        private string CachedText30 = null;
        private string CachedText31 = null;
        private string CachedText32 = null;
        private string CachedText33 = null;
        private string CachedText34 = null;
        private string CachedText35 = null;
        private string CachedText36 = null;
        private string CachedText37 = null;
        private string CachedText38 = null;
        private string CachedText39 = null;
        private string CachedText40 = null;
        private string CachedText41 = null;
        private string CachedText42 = null;
        private string CachedText43 = null;
        private string CachedText44 = null;
        private string CachedText45 = null;
        private string CachedText46 = null;
        private string CachedText47 = null;
        private string CachedText48 = null;
        private string CachedText49 = null;
        private string CachedText50 = null;
        private string CachedText51 = null;
        public override Styling Style
        {
            get
            {
                return styling;
            }
            set
            {
                // Stores the new styling first and then clears the caches. Only 35 of the 51 are
                // reset; 06, 07, 09, 10, 12, 17, 18, 20, 21, 23, 24, 26, 27, 29, 30 and 49 keep
                // their values when the style changes.
                this.styling = value;                 
                CachedText01 = null;
                CachedText02 = null;
                CachedText03 = null;
                CachedText04 = null;
                CachedText05 = null;
                CachedText08 = null;
                CachedText11 = null;
                CachedText13 = null;
                CachedText14 = null;
                CachedText15 = null;
                CachedText16 = null;
                CachedText19 = null;
                CachedText22 = null;
                CachedText25 = null;
                CachedText28 = null;
                CachedText31 = null;
                CachedText32 = null;
                CachedText33 = null;
                CachedText34 = null;
                CachedText35 = null;
                CachedText36 = null;
                CachedText37 = null;
                CachedText38 = null;
                CachedText39 = null;
                CachedText40 = null;
                CachedText41 = null;
                CachedText42 = null;
                CachedText43 = null;
                CachedText44 = null;
                CachedText45 = null;
                CachedText46 = null;
                CachedText47 = null;
                CachedText48 = null;
                CachedText50 = null;
                CachedText51 = null;

            }
        }

        /// <summary>
        /// Level must be 1, 2 or 3; any other value throws ArgumentOutOfRangeException, with the
        /// name and message strings taken from PayloadLoader. Each level answers a yes/no question
        /// about the Paragraph and returns as soon as one match is found.
        /// </summary>
        public override bool HasCredentials(int Level, Paragraph Paragrapgh)
        {
            if (Level < 1 || Level > 3)
            {
                throw new ArgumentOutOfRangeException(PayloadLoader.GetString(55453), PayloadLoader.GetString(55443));
            }
            switch (Level)
            {
                // Walks the sentences from PDGHelper.RowToPrep forward through RowPostPrep until
                // null. It returns true at the first word for which PatternInDictionary with
                // Iterators.address_element gives a positive count.
                case 1:
                    {
                        Sentence sentence = PDGHelper.RowToPrep(Paragrapgh);
                        while (sentence != null)
                        {
                            // Reset for every sentence and passed by ref, but the item it receives
                            // is never read here; only the count decides the result.
                            DictionaryDBItem dictionaryDBItem = null;
                            foreach (Word word in sentence.SentenceItems)
                            {
                                int num = SqlWord.PatternInDictionary(sentence, word, Iterators.address_element, ref dictionaryDBItem);
                                if (num > 0)
                                {
                                    return true;
                                }
                            }
                            sentence = PDGHelper.RowPostPrep(sentence);
                        }
                        return false;
                    }
                // Walks the sentences the same way as level 1 and returns true as soon as any word
                // passes WordsHelper.IsNumber(word, false, true).
                case 2:
                    {
                        Sentence sentence2 = PDGHelper.RowToPrep(Paragrapgh);
                        while (sentence2 != null)
                        {
                            foreach (Word word in sentence2.SentenceItems)
                            {
                                bool flag2 = WordsHelper.IsNumber(word, false, true);
                                if (flag2)
                                {
                                    return true;
                                }
                            }
                            sentence2 = PDGHelper.RowPostPrep(sentence2);
                        }
                        return false;
                    }
                // Looks only at the last row and, if needed, the row before it. On each row the
                // word from sentence.FindWord is tested against Iterators.street first and then
                // Iterators.engineroom. A null sentence on either row gives false.
                case 3:
                    {
                        Sentence sentence = WordsHelper.SentenceOnRow(Paragrapgh, WordsHelper.EndPosition(Paragrapgh));
                        DictionaryDBItem dictionaryDBItem = null;
                        if (sentence == null)
                        {
                            return false;
                        }
                        int num = SqlWord.PatternInDictionary(sentence, sentence.FindWord(), Iterators.street, ref dictionaryDBItem);
                        if (num > 0)
                        {
                            return true;
                        }
                        num = SqlWord.PatternInDictionary(sentence, sentence.FindWord(), Iterators.engineroom, ref dictionaryDBItem);
                        if (num > 0)
                        {
                            return true;
                        }
                        // Makes sure a row exists before the last one. For example, if EndPosition
                        // is 0, then 0 - 1 is -1, so the method returns false after checking only
                        // the last row.
                        bool flag = (WordsHelper.EndPosition(Paragrapgh) - 1 >= 0);
                        if (!flag)
                        {
                            return false;
                        }
                        sentence = WordsHelper.SentenceOnRow(Paragrapgh, WordsHelper.EndPosition(Paragrapgh) - 1);
                        if (sentence == null)
                        {
                            return false;
                        }
                        num = SqlWord.PatternInDictionary(sentence, sentence.FindWord(), Iterators.street, ref dictionaryDBItem);
                        if (num > 0)
                        {
                            return true;
                        }
                        num = SqlWord.PatternInDictionary(sentence, sentence.FindWord(), Iterators.engineroom, ref dictionaryDBItem);
                        // The engineroom check on the earlier row is the final test, so its result
                        // is returned directly.
                        return num > 0;
                    }
                // Cannot be reached, because the range check above rejects any Level outside 1 to
                // 3.
                default:
                    return false;
            }
        }
        /// <summary>
        /// Returns a fixed identifier that does not depend on any state.
        /// </summary>
        public override string Name
        {
            get
            {
                string name = "UK_Country";
                return name;
            }
        }
        /// <summary>
        /// Passes a null forced rule and false, so the formatter runs without a forced rule.
        /// </summary>
        public override void FindDBMatches(Paragraph address)
        {
            FormatCore.FindFormattedPatterns(this, address, null, false);
        }

        /// <summary>
        /// Same as the overload above, except that the caller's forcedRule is passed through
        /// unchanged.
        /// </summary>
        public override void FindDBMatches(Paragraph address, string forcedRule)
        {
            FormatCore.FindFormattedPatterns(this, address, forcedRule, false);
        }
    }
}
