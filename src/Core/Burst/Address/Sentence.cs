namespace SydaVan.Core.Burst.Address
{
    using SydaVan.Core.Burst.Resources;
    using SydaVan.Core.Indexes;
    using SydaVan.Core.PAF.Resources;
    using System.Text;

    public partial class Sentence : SydaVan.Core.Burst.Base.Sentence
    {
        /// <summary>
        /// The delegate used to define a dictionary lookup match.
        /// </summary>
        /// <param name="w">The word to compare with various matches</param>
        /// <returns>The number of words matched</returns>
        public delegate int MatchDelegate(Word w);

        public Sentence(string Sentence, Set split, Set keep, Set attached) : base (Sentence, split, keep, attached)
        {
            this.TypeOffset = 100;
        }

        internal int DictionaryOffset => TypeOffset;
        internal new Word Last => (Word)LastWord;
        internal int GetLineFormatting => TypeOffset;
        internal string Extent => BaseValue;
        internal int CheckForDataHazards(Set subSplit) => FindHazards(subSplit);

        /// <summary>
        /// Drops the hazard matches from every word of the line.
        /// </summary>
        internal void ClearDataHazards(Set subSplit)
        {
            foreach (Word word in this)
                word.Matches[(int)DictionaryType.Hazards] = null;
        }

        /// <summary>
        /// This diagnostic call returns every word of the sentence with its style
        /// </summary>
        internal string BuildContext()
        {
            StringBuilder wip = new StringBuilder();

            foreach (Word xyz in this)
            {
                wip.Append(xyz.ToString() + "@" + xyz.Style + "//");
            }

            return wip.ToString();
        }

        /// <summary>
        /// Reset the pattern sense to undetermined for all words within the sentence
        /// </summary>
        public void ResetPatterns()
        {
            foreach (Word xyz in this)
            {
                // '=' marks the pattern as undetermined; extent is cleared as well so no earlier
                // match length remains.
                xyz.PatternTypeCode = '=';
                xyz.extent = 0;
            }
        }

        /// <summary>
        /// Reset all of the hints about what this word might be
        /// </summary>
        public void ResetWordPatternsAndRules()
        {
            foreach (Word xyz in this)
            {
                xyz.PatternTypeCode = '=';
                // ' ' also makes ToString(Styling) skip a word, so this reset must come before
                // building output again.
                xyz.RuleTypeCode = ' ';
                xyz.m_RuleAllocatedActiveMatchSet = 0;
            }
        }

        /// <summary>
        /// Build the output string using the formatting rules applied for spacing and styles
        /// </summary>
        /// <param name="style">The style to use</param>
        /// <returns>a string</returns>
        public string ToString(Styling style)
        {
            StringBuilder result = new StringBuilder();
            Word word = (Word)this.First();
            while (word != null)
            {
                result.Append(word.GetCasedText(style));

                do
                {
                    // Skip the words a longer match absorbed, marked by RuleTypeCode ' ', so each
                    // multi-word match prints only through its first word.
                    word = (Word)word.Next;
                }
                while (word != null && word.RuleTypeCode == ' ');
            }

            return result.ToString();
        }

        /// <summary>
        /// Attempt to match a single word and individually inspect it
        /// </summary>
        /// <param name="matchDelegate">A delegate to perform the match with</param>
        public void MatchSingleDB(MatchDelegate matchDelegate, DictionaryType dictType, char tokenin)
        {
            Word word = (Word)this.First();
            while (word != null)
            {
                int current = matchDelegate(word);
                // A count of zero or less marks the word '?' and leaves its allocated match set
                // unchanged.
                char token = current > 0 ? tokenin : '?';
                word.PatternTypeCode = token;
                word.RuleTypeCode = token;
                if (current > 0)
                    word.m_RuleAllocatedActiveMatchSet = (int)dictType - this.TypeOffset;

                // A match of n words tags the first word and marks the next n - 1 words with ' ',
                // so the outer loop resumes after the whole match; a count of 0 or 1 moves on one
                // word.
                for (int x = 0; x < current - 1; x++)
                {
                    word = (Word)word.Next;
                    if (word != null)
                        word.RuleTypeCode = ' ';
                }

                if (word != null)
                    word = (Word)word.Next;
            }
        }

        public void RemoveDuplicateAdjecentWords(Styling style = null)
        {
            string previous;

            // Without a style the comparison is left to the base class over the whole sentence.
            if (style == null)
            {
                base.RemoveDuplicateAdjecentWords();
                return;
            }

            if (this.First() == null)
                return;

            Word cur = (Word)this.First();

            previous = null;
            while (cur != null)
            {
                string text = cur.GetCasedText(style);

                // Only the second of two equal neighbouring texts is removed, and only when it is
                // longer than one character; previous is not updated, so a run of three equal
                // words loses both repeats.
                if (text == previous
                        && cur.Length > 1)
                {
                    cur.Remove();
                }
                else
                    previous = text;

                cur = (Word)cur.Next;
            }
        }
    }
}
