/*
 * Wraps a matrix score with a separately supplied percent, copying its score and fields into flat
 * members; a default instance has a null score.
 */
using System;

namespace SydaVan.Core.PAF.Score
{
	[Serializable]
	public struct FieldScore
	{
		public int? Score;

		public short Percent;

		public Field RMField;

		public Field INField;

		public MatrixScore MatrixScore;

		public FieldScore(MatrixScore matrixScore, short percent)
		{
			MatrixScore = matrixScore;
			Score = matrixScore.Score;
			RMField = matrixScore.RMField;
			INField = matrixScore.IncomingField;
			Percent = percent;
		}

		public override string ToString()
		{
			// A default instance has null Score and RMField, so it prints the type name instead of
			// reading RMField.
			if (Score == null || RMField == null)
			{
				return base.ToString();
			}
			return $"{Score} {Percent}% ({RMField.FullName}, {RMField.Length})";
		}
	}
}
