using System;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// The following treatment is for the purposes of processing synonyms, acronums
    /// and MSoE preservations. Note that it's not faultless as it's always free text
    /// but it's better than saying nothing
    /// </summary>
    public class AlternateIndexResourceDictionary : ResourceDictionary
    {
        public AlternateIndexResourceDictionary(ResourceDictionary dictionary, int fieldNumberToSplitAndIndex)
        {
            DictionaryType = dictionary.DictionaryType;
            foreach (WordMatch wm in dictionary)
            {
                indexWordMatch(wm, fieldNumberToSplitAndIndex);
            }
        }
        /// <summary>
        /// Walks a word-match node and then every node in its NextItems chain, so entries below a
        /// node with no item are still indexed.
        /// </summary>
        private void indexWordMatch(WordMatch wm, int fieldNumberToSplitAndIndex)
        {
            DictionaryDBItem dbi = wm.DBItem;
            // Items whose chosen field is blank or whitespace get no alternate keys, but their
            // NextItems are still visited.
            if (dbi != null && dbi.Fields[fieldNumberToSplitAndIndex].Trim().Length > 0)
            {
                // Splits on commas only, with no trimming, so "x, y" files the item under "x" and
                // " y".
                String[] synonyms = dbi.Fields[fieldNumberToSplitAndIndex].Split(new char[] { ',' });
                for (int i = 0; i < synonyms.Length; i++)
                {
                    String s = synonyms[i];
                    AddToHeirachy(s, dbi);
                }
            }
            foreach (WordMatch wm2 in wm.NextItems)
            {
                indexWordMatch(wm2, fieldNumberToSplitAndIndex);
            }
        }
    }
}
