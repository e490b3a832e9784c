/*
 * Splits each line of a comma-separated file into fields, breaking only on commas outside
 * double-quoted sections, and can strip one leading and trailing quote per field. GetCsvHeader,
 * ReadNextRecord and Next all use the hiding ReadLine and share one read position. SkipLines moves
 * that position with the base reader, while GetRecordCount opens its own reader.
 */
using System.IO;
using System.Text.RegularExpressions;
namespace SydaVan.Core.File
{
    public class CSVReader : StreamReader
    {
        public string FileName;
        public bool RemoveQualifier = false;

        /// <summary>
        /// The lookahead matches a comma only when an even number of quotes follows it to the end
        /// of the line, so a,"b,c",d splits into a, "b,c" and d.
        /// </summary>
        private Regex fieldSplitter = new Regex(@",(?=(?:[^\""]*\""[^\""]*\"")*(?![^\""]*\""))");

        public CSVReader(string path) : base(path)
        {
            FileName = path;
        }

        public CSVReader(string path, bool removeQualifier) : this(path)
        {
            RemoveQualifier = removeQualifier;
        }

        /// <summary>
        /// The first line's fields, read as the header.
        /// </summary>
        public System.Collections.Generic.List<string> GetCsvHeader()
        {
            return new System.Collections.Generic.List<string>(ReadLine());
        }

        public string[] ReadNextRecord()
        {
            return ReadLine();
        }

        public string[] Next()
        {
            return ReadLine();
        }
        /// <summary>
        /// Counts every line, header included, by reading the file again from its start through
        /// FileName.
        /// </summary>
        public int GetRecordCount()
        {
            int r = 0;
            using (StreamReader sr = new StreamReader(FileName))
            {
                while (sr.ReadLine() != null)
                {
                    r++;
                }
            }
            return r;

        }
        /// <summary>
        /// Returns true only after exactly linesToSkip lines are consumed; if the stream ends first
        /// it returns false, and the lines already read stay consumed.
        /// </summary>
        public bool SkipLines(int linesToSkip)
        {
            if (linesToSkip == 0)
                return true;
            if (linesToSkip < 0)
                return false;

            int LinesSkipped = 0;

            while (!EndOfStream)
            {
                base.ReadLine();
                LinesSkipped++;
                if (LinesSkipped == linesToSkip)
                    return true;
            }
            return false;
        }
        /// <summary>
        /// Returns null at end of stream.
        /// </summary>
        public new string[] ReadLine()
        {
            string[] r = null;
            string readLine = base.ReadLine();
            if (readLine != null)
            {
                r = fieldSplitter.Split(readLine);

                if (RemoveQualifier)
                {
                    for (int i = 0; i < r.Length; i++)
                    {
                        //strip quotes
                        if (r[i].Length > 0 && r[i][0] == '"')
                            r[i] = r[i].Remove(0, 1);
                        if (r[i].Length > 0 && r[i][r[i].Length - 1] == '"')
                            r[i] = r[i].Remove(r[i].Length - 1, 1);
                    }
                }
            }
            return r;
        }
    }

}
