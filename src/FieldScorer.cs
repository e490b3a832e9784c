/*
 * Compares the fields of an incoming address with those of a reference record and adds up how
 * closely they match into separate scores for each part of the address. Fields are collected into
 * an incoming list and a reference list through AppendFieldsTo or AddFieldToList, and
 * AddFieldToList may split or join the raw text first. ScoreFields then pairs every incoming field
 * with every reference field, sorts the pairs with the lowest score first, keeps at most one pair
 * per reference field type and adds the kept pairs into the internal counters. Those counters
 * treat -1 as not yet scored and switch it to 0 before the first addition.
 */
using System;
using System.Collections.Generic;
using SydaVan.Core;
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Sentence;
using SydaVan.Core.Burst.Address.UK_Culture;
using SydaVan.Core.Matching.Score;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Score;
using UKMatch = SydaVan.Core.Burst.Address.UK_Culture.UK.Match;
using UKWordTypes = SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry.UKWordTypes;

internal partial class FieldScorer
{
	/// <summary>
	/// Passed to every Field built by AddFieldToList; it decides whether '%' splitting and the
	/// joining of extra text apply.
	/// </summary>
	private FieldCategory category;

	private List<IField> incomingFields;

	private List<IField> referenceFields;

	/// <summary>
	/// Sum of the kept Score values for building, organisation and thoroughfare matches; town,
	/// county and sub-building ident matches are not added here.
	/// </summary>
	internal int totalScore;

	internal int subBuildingScore;

	internal int buildingNameScore;

	internal int organisationScore;

	internal int organisationPercent;

	internal int thoroughfareScore;

	internal int dependentLocalityScore;

	internal int dependentLocalityPercent;

	internal int countyScore;

	internal int townScore;

	internal int pendingScore;

	internal int pendingPercent;

	/// <summary>
	/// Despite its name, this grows only when a kept match reaches 50 percent, by the joined count
	/// of the incoming field or by 1.
	/// </summary>
	internal int unmatchedFieldCount;

	internal int townHitCount;

	protected internal int matchThreshold;

	internal bool IsScored { get; set; }

	/// <summary>
	/// True once any kept match has a reference field marked as a key field.
	/// </summary>
	internal bool HasKeyField { get; set; }

	internal FieldScorer(FieldCategory category)
	{
		this.category = category;
		// Both lists must exist before any field is added, so the constructor creates them at
		// once.
		this.InitializeFieldLists();
	}

	internal void InitializeFieldLists()
	{
		this.referenceFields = new List<IField>();
		this.incomingFields = new List<IField>();
	}

	internal void AppendFieldsTo(bool isReference, List<IField> fields)
	{
		if (isReference)
		{
			this.referenceFields.AddRange(fields);
		}
		else
		{
			this.incomingFields.AddRange(fields);
		}
	}

	internal int AddFieldToList(bool isReference, FieldType type, string value, string extra = null, bool flag = false, bool option = false)
	{
		List<IField> fields;
		if (isReference)
		{
			fields = this.referenceFields;
		}
		else
		{
			fields = this.incomingFields;
		}
		// Returns how many fields were added, which can be 0, 1 or more when the value is split.
		return FieldScorer.ParseAddressFields(fields, isReference, type, this.category, value, extra, flag, option);
	}

