/*
 * Scores input as Shift_JIS by running each byte through a coding state machine and passing every
 * completed character to a context analyser and a distribution analyser. HandleData can be called
 * on successive buffers, since the last byte of each is kept in lastChar so a character split
 * across calls is still analysed. Confidence is the higher of the two analysers' scores.
 */
namespace Ude.Core
{
    public class SJISProber : CharsetProber
    {
        private CodingStateMachine codingSM;
        private SJISContextAnalyser contextAnalyser;
        private SJISDistributionAnalyser distributionAnalyser;
        /// <summary>
        /// Index 0 holds the previous buffer's final byte; index 1 receives the current buffer's
        /// first byte when a character ends there.
        /// </summary>
        private byte[] lastChar = new byte[2];

        public SJISProber()
        {
            codingSM = new CodingStateMachine(SjisModelSource.GetModel());
            distributionAnalyser = new SJISDistributionAnalyser();
            contextAnalyser = new SJISContextAnalyser();
            Reset();
        }
        public override string GetCharsetName()
        {
            return "SHIFT_JIS";
        }
        public override ProbingState HandleData(byte[] buf, int offset, int len)
        {
            var length = checked(offset + len);
			for (int i = offset; i < length; i = checked(i + 1))
			{
				var codingState = codingSM.NextState(buf[i]);
                if (codingState == 1)
                {
                    state = ProbingState.NotMe;
                    break;
                }
                if (codingState == 2)
                {
                    state = ProbingState.FoundIt;
                    break;
                }
                if (codingState == 0)
                {
                    var charLen = codingSM.CurrentCharLen;
                    // A character ending at the first byte may have begun in the previous buffer:
                    // for a two-byte character, 2 - charLen = 0 makes the context analyser read
                    // both lastChar bytes, while a one-byte character reads only lastChar[1].
                    if((i == offset))
                    {
                        lastChar[1] = buf[offset];
                         contextAnalyser.HandleData(lastChar, checked(2 - charLen), charLen);
                         distributionAnalyser.HandleData(lastChar, 0, charLen);
                    }
                    else
                    {
						contextAnalyser.HandleData(buf, checked(i + 1 - charLen), charLen);
						distributionAnalyser.HandleData(buf, checked(i - 1), charLen);
					}
                }
			}
            lastChar[0] = buf[checked(length - 1)];
            // Declares the charset early once the context analyser has enough samples and the
            // combined confidence passes SHORTCUT_THRESHOLD, without waiting for more data.
            if (state == ProbingState.Detecting && contextAnalyser.GotEnoughData() && GetConfidence() > SHORTCUT_THRESHOLD)
            {
                state = ProbingState.FoundIt;
            }
            return state;
        }
        public override void Reset()
        {
            codingSM.Reset();
            state = ProbingState.Detecting;
            contextAnalyser.Reset();
            distributionAnalyser.Reset();
        }
        public override float GetConfidence()
        {
            var c = contextAnalyser.GetConfidence();
            var v = distributionAnalyser.Confidence;
            if (v < c)
            {
                v = c;
            }
            return v;
        }
    }
}
