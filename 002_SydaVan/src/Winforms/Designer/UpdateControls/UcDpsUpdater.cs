/*
 * A WinForms control that runs one update download pass for a product. Setting Product picks an
 * update channel and calls LoadSettings, which reads that product's settings file from a folder
 * derived from the application's base directory. LoadSettings then chooses a live or local update
 * source and a download folder, shows a wait cursor and starts refreshTimer. The timer tick calls
 * ActionButtonClick, restores the cursor and, in silent mode, exits the process or closes the
 * parent form. The list of already handled items in changedRows is written out as lines by
 * SaveDownloaded, and LoadDownloaded parses pipe-separated lines into it.
 */
namespace SydaVan.Winforms.Designer.UpdateControls
{

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using DevComponents.DotNetBar;
	using DevComponents.DotNetBar.Controls;
	using Engine.Dps.Params;
	using LL.UpdateHelper;

	public partial class UcDpsUpdater : UserControl
	{
		/// <summary>
		/// Only assignable from outside, through the write-only ProxySettings property.
		/// </summary>
		private ProxyArgs proxyArgs;
		private DpsSystemSettings dpsSettings;
		private string pafFilePath;
		private string baseUrl;
		private string helpFilePath;
		private string baseFolder3;
		private DataTable pendingTable;
		private bool isLoading;
		private FileStream logStream;
		private static readonly string downloadedLineFormat;
		/// <summary>
		/// When set, the tick handler closes or exits instead of leaving the control open, and a
		/// failing file in ScanDownloadedFiles is logged and exits with -1 instead of showing a
		/// message box.
		/// </summary>
		private bool isSilent;
		private bool hasChanges;
		/// <summary>
		/// Checked only in silent mode; when true the tick handler logs and ends the process with
		/// exit code 2.
		/// </summary>
		private bool loadFailed;
		/// <summary>
		/// Holds the cursor in use before LoadSettings switched to the wait cursor, so the tick
		/// handler can put it back.
		/// </summary>
		private Cursor savedCursor;
		private static string[] byteUnits;
		private static readonly string LabelText01;
		private static readonly string LabelText02;
		private static readonly string LabelText03;
		private static readonly string LabelText04;
		private static readonly string LabelText05;
		private static readonly string LabelText06;
		private static readonly string LabelText07;
		private static readonly string LabelText08;
		private static readonly string LabelText09;
		private static readonly string LabelText10;
		private static readonly string LabelText11;
		private static readonly string IdColumn;
		private static readonly string LabelText13;
		private static readonly string LabelText14;
		private static readonly string DescriptionColumn;
		private static readonly string LabelText16;
		private static readonly string fileNameColumn;
		private static readonly string LabelText18;
		private static readonly string FileNameColumn;
		private static readonly string LabelText20;
		private static readonly string progressColumn;
		private static readonly string LabelText22;
		private static readonly string LabelText23;
		private static readonly string LabelText24;
		private static readonly string LabelText25;
		private static readonly string LabelText26;
		private static readonly string LabelText27;
		private static readonly string SizeColumn;
		private static readonly string LabelText29;
		private static readonly string LabelText30;
		private static readonly string LabelText31;
		private static readonly string LabelText32;
		private static readonly string LabelText33;
		private static readonly string LabelText34;
		private static readonly string LabelText35;
		private static readonly string LabelText36;
		private static readonly string LabelText37;
		private static readonly string LabelText38;
		private static readonly string LabelText39;
		private static readonly string LabelText40;
		private static readonly string LabelText41;
		private static readonly string LabelText42;
		private static readonly string LabelText43;
		private const string CancelLabel = "Cancel";
		private const string ClearLabel = "Clear";
		private const string UpdateLabel = "Update";
		private DataGridViewColumn checkColumn;
		private DataGridViewColumn checkColumn2;
		private DataGridViewColumn actionColumn;
		private DataGridViewProgressBarXColumn progressBarColumn;
		private System.ComponentModel.IContainer components;
		private DataGridViewX updateGrid;
		private Timer refreshTimer;
		private HelpProvider helpProvider;
		private ButtonX downloadButton;
		private ButtonX browseButton;
		private ButtonX clearButton;
		private ButtonX clearButton2;
		private ButtonX fifthButton;
		private ButtonX browseButton2;
		private ButtonX closeButton;
		private CheckBoxX autoCloseCheckBox;
		private ButtonX actionButton;
		private ButtonX topRightSecondButton;

		public ProxyArgs ProxySettings
		{
			set
			{
				this.proxyArgs = value;
			}
		}

