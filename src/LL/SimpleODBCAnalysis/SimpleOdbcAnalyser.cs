/*
 * Analyses a database or XML source described by an ODBCDefinition, using ODBCreader. It collects
 * the record count, each field's maximum length and the field names, and can first check for
 * Unicode data or reject it to a file. Set CheckForUnicode or UnicodeRejectsFilename and subscribe
 * to StatusChanged before calling Analyse. After it returns, read TotalRecords,
 * MaximumFieldLengths, FieldNames, RecordLength, UnicodeRecNums and UnicodeExamples. Analyse
 * signals cancellation, too many fields or an over-long field by throwing, and values already read
 * stay stored.
 */
using SydaVan.IO.Writers;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.kbCsv;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.SortMessages;
using SydaVan.LL.TSBdataReader;
using System;
using System.Collections.Generic;

namespace SydaVan.LL.SimpleODBCAnalysis
{
    public class SimpleOdbcAnalyser
    {
        private long records;

        private IList<int> fieldLengths;

        private IList<string> fieldNames;

        private KBFileFormat fileFormat;

        private ODBCDefinition odbcDefinition;

        private bool checkForUnicode;

        private bool rejectUnicode;

        /// <summary>
        /// This list is assigned only when Analyse takes the rejects-file path. Otherwise it stays
        /// null, or keeps whatever an earlier run left in it.
        /// </summary>
        private List<int> unicodeRecNums;

        private List<string> unicodeExamples;

        private string unicodeRejectsFilename;

        public SimpleOdbcAnalyser(ODBCDefinition odbcDefinition)
        {
            this.odbcDefinition = odbcDefinition;
        }

        public List<string> UnicodeExamples
        {
            get
            {
                return unicodeExamples;
            }
        }

        public string UnicodeRejectsFilename
        {
            set
            {
                unicodeRejectsFilename = value;
            }
        }

        public bool RejectUnicode
        {
            set
            {
                rejectUnicode = value;
            }
        }

        public bool CheckForUnicode
        {
            set
            {
                checkForUnicode = value;
            }
        }

        public long TotalRecords
        {
            get
            {
                return records;
            }
            set
            {
                records = value;
            }
        }

        public IList<int> MaximumFieldLengths
        {
            get
            {
                return fieldLengths;
            }
            set
            {
                fieldLengths = value;
            }
        }

        public IList<string> FieldNames
        {
            get
            {
                return fieldNames;
            }
            set
            {
                fieldNames = value;
            }
        }

        public KBFileFormat FileFormat
        {
            get
            {
                return fileFormat;
            }
            set
            {
                fileFormat = value;
            }
        }

        /// <summary>
        /// Sums the stored maximum field lengths, so lengths [10, 5, 3] give 18. The loop throws
        /// NullReferenceException if fieldLengths was never filled, for example before Analyse or
        /// for an unsupported source type.
        /// </summary>
        public int RecordLength
        {
            get
            {
                int num = 0;
                foreach (int fieldLength in fieldLengths)
                {
                    num += fieldLength;
                }
                return num;
            }
        }

        public List<int> UnicodeRecNums
        {
            get
            {
                return unicodeRecNums;
            }
        }

        public event AnalysisStatusChangedEventHandler StatusChanged;

        /// <summary>
        /// userCancelled is passed by reference so any subscriber can set it to true. With several
        /// subscribers, each one sees the value left by the one before. With no subscribers, the
        /// flag keeps the caller's value.
        /// </summary>
        protected virtual void OnStatusChangedEvent(CYSALINStatusChangedEventArgs e, ref bool userCancelled)
        {
            if (this.StatusChanged != null)
            {
                this.StatusChanged(this, e, ref userCancelled);
            }
        }

        private void SendStatusChangedEvent(string progress, int percCompl, int recordsCompl, ref bool userCancelled)
        {
            // The current cancel flag is also copied into the event arguments. Only the ref
            // parameter carries a handler's answer back to the caller.
            CYSALINStatusChangedEventArgs e = new CYSALINStatusChangedEventArgs(progress, percCompl, recordsCompl, 0, userCancelled, 0L);
            OnStatusChangedEvent(e, ref userCancelled);
        }

        /// <summary>
        /// Only the sources ODBCreader reads (SQL Server, SQLite, XML and MySQL) are examined; any
        /// other type leaves every result untouched without an error.
        /// </summary>
        public void Analyse()
        {
            ODBCDataType dataType = odbcDefinition.DataSourceType;
            if (dataType == ODBCDataType.SQL || dataType == ODBCDataType.SQLite || dataType == ODBCDataType.Xml || dataType == ODBCDataType.MySQL)
            {
                HeaderRecord hearderRecord = new HeaderRecord();
                ODBCreader oDBCreader = new ODBCreader(odbcDefinition, hearderRecord);
                bool cancelled = false;
                // CheckForUnicode takes precedence: when it is set, the rejects file is ignored
                // and nothing from the check is stored here.
                if (checkForUnicode)
                {
                    oDBCreader.CheckForUnicodeData();
                }
                else if (!string.IsNullOrEmpty(unicodeRejectsFilename))
                {
                    // Keeps the record numbers the reader rejected and its examples, for callers
                    // to read through UnicodeRecNums and UnicodeExamples.
                    unicodeRecNums = oDBCreader.RejectUnicodeData(unicodeRejectsFilename);
                    unicodeExamples = oDBCreader.UnicodeExamples;
                }
                // This status event reports 10% and is the only point where cancellation is
                // checked. Once the length scan below starts, the user can no longer stop the run.
                SendStatusChangedEvent("Checking for Unicode", 10, 0, ref cancelled);
                if (cancelled)
                {
                    // The reader is closed before the cancellation exception leaves Analyse.
                    oDBCreader.CloseReader();
                    throw new Exception("Cancelled by User");
                }
                // The record count comes back through the out parameter straight into the records
                // field behind TotalRecords.
                fieldLengths = oDBCreader.GetMaxFieldLengths(out records);
                fieldNames = oDBCreader.GetFieldNames();
                // The limit is 655 fields, so 656 fields throw TooManyFieldsException. The
                // lengths, names and record count read above stay stored even when this throws.
                if (fieldLengths.Count > 655)
                {
                    throw new SydaVan.LL.Exceptions.TooManyFieldsException(string.Format("Too many fields: {0}", fieldLengths.Count));
                }
                // Fields are checked in order and the first one longer than
                // DbfWriter.MAX_FIELD_LENGTH throws. This relies on fieldNames holding at least as
                // many entries as fieldLengths, since both are indexed by num.
                for (int num = 0; num < fieldLengths.Count; num++)
                {
                    if (fieldLengths[num] > DbfWriter.MAX_FIELD_LENGTH)
                    {
                        throw new SydaVan.LL.Exceptions.MaximumFieldLengthExceededException(string.Format("Field: '{0}' has length {1}. Length of character fields cannot exceed {2}", fieldNames[num], fieldLengths[num], DbfWriter.MAX_FIELD_LENGTH));
                    }
                }
            }
        }
    }
}
