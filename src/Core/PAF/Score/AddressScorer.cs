/*
 * Compares one PAF address (RMAddress) with one incoming parsed address and reports how far apart
 * they are, both as raw and weighted distance scores and as change states per component. The
 * constructor populates the PAF fields and runs CalculateScores. That method feeds field groups
 * from both addresses through FieldScorer rounds for the top part (building, sub-building,
 * thoroughfare, organisation, PO box) and the bottom part (county, town), and through
 * LevenshteinDistance.Compute for the outcode and incode. A score of -1 means the part was not
 * scored; for postcode halves that is when either side is empty, and the totals treat it as 0. The
 * change-state properties and the two totals are worked out on first read and then cached in their
 * fields.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF.Score
{
    public class AddressScorer : IAddressScorer
    {
        private List<MatrixScore> topScores;
        private FieldScore[] topFields;
        /// <summary>
        /// Summed distances for the top and bottom field groups, with -1 meaning not scored;
        /// ScoreSubBuilding turns a -1 topScore into 0 before adding to it.
        /// </summary>
        private int topScore;
        private int bottomScore;
        private int totalScore;
        private int topFieldMissFromRM;
        private Settings settings;
        private int buildingScore;
        private int buildingNamePerc;
        private int organisationScore;
        private int organisationPerc;
        private int tFareScore;
        private int localityScore;
        private int localityPerc;
        private int countyScore;
        private int outCodeScore;
        private int inCodeScore;
        private int weightedTotal;
        /// <summary>
        /// Lazy caches for the matching *Changed properties, computed on a read that finds the
        /// field still Undefined.
        /// </summary>
        private ChangeState townChange;
        private ChangeState tFareChange;
        private ChangeState buildingChange;
        private ChangeState flatChange;
        private ChangeState poBoxChange;
        private ChangeState houseChange;
        /// <summary>
        /// When true, MajorChange sets any component that is not Major to Formatting, including
        /// ones it would otherwise ignore.
        /// </summary>
        private bool formattingOnly;
        private PostcodeChangeState postcodeChange;
        private ChangeState organisationChange;
        private ChangeState addressChange;
        private bool scored;
        private bool matched;
        /// <summary>
        /// Raised through ref by FieldsMatch on each non-empty exact match, so GetMatchOutcome and
        /// ScoreSubBuilding add to the value that CalculateScores copied in.
        /// </summary>
        private int topFieldMatchCount;
        private int bottomFieldMatchCount;
        /// <summary>
        /// Character set handed to AppendCharactersOnly when CompareComponents tests for a trivial
        /// difference.
        /// </summary>
        private static readonly char[] WhitespaceOrInitials;

        private FullAddress RMAddress
        {
            get;
            set;
        }

        private BurstBase IncomingAddress { get; set; }

        /// <summary>
        /// Scores a PAF address against the incoming one; the totals stay unset (-1) until read.
        /// </summary>
        public AddressScorer(FullAddress rmAddress, BurstBase incomingAddress, Settings settings)
        {
            RMAddress = rmAddress;
            IncomingAddress = incomingAddress;
            this.settings = settings;
            totalScore = -1;
            weightedTotal = -1;
            // Runs both top and bottom scoring here, so every raw score property is set as soon as
            // the object exists.
            CalculateScores(false);
        }

        public int BuildingScore
        {
            get
            {
                return buildingScore;
            }
        }

        public int BuildingNamePerc
        {
            get
            {
                return buildingNamePerc;
            }
        }

        public int TopScore
        {
            get
            {
                return topScore;
            }
        }

        public int BottomScore
        {
            get
            {
                return bottomScore;
            }
        }

        public int OrganisationScore
        {
            get
            {
                return organisationScore;
            }
        }

        public int OrganisationPerc
        {
            get
            {
                return organisationPerc;
            }
        }

        public int TFareScore
        {
            get
            {
                return tFareScore;
            }
        }

        public int LocalityScore
        {
            get
            {
                return localityScore;
            }
        }

        public int LocalityPerc
        {
            get
            {
                return localityPerc;
            }
        }

        public int OutCodeScore
        {
            get
            {
                return outCodeScore;
            }
        }

        public int InCodeScore
        {
            get
            {
                return inCodeScore;
            }
        }

        public int PostCodeScore
        {
            get
            {
                int result = 0;
                // Gives -1 only when both halves are unscored; otherwise it sums the scored
                // halves, so incode 1 with outcode -1 gives 1.
                if (inCodeScore == -1 && outCodeScore == -1)
                {
                    result = -1;
                    return result;
                }
                if (inCodeScore != -1)
                {
                    result = inCodeScore;
                }
                if (outCodeScore != -1)
                {
                    result += outCodeScore;
                }
                return result;
            }
        }

        public int TopFieldMatchCount
        {
            get
            {
                return topFieldMatchCount;
            }
        }

        public int BottomFieldMatchCount
        {
            get
            {
                return bottomFieldMatchCount;
            }
        }

        public int FieldMatchCount
        {
            get
            {
                // Combined top and bottom exact-hit counts; neither count is ever -1, so no
                // not-applicable check is needed.
                return topFieldMatchCount + bottomFieldMatchCount;
            }
        }

        public int TopFieldMissFromRM
        {
            get
            {
                return topFieldMissFromRM;
            }
        }

        public List<MatrixScore> TopScores
        {
            get
            {
                return topScores;
            }
        }

        public FieldScore[] TopFields
        {
            get
            {
                return topFields;
            }
        }

        private bool aliasUsed;

        public bool AliasUsed
        {
            get { return aliasUsed; }
            set { aliasUsed = value; }
        }

        public ChangeState TownChanged
        {
            get
            {
                if (townChange == ChangeState.Undefined)
                {
                    // Town comparisons allow trivial differences; a Major town mismatch is final
                    // and skips the locality checks.
                    townChange = CompareComponents(IncomingAddress.m_originalTown, RMAddress.PostTown, true);
                    if (townChange != ChangeState.Major)
                    {
                        // A differing dependent locality only downgrades the town state to Minor,
                        // while Added or Trivial replace the state outright; Removed leaves it as
                        // it is.
                        var locChange = CompareComponents(IncomingAddress.DLocality, RMAddress.DependantLocality, true);
                        if (locChange == ChangeState.Major)
                        {
                            townChange = ChangeState.Minor;
                        }
                        else if (locChange == ChangeState.Added || locChange == ChangeState.Trivial)
                        {
                            townChange = locChange;
                        }
                        // The double dependent locality is checked only if the state is still not
                        // Major or Trivial. For example, equal towns with differing localities
                        // give Minor, and a double dependent locality present only on the PAF side
                        // then turns that Minor into Added.
                        if (townChange != ChangeState.Major && townChange != ChangeState.Trivial)
                        {
                            locChange = CompareComponents(IncomingAddress.m_dDLocality, RMAddress.DoubleDependantLocality, true);
                            if (locChange == ChangeState.Major)
                            {
                                townChange = ChangeState.Minor;
                            }
                            else if (locChange == ChangeState.Added || locChange == ChangeState.Trivial)
                            {
                                townChange = locChange;
                            }
                        }
                    }
                }
                return townChange;
            }
        }

        public ChangeState TFareChanged
        {
            get
            {
                if (tFareChange == ChangeState.Undefined)
                {
                    // An equal or trivially different thoroughfare settles the state at once;
                    // otherwise the next comparisons can replace it.
                    tFareChange = CompareComponents(IncomingAddress.TFare, RMAddress.Throughfare, true);
                    if (tFareChange == ChangeState.UnChanged || tFareChange == ChangeState.Trivial)
                    {
                        return tFareChange;
                    }
                    // Also accepts the incoming building number holding text equal to the PAF
                    // thoroughfare.
                    var change = CompareComponents(IncomingAddress.BuildingNumber, RMAddress.Throughfare, true);
                    if (change == ChangeState.UnChanged || change == ChangeState.Trivial)
                    {
                        tFareChange = change;
                        return tFareChange;
                    }
                    // The full dependent thoroughfare is tried only when the incoming address has
                    // one, and only an equal or trivial result stops the search here.
                    if (!string.IsNullOrEmpty(IncomingAddress.m_deptTFareFull))
                    {
                        change = CompareComponents(IncomingAddress.m_deptTFareFull, RMAddress.DependantThroughfare, true);
                        if (change == ChangeState.UnChanged || change == ChangeState.Trivial)
                        {
                            tFareChange = change;
                            return tFareChange;
                        }
                    }
                    // From here the result comes from the dependent thoroughfare comparison, not
                    // from the first thoroughfare comparison.
                    tFareChange = CompareComponents(IncomingAddress.DeptTFare, RMAddress.DependantThroughfare, true);
                    if (tFareChange == ChangeState.UnChanged || tFareChange == ChangeState.Trivial)
                    {
                        // The descriptor is compared without the trivial check, and a mismatch
                        // there lowers an otherwise equal result to Minor.
                        change = CompareComponents(IncomingAddress.m_originalTFareDesc, RMAddress.ThroughfareDescriptor);
                        if (change == ChangeState.Major)
                        {
                            tFareChange = ChangeState.Minor;
                        }
                    }
                }
                return tFareChange;
            }
        }

        public ChangeState POBoxChanged
        {
            get
            {
                if (poBoxChange == ChangeState.Undefined)
                {
                    poBoxChange = CompareComponents(IncomingAddress.POBox, RMAddress.POBoxNumber);
                }
                return poBoxChange;
            }
        }

        public ChangeState HouseChanged
        {
            get
            {
                if (houseChange == ChangeState.Undefined)
                {
                    houseChange = CompareComponents(IncomingAddress.BuildingName, RMAddress.BuildingInfo.BuildingName);
                }
                return houseChange;
            }
        }

        public ChangeState FlatChanged
        {
            get
            {
                if (flatChange == ChangeState.Undefined)
                {
                    flatChange = CompareComponents(IncomingAddress.SubBuildingName(false), RMAddress.BuildingInfo.SubBuildingName);
                }
                return flatChange;
            }
        }

        public ChangeState BuildingChanged
        {
            get
            {
                if (buildingChange == ChangeState.Undefined)
                {
                    buildingChange = CompareComponents(IncomingAddress.BuildingNumber, RMAddress.BuildingInfo.BuildingNumber);
                    // A missing building number on both sides counts as Added when the PAF address
                    // has a building name.
                    if (buildingChange == ChangeState.NotPresent && !string.IsNullOrEmpty(RMAddress.BuildingName))
                    {
                        buildingChange = ChangeState.Added;
                    }
                }
                return buildingChange;
            }
        }

        public ChangeState OrganisationChanged
        {
            get
            {
                if (organisationChange == ChangeState.Undefined)
                {
                    organisationChange = CompareComponents(IncomingAddress.OrganisationName, RMAddress.OrganisationName, true);
                }
                return organisationChange;
            }
        }

        public PostcodeChangeState PostcodeChanged
        {
            get
            {
                if (postcodeChange == PostcodeChangeState.Undefined)
                {
                    // TranslatePC maps Removed to Undefined, so for a removed postcode this
                    // comparison is repeated on every read.
                    postcodeChange = TranslatePC(CompareComponents(IncomingAddress.PostCode, RMAddress.PostCode));
                }
                return postcodeChange;
            }
        }

        public ChangeState AddressChanged
        {
            get
            {
                if (addressChange == ChangeState.Undefined)
                {
                    // Starts from UnChanged and lets each component raise the level through
                    // MajorChange, in the order listed; once Major is reached, later components
                    // cannot change it.
                    addressChange = ChangeState.UnChanged;
                    MajorChange(TownChanged);
                    MajorChange(TFareChanged);
                    MajorChange(POBoxChanged);
                    MajorChange(HouseChanged);
                    MajorChange(FlatChanged);
                    MajorChange(BuildingChanged);
                    MajorChange(OrganisationChanged);
                }
                return addressChange;
            }
        }

        /// <summary>
        /// Folds one component state into addressChange and returns true once the address is Major.
        /// Added or Minor raise it to Minor; UnChanged, NotPresent and Trivial have no effect, and
        /// neither does Removed unless formattingOnly is set.
        /// </summary>
        private bool MajorChange(ChangeState change)
        {
            if (addressChange == ChangeState.Major)
            {
                return true;
            }
            if (!formattingOnly && (change == ChangeState.UnChanged || change == ChangeState.NotPresent ||
                change == ChangeState.Trivial))
            {
                return false;
            }
            // A later Added or Minor component can set Minor again, but it never lowers a Major
            // result, because of the early return above.
            if (change == ChangeState.Added || change == ChangeState.Minor)
            {
                addressChange = ChangeState.Minor;
            }
            if (change == ChangeState.Major)
            {
                addressChange = ChangeState.Major;
                return true;
            }
            if (formattingOnly)
            {
                addressChange = ChangeState.Formatting;
            }
            return false;
        }

        public int TotalScore
        {
            get
            {
                if (totalScore == -1)
                {
                    // Computed once on first read: top, bottom and outcode scores added with -1
                    // counted as 0. The incode is left out, so top 2, bottom -1 and outcode 1 give
                    // 3.
                    totalScore = GetNotApplicableNegaFiveCount(topScore) + GetNotApplicableNegaFiveCount(bottomScore) +
                        GetNotApplicableNegaFiveCount(outCodeScore);
                }
                return totalScore;
            }
        }

        /// <summary>
        /// Each *Weighted property multiplies a raw score by its weight from settings but passes -1
        /// through unchanged, so callers can still tell that a part was not scored.
        /// </summary>
        public int BuildingScoreWeighted
        {
            get
            {
                if (buildingScore == -1)
                {
                    return buildingScore;
                }
                return buildingScore * settings.BuildingScoreNumberWeight;
            }
        }

        public int OrganisationScoreWeighted
        {
            get
            {
                if (organisationScore == -1)
                {
                    return organisationScore;
                }
                return organisationScore * settings.OrganisationScoringWeight;
            }
        }

        public int TFareScoreWeighted
        {
            get
            {
                if (tFareScore == -1)
                {
                    return tFareScore;
                }
                return tFareScore * settings.TFareScoreWeight;
            }
        }

        public int LocalityScoreWeighted
        {
            get
            {
                if (localityScore == -1)
                {
                    return localityScore;
                }
                return localityScore * settings.TownScoreWeight;
            }
        }

        public int OutCodeScoreWeighted
        {
            get
            {
                if (outCodeScore == -1)
                {
                    return outCodeScore;
                }
                return outCodeScore * settings.OutcodeScoreWeight;
            }
        }

        public int InCodeScoreWeighted
        {
            get
            {
                if (inCodeScore == -1)
                {
                    return inCodeScore;
                }
                return inCodeScore * settings.IncodeScoreWeight;
            }
        }

        public int PostCodeScoreWeighted
        {
            get
            {
                if (inCodeScore == -1 && outCodeScore == -1)
                {
                    return -1;
                }
                // Weights each scored postcode half on its own before adding; only both halves
                // unscored yields -1.
                return (outCodeScore != -1 ? OutCodeScoreWeighted : 0) + (inCodeScore == -1 ? 0 : InCodeScoreWeighted);
            }
        }

        public int WeightedTotal
        {
            get
            {
                if (weightedTotal == -1)
                {
                    // Cached after the first read; it sums the weighted building, organisation,
                    // thoroughfare, locality and postcode parts, each with -1 counted as 0.
                    weightedTotal = GetNotApplicableNegaFiveCount(BuildingScoreWeighted);
                    weightedTotal += GetNotApplicableNegaFiveCount(OrganisationScoreWeighted);
                    weightedTotal += GetNotApplicableNegaFiveCount(TFareScoreWeighted);
                    weightedTotal += GetNotApplicableNegaFiveCount(LocalityScoreWeighted);
                    weightedTotal += GetNotApplicableNegaFiveCount(PostCodeScoreWeighted);
                }
                return weightedTotal;
            }
        }

        private static PostcodeChangeState TranslatePC(ChangeState a)
        {
            PostcodeChangeState result;
            // Removed, Trivial and any other state not listed fall to Undefined.
            switch (a)
            {
                default:
                    result = PostcodeChangeState.Undefined;
                    break;
                case ChangeState.Minor:
                case ChangeState.Major:
                    result = PostcodeChangeState.Modifed;
                    break;
                case ChangeState.Added:
                case ChangeState.NotPresent:
                    result = PostcodeChangeState.Added;
                    break;
                case ChangeState.UnChanged:
                    result = PostcodeChangeState.Perfect;
                    break;
            }
            return result;
        }

        /// <summary>
        /// Calculates the change state between two address components
        /// </summary>
        private ChangeState CompareComponents(string componentA, string componentB, bool checkTrivial = false)
        {
            ChangeState result;
            // Callers pass the incoming value first and the PAF value second, so incoming-only
            // text is Removed and PAF-only text is Added.
            if (string.IsNullOrEmpty(componentA))
            {
                result = string.IsNullOrEmpty(componentB) ? ChangeState.NotPresent : ChangeState.Added;
            }
            else if (string.IsNullOrEmpty(componentB))
            {
                result = ChangeState.Removed;
            }
            else if (string.Compare(componentA, componentB, true) == 0)
            {
                result = ChangeState.UnChanged;
            }
            else if (checkTrivial && string.Compare(componentA.AppendCharactersOnly(WhitespaceOrInitials), componentB.AppendCharactersOnly(WhitespaceOrInitials), true) == 0)
            {
                // Reached when the texts differ case-insensitively but match after both pass
                // through AppendCharactersOnly with WhitespaceOrInitials; this is only tried when
                // checkTrivial is set.
                result = ChangeState.Trivial;
            }
            else
            {
                result = ChangeState.Major;
            }
            return result;
        }

        private void CalculateScores(bool topOnly)
        {
            // The PAF field lists must be populated before CreateScorer reads BnumFields and the
            // other groups.
            RMAddress.PopulateFields();
            var top = CreateScorer(true);
            topScore = top.totalScore;
            buildingScore = top.subBuildingScore;
            // Copies the scorer's unmatchedFieldCount into the top match count that FieldsMatch
            // later increments.
            topFieldMatchCount = top.unmatchedFieldCount;
            organisationScore = top.organisationScore;
            tFareScore = top.thoroughfareScore;
            buildingNamePerc = top.buildingNameScore;
            organisationPerc = top.organisationPercent;
            // Clamped at zero, so a PAF top-field count of 5 with 3 matches gives 2, and 3 with 5
            // gives 0.
            topFieldMissFromRM = Math.Max(RMAddress.m_RMTopFieldCount - topFieldMatchCount, 0);
            if (topOnly)
            {
                return;
            }
            // The bottom part is reset before rescoring, so a topOnly call leaves the earlier
            // bottom, locality and postcode values in place.
            bottomScore = -1;
            var bottom = CreateScorer(false);
            bottomScore = bottom.townScore;
            countyScore = bottom.countyScore;
            bottomFieldMatchCount = bottom.townHitCount;
            localityScore = bottom.dependentLocalityScore;
            localityPerc = bottom.dependentLocalityPercent;
            // Outcode and incode are scored by direct distance; an empty side on either address
            // gives null, which is stored as -1.
            int? outCode = ScoreWeightCalculation(RMAddress.Outcode, IncomingAddress.Outcode);
            outCodeScore = outCode ?? -1;
            int? inCode = ScoreWeightCalculation(RMAddress.Incode, IncomingAddress.Incode);
            inCodeScore = inCode ?? -1;
        }

        private FieldScore[] OrganizeFields(List<MatrixScore> a)
        {
            // Slots are indexed by field type minus an offset. The default is 20 slots from type
            // 0; when the first PAF field's type is 18 or higher, there are 4 slots from 18, so
            // type 19 goes to slot 1. Every PAF type in the list must fall inside the chosen
            // range.
            var num = 0;
            var num2 = 20;
            if (a != null && a.Count > 0 && (int)a[0].RMField.Type >= 18)
            {
                num = 18;
                num2 = 4;
            }

            FieldScore[] fieldScores = new FieldScore[num2];
            var usedFields = new List<Field>();

            // Scores are taken in list order, so with a list from SortScores the smallest distance
            // claims each slot first.
            foreach (var matrixScore in a)
            {
                var index = (int)matrixScore.RMField.Type - num;
                // A slot is filled once, while its Score has no value. Each incoming field can
                // fill only one slot, and a pair is accepted only above 30 percent or when both
                // fields have the same type.
                if (!fieldScores[index].Score.HasValue && !matrixScore.IncomingField.Assigned &&
                    (matrixScore.Percentage > 30 || matrixScore.IncomingField.Type == matrixScore.RMField.Type))
                {
                    fieldScores[index] = new FieldScore(matrixScore, matrixScore.Percentage);
                    matrixScore.IncomingField.Assigned = true;
                    usedFields.Add(matrixScore.IncomingField);
                }
            }

            // Clears the Assigned flags set above, so the shared Field objects are free again for
            // the next call.
            foreach (var field in usedFields)
            {
                field.Assigned = false;
            }
            return fieldScores;
        }

        private MatchOutcome GetMatchOutcome(bool enabled = true)
        {
            var building = RMAddress.BuildingInfo;
            var company = RMAddress.CompanyInfo;
            var incoming = IncomingAddress;
            // The address fields are read before this check, so RMAddress.BuildingInfo and
            // CompanyInfo are accessed even when the result is Unmatched.
            if (!enabled)
            {
                return MatchOutcome.Unmatched;
            }
            // Rescores from scratch, then marks the building, organisation and thoroughfare scores
            // unscored until their exact checks pass.
            CalculateScores(false);
            buildingScore = -1;
            organisationScore = -1;
            tFareScore = -1;
            topFieldMissFromRM = -1;
            // Exact checks in a fixed order: building name, number, thoroughfare, dependent
            // thoroughfare, organisation. The first mismatch returns Unmatched and leaves later
            // scores at -1.
            if (!FieldsMatch(building.BuildingName, incoming.BuildingName, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            buildingScore = 0;
            if (!FieldsMatch(building.BuildingNumber, incoming.BuildingNumber, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            buildingScore = 0;
            if (!FieldsMatch(building.ThroughfareWhole, incoming.m_tFareFull, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            tFareScore = 0;
            if (!FieldsMatch(building.QualTfareWhole, incoming.m_deptTFareFull, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            tFareScore = 0;
            if (!FieldsMatch(company.OrganisationName, incoming.OrganisationName, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            organisationScore = 0;

            // Sub-building, floor and block differences do not reject the match. They add to the
            // scores, and unless all three agree (a hit each) the result is Partial instead of
            // Matched.
            var subBuildingHits = 0;
            ScoreSubBuilding(building.SubBuildingName, incoming.SubBuildingName(false), ref subBuildingHits);
            if (!FieldsMatch(building.BuildingNumberRange, incoming.m_buildingRange, ref topFieldMatchCount))
            {
                return MatchOutcome.Unmatched;
            }
            ScoreSubBuilding(building.Floor, incoming.m_Floor, ref subBuildingHits);
            ScoreSubBuilding(building.Block, incoming.m_Block, ref subBuildingHits);
            if (subBuildingHits < 3)
            {
                return MatchOutcome.Partial;
            }
            return MatchOutcome.Matched;
        }

        private FieldScorer CreateScorer(bool top = true)
        {
            FieldScorer scorer;
            // Top scoring runs four rounds: building number with sub-building, thoroughfare,
            // building name with organisation, and PO box. InitializeFieldLists between rounds
            // keeps each round to its own groups, while the scorer's totals build up across them.
            if (top)
            {
                scorer = new FieldScorer(FieldCategory.Top);
                // In every call, the false flag appends PAF fields and the true flag appends
                // incoming fields.
                scorer.AppendFieldsTo(false, RMAddress.BnumFields);
                scorer.AppendFieldsTo(false, RMAddress.SubBuildingFields);
                scorer.AppendFieldsTo(true, IncomingAddress.BnumFields);
                scorer.AppendFieldsTo(true, IncomingAddress.SubBuildingFields);
                scorer.ScoreFields(55);
                scorer.InitializeFieldLists();
                scorer.AppendFieldsTo(false, RMAddress.TfareFields);
                scorer.AppendFieldsTo(true, IncomingAddress.TfareFields);
                scorer.ScoreFields(55);
                scorer.InitializeFieldLists();
                scorer.AppendFieldsTo(false, RMAddress.BnameOrgFields);
                scorer.AppendFieldsTo(true, IncomingAddress.BnameOrgFields);
                scorer.ScoreFields(55);
                scorer.InitializeFieldLists();
                // PO box numbers go in as single fields, and no list reset follows, because this
                // is the last round.
                scorer.AddFieldToList(false, FieldType.POBox, RMAddress.POBoxNumber, null, false, false);
                scorer.AddFieldToList(true, FieldType.POBox, IncomingAddress.POBox, null, false, false);
                scorer.ScoreFields(55);
                return scorer;
            }

            // Bottom scoring runs a county round and then a town round, each with the same 55
            // argument to ScoreFields.
            bottomScore = -1;
            scorer = new FieldScorer(FieldCategory.Town);
            scorer.AppendFieldsTo(false, RMAddress.CountyFields);
            scorer.AppendFieldsTo(true, IncomingAddress.CountyFields);
            scorer.ScoreFields(55);
            scorer.InitializeFieldLists();
            scorer.AppendFieldsTo(false, RMAddress.TownFields);
            scorer.AppendFieldsTo(true, IncomingAddress.TownFields);
            scorer.ScoreFields(55);
            scorer.InitializeFieldLists();
            return scorer;
        }

        private void ScoreSubBuilding(string a, string b, ref int hits)
        {
            // Null becomes empty and one fixed substring is removed from both sides before they
            // are compared.
            a = (a ?? "").Replace(PayloadLoader.GetString(61764), "");
            b = (b ?? "").Replace(PayloadLoader.GetString(61764), "");
            // A mismatch adds the pair's distance to both topScore and buildingScore. If either
            // side is empty, the distance is null and adds 0, yet it still counts as a miss.
            if (!FieldsMatch(a, b, ref topFieldMatchCount))
            {
                var distance = ScoreWeightCalculation(a, b) ?? 0;
                if (topScore == -1)
                {
                    topScore = 0;
                }
                topScore += distance;
                buildingScore += distance;
            }
            else
            {
                // A match, including both sides empty, counts as a hit and resets buildingScore to
                // 0.
                hits = hits + 1;
                buildingScore = 0;
            }
        }

        private bool FieldsMatch(string a, string b, ref int matchCount)
        {
            // Two empty values agree but do not add to the match count; only a non-empty
            // case-insensitive match does.
            if (string.IsNullOrEmpty(a) && string.IsNullOrEmpty(b))
            {
                return true;
            }
            if (string.Compare(a, b, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                matchCount = matchCount + 1;
                return true;
            }
            return false;
        }

        private List<MatrixScore> SortScores(List<IField> a, List<IField> b)
        {
            // Builds a score for every pair of fields from the two lists, skipping any pair where
            // a side is empty after one substring is removed.
            var list = new List<MatrixScore>(20);
            foreach (IField itemA in a)
            {
                var fieldA = (Field)itemA;
                foreach (IField itemB in b)
                {
                    var fieldB = (Field)itemB;
                    int? num = ScoreWeightCalculation(fieldA.Value.Replace(PayloadLoader.GetString(61723), ""),
                        fieldB.Value.Replace(PayloadLoader.GetString(61723), ""));
                    if (num.HasValue)
                    {
                        list.Add(new MatrixScore(num.Value, fieldA, fieldB));
                    }
                    // An exact same-type match stops the inner scan, so later fields in b are not
                    // scored against this fieldA.
                    if (num == 0 && fieldA.Type == fieldB.Type)
                    {
                        break;
                    }
                }
            }
            // Sorted by ascending distance, so the closest pairs come first for OrganizeFields.
            list.Sort(QuickSelectScore);
            return list;
        }

        private static int QuickSelectScore(MatrixScore a, MatrixScore b)
        {
            // Orders by score first, then by the PAF field's Alias, then by its numeric field
            // type, so ties have a fixed order.
            int result = a.Score.CompareTo(b.Score);
            if (result != 0)
            {
                return result;
            }
            result = a.RMField.Alias.CompareTo(b.RMField.Alias);
            if (result != 0)
            {
                return result;
            }
            int num = (int)a.RMField.Type;
            return num.CompareTo((int)b.RMField.Type);
        }

        private int ScoreWeighting(string a, string b, ref short c)
        {
            // Returns 0 and leaves c untouched when either side is empty; otherwise c receives the
            // percentage relative to b's length.
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return 0;
            }
            var num = SydaVan.Core.Matching.Score.LevenshteinDistance.Compute(a, b);
            c = CalculatePercentage(num, b);
            return num;
        }

        private int? ScoreWeightCalculation(Field a, Field b)
        {
            return ScoreWeightCalculation(a.Value, b.Value);
        }

        private int? ScoreWeightCalculation(string a, string b)
        {
            // Null signals that the pair was not scored, as distinct from a distance of 0, which
            // is an exact match.
            int? result = null;
            if (string.IsNullOrEmpty(a) || string.IsNullOrEmpty(b))
            {
                return result;
            }
            var num = SydaVan.Core.Matching.Score.LevenshteinDistance.Compute(a, b);
            return new int?(num);
        }

        private short CalculatePercentage(int a, string b)
        {
            if (b == null || b.Length == 0)
            {
                return 0;
            }
            // Integer arithmetic: distance 1 over length 3 gives 100 - 33 = 67. A distance longer
            // than b goes negative, so distance 5 over length 4 gives -25.
            return (short)(100 - a * 100 / b.Length);
        }

        private int GetNotApplicableNegaFiveCount(int a)
        {
            // Only -1 is mapped to 0; any other value, including other negatives, is returned
            // unchanged.
            return (a == -1) ? 0 : a;
        }

        /// <summary>
        /// Result of GetMatchOutcome. Partial means the exact checks all passed but not every
        /// sub-building, floor or block pair matched.
        /// </summary>
        private enum MatchOutcome
        {
            Matched = 0,
            Partial = 1,
            Unmatched = 2,
        }
    }
}
