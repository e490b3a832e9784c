/*
 * Pairs a matrix score with a percentage chosen by the caller, copying the score and both fields
 * out of the matrix so they can be read without going through it.
 */
using System;

namespace SydaVan.Core.PAF.Score
{
  public struct FieldScore
  {
    public int? Score;
    public short Percent;
    public Field RMField;
    public Field INField;
    public MatrixScore MatrixScore;

    public FieldScore(MatrixScore matrixScore, short percent)
    {
      Score = matrixScore.Score;
      RMField = matrixScore.RMField;
      INField = matrixScore.IncomingField;
      MatrixScore = matrixScore;
      Percent = percent;
    }

    public override string ToString()
    {
      // A default value of this struct has a null Score, so it prints the plain type name instead
      // of the formatted score.
      return Score == null || RMField == null
          ? base.ToString()
          : $"[{Score}]-{Percent}% ({RMField.Type}-{RMField.Length})";
    }
  }
}
