/*
 * Holds a raw score for a pair of fields and works out a percentage from it once, in the
 * constructor, using the lengths of both fields.
 */
using System;

namespace SydaVan.Core.PAF.Score
{
  public struct MatrixScore
  {
    public int Score;

    public Field RMField;
    public Field IncomingField;

    public Int16 Percentage;

    public MatrixScore(int score, Field rmField, Field incomingField)
    {
      Score = score;
      // Percentage is set only here, so changing Score or either field later through the public
      // fields leaves it unchanged.
      Percentage = PAF.Score.Utils.CalculateFromAverage(rmField.Length, incomingField.Length, Score);
      IncomingField = incomingField;
      RMField = rmField;
    }

    public override string ToString()
    {
      return Score + "] - " + Percentage + "% (" + RMField + " - " + RMField.Type + ") (" + IncomingField + " - " + IncomingField.Type + ")";
    }
  }
}
