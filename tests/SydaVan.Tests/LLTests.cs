using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;
using Xunit;

namespace SydaVan.Tests
{
    /// <summary>
    /// Input analysis (SimpleFileAnalyserWrapper, as the import controls start it) on files the tests make.
    /// </summary>
    public class LLTests : IDisposable
    {
        readonly string root = Path.Combine(Path.GetTempPath(), "ll-" + Guid.NewGuid().ToString("N"));

        public LLTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        SomeStruct Analyse(string name, string text, Encoding encoding)
        {
            File.WriteAllText(Path.Combine(root, name), text, encoding);
            var wrapper = new SimpleFileAnalyserWrapper(Guid.NewGuid(), root, name);
            SomeStruct result = default(SomeStruct);
            wrapper.FinishedProcSort += (s, h) => result = s;
            wrapper.Go();
            return result;
        }

        [Fact]
        public void DelimitedFileIsAnalysed()
        {
            var s = Analyse("people.csv",
                "Name,Town,Postcode\n\"Smith, J\",Leeds,LS1 1AA\nBrown,\"York\",YO1 7HH\nA Long Name Here,Hull,HU1 1AA\n",
                new UTF8Encoding(false));
            Assert.Equal(FileAnalysisResult.AnalysedOK, s.AnalysisResult);
            Assert.Equal(KBFileFormat.Xsv, s.Format);
            Assert.Equal(',', s.CsvFieldSeperator);
            Assert.Equal(4, s.Records);
            // Qualified values are measured without their qualifiers.
            Assert.Equal(new[] { 16, 5, 8 }, s.MaxLengths.ToArray());
            Assert.NotNull(s.EncodingGuessed);
        }

        [Fact]
        public void FixedWidthFileIsAnalysed()
        {
            var s = Analyse("fixed.txt", "SMITH     LEEDS LS1 1AA\nBROWN     YORK  YO1 7HH\n", Encoding.ASCII);
            Assert.Equal(KBFileFormat.Fxd, s.Format);
            Assert.Equal(23, s.RecordLength);
            Assert.Equal(2, s.Records);
            Assert.Equal(new[] { 23 }, s.MaxLengths.ToArray());
        }

        [Fact]
        public void UnicodeAndEmptyFilesAreRefused()
        {
            // The analyser rejects a line with a character above 255 and an empty input by throwing, and the
            // wrapper passes those on without raising its events.
            Assert.Throws<ArgumentException>(() => Analyse("greek.csv", "Name,Town\nΑθηνά,Πάτρα\n", Encoding.UTF8));
            Assert.Throws<NullReferenceException>(() => Analyse("empty.csv", "", new UTF8Encoding(false)));
        }
    }
}
