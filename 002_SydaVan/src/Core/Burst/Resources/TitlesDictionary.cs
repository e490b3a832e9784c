/*
 * Loads title entries from a file or SQLite table, attaches each one's title-information record
 * and assigns it a word type. Both loading constructors build the information dictionary first,
 * then walk every top-level match and recurse into NextItems so nested entries are classified too.
 * The parameterless constructor skips all of this.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Burst.Name;

namespace SydaVan.Core.Burst.Resources
{
    public class TitlesDictionary : ResourceDictionary
    {
        internal ResourceDictionary TitleInformationDictionary;

        public TitlesDictionary(string titlesPath, string titlesInformationPath) : base(titlesPath, DictionaryType.Title)
        {
            TitleInformationDictionary = new ResourceDictionary(titlesInformationPath, DictionaryType.TitleInformation);
            // The information dictionary must already be loaded, because analyse looks up each
            // title's information type in it.
            foreach (WordMatch titleMatch in this)
                analyse(titleMatch, TitleInformationDictionary);
        }
        public TitlesDictionary(SQLiteConnection conn1, string titlesTable, string titlesInformationTable) : base(conn1, titlesTable, DictionaryType.Title)
        {
            TitleInformationDictionary = new ResourceDictionary(conn1, titlesInformationTable, DictionaryType.TitleInformation);
            foreach (WordMatch titleMatch in this)
                analyse(titleMatch, TitleInformationDictionary);
        }
        public TitlesDictionary() { }

        private void analyse(WordMatch match, ResourceDictionary informationDictionary)
        {
            // A null DBItem casts to null; that entry is then left alone, but its NextItems are
            // still visited.
            var titleItem = (TitleItem)match.DBItem;
            try
            {
                if (titleItem != null)
                {
                    if (informationDictionary.Contains(titleItem.TitleInformationType))
                        titleItem.Information = (TitleInformationItem)informationDictionary.getItem(titleItem.TitleInformationType).DBItem;
                    // Title is the default; an echo flag of 'Y' makes it EchoTitle and skips the
                    // information checks entirely.
                    titleItem.wordType = Word.WordTypes.Title;
                    if (titleItem.IsEcho == 'Y')
                        titleItem.wordType = Word.WordTypes.EchoTitle;
                    else
                    {
                        if (titleItem.Information != null)
                        {
                            if (titleItem.Information.PeerageCode != null && titleItem.Information.PeerageCode != "")
                            {
                                // Only the first character counts, so "2A" is treated like "2".
                                char code = titleItem.Information.PeerageCode[0];
                                switch (code)
                                {
                                    case '1':
                                    case '2':
                                    case '3':
                                        titleItem.wordType = Word.WordTypes.PeerageTitle;
                                        break;
                                }
                                // This runs only when a peerage code is present, and after the
                                // switch, so it overrides PeerageTitle: code "2" with IsCustomised
                                // ends as Undefined.
                                if (titleItem.Information.IsCustomised)
                                    titleItem.wordType = Word.WordTypes.Undefined;
                            }
                        }
                    }
                }
                foreach (WordMatch titleweightedmatch in match.NextItems)
                    analyse(titleweightedmatch, informationDictionary);
            }
            catch (Exception ex) { throw ex; }
        }
    }
}
