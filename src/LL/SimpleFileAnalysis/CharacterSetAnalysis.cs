/*
 * Detects a file's text encoding by streaming its bytes through Ude's CharsetDetector, maps the
 * detected charset name to an Encoding, and reports the detector's confidence.
 */
using System;
using System.IO;
using System.Text;
using Ude;

namespace SydaVan.LL.SimpleFileAnalysis
{
  public static class CharacterSetAnalysis
  {
    public static Encoding ExamineTheFile(string sttFile, out float confidence)
    {
      confidence = 0f;

      using (FileStream detFileStm = File.OpenRead(sttFile))
      {
        CharsetDetector det = new CharsetDetector();
        det.Feed(detFileStm);
        det.DataEnd();
        Encoding ret = Encoding.UTF8;

        try
        {
          // With no detected charset the result stays UTF-8 and confidence stays 0; failures are
          // rethrown wrapped.
          if (det.Charset != null)
          {
            ret = Encoding.GetEncoding(det.Charset);
            confidence = det.Confidence; //higher is more confident of that answer
          }
        }
        catch (Exception ex)
        { throw new Exception("Cannot examine file: " + ex.Message, ex); }
        return ret;
      }
    }
  }
}
