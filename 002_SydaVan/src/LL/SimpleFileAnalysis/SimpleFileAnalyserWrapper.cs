/*
 * Analyses one file on disk and reports the outcome through two callbacks. Go joins the folder and
 * file name, detects the text encoding, runs a SimpleFileAnalyser with that encoding and copies
 * its results into a SomeStruct. Several specific analysis exceptions are turned into error
 * results instead of escaping. Both subscriber lists are then invoked on the caller's thread, and
 * the sort variant also gets the data header.
 */
using System;
using System.IO;
using System.Text;
using SydaVan.LL.kbCsv;
using SydaVan.LL.Exceptions;

namespace SydaVan.LL.SimpleFileAnalysis
{
	public class SimpleFileAnalyserWrapper
	{
		private Guid id;

		private string filepath;

		private string filename;

		/// <summary>
		/// Defaults to true and is copied onto the analyser before Analyse runs, so it must be set
		/// before Go is called.
		/// </summary>
		private bool checkForUnicode = true;

		private FinishedHandlerSort finishedProcSort;

		private FinishedHandler finishedProc;

		public delegate void FinishedHandler(SomeStruct s);

		public delegate void FinishedHandlerSort(SomeStruct s, HeaderRecord dataHeader);

		public Guid ID
		{
			get
			{
				return id;
			}
			set
			{
				id = value;
			}
		}

		public bool CheckForUnicode
		{
			set
			{
				checkForUnicode = value;
			}
		}

		public event FinishedHandlerSort FinishedProcSort
		{
			add
			{
				FinishedHandlerSort finishedHandlerSort = finishedProcSort;
				FinishedHandlerSort finishedHandlerSort2;
				do
				{
					finishedHandlerSort2 = finishedHandlerSort;
					// Lock-free subscribe: it retries until no other thread has replaced the
					// delegate between the read and the swap, so concurrent adds are never lost.
					finishedHandlerSort = System.Threading.Interlocked.CompareExchange(ref finishedProcSort, (FinishedHandlerSort)System.Delegate.Combine(finishedHandlerSort2, value), finishedHandlerSort2);
				}
				while ((object)finishedHandlerSort != finishedHandlerSort2);
			}
			remove
			{
				FinishedHandlerSort finishedHandlerSort = finishedProcSort;
				FinishedHandlerSort finishedHandlerSort2;
				do
				{
					finishedHandlerSort2 = finishedHandlerSort;
					finishedHandlerSort = System.Threading.Interlocked.CompareExchange(ref finishedProcSort, (FinishedHandlerSort)System.Delegate.Remove(finishedHandlerSort2, value), finishedHandlerSort2);
				}
				while ((object)finishedHandlerSort != finishedHandlerSort2);
			}
		}

		/// <summary>
		/// Uses the same compare-and-swap retry loop as FinishedProcSort, over the handler that
		/// receives no header.
		/// </summary>
		public event FinishedHandler FinishedProc
		{
			add
			{
				FinishedHandler finishedHandler = finishedProc;
				FinishedHandler finishedHandler2;
				do
				{
					finishedHandler2 = finishedHandler;
					finishedHandler = System.Threading.Interlocked.CompareExchange(ref finishedProc, (FinishedHandler)System.Delegate.Combine(finishedHandler2, value), finishedHandler2);
				}
				while ((object)finishedHandler != finishedHandler2);
			}
			remove
			{
				FinishedHandler finishedHandler = finishedProc;
				FinishedHandler finishedHandler2;
				do
				{
					finishedHandler2 = finishedHandler;
					finishedHandler = System.Threading.Interlocked.CompareExchange(ref finishedProc, (FinishedHandler)System.Delegate.Remove(finishedHandler2, value), finishedHandler2);
				}
				while ((object)finishedHandler != finishedHandler2);
			}
		}

		/// <summary>
		/// Only stores the arguments; the path is not combined or checked until Go runs.
		/// </summary>
		public SimpleFileAnalyserWrapper(Guid id, string filepath, string filename)
		{
			this.id = id;
			this.filepath = filepath;
			this.filename = filename;
		}

		public void Go()
		{
			Encoding encoding = null;
			SomeStruct arg = default(SomeStruct);
			float byteOrderMarkDetectedPercent = default(float);
			// Stays as the shared default record unless analysis finishes, so after a caught
			// exception the sort handler receives this default header.
			var nullRecord = DataHandler.nullRecord;

			try
			{
                string fullPathNameEx = Path.Combine(filepath, filename);
                // Encoding is detected first because the analyser is constructed with it; the
                // byte-order-mark percentage comes back through the out parameter.
                encoding = SydaVan.LL.Utilities.BufferChecker.GetEncoding(fullPathNameEx, out byteOrderMarkDetectedPercent);
                SimpleFileAnalyser simpleFileAnalyser = new SimpleFileAnalyser(fullPathNameEx, encoding);
                simpleFileAnalyser.CheckForUnicode = checkForUnicode;
                simpleFileAnalyser.Analyse();
                nullRecord = simpleFileAnalyser.DataHeader;
                arg = new SomeStruct (
                    id          ,
                    simpleFileAnalyser.FileResult          ,
                    simpleFileAnalyser.StreamLogs          ,
                    simpleFileAnalyser.FrameRecordSizes          ,
                    simpleFileAnalyser.FrameModeValue          ,
                    simpleFileAnalyser.CRLFPresent          ,
                    simpleFileAnalyser.InvalidFramesDetected          ,
                    simpleFileAnalyser.InnerFrameFlags          ,
                    simpleFileAnalyser.FrameResults          ,
                    encoding,
                    byteOrderMarkDetectedPercent
                    );
			}
			catch (IOException fullPathNameEx)
			{
				// The two-argument constructor takes no FileAnalysisResult value; only the I/O
				// message is passed on.
				arg = new SomeStruct(id, fullPathNameEx.Message);
			}
			catch (FlatFixedRecordSizeInvalidException ex)
			{
				arg = new SomeStruct(id, FileAnalysisResult.ErrorInData, ex.Message);
			}
			catch (EmptyFileException ex2)
			{
				arg = new SomeStruct(id, FileAnalysisResult.EmptyDataFile, ex2.Message);
			}
			catch (MaximumFieldLengthExceededException ex3)
			{
				// This case and TooManyFieldsException below both report FieldOverMaxLength, so a
				// handler can tell them apart only by the message.
				arg = new SomeStruct(id, FileAnalysisResult.FieldOverMaxLength, ex3.Message);
			}
			catch (TooManyFieldsException ex4)
			{
				arg = new SomeStruct(id, FileAnalysisResult.FieldOverMaxLength, ex4.Message);
			}
			catch (UnicodeDataException ex5)
			{
				arg = new SomeStruct(id, FileAnalysisResult.UnicodeData, ex5.Message);
			}
			// Any exception type not caught above leaves Go before this point, and then neither
			// handler runs.
			if (finishedProc != null)
			{
				finishedProc(arg);
			}
			// Runs after the plain handler and gets the same result together with the header.
			if (finishedProcSort != null)
			{
				finishedProcSort(arg, nullRecord);
			}
		}
	}
}
