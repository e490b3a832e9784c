/*
 * Builds the text and output elements for a token of an address sentence, where words are linked
 * through Previous and Next, may own child words, and carry a pattern code, a rule code and a list
 * of matches. BuildStyledText joins a word with its children, and BuildTextFrom follows Next for
 * as long as the next word's Symbol is '='. RenderText walks forward from a word and picks a
 * rendering branch by rule code, using AppendStyledWord and AppendDictionaryWord. Those helpers
 * move the caller's Scanner by ref onto the last word they consumed, so the walk resumes after it.
 * CreateElement cuts the supplied text the word covers, cases it by dictionary type and wraps it
 * in a Components.Word element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Address {
    /// <summary>
    /// WordBase : Objectify class for the processing of words
    /// </summary>
    public partial class Word : Base.Word {
        #region Enums

        public enum WordTypes : int {
            CountryTrace = 125,
            Country = 67
        }

        #endregion

        #region Vars

        /// <summary>
        /// PatternTypeCode chooses the casing branch in BuildStyledText and is exposed as Symbol,
        /// Style and PatternType, where '=' marks a word joined to the one before. RuleTypeCode is
        /// read through RuleAllocatedType, where '&gt;' marks a continuation and ' ' a pass-through
        /// word in RenderText.
        /// </summary>
        internal char PatternTypeCode, RuleTypeCode;
        /// <summary>
        /// Index into matches for the match set in use; RenderText treats -1 as no active set.
        /// </summary>
        public System.Int32 m_RuleAllocatedActiveMatchSet;
        /// <summary>
        /// Null when the word has no parts; when set it must hold at least one word, because
        /// CreateElement reads its last entry for the end offset.
        /// </summary>
        internal System.Collections.Generic.List<Word> ChildWords;

        public Word() { }
        public Word(string thisWord, Sentence sentence) : base(thisWord, sentence) { }
        public Word(string thisWord, int baseIndex, Sentence sentence) : base(thisWord, baseIndex, sentence) { }
        public Word(string thisWord, Word previousWord, int index, Sentence sentence) : base(thisWord, previousWord, index, sentence) { }

        /// <summary>
        /// Symbol and Style are both aliases of PatternTypeCode.
        /// </summary>
        internal char Symbol => PatternTypeCode;
        internal char Style => PatternTypeCode;
        internal Sentence BaseTag => Sentence;
        /// <summary>
        /// Callers pass '\0' after a head word and ' ' after children or rendered words.
        /// </summary>
        internal string Spacer(char removeDuplicates) => GetPostSeparator(removeDuplicates);
        internal SydaVan.Core.Burst.Resources.DictionaryDBItemMatch GetMatch() => matches[ActiveMatchSet];

        #endregion

        #region Properties

        public char RuleAllocatedType {
            get {
                return this.RuleTypeCode;
            }
        }

        public char PatternType {
            get {
                return this.PatternTypeCode;
            }
        }

        /// <summary>
        /// Slot 0 of matches is read as the hazard match, whatever the active set is.
        /// </summary>
        public SydaVan.Core.Burst.Resources.HazardItem Hazard {
            get {
                return (SydaVan.Core.Burst.Resources.HazardItem)this.matches[0].Item;
            }
        }

        internal System.Int32 ActiveMatchSet {
            get {
                return this.m_RuleAllocatedActiveMatchSet;
            }
        }

        internal List<Word> Children {
            get {
                return this.ChildWords;
            }
        }

        /// <summary>
        /// Does any part of this word carry the continuation tag?
        /// </summary>
        internal bool EndsWithTag() {
            // Only the children are checked, never the word itself, and a word without children
            // returns false.
            if (this.Children == null) {
                return false;
            }

            foreach (Word Child in this.Children) {
                if (Child.RuleAllocatedType == '>') {
                    return true;
                }
            }

            return false;
        }

        public Word Previous {
            get {
                return (Word)base._Previous;
            }

            set {
                base._Previous = value;
            }
        }

        public Word Next {
            get {
                return (Word)base._Next;
            }

            set {
                base._Next = value;
            }
        }

        public Sentence Sentence {
            get {
                return (Sentence)base._Sentence;
            }
        }

        /// <summary>
        /// Slot 2 of matches is read as country data and passed to the title-casing helpers.
        /// </summary>
        internal SydaVan.Core.Burst.Resources.CountryItem CountryInfo {
            get {
                return (SydaVan.Core.Burst.Resources.CountryItem)this.matches[2].Item;
            }
        }

        #endregion

        #region Miscellaneous

        /// <summary>
        /// The words value without any casing applied
        /// </summary>
        /// <returns>The current value</returns>
        internal string GetPlainText() {
            // The last scanned part is discarded; only the unstyled text is wanted.
            Word Scanned;

            return this.GetTextUpTo(out Scanned);
        }

        internal string GetTextUpTo(out SydaVan.Core.Burst.Address.Word Scanned) {
            return this.BuildStyledText(out Scanned, null);
        }

        /// <summary>
        /// Performs the words value, cased according to prevailing rules
        /// </summary>
        /// <param name="Scanned">The last part of the word that was scanned</param>
        /// <returns>The current value, cased at this timme</returns>
        internal string BuildStyledText(out SydaVan.Core.Burst.Address.Word Scanned, Styling Styling) {
            // Scanned starts at this word, so a word with no children reports itself.
            Word Scanner = this;

            Scanned = this;

            System.Text.StringBuilder m_Buff = new System.Text.StringBuilder(50);

            // The head word uses Spacer('\0') while children use Spacer(' '), so the two kinds of
            // separator can differ.
            m_Buff.Append(Scanner.ToString());
            m_Buff.Append(Scanner.Spacer('\0'));

            if (Scanner.Children != null) {
                foreach (Word Child in Scanner.Children) {
                    m_Buff.Append(Child.ToString());
                    m_Buff.Append(Child.Spacer(' '));
                    Scanned = Child;
                }
            }

            // Only trailing spaces are removed, which drops the separator after the last part.
            Case.TrimRightChars(ref m_Buff, ' ');

            string UpperBuffer;

            // A null styling returns the joined text unchanged; GetPlainText relies on this.
            if (Styling == null) {
                UpperBuffer = m_Buff.ToString();
            } else {
                switch (Styling.Casing) {
                // The casing is chosen by the head word's pattern code alone, for example 'G'
                // gives TitleGeographic; children never affect the choice.
                case Base.Styling.CasingType.CleansedNatural:
                    switch (this.PatternType) {
                    case 'A':
                    case 'a':
                        UpperBuffer = m_Buff.ToString().Capitalise(this.CountryInfo);
                        break;
                    case 'G':
                    case 'g':
                        UpperBuffer = m_Buff.ToString().TitleGeographic(this.CountryInfo);
                        break;
                    case 'E':
                    case 'e':
                        UpperBuffer = m_Buff.ToString().TitleEntityName(this.CountryInfo);
                        break;
                    default:
                        UpperBuffer = m_Buff.ToString().Title(this.CountryInfo);
                        break;
                    }

                    break;
                case Base.Styling.CasingType.CleansedUpper:
                    UpperBuffer = m_Buff.ToString().ToUpper();
                    break;
                // Any other casing, such as AsSupplied, leaves the joined text as it is.
                default:
                    UpperBuffer = m_Buff.ToString();
                    break;
                }
            }

            return UpperBuffer;
        }

        internal string GetTextUntilBreak() {
            // Scanned is null, so BuildTextFrom does not report the last word back.
            Word Scanned = null;

            return this.BuildTextFrom(ref Scanned, null);
        }

        /// <summary>
        /// Collects the word together with any words joined to it by '='
        /// </summary>
        /// <param name="Scanned">Receives the last word collected, when not null</param>
        /// <returns>The collected value, cased according to the styling</returns>
        internal string BuildTextFrom(ref SydaVan.Core.Burst.Address.Word Scanned, Styling Styling) {
            Word Scanner = this, Last = null;
            System.Text.StringBuilder b = new StringBuilder(50);

            // The loop always takes this word, then each following '=' word; for A, =B, C it
            // builds "A B " and stops at C, with Last set to B.
            do {
                b.Append(Scanner.ToString());
                b.Append(' ');
                Last = Scanner;
                Scanner = Scanner.Next;
            } while (Scanner != null && Scanner.Symbol == '=');

            Case.TrimRightChars(ref b, ' ');

            // The last word is written back only when the caller passed a non-null value;
            // RenderText passes its Scanner, which then moves onto the last joined word.
            if (Scanned != null) {
                Scanned = Last;
            }

            // Null or AsSupplied styling gives raw text, CleansedUpper gives upper case, and every
            // other casing goes to CamelCase.
            if (Styling == null || Styling.Casing == Base.Styling.CasingType.AsSupplied) {
                return b.ToString();
            }

            if (Styling.Casing == Base.Styling.CasingType.CleansedUpper) {
                return b.ToString().ToUpper();
            }

            return b.ToString().CamelCase();
        }

        internal string GetCasedText(Styling Styling) {
            // ShowAll is false, so the version and country suppression flags apply.
            return this.RenderText(Styling, false);
        }

        /// <summary>
        /// Standard Forward traverse, returns the value, formatting accordingly according to the allocated rule types
        /// </summary>
        /// <returns>A string representative of the Words from the point forwards</returns>
        internal string RenderText(Styling Styling, bool ShowAll) {
            Word Scanner = this;
            // The active set of the starting word is used to look up every word in the walk.
            int MatchSet = Scanner.ActiveMatchSet;
            System.Text.StringBuilder StatusVal = new StringBuilder(50);

            while (Scanner != null) {
                // Item is null when no set is active or when this word has no match in that slot.
                SydaVan.Core.Burst.Resources.DictionaryDBItem Item = (MatchSet == -1 || Scanner.matches[MatchSet] == null) ? null : Scanner.matches[MatchSet].DictionaryItem;

                switch (Scanner.RuleAllocatedType) {
                // A ' ' word adds no text; the walk only moves past it.
                case ' ':
                    break;
                case 'Z':
                case 'z':
                    // Styling is dereferenced here. GetTextUpTo moves Scanner onto its last child,
                    // or leaves it on the word, and the Next step below continues from there.
                    if (Styling.Casing != Base.Styling.CasingType.AsSupplied) {
                        StatusVal.Append(Scanner.GetTextUpTo(out Scanner).ToUpper());
                    } else {
                        StatusVal.Append(Scanner.GetTextUpTo(out Scanner));
                    }

                    break;
                case 'M':
                    // BuildTextFrom moves Scanner onto the last '='-joined word, and the separator
                    // is taken from that word.
                    StatusVal.Append(Scanner.BuildTextFrom(ref Scanner, Styling));
                    StatusVal.Append(Scanner.Spacer(' '));
                    break;
                case 'V': {
                        System.Text.StringBuilder Version = new StringBuilder();

                        // The version text is always built, because building it also advances
                        // Scanner, even when the text is then dropped.
                        AppendStyledWord(ref Scanner, ref Version, Item, Styling, false);

                        // The text is kept when ShowAll is set, when versions are not suppressed,
                        // when there is no item, or when the item's own SuppressVersion is false;
                        // the cast requires Item to be a CountrySpecificInfomationItem.
                        if (ShowAll || !Styling.SuppressVersions || Item == null || !((SydaVan.Core.Burst.Resources.CountrySpecificInfomationItem)Item).SuppressVersion) {
                            StatusVal.Append(Version);
                        }

                        break;
                    }
                case 'C': {
                        System.Text.StringBuilder Country = new StringBuilder();

                        AppendStyledWord(ref Scanner, ref Country, Item, Styling, false);

                        // Country text is dropped only when SuppressCountry is set and ShowAll is
                        // not.
                        if (ShowAll || !Styling.SuppressCountry) {
                            StatusVal.Append(Country);
                        }

                        break;
                    }
                default:
                    AppendStyledWord(ref Scanner, ref StatusVal, Item, Styling, false);
                    break;
                }

                // Scanner can only be null here if a helper set it so; otherwise the walk moves to
                // the next word.
                if (Scanner != null) {
                    Scanner = Scanner.Next;
                }

                // The walk continues only into '>' or ' ' words. For rule codes M, >, X it renders
                // the first two words and stops before X, because X starts a separate unit.
                if (Scanner != null && Scanner.RuleAllocatedType != '>' && Scanner.RuleAllocatedType != ' ') {
                    Scanner = null;
                }
            }

            return StatusVal.ToString();
        }

        internal void AppendStyledWord(ref SydaVan.Core.Burst.Address.Word Scanner, ref System.Text.StringBuilder Buffer, SydaVan.Core.Burst.Resources.DictionaryDBItem Item, Styling Styling, bool UpperCase) {
            // Dictionary text is used only when an item exists and the styling asks for dictionary
            // casing; otherwise the '='-joined source text is used.
            if (Item != null && Styling.UseDictionaryCasing) {
                AppendDictionaryWord(ref Scanner, ref Buffer, Item, Styling, UpperCase);
            } else if (UpperCase) {
                Buffer.Append(Scanner.BuildTextFrom(ref Scanner, Styling).ToUpper());
            } else {
                Buffer.Append(Scanner.BuildTextFrom(ref Scanner, Styling));
            }

            // Scanner now sits on the last consumed word, so its separator ends the appended text.
            Buffer.Append(Scanner.Spacer(' '));
        }

        private void AppendDictionaryWord(ref SydaVan.Core.Burst.Address.Word Scanner, ref System.Text.StringBuilder Buffer, SydaVan.Core.Burst.Resources.DictionaryDBItem Item, Styling Styling, bool UpperCase) {
            if (UpperCase) {
                // The item's stored casing replaces the word's own text; AsSupplied keeps the
                // plain source text.
                Buffer.Append(Item.ValueUpperCased);
            } else {
                switch (Styling.Casing) {
                case Base.Styling.CasingType.CleansedUpper:
                    Buffer.Append(Item.ValueUpperCased);
                    break;
                case Base.Styling.CasingType.CleansedNatural:
                    Buffer.Append(Item.ValueNaturalCased);
                    break;
                case Base.Styling.CasingType.AsSupplied:
                    Buffer.Append(Scanner.GetPlainText());
                    break;
                }
            }

            // The following '=' words are skipped because the dictionary value already covers
            // them.
            while (Scanner.Next != null && Scanner.Next.Symbol == '=') {
                Scanner = Scanner.Next;
            }

            // Following '>' words are then absorbed, each one preceded by the separator of the
            // word before it.
            Word Part = Scanner.Next, Last = Scanner;

            while (Part != null && Part.RuleAllocatedType == '>') {
                Buffer.Append(Last.Spacer(' '));

                if (UpperCase) {
                    // BuildStyledText moves Part onto its last child, so the next Part is that
                    // child's Next.
                    Buffer.Append(Part.BuildStyledText(out Part, Styling).ToUpper());
                } else {
                    Buffer.Append(Part.BuildStyledText(out Part, Styling));
                }

                Last = Part;
                Part = Part.Next;
            }

            // Scanner is left on the last consumed word, so the caller's Next step resumes after
            // the continuation.
            Scanner = Last;
        }

        #endregion

        #region Operatives

        public Element CreateElement(SydaVan.Core.Burst.Resources.DictionaryType type, int elementType, Element lastElement = null) {
            // The span runs from this word's offset to the end of its last child, or to its own
            // end when it has no children.
            int Start = this.Offset;
            int End = 0;
            bool HasChildren = this.Children != null;

            if (HasChildren) {
                Word LastChild = this.Children[this.Children.Count - 1];
                End = LastChild.Offset + LastChild.Length;
            } else {
                End = this.Offset + this.Length;
            }

            string Supplied = this.sentence.AsSupplied;
            // The length is clipped when the span passes the end of the supplied text: with length
            // 20, Start 15 and End 23, it takes 5 characters.
            string v = Supplied.Substring(Start, (End > Supplied.Length) ? Supplied.Length - Start : End - Start);
            string CountryStr;

            // The display text comes from the '='-joined words and is cased according to the
            // dictionary type.
            switch (type) {
            case SydaVan.Core.Burst.Resources.DictionaryType.UKCompanyInfomation:
            case SydaVan.Core.Burst.Resources.DictionaryType.UKCompanyKnown:
                CountryStr = this.GetTextUntilBreak().CompanyCase();
                break;
            case SydaVan.Core.Burst.Resources.DictionaryType.UKDepartmentInfomation:
                CountryStr = this.GetTextUntilBreak().DeptCase();
                break;
            case SydaVan.Core.Burst.Resources.DictionaryType.UKJobTitleDictionary:
                CountryStr = this.GetTextUntilBreak().JobCase();
                break;
            case SydaVan.Core.Burst.Resources.DictionaryType.UKZIPFormatsDictionary:
                string ZIPFormat = "";

                // For this type the matches slot is the type value minus the sentence's
                // DictionaryOffset; an empty slot leaves the format string empty.
                if (this.matches[(Int32)type - this.Sentence.DictionaryOffset] != null) {
                    ZIPFormat = ((SydaVan.Core.Burst.Resources.CountrySpecificInfomationItem)this.matches[(Int32)type - this.Sentence.DictionaryOffset].DictionaryItem).ZIPFormat;
                }

                CountryStr = this.GetTextUntilBreak().FormatUKZIP(ZIPFormat);
                break;
            case SydaVan.Core.Burst.Resources.DictionaryType.UKNumericFormats:
                CountryStr = this.GetTextUntilBreak().ToUpper();
                break;
            default:
                CountryStr = this.GetTextUntilBreak().Title(this.CountryInfo);
                break;
            }

            Element e = null;

            // A word with a continuation child gets an element with no dictionary item and returns
            // early, before Prev is set.
            if (this.EndsWithTag()) {
                return new Components.Word(v, CountryStr, this.Offset, this.Hazard, this.PatternType, null, elementType);
            }

            // Hazards indexes matches by the raw type value, other types subtract
            // DictionaryOffset, and None passes no item; "as" yields null when the item is not a
            // DictionaryDBItem.
            if (type == SydaVan.Core.Burst.Resources.DictionaryType.Hazards) {
                e = new Components.Word(v, CountryStr, this.Offset, this.Hazard, this.PatternType, this.matches[(Int32)type].Item as SydaVan.Core.Burst.Resources.DictionaryDBItem, elementType);
            } else if (type != SydaVan.Core.Burst.Resources.DictionaryType.None) {
                e = new Components.Word(v, CountryStr, this.Offset, this.Hazard, this.PatternType, this.matches[(Int32)type - this.Sentence.DictionaryOffset].Item as SydaVan.Core.Burst.Resources.DictionaryDBItem, elementType);
            } else {
                e = new Components.Word(v, CountryStr, this.Offset, this.Hazard, this.PatternType, null, elementType);
            }

            // Links the new element to the one built before it, when one was given.
            e.Prev = lastElement;
            return e;
        }

        #endregion
    }
}
