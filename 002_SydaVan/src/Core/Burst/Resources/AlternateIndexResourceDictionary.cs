/*
 * Builds a second index over an existing dictionary: each entry's chosen field is split on commas,
 * and every piece becomes a key for that entry's database item. The constructor copies the
 * dictionary type, then walks each top-level match and everything nested under it.
 */
using System;

namespace SydaVan.Core.Burst.Resources
{
    public class AlternateIndexResourceDictionary : ResourceDictionary
    {
        public AlternateIndexResourceDictionary(ResourceDictionary dictionary, int fieldNumberToSplitAndIndex)
        {
            this.DictionaryType = dictionary.DictionaryType;

            foreach (WordMatch wordMatch in dictionary)
            {
                AddItem(wordMatch, fieldNumberToSplitAndIndex);
            }
        }

        private void AddItem(WordMatch wordMatch, int fieldNumberToSplitAndIndex)
        {

            DictionaryDBItem dbItem = wordMatch.DBItem;

            if (dbItem != null)
            {
                // A null, empty or whitespace field adds nothing. For example, "red,blue" adds the
                // keys "red" and "blue", both pointing at the same DBItem; pieces are not trimmed.
                bool failed = string.IsNullOrWhiteSpace(wordMatch.DBItem.Fields[fieldNumberToSplitAndIndex]);

                if (failed == false)
                {
                    int num = 0;

                    string[] fields = wordMatch.DBItem.Fields[fieldNumberToSplitAndIndex].Split(new char[] { ',' });

                    while (num < fields.Length)
                    {

                        string f = fields[num];

                        AddNewWordMatch(f, wordMatch.DBItem);
                        num++;
                    }
                }
            }

            // Recurses into NextItems even when this match has no DBItem, so nested matches are
            // still indexed.
            foreach (WordMatch wm in wordMatch.NextItems)
            {
                this.AddItem(wm, fieldNumberToSplitAndIndex);
            }


        }
    }
}
