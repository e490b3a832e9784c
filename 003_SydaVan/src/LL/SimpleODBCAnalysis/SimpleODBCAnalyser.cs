/*
 * Opens a reader on the file described by an ODBC definition and gathers each field's maximum
 * length, the field names and the record count. It then refuses files that exceed the field-count
 * limit or the DBF per-field length limit. Callers set the unicode options through the write-only
 * properties, call Analyse, and then read TotalRecords, FieldNames, MaximumFieldLengths and
 * RecordLength. Progress and cancellation go through StatusChanged, whose handlers receive a flag
 * by reference that they can set to stop the run. All reading is done by
 * SimpleOdbcAnalyserUserCode; the analyser orders those calls and enforces the limits.
 */
using SydaVan.How_User_Interface.AppControls.cysalinTab;
using SydaVan.IO.Writers;
using SydaVan.LL.Argument_Objects;
using SydaVan.LL.DatabaseProcessors;
using SydaVan.LL.DataLayer;
using SydaVan.LL.DataLayer.Interfaces;
using SydaVan.LL.DataProcessors;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.FileAnalysisTypes;
using SydaVan.LL.HowObjects;
using SydaVan.LL.HowObjects.Comms;
using SydaVan.LL.IBConversions;
using SydaVan.LL.Integration;
using SydaVan.LL.IO;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Maths;
using SydaVan.LL.Messages;
using SydaVan.LL.MicroArrayExpressLib;
using SydaVan.LL.Network;
using SydaVan.LL.Network.CYSALIN_Network;
using SydaVan.LL.NonClassLibrary;
using SydaVan.LL.ODBC_DataTypes;
using SydaVan.LL.Path;
using SydaVan.LL.PAFTK;
using SydaVan.LL.SortMessages;
using SydaVan.LL.SQL_OpLib;
using SydaVan.LL.SystemCore;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.Updates;
using SydaVan.LL.Workspaces;
using SydaVan.LL.XmlParserComponents;
using SydaVan.Scripting;
using SydaVan.Scripting.XsActors;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SydaVan.LL.SimpleODBCAnalysis
{
    public class SimpleOdbcAnalyser
    {
        public event AnalysisStatusChangedEventHandler StatusChanged;
        /// <summary>
        /// Raises StatusChanged only when a handler is attached. Handlers get userCancelled by
        /// reference, so any of them can set it true and the caller sees the change after this
        /// returns. With no handlers the flag is left unchanged.
        /// </summary>
        protected virtual void OnStatusChangedEvent(CYSALINStatusChangedEventArgs e, ref bool userCancelled)
        {
            if (StatusChanged != null)
            {
                StatusChanged(this, e, ref userCancelled);
            }
        }

        /// <summary>
        /// Wraps a message and an item/total pair in event args, copying the current cancel flag
        /// into them and passing zero for the remaining numeric arguments.
        /// </summary>
        private void OnStatusChangedEvent(string comment, int item, int total, ref bool userCancelled)
        {
            CYSALINStatusChangedEventArgs e = new CYSALINStatusChangedEventArgs(comment, item, total, 0, userCancelled, 0L);

            OnStatusChangedEvent(e, ref userCancelled);
        }

        #region UnicodeExamples
        public List<String> UnicodeExamples { get { return unicodeExamples; } }
        #endregion

        #region UnicodeRejectsFilename
        public String UnicodeRejectsFilename { set { this.unicodeRejectsFilename = value; } }
        #endregion

        #region RejectUnicode
        public bool RejectUnicode { set { this.rejectUnicode = value; } }
        #endregion

        #region CheckForUnicode
        public bool CheckForUnicode { set { this.checkForUnicode = value; } }
        #endregion

        #region TotalRecords
        /// <summary>
        /// Written through the out argument of FieldMaxLengths during Analyse.
        /// </summary>
        private long totalRecords;

        public long TotalRecords { get { return totalRecords; } set { totalRecords = value; } }
        #endregion

        #region MaximumFieldLengths
        private IList<int> maximumFieldLengths;

        public IList<int> MaximumFieldLengths { get { return maximumFieldLengths; } set {  maximumFieldLengths = value; } }
        #endregion

        #region FieldNames
        private IList<String> fieldNames;

        public IList<string> FieldNames { get { return fieldNames; } set { fieldNames = value; } }
        #endregion

        #region FileFormat
        private KBFileFormat fileFormat;

        public KBFileFormat FileFormat { get { return fileFormat; } set { fileFormat = value; } }
        #endregion

        #region RecordLength
        /// <summary>
        /// Sums maximumFieldLengths on every read, e.g. lengths 10, 25 and 5 give 35. Reading it
        /// while the list is null throws NullReferenceException.
        /// </summary>
        public int RecordLength { get { int total = 0; foreach (int recordLength in maximumFieldLengths) { total += recordLength; } return total; } }
        #endregion
        #region UnicodeRecNums
        /// <summary>
        /// Assigned only when unicode checking is off and a rejects filename is set; otherwise it
        /// keeps its earlier value, which is null on a fresh instance.
        /// </summary>
        private List<int> unicodeRecNums;

        public List<int> UnicodeRecNums { get { return unicodeRecNums; } }
        #endregion

        private ODBCDefinition odbcDefinition;
        private bool checkForUnicode;
        private bool rejectUnicode;
        private List<string> unicodeExamples;
        private string unicodeRejectsFilename;

        /// <summary>
        /// Only the ML, Binary, Excel and Access generic types are analysed; any other type falls
        /// through the switch and leaves every result property as it was. The reader is closed
        /// explicitly before each exception thrown here and at the end of the normal path.
        /// </summary>
        public void Analyse() 
        {
            ODBCDataType odbcDataType = odbcDefinition.ODBCDataTypeGeneric;

            switch (odbcDataType) 
            {
                case ODBCDataType.ML:
                case ODBCDataType.Binary:
                case ODBCDataType.Excel:
                case ODBCDataType.Access:

                    HeaderRecord hearderRecord = new HeaderRecord();

                    ODBCreader odbcReader = SimpleOdbcAnalyserUserCode.OpenOdbcReader(odbcDefinition, hearderRecord);

                    bool userCancelled = false;

                    // The unicode-check option takes precedence, so the rejects filename is used
                    // only when checking is off.
                    if (checkForUnicode)
                    {
                        SimpleOdbcAnalyserUserCode.CheckForUnicode(odbcReader);
                    }
                    else if (!String.IsNullOrEmpty(unicodeRejectsFilename))
                    {
                        unicodeRecNums = SimpleOdbcAnalyserUserCode.UnicodeRecNums(odbcReader, unicodeRejectsFilename);
                        unicodeExamples = SimpleOdbcAnalyserUserCode.UnicodeExamples(odbcReader);
                    }

                    // This is the only progress report, sent before the field-length pass, so it
                    // is the only point where a handler can cancel the run. It sends item 10 with
                    // total 0.
                    OnStatusChangedEvent("Analysing ML/Binary file...", 10, 0, ref userCancelled);

                    if (userCancelled)
                    {
                        odbcReader.Close();

                        throw new AnalysisCancelledException("User cancelled analysis");
                    }

                    // The same pass that measures field lengths also writes totalRecords through
                    // the out parameter.
                    maximumFieldLengths = SimpleOdbcAnalyserUserCode.FieldMaxLengths(odbcReader, out totalRecords);

                    fieldNames = SimpleOdbcAnalyserUserCode.FieldNames(odbcReader);

                    // A file with 656 or more fields is refused; for example, 700 fields produces
                    // "...Your file has 700 fields."
                    if (maximumFieldLengths.Count > 655)
                    {
                        odbcReader.Close();

                        throw new Exception(String.Format("CYSALIN can only process files with up to 655 fields. Your file has {0} fields.", maximumFieldLengths.Count));
                    }

                    // Stops at the first field wider than the DBF limit. fieldNames is indexed in
                    // step with maximumFieldLengths, so it must hold at least as many entries.
                    for (int i = 0; i < maximumFieldLengths.Count; i++)
                    {
                        if (maximumFieldLengths[i] > DbfWriter.MAX_FIELD_LENGTH)
                        {
                            odbcReader.Close();

                            throw new Exception(String.Format("Field '{0}' has length {1} which isn't suitable for .DBF File formats (limited to {2}" +
                                " characters per field)", fieldNames[i], maximumFieldLengths[i], DbfWriter.MAX_FIELD_LENGTH));
                        }
                    }

                    odbcReader.Close();

                    break;
            }
        }

        /// <summary>
        /// Builds an ODBCDefinition by casting the input's enum and codepage values. The generic
        /// data type and the CSV field delimiter are worked out from the file itself rather than
        /// copied from the input.
        /// </summary>
        private ODBCDefinition GetODBCDefinition(FileDefinitionInput inputODBCDefinition)
        {
            ODBCDefinition odbcDef = new ODBCDefinition();

            odbcDef.FileFormat              = (KBFileFormat)inputODBCDefinition.FileFormat;
            odbcDef.ODBCDataTypeGeneric     =  SimpleOdbcAnalyserUserCode.GetDataType(inputODBCDefinition.File);
            odbcDef.FileName                =  inputODBCDefinition.File;
            odbcDef.ExtractionType          = (ODBCExtractionType)inputODBCDefinition.ExtractionType;
            odbcDef.CsvFieldDelimiter       =  inputODBCDefinition.File.csvGuessFieldDelimiter();
            odbcDef.CsvTextQualified        =  inputODBCDefinition.CsvTextQualified;
            odbcDef.CsvTextQualifier        =  inputODBCDefinition.CsvTextQualifier;
            odbcDef.CharsetEncodingCodepage = (int)inputODBCDefinition.EncodingCodepage;
            odbcDef.WhiteSpaceAction        = (WhiteSpaceAction)inputODBCDefinition.WhiteSpaceAction;

            return odbcDef;
        }
    }
}
