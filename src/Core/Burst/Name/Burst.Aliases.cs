using System.Collections.Generic;
using System.Text;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;

namespace SydaVan.Core.Burst.Name
{
    /// <summary>
    /// The members the other Name.Burst pieces call that no piece defines.
    /// </summary>
    public partial class Burst
    {
        /// <summary>
        /// Uppercase here means the cleansed upper casing, not plain upper case.
        /// </summary>
        internal static class Cases
        {
            public const Styling.CasingType Uppercase = Styling.CasingType.CleansedUpper;
        }

        /// <summary>
        /// Each alias returns the same list instance as its target, so the All and Current views
        /// never differ and writes through either change the shared list. CurrentConnections is
        /// Titles2, Name is Forenames and HazardWords is Words.
        /// </summary>
        private List<Element> AllTitles => Titles;
        private List<Element> AllForenames => Forenames;
        private List<Element> AllSurnames => Surnames;
        private List<Element> CurrentForenames => Forenames;
        private List<Element> CurrentSurnames => Surnames;
        private List<Element> CurrentAffixes => Affixes;
        private List<Element> CurrentConnections => Titles2;
        private List<Element> Name => Forenames;
        private List<Word> HazardWords => Words;
        private static ResourceDictionary SalutRules => Resources.SalutRules;
        /// <summary>
        /// Range(32, 95) covers code points 32 to 126. Keeping only letters leaves A to Z and a to
        /// z, 52 characters in all.
        /// </summary>
        private static readonly Set InitialLetters = new Set(new string(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Where(System.Linq.Enumerable.Select(System.Linq.Enumerable.Range(32, 95), i => (char)i), char.IsLetter))));

        private Element TerritoryPreposition
        {
            get { return TerritoryPrep; }
        }

        /// <summary>
        /// Same field as TerritoryPreposition, but writable.
        /// </summary>
        private Element Preposition
        {
            get { return TerritoryPrep; }
            set { TerritoryPrep = value; }
        }


        /// <summary>
        /// The run that follows the dictionary finds: a fresh set of per-person lists, then the
        /// pattern applied to the sentence.
        /// </summary>
        internal void Initialise(Sentence s, string text)
        {
            CreateCollections();
            PopulateDefaults();
            ApplyTemplateCodes(s, text);
        }

        internal void ResetState()
        {
            // Fresh lists replace the old ones, so references taken earlier keep the old contents.
            // FirstPersonIndex starts at 1 while PersonIndex starts at 0.
            SocialStatusItems = new List<SocStatItem>();
            titleItems = new List<TitleInformationItem>();
            Words = new List<Word>();
            FirstPersonIndex = 1;
            PersonIndex = 0;
        }

        private void ClearBurst() => PopulateDefaults();
        private void FinishSentence() => ChooseTitle();
        private int CountNamedPersons() => FirstPersonIndex;
        /// <summary>
        /// True only when forenames strictly outnumber Count; equal counts give false.
        /// </summary>
        private static bool VerifyProportion(Sentence s) => s.nForenames > s.Count;

        internal string ApplyPattern(string pattern, Styling style, bool force) => RenderPattern(pattern, style, force);
        internal string BuildJointSalutation(Styling style, bool useTitleText) => BuildSalutation(style, useTitleText);

        /// <summary>
        /// The ref argument is passed on as out, so FormatName must assign it, and any value the
        /// caller stored is overwritten without being read. GetToken does the same.
        /// </summary>
        private string GetName(Styling style, int person, string emptyStringReplacement, NameFormatter getName, ref int savedPersonIndex, bool immediateSurnameOnly)
        {
            return FormatName(style, person, emptyStringReplacement, getName, out savedPersonIndex, immediateSurnameOnly);
        }

        private string GetToken(Styling style, int person, string emptyStringReplacement, NameFormatter getName, ref int savedPersonIndex, bool immediateSurnameOnly)
        {
            return FormatName(style, person, emptyStringReplacement, getName, out savedPersonIndex, immediateSurnameOnly);
        }

        private string JoinElements(List<Element> elements) => ExtractSegment(elements);
        private void AppendWord(string text, ref StringBuilder builder) => AppendText(text, ref builder);
        private static void TrimBuilder(ref StringBuilder builder, char c) => Case.TrimRightChars(ref builder, c);
        private static void BufferTrimmer(ref StringBuilder builder, char c) => Case.TrimRightChars(ref builder, c);

        private string FormatForenames(Styling style, int person, string emptyStringReplacement) => GetForename(style, person, emptyStringReplacement);
        private string FormatSurnames(Styling style, int person, string emptyStringReplacement) => GetSurname(style, person, emptyStringReplacement);
        /// <summary>
        /// person and emptyStringReplacement are ignored here and in FormatAffix; neither form
        /// drops military connections.
        /// </summary>
        private string FormatAffixes(Styling style, int person, string emptyStringReplacement) => GetAffixes(style, false);
        private string FormatAffix(Styling style, int person, string emptyStringReplacement) => GetAffixes(style, false);
        private string FormatConnections(Styling style, bool dropMilitaryConnections) => GetAffixes(style, dropMilitaryConnections);
        private string FormatTitle(Styling style) => GetTitle(style);
        private string FormatLeadingName(Styling style) => GetGeneration(style);
        /// <summary>
        /// Uses the current PersonIndex and no empty-string replacement.
        /// </summary>
        private string BuildLeadingName(Styling style) => GetForename(style, PersonIndex, null);
        private string FormatSocialStatus() => SocialStatus;

        private string Forename(Styling style, int person, string emptyStringReplacement) => GetForename(style, person, emptyStringReplacement);
        /// <summary>
        /// The three-argument Fabricate gives the full forename; the one-argument form gives the
        /// surname.
        /// </summary>
        private string Fabricate(Styling style, int person, string emptyStringReplacement) => GetFullForeName(style, person, emptyStringReplacement);
        private string Fabricate(Styling style) => GetSurname(style);
        /// <summary>
        /// A missing generation gives null rather than an exception.
        /// </summary>
        private string FabricateSecondary(Styling style) => Generation == null ? null : Generation.GetValue(DictionaryType.None, style);
        private string StyleStreetData(Styling style) => GetAndOthers(style);

        /// <summary>
        /// A null item is ignored.
        /// </summary>
        private void SetSocialStatus(SocStatItem item)
        {
            if (item != null)
                AddSocStat(item);
        }
    }
}
