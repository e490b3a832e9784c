/*
 * Breaks a block of text into a chain of Sentence objects. SetupSentences splits the text on a
 * primary separator string, then splits again any line containing characters from the secondary
 * set, building an AddressLine or CandidateLine for each piece according to the paragraph type.
 * RewritePopulatedLinePosition links each piece to the last stored sentence, keeps only non-empty
 * ones, and records the last populated index that LastPopulatedLine reads. Enumeration walks the
 * next links from the first stored sentence rather than iterating the list itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SydaVan.Core.Burst.Functions;
using SydaVan.Core.Burst.Resources;


namespace SydaVan.Core.Burst.Base
{
    public class Paragraph : IEnumerable<Sentence>
    {


        #region Private Fields

        /// <summary>
        /// Holds only sentences with a Count above zero, in input order. It stays null for a
        /// Paragraph built with the parameterless constructor until SetupSentences runs.
        /// </summary>
        protected internal List<Sentence> m_baseSentence;
        
        private int _LastPopulatedLinePosition = 0;

        #endregion

        #region Public Enumerators

        public enum ParagraphType
        {
            Base,
            Address
        }

        #endregion

        #region Public Properties

        public Sentence LastPopulatedLine
        {
            get
            {
                // Returns null when no sentences are stored, or when UpdateLastPopulatedIndex has
                // set the position to -1 because every sentence is empty.
                return m_baseSentence != null && m_baseSentence.Count > 0 && _LastPopulatedLinePosition >= 0 ? m_baseSentence[_LastPopulatedLinePosition] : null;
            }
        }

        public int LastPopulatedLinePosition
        {
            get
            {
                return _LastPopulatedLinePosition;
            }
        }

        public List<Sentence> Sentences
        {
            get
            {
                return m_baseSentence;
            }
        }        
        #endregion

        #region Constructors

        public Paragraph(string paragraph, string LineSplit, Set SecondaryLineSplit, Set split, Set keep, Set attached, ParagraphType paraTypes)
        {
            SetupSentences(paragraph, LineSplit, SecondaryLineSplit, split, keep, attached, paraTypes);
        }



        public Paragraph() { }

        #endregion

        #region Protected Methods

        protected internal void SetupSentences(string paragraph, string LineSplit, Set SecondaryLineSplit, Set split, Set keep, Set attached, ParagraphType paraTypes)
        {
            // StringSplitOptions.None keeps empty lines, so they still produce sentences and are
            // dropped later only if their Count is zero. Text with no separator gives a single
            // line.
            string[] LineBreaks = paragraph.Split(new string[] { LineSplit }, System.StringSplitOptions.None);

            m_baseSentence = new List<Sentence>();

            string thisLine;

            int baseCnt;

            for (baseCnt = 0; baseCnt < LineBreaks.Length; baseCnt++)
            {
                bool AddressLine = paraTypes == ParagraphType.Address;

                thisLine = LineBreaks[baseCnt];
                               

                // A line holding any secondary separator is broken into sub-lines, and each
                // sub-line becomes its own sentence in place of the whole line.
                if (OtherFunctions.HasAnyFlaggedCharacter(thisLine, SecondaryLineSplit))
                {
                   var SubLines = OtherFunctions.SplitOnSecondaryLineBreaks(thisLine, SecondaryLineSplit);

                    foreach (WordMatch word in SubLines)
                    {
                        Sentence snt;

                        if (AddressLine)
                        {
                            snt = new AddressLine(word.Value, split, keep, attached);
                        }
                        else
                        {
                            snt = new CandidateLine(word.Value, split, keep, attached);
                        }

                        RewritePopulatedLinePosition(snt);

                    }

                    // Skips building a whole-line sentence below, so the same text is not added
                    // twice.
                    continue;
                }

                Sentence sent;

                if (AddressLine)
                {
                    sent = new AddressLine(thisLine, split, keep, attached);
                }
                else
                {
                    sent = new CandidateLine(thisLine, split, keep, attached);
                }

                RewritePopulatedLinePosition(sent);

            }

            
        }


        #endregion

        #region Setup Methods




        private void RewritePopulatedLinePosition(Sentence snt)
        {
            Sentence lastPopulated;

            if (m_baseSentence != null && m_baseSentence.Count > 0)
            {
                lastPopulated = m_baseSentence[m_baseSentence.Count - 1];
            }
            else
            {
                lastPopulated = null;
            }

            // The previous link is set even on an empty sentence that is then discarded, so that
            // sentence still points at the last stored one.
            snt.previous = lastPopulated;

            snt.paragraph = this;

            // Only sentences that aren't empty are added to the paragraph
            if (snt.Count <= 0) return;

            m_baseSentence.Add(snt);

            if (lastPopulated != null)
            {
                // This forward link is what the enumerator follows, so discarded empty sentences
                // are never reached through it.
                lastPopulated.next = snt;
            }

            // We can use Count here as it's a 0 based array
            if (snt.Count <= 0) return;

            // The position becomes the index of the sentence just appended.
            _LastPopulatedLinePosition = m_baseSentence.Count - 1;
        }

        internal void UpdateLastPopulatedIndex()
        {
            int lp = m_baseSentence.Count;

            // Walks back past trailing empty sentences. Example: counts [3, 0, 0] start lp at 3,
            // then step to 2, then to 1, so the position becomes 0. If every sentence is empty,
            // the position becomes -1.
            while (lp > 0 && m_baseSentence[lp - 1].Count == 0)
            {
                lp--;
            }

            _LastPopulatedLinePosition = lp - 1;
        }

        #endregion

        #region Housekeeping Methods

        public Sentence this[int i]
        {
            get
            {
                // Returns null instead of throwing when the list is empty or unset. An
                // out-of-range index on a non-empty list still throws from List.
                if(m_baseSentence == null || m_baseSentence.Count <= 0) return null;

                return m_baseSentence[i]; } 
            
        }

        public IEnumerator<Sentence> GetEnumerator()
        {
            // Follows next links starting from this[0]. An empty paragraph yields nothing because
            // this[0] returns null.
            for (Sentence enm = this[0]; enm != null; enm = enm.next) yield return enm;
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }


        #endregion
        #region Overriden methods

        public override string ToString()
        {

            System.Text.StringBuilder sb = new System.Text.StringBuilder(100);

            foreach (var v in m_baseSentence)
            {
                sb.Append(v.Value);
                sb.Append("\r\n");
            }

            // Removes the CRLF appended after the last sentence, so lines are separated rather
            // than terminated.
            if (sb.Length > 2)
                sb.Remove(sb.Length - 2, 2);

            return sb.ToString();
        }
        #endregion
    }
}
