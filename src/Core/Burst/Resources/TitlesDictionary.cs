using System;
using System.IO;
using System.Data.SQLite;

using static SydaVan.Core.Burst.Name.Word;

namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// A custom resource dictionary representing titles
    /// </summary>
    public class TitlesDictionary : ResourceDictionary
    {
        /// <summary>
        /// The dictionary holding the information about each title
        /// </summary>
        internal ResourceDictionary TitleInformationDictionary;

        /// <summary>
        /// This constructor instantiates the dictionary from xml file path and titles information file path
        /// </summary>
        /// <param name="titlesPath"> Path of xml file</param>
        /// <param name="titlesInformationPath">path of titles information file</param>
        public TitlesDictionary(string titlesPath, string titlesInformationPath)
            : base(titlesPath, DictionaryType.Title)
        {
            // Built before the loop because AssignTitleValues reads it for every title.
            TitleInformationDictionary = new ResourceDictionary(titlesInformationPath, DictionaryType.TitleInformation);
            // Each top-level match is walked with its follow-on items, so every title gets a word
            // type.
            foreach (WordMatch tm in this)
            {
                AssignTitleValues(tm, TitleInformationDictionary);
            }
        }

        /// <summary>
        /// This constructor instantiates the custom dictionary from sql table connection
        /// </summary>
        /// <param name="conn1">Connection to sql database</param>
        /// <param name="titlesTable">name of sql table</param>
        /// <param name="titlesInformationTable">name of table containing title information</param>
        public TitlesDictionary(SQLiteConnection conn1, string titlesTable, string titlesInformationTable)
            : base(conn1, titlesTable, DictionaryType.Title)
        {
            // Built before the loop because AssignTitleValues reads it for every title.
            TitleInformationDictionary = new ResourceDictionary(conn1, titlesInformationTable, DictionaryType.TitleInformation);
            foreach (WordMatch tm in this)
            {
                AssignTitleValues(tm, TitleInformationDictionary);
            }
        }

        /// <summary>
        /// This constructor instantites this class as an copy of of  an empty dictionary
        /// </summary>
        public TitlesDictionary() { }

        /// <summary>
        /// Sets the word type of a match and of every item reachable through NextItems, depth
        /// first. The order of checks decides the result: Echo beats Peerage, and Honourable beats
        /// Peerage.
        /// </summary>
        private void AssignTitleValues(WordMatch a, ResourceDictionary titlesInformation)
        {
            try
            {
                // A null DBItem gives null, which is skipped below. A DBItem of another type makes
                // the cast throw.
                var titleItem = (TitleItem)a.DBItem;
                if (titleItem != null)
                {
                    // When the identifier has no entry, Information is left as it was, so the
                    // title stays plain unless it is an echo.
                    if (titlesInformation.Contains(titleItem.Base))
                    {
                        titleItem.Information = (TitleInformationItem)titlesInformation[titleItem.Base].DBItem;
                    }
                    // Plain title is the default, and the checks below may replace it.
                    titleItem.wordType = WordTypes.Title;
                    // An echo title is never looked at for peerage, even when it has information.
                    if (titleItem.Echo == 'Y')
                    {
                        titleItem.wordType = WordTypes.EchoTitle;
                    }
                    else if (titleItem.Information != null)
                    {
                        // A null or empty Peerage leaves a plain title. Indexing the first
                        // character is safe only after this check.
                        if (titleItem.Information.Status != null && titleItem.Information.Status != "")
                        {
                            // Only the first character counts, so "2X" is a peerage title and "4"
                            // stays plain.
                            switch (titleItem.Information.Status[0])
                            {
                                case '1':
                                case '2':
                                case '3':
                                    titleItem.wordType = WordTypes.PeerageTitle;
                                    break;
                            }

                            // An honourable title becomes Undefined even when it was just marked
                            // as peerage. This is only reached when Peerage is non-empty.
                            var degree = titleItem.Information.TitNoise;
                            if (degree)
                            {
                                titleItem.wordType = WordTypes.Undefined;
                            }
                        }
                    }
                    
                }
                

                //recursive section:
                foreach (WordMatch tm in a.NextItems)
                {
                    
                    // Child items are visited even when this item had no TitleItem.
                    AssignTitleValues(tm, titlesInformation);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

    }
}
