/*
 * Detects a file's text encoding by feeding its whole contents to the Ude charset detector. If no
 * charset is detected, it falls back to Encoding.Default with zero confidence.
 */
using SydaVan.LL.Tasks;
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
			Encoding encoding = Encoding.Default;
			var charsetDetector = new CharsetDetector();
			using (var fileStream = File.OpenRead(sttFile))
			{
				charsetDetector.Feed(fileStream);
			}
			charsetDetector.DataEnd();
			// A detected charset name that Encoding.GetEncoding cannot map throws here and is
			// rethrown as a rollback exception.
			try
			{
				if (charsetDetector.Charset != null)
				{
					encoding = Encoding.GetEncoding(charsetDetector.Charset);
					confidence = charsetDetector.Confidence;
				}
			}
			catch (Exception exception)
			{
				throw _Exception.ROLLBACK("ExamineTheFile error: " + LogCall.MSGRAW(exception), exception);
			}
			return encoding;
		}
	}
}
