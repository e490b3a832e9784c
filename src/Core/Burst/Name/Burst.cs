/*
 * Holds the name parts of each person found in a parsed sentence and exposes the parts of the
 * currently selected person. Most parts live in lists indexed by person, and each public property
 * reads or writes the slot at PersonIndex. Callers therefore set Person first and then read
 * Titles, Forenames, Surnames and the other parts for that person. Reads past the end of a list
 * return null instead of throwing, and two of the single-element setters pad their lists with
 * nulls so that a value lands in the selected person's slot. Hazard words are kept in one shared
 * list, not per person.
 */
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace SydaVan.Core.Burst.Name
{
    public partial class Burst
    {
        public bool UseAlternateForm = false;
        public bool CapitalOnly = false;

        private const string JoinSeparator = " & ";
        /// <summary>
        /// Each list of lists holds one inner list of elements per person, and the list properties
        /// below use PersonIndex as the outer index.
        /// </summary>
        private List<List<Element>> ForenameElements = new List<List<Element>>();
        private List<List<Element>> GivenNameGroups = new List<List<Element>>();
        private List<List<Element>> SurnameGroups = new List<List<Element>>();
        private List<List<Element>> AffixElements = new List<List<Element>>();
        private List<List<Element>> SuffixGroups = new List<List<Element>>();
        private List<Element> AndOthers = new List<Element>();
        private List<Element> Titles2 = new List<Element>();
        /// <summary>
        /// Ordinals, Nicknames and Alternates each hold one element per person, and Ordinals and
        /// Nicknames can contain null entries left by padding.
        /// </summary>
        private List<Element> Ordinals = new List<Element>();
        private List<Element> Nicknames = new List<Element>();
        private List<Element> Alternates = new List<Element>();
        private List<Word> Words = new List<Word>();
        private List<Burst.GenderStatus> GenderStatuses = new List<GenderStatus>();
        /// <summary>
        /// SocialStatus reads this list at PersonIndex, so its entries are expected in person
        /// order.
        /// </summary>
        internal List<SocStatItem> SocialStatusItems = new List<SocStatItem>();
        private List<Burst.MaritalStatus> MaritalStatuses = new List<MaritalStatus>();
        private List<TitleInformationItem> titleItems = new List<TitleInformationItem>();
        internal Sentence sentence = new Sentence();
        private Styling DisplayStyle;
        private FormattedName SalutationFormatter = new FormattedName();
        private FormattedName TalkFormatter = new FormattedName();
        private FormattedName flagThree = new FormattedName();
        private FormattedName flagFour = new FormattedName();
        private FormattedName flagFive = new FormattedName();
        private FormattedName currentName = new FormattedName();
        private FormattedName AffixFormatter = new FormattedName();

        /// <summary>
        /// Returns the ForenameElements entry for the selected person.
        /// </summary>
        public List<Element> Titles
        {
            get
            {
                // The bare catch turns any failure of the indexer, such as PersonIndex at or past
                // Count, into null. The four list properties that follow use the same pattern.
                try
                {
                    return ForenameElements[PersonIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the GivenNameGroups entry for the selected person.
        /// </summary>
        public List<Element> Forenames
        {
            get
            {
                try
                {
                    return GivenNameGroups[PersonIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the SurnameGroups entry for the selected person.
        /// </summary>
        public List<Element> Initials
        {
            get
            {
                try
                {
                    return SurnameGroups[PersonIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the AffixElements entry for the selected person.
        /// </summary>
        public List<Element> Surnames
        {
            get
            {
                try
                {
                    return AffixElements[PersonIndex];
                }
                catch
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Returns the SuffixGroups entry for the selected person.
        /// </summary>
        public List<Element> Affixes
        {
            get
            {
                try
                {
                    return SuffixGroups[PersonIndex];
                }
                catch
                {
                    return null;
                }
            }
        }


        /// <summary>
        /// Stored per person in Ordinals.
        /// </summary>
        public Element TerritoryPrep
        {
            get
            {
                // PersonIndex + 1 <= Count is the bounds test. With three entries, indexes 0 to 2
                // return a value and index 3 returns null.
                if (PersonIndex + 1 <= Ordinals.Count)
                {
                    return Ordinals[PersonIndex];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                // When PersonIndex is past the end, the list is first padded with null entries
                // so the value is stored at PersonIndex and no other person reads it.
                if (Ordinals.Count - 1 >= PersonIndex)
                {
                    Ordinals[PersonIndex] = value;
                }
                else
                {
                    // With Count 1 and PersonIndex 3, two nulls are added at indexes 1 and 2, so
                    // the value lands at index 3.
                    while (Ordinals.Count < PersonIndex)
                    {
                        Ordinals.Add(null);
                    }
                    Ordinals.Add(value);
                }
            }
        }

        /// <summary>
        /// Stored per person in Nicknames, with the same bounds test and null padding as
        /// TerritoryPrep.
        /// </summary>
        public Element Territory
        {
            get
            {
                if (PersonIndex + 1 <= Nicknames.Count)
                {
                    return Nicknames[PersonIndex];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                if (Nicknames.Count - 1 >= PersonIndex)
                {
                    Nicknames[PersonIndex] = value;
                }
                else
                {
                    while (Nicknames.Count < PersonIndex)
                    {
                        Nicknames.Add(null);
                    }
                    Nicknames.Add(value);
                }
            }
        }

        /// <summary>
        /// Stored per person in Alternates.
        /// </summary>
        public Element Generation
        {
            get
            {
                if (PersonIndex + 1 <= Alternates.Count)
                {
                    return Alternates[PersonIndex];
                }
                else
                {
                    return null;
                }
            }

            set
            {
                if (Alternates.Count - 1 >= PersonIndex)
                {
                    Alternates[PersonIndex] = value;
                }
                else
                {
                    // No padding is done here. The value is appended at index Count, which equals
                    // PersonIndex only when the list already holds exactly PersonIndex entries.
                    Alternates.Add(value);
                }
            }
        }

        public Sentence Sentence => sentence;

        /// <summary>
        /// The number of people represented within the <see cref="Sentence"/>.
        /// </summary>
        public Int32 People => FirstPersonIndex;
        
        /// <summary>
        /// The index of the person represented within the <see cref="Sentence"/>.
        /// </summary>
        public Int32 Person
        {
            get
            {
                return PersonIndex;
            }

            // Valid values run from 0 to FirstPersonIndex - 1. With People equal to 2, only 0 and
            // 1 are accepted, and any other value throws before PersonIndex is changed.
            set
            {
                var v = value;
                if (v >= 0 && v < FirstPersonIndex)
                {
                    PersonIndex = value;
                }
                else
                {
                    // Both exception strings come from StringTable lookups.
                    throw new ArgumentOutOfRangeException(StringTable.Lookup(24704), StringTable.Lookup(24752));
                }
            }
        }

        public Styling Style
        {
            get { return DisplayStyle; }
            set { DisplayStyle = value; }
        }

        public string SocialStatus
        {
            // Gives the code of the selected person's social status item, or null when the list
            // has no entry at PersonIndex.
            get { return PersonIndex < SocialStatusItems.Count ? SocialStatusItems[PersonIndex].GetCode() : null; }
        }

        public System.Boolean HazardsPresent
        {
            get
            {
                // True whenever at least one hazard word has been collected, whichever person it
                // belongs to.
                if (Words.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        public List<Word> Hazards
        {
            // Returns the internal list itself, not a copy, so anything a caller adds or removes
            // changes what HazardsPresent reports.
            get { return Words; }
        }
    }
}