	internal static int ParseAddressFields(List<IField> fields, bool isReference, FieldType type, FieldCategory category, string value, string extra = null, bool flag = false, bool option = false)
	{
		// Empty or null text adds nothing, and the method returns 0.
		if (string.IsNullOrEmpty(value))
		{
			return 0;
		}
		int count = fields.Count;
		if (extra == null)
		{
			if (category == FieldCategory.Top)
			{
				// An incoming building name ending in '%' holds several names; for example "Mill
				// House%Flat 2%" gives the building name "Mill House" and the sub-building name
				// "Flat 2".
				if (!isReference && type == FieldType.BuildingName && value[value.Length - 1] == '%')
				{
					string[] parts = value.Split(new[] { '%' }, StringSplitOptions.RemoveEmptyEntries);
					int index = 0;
					foreach (string part in parts)
					{
						bool isFirst = index++ == 0;
						if (isFirst)
						{
							fields.Add(new Field(category, type, part, false, false, 0));
						}
						else
						{
							// Only the trailing spaces of the later parts are trimmed; the first
							// part is kept as it was split.
							fields.Add(new Field(category, FieldType.SubBuildingName, part.TrimEnd(), false, false, 0));
						}
					}
				}
				else
				{
					fields.Add(new Field(category, type, value, flag, false, 0));
				}
			}
			else
			{
				fields.Add(new Field(category, type, value, flag, false, 0));
			}
		}
		else
		{
			// The value and the extra text are joined with one space and outer spaces are trimmed,
			// so "12" and "" give "12".
			string text = string.Join(" ", new string[]
			{
				value,
				extra
			}).Trim(new char[]
			{
				' '
			});
			// With extra text, only Top and Town categories add a field; any other category adds
			// nothing and the method returns 0.
			if (category == FieldCategory.Top)
			{
				fields.Add(new Field(category, type, text, flag, false, 0));
			}
			else if (category == FieldCategory.Town)
			{
				fields.Add(new Field(category, type, text, flag, false, 0));
			}
		}
		return fields.Count - count;
	}

	/// <summary>
	/// The threshold is the lowest match percentage, exclusive, that a pair needs to be kept.
	/// </summary>
	internal void ScoreFields(int threshold = 55)
	{
		List<MatrixScore> matrix = this.BuildScoreMatrix(this.incomingFields, this.referenceFields);
		FieldScore[] array = this.SelectBestScores(matrix, threshold);
		this.AccumulateScores(array);
	}

	private FieldScore[] SelectBestScores(List<MatrixScore> scores, int threshold = 55)
	{
		// The slot array is sized from the first, best-ranked pair: types from 22 use one slot,
		// types 18 to 21 use four slots from offset 18, and lower types use twenty slots from 0.
		int offset = 0;
		int size = 20;
		bool flag = scores != null && scores.Count > 0;
		if (flag)
		{
			if ((int)scores[0].RMField.Type >= 22)
			{
				offset = 22;
				size = 1;
			}
			else
			{
				bool flag2 = (int)scores[0].RMField.Type >= 18;
				if (flag2)
				{
					offset = 18;
					size = 4;
				}
			}
		}
		FieldScore[] array = new FieldScore[size];
		List<Field> list = new List<Field>();
		foreach (MatrixScore matrixScore in scores)
		{
			int index = (int)matrixScore.RMField.Type - offset;
			// Because the pairs arrive sorted, the first pair that fits fills a slot, and an
			// incoming field already used in this pass cannot fill a second slot.
			bool flag3 = !array[index].Score.HasValue && !matrixScore.IncomingField.Assigned && !matrixScore.RMField.Assigned;
			if (flag3)
			{
				// An organisation matched against a reference field of type None is kept whatever
				// its percentage.
				bool flag4 = matrixScore.Percentage > threshold || (matrixScore.RMField.Type == FieldType.None && matrixScore.IncomingField.Type == FieldType.Organisation);
				if (flag4)
				{
					array[index] = new FieldScore(matrixScore, matrixScore.Percentage);
					matrixScore.IncomingField.Assigned = true;
					list.Add(matrixScore.IncomingField);
				}
			}
		}
		// The Assigned marks only block reuse within this pass, so they are cleared before
		// returning.
		foreach (Field field in list)
		{
			field.Assigned = false;
		}
		return array;
	}

