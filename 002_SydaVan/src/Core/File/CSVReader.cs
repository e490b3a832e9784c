using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SydaVan.Core.File
{
    public class CSVReader : StreamReader
    {
        public string FileName;
        public bool RemoveQualifier = false;
        /// <summary>
        /// Splits only on commas followed by an even number of quote characters up to the end of
        /// the line, so commas inside a quoted value stay in the field. A quoted field that spans
        /// lines is not joined, because each line is split on its own.
        /// </summary>
        private Regex Splitter = new Regex(@",(?=(?:[^""]*""[^""]*"")*(?![^""]*""))");
        public CSVReader(string path) : base(path)
        {
            FileName = path;
        }

        #region Methods



        public int GetRecordCount()
        {
            int i = 0;

            // Opens a second, independent reader on the file, so counting does not move this
            // reader's position; header lines are included in the count.
            using (var reader = new System.IO.StreamReader(FileName))
            {

                while (reader.ReadLine() != null)
                {
                    i++;
                }

            }

            return (i);
        }

        /// <summary>
        /// Reads a number of lines from the current csv and discards them.
        /// use this for reading files with header records
        /// </summary>
        /// <param name="linesToSkip">
        /// The number of lines to read from the current csv and discard.
        /// </param>
        /// <returns>
        /// True if successful, false if the value is negative or the file ends first.
        /// </returns>
        public bool SkipLines(int linesToSkip)
        {
            if (linesToSkip == 0)
            {
                return true;
            }
            else if (linesToSkip < 0)
            {
                return false;
            }
            else
            {
                int offset = 0;
                // A file with fewer lines than requested is consumed to the end and false is
                // returned.
                while (!EndOfStream)
                {
                    base.ReadLine();
                    offset++;
                    if (offset == linesToSkip)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the next record from the current file. Each call
        /// to ReadLine in a loop will advance the file into the next
        /// data record.
        /// </summary>
        /// <returns>
        /// The next record from the StreamReader in a string array,
        /// or null at the end of the file.
        /// </returns>
        public string[] ReadLine()
        {
            string line = base.ReadLine();
            if (line == null)
            {
                return null;
            }

            // Doubled quotes inside a value are left as they are; "a,""b""" yields one field.
            string[] parsedLineOfFile = Splitter.Split(line);
            if (RemoveQualifier)
            {
                for (int i = 0; i < parsedLineOfFile.Length; i++)
                {

                    if (parsedLineOfFile[i].Length > 0)
                    {
                        // Strips at most one quote from each end; a field that is only "" becomes
                        // empty, and a lone " is removed by the first check before the second
                        // runs.
                        if (parsedLineOfFile[i][0] == '"')
                        {
                            parsedLineOfFile[i] = parsedLineOfFile[i].Remove(0, 1);
                        }
                        if (parsedLineOfFile[i].Length > 0 && parsedLineOfFile[i][parsedLineOfFile[i].Length - 1] == '"')
                        {
                            parsedLineOfFile[i] = parsedLineOfFile[i].Remove(parsedLineOfFile[i].Length - 1, 1);
                        }
                    }
                }
            }

            return parsedLineOfFile;
        }


        #endregion
    }
}
