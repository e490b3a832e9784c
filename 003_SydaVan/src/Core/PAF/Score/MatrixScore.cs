/*
 * Pairs a match score with the two compared fields and computes a percentage from both field
 * lengths and the score.
 */
using System;

namespace SydaVan.Core.PAF.Score
{
	[Serializable]
	public struct MatrixScore
	{
		public int Score;

		public Field RMField;

		public Field IncomingField;

		public short Percentage;

		public MatrixScore(int score, Field rmField, Field incomingField)
		{
			Score = score;
			RMField = rmField;
			IncomingField = incomingField;
			// Both fields must be non-null here, because their lengths are read.
			Percentage = Misc.GetPercentage(RMField.Length, IncomingField.Length, Score);
		}

		public override string ToString()
		{
			return Score + " " + Percentage + "% (" + RMField + ", " + RMField.FullName + ") (" + IncomingField + ", " + IncomingField.FullName + ")";
		}
	}
}