	private List<MatrixScore> BuildScoreMatrix(List<IField> incoming, List<IField> reference)
	{
		List<MatrixScore> list = new List<MatrixScore>(20);
		foreach (Field field in incoming)
		{
			foreach (Field field2 in reference)
			{
				int? num = null;
				Tuple<int, AliasScore.ScoreStatus> aliasScore = null;
				bool flag;
				switch (field.Type)
				{
					case FieldType.Organisation:
					case FieldType.Department:
						// The organisation alias check is told whether the reference field is
						// anything other than None or a building name.
						flag = field2.Type != FieldType.None && field2.Type != FieldType.BuildingName;
						aliasScore = AliasScore.CompoundScorer(field.ToString().Replace("\t", ""), field2.ToString().Replace("\t", ""), new MatchDelegate(UKMatch.OrgAlias), flag);
						break;
					case FieldType.SubBuildingName:
						aliasScore = AliasScore.CompoundScorer(field.ToString(), field2.ToString(), null);
						break;
					case FieldType.BuildingName:
						// Building names with an embedded hyphenated number are compared with tabs
						// kept and without building aliases.
						flag = (field.NumericPattern == UKWordTypes.NumberWithEmbeddedHypen || field2.NumericPattern == UKWordTypes.NumberWithEmbeddedHypen);
						if (flag)
						{
							aliasScore = AliasScore.CompoundScorer(field.ToString(), field2.ToString(), null);
						}
						else
						{
							aliasScore = AliasScore.CompoundScorer(field.ToString().Replace("\t", ""), field2.ToString().Replace("\t", ""), new MatchDelegate(UKMatch.BuildingAlias), true);
						}
						break;
					case FieldType.BuildingIdent:
					case FieldType.DepTFareIdent:
					case FieldType.TfareIdent:
						// Ident fields are only compared with other ident fields; any other
						// pairing is skipped before the early stop below is checked.
						switch (field2.Type)
						{
							case FieldType.BuildingIdent:
							case FieldType.DepTFareIdent:
							case FieldType.TfareIdent:
								break;
							default:
								continue;
						}
						num = this.GetDistance(field.ToString().Replace("\t", ""), field2.ToString().Replace("\t", ""));
						break;
					default:
						num = this.GetDistance(field.ToString().Replace("\t", ""), field2.ToString().Replace("\t", ""));
						break;
				}
				// An alias score replaces any distance, and a pair is recorded only when a score
				// exists.
				if (aliasScore != null)
				{
					num = new int?(aliasScore.Item1);
				}
				if (num.HasValue)
				{
					list.Add(new MatrixScore(num.Value, field, field2));
				}
				// A zero score between fields of the same type stops the search for that incoming
				// field, so no later reference fields are paired with it.
				bool flag2 = num == 0 && field.Type == field2.Type;
				if (flag2)
				{
					break;
				}
			}
		}
		list.Sort(new Comparison<MatrixScore>(FieldScorer.CompareMatrixScores));
		return list;
	}

