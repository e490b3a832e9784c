using System;
using System.Linq;
namespace SydaVan.Core.Burst.Resources
{
    /// <summary>
    /// A converter for title information dictionary items
    /// </summary>
    public class TitleInformationItem : SydaVan.Core.Burst.Resources.DictionaryDBItem
    {
        /// <summary>
        /// Gets the title in the title information dictionary item
        /// </summary>
        public string Title { get { return Fields[1]; } }
        /// <summary>
        /// Gets the status in the title information dictionary item
        /// </summary>
        public string Status { get { return Fields[2]; } }
        /// <summary>
        /// Gets the gender referred to in the title information dictionary item
        /// </summary>
        public char Gender { get { return !String.Equals(Fields[3], "") ? Fields[3][0] : ' '; } }
        /// <summary>
        /// Gets the marital status referred to in the title information dictionary item
        /// </summary>
        public char Marital { get { return !String.Equals(Fields[4], "") ? Fields[4][0] : ' '; } }
        /// <summary>
        /// Gets whether the title information dictionary item is for insertion into a noise field
        /// </summary>
        public bool TitNoise { get { return String.Equals(Fields[5], "True"); } }
        /// <summary>
        /// Gets whether the salutation of the title information dictionary item is for insertion into a noise field
        /// </summary>
        public bool SalNoise { get { return String.Equals(Fields[6], "True"); } }
        /// <summary>
        /// Gets the title to use in the title information dictionary item
        /// </summary>
        public string SalTitle { get { return Fields[7]; } }
        /// <summary>
        /// Gets the style definitions to use in the title information dictionary item
        /// </summary>
        public string SalStyle { get { return Sty; } }
        /// <summary>
        /// The style definitions to use in the title information dictionary item
        /// </summary>
        string Sty;
        /// <summary>
        /// Gets the talk definitions to use in the title information dictionary item
        /// </summary>
        public string TalkStyle { get { return Tty; } }
        /// <summary>
        /// The talk definitions to use in the title information dictionary item
        /// </summary>
        string Tty;
        /// <summary>
        /// The social status referred to by the title information dictionary item
        /// </summary>
        public SydaVan.Core.Burst.Resources.SocStatItem SocialStatus;
        /// <summary>
        /// Creates a title information dictionary item from its fields
        /// </summary>
        /// <param name="fields"></param>
        public TitleInformationItem(string[] fields) : base(fields, 1, 10,
            SydaVan.Core.Burst.Resources.DictionaryType.TitleInformation)
        {
            // The social status is looked up by the title text. If there is no entry, SocialStatus
            // stays null, so callers must check it before use.
            if (SydaVan.Core.Burst.Name.Resources.SocialStatusDictionary.ContainsKey(Title))
                SocialStatus = (SydaVan.Core.Burst.Resources.SocStatItem)SydaVan.Core.Burst.Name.Resources.SocialStatusDictionary[Title].DBItem;
            // Status is compared with "" only, so a null status field would fail in Replace rather
            // than take the else branch.
            if (!String.Equals(Status, ""))
            {
                // Each {0} placeholder in the salutation and talk styles is filled with the
                // status. For example, a status of "Dr" turns "Dear {0}" into "Dear Dr".
                Sty = Fields[8].Replace("{0}", Status);
                Tty = Fields[9].Replace("{0}", Status);
            }
            else
            {
                // With no status the styles are kept as stored, so any {0} stays in the text for
                // whoever reads SalStyle or TalkStyle.
                Sty = Fields[8];
                Tty = Fields[9];
            }
        }
        /// <summary>
        /// Returns a string representation of the title information dictionary item
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Gender and Marital show as a space when their field is empty, so the text still has
            // the same number of separators.
            return XMLName + " " + Title + "=\"" + Gender.ToString() + "\" " + Marital.ToString() + " " + Status + " " + SalTitle;
        }
    }
}
