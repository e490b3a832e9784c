/*
 * Compares an incoming address (IncomingAddress) with a reference FullAddress (PafAddress) and
 * reports numeric match scores and per-part change states. CalculateScores fills the top-field and
 * town-field scores from two AddressMatchScorer instances built by CreateFieldScorer, and fills
 * the outward and inward postcode distances through GetDistance. CheckExactMatch reruns that
 * scoring and then requires field-by-field equality. Each change-state property is computed once,
 * on first read, through CompareField, and cached in its field with Undefined as the
 * not-yet-computed marker; AddressChanged folds seven such results through ApplyChange. Integer
 * scores use -1 for not set: the weighted getters pass it through, and the totals count it as zero
 * through ZeroIfUnset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.PAF.Score
{
    public class AddressScorer : IAddressScorer
    {
        #region Variables

        List<MatrixScore> topScores = null;
        FieldScore[] topFields = null;

        /// <summary>
        /// The score fields below use -1 as the not-computed marker. PostCodeScore, TotalScore, the
        /// weighted getters and ZeroIfUnset all test for exactly -1, so a real score of -1 would be
        /// read as unset.
        /// </summary>
        int topScore = -1;
        int bottomScore = -1;
        int totalScore = -1;
        int topFieldMissFromRM = -1;
        /// <summary>
        /// Passed by ref to each weight lookup in the weighted getters, so those calls can replace
        /// the value held here.
        /// </summary>
        Settings settings;
        int buildingScore = -1;
        int buildingNamePerc = -1;
        int organisationScore = -1;
        int organisationPerc = -1;
        int tFareScore = -1;
        int localityScore = -1;
        int localityPerc = -1;
        int subBuildingIdentScore = -1;
        int outCodeScore = -1;
        int inCodeScore = -1;
        /// <summary>
        /// Cached by WeightedTotal on first read; it stays cached while it is not -1.
        /// </summary>
        int weightedTotal = -1;

        /// <summary>
        /// Each change state starts Undefined and its getter fills it on first read. CompareField
        /// never returns Undefined, so each is computed at most once; PostcodeChanged is the
        /// exception, because of how it maps Removed.
        /// </summary>
        ChangeState townChanged = ChangeState.Undefined;
        ChangeState tFareChanged = ChangeState.Undefined;
        ChangeState buildingChanged = ChangeState.Undefined;
        ChangeState flatChanged = ChangeState.Undefined;
        ChangeState poBoxChanged = ChangeState.Undefined;
        ChangeState houseChanged = ChangeState.Undefined;
        /// <summary>
        /// When true, ApplyChange no longer ignores unchanged, absent or trivial parts, and any
        /// change short of Major marks the address as Formatting.
        /// </summary>
        bool formattingOnly = false;

        PostcodeChangeState postcodeChanged = PostcodeChangeState.Undefined;
        ChangeState organisationChanged = ChangeState.Undefined;
        ChangeState addressChanged = ChangeState.Undefined;

        bool stateFlagA = false;
        bool stateFlagB = false;

        /// <summary>
        /// Set from the top scorer in CalculateScores, then incremented by MatchField for each
        /// non-empty match found during CheckExactMatch and ScoreField.
        /// </summary>
        int topFieldMatchCount;
        int bottomFieldMatchCount;

        /// <summary>
        /// Applied to both strings through Holder168.xsi when CompareField tests whether a
        /// difference is only Trivial.
        /// </summary>
        static readonly char[] separatorChars;
        #endregion

        #region Properties

        /// <summary>
        /// Reference side of every comparison; CalculateScores reads its m_RMTopFieldCount
        /// directly.
        /// </summary>
        private FullAddress PafAddress { get; set; }

        /// <summary>
        /// Incoming side of every comparison; TownChanged, TFareChanged and CheckExactMatch read
        /// its m_ fields directly, so it must be set before they run.
        /// </summary>
        private BurstBase IncomingAddress { get; set; }

        /// <summary>
        /// Gets the Building Score
        /// </summary>
        /// <value>The building score.</value>
        public int BuildingScore
        {
            get { return buildingScore; }

        }

        /// <summary>
        /// Gets the Building Name Score
        /// </summary>
        /// <value>The building name score.</value>
        public int BuildingNamePerc
        {
            get { return buildingNamePerc; }
        }

        /// <summary>
        /// Gets the Top Score
        /// </summary>
        /// <value>The top score.</value>
        public int TopScore
        {
            get { return topScore; }
        }

        /// <summary>
        /// Gets the Bottom Score
        /// </summary>
        /// <value>The bottom score.</value>
        public int BottomScore
        {
            get { return bottomScore; }
        }

        /// <summary>
        /// Gets the Organisation Score
        /// </summary>
        /// <value>The organisation score.</value>
        public int OrganisationScore
        {
            get { return organisationScore; }
        }

        /// <summary>
        /// Gets the Organisation perc
        /// </summary>
        /// <value>The organisation perc.</value>
        public int OrganisationPerc
        {
            get { return organisationPerc; }
        }

        /// <summary>
        /// Gets the T Fare Score
        /// </summary>
        /// <value>The t fare score.</value>
        public int TFareScore
        {
            get { return tFareScore; }
        }

        /// <summary>
        /// Gets the locality score
        /// </summary>
        /// <value>The locality score.</value>
        public int LocalityScore
        {
            get { return localityScore; }
        }

        /// <summary>
        /// Gets the locality perc
        /// </summary>
        /// <value>The locality perc.</value>
        public int LocalityPerc
        {
            get { return localityPerc; }
        }

        /// <summary>
        /// Gets the out code score
        /// </summary>
        /// <value>The out code score.</value>
        public int OutCodeScore
        {
            get { return outCodeScore; }
        }

        /// <summary>
        /// Gets the in code score
        /// </summary>
        /// <value>The in code score.</value>
        public int InCodeScore
        {
            get { return inCodeScore; }
        }

        /// <summary>
        /// Gets the post code score
        /// </summary>
        /// <value>The post code score.</value>
        public int PostCodeScore
        {
            get
            {
                int result;
                // Returns -1 only when both halves are unset; otherwise an unset half counts as 0.
                // For example, out 3 with in unset gives 3, and out 3 with in 2 gives 5.
                if (outCodeScore == -1 && inCodeScore == -1)
                {
                    result = -1;
                }
                else
                {
                    result = (outCodeScore == -1 ? 0 : outCodeScore) + (inCodeScore == -1 ? 0 : inCodeScore);
                }
                return result;
            }
        }

        /// <summary>
        /// Gets the top field match count.
        /// </summary>
        /// <value>The top field match count.</value>
        public int TopFieldMatchCount
        {
            get { return topFieldMatchCount; }
        }

        /// <summary>
        /// Gets the bottom field match count.
        /// </summary>
        /// <value>The bottom field match count.</value>
        public int BottomFieldMatchCount
        {
            get { return bottomFieldMatchCount; }
        }

        /// <summary>
        /// Gets the field match count.
        /// </summary>
        /// <value>The field match count.</value>
        public int FieldMatchCount
        {
            get { return topFieldMatchCount + bottomFieldMatchCount; }
        }

        /// <summary>
        /// Gets the top field missing.
        /// </summary>
        /// <value>The top field missing.</value>
        public int TopFieldMissFromRM
        {
            get { return topFieldMissFromRM; }
        }


        public List<MatrixScore> TopScores
        {
            get { return topScores; }
        }

        public FieldScore[] TopFields
        {
            get { return topFields; }
        }


        public bool AliasUsed { get; set; }

        /// <summary>
        /// Gets the town changed.
        /// </summary>
        /// <value>The town changed.</value>
        public ChangeState TownChanged
        {
            get
            {
                // Starts from the original town. Two further comparisons can then adjust the
                // result, but a Major town difference skips both.
                if (townChanged == ChangeState.Undefined)
                {
                    townChanged = CompareField(IncomingAddress.m_originalTown, Holder130.xpk(PafAddress), true);

                    if (townChanged != ChangeState.Major)
                    {
                        ChangeState nurseryChange = CompareField(Holder132.xpo(IncomingAddress), Holder133.xpq(PafAddress), true);

                        // A Major result here sets the town result to Minor, and Added or Trivial
                        // replaces it. UnChanged, Removed and NotPresent leave it as it was.
                        if (nurseryChange == ChangeState.Major)
                        {
                            townChanged = ChangeState.Minor;
                        }
                        else
                        {
                            if (nurseryChange == ChangeState.Added || nurseryChange == ChangeState.Trivial)
                            {
                                townChanged = nurseryChange;
                            }
                        }

                        // Major cannot reach this point because of the outer check, so this only
                        // skips the dependent locality when the result is already Trivial.
                        // Example: town UnChanged, then Major above gives Minor, then a Trivial
                        // comparison here replaces that with Trivial.
                        if (townChanged != ChangeState.Major && townChanged != ChangeState.Trivial)
                        {
                            ChangeState dependentLocalityChange = CompareField(IncomingAddress.m_dDLocality, Holder134.xps(PafAddress), true);

                            if (dependentLocalityChange == ChangeState.Major)
                            {
                                townChanged = ChangeState.Minor;
                            }
                            else
                            {
                                if (dependentLocalityChange == ChangeState.Added || dependentLocalityChange == ChangeState.Trivial)
                                {
                                    townChanged = dependentLocalityChange;
                                }
                            }
                        }
                    }
                }
                return townChanged;
            }
        }

        /// <summary>
        /// Gets the T fare changed.
        /// </summary>
        /// <value>The T fare changed.</value>
        public ChangeState TFareChanged
        {
            get
            {
                // A first comparison that is UnChanged or Trivial is final. Otherwise up to three
                // fallbacks run in order, and the first two accept only UnChanged or Trivial.
                if (tFareChanged == ChangeState.Undefined)
                {
                    tFareChanged = CompareField(Holder135.xpu(IncomingAddress), Holder136.xpw(PafAddress), true);

                    if (tFareChanged != ChangeState.UnChanged && tFareChanged != ChangeState.Trivial)
                    {
                        // Tries Holder137.xpy of the incoming address against the same reference
                        // value as the first comparison.
                        ChangeState dependentTfareChange = CompareField(Holder137.xpy(IncomingAddress), Holder136.xpw(PafAddress), true);
                        if (dependentTfareChange == ChangeState.UnChanged || dependentTfareChange == ChangeState.Trivial)
                        {
                            tFareChanged = dependentTfareChange;
                        }
                        else
                        {
                            bool dependentMatched = false;

                            // Only tried when m_deptTFareFull is non-empty. A success here skips
                            // the last fallback.
                            if (!StringChecks.qno(IncomingAddress.m_deptTFareFull))
                            {
                                dependentTfareChange = CompareField(IncomingAddress.m_deptTFareFull, SingletonHolder201.wcp(PafAddress), true);
                                if (dependentTfareChange == ChangeState.UnChanged || dependentTfareChange == ChangeState.Trivial)
                                {
                                    tFareChanged = dependentTfareChange;
                                    dependentMatched = true;
                                }
                            }

                            if (!dependentMatched)
                            {
                                // This comparison's result is kept whatever it is, so a Major here
                                // becomes the final value.
                                tFareChanged = CompareField(Holder138.xqa(IncomingAddress), SingletonHolder201.wcp(PafAddress), true);
                                if (tFareChanged == ChangeState.UnChanged || tFareChanged == ChangeState.Trivial)
                                {
                                    // After an UnChanged or Trivial match, a Major difference
                                    // between the original descriptions (compared without trivial
                                    // allowance) raises the result to Minor. Any other outcome
                                    // leaves it.
                                    dependentTfareChange = CompareField(IncomingAddress.m_originalTFareDesc, SingletonHolder202.wcr(PafAddress), false);
                                    if (dependentTfareChange == ChangeState.Major)
                                    {
                                        tFareChanged = ChangeState.Minor;
                                    }
                                }
                            }
                        }
                    }
                }
                return tFareChanged;
            }
        }

        /// <summary>
        /// Gets the PO box changed.
        /// </summary>
        /// <value>The PO box changed.</value>
        public ChangeState POBoxChanged
        {
            get
            {
                if (poBoxChanged == ChangeState.Undefined)
                {
                    // Compared without trivial allowance, so any difference that
                    // SingletonHolder405.wsh does not report as 0 is Major.
                    poBoxChanged = CompareField(Holder139.xqc(IncomingAddress), Holder140.xqe(PafAddress), false);
                }
                return poBoxChanged;
            }
        }

        /// <summary>
        /// Gets the house changed.
        /// </summary>
        /// <value>The house changed.</value>
        public ChangeState HouseChanged
        {
            get
            {
                if (houseChanged == ChangeState.Undefined)
                {
                    // The reference value comes from the building info that SingletonHolder328.wmj
                    // returns for the PAF address; FlatChanged and BuildingChanged use the same
                    // source.
                    houseChanged = CompareField(Holder141.xqg(IncomingAddress), SingletonHolder229.wet(SingletonHolder328.wmj(PafAddress)), false);
                }
                return houseChanged;
            }
        }

        /// <summary>
        /// Gets the flat changed.
        /// </summary>
        /// <value>The flat changed.</value>
        public ChangeState FlatChanged
        {
            get
            {
                if (flatChanged == ChangeState.Undefined)
                {
                    flatChanged = CompareField(Holder142.xqi(IncomingAddress, false), SingletonHolder233.wfb(SingletonHolder328.wmj(PafAddress)), false);
                }
                return flatChanged;
            }
        }

        /// <summary>
        /// Gets the building changed.
        /// </summary>
        /// <value>The building changed.</value>
        public ChangeState BuildingChanged
        {
            get
            {
                if (buildingChanged == ChangeState.Undefined)
                {
                    buildingChanged = CompareField(Holder137.xpy(IncomingAddress), SingletonHolder262.whh(SingletonHolder328.wmj(PafAddress)), false);

                    // When both sides are absent, the result is still reported as Added if
                    // SingletonHolder199.wcl gives a non-empty value for the reference address.
                    bool val = buildingChanged == ChangeState.NotPresent && !StringChecks.qno(SingletonHolder199.wcl(PafAddress));

                    if (val)
                    {
                        buildingChanged = ChangeState.Added;
                    }
                }
                return buildingChanged;
            }
        }

        /// <summary>
        /// Gets the organisation changed.
        /// </summary>
        /// <value>The organisation changed.</value>
        public ChangeState OrganisationChanged
        {
            get
            {
                if (organisationChanged == ChangeState.Undefined)
                {
                    organisationChanged = CompareField(SingletonHolder462.wwr(IncomingAddress), SingletonHolder435.wup(PafAddress), true);
                }
                return organisationChanged;
            }
        }

        /// <summary>
        /// Gets the postcode changed.
        /// </summary>
        /// <value>The postcode changed.</value>
        public PostcodeChangeState PostcodeChanged
        {
            get
            {

                // ToPostcodeChangeState maps Removed to Undefined. In that case the cache stays
                // Undefined and the comparison reruns on every read.
                if (postcodeChanged == PostcodeChangeState.Undefined)
                {

                    postcodeChanged = ToPostcodeChangeState(CompareField(SingletonHolder472.wxm(IncomingAddress), SingletonHolder385.wqt(PafAddress), false));

                }
                return postcodeChanged;
            }
        }

        /// <summary>
        /// Gets the address changed.
        /// </summary>
        /// <value>The address changed.</value>
        public ChangeState AddressChanged
        {
            get
            {
                // Starts at UnChanged and is raised by seven part results in turn. Example:
                // UnChanged, Added, Removed, Major gives Minor after Added, no change for Removed,
                // then Major, after which later results are ignored.
                if (addressChanged == ChangeState.Undefined)
                {
                    addressChanged = ChangeState.UnChanged;

                    ApplyChange(Holder144.xqm(this));
                    ApplyChange(Holder146.xqq(this));
                    ApplyChange(Holder147.xqs(this));
                    ApplyChange(Holder148.xqu(this));
                    ApplyChange(Holder149.xqw(this));
                    ApplyChange(Holder150.xqy(this));
                    ApplyChange(Holder151.xra(this));
                }
                return addressChanged;
            }
        }


        /// <summary>
        /// Returns true only when the address is or becomes Major; AddressChanged ignores the
        /// return value. When formattingOnly is false, Removed matches none of the assigning
        /// branches, so it leaves the state unchanged.
        /// </summary>
        private bool ApplyChange(ChangeState change)
        {
            bool result = false;
            if (addressChanged == ChangeState.Major)
            {
                result = true;
            }
            else
            {
                if (!formattingOnly && (change == ChangeState.UnChanged || change == ChangeState.NotPresent || change == ChangeState.Trivial))
                {
                    result = false;
                }
                else
                {
                    if (change == ChangeState.Added || change == ChangeState.Minor)
                    {
                        addressChanged = ChangeState.Minor;
                    }

                    if (change == ChangeState.Major)
                    {
                        addressChanged = ChangeState.Major;
                        result = true;
                    }
                    else
                    {
                        // With formattingOnly set, this overwrites the Minor assigned just above,
                        // so Added, Minor, Removed and the ignored states all end as Formatting.
                        if (formattingOnly)
                        {
                            addressChanged = ChangeState.Formatting;
                        }
                        result = false;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Gets the total score.
        /// </summary>
        /// <value>The total score.</value>
        public int TotalScore
        {
            get
            {
                // Computed on first read and cached while it is not -1, so later score updates are
                // not reflected. The inward code score is not part of this sum; for example, top
                // 40, bottom unset and out 5 gives 45.
                if (totalScore == -1)
                {
                    totalScore = ZeroIfUnset(topScore) + ZeroIfUnset(bottomScore) + ZeroIfUnset(outCodeScore);
                }
                return totalScore;
            }
        }

        /// <summary>
        /// Gets the building score weighted.
        /// </summary>
        /// <value>The building score weighted.</value>
        public int BuildingScoreWeighted
        {
            get
            {
                // An unset score is returned as -1 rather than multiplied, so callers can still
                // tell it apart. Otherwise the score is scaled, so 3 with a weight of 2 gives 6.
                // The other weighted getters follow the same rule.
                if (buildingScore == -1)
                {
                    return buildingScore;
                }

                return buildingScore * SingletonHolder530.xby(ref settings);
            }
        }

        /// <summary>
        /// Gets the organisation score weighted.
        /// </summary>
        /// <value>The organisation score weighted.</value>
        public int OrganisationScoreWeighted
        {
            get
            {
                if (organisationScore == -1)
                {
                    return organisationScore;
                }

                return organisationScore * SingletonHolder529.xbw(ref settings);
            }
        }

        /// <summary>
        /// Gets the T fare score weighted.
        /// </summary>
        /// <value>The T fare score weighted.</value>
        public int TFareScoreWeighted
        {
            get
            {
                if (tFareScore == -1)
                {
                    return tFareScore;
                }

                return tFareScore * SingletonHolder527.xbs(ref settings);

            }

        }

        /// <summary>
        /// Gets the locality score weighted.
        /// </summary>
        /// <value>The locality score weighted.</value>
        public int LocalityScoreWeighted
        {
            get
            {
                if (localityScore == -1)
                {
                    return localityScore;
                }

                return localityScore * SingletonHolder528.xbu(ref settings);

            }

        }

        /// <summary>
        /// Gets the out code score weighted.
        /// </summary>
        /// <value>The out code score weighted.</value>
        public int OutCodeScoreWeighted
        {
            get
            {
                if (outCodeScore == -1)
                {
                    return outCodeScore;
                }

                return outCodeScore * SingletonHolder525.xbo(ref settings);
            }
        }

        /// <summary>
        /// Gets the in code score weighted.
        /// </summary>
        /// <value>The in code score weighted.</value>
        public int InCodeScoreWeighted
        {
            get
            {
                if (inCodeScore == -1)
                {
                    return inCodeScore;
                }

                return inCodeScore * SingletonHolder526.xbq(ref settings);
            }
        }

        /// <summary>
        /// Gets the post code score weighted.
        /// </summary>
        /// <value>The post code score weighted.</value>
        public int PostCodeScoreWeighted
        {
            get
            {
                int result;

                // Returns -1 only when both halves are unset, matching PostCodeScore.
                if (inCodeScore == -1 && outCodeScore == -1)
                {
                    result = -1;
                }
                else
                {
                    // Each term is guarded by its own half, so an unset half contributes 0 here.
                    result = outCodeScore != -1 ? Holder153.xre(this) : 0;
                    result += inCodeScore == -1 ? 0 : Holder154.xrg(this);
                }

                return result;
            }
        }

        public int WeightedTotal
        {
            get
            {

                // Each of the five terms counts as 0 when it is -1, so an unset part adds nothing
                // instead of subtracting 1.
                if (weightedTotal == -1)
                {
                    weightedTotal = ZeroIfUnset(Holder155.xri(this));
                    weightedTotal += ZeroIfUnset(Holder156.xrk(this));
                    weightedTotal += ZeroIfUnset(Holder157.xrm(this));
                    weightedTotal += ZeroIfUnset(Holder158.xro(this));
                    weightedTotal += ZeroIfUnset(Holder159.xrq(this));
                }

                return weightedTotal;

            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// Collapses the general states: Added and NotPresent both become Added, Minor and Major
        /// both become Modifed, and UnChanged becomes Perfect. Removed and Trivial fall to the
        /// default and become Undefined.
        /// </summary>
        static PostcodeChangeState ToPostcodeChangeState(ChangeState change)
        {
            ChangeState state;

            state = change;
            PostcodeChangeState results;

            switch (state)
            {
                case ChangeState.Undefined:
                    results = PostcodeChangeState.Undefined;
                    break;
                case ChangeState.Added:
                case ChangeState.NotPresent:
                    results = PostcodeChangeState.Added;
                    break;
                case ChangeState.Minor:
                case ChangeState.Major:
                    results = PostcodeChangeState.Modifed;
                    break;
                case ChangeState.UnChanged:
                    results = PostcodeChangeState.Perfect;
                    break;
                default:
                    results = PostcodeChangeState.Undefined;
                    break;
            }
            return results;
        }

        /// <summary>
        /// Every caller in this class passes the incoming value first and the reference value
        /// second. So Added means only the incoming side is empty, and Removed means only the
        /// reference side is empty.
        /// </summary>
        ChangeState CompareField(string first, string second, bool allowTrivial = false)
        {

            ChangeState change;

            // Tested in order: both empty per StringChecks.qno gives NotPresent, then first empty
            // gives Added, then second empty gives Removed.
            if (!(StringChecks.qno(first) && StringChecks.qno(second)))
            {
                if (StringChecks.qno(first))
                {
                    change = ChangeState.Added;
                }
                else if (StringChecks.qno(second))
                {
                    change = ChangeState.Removed;
                }
                else
                {
                    // A comparison result of 0 is UnChanged. Trivial is only possible when
                    // allowTrivial is set and the strings compare equal once both pass through
                    // Holder168.xsi with separatorChars; any other difference is Major.
                    if (SingletonHolder405.wsh(first, second, true) == 0)
                    {
                        change = ChangeState.UnChanged;
                    }
                    else
                    {
                        if (allowTrivial)
                        {
                            if (SingletonHolder405.wsh(Holder168.xsi(first, separatorChars), Holder168.xsi(second, separatorChars), true) == 0)
                            {
                                change = ChangeState.Trivial;
                            }
                            else
                            {
                                change = ChangeState.Major;
                            }
                        }
                        else
                        {
                            change = ChangeState.Major;
                        }
                    }
                }
            }
            else
            {
                change = ChangeState.NotPresent;
            }
            return change;
        }

        /// <summary>
        /// Holder169.xsk runs on the reference address before either scorer is built. The top
        /// scorer's results are always copied; the town scorer's results and the two postcode
        /// distances are copied only when topOnly is false.
        /// </summary>
        private void CalculateScores(bool topOnly)
        {
            AddressMatchScorer topScorer;
            AddressMatchScorer bottomScorer;
            int? outCode;
            int? inCode;

            Holder169.xsk(PafAddress);
            topScorer = CreateFieldScorer(true);
            topScore = topScorer.totalScore;
            buildingScore = topScorer.subBuildingScore;
            topFieldMatchCount = topScorer.missingCount;
            organisationScore = topScorer.organisationScore;
            tFareScore = topScorer.tfareScore;
            buildingNamePerc = topScorer.buildingScore;
            organisationPerc = topScorer.organisationPercent;
            // The reference top-field count minus the matches found, passed with 0 to
            // HeightCombiner.vdf; for example, 5 reference fields and 3 matches gives 2 before
            // that call.
            topFieldMissFromRM = HeightCombiner.vdf(PafAddress.m_RMTopFieldCount - topFieldMatchCount, 0);

            if (!topOnly)
            {
                bottomScore = -1;
                bottomScorer = CreateFieldScorer(false);
                bottomScore = bottomScorer.townScore;
                subBuildingIdentScore = bottomScorer.subBuildingIdentScore;
                bottomFieldMatchCount = bottomScorer.townCount;
                localityScore = bottomScorer.posScore;
                localityPerc = bottomScorer.townPercent;

                // GetDistance yields null when either side is empty, and that is stored as -1. So
                // an outward or inward score of -1 means one of the two codes was missing.
                outCode = GetDistance(SingletonHolder203.wct(PafAddress), SingletonHolder469.wxg(IncomingAddress));
                outCodeScore = outCode.HasValue ? outCode.Value : -1;

                inCode = GetDistance(SingletonHolder204.wcv(PafAddress), SingletonHolder470.wxi(IncomingAddress));
                inCodeScore = inCode.HasValue ? inCode.Value : -1;
            }
        }

        /// <summary>
        /// Builds one slot per reference field, indexed by the Holder174.xsu value of its RMField.
        /// Each slot takes the first qualifying entry in list order, so a list sorted by
        /// CompareMatrixScores fills each slot with its lowest-scoring candidate.
        /// </summary>
        private FieldScore[] SelectTopFields(List<MatrixScore> scores)
        {
            List<Field> usedFields;
            FieldScore[] result;
            int offset = 0;
            int size = 20;

            // If the first entry's reference value is 18 or more, only four slots are made,
            // starting at 18; a value of 20 then lands in slot 2. Every entry's value minus the
            // offset must fall inside the array.
            if (scores != null && scores.Count > 0 && (int)Holder174.xsu(scores[0].RMField) >= 18)
            {
                offset = 18;
                size = 4;
            }
            result = new FieldScore[size];
            usedFields = new List<Field>();

            if (scores != null)
            {
                foreach (MatrixScore match in scores)
                {
                    int index = (int)Holder174.xsu(match.RMField) - offset;
                    // A slot is filled only once, and only when Holder178.xtc of the incoming
                    // field is false. The match must also score above 30 percent or pair fields
                    // with the same xsu value.
                    if (!result[index].Score.HasValue && !Holder178.xtc(match.IncomingField))
                    {
                        if (match.Percentage > 30 || Holder174.xsu(match.IncomingField) == Holder174.xsu(match.RMField))
                        {
                            result[index] = new FieldScore(match, match.Percentage);
                            // The incoming field is passed to Holder179.xte with true and
                            // recorded. The loop below passes every recorded field back with false
                            // before returning.
                            Holder179.xte(match.IncomingField, true);
                            usedFields.Add(match.IncomingField);
                        }
                    }
                }
            }

            foreach (Field field in usedFields)
            {
                Holder179.xte(field, false);
            }
            return result;
        }

        /// <summary>
        /// With checkFields false it returns Rejected at once, before any scoring. Otherwise the
        /// required fields are checked in a fixed order, and the first that differs returns
        /// Rejected.
        /// </summary>
        private MatchResult CheckExactMatch(bool checkFields = true)
        {
            BuildingInfo building;
            CompanyInfo company;
            BurstBase incoming;
            int subBuildingMatches;

            building = SingletonHolder328.wmj(PafAddress);
            company = Holder185.xtq(PafAddress);
            incoming = IncomingAddress;

            if (!checkFields)
            {
                return MatchResult.Rejected;
            }

            // Runs the full scoring first so the counts and distances are current. It then clears
            // the building, organisation, T fare and miss values to -1, so each becomes 0 only
            // once its fields pass.
            CalculateScores(false);
            buildingScore = -1;
            organisationScore = -1;
            tFareScore = -1;
            topFieldMissFromRM = -1;

            // MatchField treats two empty values as a match without counting it, so a field
            // missing on both sides never causes a rejection.
            if (!MatchField(SingletonHolder229.wet(building), Holder141.xqg(incoming), ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }
            buildingScore = 0;

            if (!MatchField(SingletonHolder262.whh(building), Holder137.xpy(incoming), ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }
            buildingScore = 0;

            if (!MatchField(Holder187.xtu(building), incoming.m_tFareFull, ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }
            tFareScore = 0;

            if (!MatchField(Holder188.xtw(building), incoming.m_deptTFareFull, ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }
            tFareScore = 0;

            if (!MatchField(SingletonHolder368.wpl(company), SingletonHolder462.wwr(incoming), ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }
            organisationScore = 0;

            subBuildingMatches = 0;
            // Sub-building, floor and block are scored, not required. Unless all three match, the
            // result is Partial instead of Matched.
            ScoreField(SingletonHolder233.wfb(building), Holder142.xqi(incoming, false), ref subBuildingMatches);

            // The building range is a required field even though it is checked between the scored
            // sub-building and floor fields.
            if (!MatchField(SingletonHolder231.wex(building), incoming.m_buildingRange, ref topFieldMatchCount))
            {
                return MatchResult.Rejected;
            }

            ScoreField(Holder190.xua(building), incoming.m_Floor, ref subBuildingMatches);
            ScoreField(Holder191.xuc(building), incoming.m_Block, ref subBuildingMatches);

            // Example: sub-building and floor match but block differs, which gives a count of 2,
            // so the result is Partial.
            if (subBuildingMatches < 3)
            {
                return MatchResult.Partial;
            }
            return MatchResult.Matched;
        }

        /// <summary>
        /// Values are added in groups: each reference value with false and each incoming value with
        /// true, with every group followed by Holder198.xuq with 55. Every group except the PO box
        /// group is then passed to Holder199.xus.
        /// </summary>
        private AddressMatchScorer CreateFieldScorer(bool topFields = true)
        {
            AddressMatchScorer scorer;

            if (topFields)
            {
                scorer = Holder192.xue(FieldCategory.Top);
                Holder194.xui(scorer, false, Holder193.xug(PafAddress));
                Holder194.xui(scorer, false, Holder195.xuk(PafAddress));
                Holder194.xui(scorer, true, Holder196.xum(IncomingAddress));
                Holder194.xui(scorer, true, Holder197.xuo(IncomingAddress));
                Holder198.xuq(scorer, 55);
                Holder199.xus(scorer);
                Holder194.xui(scorer, false, Holder200.xuu(PafAddress));
                Holder194.xui(scorer, true, Holder201.xuw(IncomingAddress));
                Holder198.xuq(scorer, 55);
                Holder199.xus(scorer);
                Holder194.xui(scorer, false, Holder202.xuy(PafAddress));
                Holder194.xui(scorer, true, Holder203.xva(IncomingAddress));
                Holder198.xuq(scorer, 55);
                Holder199.xus(scorer);
                Holder204.xvc(scorer, false, FieldType.POBox, Holder140.xqe(PafAddress), null, false, false);
                Holder204.xvc(scorer, true, FieldType.POBox, Holder139.xqc(IncomingAddress), null, false, false);
                Holder198.xuq(scorer, 55);
            }
            else
            {
                bottomScore = -1;
                scorer = Holder192.xue(FieldCategory.Town);
                ResourceDictionaryLoader.tst();
                Holder194.xui(scorer, false, Holder205.xve(PafAddress));
                Holder194.xui(scorer, true, Holder206.xvg(IncomingAddress));
                Holder198.xuq(scorer, 55);
                Holder199.xus(scorer);
                Holder194.xui(scorer, false, Holder207.xvi(PafAddress));
                Holder194.xui(scorer, true, Holder208.xvk(IncomingAddress));
                Holder198.xuq(scorer, 55);
                Holder199.xus(scorer);
            }
            return scorer;
        }

        /// <summary>
        /// Nulls become empty strings, then both values pass through AddressTextNormaliser.qvm with
        /// the same lookup string. A match increments the caller's counter and zeroes
        /// buildingScore. A mismatch adds the distance, or 0 when GetDistance has none, to both
        /// topScore and buildingScore.
        /// </summary>
        private void ScoreField(string first, string second, ref int matchCount)
        {
            string text;

            text = first;
            if (text == null)
            {
                text = "";
            }
            first = AddressTextNormaliser.qvm(text, StringTable.Lookup(23441), "");

            text = second;
            if (text == null)
            {
                text = "";
            }
            second = AddressTextNormaliser.qvm(text, StringTable.Lookup(23441), "");

            // MatchField also increments topFieldMatchCount, separately from matchCount, so a
            // counted match adds to both.
            if (!MatchField(first, second, ref topFieldMatchCount))
            {
                int? distance = GetDistance(first, second);
                int score = distance ?? 0;
                // topScore may still be -1; moving it to 0 first means a distance of 4 gives 4,
                // not 3.
                if (topScore == -1)
                {
                    topScore = 0;
                }
                topScore += score;
                buildingScore += score;
            }
            else
            {
                matchCount = matchCount + 1;
                buildingScore = 0;
            }
        }

        /// <summary>
        /// Returns true when both values are empty per StringChecks.qno, without counting. It also
        /// returns true when Holder209.xvm, called with
        /// StringComparison.InvariantCultureIgnoreCase, returns 0, and only that case increments
        /// matchCount.
        /// </summary>
        private bool MatchField(string first, string second, ref int matchCount)
        {
            bool result;

            if (StringChecks.qno(first) && StringChecks.qno(second))
            {
                result = true;
            }
            else if (Holder209.xvm(first, second, StringComparison.InvariantCultureIgnoreCase) == 0)
            {
                matchCount++;
                result = true;
            }
            else
            {
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Scores every incoming field against every reference field on their normalised texts and
        /// returns the pairs sorted by CompareMatrixScores. The foreach casts each element to
        /// Field, so both lists must hold Field instances.
        /// </summary>
        List<MatrixScore> BuildScoreMatrix(List<IField> incomingFields, List<IField> rmFields)
        {
            List<MatrixScore> result = new List<MatrixScore>(20);

            foreach (Field incomingField in incomingFields)
            {
                foreach (Field rmField in rmFields)
                {
                    // Both texts pass through AddressTextNormaliser.qvm with the same lookup
                    // string. A pair where either result is empty gets no distance and is left out
                    // of the matrix.
                    int? score = GetDistance(AddressTextNormaliser.qvm(Holder211.xvq(incomingField), StringTable.Lookup(23331), ""),
                        AddressTextNormaliser.qvm(Holder211.xvq(rmField), StringTable.Lookup(23331), ""));

                    if (score.HasValue)
                    {
                        result.Add(new MatrixScore(score.Value, incomingField, rmField));
                    }

                    // A distance of 0 between fields with the same xsu value ends the inner loop,
                    // so later reference fields are not scored against that incoming field.
                    if (score == 0 && Holder174.xsu(incomingField) == Holder174.xsu(rmField))
                    {
                        break;
                    }
                }
            }
            result.Sort(new Comparison<MatrixScore>(CompareMatrixScores));
            return result;
        }

        /// <summary>
        /// Orders by Score ascending, then by Holder214.xvw of the reference field, then by its xsu
        /// value as an int. For example, scores 2 and 5 put 2 first, and equal scores fall through
        /// to the next key.
        /// </summary>
        private static int CompareMatrixScores(MatrixScore first, MatrixScore second)
        {
            int result = first.Score.CompareTo(second.Score);
            if (result != 0)
            {
                return result;
            }

            result = Holder214.xvw(first.RMField).CompareTo(Holder214.xvw(second.RMField));
            if (result != 0)
            {
                return result;
            }

            result = ((int)Holder174.xsu(first.RMField)).CompareTo((int)Holder174.xsu(second.RMField));
            return result;
        }

        /// <summary>
        /// Returns 0 and leaves percentage untouched when either string is empty. Otherwise it
        /// returns the distance and sets percentage from it relative to the length of second.
        /// </summary>
        private int CalculateDistance(string first, string second, ref short percentage)
        {
            int result = 0;

            if (!(StringChecks.qno(first) || StringChecks.qno(second)))
            {
                int distance = SingletonHolder171.wah(first, second);
                percentage = CalculatePercentage(distance, second);
                result = distance;
            }
            return result;
        }

        private int? CompareFields(Field first, Field second)
        {
            return GetDistance(Holder211.xvq(first), Holder211.xvq(second));
        }

        /// <summary>
        /// Returns null, not 0, when either side is empty, so callers can tell a missing value from
        /// a computed distance of 0.
        /// </summary>
        private int? GetDistance(string first, string second)
        {
            int? result = null;

            if (!(StringChecks.qno(first) || StringChecks.qno(second)))
            {
                result = SingletonHolder171.wah(first, second);
            }
            return result;
        }

        /// <summary>
        /// Uses integer arithmetic on the length of text: distance 2 over 8 characters gives 100 -
        /// 200/8 = 75, and distance 1 over 3 gives 100 - 33 = 67. A distance larger than the length
        /// goes negative, so 10 over 5 gives -100; null or empty text gives 0.
        /// </summary>
        private short CalculatePercentage(int distance, string text)
        {
            short result = 0;

            if (!(text == null || text.Length == 0))
            {
                result = (short)(100 - distance * 100 / text.Length);
            }
            return result;
        }

        /// <summary>
        /// Maps the -1 marker to 0 so that sums skip unset parts; any other value, including 0,
        /// passes through.
        /// </summary>
        private int ZeroIfUnset(int value)
        {
            return value == -1 ? 0 : value;
        }

        #endregion

        /// <summary>
        /// Values are fixed at 0, 1 and 2, and within this class only CheckExactMatch produces
        /// them.
        /// </summary>
        private enum MatchResult
        {
            Matched = 0,

            Partial = 1,

            Rejected = 2
        }
    }
}
