/*
 * Helper methods for the partial Burst class. One tests whether any word in a sentence has a title
 * status starting with '2' or '3'. Another runs a sentence's find passes and then Initialise.
 * Three ordinal comparers order words, affixes and title statuses, with nulls placed first. The
 * last two record gender and social status for the current person. SetGender and AddSocStat both
 * index their lists by PersonIndex, so it must point at the current person before either is
 * called.
 */
namespace SydaVan.Core.Burst.Name {
    using SydaVan.Core.Burst.Resources;
    using System.Collections.Generic;
    using System.Text;

    public partial class Burst {

        private bool ContainsTitledWord(Sentence sentence) {
            IEnumerator<Word> words = sentence.GetEnumerator();
            try {
                while (words.MoveNext()) {
                    Word word = words.Current;
                    TitleItem title = word.Title;
                    if (title == null) {
                        continue;
                    }
                    string information = title.Information == null ? null : title.Information.Status;
                    if (information == null || information.Length <= 0) {
                        continue;
                    }
                    // Only the first character of the status is checked, so a status of "2" or
                    // "3x" also counts.
                    if (information[0] == '2' || information[0] == '3') {
                        return true;
                    }
                }
            } finally {
                if (words != null) {
                    words.Dispose();
                }
            }
            return false;
        }

        private void ProcessSentence(Sentence sentence, string text) {
            // The pattern is cleared before the find passes run. Initialise runs last, after all
            // of them.
            sentence.pattern = "";
            sentence.FindNoise();
            sentence.FindAnds();
            sentence.FindHazards(null);
            sentence.FindDBMatches();
            this.Initialise(sentence, text);
        }

        /// <summary>
        /// Words are ordered by extent first, with ties broken by an ordinal comparison of Value.
        /// For example, extents 2 and 5 sort the first word earlier without looking at the text.
        /// </summary>
        private int CompareWords(Word first, Word second) {
            int firstSpan = first.extent;
            int result = firstSpan.CompareTo(second.extent);
            if (result != 0) {
                return result;
            }
            return string.CompareOrdinal(first.Value, second.Value);
        }

        private int CompareAffixes(AffixItem first, AffixItem second) {
            // A null affix sorts before any non-null affix, and two nulls compare equal.
            if (first == null) {
                return second == null ? 0 : -1;
            }
            if (second == null) {
                return 1;
            }
            return string.CompareOrdinal(first.Value, second.Value);
        }

        private int CompareTitles(Word first, Word second) {
            TitleInformationItem firstInformation = null;
            TitleInformationItem secondInformation = null;
            if (first.Title != null && first.Title.Information != null) {
                firstInformation = first.Title.Information;
            }
            if (second.Title != null && second.Title.Information != null) {
                secondInformation = second.Title.Information;
            }
            // Words with no title information sort first, and two such words compare equal.
            if (firstInformation == null) {
                return secondInformation == null ? 0 : -1;
            }
            if (secondInformation == null) {
                return 1;
            }
            return string.CompareOrdinal(firstInformation.Status, secondInformation.Status);
        }

        private void AppendText(string text, ref StringBuilder builder) {
            builder.Append(text);
            builder.Append(' ');
        }

        private void SetGender(char gender) {
            // A space carries no gender, so the stored status is left unchanged.
            if (gender == ' ') {
                return;
            }
            if (GenderStatuses[PersonIndex] == GenderStatus.Unknown) {
                try {
                    GenderStatuses[PersonIndex] = (GenderStatus)gender;
                } catch {
                }
                return;
            }
            // A later gender that differs from the stored one, such as 'M' and then 'F', marks the
            // person as Contradiction.
            if ((int)GenderStatuses[PersonIndex] != gender) {
                GenderStatuses[PersonIndex] = GenderStatus.Contradiction;
            }
        }

        private void AddSocStat(SocStatItem item) {
            // When PersonIndex is at or past the end of the list, a non-null item is appended.
            if (PersonIndex >= SocialStatusItems.Count && item != null) {
                SocialStatusItems.Add(item);
                return;
            }
            if (item == null) {
                return;
            }
            // The existing entry is replaced when the new value sorts ordinally earlier. The new
            // item is appended at the end, not inserted at PersonIndex.
            if (string.CompareOrdinal(SocialStatusItems[PersonIndex].Value, item.Value) > 0) {
                SocialStatusItems.RemoveAt(PersonIndex);
                SocialStatusItems.Add(item);
            }
        }
    }
}