		/// <summary>
		/// Setting an empty string only stores it. Any other value is upper-cased and matched
		/// against two stored names. The first match sets resultCode 5 and the Full channel, the
		/// second sets 4 and Lite, and anything else throws with the product in the message.
		/// </summary>
		public string Product
		{
			get
			{
				return this.product;
			}
			set
			{
				this.product = value;
				if (this.product != "")
				{
					if (this.product.ToUpper() == PayloadLoader.GetString(75221))
					{
						this.resultCode = 5;
						this.productInfo = UpdateChannel.Full;
					}
					else if (this.product.ToUpper() == PayloadLoader.GetString(75170))
					{
						this.resultCode = 4;
						this.productInfo = UpdateChannel.Lite;
					}
					else
					{
						throw new Exception(string.Format(PayloadLoader.GetString(75192), this.product));
					}
					// Runs after productInfo is set, so file names formatted with the channel
					// already see the chosen value. It receives the product in its original
					// casing.
					this.LoadSettings(this.product);
				}
			}
		}

		public string HideCompleted
		{
			get
			{
				return this.hideCompletedLabel;
			}
			set
			{
				this.hideCompletedLabel = value;
			}
		}

		public string ShowCompleted
		{
			get
			{
				return this.deselectAllLabel;
			}
			set
			{
				this.deselectAllLabel = value;
			}
		}

		/// <summary>
		/// Reads the check box directly, so it reflects the state at the moment of the call.
		/// </summary>
		public bool AutoClose
		{
			get
			{
				return this.autoCloseCheckBox.Checked;
			}
		}

		public string AlreadyDownloadedColor
		{
			get
			{
				return this.alreadyDownloadedColorName;
			}
			set
			{
				this.alreadyDownloadedColorName = value;
			}
		}

		public string NotDownloaded
		{
			get
			{
				return this.notDownloadedText;
			}
			set
			{
				this.notDownloadedText = value;
			}
		}

		public string PartDownloaded
		{
			get
			{
				return this.partDownloadedText;
			}
			set
			{
				this.partDownloadedText = value;
			}
		}

		public string UpdateFile
		{
			get
			{
				return this.updateFileName;
			}
			set
			{
				this.updateFileName = value;
			}
		}

		public string UpdateLocation
		{
			get
			{
				return this.baseFolder2;
			}
			set
			{
				this.baseFolder2 = value;
			}
		}

		public string ExeVersion
		{
			get
			{
				return this.exeVersionText;
			}
			set
			{
				this.exeVersionText = value;
			}
		}

		/// <summary>
		/// Each line is split on '|' into a GUID, a file name and an integer size. For example
		/// "&lt;guid&gt;|a.zip|1024" becomes UpdateItem(guid, "a.zip", 1024). Items are appended
		/// without clearing changedRows, so a second call adds the same entries again.
		/// </summary>
		private void LoadDownloaded()
		{
			string path = Path.Combine(this.baseFolder3, string.Format(PayloadLoader.GetString(75045), this.productInfo));
			// When the file is absent, changedRows is left unchanged.
			if (File.Exists(path))
			{
				StreamReader streamReader = File.OpenText(path);
				string text2;
				while ((text2 = streamReader.ReadLine()) != null)
				{
					string[] array = text2.Split(new char[]
					{
						'|'
					});
					this.changedRows.Add(new UpdateItem(Guid.Parse(array[0]), array[1], Convert.ToInt32(array[2])));
				}
				streamReader.Close();
			}
		}

		/// <summary>
		/// File.CreateText truncates an existing file, so the output holds exactly the current
		/// contents of changedRows, one formatted line per item.
		/// </summary>
		public void SaveDownloaded()
		{
			StreamWriter streamWriter = File.CreateText(Path.Combine(this.baseFolder3, string.Format(PayloadLoader.GetString(74996), this.productInfo)));
			foreach (UpdateItem updateItem in this.changedRows)
			{
				streamWriter.WriteLine(string.Format(downloadedLineFormat, updateItem.Id, updateItem.FileName, updateItem.Size));
			}
			streamWriter.Close();
		}

		private void OnRefreshTimerTick(object sender, EventArgs e)
		{
			// Disabled first so that each enable produces a single tick and the work is not
			// repeated while it runs.
			this.refreshTimer.Enabled = false;
			this.ActionButtonClick(this, null);
			this.Cursor = this.savedCursor;
			if (this.isSilent)
			{
				if (this.loadFailed)
				{
					this.WriteLog(PayloadLoader.GetString(74938));
					Environment.Exit(2);
				}
				this.CloseParentForm();
			}
		}

