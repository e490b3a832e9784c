/*
 * Word is an address token that sits in a chain of neighbouring words and holds match items in the
 * inherited matchItems slots, indexed by position. Its methods turn the word, and the words it
 * reaches, into text in three ways. FormatWithStyling joins the word with its inner list of words.
 * FormatCasedLine follows successors returned by wsm for as long as each one's wxb code is '='.
 * FormatDictionaryEntry walks words whose wyb code is ' ' or '>', and delegates to
 * AppendDictionaryValue and AppendLinkedWords, which move a shared ref Word cursor forward.
 * CreateElement slices the source text covered by the word out of ownerSentence and pairs it with
 * a formatted value and, for most dictionary types, a match item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Data.DBAddress;
using SydaVan.Core.Burst.Formatter;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Burst;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// Word Class
    /// </summary>
    public class Word : Base.Word
    {
        public enum WordTypes
        {
            CountryTrace = 125,
            Country = 67
        }
        
        /// <summary>
        /// Backs ActiveMatchSet and starts at 0. Because the field is public, outside code can set
        /// it directly even though the property is read-only and internal.
        /// </summary>
        public int m_RuleAllocatedActiveMatchSet = 0;

        /// <summary>
        /// Backs RuleAllocatedType and holds '\0' until something assigns it.
        /// </summary>
        internal char RuleTypeCode;

        /// <summary>
        /// Backs PatternType and holds '\0' until something assigns it.
        /// </summary>
        internal char PatternTypeCode;

        /// <summary>
        /// returns the previous Address Element
        /// </summary>
        public Word Previous
        {
            get
            {
                // The cast lets a null result through but throws InvalidCastException if wdk
                // returns an object that is not a Word.
                Word obj = (Word)SelfHolder187.wdk(this);
                return obj;
            }
            set
            {
                SelfHolder188.wdm(this, value);
            }
        }
        /// <summary>
        /// Returns the next Address Element
        /// </summary>
        public Word Next
        {
            get
            {
                Word obj = (Word)SelfHolder189.wdo(this);
                return obj;
            }
            set
            {
                SelfHolder190.wdq(this, value);
            }
        }
        /// <summary>
        /// Get the Sentence currently being processed
        /// </summary>
        public Sentence Sentence
        {
            get
            {
                Sentence obj = (Sentence)SelfHolder191.wds(this);
                return obj;
            }
        }

        public char RuleAllocatedType
        {
            get
            {
                char b = RuleTypeCode;
                return b;
            }
        }

        public char PatternType
        {
            get
            {
                char b = PatternTypeCode;
                return b;
            }
        }
        /// <summary>
        /// Shortcut to get a hold of the Hazard
        /// </summary>
        public HazardItem Hazard
        {
            get
            {
                // Reads slot 0 of matchItems, so matchItems needs at least one element, and
                // whatever wdi returns for that slot must be a HazardItem or null, or the cast
                // throws.
                HazardItem r = (HazardItem)SelfHolder186.wdi(matchItems[0]);
                return r;
            }
        }

        /// <summary>
        /// Active match set allocated by the rules
        /// </summary>
        internal int ActiveMatchSet
        {
            get
            {
                int r = m_RuleAllocatedActiveMatchSet;
                return r;
            }
        }


        /// <summary>
        /// Starts as null, and Words hands out this same list reference, so changes made through
        /// Words change this word's list.
        /// </summary>
        internal List<Word> InnerWords = null;

        /// <summary>
        /// Inner words held by this word
        /// </summary>
        internal List<Word> Words
        {
            get
            {
                List<Word> r = InnerWords;
                return r;
            }
        }

        /// <summary>
        /// Country item of the Word
        /// </summary>
        internal CountryItem CountryItem
        {
            get
            {
                // Reads slot 2 of matchItems, so matchItems needs at least three elements, and the
                // cast throws if wdi returns something that is not a CountryItem.
                CountryItem r = (CountryItem)SelfHolder186.wdi(matchItems[2]);
                return r;
            }
        }



        /// <summary>
        /// Is any of the words a '>' link
        /// </summary>
        /// <returns></returns>
        internal bool ContainsMarkup()
        {
            // Returns false when the list from wxv is null or empty, and stops scanning at the
            // first word whose wyb code is '>'.
            bool rrr = false;

            if (SelfHolder452.wxv(this) != null)
            {
                foreach (Word o in SelfHolder452.wxv(this))
                {
                    if (SelfHolder455.wyb(o) == '>')
                    {
                        rrr = true;
                        break;
                    }
                }
            }

            return rrr;
        }
        /// <summary>
        /// Get Word as a string
        /// </summary>
        /// <returns></returns>
        internal string GetLine()
        {
            // The last word reported by GetTextWithLastWord is thrown away, because only the text
            // is needed here.
            Word W = null;
            return GetTextWithLastWord(out W);
        }

        /// <summary>
        /// Get Word as a string and the last Word to be added
        /// </summary>
        /// <param name="W"></param>
        /// <returns></returns>
        internal string GetTextWithLastWord(out Word W)
        {
            return FormatWithStyling(out W, null);
        }

        /// <summary>
        /// Get the Word and a style modification return the last Word to be added
        /// </summary>
        /// <param name="W"></param>
        /// <param name="Style"></param>
        /// <returns></returns>
        internal string FormatWithStyling(out Word W, Styling Style)
        {
            // W starts as this word, so if wxf yields no words the caller gets this word back;
            // otherwise W ends on the last word iterated. The head word is passed '\0' to wec,
            // while each inner word is passed ' '.
            Word Current = this;
            W = this;
            StringBuilder SB = InstanceHolder228.une(50);
            InstanceHolder221.umq(SB, SingletonHolder0662.sfz(Current));
            InstanceHolder221.umq(SB, SelfHolder196.wec(Current, '\0'));

            if (SelfHolder444.wxf(Current) != null)
            {
                foreach (Word Theword in SelfHolder444.wxf(Current))
                {
                    InstanceHolder221.umq(SB, SingletonHolder0662.sfz(Theword));
                    InstanceHolder221.umq(SB, SelfHolder196.wec(Theword, ' '));
                    W = Theword;
                }
            }

            // vqm works on the buffer before it becomes a string, which is why the buffer is
            // passed by ref with ' '.
            SelfHolder019.vqm(ref SB, ' ');

            string Text = SingletonHolder0662.sfz(SB);
            // A null Style returns the joined text as is, and GetLine and GetTextWithLastWord
            // always take this path.
            if (Style == null)
            {
                return Text;
            }

            string Result;
            // CleansedNatural picks a formatter from this word's wyj code, matching 'A', 'E' and
            // 'G' in either case, with wyr for every other code; each formatter also gets
            // wyl(this). CleansedUpper sends the text through urg, and any other casing returns
            // the text unchanged.
            switch (Style.Casing)
            {
                case Base.Styling.CasingType.CleansedNatural:
                    switch (SelfHolder459.wyj(this))
                    {
                        case 'A':
                        case 'a':
                            Result = SelfHolder302.wmg(Text, SelfHolder460.wyl(this));
                            break;
                        case 'E':
                        case 'e':
                            Result = SelfHolder461.wyn(Text, SelfHolder460.wyl(this));
                            break;
                        case 'G':
                        case 'g':
                            Result = SelfHolder462.wyp(Text, SelfHolder460.wyl(this));
                            break;
                        default:
                            Result = SelfHolder463.wyr(Text, SelfHolder460.wyl(this));
                            break;
                    }
                    break;
                case Base.Styling.CasingType.CleansedUpper:
                    Result = InstanceHolder281.urg(Text);
                    break;
                default:
                    Result = Text;
                    break;
            }

            return Result;
        }





        /// <summary>
        /// Display As a Word
        /// </summary>
        /// <returns></returns>
        internal string FormatCleansed()
        {
            Word W = null;
            return FormatCasedLine(ref W, null);
        }

        /// <summary>
        /// Display as a Word
        /// </summary>
        /// <param name="W"></param>
        /// <param name="Style"></param>
        /// <returns></returns>
        internal string FormatCasedLine(ref Word W, Styling Style)
        {
            Word O = this;
            Word Last = null;

            StringBuilder sb = InstanceHolder228.une(50);

            // The body runs at least once, for this word, then follows wsm while the next word
            // exists and its wxb code is '='. For example, this word followed by two '=' words and
            // then a word with another code appends three words, each followed by a space.
            do
            {
                InstanceHolder221.umq(sb, SingletonHolder0662.sfz(O));
                InstanceHolder252.upa(sb, ' ');
                Last = O;
                O = SelfHolder383.wsm(O);
            }
            while (SelfHolder095.vwi(O, null) && SelfHolder442.wxb(O) == '=');

            SelfHolder019.vqm(ref sb, ' ');

            // W is replaced with the last appended word only when vwi(W, null) holds.
            // FormatCleansed passes null for W.
            if (SelfHolder095.vwi(W, null))
            {
                W = Last;
            }

            string Result;

            // A null Style or AsSupplied returns the buffer text as built. CleansedUpper goes
            // through urg, and every other casing goes through vfm.
            if ((Style == null) ||
                 (Style.Casing == Base.Styling.CasingType.AsSupplied)       )
            {
                Result = SingletonHolder0662.sfz(sb);
                return Result;
            }

            bool br4 = (Style.Casing == Base.Styling.CasingType.CleansedUpper);

            
            Result = br4 ? InstanceHolder281.urg(SingletonHolder0662.sfz(sb)) : InstanceHolder464.vfm(SingletonHolder0662.sfz(sb));
            return Result;
        }
/// <summary>
/// Value expanded to the full description rather than ST etc etc
/// </summary>
/// <returns></returns>
        internal string FormatStyled(Styling Style)
        {
            // Always passes Coded as false, so 'V' and 'C' words are filtered by the style checks.
            return FormatDictionaryEntry(Style, false);
        }

        /// <summary>
        /// Extended Format
        /// </summary>
        /// <param name="Style"></param>
        /// <param name="Coded"></param>
        /// <returns></returns>
        internal string FormatDictionaryEntry(Styling Style, bool Coded)
        {
            Word W = this;
            // p is taken once, from this word, and is used as the matchItems slot for every word
            // the loop visits. A value of -1, or a null slot, gives a null Ddbi.
            int p = SelfHolder466.wyx(W);
            StringBuilder sbValue = InstanceHolder228.une(50);

            // Each pass handles the current word according to its wyb code. A handler may move W
            // forward through ref. The loop then steps once with wsm and continues only if that
            // word's code is '>' or ' '; otherwise W becomes null and the loop ends.
            while (SelfHolder095.vwi(W, null))
            {
                DictionaryDBItem Ddbi = p == -1 || W.matchItems[p] == null ? null : InstanceHolder465.vfo(W.matchItems[p]);

                switch (SelfHolder455.wyb(W))
                {
                    // A ' ' word adds nothing, but the loop still steps past it.
                    case ' ':
                        break;
                    case 'Z':
                    case 'z':
                        // Style is dereferenced here, so this method needs a non-null Style
                        // whenever a 'Z' word is reached.
                        if (Style.Casing != Base.Styling.CasingType.AsSupplied)
                        {
                            InstanceHolder221.umq(sbValue, InstanceHolder281.urg(SelfHolder467.wyz(W, ref W)));
                        }
                        else
                        {
                            InstanceHolder221.umq(sbValue, SelfHolder467.wyz(W, ref W));
                        }
                        break;
                    case 'M':
                        InstanceHolder221.umq(sbValue, SelfHolder468.wzb(W, ref W, Style));
                        InstanceHolder221.umq(sbValue, SelfHolder196.wec(W, ' '));
                        break;
                    // The value is built in a separate buffer so it can be dropped. It is kept
                    // unless Coded is false, urs(Style) holds and Ddbi is not null; in that case
                    // wzf on Ddbi decides. The cast throws if Ddbi is not a
                    // CountrySpecificInfomationItem.
                    case 'V':
                        {
                            StringBuilder sbPart = InstanceHolder220.umo();
                            AppendDictionaryValue(ref W, ref sbPart, Ddbi, Style, false);

                            bool Append = true;
                            if (!Coded && InstanceHolder286.urs(Style) && Ddbi != null)
                            {
                                Append = !SelfHolder470.wzf((CountrySpecificInfomationItem)Ddbi);
                            }

                            if (Append)
                            {
                                InstanceHolder222.ums(sbValue, sbPart);
                            }
                        }
                        break;
                    // The part is kept when Coded is true or when urm(Style) is false; otherwise
                    // it is built and then discarded.
                    case 'C':
                        {
                            StringBuilder sbPart = InstanceHolder220.umo();
                            AppendDictionaryValue(ref W, ref sbPart, Ddbi, Style, false);

                            if (Coded || !InstanceHolder283.urm(Style))
                            {
                                InstanceHolder222.ums(sbValue, sbPart);
                            }
                        }
                        break;
                    default:
                        // Every call to AppendDictionaryValue in this loop passes Coded as false.
                        // This method's own Coded argument only decides whether 'V' and 'C' parts
                        // are kept.
                        AppendDictionaryValue(ref W, ref sbValue, Ddbi, Style, false);
                        break;
                }

                // Handlers may leave W null through ref, so the step to the next word is guarded.
                if (SelfHolder095.vwi(W, null))
                {
                    W = SelfHolder383.wsm(W);
                }

                if (SelfHolder095.vwi(W, null) && SelfHolder455.wyb(W) != '>' && SelfHolder455.wyb(W) != ' ')
                {
                    W = null;
                }
            }

            return SingletonHolder0662.sfz(sbValue);
        }
        /// <summary>
        /// Append the dictionary value followed by the linked words
        /// </summary>
        /// <param name="W"></param>
        /// <param name="sbValue"></param>
        /// <param name="Ddbi"></param>
        private void AppendLinkedWords(ref Word W, ref StringBuilder sbValue, DictionaryDBItem Ddbi, Styling Style, bool Coded)
        {
            // Only AppendDictionaryValue calls this, and only when Ddbi is not null. When Coded is
            // false, Style must be non-null. A casing outside the three listed cases appends no
            // value.
            if (Coded)
            {
                InstanceHolder221.umq(sbValue, Ddbi.ValueUpperCased);
            }
            else
            {
                switch (Style.Casing)
                {
                    case Base.Styling.CasingType.CleansedUpper:
                        InstanceHolder221.umq(sbValue, Ddbi.ValueUpperCased);
                        break;
                    case Base.Styling.CasingType.CleansedNatural:
                        InstanceHolder221.umq(sbValue, Ddbi.ValueNaturalCased);
                        break;
                    case Base.Styling.CasingType.AsSupplied:
                        InstanceHolder221.umq(sbValue, SelfHolder472.wzj(W));
                        break;
                }
            }

            // Moves W past the chain of following '=' words, so that the linked '>' words are
            // looked for after that whole chain.
            while (SelfHolder095.vwi(SelfHolder383.wsm(W), null) && SelfHolder442.wxb(SelfHolder383.wsm(W)) == '=')
            {
                W = SelfHolder383.wsm(W);
            }

            Word NextWord = SelfHolder383.wsm(W);
            Word LastWord = W;

            // Each following '>' word is preceded by wec of the word before it with ' '. In coded
            // mode its wzl text is passed through urg. NextWord may be moved forward by wzl
            // through ref.
            while (SelfHolder095.vwi(NextWord, null) && SelfHolder455.wyb(NextWord) == '>')
            {
                InstanceHolder221.umq(sbValue, SelfHolder196.wec(LastWord, ' '));

                if (Coded)
                {
                    InstanceHolder221.umq(sbValue, InstanceHolder281.urg(SelfHolder473.wzl(NextWord, ref NextWord, Style)));
                }
                else
                {
                    InstanceHolder221.umq(sbValue, SelfHolder473.wzl(NextWord, ref NextWord, Style));
                }

                LastWord = NextWord;
                NextWord = SelfHolder383.wsm(NextWord);
            }

            // Leaves the caller's cursor on the last word consumed, so the caller's next wsm step
            // lands after the linked words.
            W = LastWord;
        }



        /// <summary>
        /// Append the Word as a dictionary value or as itself
        /// </summary>
        /// <param name="W"></param>
        /// <param name="sbValue"></param>
        /// <param name="Ddbi"></param>
        /// <param name="Style"></param>
        /// <param name="Coded"></param>
        internal void AppendDictionaryValue(ref Word W, ref StringBuilder sbValue, DictionaryDBItem Ddbi, Styling Style, bool Coded)
        {
            // The dictionary value is used only when a dictionary item exists and wse(Style)
            // agrees. Otherwise the word's own wzb text is appended, passed through urg when Coded
            // is true.
            bool UseDictionary = Ddbi != null && SelfHolder379.wse(Style);

            if (UseDictionary)
            {
                AppendLinkedWords(ref W, ref sbValue, Ddbi, Style, Coded);
            }
            else if (Coded)
            {
                InstanceHolder221.umq(sbValue, InstanceHolder281.urg(SelfHolder468.wzb(W, ref W, Style)));
            }
            else
            {
                InstanceHolder221.umq(sbValue, SelfHolder468.wzb(W, ref W, Style));
            }

            // W may have moved during the append, so the separator comes from the last word
            // consumed, not from the word the call started with.
            InstanceHolder221.umq(sbValue, SelfHolder196.wec(W, ' '));
        }

        /// <summary>
        /// Create an output Element for the Word
        /// </summary>
        /// <param name="type">Dictionary type to format with</param>
        /// <param name="elementType"></param>
        /// <param name="lastElement"></param>
        /// <returns></returns>
        public Element CreateElement(DictionaryType type, int elementType, Element lastElement = null)
        {
            // The span starts at wee(this). With a word list from wxv, it ends at vys plus vuk of
            // the list's last element, the one at count minus 1; without a list, it ends at wee
            // plus wdy of this word.
            int Start = SelfHolder197.wee(this);
            int End = 0;

            if (SelfHolder452.wxv(this) != null)
            {
                var LastWord = SelfHolder475.wzp(SelfHolder452.wxv(this), SelfHolder474.wzn(SelfHolder452.wxv(this)) - 1);
                End = SelfHolder126.vys(LastWord) + SelfHolder070.vuk(LastWord);
            }
            else
            {
                End = SelfHolder197.wee(this) + SelfHolder194.wdy(this);
            }

            var SentenceText = SelfHolder008.vpq(ownerSentence);
            // When End is past the sentence length, the length is cut to reach the end of the
            // text. For example, Start 10, End 25 and a sentence length of 20 give a length of 10,
            // which covers characters 10 to 19.
            string Source = InstanceHolder077.ubo(SentenceText, Start, End > InstanceHolder076.ubm(SentenceText) ? InstanceHolder076.ubm(SentenceText) - Start : End - Start);

            string Value;
            switch (type)
            {
                case DictionaryType.UKCompanyInfomation:
                case DictionaryType.UKCompanyKnown:
                    Value = SelfHolder479.wzx(SelfHolder476.wzr(this));
                    break;
                case DictionaryType.UKDepartmentInfomation:
                    Value = SelfHolder478.wzv(SelfHolder476.wzr(this));
                    break;
                case DictionaryType.UKJobTitleDictionary:
                    Value = SelfHolder477.wzt(SelfHolder476.wzr(this));
                    break;
                case DictionaryType.UKZIPFormatsDictionary:
                    {
                        string Format = "";
                        // The dictionary type minus wwk(wzz(this)) gives the matchItems slot for
                        // this word. A null slot leaves Format as the empty string before xad is
                        // applied.
                        int Index = (int)type - SelfHolder434.wwk(SelfHolder480.wzz(this));
                        if (matchItems[Index] != null)
                        {
                            Format = SelfHolder481.xab((CountrySpecificInfomationItem)InstanceHolder465.vfo(matchItems[Index]));
                        }
                        Value = SelfHolder482.xad(SelfHolder476.wzr(this), Format);
                    }
                    break;
                case DictionaryType.UKNumericFormats:
                    Value = InstanceHolder281.urg(SelfHolder476.wzr(this));
                    break;
                default:
                    Value = SelfHolder463.wyr(SelfHolder476.wzr(this), SelfHolder460.wyl(this));
                    break;
            }

            // When xaf holds, the element is built without a match item and is returned before xal
            // links it to lastElement.
            if (SelfHolder483.xaf(this))
            {
                return SelfHolder485.xaj(Source, Value, SelfHolder197.wee(this), SelfHolder484.xah(this), SelfHolder459.wyj(this), null, elementType);
            }

            Element Result;
            // Hazards uses the enum value itself as the slot. Other types subtract the wwk offset,
            // and None carries no match item.
            if (type == DictionaryType.Hazards)
            {
                Result = SelfHolder485.xaj(Source, Value, SelfHolder197.wee(this), SelfHolder484.xah(this), SelfHolder459.wyj(this), SelfHolder186.wdi(matchItems[(int)type]), elementType);
            }
            else if (type != DictionaryType.None)
            {
                Result = SelfHolder485.xaj(Source, Value, SelfHolder197.wee(this), SelfHolder484.xah(this), SelfHolder459.wyj(this), SelfHolder186.wdi(matchItems[(int)type - SelfHolder434.wwk(SelfHolder480.wzz(this))]), elementType);
            }
            else
            {
                Result = SelfHolder485.xaj(Source, Value, SelfHolder197.wee(this), SelfHolder484.xah(this), SelfHolder459.wyj(this), null, elementType);
            }

            // Runs for every element built below xaf, including when lastElement keeps its default
            // of null.
            SelfHolder486.xal(Result, lastElement);
            return Result;
        }
    }
}
