/*
 * Tags, resets, renders and de-duplicates the words of an address sentence, held as a linked list
 * reached through First and Next. MatchSingleDB marks the first word of each matched run with a
 * code and blanks the rule code of the run's later words. ToString then prints each run once.
 */
using System.Linq;
using System.Text;
using SydaVan;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Address.Multi;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.Burst.Address
{
    public class Sentence : Burst.Base.Sentence
    {
        public Sentence(string Sentence, Set split, Set keep, Set attached)
            : base(Sentence, split, keep, attached)
        {
        }

        public string ToString(Styling style)
        {
            Word word;
            StringBuilder sb = new StringBuilder(100);
            // Each run is restyled from its head word only; any following words whose rule code is
            // a blank space are skipped as part of that run.
            word = (Word)this.First;
            while (word != null)
            {
                sb.Append(Burst.Resources.Style.Restyle(word, style));
                do
                {
                    word = (Word)word.Next;
                } while (word != null && word.RuleTypeCode == ' ');
            }
            return sb.ToString();
        }

        internal string ToPlainText()
        {
            StringBuilder sb = new StringBuilder();
            foreach (Word w in this)
            {
                // Each word becomes one CRLF-terminated line: the word in brackets, then its rule
                // code.
                sb.AppendFormat("[{0}]{1}\r\n", w.ToString(), w.RuleTypeCode);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Clears pattern codes and item indexes but leaves rule codes and match sets alone, unlike
        /// ResetWordPatternsAndRules.
        /// </summary>
        public void ResetPatterns()
        {
            foreach (Word word in this)
            {
                word.PatternTypeCode = '=';
                word.itemIndex = 0;
            }
        }

        public void ResetWordPatternsAndRules()
        {
            foreach (Word word in this)
            {
                word.PatternTypeCode = '=';
                word.RuleTypeCode = ' ';
                word.m_RuleAllocatedActiveMatchSet = 0;
            }
        }

        public void MatchSingleDB(MatchDelegate matchDelegate, DictionaryType dictType, char tokenin )
        {
            Word word = (Word)this.First;
            while (word != null)
            {
                // The delegate returns how many consecutive words, starting here, form one match.
                // For example, 3 tags this word, blanks the rule codes of the next two words and
                // moves on to the fourth word. A result of 0 marks the word '?' and advances one
                // word.
                int tokens = matchDelegate(word);
                char c;
                if (tokens > 0)
                {
                    c = tokenin;
                }
                else
                {
                    c = '?';
                }
                word.PatternTypeCode = c;
                word.RuleTypeCode = c;
                bool foundWord = tokens > 0;
                if (foundWord)
                {
                    word.m_RuleAllocatedActiveMatchSet = (int)dictType - base.InActive;
                }
                // With 0 or 1 tokens this loop does not run; the pattern codes of later words in a
                // run are left unchanged.
                for (int token = 0; token < tokens - 1; token++)
                {
                    word = (Word)word.Next;
                    if (word != null)
                    {
                        word.RuleTypeCode = ' ';
                    }
                }
                if (word != null)
                {
                    word = (Word)word.Next;
                }
            }
        }
        public void RemoveDuplicateAdjecentWords(Styling style = null)
        {
            // Without a style, the base class handles duplicates.
            bool resetFlags = (style == null);
            if (resetFlags)
            {
                base.RemoveDuplicateAdjecentWords();
                return;
            }
            if (this.First == null)
                return;
            Word tempWord = (Word)this.First;
            string oldWordString = null;
            do
            {
                string wordString = Burst.Resources.Style.Restyle(tempWord, style);
                // A duplicate is compared by its restyled text. oldWordString is not updated on a
                // match, so every word in a run of repeats is checked against the run's first
                // word. Single-character repeats keep their spacing.
                if (tempWord != null && wordString == oldWordString && tempWord.Length > 1)
                {
                    // Remove the space from tempWord
                    tempWord.RemoveSpacing();
                }
                else
                {
                    oldWordString = wordString;
                }
                tempWord = (Word)tempWord.Next;
            } while (tempWord != null);
        }
        /// <summary>
        /// Returns the number of words matched starting at w; zero or less means no match.
        /// </summary>
        public delegate int MatchDelegate(Word w);
    }
}
