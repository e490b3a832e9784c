/*
 * Recovers the stretch of the original sentence covered by a list of elements or words, running
 * from the earliest start to the furthest end, so any text between items is included.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.Burst.Base;


namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        /// <summary>
        /// Returns the text from the lowest element position to the highest Position plus Length,
        /// cut from the sentence as supplied; an empty list gives null.
        /// </summary>
        internal string                  ExtractSegment(List<Element> lst)
        {
            int      lowest,
                     highest,
                     place;
            string   strTemp;

            if (lst.Count <= 0)
            {
                strTemp = null;
            }
            else
            {
                // These starting bounds let the first element set both the start and the end.
                lowest = int.MaxValue;
                highest = -1;

                foreach (var element in lst)
                {
                    place = element.Position;
                    if (place < lowest)
                    {
                        lowest = place;
                    }

                    if (place < lowest)
                    {
                        lowest = place;
                    }

                    if ( place + element.Length > highest )
                    {
                        highest = place + element.Length;
                    }
                }

                // For elements at 3 with length 4 and at 10 with length 2, lowest is 3 and highest
                // is 12, so the 9 characters from index 3 are returned.
                strTemp = this.sentence.AsSupplied.Substring(lowest, highest - lowest);
            }
            
            return strTemp;
        }

        /// <summary>
        /// Gives the same span as ExtractSegment, but for words, where a word with rule matches can
        /// reach as far as its last match.
        /// </summary>
        internal string ExtractWordSpan(List<Word> lst)
        {
            int lowest, highest;
            int place;
            int length;
            string strTemp;

            if ( lst.Count <= 0 )
            {
                strTemp = null;
            }
            else
            {
                lowest = int.MaxValue;
                highest = -1;
                foreach (var aWord in lst)
                {
                    place = aWord.Position;
                    if (place < lowest)
                    {
                        lowest = place;
                    }
                    length = aWord.Length;
                    // For a word with rule matches, the end comes from the last match's position
                    // and length, and that match's position can also lower the start; the word's
                    // own position has already been counted above.
                    if  ( aWord.RuleMatchSet != null )
                    {
                        place = aWord.RuleMatchSet[aWord.RuleMatchSet.Count - 1].Position;
                        length = aWord.RuleMatchSet[aWord.RuleMatchSet.Count - 1].Length;
                    }
                    if ( place < lowest )
                    {
                        lowest = place;
                    }
                    if ( place + length > highest )
                    {
                        highest = place + length;
                    }
                }
                strTemp = this.sentence.AsSupplied.Substring(lowest, highest - lowest);
            }
            return strTemp;
        }
    }
}
