/*
 * Tags a paragraph's words with rule codes, then builds a UK address as formatted lines, and reads
 * single element groups back out as text. ProcessParagraphWords walks the words and one rule
 * string together, one word per rule character. TheAddreess steps through m_completeAddress
 * alongside the rule string in m_completeRuleWithLineBreaks. It picks a format for each element
 * from its code, and a '/' after an element decides where a line ends. The GetElementData
 * overloads and GetElementDataTest read one group from m_ParentElements and count its entries
 * against MaxQty. TheAddreess calls ProcessRule first when m_ruleProcessed is false, so the rule
 * and element groups are filled before use.
 */
namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    using SydaVan.Core.Burst.Single_Items;
    using SydaVan.Core.Burst.Single_Items.UK;
    using System.Collections.Generic;
    using System.Text;
    using SydaVan.Core.Burst;
    using SydaVan.Core.Burst.Formatter;
    using SydaVan.Core.Burst.Resources;
    using SydaVan.Core.Burst.Single_Items.UK.Formatter;
    using SydaVan.Core.Burst.Single_Items.UK.Formatter.Sorter;
    using SydaVan.Core.PAF;
    using SydaVan.Core.PAF.Indexes.SQLLite;
    using System;
    using System.Linq;
    using SydaVan.Core.Address;
    using SydaVan.Core.Indexes.SQLLite;

    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        /// <summary>
        /// Tags the words of the paragraph with the characters of the rule.
        /// </summary>
        /// <param name="paragraph">The paragraph.</param>
        /// <param name="rule">The rule.</param>
        private void ProcessParagraphWords(Paragraph paragraph, string rule)
        {
            // A null or empty rule leaves every word untagged.
            if (string.IsNullOrEmpty(rule))
            {
                return;
            }

            // word2 is the word being tagged now, and word is the anchor that '>' words attach to;
            // both start at the first word.
            Word word2 = paragraph[0];
            Word word = word2;
            string sections = rule;

            // Each rule character uses up one word, and GetNextWord moves on at the end of the
            // loop. If the words run out before the rule does, the method stops early.
            for (int position = 0; position < sections.Length; position++)
            {
                char ch = sections[position];
                if (word2 == null)
                {
                    return;
                }

                // '-' leaves the word's existing RuleTypeCode alone; every other character, ','
                // and '/' included, is stored on the word.
                if (word2 != null && ch != '-')
                {
                    word2.RuleTypeCode = ch;
                }

                switch (ch)
                {
                    // '>' adds the current word to the anchor's InnerWords, creating the list on
                    // first use. The anchor does not move, so in a rule like "A>>" both following
                    // words join the word tagged 'A'.
                    case '>':
                        if (word.InnerWords == null)
                        {
                            word.InnerWords = new List<Word>();
                        }
                        word.InnerWords.Add(word2);
                        SwitchWord(ref word2, word);
                        break;

                    // Separators only tag the word and never change the anchor.
                    case ',':
                    case '-':
                    case '/':
                        break;

                    // Any other character makes the current word the new anchor for later '>'
                    // codes.
                    default:
                        word = word2;
                        SwitchWord(ref word2, word);
                        break;
                }

                word2 = GetNextWord(word2, true);
            }
        }

        /// <summary>
        /// The_s the address.
        /// </summary>
        /// <param name="style">The style.</param>
        /// <returns>List&lt;System.String&gt;.</returns>
        public override List<string> TheAddreess(Styling style)
        {
            // PAF status is refused with an exception before any state is read or changed.
            if (m_topRuleStatus == TopRuleStatuses.PAF)
            {
                throw new Exception("Can't do top rule based on PAF");
            }


            Paragraph baseAddress = m_baseAddress;
            // ProcessRule runs only while m_ruleProcessed is false.
            if (!m_ruleProcessed)
            {
                ProcessRule(baseAddress, null, false);
            }
            
            // Removing the "$LB$" markers lets positions from IndexOf index the plain rule, while
            // '/' characters stay and drive the line breaks below.
            string completeRuleWithLineBreaks = m_completeRuleWithLineBreaks.Replace("$LB$", "");

            // In Quick mode no name tokens are swapped into the rule.
            if  (!(m_topRuleStatus == SydaVan.Core.Burst.Address.Country.TopRuleStatuses.Quick))
            {
              // Get Name Pre eg Mr Mrs Miss Ms etc
              if (style.NamePre)
              {
                  // string.Replace swaps every occurrence of Item1 for Item3, not just the first.
                  foreach (UKSplitJoinLineInformation name in m_Names)
                  {
                      completeRuleWithLineBreaks = completeRuleWithLineBreaks.Replace(name.Item1, name.Item3);
                  }
              }
                 // Get Name Post eg Sir, Dr, C.Eng etc
              if (style.NamePost)
              {
                  foreach (UKSplitJoinLineInformation name in m_PostNames)
                  {
                      completeRuleWithLineBreaks = completeRuleWithLineBreaks.Replace(name.Item1, name.Item3);
                  }
               }


            }
            // pos is where the previous element's code was found. Each search starts one place
            // after it, so a repeated code matches the next occurrence. Every element's code must
            // appear later in the rule than the one before it; IndexOf gives -1 otherwise and the
            // index lookup throws.
            int pos = -1;
      
            // A fresh list is built on each call, and this same field is what the method returns.
            m_formattedAddress = new List<string>();
            StringBuilder builder = new StringBuilder(100);
            // While st is true, a '/' after an element does not end the line, so the next element
            // joins the same line.
            bool st = true;
            foreach (Element Element in m_completeAddress)
            {
                // Finding Element in string.
                pos = completeRuleWithLineBreaks.IndexOf(Element.Code, pos + 1); 
                // The element delimiter.
                char ch = completeRuleWithLineBreaks[pos];
            
                // Adding Element by splitting the string
                switch (ch)
                {

                    // Town elements in group 20 get a line of their own; any other 'M' element is
                    // added inline.
                    case 'M':
                        if (m_ParentElements[20].Contains(Element))
                        {
                            if (Element.Text.Length > 0)
                            {
                                FlushBuilder(builder, true);
                            }

                            // The town is formatted through the UKTown dictionary, with a resource
                            // string appended.
                            string town = Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKTown, style) + PayloadLoader.GetString(51564);

                            // Only the first ten characters are checked against the county names:
                            // a 6-character town is checked whole, while a 15-character one uses
                            // its first 10.
                            if (style.TownToUpper && EnglishCounties.Names.Contains(town.Substring(0, town.Length < 10 ? town.Length : 10)))
                            {
                                AddFormattedLine(town.ToUpper());
                            }
                            else
                            {
                                AddFormattedLine(town);
                            }
                        }
                        else
                        {
                            // An inline town clears st, so a '/' after it ends the line.
                            builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKTown, style));
                            st = false;
                            builder.Append(' ');
                        }
                         
                        break;

                    case 'C':
                        // When DontMakeCountyProperCase is set, the county is written as
                        // supplied instead of proper-cased.
                        if (builder.Length > 0)
                        {
                            FlushBuilder(builder, true);
                        }
                        
                        AddFormattedLine(style.DontMakeCountyProperCase ? Element.NaturalValue : Element.WorldProperCase(style, false));
                        break;



                    // Postcode-type elements flush any pending text and take their own line; 'Z'
                    // uses the ZIP formats dictionary.
                    case 'S':
                    case 'Z':
                        if (builder.Length > 0)
                        {
                            FlushBuilder(builder, true);
                        }
                        if (ch == 'Z')
                        {
                            AddFormattedLine(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKZIPFormatsDictionary, style));
                        }
                        else
                        {
                            AddFormattedLine(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.None, style));
                        }
                        break;

                    case 'V':
                        // With DontAddCountry set, the country is skipped and the pending text is
                        // not flushed.
                        if (!style.DontAddCountry)
                        {
                            if (builder.Length > 0)
                            {
                                FlushBuilder(builder, true);
                            }
                            AddFormattedLine(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.None, style));
                        }
                        break;

                    // These marker codes add no text and leave st unchanged.
                    case '=':
                    case '>':
                    case ' ':
                        break;




                    // '+' elements get numeric formatting and then FormatNumber(true).
                    case '+':
                        builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKNumericFormats, style).FormatNumber(true));
                        builder.Append(' ');
                        break;


                    // Numeric-style codes leave st as it was, so whether a following '/' breaks
                    // depends on what came before.
                    case '!':
                    case '#':
                    case '%':
                    case '^':
                    case '~':
                    case 'F':
                    case 'H':
                    case 'N':

                        builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKNumericFormats, style));
                        builder.Append(' ');
                        break;
                    
                    case 'b':
                        builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKBuildingInfomation, style));
                        builder.Append(' ');
                        st = false; 
                        break;
                    // 'B' formats like 'b' but sets st to true, so a short entry such as a number
                    // can hold its line open for the next element.
                    case 'B':

                        builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.UKBuildingInfomation, style));
                        builder.Append(' ');
                        st = true;
                        break;
             
                    
                    default:
                  
                        // Any other code is written in proper case and lets the next '/' break the
                        // line.
                        builder.Append(Element.WorldProperCase(style, false));
                        builder.Append(' ');
                        st = false; 
                        break;
                        
                }


                // Chks to see if this addition should be single character appended.
                if (st && builder.Length > 0 && ((builder.Length < 5 && !builder.IsFullStopAt(builder.Length - 1)) || !(builder.Length < 5)))
                {
                    // st stays true only while the builder is empty, or is under five characters
                    // with a full stop at the last position. For example, a builder holding "Flat
                    // 3 " (7 characters) clears st, so a '/' after it ends the line.
                    st = false;
                }
                // Chks if the rule breaks the line after this element.
                if (!st && ((completeRuleWithLineBreaks.Length > (pos + 1)) && (completeRuleWithLineBreaks[pos + 1] == '/')))
                {
                    // After a line ends, st is set back to true, so the next line's first element
                    // must clear it before another break can happen.
                    EndLine(builder);

                    st = true;
                }

            }

            // Text left over with no closing '/' becomes the last line.
            if (builder.Length > 0)
            {
                m_formattedAddress.Add(builder.ToString());
            }

            return m_formattedAddress;
        }


      

        /// <summary>
        /// Gets the element data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="style">The style.</param>
        /// <param name="getFullElements">Whether every element is taken.</param>
        /// <param name="elementPos">The position.</param>
        /// <param name="noSplitOfElemenets">Whether elements are not split.</param>
        /// <returns>Format the passed element, using the passed style</returns>
        public string GetElementData(UKCountry.UKElement element, Styling style, bool getFullElements, int elementPos = -1, bool noSplitOfElemenets = false)
        {
            // The Qty of elements.
            int qty;
            UKElement UKE = element;
            // Is it a main element.
            bool subElements;
            // Getting them all
            List<Element> Elements;
            // ZIP and ZIP_Part1 read group 26 and ZIP_Part2 reads group 8. The MaxQty below still
            // comes from the requested element's own index.
            if (UKE == UKElement.ZIP_Part1 || UKE == UKElement.ZIP)
            {
                Elements = this.m_ParentElements[26];
            }
            else if (UKE == UKElement.ZIP_Part2)
            {

                Elements = this.m_ParentElements[8];
            }
            else
            {
                Elements = this.m_ParentElements[(int)element];
            }
            int pos = 0;
            // Format it all
            StringBuilder builder = new StringBuilder(30);
            qty = MainElementPairs[(int)element].MaxQty;
            foreach (Element Element in Elements)
            {
                subElements = false;

                // A code that ToUpper leaves unchanged, such as an uppercase letter or a symbol,
                // marks a main element. A lowercase letter is a sub-element of the main element
                // before it and shares its pos.
                if (Element.Code.ToString() == Element.Code.ToString().ToUpper())
                {
                    pos++;
                    // Reading stops after MaxQty main elements. With MaxQty 2 and codes A a B b C,
                    // A and a get pos 1, B and b get pos 2, and C reaches 3 and ends the loop.
                    if (pos > qty)
                    {
                        break;
                    }
                    subElements = true;
                }


                // An elementPos of -1 takes every position; otherwise it is a zero-based
                // main-element index. With elementPos 1, only entries at pos 2 (B and b above) are
                // used, and entries before the first main element, at pos 0, are never included.
                if (!(((elementPos != -1) && (pos != (elementPos + 1)))))
                {
                    // Without getFullElements only main elements are written; with it, their
                    // sub-elements are written too.
                    if (!getFullElements)
                    {
                        if (subElements)
                        {
                            builder.Append(Element.FormatElement(element, style, m_ParentElements, noSplitOfElemenets));
                            builder.Append(' ');
                        }
                    }
                    else
                    {
                        builder.Append(Element.FormatElement(element, style, m_ParentElements, noSplitOfElemenets));
                        builder.Append(' ');
                    }
                }
            }
            // The builder is trimmed using a resource string, which removes the trailing
            // separator.
            TrimBuilder(ref builder, PayloadLoader.GetString(51465));
            return builder.ToString();
        }

        /// <summary>
        /// Gets the element data.
        /// </summary>
        /// <param name="subElement">The sub element.</param>
        /// <param name="style">The style.</param>
        /// <returns>System.String.</returns>
        public string GetElementData(UKCountry.UKSubElement subElement, Styling style)
        {

            // Getting Element
            UKElement element = SubElementPairs[(int)subElement].Main;
            // A sub-element that maps to no main element gives an empty string without reading any
            // group.
            if (element == UKElement.Undefined)
            {
                return "";
            }
            // Getting Elements to format
            List<Element> Elements = this.m_ParentElements[(int)element];
            // Format it all
            StringBuilder builder = new StringBuilder(30);
            foreach (Element Element in Elements)
            {
                // These symbol codes are always skipped. Of the rest, a code is kept only if
                // ToLower leaves it unchanged, which means lowercase letters and other symbols, so
                // uppercase main elements drop out. The result holds every such element in the
                // mapped main group.
                if ((Element.Code != '*') && (Element.Code != '#') && (Element.Code != '~') && (Element.Code != '!') && (Element.Code != '%') && (Element.Code != '^') && (Element.Code != '+'))
                {
                    char c = Element.Code;
                    if (c.ToString() == Element.Code.ToString().ToLower()) {
                        builder.Append(Element.Format(SydaVan.Core.Burst.Resources.DictionaryType.None, style));
                        builder.Append(' ');
                    }
                }
            }
            TrimBuilder(ref builder, PayloadLoader.GetString(51283));

            return builder.ToString();
        }

        /// <summary>
        /// Gets the element data.
        /// </summary>
        /// <param name="subElement">The sub element.</param>
        /// <param name="style">The style.</param>
        /// <returns>System.String.</returns>
        public override string GetElementData(int subElement, Styling style)
        {
            // The integer from the base-class signature is cast straight to UKSubElement.
            string str = GetElementData((UKSubElement)subElement, style);

            return str;
        }

        /// <summary>
        /// Gets the element data.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>System.String[][].</returns>
        public UKCountry.ElementList GetElementDataTest(UKCountry.UKElement element)
        {
            // Unlike GetElementData, this counts every entry, main or sub, against MaxQty: with 5
            // entries and MaxQty 3, only the first three are returned.
            int qty = this.MainElementPairs[(int)element].MaxQty;
            var data = m_ParentElements[(int)element];
            if (data.Count > qty)
            {
                var list = new ElementList(qty);
                for (int i = 0; i < qty; i++)
                {
                    list.Add(data[i]);
                }
                return list;
            }
            // When the group is at or under MaxQty, the list is built from the whole group.
            return new ElementList(data);
        }
    }
}
