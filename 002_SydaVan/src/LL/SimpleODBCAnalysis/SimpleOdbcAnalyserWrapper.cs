/*
 * Runs an analysis of an ODBC source described by an ODBCDefinition and reports the outcome as one
 * SomeStruct through the FinishedProc event. AnalyseFile builds a SimpleOdbcAnalyser, passes on
 * the unicode-check flag and runs it. It then packs the analyser's field lengths, format, record
 * count, record length and field names into a success struct, along with CsvReader's default
 * encoding. Four exception types are caught and each becomes a failure struct instead.
 * CheckForUnicode and ID must be set before AnalyseFile is called for them to apply.
 */
using System;
using System.IO;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;

namespace SydaVan.LL.SimpleODBCAnalysis
{
    public class SimpleOdbcAnalyserWrapper
    {
        public delegate void FinishedHandler(SomeStruct s);

        /// <summary>
        /// Defaults to true, so the unicode check runs unless a caller turns it off through
        /// CheckForUnicode.
        /// </summary>
        private bool checkForunicode = true;
        public bool CheckForUnicode { set => checkForunicode = value; }
        private Guid id;
        public Guid ID
        {
            get => id;
            set => id = value;
        }
        /// <summary>
        /// Holds the definition given to the constructor, which is handed to a new analyser on each
        /// AnalyseFile call.
        /// </summary>
        private ODBCDefinition eo;

        public SimpleOdbcAnalyserWrapper(Guid id, ODBCDefinition odbcDefinition)
        {
            this.ID = id;
            eo = odbcDefinition;            
        }

        public event FinishedHandler FinishedProc;

        public void AnalyseFile()
        {
            SomeStruct s;
            float multiplier;
            SimpleOdbcAnalyser siof;
            HeaderRecord h;

            try
            {
                System.Text.Encoding defaultEncoding = CsvReader.defaultEncoding;
                
                siof =  new SimpleOdbcAnalyser(eo);
                siof.CheckForUnicode = checkForunicode;
                // Analyse must run before the lengths, format, record count, record length and
                // field names are read for the result below.
                siof.Analyse();
                h = new HeaderRecord(siof.FieldNames);
                // A fixed multiplier of 1 goes into every success result from this path.
                multiplier = 1F;

                s = new SomeStruct(ID, siof.MaximumFieldLengths, siof.FileFormat, siof.TotalRecords, ' ', false, ' ', siof.RecordLength, h, defaultEncoding, multiplier);
            }
            catch (MaximumFieldLengthExceededException maxex)
            {
                s = new SomeStruct(ID, FileAnalysisResult.FieldOverMaxLength, maxex.ToString());
            }
            catch (TooManyFieldsException tmfex)
            {
                s = new SomeStruct(ID, FileAnalysisResult.TooManyFields, tmfex.ToString());
            }
            catch (IOException ioex)
            {
                // IOException uses the overload without a FileAnalysisResult code, unlike the
                // other three failure cases.
                s = new SomeStruct(ID, ioex.ToString());
            }
            catch (UnicodeDataException ude)
            {
                s = new SomeStruct(ID, FileAnalysisResult.UnicodeData, ude.ToString());
            }

            // Exceptions other than the four caught above propagate out, and then no event is
            // raised. With no subscriber, the result is dropped.
            if (FinishedProc != null)
                FinishedProc(s);
        }

    }
    
}
