/*
 * Wraps one title row as a dictionary item whose properties read fixed field positions, and at
 * construction attaches the matching social status record and prepares the salutation and talk
 * styles.
 */
using System;

namespace SydaVan.Core.Burst.Resources {
   public class TitleInformationItem : DictionaryDBItem {
      public SocStatItem SocialStatus;
      /// <summary>
      /// An empty or whitespace-only field yields a space, so Fields[3][0] is never read from an
      /// empty string; Marital below follows the same rule.
      /// </summary>
      public char Gender => Fields[3].Trim() != "" ? Fields[3][0] : ' ';
      public char Marital => Fields[4].Trim() != "" ? Fields[4][0] : ' ';
      public bool TitNoise => Fields[5] == "Y";
      public bool SalNoise => Fields[6] == "Y";
      public string Title => Fields[1];
      public string SalTitle => Fields[7];
      public string Status => Fields[2];
      public string TitleText => Title;
      public bool NotFound => string.IsNullOrEmpty(Title);
      public string SalStyle {
         get {
            return salStyle;
         }
      }
      public string TalkStyle {
         get {
            return talkStyle;
         }
      }
      private string salStyle;
      private string talkStyle;
      public static TitleInformationItem CreateFromSQLTable(string[] fields) => new TitleInformationItem(fields);

      public TitleInformationItem(string[] fields) : base(fields, 1, 10, DictionaryType.TitleInformation) {
         // Checking membership first leaves SocialStatus null when the status code has no
         // dictionary entry.
         if (SydaVan.Core.Burst.Name.Resources.socialStatusDictionary.Contains(Status)) {
            SocialStatus = (SocStatItem)SydaVan.Core.Burst.Name.Resources.socialStatusDictionary[Status].DBItem;
         }
         // When SalTitle contains the first looked-up string, fields 8 and 9 are kept unchanged;
         // otherwise every occurrence of the second looked-up string in them is replaced by
         // SalTitle.
         if (!SalTitle.Contains(StringTable.Lookup(28414))) {
            salStyle = Fields[8].Replace(StringTable.Lookup(28408), SalTitle);
            talkStyle = Fields[9].Replace(StringTable.Lookup(28408), SalTitle);
         } else {
            salStyle = Fields[8];
            talkStyle  = Fields[9];
         }
      }

        /// <summary>
        /// Fields[2] here is the same value that Status returns.
        /// </summary>
        public override string ToString() => Title + " " + Fields[2] + StringTable.Lookup(28291) + Gender +
                                             StringTable.Lookup(28296) + Marital + " " + SalTitle + " " +
                                             TalkStyle;
   }
}
