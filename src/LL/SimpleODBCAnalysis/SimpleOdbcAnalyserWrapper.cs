/*
 * Runs a SimpleOdbcAnalyser over one ODBC definition and packs the outcome, tagged with this
 * wrapper's ID, into a SomeStruct. It then hands that struct to any FinishedProc subscribers. Four
 * exception types become failure structs; any other exception escapes Go and FinishedProc is not
 * raised.
 */
using System;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;

namespace SydaVan.LL.SimpleODBCAnalysis
{
    public class SimpleOdbcAnalyserWrapper
    {
        private Guid _id;
        private ODBCDefinition _odbcDefinition;
        public event FinishedHandler FinishedProc;
        /// <summary>
        /// Public setter with a private getter and a default of true. It must be set before Go,
        /// which copies it into the analyser ahead of Analyse.
        /// </summary>
        public bool CheckForUnicode { set; private get; } = true;

        public Guid ID { get => _id; set => _id = value; }

        public SimpleOdbcAnalyserWrapper(Guid id, ODBCDefinition odbcDefinition)
        {
            ID = id;
            _odbcDefinition = odbcDefinition;
        }


        public delegate void FinishedHandler(SomeStruct s);

        public void Go()
        {
            // Every catch assigns structure, so it is definitely assigned when the FinishedProc
            // call is reached.
            SomeStruct structure;
            try
            {
                var defaultEncoding = CsvReader.defaultEncoding;
                float logoFont = 1;
                var soda = new SimpleOdbcAnalyser(_odbcDefinition);
                soda.CheckForUnicode = CheckForUnicode;
                // Analyse must come before the lengths, format, record count and record length are
                // read, as the argument list reads them in order after analysing.
                soda.Analyse();
                var hr = new HeaderRecord();
                structure = new SomeStruct(ID, soda.MaximumFieldLengths, soda.FileFormat, soda.TotalRecords, ' ', false, ' ', soda.RecordLength, hr, defaultEncoding, logoFont);
            }
            catch (MaximumFieldLengthExceededException m)
            {
                structure = new SomeStruct(ID, FileAnalysisResult.FieldOverMaxLength, m.Message);
            }
            catch (TooManyFieldsException erx)
            {
                structure = new SomeStruct(ID, FileAnalysisResult.TooManyFields, erx.Message);
            }
            catch (System.IO.IOException ioerr)
            {
                // IO failures use the constructor without a FileAnalysisResult code, unlike the
                // other caught cases.
                structure = new SomeStruct(ID, ioerr.Message);
            }
            catch (UnicodeDataException per)
            {
                structure = new SomeStruct(ID, FileAnalysisResult.UnicodeData, per.Message);
            }
            // With no subscribers, the result, success or failure, is dropped.
            if (FinishedProc != null)
                FinishedProc(structure);
        }
    }
}
