/*
 * Wraps one affix row from a field array, exposing columns 2 to 7 as named properties and linking
 * the affix to a social-status entry when its word appears in the social-status dictionary. The
 * base constructor receives the fields before this class assigns the word type and looks up the
 * status.
 */
using SydaVan.Core.Burst.Address.Resources;
using SydaVan.Core.Burst.Resources.Burst_XSD;
using static SydaVan.Core.Burst.Name.Resources;
using xsd = SydaVan.Core.Burst.Resources.Burst_XSD.AffixItem;




namespace SydaVan.Core.Burst.Resources
{
    public class AffixItem : DictionaryDBItem
    {
        /// <summary>
        /// Stays null when the affix word has no social-status entry.
        /// </summary>
        public SocStatItem SocialStatus;

        public override string Tidied
        {
            get
            {
                return Fields[2];
            }
        }

        public string Merit
        {
            get
            {
                return Fields[3];
            }
        }

        public string AffixStatus
        {
            get
            {
                return Fields[4];
            }
        }

        public bool TakeTitle
        {
            get
            {
                // True only when column 4 equals the text "X", since nameof yields just the member
                // name.
                return Fields[4] == nameof(xsd.statusType.X);
            }
        }

        public string MaleTitle
        {
            get
            {
                return Fields[5];
            }
        }

        public string FemaleTitle
        {
            get
            {
                return Fields[6];
            }
        }

        public string Description
        {
            get
            {
                return Fields[7];
            }
        }

        public AffixItem(string[] fields) : base(fields, 1, 9, DictionaryType.Affix)
        {
            wordType = Burst.Name.Word.WordTypes.Affix;

            // Checking first leaves SocialStatus null instead of indexing a word the dictionary
            // lacks.
            if (Burst.Name.Resources.SocialStatusDictionary.ContainsKey(Word))
            {
                SocialStatus = (SocStatItem)Burst.Name.Resources.SocialStatusDictionary[Word].DBItem;
            }
        }

        public override string ToString()
        {
            return Word + Sep + Tidied + Sep + AffixStatus;
        }
    }
}
