/*
 * Collects the input data sources for a run in a grid, where each is a file picked in a dialog, a
 * file dropped on the grid, or a database source from the ODBC wizard. Each new source gets a
 * Guid, a grid row and an InputDataFile in the inputs list, and its analysis runs on a background
 * thread. The result is marshalled back to the UI thread, found again by that Guid, and sets the
 * row's status, record count and tooltip. The user then loads a saved definition or edits the
 * format in the wizard until the row is FullyDefined. Rows and the inputs list are kept in the
 * same order, each row's Tag points to the same InputDataFile, and a status is written both to the
 * row's status cell and to Definition.Status. A timer animates the rows still being analysed and
 * switches itself off once none are left.
 */
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;

using SydaVan.Engine.Dps.Params;
using SydaVan.LL.Exceptions;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.SimpleFileAnalysis;
using SydaVan.LL.SimpleODBCAnalysis;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.Swift.Options.Dps.Inputs;
using SydaVan.LL.TSBdataReader;
using SydaVan.LL.kbCsv;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
	public class ucDefineInputsDps : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Rows whose analysis thread is still running, each with its current animation frame.
		/// Entries are added before the thread starts and removed when its result arrives.
		/// </summary>
		List<AnalysingObjectState> analysingObjects;

		bool ignoreAnalysisResults;

		InputsDirectorySettings inputsDirectorySettings;

		InputsSystemSettings inputsSystemSettings;

		/// <summary>
		/// Parallel to the grid: inputs[i] belongs to row i, and that row's Tag is the same object.
		/// Every add and remove path changes both, because LoadDefinition, SaveAddressOptionsFile
		/// and RemoveSelected_Click index this list by row index.
		/// </summary>
		List<InputDataFile> inputs;

		bool useAddressFieldOptions;

		public event InputsChangedHandler InputsChanged;

		/// <summary>
		/// Passed on to the format wizard in EditFileFormat; the two flags that follow are passed
		/// on in the same way.
		/// </summary>
		bool displayWizardButtonPicker;

		bool addNameMappings;

		bool addAddressMappings;

		bool removeAddressFieldOptions;

		bool removeParserFieldOptions;

		IContainer components;

		DataGridViewImageColumn Status;

		DataGridViewImageColumn HasDataDefinition;

		GroupPanel groupPanel1;

		LabelX labelX1;

		PictureBox pictureBox1;

		LabelX labelX2;

		PictureBox pictureBox2;

		LabelX labelX3;

		PictureBox pictureBox3;

		LabelX labelX4;

		PictureBox pictureBox4;

		LabelX labelX5;

		PictureBox pictureBox5;

		DataGridViewX dataGridViewX1;

		DataGridViewImageColumn Status2;

		DataGridViewButtonXColumn Action;

		DataGridViewLabelXColumn Path;

		DataGridViewLabelXColumn Length;

		DataGridViewIntegerInputColumn trds;

		DataGridViewDateTimeInputColumn ModifiedDate;

		DataGridViewLabelXColumn colStyle;

		DataGridViewButtonXColumn ParameterForImport;

		DataGridViewButtonXColumn ParameterUpdateAnalysis;

		DataGridViewLabelXColumn colField;

		DataGridViewLabelXColumn colExtractionType;

		DataGridViewButtonXColumn colLocation;

		DataGridViewButtonXColumn colData;

		DataGridViewButtonXColumn colDataManual;

		Command odbcCommand;

		/// <summary>
		/// Status images by index: 0 to 2 are the in-progress animation frames, 3 is NotAnalysed, 4
		/// AnalysedOk, 5 AnalysedFailed and 6 FullyDefined. CreateRow and SetRowStatus depend on
		/// this order.
		/// </summary>
		ImageList imageList1;

		/// <summary>
		/// Ticks every 500 ms while anything is being analysed and moves each in-progress row to
		/// its next animation frame.
		/// </summary>
		System.Windows.Forms.Timer analysisTimer;

		Command addFilesCommand;

		OpenFileDialog addFilesDialog;

		OpenFileDialog loadDefinitionDialog;

		SaveFileDialog saveFileDialog1;

		Command removeCommand;

		LabelX labelX6;

		ButtonX buttonX1;

		ButtonX buttonX2;

		ButtonX buttonX3;

		LabelX labelX7;

		LabelX labelX8;

		ButtonX buttonX4;

		GroupPanel groupPanel2;

		ContextMenuStrip contextMenuStrip1;

		ToolStripMenuItem toolStripMenuItem1;

		HelpProvider helpProvider1;

		ExpandableSplitter expandableSplitter1;

		/// <summary>
		/// Starts with no inputs and nothing being analysed.
		/// </summary>
		public ucDefineInputsDps()
		{
			analysingObjects = new List<AnalysingObjectState>();
			inputs = new List<InputDataFile>();
			InitializeComponent();
		}

		/// <summary>
		/// Hides the database button and moves the add, remove-selected and remove-all buttons left
		/// to 240, 321 and 402, so the remaining buttons keep the space the hidden one used.
		/// </summary>
		public void HideODBC()
		{
			buttonX4.Visible = false;
			buttonX1.Location = new Point(240, buttonX1.Location.Y);
			buttonX2.Location = new Point(321, buttonX2.Location.Y);
			buttonX3.Location = new Point(402, buttonX3.Location.Y);
		}

		/// <summary>
		/// Directory settings take precedence over system settings, and an empty string is returned
		/// when neither gives a folder. When no directory settings are set, inputsSystemSettings
		/// must not be null, because it is read without a check.
		/// </summary>
		private string GetDataPath()
		{
			if (inputsDirectorySettings != null)
			{
				return inputsDirectorySettings.InitialInputDataDirectory;
			}
			if (inputsSystemSettings.InitialInputDataDirectory != null)
			{
				return inputsSystemSettings.InitialInputDataDirectory;
			}
			return "";
		}

		/// <summary>
		/// Uses the same precedence as GetDataPath, but returns the definitions folder and has no
		/// empty-string fallback.
		/// </summary>
		private string GetDataDopPath()
		{
			if (inputsDirectorySettings == null)
			{
				return inputsSystemSettings.FileDefinitionsDirectory;
			}
			return inputsDirectorySettings.FileDefinitionsDirectory;
		}

		private string GetDataTrdsPath()
		{
			if (inputsDirectorySettings == null)
			{
				return inputsSystemSettings.InitialInputDataDirectory;
			}
			return inputsDirectorySettings.InitialInputDataDirectory;
		}

		/// <summary>
		/// Setting this makes every path lookup in this control use these settings instead of the
		/// system settings.
		/// </summary>
		public InputsDirectorySettings InputDirectorySettings
		{
			get
			{
				return inputsDirectorySettings;
			}
			set
			{
				inputsDirectorySettings = value;
			}
		}

		/// <summary>
		/// Returns clones, so a caller can change the result without touching the rows or their
		/// Tags.
		/// </summary>
		public List<InputDataFile> GetInputs()
		{
			List<InputDataFile> list = new List<InputDataFile>();
			foreach (InputDataFile item in inputs)
			{
				list.Add(item.Clone());
			}
			return list;
		}

		/// <summary>
		/// Stores clones of the given inputs, then rebuilds the grid. If the inputs fail
		/// validation, the grid stays empty and the inputs are dropped with it.
		/// </summary>
		public void SetInputs(List<InputDataFile> inputs)
		{
			this.inputs.Clear();
			foreach (InputDataFile input in inputs)
			{
				this.inputs.Add(input.Clone());
			}
			ReloadInputs();
		}

		/// <summary>
		/// Shares its backing field with ShowFieldMapping, so setting either one changes both.
		/// </summary>
		public bool UseAddressFieldOptions
		{
			get
			{
				return useAddressFieldOptions;
			}
			set
			{
				useAddressFieldOptions = value;
			}
		}

		/// <summary>
		/// False lets the Add Files dialog pick one file only.
		/// </summary>
		public bool AllowMultipleInputs
		{
			get { return addFilesDialog.Multiselect; }
			set { addFilesDialog.Multiselect = value; }
		}

		/// <summary>
		/// Whether the format wizard offers the address field options and mappings.
		/// </summary>
		public bool ShowFieldMapping
		{
			get { return useAddressFieldOptions; }
			set { useAddressFieldOptions = value; }
		}

		/// <summary>
		/// Settings the hosting window passes on: the panel serves the DPS run, its database folder, and
		/// whether sort and DPS options are offered.
		/// </summary>
		public bool IsDpsMode { get; set; }

		public string DatabaseFolder { get; set; }

		public bool ShowSortOptions { get; set; }

		public bool ShowDpsOptions { get; set; }

		/// <summary>
		/// Without a licence to process files no input can be added, from a file or a database.
		/// </summary>
		public void DisableProcessing()
		{
			buttonX1.Enabled = false;
			buttonX4.Enabled = false;
		}

		public bool DisplayWizardButtonPicker
		{
			get
			{
				return displayWizardButtonPicker;
			}
			set
			{
				displayWizardButtonPicker = value;
			}
		}

		/// <summary>
		/// Builds the InputDataFile for a database source and its row in the AnalysisInProgress
		/// state, and appends the input to the list in the same step as the row, which keeps the
		/// two in order. An SQL source has no file: it is shown by a name formatted from the
		/// database name and extraction criteria, with size 0 and the server name as its location.
		/// Any other source type is read from its file on disk.
		/// </summary>
		private DataGridViewRow AddOdbcRow(ODBCDefinition definition, Guid guid)
		{
			DataGridViewRow dataGridViewRow = null;
			InputDataFile inputDataFile = new InputDataFile();
			inputDataFile.Definition = new FileDefinitionInput();
			inputDataFile.Definition.Name = inputDataFile.FileDetails.FileName;
			inputDataFile.Definition.Status = inputFileStatus.AnalysisInProgress.ToString();
			inputDataFile.Definition.Guid = guid;
			inputDataFile.Definition.format = definition.DataSourceType.ToString();
			inputDataFile.Definition.odbcConnectionString = definition.ConnectionString;
			inputDataFile.Definition.username = definition.Username;
			inputDataFile.Definition.table = definition.ExtractionCriteria;
			inputDataFile.Definition.odbcExtractionType = (int)definition.ExtractType;
			inputDataFile.Definition.password = definition.Password;
			inputDataFile.Definition.Parameters = definition.Parameters;
			inputDataFile.Definition.XmlTables = definition.XmlTables;
			if (definition.DataSourceType == ODBCDataType.SQL)
			{
				if (definition.ExtractType == ODBCExtractionType.SqlStatment)
				{
					inputDataFile.FileDetails.FileName = string.Format(StringTable.Lookup(71646), definition.DatabaseName, definition.ExtractionCriteria);
				}
				else
				{
					inputDataFile.FileDetails.FileName = string.Format(StringTable.Lookup(71488), definition.DatabaseName, definition.ExtractionCriteria);
				}
				inputDataFile.Definition.filepath = definition.ServerName;
				inputDataFile.FileDetails.Size = 0L;
				inputDataFile.FileDetails.Path = definition.ServerName;
				dataGridViewRow = CreateRow(inputDataFile.FileDetails.FileName, 0L, definition.ServerName, DateTime.Now, inputFileStatus.AnalysisInProgress, guid);
			}
			else
			{
				inputDataFile.Definition.filepath = definition.Filepath;
				FileInfo fileInfo = new FileInfo(definition.Filepath);
				// The size column holds whole kilobytes, using integer division: a 5000-byte file
				// shows 4.
				dataGridViewRow = CreateRow(fileInfo.Name, fileInfo.Length / 1024L, fileInfo.DirectoryName, fileInfo.LastWriteTime, inputFileStatus.AnalysisInProgress, guid);
				inputDataFile.FileDetails.FileName = fileInfo.Name;
				inputDataFile.FileDetails.Size = fileInfo.Length;
				inputDataFile.FileDetails.Path = fileInfo.DirectoryName;
			}
			inputDataFile.Mapping = new SydaVan.LL.Swift.Options.Inputs.MapList();
			inputs.Add(inputDataFile);
			dataGridViewRow.ReadOnly = true;
			dataGridViewRow.Tag = inputDataFile;
			return dataGridViewRow;
		}

		/// <summary>
		/// The state entry is registered and the timer started before the thread runs, so the row
		/// animates from the first tick. The handler is attached before Start, so a quick finish
		/// cannot be missed. Below-normal priority leaves the UI thread responsive.
		/// </summary>
		private void StartOdbcAnalysis(ODBCDefinition definition, Guid guid)
		{
			SimpleOdbcAnalyserWrapper simpleOdbcAnalyserWrapper = new SimpleOdbcAnalyserWrapper(guid, definition);
			analysingObjects.Add(new AnalysingObjectState(guid, 0));
			if (!analysisTimer.Enabled)
			{
				analysisTimer.Enabled = true;
			}
			simpleOdbcAnalyserWrapper.FinishedProc += new SimpleOdbcAnalyserWrapper.FinishedHandler(OnOdbcAnalysisFinished);
			Thread thread = new Thread(new ThreadStart(simpleOdbcAnalyserWrapper.Go));
			thread.Priority = ThreadPriority.BelowNormal;
			thread.Start();
		}

		/// <summary>
		/// Runs on the analysis thread. The work is marshalled to the UI thread through Invoke, and
		/// there the row is looked up by Guid, so a result for a row removed in the meantime is discarded.
		/// </summary>
		private void OnOdbcAnalysisFinished(SomeStruct analysisResult)
		{
			if (ignoreAnalysisResults)
			{
				return;
			}
			if (!dataGridViewX1.InvokeRequired)
			{
				return;
			}
			Invoke(new MethodInvoker(delegate
			{
				DataGridViewRow row = FindRow(analysisResult.ID);
				if (row == null)
				{
					return;
				}
				// Dropping the entry stops the animation for this row; the timer turns itself off
				// once the list is empty.
				for (int i = 0; i < analysingObjects.Count; i++)
				{
					if (analysingObjects[i].Id == analysisResult.ID)
					{
						analysingObjects.Remove(analysingObjects[i]);
					}
				}
				InputDataFile inputDataFile = (InputDataFile)row.Tag;
				// Any non-success result marks the row NotAnalysed and puts the reason in the
				// status tooltip. A result kind not handled below is named there.
				if (analysisResult.AnalysisResult != FileAnalysisResult.AnalysedOK)
				{
					SetRowStatus(row, inputFileStatus.NotAnalysed);
					row.Cells[9].Value = inputFileStatus.NotAnalysed.ToString();
					inputDataFile.Definition.Status = inputFileStatus.NotAnalysed.ToString();
					row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
					if (analysisResult.AnalysisResult == FileAnalysisResult.ErrorInData)
					{
						row.Cells[0].ToolTipText = StringTable.Lookup(116547) + analysisResult.ErrorMessage;
						return;
					}
					if (analysisResult.AnalysisResult == FileAnalysisResult.IOError)
					{
						row.Cells[0].ToolTipText = StringTable.Lookup(116605) + analysisResult.ErrorMessage;
						return;
					}
					if (analysisResult.AnalysisResult == FileAnalysisResult.EmptyDataFile)
					{
						row.Cells[0].ToolTipText = StringTable.Lookup(116514);
						return;
					}
					row.Cells[0].ToolTipText = StringTable.Lookup(121036) + analysisResult.AnalysisResult;
					return;
				}
				// Analysis reported success but returned no field lengths, so the row is marked
				// AnalysedFailed rather than AnalysedOk.
				if (analysisResult.MaxLengths == null)
				{
					SetRowStatus(row, inputFileStatus.AnalysedFailed);
					row.Cells[9].Value = inputFileStatus.AnalysedFailed.ToString();
					inputDataFile.Definition.Status = inputFileStatus.AnalysedFailed.ToString();
					row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
					return;
				}
				SetRowStatus(row, inputFileStatus.AnalysedOk);
				row.Cells[9].Value = inputFileStatus.AnalysedOk.ToString();
				inputDataFile.Definition.Status = inputFileStatus.AnalysedOk.ToString();
				row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
				// The record count is shown in the count cell and also stored on the definition as
				// a plain string, which PopulateRows parses back when the grid is rebuilt.
				row.Cells[6].Value = analysisResult.Records.ToString(StringTable.Lookup(120995));
				inputDataFile.Definition.quantity = analysisResult.Records.ToString();
				string text = BuildOdbcFields(ref analysisResult, inputDataFile);
				object[] obj = new object[4];
				obj[0] = analysisResult.Format.ToString();
				obj[1] = " file format\n\nRecord count : ";
				obj[2] = analysisResult.Records;
				obj[3] = text;
				row.Cells[0].ToolTipText = string.Concat(obj);
			}));
		}

		/// <summary>
		/// Replaces the definition's fields with one field per entry in MaxLengths. Each name comes
		/// from the source's own field names, with a looked-up substring removed. It also returns
		/// the accumulated tooltip text, which grows by one formatted entry per field. The reader
		/// must return at least as many names as there are lengths, or the indexing fails.
		/// </summary>
		private static string BuildOdbcFields(ref SomeStruct analysisResult, InputDataFile inputDataFile)
		{
			CysalinDataReader reader = new CysalinDataReader(inputDataFile.Definition.filepath, inputDataFile.Definition);
			inputDataFile.Definition.fields.Clear();
			string text = "";
			List<string> fieldNames = reader.GetFieldNames();
			for (int j = 0; j < analysisResult.MaxLengths.Count; ++j)
			{
				FileDefinitionField fileDefinitionField = new FileDefinitionField();
				fileDefinitionField.name = fieldNames[j].Replace(StringTable.Lookup(125505), "");
				fileDefinitionField.originalName = fileDefinitionField.name;
				fileDefinitionField.Length = analysisResult.MaxLengths[j];
				inputDataFile.Definition.fields.Add(fileDefinitionField);
				text = string.Format(StringTable.Lookup(125467), text, fileDefinitionField.name, fileDefinitionField.Length);
			}
			return text;
		}

		/// <summary>
		/// Adds a row and returns it. The cells hold, in order: status image, an empty button cell,
		/// name, location, size, modified date, record count, two empty button cells, the status
		/// name and the Guid. Other methods read cells by these positions: 2 and 3 for the path, 5
		/// for the date, 6 for the count, 9 for the status and 10 for the Guid.
		/// </summary>
		private DataGridViewRow CreateRow(string name, long length, string location, DateTime modifiedDate, inputFileStatus status, Guid guid, int trdsCount)
		{
			int imageIndex = 0;
			switch (status)
			{
			case inputFileStatus.NotAnalysed:
				imageIndex = 3;
				break;
			case inputFileStatus.AnalysedFailed:
				imageIndex = 5;
				break;
			case inputFileStatus.AnalysisInProgress:
				imageIndex = 0;
				break;
			case inputFileStatus.AnalysedOk:
				imageIndex = 4;
				break;
			case inputFileStatus.FullyDefined:
				imageIndex = 6;
				break;
			}
			string str = "";
			// A count of -1 means unknown and leaves the count cell empty, which GetTotalTrds then
			// skips.
			if (trdsCount != -1)
			{
				str = trdsCount.ToString(StringTable.Lookup(125945));
			}
			int index = dataGridViewX1.Rows.Add(new object[] { imageList1.Images[imageIndex], null, name, location, length.ToString(), modifiedDate.ToString(), str, null, null, status.ToString(), guid.ToString() });
			return dataGridViewX1.Rows[index];
		}

		/// <summary>
		/// Convenience overload for new rows, whose record count is not known yet.
		/// </summary>
		private DataGridViewRow CreateRow(string name, long length, string location, DateTime modifiedDate, inputFileStatus status, Guid guid)
		{
			int trdsCount = -1;
			return CreateRow(name, length, location, modifiedDate, status, guid, trdsCount);
		}

		private DataGridViewRow CreateSimpleRow(string name, long length, string location)
		{
			int index = dataGridViewX1.Rows.Add(new object[] { imageList1.Images[3], null, name, location, length.ToString() });
			return dataGridViewX1.Rows[index];
		}

		/// <summary>
		/// Changes only the image. Callers set the status name in cell 9 and on the definition
		/// themselves, and those two must agree because GetRowStatus reads the cell while
		/// InputsAreValid reads the definition.
		/// </summary>
		private void SetRowStatus(DataGridViewRow row, inputFileStatus status)
		{
			int imageIndex = 0;
			switch (status)
			{
			case inputFileStatus.NotAnalysed:
				imageIndex = 3;
				break;
			case inputFileStatus.AnalysedFailed:
				imageIndex = 5;
				break;
			case inputFileStatus.AnalysedOk:
				imageIndex = 4;
				break;
			case inputFileStatus.AnalysisInProgress:
				imageIndex = 0;
				break;
			case inputFileStatus.FullyDefined:
				imageIndex = 6;
				break;
			}
			row.Cells[0].Value = imageList1.Images[imageIndex];
		}

		/// <summary>
		/// Linear search that compares the Guid text in cell 10. Returns null when the row has been
		/// removed, which lets late analysis results be ignored.
		/// </summary>
		private DataGridViewRow FindRow(Guid guid)
		{
			foreach (DataGridViewRow row in dataGridViewX1.Rows)
			{
				if (row.Cells[10].Value.ToString() == guid.ToString())
				{
					return row;
				}
			}
			return null;
		}

		/// <summary>
		/// A fresh Guid ties the row, the input and the analysis thread together. Analysis starts
		/// only when a row was actually added.
		/// </summary>
		private void AddFile(string fileName)
		{
			Guid guid = Guid.NewGuid();
			if (AddFileRow(fileName, guid) != null)
			{
				StartFileAnalysis(fileName, guid);
			}
		}

		private DataGridViewRow AddFileRow(string fileName, Guid guid)
		{
			// A missing file produces a warning, and no row is added.
			bool exists = File.Exists(fileName);
			if (!exists)
			{
				MessageBox.Show(StringTable.Lookup(126043) + fileName, StringTable.Lookup(126067), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return null;
			}
			FileInfo fileInfo = new FileInfo(fileName);
			DataGridViewRow dataGridViewRow = CreateRow(fileInfo.Name, fileInfo.Length / 1024L, fileInfo.DirectoryName, fileInfo.LastWriteTime, inputFileStatus.AnalysisInProgress, guid);
			InputDataFile inputDataFile = new InputDataFile();
			inputDataFile.FileDetails.FileName = fileInfo.Name;
			inputDataFile.FileDetails.Size = fileInfo.Length;
			inputDataFile.FileDetails.Path = fileInfo.DirectoryName;
			inputDataFile.Definition = new FileDefinitionInput();
			// The full path is rebuilt from the directory and name reported by FileInfo, so a
			// relative name given by the caller is stored in absolute form.
			inputDataFile.Definition.filepath = System.IO.Path.Combine(inputDataFile.FileDetails.Path, inputDataFile.FileDetails.FileName);
			inputDataFile.Definition.Name = inputDataFile.FileDetails.FileName;
			inputDataFile.Definition.Status = inputFileStatus.AnalysisInProgress.ToString();
			inputDataFile.Definition.Guid = guid;
			// This timestamp is shown in the modified-date cell when the grid is rebuilt, and
			// CheckModifiedDates compares it with the file on disk.
			inputDataFile.Definition.Timestamp = fileInfo.LastWriteTime;
			inputDataFile.Mapping = new SydaVan.LL.Swift.Options.Inputs.MapList();
			inputs.Add(inputDataFile);
			dataGridViewRow.ReadOnly = true;
			dataGridViewRow.Tag = inputDataFile;
			return dataGridViewRow;
		}

		/// <summary>
		/// Column 1 loads a saved definition, column 7 opens the format wizard and column 8 saves
		/// the address options. e.RowIndex is -1 for a header click, and each target method ignores
		/// that value.
		/// </summary>
		private void DataGrid_CellContentClick(object sender, DataGridViewCellEventArgs e)
		{
			int columnIndex = e.ColumnIndex;
			if (columnIndex == 1)
			{
				LoadDefinition(e.RowIndex);
				return;
			}
			if (e.ColumnIndex == 7)
			{
				EditFileFormat(e.RowIndex);
				return;
			}
			if (e.ColumnIndex == 8)
			{
				SaveAddressOptionsFile(e.RowIndex);
			}
		}

		/// <summary>
		/// Only file drops are accepted; anything else shows the no-drop cursor.
		/// </summary>
		private void DataGrid_DragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				e.Effect = DragDropEffects.Copy;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		/// <summary>
		/// Each dropped path goes through AddFile, so a missing path gets the same warning as one
		/// chosen in the dialog.
		/// </summary>
		private void DataGrid_DragDrop(object sender, DragEventArgs e)
		{
			if (!e.Data.GetDataPresent(DataFormats.FileDrop))
			{
				return;
			}
			string[] array = (string[])e.Data.GetData(DataFormats.FileDrop);
			for (int i = 0; i < array.Length; i++)
			{
				AddFile(array[i]);
			}
		}

		/// <summary>
		/// Follows the same registration, timer and thread steps as StartOdbcAnalysis, but uses the
		/// file analyser on the file's directory and name.
		/// </summary>
		private void StartFileAnalysis(string fileName, Guid guid)
		{
			FileInfo fileInfo = new FileInfo(fileName);
			SimpleFileAnalyserWrapper simpleFileAnalyserWrapper = new SimpleFileAnalyserWrapper(guid, fileInfo.DirectoryName, fileInfo.Name);
			analysingObjects.Add(new AnalysingObjectState(guid, 0));
			if (!analysisTimer.Enabled)
			{
				analysisTimer.Enabled = true;
			}
			simpleFileAnalyserWrapper.FinishedProc += new SimpleFileAnalyserWrapper.FinishedHandler(OnFileAnalysisFinished);
			Thread thread = new Thread(new ThreadStart(simpleFileAnalyserWrapper.Go));
			thread.Priority = ThreadPriority.BelowNormal;
			thread.Start();
		}

		private void OnFileAnalysisFinished(SomeStruct analysisResult)
		{
			if (ignoreAnalysisResults)
			{
				return;
			}
			if (!dataGridViewX1.InvokeRequired)
			{
				return;
			}
			Invoke(new MethodInvoker(delegate
			{
				DataGridViewRow row = FindRow(analysisResult.ID);
				if (row == null)
				{
					return;
				}
				for (int i = 0; i < analysingObjects.Count; i++)
				{
					if (analysingObjects[i].Id == analysisResult.ID)
					{
						analysingObjects.Remove(analysingObjects[i]);
					}
				}
				InputDataFile inputDataFile = (InputDataFile)row.Tag;
				if (analysisResult.AnalysisResult != FileAnalysisResult.AnalysedOK)
				{
					SetRowStatus(row, inputFileStatus.NotAnalysed);
					row.Cells[9].Value = inputFileStatus.NotAnalysed.ToString();
					inputDataFile.Definition.Status = inputFileStatus.NotAnalysed.ToString();
					row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
					if (analysisResult.AnalysisResult == FileAnalysisResult.ErrorInData)
					{
						row.Cells[0].ToolTipText = StringTable.Lookup(121006) + analysisResult.ErrorMessage;
						return;
					}
					if (analysisResult.AnalysisResult == FileAnalysisResult.IOError)
					{
						row.Cells[0].ToolTipText = StringTable.Lookup(120920) + analysisResult.ErrorMessage;
						return;
					}
					if (analysisResult.AnalysisResult == FileAnalysisResult.EmptyDataFile)
					{
						row.Cells[0].ToolTipText = "File is empty\n\nAnalysis can not continue";
						return;
					}
					throw new Exception(StringTable.Lookup(120879) + analysisResult.AnalysisResult);
				}
				if (analysisResult.MaxLengths == null)
				{
					SetRowStatus(row, inputFileStatus.AnalysedFailed);
					row.Cells[9].Value = inputFileStatus.AnalysedFailed.ToString();
					inputDataFile.Definition.Status = inputFileStatus.AnalysedFailed.ToString();
					row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
					return;
				}
				SetRowStatus(row, inputFileStatus.AnalysedOk);
				row.Cells[9].Value = inputFileStatus.AnalysedOk.ToString();
				inputDataFile.Definition.Status = inputFileStatus.AnalysedOk.ToString();
				inputDataFile.Definition.Encoding = analysisResult.EncodingGuessed;
				inputDataFile.Definition.EncodingConfidence = analysisResult.EncodingConfidence;
				// A header record is assumed exactly when the analyser found field names.
				inputDataFile.Definition.header_rec = analysisResult.Fields != null;
				inputDataFile.Definition.type = analysisResult.Format.ToString();
				// For delimited data the separator character decides both the name shown in the
				// tooltip and the stored format. Any separator not listed is stored literally in
				// the definition. For example, ';' falls to the default case and is saved as the
				// separator, and it also appears in the tooltip as the character itself.
				if (analysisResult.Format == KBFileFormat.Xsv)
				{
					char delimiter = analysisResult.CsvFieldSeperator;
					string separatorName = delimiter.ToString();
					switch (analysisResult.CsvFieldSeperator)
					{
					case '|':
						separatorName = StringTable.Lookup(121323);
						inputDataFile.Definition.format = StringTable.Lookup(121328);
						break;
					case ',':
						separatorName = StringTable.Lookup(121222);
						inputDataFile.Definition.format = StringTable.Lookup(121228);
						break;
					case '*':
						separatorName = StringTable.Lookup(121233);
						inputDataFile.Definition.format = StringTable.Lookup(121241);
						inputDataFile.Definition.seperator = StringTable.Lookup(121251);
						break;
					case '\t':
						separatorName = StringTable.Lookup(121261);
						inputDataFile.Definition.format = StringTable.Lookup(121257);
						break;
					default:
						inputDataFile.Definition.format = StringTable.Lookup(121241);
						inputDataFile.Definition.seperator = analysisResult.CsvFieldSeperator.ToString();
						break;
					}
					// Fields are built before the tooltip because the tooltip includes the field
					// text they return.
					string fields = BuildFileFields(ref analysisResult, inputDataFile);
					inputDataFile.Definition.qualified = analysisResult.CsvQualified;
					inputDataFile.Definition.qualifier = analysisResult.CsvQualifier.ToString();
					row.Cells[0].ToolTipText = string.Concat(analysisResult.Format.ToString(), StringTable.Lookup(121278), separatorName, fields);
				}
				else
				{
					inputDataFile.Definition.format = StringTable.Lookup(121155);
					string fields = BuildFileFields(ref analysisResult, inputDataFile);
					object[] obj = new object[4];
					obj[0] = analysisResult.Format.ToString();
					obj[1] = StringTable.Lookup(121169);
					obj[2] = analysisResult.Records;
					obj[3] = fields;
					row.Cells[0].ToolTipText = string.Concat(obj);
				}
				row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
				row.Cells[6].Value = analysisResult.Records.ToString(StringTable.Lookup(121192));
				inputDataFile.Definition.quantity = analysisResult.Records.ToString();
			}));
		}

		/// <summary>
		/// Names the fields with a looked-up prefix and a 1-based number, and takes each length
		/// from MaxLengths. For lengths [10, 4, 25] it produces three fields numbered 1, 2 and 3,
		/// with lengths 10, 4 and 25. Any fields already on the definition are cleared first.
		/// </summary>
		private static string BuildFileFields(ref SomeStruct analysisResult, InputDataFile inputDataFile)
		{
			inputDataFile.Definition.fields.Clear();
			string text = "";
			for (int j = 0; j < analysisResult.MaxLengths.Count; ++j)
			{
				FileDefinitionField fileDefinitionField = new FileDefinitionField();
				fileDefinitionField.name = StringTable.Lookup(125968) + (j + 1).ToString();
				fileDefinitionField.originalName = fileDefinitionField.name;
				fileDefinitionField.Length = analysisResult.MaxLengths[j];
				inputDataFile.Definition.fields.Add(fileDefinitionField);
				text = string.Format(StringTable.Lookup(126003), text, fileDefinitionField.name, fileDefinitionField.Length);
			}
			return text;
		}

		/// <summary>
		/// Replaces the definition and mapping of the input at the clicked row with ones read from
		/// an XML file. It does this only after CanReplaceDefinition accepts the swap, and then
		/// marks the row FullyDefined.
		/// </summary>
		private void LoadDefinition(int index)
		{
			if (index == -1)
			{
				return;
			}
			loadDefinitionDialog.InitialDirectory = GetDataPath();
			loadDefinitionDialog.FileName = "";
			loadDefinitionDialog.RestoreDirectory = true;
			loadDefinitionDialog.Multiselect = false;
			loadDefinitionDialog.Filter = StringTable.Lookup(126506);
			if (loadDefinitionDialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			if (loadDefinitionDialog.FileName == "")
			{
				return;
			}
			// Throws when the row index has no matching input, which would mean the list and the
			// grid are out of step.
			if (inputs.Count - 1 < index)
			{
				throw new Exception(string.Format(StringTable.Lookup(126870), inputs.Count, index));
			}
			InputDataFile loaded = InputDataFile.FromXmlFile(loadDefinitionDialog.FileName);
			if (!CanReplaceDefinition(loaded.Definition, inputs[index].Definition))
			{
				return;
			}
			// Clones are assigned into the same InputDataFile object, so the row's Tag sees the
			// new definition without being reassigned.
			inputs[index].Mapping = loaded.Mapping.Clone();
			inputs[index].Definition = loaded.Definition.Clone();
			if (InputsChanged != null)
			{
				InputsChanged();
			}
			SetRowStatus(dataGridViewX1.Rows[index], inputFileStatus.FullyDefined);
			dataGridViewX1.Rows[index].Cells[9].Value = inputFileStatus.FullyDefined.ToString();
		}

		/// <summary>
		/// The format must match. For the one format named by the lookup, the field counts must be
		/// equal. For every other format the new definition needs at least as many fields as the
		/// existing one: with 5 existing fields, 4 is rejected and 6 is accepted.
		/// </summary>
		private bool CanReplaceDefinition(FileDefinitionInput newInput, FileDefinitionInput existingInput)
		{
			if (newInput.format != existingInput.format)
			{
				MessageBox.Show(StringTable.Lookup(123370), "Can't change input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (newInput.format == StringTable.Lookup(123171))
			{
				int newCount = newInput.fields.Count;
				int existingCount = existingInput.fields.Count;
				if (newCount == existingCount)
				{
					return true;
				}
				MessageBox.Show(string.Format(StringTable.Lookup(123639), newCount, existingCount), "Can't change input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			if (newInput.fields.Count < existingInput.fields.Count)
			{
				MessageBox.Show(StringTable.Lookup(123426), "Can't change input", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			return true;
		}

		/// <summary>
		/// The wizard opens only once analysis has produced a usable definition, so it is blocked
		/// for NotAnalysed, AnalysedFailed and in-progress rows. All inputs' mappings are passed to
		/// the wizard as existing ones. Only an OK result writes the wizard's definition and maps
		/// back, marks the row FullyDefined, raises InputsChanged and refreshes the total and the
		/// tooltip.
		/// </summary>
		private void EditFileFormat(int index)
		{
			if (index == -1)
			{
				return;
			}
			DataGridViewRow row = dataGridViewX1.Rows[index];
			inputFileStatus status = GetRowStatus(row);
			if (status == inputFileStatus.NotAnalysed)
			{
				MessageBox.Show("Before adding field names mappings the file format needs to have been analysed.");
				return;
			}
			if (status == inputFileStatus.AnalysedFailed)
			{
				MessageBox.Show("Cannot map address options when data definition can not be analysed successfully.");
				return;
			}
			if (status == inputFileStatus.AnalysisInProgress)
			{
				MessageBox.Show(StringTable.Lookup(123974));
				return;
			}
			frmFileFormatWizardDps frmFileFormatWizardDps = new frmFileFormatWizardDps(UseAddressFieldOptions);
			if (displayWizardButtonPicker)
			{
				frmFileFormatWizardDps.ShowPickNames();
			}
			if (addNameMappings)
			{
				frmFileFormatWizardDps.AddNameMaps();
			}
			if (addAddressMappings)
			{
				frmFileFormatWizardDps.AddAddressMaps();
			}
			frmFileFormatWizardDps.StartPosition = FormStartPosition.CenterParent;
			frmFileFormatWizardDps.FilePath = System.IO.Path.Combine(GetLocation(row), GetFileName(row));
			frmFileFormatWizardDps.Owner = ParentForm;
			foreach (InputDataFile input in inputs)
			{
				frmFileFormatWizardDps.AddExistingMapping(input.Mapping);
			}
			InputDataFile inputDataFile = (InputDataFile)row.Tag;
			// Either exception means the stored definition no longer fits the wizard, and the user
			// is told instead of being shown a broken wizard.
			try
			{
				frmFileFormatWizardDps.SetFormatObjects(inputDataFile.Mapping, inputDataFile.Definition);
			}
			catch (FieldCountConflictException ex)
			{
				MessageBox.Show(ex.Message + "\n\nRe-Analyse data file", "Can't set edit input");
				return;
			}
			catch (FlatFixedRecordSizeInvalidException)
			{
				MessageBox.Show(StringTable.Lookup(124369), "Can't set edit input");
				return;
			}
			if (DialogResult.OK != frmFileFormatWizardDps.ShowDialog())
			{
				return;
			}
			inputDataFile.Definition = frmFileFormatWizardDps.InputDefiniton;
			inputDataFile.Mapping = frmFileFormatWizardDps.GetMaps();
			inputs[row.Index] = inputDataFile;
			SetRowStatus(row, inputFileStatus.FullyDefined);
			row.Cells[9].Value = inputFileStatus.FullyDefined.ToString();
			inputDataFile.Definition.Status = inputFileStatus.FullyDefined.ToString();
			if (InputsChanged != null)
			{
				InputsChanged();
			}
			UpdateTrdsTotal();
			string recordLength = "";
			// The record length is added to the tooltip only for the format named by the lookup,
			// and is computed as the sum of the field lengths.
			if (inputDataFile.Definition.format == StringTable.Lookup(124646))
			{
				recordLength = string.Concat(StringTable.Lookup(124665), inputDataFile.Definition.fields.TotalLength(), StringTable.Lookup(124491));
			}
			row.Cells[0].ToolTipText = string.Format(StringTable.Lookup(124441), inputDataFile.Definition.format, recordLength, inputDataFile.Definition.fields.Count);
		}

		/// <summary>
		/// Works only on FullyDefined rows with a definition. It starts the save dialog in the data
		/// folder when one is configured.
		/// </summary>
		private void SaveAddressOptionsFile(int index)
		{
			if (index == -1)
			{
				return;
			}
			inputFileStatus status = GetRowStatus(dataGridViewX1.Rows[index]);
			if (status != inputFileStatus.FullyDefined)
			{
				MessageBox.Show(StringTable.Lookup(116761));
				return;
			}
			FileDefinitionInput fileDefinitionInput = inputs[index].Definition;
			if (fileDefinitionInput == null)
			{
				return;
			}
			if (GetDataPath() != "")
			{
				saveFileDialog1.InitialDirectory = GetDataPath();
			}
			if (DialogResult.OK == saveFileDialog1.ShowDialog() && saveFileDialog1.FileName != "")
			{
			}
		}

		/// <summary>
		/// Nothing is added when the wizard is cancelled. Otherwise the row and input are created
		/// before analysis starts, so FindRow can locate the row when the result arrives.
		/// </summary>
		private void OdbcCommand_Executed(object sender, EventArgs e)
		{
			frmODBCwizard odbcWizard = new frmODBCwizard();
			odbcWizard.StartPosition = FormStartPosition.CenterParent;
			if (odbcWizard.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			Guid newGuid = Guid.NewGuid();
			ODBCDefinition oDBCDefinition = odbcWizard.OdbcDefinition;
			AddOdbcRow(oDBCDefinition, newGuid);
			StartOdbcAnalysis(oDBCDefinition, newGuid);
		}

		/// <summary>
		/// The grid allows only one selected row, so at most one input is removed. The list entry
		/// is removed by row.Index before the row itself, because the index is no longer valid once
		/// the row leaves the grid.
		/// </summary>
		private void RemoveSelected_Click(object sender, EventArgs e)
		{
			if (dataGridViewX1.SelectedRows.Count == 0)
			{
				Console.Beep();
				return;
			}
			DataGridViewRow row = dataGridViewX1.SelectedRows[0];
			inputs.RemoveAt(row.Index);
			dataGridViewX1.Rows.Remove(row);
			UpdateTrdsTotal();
		}

		/// <summary>
		/// Removes from the front until the grid is empty, so row 0 and inputs[0] always refer to
		/// the same input. Analysis results that arrive later for removed rows find no row and are
		/// discarded.
		/// </summary>
		private void RemoveAll_Click(object sender, EventArgs e)
		{
			while (dataGridViewX1.Rows.Count > 0)
			{
				DataGridViewRow row = dataGridViewX1.Rows[0];
				inputs.RemoveAt(row.Index);
				dataGridViewX1.Rows.Remove(row);
			}
			UpdateTrdsTotal();
		}

		/// <summary>
		/// With system settings present, the dialog opens in the definitions folder. Without them,
		/// default settings are created so that later path lookups have something to read.
		/// </summary>
		private void AddFiles_Executed(object sender, EventArgs e)
		{
			if (inputsSystemSettings != null)
			{
				addFilesDialog.InitialDirectory = GetDataDopPath();
			}
			else
			{
				inputsSystemSettings = new InputsSystemSettings();
			}
			addFilesDialog.RestoreDirectory = false;
			if (DialogResult.OK != addFilesDialog.ShowDialog())
			{
				return;
			}
			string[] files = addFilesDialog.FileNames;
			for (int i = 0; i < files.Length; i++)
			{
				AddFile(files[i]);
			}
		}

		/// <summary>
		/// Shows the sum of all row counts in the total label, formatted by a looked-up format
		/// string.
		/// </summary>
		private void UpdateTrdsTotal()
		{
			int total = GetTotalTrds();
			labelX8.Text = total.ToString(StringTable.Lookup(117071));
		}

		private string GetFileName(DataGridViewRow row)
		{
			return row.Cells[2].Value.ToString();
		}

		private string GetLocation(DataGridViewRow row)
		{
			return row.Cells[3].Value.ToString();
		}

		/// <summary>
		/// Parses the status name in cell 9 back to the enum, and throws if that cell holds
		/// anything other than an enum name.
		/// </summary>
		private inputFileStatus GetRowStatus(DataGridViewRow row)
		{
			return (inputFileStatus)Enum.Parse(typeof(inputFileStatus), row.Cells[9].Value.ToString());
		}

		/// <summary>
		/// Removes a looked-up substring from each count cell before parsing it. Rows with an empty
		/// count add nothing, so for counts "1200", "" and "300" the total is 1500.
		/// </summary>
		private int GetTotalTrds()
		{
			int num = 0;
			foreach (DataGridViewRow row in dataGridViewX1.Rows)
			{
				string text = row.Cells[6].Value.ToString().Replace(StringTable.Lookup(117073), "");
				if (text != null && text != "")
				{
					int num2 = int.Parse(text);
					num += num2;
				}
			}
			return num;
		}

		/// <summary>
		/// True while any row still shows AnalysisInProgress; a host can check this before reading
		/// the inputs.
		/// </summary>
		public bool AnalysingInput()
		{
			bool result = false;
			foreach (DataGridViewRow row in dataGridViewX1.Rows)
			{
				if (GetRowStatus(row) == inputFileStatus.AnalysisInProgress)
				{
					return true;
				}
			}
			return result;
		}

		private void RefreshGrid()
		{
			dataGridViewX1.Invalidate();
		}

		/// <summary>
		/// Rebuilds the grid from the inputs list. An empty list leaves the grid empty. Failures
		/// while filling the grid are shown to the user rather than thrown to the caller.
		/// </summary>
		private void ReloadInputs()
		{
			dataGridViewX1.Rows.Clear();
			if (inputs.Count <= 0)
			{
				return;
			}
			if (!InputsObjectIsValid())
			{
				inputs.Clear();
				return;
			}
			try
			{
				PopulateRows();
				UpdateTrdsTotal();
				CheckModifiedDates();
			}
			catch (Exception ex)
			{
				MessageBox.Show(StringTable.Lookup(117075) + ex.Message);
			}
		}

		/// <summary>
		/// Marks a row's modified-date cell yellow when the file's current last-write time, as
		/// text, differs from the text shown, and clears the mark otherwise. Database sources are
		/// skipped because they have no file whose date can be compared.
		/// </summary>
		private void CheckModifiedDates()
		{
			foreach (DataGridViewRow row in dataGridViewX1.Rows)
			{
				FileDefinitionInput fileDefinitionInput = ((InputDataFile)row.Tag).Definition;
				FileEnums.Format format = (FileEnums.Format)Enum.Parse(typeof(FileEnums.Format), fileDefinitionInput.format);
				if (format == FileEnums.Format.SQL || format == FileEnums.Format.MySQL)
				{
					continue;
				}
				string modified = row.Cells[5].Value.ToString();
				if (modified != null && modified != "")
				{
					DateTime lastWriteTime = new FileInfo(GetFilePath(row)).LastWriteTime;
					if (lastWriteTime.ToString() != modified)
					{
						row.Cells[5].Style.BackColor = Color.Yellow;
					}
					else
					{
						row.Cells[5].Style.BackColor = dataGridViewX1.DefaultCellStyle.BackColor;
					}
				}
			}
		}

		private string GetFilePath(DataGridViewRow row)
		{
			return System.IO.Path.Combine(row.Cells[3].Value.ToString(), row.Cells[2].Value.ToString());
		}

		/// <summary>
		/// Rows are recreated from the stored inputs using their saved Guid and status, so FindRow
		/// and GetRowStatus behave as they did before the reload. A quantity that does not parse
		/// becomes -1, which leaves the count cell empty.
		/// </summary>
		private void PopulateRows()
		{
			dataGridViewX1.Rows.Clear();
			foreach (InputDataFile input in inputs)
			{
				int trdsCount = -1;
				try
				{
					trdsCount = int.Parse(input.Definition.quantity);
				}
				catch
				{
				}
				DataGridViewRow row = CreateRow(input.FileDetails.FileName, input.FileDetails.Size, input.FileDetails.Path, input.Definition.Timestamp, (inputFileStatus)Enum.Parse(typeof(inputFileStatus), input.Definition.Status), input.Definition.Guid, trdsCount);
				// The Tag is the stored object itself, not a clone, so edits made through the row
				// change the list.
				row.Tag = input;
			}
		}

		/// <summary>
		/// An empty list fails with a message, and a null entry throws. Every other input needs
		/// file details, a definition and a mapping, and its stored status must be FullyDefined.
		/// The first failure stops the check, so only one problem is reported at a time.
		/// </summary>
		private bool InputsAreValid(List<InputDataFile> inputsToCheck)
		{
			if (inputsToCheck.Count == 0)
			{
				MessageBox.Show(StringTable.Lookup(117040), StringTable.Lookup(117458), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return false;
			}
			foreach (InputDataFile input in inputsToCheck)
			{
				if (input == null)
				{
					throw new Exception(StringTable.Lookup(117464));
				}
				if (input.FileDetails == null)
				{
					MessageBox.Show(StringTable.Lookup(117480), StringTable.Lookup(117458), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				if (input.Definition == null)
				{
					MessageBox.Show(StringTable.Lookup(117405) + input.FileDetails.FileName, StringTable.Lookup(117458), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				if (input.Mapping == null)
				{
					MessageBox.Show(StringTable.Lookup(117341) + input.FileDetails.FileName, StringTable.Lookup(117458), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
				if ((inputFileStatus)Enum.Parse(typeof(inputFileStatus), input.Definition.Status) != inputFileStatus.FullyDefined)
				{
					MessageBox.Show(StringTable.Lookup(117709) + input.FileDetails.FileName, StringTable.Lookup(117458), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return false;
				}
			}
			return true;
		}

		public bool InputsObjectIsValid()
		{
			return InputsAreValid(inputs);
		}

		/// <summary>
		/// Only a right-click on the status cell of a data row opens the menu. The clicked row is
		/// kept in the menu's Tag so the menu item can tell which row it was opened for.
		/// </summary>
		private void DataGrid_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			if (e.Button != MouseButtons.Right)
				return;

			if (e.RowIndex < 0 || e.ColumnIndex != 0)
				return;

			contextMenuStrip1.Tag = dataGridViewX1.Rows[e.RowIndex];
			contextMenuStrip1.Show(dataGridViewX1, e.Location);
		}

		/// <summary>
		/// Cycles each in-progress row through images 0, 1 and 2. A row in state 0 shows image 0
		/// and moves to state 1, state 1 shows image 1 and moves to state 2, and state 2 shows
		/// image 2 and returns to 0, so at 500 ms per tick a full cycle takes 1.5 s. Entries whose
		/// row has gone are skipped.
		/// </summary>
		private void AnalysisTimer_Tick(object sender, EventArgs e)
		{
			if (analysingObjects.Count == 0)
			{
				analysisTimer.Enabled = false;
				return;
			}
			for (int i = 0; i < analysingObjects.Count; i++)
			{
				DataGridViewRow row = FindRow(analysingObjects[i].Id);
				if (row == null)
				{
					continue;
				}
				if (analysingObjects[i].State == 0)
				{
					row.Cells[0].Value = imageList1.Images[0];
					analysingObjects[i].State = 1;
				}
				else if (analysingObjects[i].State == 1)
				{
					row.Cells[0].Value = imageList1.Images[1];
					analysingObjects[i].State = 2;
				}
				else
				{
					row.Cells[0].Value = imageList1.Images[2];
					analysingObjects[i].State = 0;
				}
			}
		}

		public void SetAddNameMappings(bool addNameMappings)
		{
			this.addNameMappings = addNameMappings;
		}

		public void SetAddAddressMappings(bool addAddressMappings)
		{
			this.addAddressMappings = addAddressMappings;
		}

		public void SetRemoveAddressFieldOptions(bool removeAddressFieldOptions)
		{
			this.removeAddressFieldOptions = removeAddressFieldOptions;
		}

		public void SetRemoveParserFieldOptions(bool removeParserFieldOptions)
		{
			this.removeParserFieldOptions = removeParserFieldOptions;
		}

		/// <summary>
		/// The components container owns the timer, the image list, the commands, the context menu
		/// and the help-free parts registered with it, so they are disposed together with the
		/// control.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout: a top panel with the add-file, remove, remove-all and database
		/// buttons plus the total label, the grid filling the middle, and a bottom legend panel
		/// that a splitter can collapse. It also wires the grid's click and drag events, the timer
		/// and the commands to the handlers above.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle dataGridViewCellStyle1 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle2 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle3 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle4 = new DataGridViewCellStyle();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ucDefineInputsDps));
			DataGridViewCellStyle dataGridViewCellStyle5 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle6 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle7 = new DataGridViewCellStyle();
			DataGridViewCellStyle dataGridViewCellStyle8 = new DataGridViewCellStyle();
			this.Status = new DataGridViewImageColumn();
			this.HasDataDefinition = new DataGridViewImageColumn();
			this.odbcCommand = new Command(this.components);
			this.addFilesCommand = new Command(this.components);
			this.groupPanel1 = new GroupPanel();
			this.labelX1 = new LabelX();
			this.pictureBox1 = new PictureBox();
			this.labelX2 = new LabelX();
			this.pictureBox2 = new PictureBox();
			this.labelX3 = new LabelX();
			this.pictureBox3 = new PictureBox();
			this.labelX4 = new LabelX();
			this.pictureBox4 = new PictureBox();
			this.labelX5 = new LabelX();
			this.pictureBox5 = new PictureBox();
			this.dataGridViewX1 = new DataGridViewX();
			this.Status2 = new DataGridViewImageColumn();
			this.Action = new DataGridViewButtonXColumn();
			this.Path = new DataGridViewLabelXColumn();
			this.Length = new DataGridViewLabelXColumn();
			this.trds = new DataGridViewIntegerInputColumn();
			this.ModifiedDate = new DataGridViewDateTimeInputColumn();
			this.colStyle = new DataGridViewLabelXColumn();
			this.ParameterForImport = new DataGridViewButtonXColumn();
			this.ParameterUpdateAnalysis = new DataGridViewButtonXColumn();
			this.colField = new DataGridViewLabelXColumn();
			this.colExtractionType = new DataGridViewLabelXColumn();
			this.imageList1 = new ImageList(this.components);
			this.analysisTimer = new System.Windows.Forms.Timer(this.components);
			this.addFilesDialog = new OpenFileDialog();
			this.loadDefinitionDialog = new OpenFileDialog();
			this.colLocation = new DataGridViewButtonXColumn();
			this.colData = new DataGridViewButtonXColumn();
			this.colDataManual = new DataGridViewButtonXColumn();
			this.saveFileDialog1 = new SaveFileDialog();
			this.removeCommand = new Command(this.components);
			this.labelX6 = new LabelX();
			this.buttonX1 = new ButtonX();
			this.buttonX2 = new ButtonX();
			this.buttonX3 = new ButtonX();
			this.labelX7 = new LabelX();
			this.labelX8 = new LabelX();
			this.buttonX4 = new ButtonX();
			this.groupPanel2 = new GroupPanel();
			this.contextMenuStrip1 = new ContextMenuStrip(this.components);
			this.toolStripMenuItem1 = new ToolStripMenuItem();
			this.helpProvider1 = new HelpProvider();
			this.expandableSplitter1 = new ExpandableSplitter();
			this.groupPanel1.SuspendLayout();
			((ISupportInitialize)(this.pictureBox1)).BeginInit();
			((ISupportInitialize)(this.pictureBox2)).BeginInit();
			((ISupportInitialize)(this.pictureBox3)).BeginInit();
			((ISupportInitialize)(this.pictureBox4)).BeginInit();
			((ISupportInitialize)(this.pictureBox5)).BeginInit();
			((ISupportInitialize)(this.dataGridViewX1)).BeginInit();
			this.groupPanel2.SuspendLayout();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// Status
			// 
			this.Status.HeaderText = "";
			this.Status.Name = StringTable.Lookup(117558);
			this.Status.ReadOnly = true;
			this.Status.ToolTipText = StringTable.Lookup(117563);
			this.Status.Width = 30;
			// 
			// HasDataDefinition
			// 
			this.HasDataDefinition.HeaderText = "";
			this.HasDataDefinition.Name = StringTable.Lookup(117954);
			this.HasDataDefinition.ReadOnly = true;
			this.HasDataDefinition.ToolTipText = StringTable.Lookup(117563);
			this.HasDataDefinition.Width = 30;
			// 
			// odbcCommand
			// 
			this.odbcCommand.Name = StringTable.Lookup(118004);
			this.odbcCommand.Executed += new EventHandler(this.OdbcCommand_Executed);
			// 
			// addFilesCommand
			// 
			this.addFilesCommand.Name = StringTable.Lookup(117924);
			this.addFilesCommand.Executed += new EventHandler(this.AddFiles_Executed);
			// 
			// groupPanel1
			// 
			this.groupPanel1.CanvasColor = SystemColors.Control;
			this.groupPanel1.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.groupPanel1.Controls.Add(this.labelX1);
			this.groupPanel1.Controls.Add(this.pictureBox1);
			this.groupPanel1.Controls.Add(this.labelX2);
			this.groupPanel1.Controls.Add(this.pictureBox2);
			this.groupPanel1.Controls.Add(this.labelX3);
			this.groupPanel1.Controls.Add(this.pictureBox3);
			this.groupPanel1.Controls.Add(this.labelX4);
			this.groupPanel1.Controls.Add(this.pictureBox4);
			this.groupPanel1.Controls.Add(this.labelX5);
			this.groupPanel1.Controls.Add(this.pictureBox5);
			this.groupPanel1.Dock = DockStyle.Bottom;
			this.groupPanel1.Location = new Point(0, 365);
			this.groupPanel1.Name = StringTable.Lookup(118251);
			this.groupPanel1.Size = new Size(750, 165);
			this.groupPanel1.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.groupPanel1.Style.BackColorGradientAngle = 90;
			this.groupPanel1.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.groupPanel1.Style.BorderBottom = eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderBottomWidth = 1;
			this.groupPanel1.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.groupPanel1.Style.BorderLeft = eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderLeftWidth = 1;
			this.groupPanel1.Style.BorderRight = eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderRightWidth = 1;
			this.groupPanel1.Style.BorderTop = eStyleBorderType.Solid;
			this.groupPanel1.Style.BorderTopWidth = 1;
			this.groupPanel1.Style.CornerDiameter = 4;
			this.groupPanel1.Style.CornerType = eCornerType.Rounded;
			this.groupPanel1.Style.TextAlignment = eStyleTextAlignment.Center;
			this.groupPanel1.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.groupPanel1.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.groupPanel1.StyleMouseDown.CornerType = eCornerType.Square;
			this.groupPanel1.StyleMouseOver.CornerType = eCornerType.Square;
			this.groupPanel1.TabIndex = 18;
			this.groupPanel1.Text = StringTable.Lookup(118270);
			// 
			// labelX1
			// 
			this.labelX1.AutoSize = true;
			this.labelX1.BackColor = Color.Transparent;
			this.labelX1.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX1.Location = new Point(38, 57);
			this.labelX1.Name = StringTable.Lookup(118164);
			this.labelX1.Size = new Size(106, 15);
			this.labelX1.TabIndex = 9;
			this.labelX1.Text = StringTable.Lookup(118172);
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = Properties.Resources.AnalysedOkImage;
			this.pictureBox1.Location = new Point(5, 54);
			this.pictureBox1.Name = StringTable.Lookup(118197);
			this.pictureBox1.Size = new Size(24, 24);
			this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox1.TabIndex = 8;
			this.pictureBox1.TabStop = false;
			// 
			// labelX2
			// 
			this.labelX2.AutoSize = true;
			this.labelX2.BackColor = Color.Transparent;
			this.labelX2.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX2.Location = new Point(38, 111);
			this.labelX2.Name = StringTable.Lookup(118201);
			this.labelX2.Size = new Size(427, 15);
			this.labelX2.TabIndex = 7;
			this.labelX2.Text = StringTable.Lookup(118091);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = Properties.Resources.AnalysedFailedImage;
			this.pictureBox2.Location = new Point(5, 108);
			this.pictureBox2.Name = StringTable.Lookup(118063);
			this.pictureBox2.Size = new Size(24, 24);
			this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox2.TabIndex = 6;
			this.pictureBox2.TabStop = false;
			// 
			// labelX3
			// 
			this.labelX3.AutoSize = true;
			this.labelX3.BackColor = Color.Transparent;
			this.labelX3.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX3.Location = new Point(38, 30);
			this.labelX3.Name = StringTable.Lookup(118468);
			this.labelX3.Size = new Size(370, 15);
			this.labelX3.TabIndex = 5;
			this.labelX3.Text = StringTable.Lookup(118473);
			// 
			// pictureBox3
			// 
			this.pictureBox3.Image = Properties.Resources.NotAnalysedImage;
			this.pictureBox3.Location = new Point(5, 27);
			this.pictureBox3.Name = StringTable.Lookup(118430);
			this.pictureBox3.Size = new Size(24, 24);
			this.pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox3.TabIndex = 4;
			this.pictureBox3.TabStop = false;
			// 
			// labelX4
			// 
			this.labelX4.AutoSize = true;
			this.labelX4.BackColor = Color.Transparent;
			this.labelX4.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX4.Location = new Point(38, 3);
			this.labelX4.Name = StringTable.Lookup(118434);
			this.labelX4.Size = new Size(483, 15);
			this.labelX4.TabIndex = 3;
			this.labelX4.Text = StringTable.Lookup(118442);
			// 
			// pictureBox4
			// 
			this.pictureBox4.Image = Properties.Resources.AnalysisInProgressImage;
			this.pictureBox4.Location = new Point(5, 0);
			this.pictureBox4.Name = StringTable.Lookup(118299);
			this.pictureBox4.Size = new Size(24, 24);
			this.pictureBox4.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox4.TabIndex = 2;
			this.pictureBox4.TabStop = false;
			// 
			// labelX5
			// 
			this.labelX5.AutoSize = true;
			this.labelX5.BackColor = Color.Transparent;
			this.labelX5.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX5.Location = new Point(38, 84);
			this.labelX5.Name = StringTable.Lookup(118322);
			this.labelX5.Size = new Size(153, 15);
			this.labelX5.TabIndex = 1;
			this.labelX5.Text = StringTable.Lookup(118737);
			// 
			// pictureBox5
			// 
			this.pictureBox5.Image = Properties.Resources.FullyDefinedImage;
			this.pictureBox5.Location = new Point(5, 81);
			this.pictureBox5.Name = StringTable.Lookup(118781);
			this.pictureBox5.Size = new Size(24, 24);
			this.pictureBox5.SizeMode = PictureBoxSizeMode.StretchImage;
			this.pictureBox5.TabIndex = 0;
			this.pictureBox5.TabStop = false;
			// 
			// dataGridViewX1
			// 
			this.dataGridViewX1.AllowDrop = true;
			this.dataGridViewX1.AllowUserToAddRows = false;
			this.dataGridViewX1.AllowUserToDeleteRows = false;
			this.dataGridViewX1.AllowUserToResizeRows = false;
			this.dataGridViewX1.BorderStyle = BorderStyle.Fixed3D;
			dataGridViewCellStyle1.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle1.BackColor = SystemColors.Control;
			dataGridViewCellStyle1.Font = new Font(StringTable.Lookup(118667), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle1.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle1.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle1.WrapMode = DataGridViewTriState.True;
			this.dataGridViewX1.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
			this.dataGridViewX1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dataGridViewX1.Columns.AddRange(new DataGridViewColumn[] {
			this.Status2,
			this.Action,
			this.Path,
			this.Length,
			this.trds,
			this.ModifiedDate,
			this.colStyle,
			this.ParameterForImport,
			this.ParameterUpdateAnalysis,
			this.colField,
			this.colExtractionType});
			dataGridViewCellStyle2.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle2.BackColor = SystemColors.Window;
			dataGridViewCellStyle2.Font = new Font(StringTable.Lookup(118667), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle2.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle2.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle2.WrapMode = DataGridViewTriState.False;
			this.dataGridViewX1.DefaultCellStyle = dataGridViewCellStyle2;
			this.dataGridViewX1.Dock = DockStyle.Fill;
			this.dataGridViewX1.EnableHeadersVisualStyles = false;
			this.dataGridViewX1.GridColor = Color.FromArgb(208, 215, 229);
			this.helpProvider1.SetHelpKeyword(this.dataGridViewX1, StringTable.Lookup(118700));
			this.helpProvider1.SetHelpNavigator(this.dataGridViewX1, HelpNavigator.TopicId);
			this.dataGridViewX1.HighlightSelectedColumnHeaders = false;
			this.dataGridViewX1.Location = new Point(0, 125);
			this.dataGridViewX1.MultiSelect = false;
			this.dataGridViewX1.Name = StringTable.Lookup(118713);
			this.dataGridViewX1.ReadOnly = true;
			dataGridViewCellStyle3.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle3.BackColor = SystemColors.Control;
			dataGridViewCellStyle3.Font = new Font(StringTable.Lookup(118667), 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			dataGridViewCellStyle3.ForeColor = SystemColors.ControlText;
			dataGridViewCellStyle3.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle3.SelectionForeColor = SystemColors.ControlText;
			dataGridViewCellStyle3.WrapMode = DataGridViewTriState.True;
			this.dataGridViewX1.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
			this.dataGridViewX1.RowHeadersVisible = false;
			dataGridViewCellStyle4.SelectionBackColor = SystemColors.Window;
			this.dataGridViewX1.RowsDefaultCellStyle = dataGridViewCellStyle4;
			this.dataGridViewX1.RowTemplate.Height = 28;
			this.dataGridViewX1.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.helpProvider1.SetShowHelp(this.dataGridViewX1, true);
			this.dataGridViewX1.Size = new Size(750, 240);
			this.dataGridViewX1.TabIndex = 19;
			this.dataGridViewX1.CellContentClick += new DataGridViewCellEventHandler(this.DataGrid_CellContentClick);
			this.dataGridViewX1.CellMouseClick += new DataGridViewCellMouseEventHandler(this.DataGrid_CellMouseClick);
			this.dataGridViewX1.DragDrop += new DragEventHandler(this.DataGrid_DragDrop);
			this.dataGridViewX1.DragEnter += new DragEventHandler(this.DataGrid_DragEnter);
			// 
			// Status2
			// 
			this.Status2.HeaderText = "";
			this.Status2.Name = StringTable.Lookup(118595);
			this.Status2.ReadOnly = true;
			this.Status2.ToolTipText = StringTable.Lookup(117563);
			this.Status2.Width = 30;
			// 
			// Action
			// 
			this.Action.HeaderText = "";
			this.Action.Image = ((Image)(resources.GetObject(StringTable.Lookup(118625))));
			this.Action.ImageFixedSize = new Size(20, 20);
			this.Action.Name = StringTable.Lookup(118653);
			this.Action.ReadOnly = true;
			this.Action.Text = null;
			this.Action.ToolTipText = StringTable.Lookup(118541);
			this.Action.Width = 30;
			// 
			// Path
			// 
			dataGridViewCellStyle5.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.Path.DefaultCellStyle = dataGridViewCellStyle5;
			this.Path.HeaderText = StringTable.Lookup(118570);
			this.Path.Name = StringTable.Lookup(118584);
			this.Path.ReadOnly = true;
			this.Path.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Path.UseMnemonic = false;
			this.Path.Width = 125;
			// 
			// Length
			// 
			dataGridViewCellStyle6.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.Length.DefaultCellStyle = dataGridViewCellStyle6;
			this.Length.HeaderText = StringTable.Lookup(114892);
			this.Length.Name = StringTable.Lookup(114889);
			this.Length.ReadOnly = true;
			this.Length.SortMode = DataGridViewColumnSortMode.NotSortable;
			this.Length.UseMnemonic = false;
			this.Length.Width = 125;
			// 
			// trds
			// 
			this.trds.BackgroundStyle.Class = StringTable.Lookup(114909);
			this.trds.BackgroundStyle.CornerType = eCornerType.Square;
			dataGridViewCellStyle7.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.trds.DefaultCellStyle = dataGridViewCellStyle7;
			this.trds.HeaderText = StringTable.Lookup(114929);
			this.trds.Name = StringTable.Lookup(114817);
			this.trds.ReadOnly = true;
			this.trds.Resizable = DataGridViewTriState.True;
			this.trds.Width = 60;
			// 
			// ModifiedDate
			// 
			this.ModifiedDate.BackgroundStyle.Class = StringTable.Lookup(114842);
			this.ModifiedDate.BackgroundStyle.CornerType = eCornerType.Square;
			this.ModifiedDate.HeaderText = StringTable.Lookup(114873);
			this.ModifiedDate.InputHorizontalAlignment = DevComponents.Editors.eHorizontalAlignment.Left;
			this.ModifiedDate.MonthCalendar.AnnuallyMarkedDates = new DateTime[0];
			this.ModifiedDate.MonthCalendar.BackgroundStyle.CornerType = eCornerType.Square;
			this.ModifiedDate.MonthCalendar.CalendarDimensions = new Size(1, 1);
			this.ModifiedDate.MonthCalendar.CommandsBackgroundStyle.CornerType = eCornerType.Square;
			this.ModifiedDate.MonthCalendar.DisplayMonth = new DateTime(2013, 3, 1, 0, 0, 0, 0);
			this.ModifiedDate.MonthCalendar.FirstDayOfWeek = DayOfWeek.Monday;
			this.ModifiedDate.MonthCalendar.MarkedDates = new DateTime[0];
			this.ModifiedDate.MonthCalendar.MonthlyMarkedDates = new DateTime[0];
			this.ModifiedDate.MonthCalendar.NavigationBackgroundStyle.CornerType = eCornerType.Square;
			this.ModifiedDate.MonthCalendar.WeeklyMarkedDays = new DayOfWeek[0];
			this.ModifiedDate.Name = StringTable.Lookup(114755);
			this.ModifiedDate.ReadOnly = true;
			this.ModifiedDate.Resizable = DataGridViewTriState.True;
			this.ModifiedDate.Width = 120;
			// 
			// colStyle
			// 
			dataGridViewCellStyle8.Alignment = DataGridViewContentAlignment.MiddleRight;
			this.colStyle.DefaultCellStyle = dataGridViewCellStyle8;
			this.colStyle.HeaderText = StringTable.Lookup(114778);
			this.colStyle.Name = StringTable.Lookup(114798);
			this.colStyle.ReadOnly = true;
			this.colStyle.SortMode = DataGridViewColumnSortMode.NotSortable;
			// 
			// ParameterForImport
			// 
			this.ParameterForImport.HeaderText = "";
			this.ParameterForImport.Image = ((Image)(resources.GetObject(StringTable.Lookup(114689))));
			this.ParameterForImport.ImageFixedSize = new Size(24, 24);
			this.ParameterForImport.Name = StringTable.Lookup(114713);
			this.ParameterForImport.ReadOnly = true;
			this.ParameterForImport.Resizable = DataGridViewTriState.True;
			this.ParameterForImport.Text = null;
			this.ParameterForImport.ToolTipText = StringTable.Lookup(114731);
			this.ParameterForImport.Width = 30;
			// 
			// ParameterUpdateAnalysis
			// 
			this.ParameterUpdateAnalysis.HeaderText = "";
			this.ParameterUpdateAnalysis.Image = ((Image)(resources.GetObject(StringTable.Lookup(115164))));
			this.ParameterUpdateAnalysis.ImageFixedSize = new Size(24, 24);
			this.ParameterUpdateAnalysis.Name = StringTable.Lookup(115188);
			this.ParameterUpdateAnalysis.ReadOnly = true;
			this.ParameterUpdateAnalysis.Resizable = DataGridViewTriState.True;
			this.ParameterUpdateAnalysis.Text = null;
			this.ParameterUpdateAnalysis.ToolTipText = StringTable.Lookup(115078);
			this.ParameterUpdateAnalysis.Width = 30;
			// 
			// colField
			// 
			this.colField.HeaderText = StringTable.Lookup(115118);
			this.colField.Name = StringTable.Lookup(115125);
			this.colField.ReadOnly = true;
			// 
			// colExtractionType
			// 
			this.colExtractionType.HeaderText = StringTable.Lookup(115011);
			this.colExtractionType.Name = StringTable.Lookup(114960);
			this.colExtractionType.ReadOnly = true;
			// 
			// imageList1
			// 
			this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject(StringTable.Lookup(114976))));
			// No status images ship with the parts: seven blank ones stand in for them.
			for (int i = this.imageList1.Images.Count; i < 7; i++)
				this.imageList1.Images.Add(new Bitmap(16, 16));
			this.imageList1.TransparentColor = Color.Transparent;
			this.imageList1.Images.SetKeyName(0, StringTable.Lookup(115400));
			this.imageList1.Images.SetKeyName(1, StringTable.Lookup(115444));
			this.imageList1.Images.SetKeyName(2, StringTable.Lookup(115336));
			this.imageList1.Images.SetKeyName(3, StringTable.Lookup(115369));
			this.imageList1.Images.SetKeyName(4, StringTable.Lookup(115386));
			this.imageList1.Images.SetKeyName(5, StringTable.Lookup(115300));
			this.imageList1.Images.SetKeyName(6, StringTable.Lookup(115245));
			// 
			// analysisTimer
			// 
			this.analysisTimer.Interval = 500;
			this.analysisTimer.Tick += new EventHandler(this.AnalysisTimer_Tick);
			// 
			// addFilesDialog
			// 
			this.addFilesDialog.FileName = StringTable.Lookup(115669);
			this.addFilesDialog.Multiselect = true;
			// 
			// loadDefinitionDialog
			// 
			this.loadDefinitionDialog.FileName = StringTable.Lookup(115669);
			this.loadDefinitionDialog.Filter = StringTable.Lookup(115599);
			this.loadDefinitionDialog.InitialDirectory = StringTable.Lookup(115637);
			// 
			// colLocation
			// 
			this.colLocation.HeaderText = "";
			this.colLocation.Image = ((Image)(resources.GetObject(StringTable.Lookup(115528))));
			this.colLocation.ImageFixedSize = new Size(20, 20);
			this.colLocation.Name = StringTable.Lookup(115502);
			this.colLocation.ReadOnly = true;
			this.colLocation.Text = null;
			this.colLocation.ToolTipText = StringTable.Lookup(118541);
			this.colLocation.Width = 30;
			// 
			// colData
			// 
			this.colData.HeaderText = "";
			this.colData.Image = ((Image)(resources.GetObject(StringTable.Lookup(115954))));
			this.colData.ImageFixedSize = new Size(24, 24);
			this.colData.Name = StringTable.Lookup(115864);
			this.colData.ReadOnly = true;
			this.colData.Resizable = DataGridViewTriState.True;
			this.colData.Text = null;
			this.colData.ToolTipText = StringTable.Lookup(114731);
			this.colData.Width = 30;
			// 
			// colDataManual
			// 
			this.colDataManual.HeaderText = "";
			this.colDataManual.Image = ((Image)(resources.GetObject(StringTable.Lookup(115786))));
			this.colDataManual.ImageFixedSize = new Size(24, 24);
			this.colDataManual.Name = StringTable.Lookup(115825);
			this.colDataManual.ReadOnly = true;
			this.colDataManual.Resizable = DataGridViewTriState.True;
			this.colDataManual.Text = null;
			this.colDataManual.ToolTipText = StringTable.Lookup(115078);
			this.colDataManual.Width = 30;
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.DefaultExt = StringTable.Lookup(115732);
			this.saveFileDialog1.Filter = StringTable.Lookup(115599);
			// 
			// removeCommand
			// 
			this.removeCommand.Name = StringTable.Lookup(115728);
			this.removeCommand.Executed += new EventHandler(this.RemoveSelected_Click);
			// 
			// labelX6
			// 
			this.labelX6.BackColor = Color.FromArgb(255, 255, 192);
			this.labelX6.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX6.Dock = DockStyle.Top;
			this.labelX6.Location = new Point(0, 0);
			this.labelX6.Name = StringTable.Lookup(115767);
			this.labelX6.Size = new Size(744, 34);
			this.labelX6.TabIndex = 16;
			this.labelX6.Text = resources.GetString(StringTable.Lookup(116183));
			this.labelX6.TextAlignment = StringAlignment.Center;
			// 
			// buttonX1
			// 
			this.buttonX1.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX1.ColorTable = eButtonColor.OrangeWithBackground;
			this.buttonX1.Command = this.addFilesCommand;
			this.helpProvider1.SetHelpKeyword(this.buttonX1, StringTable.Lookup(116203));
			this.helpProvider1.SetHelpNavigator(this.buttonX1, HelpNavigator.TopicId);
			this.buttonX1.Image = ((Image)(resources.GetObject(StringTable.Lookup(116099))));
			this.buttonX1.ImageFixedSize = new Size(43, 43);
			this.buttonX1.Location = new Point(282, 51);
			this.buttonX1.Name = StringTable.Lookup(116128);
			this.helpProvider1.SetShowHelp(this.buttonX1, true);
			this.buttonX1.Size = new Size(43, 43);
			this.buttonX1.Style = eDotNetBarStyle.StyleManagerControlled;
			this.buttonX1.TabIndex = 17;
			this.buttonX1.Tooltip = StringTable.Lookup(116047);
			// 
			// buttonX2
			// 
			this.buttonX2.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX2.ColorTable = eButtonColor.OrangeWithBackground;
			this.helpProvider1.SetHelpKeyword(this.buttonX2, StringTable.Lookup(116067));
			this.helpProvider1.SetHelpNavigator(this.buttonX2, HelpNavigator.TopicId);
			this.buttonX2.Image = ((Image)(resources.GetObject(StringTable.Lookup(116093))));
			this.buttonX2.ImageFixedSize = new Size(43, 43);
			this.buttonX2.Location = new Point(354, 51);
			this.buttonX2.Name = StringTable.Lookup(115995);
			this.helpProvider1.SetShowHelp(this.buttonX2, true);
			this.buttonX2.Size = new Size(43, 43);
			this.buttonX2.Style = eDotNetBarStyle.StyleManagerControlled;
			this.buttonX2.TabIndex = 18;
			this.buttonX2.Tooltip = StringTable.Lookup(116476);
			this.buttonX2.Click += new EventHandler(this.RemoveSelected_Click);
			// 
			// buttonX3
			// 
			this.buttonX3.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX3.ColorTable = eButtonColor.OrangeWithBackground;
			this.helpProvider1.SetHelpKeyword(this.buttonX3, StringTable.Lookup(116380));
			this.helpProvider1.SetHelpNavigator(this.buttonX3, HelpNavigator.TopicId);
			this.buttonX3.Image = ((Image)(resources.GetObject(StringTable.Lookup(116377))));
			this.buttonX3.ImageFixedSize = new Size(43, 43);
			this.buttonX3.Location = new Point(426, 51);
			this.buttonX3.Name = StringTable.Lookup(116402);
			this.helpProvider1.SetShowHelp(this.buttonX3, true);
			this.buttonX3.Size = new Size(43, 43);
			this.buttonX3.Style = eDotNetBarStyle.StyleManagerControlled;
			this.buttonX3.TabIndex = 19;
			this.buttonX3.Tooltip = StringTable.Lookup(116301);
			this.buttonX3.Click += new EventHandler(this.RemoveAll_Click);
			// 
			// labelX7
			// 
			this.labelX7.BackColor = Color.Transparent;
			this.labelX7.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX7.Location = new Point(490, 57);
			this.labelX7.Name = StringTable.Lookup(116318);
			this.labelX7.Size = new Size(71, 23);
			this.labelX7.TabIndex = 20;
			this.labelX7.Text = StringTable.Lookup(116342);
			// 
			// labelX8
			// 
			this.labelX8.BackColor = Color.Transparent;
			this.labelX8.BackgroundStyle.CornerType = eCornerType.Square;
			this.labelX8.Location = new Point(567, 57);
			this.labelX8.Name = StringTable.Lookup(116228);
			this.labelX8.Size = new Size(101, 23);
			this.labelX8.TabIndex = 21;
			this.labelX8.Text = StringTable.Lookup(116246);
			this.labelX8.TextAlignment = StringAlignment.Far;
			// 
			// buttonX4
			// 
			this.buttonX4.AccessibleRole = AccessibleRole.PushButton;
			this.buttonX4.ColorTable = eButtonColor.OrangeWithBackground;
			this.buttonX4.Command = this.odbcCommand;
			this.helpProvider1.SetHelpKeyword(this.buttonX4, StringTable.Lookup(116240));
			this.helpProvider1.SetHelpNavigator(this.buttonX4, HelpNavigator.TopicId);
			this.buttonX4.Image = Properties.Resources.OdbcImage;
			this.buttonX4.ImageFixedSize = new Size(43, 43);
			this.buttonX4.Location = new Point(210, 51);
			this.buttonX4.Name = StringTable.Lookup(116253);
			this.helpProvider1.SetShowHelp(this.buttonX4, true);
			this.buttonX4.Size = new Size(43, 43);
			this.buttonX4.Style = eDotNetBarStyle.StyleManagerControlled;
			this.buttonX4.TabIndex = 22;
			this.buttonX4.Tooltip = StringTable.Lookup(116261);
			// 
			// groupPanel2
			// 
			this.groupPanel2.BackColor = Color.FromArgb(252, 252, 252);
			this.groupPanel2.CanvasColor = Color.FromArgb(252, 252, 252);
			this.groupPanel2.ColorSchemeStyle = eDotNetBarStyle.Office2007;
			this.groupPanel2.Controls.Add(this.buttonX4);
			this.groupPanel2.Controls.Add(this.labelX8);
			this.groupPanel2.Controls.Add(this.labelX7);
			this.groupPanel2.Controls.Add(this.buttonX3);
			this.groupPanel2.Controls.Add(this.buttonX2);
			this.groupPanel2.Controls.Add(this.buttonX1);
			this.groupPanel2.Controls.Add(this.labelX6);
			this.groupPanel2.Dock = DockStyle.Top;
			this.groupPanel2.Location = new Point(0, 0);
			this.groupPanel2.Name = StringTable.Lookup(116287);
			this.groupPanel2.Size = new Size(750, 125);
			this.groupPanel2.Style.BackColor2SchemePart = eColorSchemePart.PanelBackground2;
			this.groupPanel2.Style.BackColorGradientAngle = 90;
			this.groupPanel2.Style.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.groupPanel2.Style.BorderBottom = eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderBottomWidth = 1;
			this.groupPanel2.Style.BorderColorSchemePart = eColorSchemePart.PanelBorder;
			this.groupPanel2.Style.BorderLeft = eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderLeftWidth = 1;
			this.groupPanel2.Style.BorderRight = eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderRightWidth = 1;
			this.groupPanel2.Style.BorderTop = eStyleBorderType.Solid;
			this.groupPanel2.Style.BorderTopWidth = 1;
			this.groupPanel2.Style.CornerDiameter = 4;
			this.groupPanel2.Style.CornerType = eCornerType.Rounded;
			this.groupPanel2.Style.TextAlignment = eStyleTextAlignment.Center;
			this.groupPanel2.Style.TextColorSchemePart = eColorSchemePart.PanelText;
			this.groupPanel2.Style.TextLineAlignment = eStyleTextAlignment.Near;
			this.groupPanel2.StyleMouseDown.CornerType = eCornerType.Square;
			this.groupPanel2.StyleMouseOver.CornerType = eCornerType.Square;
			this.groupPanel2.TabIndex = 17;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
			this.toolStripMenuItem1});
			this.contextMenuStrip1.Name = StringTable.Lookup(116695);
			this.contextMenuStrip1.Size = new Size(126, 26);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = StringTable.Lookup(116716);
			this.toolStripMenuItem1.Size = new Size(125, 22);
			this.toolStripMenuItem1.Text = StringTable.Lookup(116615);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = StringTable.Lookup(116618);
			// 
			// expandableSplitter1
			// 
			this.expandableSplitter1.BackColor2 = Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.BackColor2SchemePart = eColorSchemePart.PanelBorder;
			this.expandableSplitter1.BackColorSchemePart = eColorSchemePart.PanelBackground;
			this.expandableSplitter1.Dock = DockStyle.Bottom;
			this.expandableSplitter1.ExpandableControl = this.groupPanel1;
			this.expandableSplitter1.ExpandFillColor = Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.ExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
			this.expandableSplitter1.ExpandLineColor = Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.ExpandLineColorSchemePart = eColorSchemePart.ItemText;
			this.expandableSplitter1.GripDarkColor = Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.GripDarkColorSchemePart = eColorSchemePart.ItemText;
			this.expandableSplitter1.GripLightColor = Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.GripLightColorSchemePart = eColorSchemePart.BarBackground;
			this.expandableSplitter1.HotBackColor = Color.FromArgb(252, 151, 61);
			this.expandableSplitter1.HotBackColor2 = Color.FromArgb(255, 184, 94);
			this.expandableSplitter1.HotBackColor2SchemePart = eColorSchemePart.ItemPressedBackground2;
			this.expandableSplitter1.HotBackColorSchemePart = eColorSchemePart.ItemPressedBackground;
			this.expandableSplitter1.HotExpandFillColor = Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotExpandFillColorSchemePart = eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotExpandLineColor = Color.FromArgb(0, 0, 0);
			this.expandableSplitter1.HotExpandLineColorSchemePart = eColorSchemePart.ItemText;
			this.expandableSplitter1.HotGripDarkColor = Color.FromArgb(101, 147, 207);
			this.expandableSplitter1.HotGripDarkColorSchemePart = eColorSchemePart.PanelBorder;
			this.expandableSplitter1.HotGripLightColor = Color.FromArgb(227, 239, 255);
			this.expandableSplitter1.HotGripLightColorSchemePart = eColorSchemePart.BarBackground;
			this.expandableSplitter1.Location = new Point(0, 359);
			this.expandableSplitter1.Name = StringTable.Lookup(116639);
			this.expandableSplitter1.Size = new Size(750, 6);
			this.expandableSplitter1.Style = eSplitterStyle.Office2007;
			this.expandableSplitter1.TabIndex = 20;
			this.expandableSplitter1.TabStop = false;
			// 
			// ucDefineInputsDps
			// 
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.FromArgb(252, 252, 252);
			this.Controls.Add(this.expandableSplitter1);
			this.Controls.Add(this.dataGridViewX1);
			this.Controls.Add(this.groupPanel1);
			this.Controls.Add(this.groupPanel2);
			this.Name = StringTable.Lookup(116658);
			this.Size = new Size(750, 530);
			this.groupPanel1.ResumeLayout(false);
			this.groupPanel1.PerformLayout();
			((ISupportInitialize)(this.pictureBox1)).EndInit();
			((ISupportInitialize)(this.pictureBox2)).EndInit();
			((ISupportInitialize)(this.pictureBox3)).EndInit();
			((ISupportInitialize)(this.pictureBox4)).EndInit();
			((ISupportInitialize)(this.pictureBox5)).EndInit();
			((ISupportInitialize)(this.dataGridViewX1)).EndInit();
			this.groupPanel2.ResumeLayout(false);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Raised with no arguments after a definition has been loaded from a file or accepted in
		/// the format wizard.
		/// </summary>
		public delegate void InputsChangedHandler();
	}
}