		/// <summary>
		/// Queues at most one download. The loop breaks at the first row whose flagged column
		/// matches and whose file name IsAlreadyDownloaded rejects. The process ends with code 2
		/// when nothing is queued and with -1 on any exception, including ones raised while adding
		/// or starting the download.
		/// </summary>
		private void PopulateGrid()
		{
			DataTable table;
			try
			{
				List<string> list = new List<string>();
				this.WriteLog(PayloadLoader.GetString(74774));
				// Uses GetLocalUpdates unless LoadSettings chose the live source.
				if (this.updateSource == UpdateSource.Local)
				{
					table = this.GetLocalUpdates();
				}
				else
				{
					table = this.GetLiveUpdates();
				}
				// A null or empty table leaves the list empty, which leads to the exit with code
				// 2.
				if (table != null && table.Rows.Count > 0)
				{
					foreach (DataRow row in table.Rows)
					{
						if (Convert.ToString(row[PayloadLoader.GetString(75716)]).ToUpper() == PayloadLoader.GetString(75689))
						{
							if (!this.IsAlreadyDownloaded(Convert.ToString(row[PayloadLoader.GetString(75691)])))
							{
								list.Add(Convert.ToString(row[PayloadLoader.GetString(75691)]).Trim());
								break;
							}
						}
					}
				}
				if (list.Count > 0)
				{
					this.AddDownloads(list);
					this.StartDownloads(this, EventArgs.Empty);
				}
				else
				{
					this.WriteLog(PayloadLoader.GetString(75704));
					Environment.Exit(2);
				}
			}
			catch (Exception ex3)
			{
				this.WriteLog(string.Format(PayloadLoader.GetString(75677), ex3.Message));
				Environment.Exit(-1);
			}
		}

