/*
 * Caches formatted name text against the styling it was made with, and builds a two-person
 * salutation from title data and string-table rules. FormattedName keeps a copy of the styling
 * settings and the length limit, so stored text is reused only while both still match.
 * BuildSalutation takes the first two title items and starts from each one's title text or
 * salutation title. It then walks SalutRules in order: indexed rules rewrite one person's text,
 * and the rest compare the two people's names and rewrite the joined salutation when the test
 * holds.
 */
using System;
using System.Linq;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        /// <summary>
        /// A cache entry that pairs formatted name text with the styling and maximum length it was
        /// produced for.
        /// </summary>
        internal struct FormattedName
        {
            public string Text;
            private Styling styling;
            
            private Styling.CasingType casing; 
            private Styling.ForenameStylingType forenameStyling;
            private Styling.SalutationAndTalkStyleType salutationStyle;
            private bool dropMilitaryConnections;
            private int maxLength;

            public FormattedName(string text, Styling MyStyle, int maxLength)
            {
                this.Text = text;
                this.styling =  MyStyle;
                this.casing = MyStyle.Casing;
                this.forenameStyling = MyStyle.ForenameStyling;
                this.salutationStyle = MyStyle.SalutationStyle;
                this.dropMilitaryConnections = MyStyle.DropMillitaryConnections;

                this.maxLength = maxLength;

            }

            /// <summary>
            /// Holds only when text exists and the length, the styling and each copied setting are
            /// unchanged, so a later change to that styling's settings makes the entry stale.
            /// </summary>
            public bool MatchesStyling(Styling MyStyle, int maxLength)
            {
                return (this.maxLength == maxLength
                        && this.Text != null
                        && this.styling == MyStyle 
                        && this.casing == MyStyle.Casing 
                        && this.dropMilitaryConnections == MyStyle.DropMillitaryConnections
                        && this.forenameStyling == MyStyle.ForenameStyling
                        && this.salutationStyle == MyStyle.SalutationStyle);
            }
        }

        /// <summary>
        /// The signature for formatters taking styling, a person index and input text; FormatAffix
        /// is called with this argument shape below.
        /// </summary>
        internal delegate string NameFormatter(Styling MyStyle, int personIndex, string text);

        private string                          BuildSalutation(Styling MyStyle, bool useTitleText)
        {
            SalutRulesItem              aSal;
            TitleInformationItem[]      titleInformationArray;
            string[]                    triggerExpressionStrings;
            string[]                    separators;
            string[]                    ruleParts;
            int[]                       personIndexes;
            char[]                      nameKinds;
            string[]                    names;
            bool                        matched;
            
            // Any exception while reading a title item is swallowed and leaves that slot null, so
            // fewer than two items ends in the null return below.
            titleInformationArray = new TitleInformationItem[2];
            titleInformationArray[0] = null;

            try
            {
                titleInformationArray[0] = this.titleItems[0];
            }
            catch (Exception)
            {
            }

            titleInformationArray[1] = null;

            try
            {
                titleInformationArray[1] = this.titleItems[1];
            }
            catch (Exception)
            {
            }

            // No salutation is built unless both people have title items and casing is not
            // AsSupplied.
            if (
                (titleInformationArray[0] == null 
                || titleInformationArray[1] == null 
                || MyStyle.Casing == Styling.CasingType.AsSupplied))
            {
                return null;
            }
            triggerExpressionStrings = new string[2];

            if (useTitleText)
            {
                triggerExpressionStrings[0] = titleInformationArray[0].TitleText;
                triggerExpressionStrings[1] = titleInformationArray[1].TitleText;
            }
            else
            {
                triggerExpressionStrings[0] = titleInformationArray[0].SalTitle;
                triggerExpressionStrings[1] = titleInformationArray[1].SalTitle;
            }


            var output = (string)null;
            for (int index = 0; index < SalutRules.Items.Count; index++)
            {
                aSal = (SalutRulesItem)SalutRules.Items[index].DBItem;

                // A rule with a non-negative Index rewrites only that person's text, and it
                // reaches the salutation only if it comes before the first comparison rule,
                // because the joined output is built once.
                if (aSal.Index >= 0)
                {
                    triggerExpressionStrings[aSal.Index] = triggerExpressionStrings[aSal.Index].Replace(aSal.Prefix, aSal.Suffix);
                    continue;
                }

                // Built at the first comparison rule from person 0's text, a joining string from
                // the string table, then person 1's text.
                if (output == null)
                {
                    output = string.Concat(triggerExpressionStrings[0], StringTable.Lookup(25660), triggerExpressionStrings[1]);
                }

                // A comparison rule holds one of two separator strings; when both appear, the
                // first one tested is used.
                separators = new string[1];
                if (aSal.Rule.Contains(StringTable.Lookup(25656)))
                {
                    separators[0] = StringTable.Lookup(25656);
                }
                else if (aSal.Rule.Contains(StringTable.Lookup(25659)))
                {
                    separators[0] = StringTable.Lookup(25659);
                }

                ruleParts = aSal.Rule.Split(separators, StringSplitOptions.None);
                personIndexes = new int[2];
                nameKinds = new char[2];
                for (int part = 0; part < 2; part++)
                {
                    // Each side of a rule is read by character position: the second character is
                    // the name kind and the third a one-digit person index, so a side whose
                    // characters 1 and 2 are 'S' and '0' formats person 0's affix.
                    personIndexes[part] = int.Parse(ruleParts[part][2].ToString());
                    nameKinds[part] = ruleParts[part][1];
                }

                names = new string[2];
                for (int part = 0; part < 2; part++)
                {
                    // The name builders read the shared PersonIndex, which keeps the last value
                    // set here after the method returns.
                    this.PersonIndex = personIndexes[part];
                    switch (nameKinds[part])
                    {
                        case 'L':
                            names[part] = this.BuildLeadingName(MyStyle);
                            break;
                        case 'S':
                            names[part] = this.FormatAffix(MyStyle, this.PersonIndex, null);
                            break;
                    }
                }

                // One separator requires equal names and the other different ones; the rule's
                // Prefix-to-Suffix replacement is applied to the whole output only when its test
                // holds.
                matched = false;
                if (separators[0] == StringTable.Lookup(25656))
                {
                    matched = names[0] == names[1];
                }
                if (separators[0] == StringTable.Lookup(25659))
                {
                    matched = names[0] != names[1];
                }

                if (matched)
                {
                    output = output.Replace(aSal.Prefix, aSal.Suffix);
                }
            }
            // Stays null when every rule is indexed, since the joined output is then never built.
            return output;
        }
    }
}