	private void AccumulateScores(FieldScore[] scores)
	{
		foreach (FieldScore fieldScore in scores)
		{
			// Slots that no pair filled have no Score value and are skipped.
			bool flag = !fieldScore.Score.HasValue;
			if (flag)
			{
				continue;
			}
			if (this.totalScore == -1)
			{
				this.totalScore = 0;
			}
			this.HasKeyField = this.HasKeyField | fieldScore.RMField.IsKeyField;
			FieldType type = fieldScore.RMField.Type;
			switch (type)
			{
				case FieldType.BuildingName:
				case FieldType.BuildingIdent:
				case FieldType.SubBuildingName:
				case FieldType.BuildingNumber:
				case FieldType.BuildingRange:
				case FieldType.Floor:
				case FieldType.FloorIdent:
				case FieldType.Block:
				case FieldType.BlockIdent:
				case FieldType.POBox:
					{
						// A building ident under 50 percent adds nothing to any counter.
						if (type == FieldType.BuildingIdent && fieldScore.Percent < 50)
						{
							break;
						}
						if (type == FieldType.BuildingName || type == FieldType.BuildingIdent)
						{
							if (this.buildingNameScore == -1)
							{
								this.buildingNameScore = 0;
							}
							this.buildingNameScore += fieldScore.Percent;
						}
						this.totalScore += fieldScore.Score.Value;
						if (this.subBuildingScore == -1)
						{
							this.subBuildingScore = 0;
						}
						this.subBuildingScore += fieldScore.Score.Value;
						if (fieldScore.Percent >= 50)
						{
							this.unmatchedFieldCount += fieldScore.INField.Joined ? fieldScore.INField.JoinedCount : 1;
						}
						break;
					}
				case FieldType.SubBuildingIdent:
					{
						if (this.subBuildingScore == -1)
						{
							this.subBuildingScore = 0;
						}
						// A sub-building ident is counted only when its score is exactly zero, and
						// it never adds to the total.
						if (fieldScore.Score == 0)
						{
							this.subBuildingScore += fieldScore.Score.Value;
							if (fieldScore.Percent >= 50)
							{
								this.unmatchedFieldCount += fieldScore.INField.Joined ? fieldScore.INField.JoinedCount : 1;
							}
						}
						break;
					}
				case FieldType.Organisation:
					{
						this.totalScore += fieldScore.Score.Value;
						if (this.organisationScore == -1)
						{
							this.organisationScore = 0;
							this.organisationPercent = 0;
						}
						this.organisationScore += fieldScore.Score.Value;
						this.organisationPercent += fieldScore.Percent;
						if (fieldScore.Percent >= 50)
						{
							this.unmatchedFieldCount += fieldScore.INField.Joined ? fieldScore.INField.JoinedCount : 1;
						}
						break;
					}
				case FieldType.DepTFare:
				case FieldType.DepTFareIdent:
				case FieldType.TFare:
				case FieldType.TfareIdent:
					{
						this.totalScore += fieldScore.Score.Value;
						if (this.thoroughfareScore == -1)
						{
							this.thoroughfareScore = 0;
						}
						this.thoroughfareScore += fieldScore.Score.Value;
						if (fieldScore.Percent >= 50)
						{
							this.unmatchedFieldCount += fieldScore.INField.Joined ? fieldScore.INField.JoinedCount : 1;
						}
						break;
					}
				// A town match feeds the dependent-locality counters and the town score, but not
				// the total.
				case FieldType.Town:
					{
						if (this.townScore == -1)
						{
							this.townScore = 0;
						}
						this.HasKeyField = this.HasKeyField | fieldScore.RMField.IsKeyField;
						if (this.dependentLocalityScore == -1)
						{
							this.dependentLocalityScore = 0;
							this.dependentLocalityPercent = 0;
						}
						this.dependentLocalityScore += fieldScore.Score.Value;
						this.dependentLocalityPercent += fieldScore.Percent;
						if (fieldScore.Percent >= 50)
						{
							this.townHitCount++;
						}
						this.townScore += fieldScore.Score.Value;
						break;
					}
				case FieldType.County:
					{
						if (this.countyScore == -1)
						{
							this.countyScore = 0;
						}
						this.HasKeyField = this.HasKeyField | fieldScore.RMField.IsKeyField;
						this.countyScore += fieldScore.Score.Value;
						break;
					}
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Orders by Score ascending, then non-key reference fields before key ones, then longer
	/// reference text first, then the lower type number.
	/// </summary>
	private static int CompareMatrixScores(MatrixScore first, MatrixScore second)
	{
		int num = first.Score.CompareTo(second.Score);
		if (num != 0)
		{
			return num;
		}
		bool isKeyField = first.RMField.IsKeyField;
		num = isKeyField.CompareTo(second.RMField.IsKeyField);
		if (num != 0)
		{
			return num;
		}
		int length = second.RMField.ToString().Length;
		num = length.CompareTo(first.RMField.ToString().Length);
		if (num != 0)
		{
			return num;
		}
		int type = (int)first.RMField.Type;
		num = type.CompareTo((int)second.RMField.Type);
		return num;
	}

	/// <summary>
	/// Empty input returns 0 and leaves percent unchanged.
	/// </summary>
	private int ComputeDistance(string first, string second, ref short percent)
	{
		bool flag = string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second);
		if (flag)
		{
			return 0;
		}
		int num = LevenshteinDistance.Compute(first, second);
		percent = this.ToPercent(num, second);
		return num;
	}

	private int? GetFieldDistance(Field first, Field second)
	{
		return this.GetDistance(first.ToString(), second.ToString());
	}

	private int? GetDistance(string first, string second)
	{
		bool flag = string.IsNullOrEmpty(first) || string.IsNullOrEmpty(second);
		int? result;
		if (flag)
		{
			result = null;
		}
		else
		{
			result = new int?(LevenshteinDistance.Compute(first, second));
		}
		return result;
	}

	/// <summary>
	/// Integer arithmetic: a distance of 2 against 8 characters gives 100 - 200/8 = 75, and a
	/// distance larger than the text gives a negative value, such as 10 against 4 giving -150.
	/// </summary>
	private short ToPercent(int distance, string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return 0;
		}
		return (short)(100 - distance * 100 / text.Length);
	}

	/// <summary>
	/// Turns the -1 unscored marker into 0 for callers reading the counters.
	/// </summary>
	private int NormalizeScore(int score)
	{
		return (score == -1) ? 0 : score;
	}
}
