using System.Windows.Forms;

namespace Ude
{
    /// <summary>
    /// NoAnswerYet is 0, so a new result starts as having no answer.
    /// </summary>
    public enum DetectionConfidence
    {
        //Not sure what the encoding is, and I haven't got any suggestion yet
        NoAnswerYet,
        //Not sure what the encoding is, but have a suggested encoding
        BestAnswer,
        //Very sure what the encoding is
        SureAnswer,
        //After all steps, no answer matches 
        NoAnswerMatch
    }
}
