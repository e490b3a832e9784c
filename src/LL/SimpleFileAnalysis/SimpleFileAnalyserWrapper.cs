/*
 * Works out a file's character encoding, runs a SimpleFileAnalyser over the file with that
 * encoding, and packs the measured layout (field lengths, format, separator, qualifier, record
 * count and length, header) into a SomeStruct tagged with ID. Go runs the whole sequence
 * synchronously and then raises FinishedProc with the result and FinishedProcSort with the result
 * plus the header record. Known analysis failures are turned into an error SomeStruct instead of
 * escaping, so subscribers still get called.
 */
using System;
using System.Text;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Utilities;


namespace SydaVan.LL.SimpleFileAnalysis
{
    public class SimpleFileAnalyserWrapper
    {
        public Guid ID { get;set;}

        public bool CheckForUnicode
        {
            set
            {
                m_bCheckForUnicode = value;
            }
        }

        /// <summary>
        /// Unicode checking is on unless a caller sets CheckForUnicode to false before Go runs.
        /// </summary>
        private bool m_bCheckForUnicode = true;

        string m_sInputFilePath;
        string m_sInputFile;

        public SimpleFileAnalyserWrapper(Guid id, string filepath, string filename) 
        {
            ID = id;
            m_sInputFilePath = filepath;
            m_sInputFile = filename;
        }
      
          public delegate void FinishedHandler(SomeStruct s);
          public delegate void FinishedHandlerSort(SomeStruct s, HeaderRecord dataHeader);
      
            public event FinishedHandlerSort FinishedProcSort;
      
            public event FinishedHandler FinishedProc;

            public void Go()
        {
            SomeStruct s = new SomeStruct();
            // If analysis fails, this empty header is what FinishedProcSort receives.
            HeaderRecord dataHeader = new HeaderRecord();
         
            try
            {
                float lowestConfidence;
                string filepathandname = System.IO.Path.Combine(m_sInputFilePath, m_sInputFile);

                // lowestConfidence is filled by the encoding detection and carried through into
                // the result.
                Encoding fileEncoding = CharacterSetAnalysis.ExamineTheFile(filepathandname, out lowestConfidence);

                SimpleFileAnalyser fa = new SimpleFileAnalyser(filepathandname, fileEncoding);
               //
               // Reads the header and the data, optionally checking for unicode
               //
                fa.CheckForUnicode = m_bCheckForUnicode;
                fa.Analyse();
               //
               // Always call these
               //
               fa.CloseInput();

                dataHeader = fa.HeaderRecordData;
                s = new SomeStruct(ID, fa.MaximumFieldLenghts, fa.FileFormat,
                        fa.TotalRecords, fa.FieldSeperator, fa.Qualified, fa.Qualifier,
                        fa.RecordLength, fa.HeaderRecord, fileEncoding, lowestConfidence);
            }
            catch (System.IO.IOException e)
            {
                // IO failures use the constructor with no FileAnalysisResult code.
                s = new SomeStruct(ID, e.ToString());
            }
            catch (SydaVan.LL.Exceptions.FlatFixedRecordSizeInvalidException e)
            {
                s = new SomeStruct(ID, FileAnalysisResult.ErrorInData, e.ToString());
            }
            catch (SydaVan.LL.Exceptions.EmptyFileException e)
            {
                s = new SomeStruct(ID, FileAnalysisResult.EmptyDataFile, e.ToString());
            }
            catch (SydaVan.LL.Exceptions.MaximumFieldLengthExceededException e)
            {
                s = new SomeStruct(ID, FileAnalysisResult.FieldOverMaxLength, e.ToString());
            }
            catch (SydaVan.LL.Exceptions.TooManyFieldsException e)
            {
                // Too many fields is reported with the same FieldOverMaxLength code as an
                // over-long field.
                s = new SomeStruct(ID, FileAnalysisResult.FieldOverMaxLength, e.ToString());
            }
            catch (SydaVan.LL.Exceptions.UnicodeDataException e)
            {
                s = new SomeStruct(ID, FileAnalysisResult.UnicodeData, e.ToString());
            }
              
            // Copying the event into a local means a subscriber that unsubscribes after the null
            // check cannot cause a null call; exceptions of types not caught above leave Go before
            // either event fires.
            FinishedHandler ev = FinishedProc;
              
              if(ev != null)
                {
                    ev(s); 
                }
              
            // Raised after FinishedProc, so FinishedProc subscribers are called first.
            FinishedHandlerSort ev1 = FinishedProcSort;
              
              if(ev1 != null)
                {
                    ev1(s, dataHeader);
                }
            return;
        }
    }
}