		/// <summary>
		/// Any failure ends the process with -1 after a message box. The only exception is a
		/// failure to create the download folder, which just warns. The actual update work is
		/// deferred to the timer tick that this method enables at the end.
		/// </summary>
		private void LoadSettings(string productName)
		{
			string text = default(string);
			string text2 = default(string);
			string text3 = default(string);
			try
			{
				this.ShowProductName(productName.ToUpper());
				text = AppDomain.CurrentDomain.BaseDirectory;
				// BaseDirectory normally ends with a separator, so GetDirectoryName strips only
				// that separator and GetFileName yields the application's own folder name. For
				// example, "C:\Apps\Tool\" gives "Tool", which becomes the last segment of
				// baseFolder3.
				text2 = Path.GetFileName(Path.GetDirectoryName(text));
				this.helpFilePath = text;
				// The product picks one of two subfolder names. In either case a substring of the
				// combined path is then replaced.
				if (productName.ToUpper() == PayloadLoader.GetString(75455))
				{
					this.baseFolder3 = Path.Combine(text, PayloadLoader.GetString(75350)).Replace(PayloadLoader.GetString(75325), PayloadLoader.GetString(75275));
				}
				else
				{
					this.baseFolder3 = Path.Combine(text, PayloadLoader.GetString(75270)).Replace(PayloadLoader.GetString(75325), PayloadLoader.GetString(75275));
				}
				this.baseFolder3 = Path.Combine(this.baseFolder3, text2);
				// Reset to null so that a settings file without a download folder falls through to
				// GetDefaultDownloadFolder below.
				this.baseFolder = null;
				text3 = Path.Combine(this.baseFolder3, string.Format(PayloadLoader.GetString(76260), productName));
				if (File.Exists(text3))
				{
					try
					{
						this.dpsSettings = DpsSystemSettings.Load(text3);
						this.baseUrl = this.dpsSettings.UpdateUrl;
						this.pafFilePath = this.dpsSettings.PafFilePath;
						this.baseFolder = this.dpsSettings.DownloadFolder;
						// An UpdateMode of 0 means live, and every other value means local.
						if (this.dpsSettings.UpdateMode == 0)
						{
							this.updateSource = UpdateSource.Live;
						}
						else
						{
							this.updateSource = UpdateSource.Local;
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show(string.Format(PayloadLoader.GetString(76200), text3, ex.Message));
						Environment.Exit(-1);
					}
				}
				else
				{
					MessageBox.Show(string.Format(PayloadLoader.GetString(76234), text3));
					Environment.Exit(-1);
				}
				// Runs only after settings loaded, because a missing or unreadable settings file
				// has already exited the process.
				this.SetupGrid();
				if (this.baseFolder == null)
				{
					this.baseFolder = GetDefaultDownloadFolder();
				}
				// A failure to create the folder only shows a warning, and loading continues with
				// that folder.
				if (!Directory.Exists(this.baseFolder))
				{
					try
					{
						Directory.CreateDirectory(this.baseFolder);
					}
					catch
					{
						MessageBox.Show(PayloadLoader.GetString(76189) + this.baseFolder + PayloadLoader.GetString(76158), string.Format(PayloadLoader.GetString(76053), productName), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					}
				}
				// The cursor is restored in OnRefreshTimerTick after the action button handler has
				// run.
				this.savedCursor = this.Cursor;
				this.Cursor = Cursors.WaitCursor;
				this.refreshTimer.Enabled = true;
			}
			catch (Exception ex3)
			{
				MessageBox.Show(PayloadLoader.GetString(76015) + ex3.Message);
				Environment.Exit(-1);
			}
		}

		/// <summary>
		/// Stays Local unless LoadSettings reads UpdateMode 0.
		/// </summary>
		private UpdateSource updateSource = UpdateSource.Local;

		/// <summary>
		/// Starts as an empty string, so the null checks that apply the default folder only take
		/// effect after LoadSettings has set it to null.
		/// </summary>
		private string baseFolder = "";

		private string product = "";

		/// <summary>
		/// Remains -1 until Product is set to one of the two recognised names, which gives 5 or 4.
		/// </summary>
		private int resultCode = -1;

		private UpdateChannel productInfo = UpdateChannel.Default;

		private string hideCompletedLabel = PayloadLoader.GetString(86992);

		private string deselectAllLabel = PayloadLoader.GetString(86971);

		private string alreadyDownloadedColorName = PayloadLoader.GetString(86920);

		private string notDownloadedText = PayloadLoader.GetString(86916);

		private string partDownloadedText = PayloadLoader.GetString(86933);

		private string updateFileName = "";

		private string baseFolder2 = "";

		private string exeVersionText = PayloadLoader.GetString(86894);

		/// <summary>
		/// Items that are loaded from and saved to the per-channel list file.
		/// </summary>
		private List<UpdateItem> changedRows = new List<UpdateItem>();

		private List<Guid> activeDownloadIds = new List<Guid>();

		private string logFilePath = "";

		private Color successColor = Color.LightGreen;

		private Color completeColor = Color.LightBlue;

		private Color outdatedColor = Color.LightCoral;

		public UcDpsUpdater()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Looks only at files directly in baseFolder, not in subfolders. Each grid row whose
		/// file-name cell equals a file's name exactly, case included, gets its size cell set to 0.
		/// A missing folder changes nothing.
		/// </summary>
		private void ScanDownloadedFiles()
		{
			int index = default(int);
			try
			{
				if (this.baseFolder == null)
				{
					this.baseFolder = GetDefaultDownloadFolder();
				}
				if (Directory.Exists(this.baseFolder))
				{
					FileInfo[] array = new DirectoryInfo(this.baseFolder).GetFiles();
					for (index = 0; index < array.Length; index++)
					{
						FileInfo fileInfo = array[index];
						// Errors are caught per file, so outside silent mode a failing file shows
						// a message and the scan continues with the next one.
						try
						{
							// Refresh re-reads the file's attributes from disk, so a file removed
							// since enumeration fails here and is handled by the per-file catch.
							fileInfo.Refresh();
							foreach (DataGridViewRow dataGridViewRow in this.updateGrid.Rows)
							{
								if (Convert.ToString(dataGridViewRow.Cells[fileNameColumn].Value) == fileInfo.Name)
								{
									dataGridViewRow.Cells[SizeColumn].Value = 0;
								}
							}
						}
						catch (Exception ex)
						{
							if (this.isSilent)
							{
								this.WriteLog(string.Format(PayloadLoader.GetString(86826), ex.Message));
								Environment.Exit(-1);
							}
							else
							{
								MessageBox.Show(string.Format(PayloadLoader.GetString(86826), ex.Message), string.Format(PayloadLoader.GetString(86597), this.product), MessageBoxButtons.OK, MessageBoxIcon.Hand);
							}
						}
					}
				}
			}
			catch (Exception ex2)
			{
				// Reached for errors outside the per-file loop, such as enumerating the folder. It
				// shows a message box even in silent mode.
				MessageBox.Show(string.Format(PayloadLoader.GetString(86826), ex2.Message), string.Format(PayloadLoader.GetString(86597), this.Product), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
