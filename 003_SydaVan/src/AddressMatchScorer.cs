/*
 * Scores how closely one set of address fields matches another. LoadFieldLists creates two field
 * lists, the RM side and the incoming side, and must run before ApplyFields or AddField fill them.
 * RunScoring compares every RM field with every incoming field and sorts the pairs so the lowest
 * score comes first. It then keeps at most one pair per RM field type and adds the kept scores
 * into the internal counters and the IsMatched flag. A lower comparison score is treated as the
 * better match.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using SydaVan.Core.Burst.Address.Sentence;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Matching.Score;
using SydaVan.Core.PAF.Score;

internal class AddressMatchScorer {
    /// <summary>
    /// Category given to each field created through AddField.
    /// </summary>
    private FieldCategory Category;
    /// <summary>
    /// Fields on the RM side of the comparison, matched against IncFields by BuildMatrix.
    /// </summary>
    private List<IField> RMFields;
    private List<IField> IncFields;

    /// <summary>
    /// Score counters filled by AccumulateScores; a counter holding -1 is treated as unset and
    /// reset to 0 before its first addition.
    /// </summary>
    internal int totalScore;
    internal int subBuildingScore;
    internal int buildingScore;
    internal int organisationScore;
    internal int organisationPercent;
    internal int tfareScore;
    internal int posScore;
    internal int townPercent;
    internal int subBuildingIdentScore;
    internal int townScore;
    internal int fieldCount;
    internal int extraCount;
    /// <summary>
    /// Counts matched incoming fields with Percent of 50 or more, adding a degenerate field's
    /// Length instead of 1.
    /// </summary>
    internal int missingCount;
    internal int townCount;
    protected internal int adjustment;

    /// <summary>
    /// Hidden from the debugger; the IsMatched property exposes it.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)] private bool isMatched;

    /// <summary>
    /// For internal use
    /// </summary>
    internal bool IsMatched {
        get => this.isMatched;
        set => this.isMatched = value;
    }

    /// <summary>
    /// Replaces both lists with empty ones, so it must be called before any field is added and
    /// drops fields added earlier.
    /// </summary>
    internal void LoadFieldLists() {
        this.RMFields = new List<IField>();
        this.IncFields = new List<IField>();
    }

    /// <summary>
    /// IsIncoming picks the list that receives the fields; they are appended in order.
    /// </summary>
    internal void ApplyFields(bool IsIncoming, List<IField> Fields) {
        if (IsIncoming) {
            this.IncFields.AddRange(Fields);
        }
        else {
            this.RMFields.AddRange(Fields);
        }
    }

    /// <summary>
    /// Returns how many fields were added, which can be 0 or, for a split building name, more than
    /// 1.
    /// </summary>
    internal int AddField(bool IsIncoming, FieldType Type, string Value, string Value2 = null, bool fieldFlag = false, bool extraFlag = false) {
        var curFields = IsIncoming ? this.IncFields : this.RMFields;

        return AddAddressFields(curFields, IsIncoming, Type, this.Category, Value, Value2, fieldFlag, extraFlag);
    }

    /// <summary>
    /// Returns Fields.Count after minus before, so it reports exactly how many entries this call
    /// appended.
    /// </summary>
    internal static int AddAddressFields(List<IField> Fields, bool IsIncoming, FieldType Type, FieldCategory RMFCat, string Value, string ValueIdent = null, bool fieldFlag = false, bool extraFlag = false) {
        // A null or empty Value adds nothing.
        if (string.IsNullOrEmpty(Value)) return 0;

        var init = Fields.Count;

        if (ValueIdent == null) {
            // On the RM side, a Top-category BuildingName whose syg result is '%' is split into
            // several fields rather than kept whole.
            if (RMFCat == FieldCategory.Top && !IsIncoming && Type == FieldType.BuildingName && CharReader2.syg(Value) == '%') {
                var merge = FieldValueSplitter.suu(Value, null, null);

                var first = true;
                for (var i = 0; i < merge.Length; i++) {
                    // The first split part keeps the requested type and each later part becomes a
                    // SubBuildingName, so a value splitting into 3 parts adds 1 building name and
                    // 2 sub-building names.
                    if (first) {
                        first = false;
                        Fields.Add(new Field(RMFCat, Type, merge[i], false, false, 0));
                    }
                    else {
                        Fields.Add(new Field(RMFCat, FieldType.SubBuildingName, StringSplitter.tpq(merge[i], new char[0]), false, false, 0));
                    }
                }
            }
            else {
                Fields.Add(new Field(RMFCat, Type, Value, fieldFlag, false, 0));
            }
        }
        else {
            // Value and its ident are joined with one space and then passed to rxr to form one
            // field value.
            var ProcessedValues = WordJoiner.rxr(string.Join(" ", new[] { Value, ValueIdent }), new[] { ' ' });
            // Outside the Top and Town categories an ident pair adds no field and the method
            // returns 0.
            if (RMFCat == FieldCategory.Top || RMFCat == FieldCategory.Town) {
                Fields.Add(new Field(RMFCat, Type, ProcessedValues, fieldFlag, false, 0));
            }
        }

        var count = Fields.Count - init;

        return count;
    }

    /// <summary>
    /// no_vars is the Percentage a pair must exceed to be kept in SelectFieldScores.
    /// </summary>
    internal void RunScoring(int no_vars = 55) {
        var matrix = this.BuildMatrix(this.RMFields, this.IncFields);

        var cur = this.SelectFieldScores(matrix, no_vars);

        this.AccumulateScores(cur);
    }

    /// <summary>
    /// Holds one slot per RM field type, indexed by type number minus an offset. The offset and
    /// slot count come from the first (best) matrix entry: type 22 or above gives one slot from 22,
    /// type 18 to 21 gives four slots from 18, and lower types give 20 slots from 0.
    /// </summary>
    private FieldScore[] SelectFieldScores(List<MatrixScore> matrix, int no_vars = 55) {
        int att = 0;
        int size = 20;

        if (matrix != null && matrix.Count > 0) {
            if ((int) matrix[0].RMField.Type >= 22) {
                att = 22;
                size = 1;
            }
            else if ((int) matrix[0].RMField.Type >= 18) {
                att = 18;
                size = 4;
            }
        }

        var Fields = new FieldScore[size];
        var used = new List<Field>();

        // Because the matrix is sorted with the lowest score first, the first eligible pair for
        // each slot is the one kept.
        foreach (MatrixScore i in matrix) {
            var index = (int) i.RMField.Type - att;

            // A slot keeps its first pair, and each incoming field may fill only one slot per
            // selection.
            if (Fields[index].Score.HasValue || i.IncomingField.Used || i.RMField.Used) continue;

            // Pairs at or below no_vars are rejected, so with 55 a Percentage of 55 is dropped and
            // 56 is kept. The one exception is an RM field of type 0 paired with an incoming
            // Organisation.
            if (i.Percentage <= no_vars && !((int) i.RMField.Type == 0 && i.IncomingField.Type == FieldType.Organisation)) continue;

            Fields[index] = new FieldScore(i, i.Percentage);
            i.IncomingField.Used = true;
            used.Add(i.IncomingField);
        }

        // Clears the Used marks set above, so they do not carry over into later scoring runs.
        foreach (var field in used) {
            field.Used = false;
        }

        return Fields;
    }

    /// <summary>
    /// Fields must be Field instances, since each foreach casts from IField.
    /// </summary>
    private List<MatrixScore> BuildMatrix(List<IField> RM, List<IField> II) {
        var RC = new List<MatrixScore>(20);

        foreach (Field rm in RM) {
            foreach (Field inc in II) {
                int? score = null;
                Tuple<int, AliasScore.ScoreStatus> alias = null;

                switch (rm.Type) {
                    case FieldType.Organisation:
                    case FieldType.Department: {
                        // The alias match is partial unless the incoming field has type 0 or is a
                        // BuildingName.
                        var partial = (int) inc.Type != 0 && inc.Type != FieldType.BuildingName;
                        alias = SingletonHolder167.vzz(AddressTextNormaliser.qvm(rm.Value, StringTable.Lookup(20273), ""), AddressTextNormaliser.qvm(inc.Value, StringTable.Lookup(20273), ""), new MatchDelegate(Match.OrgAlias), partial);
                        break;
                    }
                    case FieldType.BuildingName:
                        // If either side has an embedded-hyphen number word type, xxy compares the
                        // raw values and the alias comparer is skipped.
                        if (rm.WordType == UKCountry.UKWordTypes.NumberWithEmbeddedHypen || inc.WordType == UKCountry.UKWordTypes.NumberWithEmbeddedHypen) {
                            alias = Holder241.xxy(rm.Value, inc.Value, null);
                        }
                        else {
                            alias = SingletonHolder167.vzz(AddressTextNormaliser.qvm(rm.Value, StringTable.Lookup(20273), ""), AddressTextNormaliser.qvm(inc.Value, StringTable.Lookup(20273), ""), new MatchDelegate(Match.BuildingAlias), true);
                        }

                        break;
                    case FieldType.SubBuildingName:
                        alias = Holder241.xxy(rm.Value, inc.Value, null);
                        break;
                    case FieldType.BuildingIdent:
                    case FieldType.DepTFareIdent:
                    case FieldType.TfareIdent:
                        // Ident fields are only compared with other ident types; any other pairing
                        // produces no matrix entry.
                        if (inc.Type != FieldType.BuildingIdent && inc.Type != FieldType.DepTFareIdent && inc.Type != FieldType.TfareIdent) continue;

                        score = this.CompareText(AddressTextNormaliser.qvm(rm.Value, StringTable.Lookup(20273), ""), AddressTextNormaliser.qvm(inc.Value, StringTable.Lookup(20273), ""));
                        break;
                    default:
                        score = this.CompareText(AddressTextNormaliser.qvm(rm.Value, StringTable.Lookup(20273), ""), AddressTextNormaliser.qvm(inc.Value, StringTable.Lookup(20273), ""));
                        break;
                }

                // When an alias comparer ran, its first item replaces any text score.
                if (alias != null) score = alias.Item1;

                // Pairs without a score, such as those with an empty value, are left out of the
                // matrix.
                if (score.HasValue) RC.Add(new MatrixScore(score.Value, rm, inc));

                // A score of 0 against a field of the same type ends the search for this RM field,
                // so later incoming fields get no entry for it.
                if (score == 0 && rm.Type == inc.Type) break;
            }
        }

        RC.Sort(SortScore);

        return RC;
    }

    /// <summary>
    /// Each filled slot adds its Score or Percent to the counters of its type group, and each group
    /// ORs the RM field's IsMatched into IsMatched.
    /// </summary>
    private void AccumulateScores(FieldScore[] F) {
        for (var i = 0; i < F.Length; i++) {
            var s = F[i];
            if (!s.Score.HasValue) continue;

            if (this.totalScore == -1) this.totalScore = 0;

            this.IsMatched = this.IsMatched | s.RMField.IsMatched;

            switch (s.RMField.Type) {
                // BuildingName adds its Percent to buildingScore and then also counts in the
                // sub-building group below.
                case FieldType.BuildingName:
                    if (this.buildingScore == -1) this.buildingScore = 0;
                    this.buildingScore += s.Percent;
                    goto case FieldType.SubBuildingName;
                case FieldType.BuildingIdent:
                    // A BuildingIdent below 50 percent adds nothing; otherwise it is handled as a
                    // BuildingName.
                    if (s.Percent < 50) break;
                    goto case FieldType.BuildingName;
                case FieldType.SubBuildingName:
                case FieldType.BuildingNumber:
                case FieldType.BuildingRange:
                case FieldType.Floor:
                case FieldType.FloorIdent:
                case FieldType.Block:
                case FieldType.BlockIdent:
                case FieldType.POBox:
                    this.totalScore += s.Score.Value;
                    if (this.subBuildingScore == -1) this.subBuildingScore = 0;
                    this.subBuildingScore += s.Score.Value;
                    if (s.Percent >= 50) this.missingCount += s.INField.IsDegenerate ? s.INField.Length : 1;
                    break;
                case FieldType.SubBuildingIdent: {
                    if (this.subBuildingScore == -1) this.subBuildingScore = 0;
                    // A SubBuildingIdent counts only with a score of 0, and it never changes
                    // totalScore.
                    if (s.Score == 0) {
                        this.subBuildingScore += s.Score.Value;
                        var degenerate = s.Percent >= 50;
                        if (degenerate) this.missingCount += s.INField.IsDegenerate ? s.INField.Length : 1;
                    }

                    break;
                }
                case FieldType.Organisation:
                    this.totalScore += s.Score.Value;
                    if (this.organisationScore == -1) {
                        this.organisationScore = 0;
                        this.organisationPercent = 0;
                    }

                    this.organisationScore += s.Score.Value;
                    this.organisationPercent += s.Percent;

                    if (s.Percent >= 50) this.missingCount += s.INField.IsDegenerate ? s.INField.Length : 1;

                    break;
                case FieldType.DepTFare:
                case FieldType.DepTFareIdent:
                case FieldType.TFare:
                case FieldType.TfareIdent:
                    this.totalScore += s.Score.Value;
                    if (this.tfareScore == -1) this.tfareScore = 0;
                    this.tfareScore += s.Score.Value;

                    if (s.Percent >= 50) this.missingCount += s.INField.IsDegenerate ? s.INField.Length : 1;

                    break;
                // Town scores go to posScore and townScore, not totalScore, and townCount only
                // counts matches of 50 percent or more.
                case FieldType.Town:
                    if (this.townScore == -1) this.townScore = 0;
                    this.IsMatched = this.IsMatched | s.RMField.IsMatched;
                    if (this.posScore == -1) {
                        this.posScore = 0;
                        this.townPercent = 0;
                    }

                    this.posScore += s.Score.Value;
                    this.townPercent += s.Percent;
                    if (s.Percent >= 50) {
                        this.townCount++;
                    }

                    this.townScore += s.Score.Value;
                    break;
                case FieldType.County: {
                    if (this.subBuildingIdentScore == -1) this.subBuildingIdentScore = 0;
                    this.IsMatched = this.IsMatched | s.RMField.IsMatched;
                    this.subBuildingIdentScore += s.Score.Value;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Orders pairs by score ascending, then unmatched RM fields before matched ones, then longer
    /// RM values first, then lower type number.
    /// </summary>
    private static int SortScore(MatrixScore a, MatrixScore b) {
        int r;
        if ((r = a.Score.CompareTo(b.Score)) != 0) return r;
        if ((r = a.RMField.IsMatched.CompareTo(b.RMField.IsMatched)) != 0) return r;
        if ((r = b.RMField.Value.Length.CompareTo(a.RMField.Value.Length)) != 0) return r;
        return ((int) a.RMField.Type).CompareTo((int) b.RMField.Type);
    }

    /// <summary>
    /// On empty input it returns 0 and leaves percent as passed in.
    /// </summary>
    private int ScoreText(string s1, string s2, ref short percent) {
        if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2)) return 0;

        var score = SingletonHolder171.wah(s1, s2);
        percent = this.PercentOf(score, s2);

        return score;
    }

    /// <summary>
    /// Unlike BuildMatrix, compares the raw values without normalising them.
    /// </summary>
    private int? CompareFields(Field a, Field b) {
        return this.CompareText(a.Value, b.Value);
    }

    /// <summary>
    /// Returns null rather than 0 when either string is empty, so callers can tell no comparison
    /// from a perfect one.
    /// </summary>
    private int? CompareText(string s1, string s2) {
        int? RC = null;

        if (!string.IsNullOrEmpty(s1) && !string.IsNullOrEmpty(s2)) {
            var ic = SingletonHolder171.wah(s1, s2);
            RC = ic;
        }

        return RC;
    }

    /// <summary>
    /// Integer arithmetic gives 100 - Score*100/length, so a score of 2 on 8 characters gives 100 -
    /// 25 = 75. A score above the length is not clamped: 10 on 5 characters gives -100.
    /// </summary>
    private short PercentOf(int Score, string s2) {
        var RC = (s2 == null || s2.Length == 0) ? (short) 0 : (short) (100 - (Score) * 100 / s2.Length);

        return RC;
    }

    /// <summary>
    /// Maps the -1 unset marker to 0 and passes other values through.
    /// </summary>
    private int NormalisePercent(int percent) {
        int dpc = percent == -1 ? 0 : percent;

        return dpc;
    }
}
