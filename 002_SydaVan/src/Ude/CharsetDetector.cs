/*
 * Wraps a base detector so a caller can stream bytes in and read back the charset and confidence
 * it reports; call Feed, read Charset and Confidence, and call Reset before reusing it on other
 * input.
 */
using System.IO;
namespace Ude
{
    public class CharsetDetector : Ude.Core.UniversalDetector, ICharsetDetector
    {
        private string detectedCharset;
        private float detectedConfidence;
        public CharsetDetector() : base(31)
        {
        }
        public void Feed(System.IO.Stream stream)
        {
            byte[] buffer = new byte[1024];
            int read;
            // Reads up to 1024 bytes per pass and submits only the count actually read; the loop
            // ends when a read returns zero or the done flag is set.
            while ((read = StreamReader2.Read(stream, buffer, 0, buffer.Length)) > 0)
            {
                if (done)
                {
                    break;
                }
                DataSubmitter.Submit(this, buffer, 0, read);
            }
        }
        public bool IsDone()
        {
            return done;
        }
        public override void Reset()
        {
            detectedCharset = null;
            detectedConfidence = 0f;
            base.Reset();
        }
        public string Charset
        {
            get
            {
                return detectedCharset;
            }
        }
        public float Confidence
        {
            get
            {
                return detectedConfidence;
            }
        }
        protected override void Report(string charset, float confidence)
        {
            detectedCharset = charset;
            detectedConfidence = confidence;
        }
    }
}
