/*
 * Edits a set of matching options in a WinForms user control. The options are kept in two places:
 * a Settings object stored as XML under the user's local application data folder, and a group of
 * flags and text values stored in an INI file next to the executable. InitValues must run before
 * anything else: it loads the XML, or creates it if it is missing or unreadable, and then fills
 * the controls. The save button rebuilds Settings from the controls, and SaveSettings writes both
 * files, refreshes panel visibility and raises SaveHandler. Reset calls InitValues in override
 * mode, so the stored Settings are replaced by a fresh default object.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SydaVan.Core.File;
using SydaVan.Core.PAF.Indexes.SQLLite;

namespace SydaVan.Core.PAF
{
	public class PAFSettings : UserControl
	{
		/// <summary>
		/// InitValues sets these three path parts and SaveSettings reuses them. Saving before
		/// InitValues has run would pass nulls to Path.Combine, which throws.
		/// </summary>
		private string settingsRoot;
		private string productName;
		private string companyName;
		/// <summary>
		/// Holds the Settings object currently in use. Loading, resetting and saving each replace
		/// it with a new instance, so a reference taken through GetSettings can go stale after any
		/// of them.
		/// </summary>
		private Settings settings;
		private IContainer components;
		private Panel parsedPanel;
		private CheckBox parsedOptionCheckBox;
		private CheckBox parsedCheckBox;
		private Button saveButton;
		private ComboBox matchBuildingsComboBox;
		private Label matchBuildingsLabel;
		private TextBox limitTextBox2;
		private Label limitLabel2;
		private TextBox limitTextBox3;
		private Label limitLabel3;
		private TextBox limitTextBox4;
		private Label limitLabel4;
		private TextBox limitTextBox1;
		private Label limitLabel1;
		private Label limitLabel5;
		private TextBox limitTextBox5;
		private Label thresholdLabel6;
		private TextBox thresholdTextBox6;
		private Label thresholdLabel5;
		private TextBox thresholdTextBox5;
		private Label thresholdLabel4;
		private Label thresholdLabel3;
		private Label thresholdLabel2;
		private Label thresholdLabel1;
		private TextBox thresholdTextBox4;
		private TextBox thresholdTextBox3;
		private TextBox thresholdTextBox2;
		private TextBox thresholdTextBox1;
		private CheckBox fieldEnabledCheckBox6;
		private CheckBox fieldEnabledCheckBox5;
		private CheckBox fieldEnabledCheckBox4;
		private CheckBox fieldEnabledCheckBox3;
		private CheckBox fieldEnabledCheckBox2;
		private CheckBox fieldEnabledCheckBox1;
		private Label headerLabel;
		private Label fieldLabel6;
		private Label fieldLabel5;
		private TextBox fieldScoreTextBox6;
		private TextBox fieldScoreTextBox5;
		private Label fieldLabel4;
		private Label fieldLabel3;
		private Label fieldLabel2;
		private Label fieldLabel1;
		private TextBox fieldScoreTextBox4;
		private TextBox fieldScoreTextBox3;
		private TextBox fieldScoreTextBox2;
		private TextBox fieldScoreTextBox1;
		private CheckBox matchOptionCheckBox5;
		private CheckBox matchOptionCheckBox4;
		private CheckBox matchOptionCheckBox3;
		private CheckBox matchOptionCheckBox2;
		private CheckBox matchOptionCheckBox1;
		private CheckBox parsedExtraCheckBox;
		private Label limitLabel6;
		private TextBox limitTextBox6;
		private CheckBox finderCheckBox1;
		private CheckBox finderCheckBox2;
		private CheckBox finderCheckBox4;
		private Panel finderPanel;
		private CheckBox finderCheckBox3;
		private CheckBox finderCheckBox5;
		private CheckBox finderCheckBox6;
		private TextBox thresholdUpperTextBox1;
		private Button resetButton;
		private CheckBox productionCheckBox;
		private CheckBox productionOptionCheckBox;
		private Label hitsLabel2;
		private TextBox hitsTextBox2;
		private Label hitsLabel1;
		private TextBox hitsTextBox1;
		private Panel hitsPanel;
		private Panel sourcePanel;
		private CheckBox sourceCheckBox;
		private Panel sourceOptionsPanel;
		private RadioButton sourceRadioButton1;
		private RadioButton sourceRadioButton2;
		private Label hitsLabel3;
		private TextBox hitsTextBox4;
		private TextBox hitsTextBox3;

		/// <summary>
		/// Raised at the end of every SaveSettings call. That includes the first-run, reset and
		/// unreadable-file paths in InitValues, not only the save button.
		/// </summary>
		public event OnSaveButtonClick SaveHandler;

		public PAFSettings()
		{
			InitializeComponent();
			// The combo lists the enum values themselves, so LoadControls can select one by its
			// MatchBuildings value and SaveButton_Click can cast SelectedItem straight back to the
			// enum.
			matchBuildingsComboBox.DataSource = Enum.GetValues(typeof(MatchBuildings));
		}

		public Settings GetSettings()
		{
			return settings;
		}

		/// <summary>
		/// If a settings file already exists, InitValues takes the serializer type from this
		/// object, so a Settings instance must be in place before that call.
		/// </summary>
		public void SetSettings(Settings settings)
		{
			this.settings = settings;
		}

		public void InitValues(bool overideFile = false)
		{
			settingsRoot = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			productName = Application.ProductName;
			companyName = Application.CompanyName;
			// The folder is LocalApplicationData\company\product. It is created here so that
			// SaveSettings, which opens its file with FileMode.Create, finds an existing
			// directory.
			string folder = System.IO.Path.Combine(settingsRoot, companyName, productName);
			if (!System.IO.Directory.Exists(folder))
				System.IO.Directory.CreateDirectory(folder);
			string text = System.IO.Path.Combine(folder, PayloadLoader.GetString(61848));
			// On a reset (overideFile), SaveSettings runs before LoadControls, so the
			// INI is written from the checkboxes as they currently stand. The reload then reads
			// those same values back. On a first run the controls are loaded first, so the INI
			// keeps the values it already holds.
			if (!System.IO.File.Exists(text) || overideFile)
			{
				settings = new Settings(true);
				if (!overideFile)
					LoadControls();
				SaveSettings();
			}
			else
			{
				FileStream stream = null;
				try
				{
					XmlSerializer xmlSerializer = null;
					try
					{
						// If building the serializer fails, it stays null. The Deserialize call
						// then throws into the outer catch, which rebuilds the defaults, so every
						// read failure ends on the same path.
						xmlSerializer = new XmlSerializer(settings.GetType());
					}
					catch
					{
					}
					stream = new FileStream(text, FileMode.Open);
					settings = (Settings)xmlSerializer.Deserialize(stream);
				}
				catch (Exception)
				{
					// Example: a truncated XML file makes Deserialize throw. The stream is closed
					// first so the open handle does not block File.Delete. Defaults are then
					// rebuilt and written exactly as on a first run.
					if (System.IO.File.Exists(text))
					{
						if (stream != null)
						{
							stream.Close();
							stream = null;
						}
						System.IO.File.Delete(text);
					}
					settings = new Settings(true);
					LoadControls();
					SaveSettings();
				}
				finally
				{
					// On success, the stream is closed here. The catch path has already closed it
					// and set it to null, so it is never closed twice.
					if (stream != null)
					{
						stream.Close();
						stream = null;
					}
				}
			}
			// This runs on every path, so on a first run or after an unreadable file the controls
			// are filled twice. The second pass shows the values that were just saved.
			LoadControls();
		}

		private void LoadControls()
		{
			// Plain ToString output, which SaveButton_Click parses back with Convert.ToByte or
			// Convert.ToInt32.
			fieldScoreTextBox1.Text = settings.FieldScore1.ToString();
			fieldScoreTextBox2.Text = settings.FieldScore2.ToString();
			fieldScoreTextBox3.Text = settings.FieldScore3.ToString();
			fieldScoreTextBox4.Text = settings.FieldScore4.ToString();
			fieldScoreTextBox5.Text = settings.FieldScore5.ToString();
			fieldScoreTextBox6.Text = settings.FieldScore6.ToString();
			fieldEnabledCheckBox1.Checked = settings.FieldEnabled1;
			fieldEnabledCheckBox2.Checked = settings.FieldEnabled2;
			fieldEnabledCheckBox3.Checked = settings.FieldEnabled3;
			fieldEnabledCheckBox4.Checked = settings.FieldEnabled4;
			fieldEnabledCheckBox5.Checked = settings.FieldEnabled5;
			fieldEnabledCheckBox6.Checked = settings.FieldEnabled6;
			thresholdTextBox1.Text = settings.Threshold1.ToString();
			thresholdUpperTextBox1.Text = settings.Threshold1Upper.ToString();
			thresholdTextBox2.Text = settings.Threshold2.ToString();
			thresholdTextBox3.Text = settings.Threshold3.ToString();
			thresholdTextBox4.Text = settings.Threshold4.ToString();
			thresholdTextBox5.Text = settings.Threshold5.ToString();
			thresholdTextBox6.Text = settings.Threshold6.ToString();
			parsedCheckBox.Checked = settings.ParsedEnabled;
			parsedOptionCheckBox.Checked = settings.ParsedOption;
			limitTextBox1.Text = settings.Limit1.ToString();
			limitTextBox2.Text = settings.Limit2.ToString();
			limitTextBox3.Text = settings.Limit3.ToString();
			limitTextBox4.Text = settings.Limit4.ToString();
			matchBuildingsComboBox.SelectedItem = settings.MatchBuildings;
			matchOptionCheckBox1.Checked = settings.MatchOption1;
			matchOptionCheckBox2.Checked = settings.MatchOption2;
			matchOptionCheckBox3.Checked = settings.MatchOption3;
			matchOptionCheckBox4.Checked = settings.MatchOption4;
			matchOptionCheckBox5.Checked = settings.MatchOption5;
			limitTextBox6.Text = settings.Limit6.ToString();
			// The finder flags are read from one INI section and the production and hit values
			// from another.
			string argPath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), PayloadLoader.GetString(61792));
			IniParser iniParser = new IniParser(argPath);
			string value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61812));
			// A missing key becomes an empty string, so these first five finder boxes start
			// unchecked when the INI lacks them. Values are lowercased before the comparison, and
			// SaveSettings writes them as lowercase "true" or "false".
			if (value == null)
				value = "";
			finderCheckBox5.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61779));
			if (value == null)
				value = "";
			finderCheckBox1.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61733));
			if (value == null)
				value = "";
			finderCheckBox2.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61751));
			if (value == null)
				value = "";
			finderCheckBox3.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61725));
			if (value == null)
				value = "";
			finderCheckBox4.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61821), PayloadLoader.GetString(61665));
			// Unlike the five boxes above, a missing key here defaults to the comparison string
			// itself. As a result, finderCheckBox6, productionCheckBox and
			// productionOptionCheckBox start checked when their keys are absent.
			if (value == null)
				value = PayloadLoader.GetString(61788);
			finderCheckBox6.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61643));
			if (value == null)
				value = PayloadLoader.GetString(61788);
			productionCheckBox.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			value = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61656));
			if (value == null)
				value = PayloadLoader.GetString(61788);
			productionOptionCheckBox.Checked = value.ToLower() == PayloadLoader.GetString(61788);
			// The hit values are copied verbatim with no parsing. A missing key yields null, which
			// a TextBox shows as empty text.
			hitsTextBox1.Text = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61593));
			hitsTextBox2.Text = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61545));
			hitsTextBox3.Text = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61613));
			hitsTextBox4.Text = iniParser.Value(PayloadLoader.GetString(61685), PayloadLoader.GetString(61617));
			// Called explicitly because setting Checked to the value it already has raises no
			// CheckedChanged event. Without this call, hitsPanel could keep a stale visibility.
			UpdateVisibility();
		}

		private void SaveButton_Click(object sender, EventArgs e)
		{
			// Convert.ToByte throws on blank or non-numeric text and on values outside 0..255; for
			// example, "300" overflows. Such a box is reported and the whole save stops, leaving
			// the file as it was. Threshold6 is read as Int32, not byte.
			try
			{
				// The literal arguments after parsedOptionCheckBox.Checked are fixed values. Some
				// of them are overwritten by the assignments that follow and by the MatchBuildings
				// step after the try block.
				settings = new Settings(Convert.ToByte(fieldScoreTextBox1.Text), Convert.ToByte(fieldScoreTextBox2.Text), Convert.ToByte(fieldScoreTextBox3.Text), Convert.ToByte(fieldScoreTextBox4.Text), Convert.ToByte(fieldScoreTextBox5.Text), Convert.ToByte(fieldScoreTextBox6.Text), fieldEnabledCheckBox1.Checked, fieldEnabledCheckBox2.Checked, fieldEnabledCheckBox3.Checked, fieldEnabledCheckBox4.Checked, fieldEnabledCheckBox5.Checked, fieldEnabledCheckBox6.Checked, Convert.ToByte(thresholdTextBox1.Text), Convert.ToByte(thresholdUpperTextBox1.Text), Convert.ToByte(thresholdTextBox2.Text), Convert.ToByte(thresholdTextBox3.Text), Convert.ToByte(thresholdTextBox4.Text), Convert.ToByte(thresholdTextBox5.Text), Convert.ToInt32(thresholdTextBox6.Text), parsedCheckBox.Checked, parsedOptionCheckBox.Checked, MatchBuildings.Exact, false, false, false, true, false, false, true, false, 2000);
				settings.Limit1 = Convert.ToInt32(limitTextBox1.Text);
				settings.Limit2 = Convert.ToInt32(limitTextBox2.Text);
				settings.Limit3 = Convert.ToInt32(limitTextBox3.Text);
				settings.Limit4 = Convert.ToInt32(limitTextBox4.Text);
				settings.MatchOption1 = matchOptionCheckBox1.Checked;
				settings.MatchOption2 = matchOptionCheckBox2.Checked;
				settings.MatchOption3 = matchOptionCheckBox3.Checked;
				settings.MatchOption4 = matchOptionCheckBox4.Checked;
				settings.MatchOption5 = matchOptionCheckBox5.Checked;
				settings.Limit6 = Convert.ToInt32(limitTextBox6.Text);
			}
			catch (Exception ex) when (ex is FormatException || ex is OverflowException)
			{
				MessageBox.Show(ex.Message);
				return;
			}
			// SelectedItem is null when nothing is selected, and then the Exact value passed to
			// the constructor stays.
			if (matchBuildingsComboBox.SelectedItem != null)
				settings.MatchBuildings = (MatchBuildings)matchBuildingsComboBox.SelectedItem;
			SaveSettings();
		}

		private void SaveSettings()
		{
			string text = System.IO.Path.Combine(settingsRoot, companyName, productName);
			// The XML file is written first, with FileMode.Create, which truncates an existing
			// file. Only after that is the INI written from the current control states.
			XmlSerializer xmlSerializer = new XmlSerializer(settings.GetType());
			FileStream stream = new FileStream(System.IO.Path.Combine(text, PayloadLoader.GetString(62258)), FileMode.Create);
			xmlSerializer.Serialize(stream, settings);
			stream.Close();
			string path = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(Application.ExecutablePath), PayloadLoader.GetString(62241));
			IniParser ini = new IniParser(path);
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62330), finderCheckBox5.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62338), finderCheckBox1.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62230), finderCheckBox2.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62210), finderCheckBox3.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62282), finderCheckBox4.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62200), finderCheckBox6.Checked.ToString().ToLower());
			// The production flag is written under both sections. LoadControls reads it back from
			// the section that holds the hit values.
			ini.WriteValue(PayloadLoader.GetString(62428), PayloadLoader.GetString(62423), productionCheckBox.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62423), productionCheckBox.Checked.ToString().ToLower());
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62116), productionOptionCheckBox.Checked.ToString().ToLower());
			// The hit text boxes are stored as typed, with no validation, unlike the numeric
			// fields that go through Convert.
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62089), hitsTextBox1.Text);
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62160), hitsTextBox2.Text);
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62156), hitsTextBox3.Text);
			ini.WriteValue(PayloadLoader.GetString(62372), PayloadLoader.GetString(62394), hitsTextBox4.Text);
			ini.Save();
			UpdateVisibility();
			// The delegate is copied to a local first, so an unsubscribe between the null check
			// and the call cannot leave a null to invoke.
			OnSaveButtonClick handler = SaveHandler;
			if (handler != null)
				handler();
		}

		private void ParsedCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			parsedExtraCheckBox.Visible = parsedCheckBox.Checked;
			parsedOptionCheckBox.Visible = parsedCheckBox.Checked;
		}

		private void MatchOption3_CheckedChanged(object sender, EventArgs e)
		{
			// Options 3 and 5 are kept opposite. Example: the user checks option 5, its handler
			// clears option 3, and option 3's handler then hides option 4 and sets option 5 to
			// true. Option 5 is already true, so no further event fires and the loop stops.
			matchOptionCheckBox4.Visible = matchOptionCheckBox3.Checked;
			matchOptionCheckBox5.Checked = !matchOptionCheckBox3.Checked;
		}

		private void MatchOption5_CheckedChanged(object sender, EventArgs e)
		{
			matchOptionCheckBox3.Checked = !matchOptionCheckBox5.Checked;
		}

		private void OptionChanged(object sender, EventArgs e)
		{
			UpdateVisibility();
		}

		private void UpdateVisibility()
		{
			bool visible;
			// The hit fields and the production option are shown only while productionCheckBox is
			// checked.
			hitsPanel.Visible = visible = productionCheckBox.Checked;
			productionOptionCheckBox.Visible = visible;
		}

		private void ResetButton_Click(object sender, EventArgs e)
		{
			// Resetting rewrites the XML with a fresh default Settings object and immediately
			// notifies SaveHandler subscribers.
			InitValues(true);
		}

		private void ProductionCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			UpdateVisibility();
		}

		private void SourceCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			// The source controls are not read or written by LoadControls or SaveSettings, so
			// their designer defaults apply every time the control is built.
			sourceOptionsPanel.Visible = sourceCheckBox.Checked;
		}

		/// <summary>
		/// components is only disposed when it was created. The child controls are released by
		/// base.Dispose through the Controls collection.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. hitsPanel sits inside finderPanel and sourceOptionsPanel inside
		/// sourcePanel, so hiding a parent panel also hides its nested controls. Checked states set
		/// here are designer defaults, and LoadControls overwrites them for every control it maps.
		/// </summary>
		private void InitializeComponent()
		{
			parsedPanel = new Panel();
			matchOptionCheckBox5 = new CheckBox();
			matchOptionCheckBox4 = new CheckBox();
			matchOptionCheckBox3 = new CheckBox();
			matchOptionCheckBox2 = new CheckBox();
			matchOptionCheckBox1 = new CheckBox();
			parsedExtraCheckBox = new CheckBox();
			parsedOptionCheckBox = new CheckBox();
			matchBuildingsComboBox = new ComboBox();
			matchBuildingsLabel = new Label();
			parsedCheckBox = new CheckBox();
			saveButton = new Button();
			limitTextBox2 = new TextBox();
			limitLabel2 = new Label();
			limitTextBox3 = new TextBox();
			limitLabel3 = new Label();
			limitTextBox4 = new TextBox();
			limitLabel4 = new Label();
			limitTextBox1 = new TextBox();
			limitLabel1 = new Label();
			limitLabel5 = new Label();
			limitTextBox5 = new TextBox();
			thresholdLabel6 = new Label();
			thresholdTextBox6 = new TextBox();
			thresholdLabel5 = new Label();
			thresholdTextBox5 = new TextBox();
			thresholdLabel4 = new Label();
			thresholdLabel3 = new Label();
			thresholdLabel2 = new Label();
			thresholdLabel1 = new Label();
			thresholdTextBox4 = new TextBox();
			thresholdTextBox3 = new TextBox();
			thresholdTextBox2 = new TextBox();
			thresholdTextBox1 = new TextBox();
			fieldEnabledCheckBox6 = new CheckBox();
			fieldEnabledCheckBox5 = new CheckBox();
			fieldEnabledCheckBox4 = new CheckBox();
			fieldEnabledCheckBox3 = new CheckBox();
			fieldEnabledCheckBox2 = new CheckBox();
			fieldEnabledCheckBox1 = new CheckBox();
			headerLabel = new Label();
			fieldLabel6 = new Label();
			fieldLabel5 = new Label();
			fieldScoreTextBox6 = new TextBox();
			fieldScoreTextBox5 = new TextBox();
			fieldLabel4 = new Label();
			fieldLabel3 = new Label();
			fieldLabel2 = new Label();
			fieldLabel1 = new Label();
			fieldScoreTextBox4 = new TextBox();
			fieldScoreTextBox3 = new TextBox();
			fieldScoreTextBox2 = new TextBox();
			fieldScoreTextBox1 = new TextBox();
			limitLabel6 = new Label();
			limitTextBox6 = new TextBox();
			finderCheckBox1 = new CheckBox();
			finderCheckBox2 = new CheckBox();
			finderCheckBox4 = new CheckBox();
			finderPanel = new Panel();
			hitsPanel = new Panel();
			hitsLabel3 = new Label();
			hitsTextBox4 = new TextBox();
			hitsTextBox3 = new TextBox();
			hitsTextBox2 = new TextBox();
			hitsTextBox1 = new TextBox();
			hitsLabel2 = new Label();
			hitsLabel1 = new Label();
			productionOptionCheckBox = new CheckBox();
			productionCheckBox = new CheckBox();
			finderCheckBox6 = new CheckBox();
			finderCheckBox5 = new CheckBox();
			finderCheckBox3 = new CheckBox();
			thresholdUpperTextBox1 = new TextBox();
			resetButton = new Button();
			sourcePanel = new Panel();
			sourceOptionsPanel = new Panel();
			sourceRadioButton1 = new RadioButton();
			sourceRadioButton2 = new RadioButton();
			sourceCheckBox = new CheckBox();
			parsedPanel.SuspendLayout();
			finderPanel.SuspendLayout();
			hitsPanel.SuspendLayout();
			sourcePanel.SuspendLayout();
			sourceOptionsPanel.SuspendLayout();
			SuspendLayout();
			parsedPanel.Controls.Add(matchOptionCheckBox5);
			parsedPanel.Controls.Add(matchOptionCheckBox4);
			parsedPanel.Controls.Add(matchOptionCheckBox3);
			parsedPanel.Controls.Add(matchOptionCheckBox2);
			parsedPanel.Controls.Add(matchOptionCheckBox1);
			parsedPanel.Controls.Add(parsedExtraCheckBox);
			parsedPanel.Controls.Add(parsedOptionCheckBox);
			parsedPanel.Controls.Add(matchBuildingsComboBox);
			parsedPanel.Controls.Add(matchBuildingsLabel);
			parsedPanel.Controls.Add(parsedCheckBox);
			parsedPanel.Location = new Point(10, 140);
			parsedPanel.Name = PayloadLoader.GetString(62107);
			parsedPanel.Size = new Size(345, 95);
			parsedPanel.TabIndex = 237;
			matchOptionCheckBox5.AutoSize = true;
			matchOptionCheckBox5.Location = new Point(190, 69);
			matchOptionCheckBox5.Name = PayloadLoader.GetString(62096);
			matchOptionCheckBox5.Size = new Size(121, 17);
			matchOptionCheckBox5.TabIndex = 199;
			matchOptionCheckBox5.Text = PayloadLoader.GetString(62053);
			matchOptionCheckBox5.UseMnemonic = false;
			matchOptionCheckBox5.UseVisualStyleBackColor = true;
			matchOptionCheckBox5.CheckedChanged += MatchOption5_CheckedChanged;
			matchOptionCheckBox4.AutoSize = true;
			matchOptionCheckBox4.Checked = true;
			matchOptionCheckBox4.CheckState = CheckState.Checked;
			matchOptionCheckBox4.Location = new Point(210, 52);
			matchOptionCheckBox4.Name = PayloadLoader.GetString(62068);
			matchOptionCheckBox4.Size = new Size(126, 17);
			matchOptionCheckBox4.TabIndex = 198;
			matchOptionCheckBox4.Text = PayloadLoader.GetString(62043);
			matchOptionCheckBox4.UseVisualStyleBackColor = true;
			matchOptionCheckBox3.AutoSize = true;
			matchOptionCheckBox3.Checked = true;
			matchOptionCheckBox3.CheckState = CheckState.Checked;
			matchOptionCheckBox3.Location = new Point(190, 35);
			matchOptionCheckBox3.Name = PayloadLoader.GetString(61999);
			matchOptionCheckBox3.Size = new Size(100, 17);
			matchOptionCheckBox3.TabIndex = 197;
			matchOptionCheckBox3.Text = PayloadLoader.GetString(62015);
			matchOptionCheckBox3.UseVisualStyleBackColor = true;
			matchOptionCheckBox3.CheckedChanged += MatchOption3_CheckedChanged;
			matchOptionCheckBox2.AutoSize = true;
			matchOptionCheckBox2.Location = new Point(190, 18);
			matchOptionCheckBox2.Name = PayloadLoader.GetString(61965);
			matchOptionCheckBox2.Size = new Size(127, 17);
			matchOptionCheckBox2.TabIndex = 196;
			matchOptionCheckBox2.Text = PayloadLoader.GetString(61969);
			matchOptionCheckBox2.UseVisualStyleBackColor = true;
			matchOptionCheckBox1.AutoSize = true;
			matchOptionCheckBox1.Location = new Point(190, 2);
			matchOptionCheckBox1.Name = PayloadLoader.GetString(62946);
			matchOptionCheckBox1.Size = new Size(117, 17);
			matchOptionCheckBox1.TabIndex = 195;
			matchOptionCheckBox1.Text = PayloadLoader.GetString(62967);
			matchOptionCheckBox1.UseVisualStyleBackColor = true;
			parsedExtraCheckBox.AutoSize = true;
			parsedExtraCheckBox.Location = new Point(18, 41);
			parsedExtraCheckBox.Name = PayloadLoader.GetString(62937);
			parsedExtraCheckBox.Size = new Size(131, 17);
			parsedExtraCheckBox.TabIndex = 194;
			parsedExtraCheckBox.Text = PayloadLoader.GetString(62881);
			parsedExtraCheckBox.UseVisualStyleBackColor = true;
			parsedOptionCheckBox.AutoSize = true;
			parsedOptionCheckBox.Checked = true;
			parsedOptionCheckBox.CheckState = CheckState.Checked;
			parsedOptionCheckBox.Location = new Point(18, 58);
			parsedOptionCheckBox.Name = PayloadLoader.GetString(62902);
			parsedOptionCheckBox.Size = new Size(125, 17);
			parsedOptionCheckBox.TabIndex = 193;
			parsedOptionCheckBox.Text = PayloadLoader.GetString(62877);
			parsedOptionCheckBox.UseVisualStyleBackColor = true;
			matchBuildingsComboBox.FormattingEnabled = true;
			matchBuildingsComboBox.Location = new Point(87, 0);
			matchBuildingsComboBox.Name = PayloadLoader.GetString(62819);
			matchBuildingsComboBox.Size = new Size(95, 21);
			matchBuildingsComboBox.TabIndex = 235;
			matchBuildingsLabel.AutoSize = true;
			matchBuildingsLabel.Location = new Point(4, 3);
			matchBuildingsLabel.Name = PayloadLoader.GetString(62834);
			matchBuildingsLabel.Size = new Size(77, 13);
			matchBuildingsLabel.TabIndex = 234;
			matchBuildingsLabel.Text = PayloadLoader.GetString(62794);
			parsedCheckBox.AutoSize = true;
			parsedCheckBox.Checked = true;
			parsedCheckBox.CheckState = CheckState.Checked;
			parsedCheckBox.Location = new Point(0, 24);
			parsedCheckBox.Name = PayloadLoader.GetString(62811);
			parsedCheckBox.Size = new Size(103, 17);
			parsedCheckBox.TabIndex = 192;
			parsedCheckBox.Text = PayloadLoader.GetString(62765);
			parsedCheckBox.UseVisualStyleBackColor = true;
			parsedCheckBox.CheckedChanged += ParsedCheckBox_CheckedChanged;
			saveButton.Location = new Point(637, 7);
			saveButton.Name = PayloadLoader.GetString(62781);
			saveButton.Size = new Size(75, 23);
			saveButton.TabIndex = 236;
			saveButton.Text = PayloadLoader.GetString(62733);
			saveButton.UseVisualStyleBackColor = true;
			saveButton.Click += SaveButton_Click;
			limitTextBox2.Location = new Point(485, 36);
			limitTextBox2.Name = PayloadLoader.GetString(62720);
			limitTextBox2.Size = new Size(65, 20);
			limitTextBox2.TabIndex = 233;
			limitTextBox2.Text = PayloadLoader.GetString(62751);
			limitLabel2.AutoSize = true;
			limitLabel2.Location = new Point(398, 42);
			limitLabel2.Name = PayloadLoader.GetString(62737);
			limitLabel2.Size = new Size(60, 13);
			limitLabel2.TabIndex = 232;
			limitLabel2.Text = PayloadLoader.GetString(62697);
			limitTextBox3.Location = new Point(485, 56);
			limitTextBox3.Name = PayloadLoader.GetString(62692);
			limitTextBox3.Size = new Size(65, 20);
			limitTextBox3.TabIndex = 231;
			limitTextBox3.Text = PayloadLoader.GetString(62751);
			limitLabel3.AutoSize = true;
			limitLabel3.Location = new Point(398, 62);
			limitLabel3.Name = PayloadLoader.GetString(62669);
			limitLabel3.Size = new Size(62, 13);
			limitLabel3.TabIndex = 230;
			limitLabel3.Text = PayloadLoader.GetString(62661);
			limitTextBox4.Location = new Point(485, 76);
			limitTextBox4.Name = PayloadLoader.GetString(62673);
			limitTextBox4.Size = new Size(65, 20);
			limitTextBox4.TabIndex = 229;
			limitTextBox4.Text = PayloadLoader.GetString(62751);
			limitLabel4.AutoSize = true;
			limitLabel4.Location = new Point(398, 82);
			limitLabel4.Name = PayloadLoader.GetString(62639);
			limitLabel4.Size = new Size(80, 13);
			limitLabel4.TabIndex = 228;
			limitLabel4.Text = PayloadLoader.GetString(62653);
			limitTextBox1.Location = new Point(485, 17);
			limitTextBox1.Name = PayloadLoader.GetString(62603);
			limitTextBox1.Size = new Size(65, 20);
			limitTextBox1.TabIndex = 227;
			limitTextBox1.Text = PayloadLoader.GetString(62751);
			limitLabel1.AutoSize = true;
			limitLabel1.Location = new Point(398, 21);
			limitLabel1.Name = PayloadLoader.GetString(62619);
			limitLabel1.Size = new Size(80, 13);
			limitLabel1.TabIndex = 226;
			limitLabel1.Text = PayloadLoader.GetString(62653);
			limitLabel5.AutoSize = true;
			limitLabel5.Location = new Point(398, 101);
			limitLabel5.Name = PayloadLoader.GetString(62611);
			limitLabel5.Size = new Size(55, 13);
			limitLabel5.TabIndex = 225;
			limitLabel5.Text = PayloadLoader.GetString(62571);
			limitTextBox5.Location = new Point(485, 96);
			limitTextBox5.Name = PayloadLoader.GetString(62565);
			limitTextBox5.Size = new Size(65, 20);
			limitTextBox5.TabIndex = 224;
			limitTextBox5.Text = PayloadLoader.GetString(62577);
			thresholdLabel6.AutoSize = true;
			thresholdLabel6.Location = new Point(205, 118);
			thresholdLabel6.Name = PayloadLoader.GetString(62580);
			thresholdLabel6.Size = new Size(54, 13);
			thresholdLabel6.TabIndex = 222;
			thresholdLabel6.Text = PayloadLoader.GetString(62532);
			thresholdTextBox6.Location = new Point(344, 116);
			thresholdTextBox6.Name = PayloadLoader.GetString(62558);
			thresholdTextBox6.Size = new Size(46, 20);
			thresholdTextBox6.TabIndex = 223;
			thresholdTextBox6.Text = PayloadLoader.GetString(62520);
			thresholdLabel5.AutoSize = true;
			thresholdLabel5.Location = new Point(205, 99);
			thresholdLabel5.Name = PayloadLoader.GetString(62525);
			thresholdLabel5.Size = new Size(112, 13);
			thresholdLabel5.TabIndex = 220;
			thresholdLabel5.Text = PayloadLoader.GetString(62514);
			thresholdTextBox5.Location = new Point(344, 96);
			thresholdTextBox5.Name = PayloadLoader.GetString(62488);
			thresholdTextBox5.Size = new Size(46, 20);
			thresholdTextBox5.TabIndex = 221;
			thresholdTextBox5.Text = PayloadLoader.GetString(63463);
			thresholdLabel4.AutoSize = true;
			thresholdLabel4.Location = new Point(205, 79);
			thresholdLabel4.Name = PayloadLoader.GetString(63481);
			thresholdLabel4.Size = new Size(134, 13);
			thresholdLabel4.TabIndex = 218;
			thresholdLabel4.Text = PayloadLoader.GetString(63486);
			thresholdLabel3.AutoSize = true;
			thresholdLabel3.Location = new Point(205, 59);
			thresholdLabel3.Name = PayloadLoader.GetString(63346);
			thresholdLabel3.Size = new Size(102, 13);
			thresholdLabel3.TabIndex = 216;
			thresholdLabel3.Text = PayloadLoader.GetString(63295);
			thresholdLabel2.AutoSize = true;
			thresholdLabel2.Location = new Point(205, 39);
			thresholdLabel2.Name = PayloadLoader.GetString(63251);
			thresholdLabel2.Size = new Size(103, 13);
			thresholdLabel2.TabIndex = 214;
			thresholdLabel2.Text = PayloadLoader.GetString(63211);
			thresholdLabel1.AutoSize = true;
			thresholdLabel1.Location = new Point(205, 20);
			thresholdLabel1.Name = PayloadLoader.GetString(63228);
			thresholdLabel1.Size = new Size(114, 13);
			thresholdLabel1.TabIndex = 212;
			thresholdLabel1.Text = PayloadLoader.GetString(63169);
			thresholdTextBox4.Location = new Point(344, 76);
			thresholdTextBox4.Name = PayloadLoader.GetString(63128);
			thresholdTextBox4.Size = new Size(46, 20);
			thresholdTextBox4.TabIndex = 219;
			thresholdTextBox4.Text = PayloadLoader.GetString(63039);
			thresholdTextBox3.Location = new Point(344, 56);
			thresholdTextBox3.Name = PayloadLoader.GetString(63971);
			thresholdTextBox3.Size = new Size(46, 20);
			thresholdTextBox3.TabIndex = 217;
			thresholdTextBox3.Text = PayloadLoader.GetString(63952);
			thresholdTextBox2.Location = new Point(344, 36);
			thresholdTextBox2.Name = PayloadLoader.GetString(63954);
			thresholdTextBox2.Size = new Size(46, 20);
			thresholdTextBox2.TabIndex = 215;
			thresholdTextBox2.Text = PayloadLoader.GetString(63910);
			thresholdTextBox1.Location = new Point(344, 17);
			thresholdTextBox1.Name = PayloadLoader.GetString(63881);
			thresholdTextBox1.Size = new Size(23, 20);
			thresholdTextBox1.TabIndex = 213;
			thresholdTextBox1.Text = PayloadLoader.GetString(63952);
			fieldEnabledCheckBox6.AutoSize = true;
			fieldEnabledCheckBox6.Checked = true;
			fieldEnabledCheckBox6.CheckState = CheckState.Checked;
			fieldEnabledCheckBox6.Location = new Point(189, 121);
			fieldEnabledCheckBox6.Name = PayloadLoader.GetString(63903);
			fieldEnabledCheckBox6.Size = new Size(15, 14);
			fieldEnabledCheckBox6.TabIndex = 193;
			fieldEnabledCheckBox6.UseVisualStyleBackColor = true;
			fieldEnabledCheckBox5.AutoSize = true;
			fieldEnabledCheckBox5.Checked = true;
			fieldEnabledCheckBox5.CheckState = CheckState.Checked;
			fieldEnabledCheckBox5.Location = new Point(189, 99);
			fieldEnabledCheckBox5.Name = PayloadLoader.GetString(63868);
			fieldEnabledCheckBox5.Size = new Size(15, 14);
			fieldEnabledCheckBox5.TabIndex = 209;
			fieldEnabledCheckBox5.UseVisualStyleBackColor = true;
			fieldEnabledCheckBox4.AutoSize = true;
			fieldEnabledCheckBox4.Checked = true;
			fieldEnabledCheckBox4.CheckState = CheckState.Checked;
			fieldEnabledCheckBox4.Location = new Point(189, 77);
			fieldEnabledCheckBox4.Name = PayloadLoader.GetString(63813);
			fieldEnabledCheckBox4.Size = new Size(15, 14);
			fieldEnabledCheckBox4.TabIndex = 206;
			fieldEnabledCheckBox4.UseVisualStyleBackColor = true;
			fieldEnabledCheckBox3.AutoSize = true;
			fieldEnabledCheckBox3.Location = new Point(189, 56);
			fieldEnabledCheckBox3.Name = PayloadLoader.GetString(63776);
			fieldEnabledCheckBox3.Size = new Size(15, 14);
			fieldEnabledCheckBox3.TabIndex = 203;
			fieldEnabledCheckBox3.UseVisualStyleBackColor = true;
			fieldEnabledCheckBox2.AutoSize = true;
			fieldEnabledCheckBox2.Location = new Point(189, 35);
			fieldEnabledCheckBox2.Name = PayloadLoader.GetString(63798);
			fieldEnabledCheckBox2.Size = new Size(15, 14);
			fieldEnabledCheckBox2.TabIndex = 200;
			fieldEnabledCheckBox2.UseVisualStyleBackColor = true;
			fieldEnabledCheckBox1.AutoSize = true;
			fieldEnabledCheckBox1.Checked = true;
			fieldEnabledCheckBox1.CheckState = CheckState.Checked;
			fieldEnabledCheckBox1.Location = new Point(189, 16);
			fieldEnabledCheckBox1.Name = PayloadLoader.GetString(63772);
			fieldEnabledCheckBox1.Size = new Size(15, 14);
			fieldEnabledCheckBox1.TabIndex = 197;
			fieldEnabledCheckBox1.UseVisualStyleBackColor = true;
			headerLabel.AutoSize = true;
			headerLabel.Font = new Font(PayloadLoader.GetString(63719), 6.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
			headerLabel.Location = new Point(163, 4);
			headerLabel.Name = PayloadLoader.GetString(63690);
			headerLabel.Size = new Size(62, 12);
			headerLabel.TabIndex = 194;
			headerLabel.Text = PayloadLoader.GetString(63709);
			fieldLabel6.AutoSize = true;
			fieldLabel6.Location = new Point(7, 120);
			fieldLabel6.Name = PayloadLoader.GetString(63651);
			fieldLabel6.Size = new Size(105, 13);
			fieldLabel6.TabIndex = 210;
			fieldLabel6.Text = PayloadLoader.GetString(64425);
			fieldLabel5.AutoSize = true;
			fieldLabel5.Location = new Point(7, 100);
			fieldLabel5.Name = PayloadLoader.GetString(64435);
			fieldLabel5.Size = new Size(101, 13);
			fieldLabel5.TabIndex = 207;
			fieldLabel5.Text = PayloadLoader.GetString(64408);
			fieldScoreTextBox6.Location = new Point(136, 116);
			fieldScoreTextBox6.Name = PayloadLoader.GetString(64369);
			fieldScoreTextBox6.Size = new Size(46, 20);
			fieldScoreTextBox6.TabIndex = 211;
			fieldScoreTextBox6.Text = PayloadLoader.GetString(64242);
			fieldScoreTextBox5.Location = new Point(136, 96);
			fieldScoreTextBox5.Name = PayloadLoader.GetString(64192);
			fieldScoreTextBox5.Size = new Size(46, 20);
			fieldScoreTextBox5.TabIndex = 208;
			fieldScoreTextBox5.Text = PayloadLoader.GetString(63910);
			fieldLabel4.AutoSize = true;
			fieldLabel4.Location = new Point(7, 79);
			fieldLabel4.Name = PayloadLoader.GetString(64165);
			fieldLabel4.Size = new Size(127, 13);
			fieldLabel4.TabIndex = 204;
			fieldLabel4.Text = PayloadLoader.GetString(64177);
			fieldLabel3.AutoSize = true;
			fieldLabel3.Location = new Point(7, 59);
			fieldLabel3.Name = PayloadLoader.GetString(64156);
			fieldLabel3.Size = new Size(95, 13);
			fieldLabel3.TabIndex = 201;
			fieldLabel3.Text = PayloadLoader.GetString(64107);
			fieldLabel2.AutoSize = true;
			fieldLabel2.Location = new Point(7, 39);
			fieldLabel2.Name = PayloadLoader.GetString(64114);
			fieldLabel2.Size = new Size(96, 13);
			fieldLabel2.TabIndex = 198;
			fieldLabel2.Text = PayloadLoader.GetString(64039);
			fieldLabel1.AutoSize = true;
			fieldLabel1.Location = new Point(7, 20);
			fieldLabel1.Name = PayloadLoader.GetString(64959);
			fieldLabel1.Size = new Size(113, 13);
			fieldLabel1.TabIndex = 195;
			fieldLabel1.Text = PayloadLoader.GetString(64910);
			fieldScoreTextBox4.Location = new Point(136, 76);
			fieldScoreTextBox4.Name = PayloadLoader.GetString(64914);
			fieldScoreTextBox4.Size = new Size(46, 20);
			fieldScoreTextBox4.TabIndex = 205;
			fieldScoreTextBox4.Text = PayloadLoader.GetString(63952);
			fieldScoreTextBox3.Location = new Point(136, 56);
			fieldScoreTextBox3.Name = PayloadLoader.GetString(64884);
			fieldScoreTextBox3.Size = new Size(46, 20);
			fieldScoreTextBox3.TabIndex = 202;
			fieldScoreTextBox3.Text = PayloadLoader.GetString(63463);
			fieldScoreTextBox2.Location = new Point(136, 36);
			fieldScoreTextBox2.Name = PayloadLoader.GetString(64787);
			fieldScoreTextBox2.Size = new Size(46, 20);
			fieldScoreTextBox2.TabIndex = 199;
			fieldScoreTextBox2.Text = PayloadLoader.GetString(64741);
			fieldScoreTextBox1.Location = new Point(136, 17);
			fieldScoreTextBox1.Name = PayloadLoader.GetString(64743);
			fieldScoreTextBox1.Size = new Size(46, 20);
			fieldScoreTextBox1.TabIndex = 196;
			fieldScoreTextBox1.Text = PayloadLoader.GetString(64714);
			limitLabel6.AutoSize = true;
			limitLabel6.Location = new Point(398, 120);
			limitLabel6.Name = PayloadLoader.GetString(64711);
			limitLabel6.Size = new Size(67, 13);
			limitLabel6.TabIndex = 239;
			limitLabel6.Text = PayloadLoader.GetString(64671);
			limitTextBox6.Location = new Point(485, 116);
			limitTextBox6.Name = PayloadLoader.GetString(64627);
			limitTextBox6.Size = new Size(65, 20);
			limitTextBox6.TabIndex = 238;
			limitTextBox6.Text = PayloadLoader.GetString(64559);
			finderCheckBox1.AutoSize = true;
			finderCheckBox1.Location = new Point(4, 93);
			finderCheckBox1.Name = PayloadLoader.GetString(64546);
			finderCheckBox1.Size = new Size(134, 17);
			finderCheckBox1.TabIndex = 244;
			finderCheckBox1.Text = PayloadLoader.GetString(64532);
			finderCheckBox1.UseVisualStyleBackColor = true;
			finderCheckBox2.AutoSize = true;
			finderCheckBox2.Location = new Point(4, 110);
			finderCheckBox2.Name = PayloadLoader.GetString(65532);
			finderCheckBox2.Size = new Size(134, 17);
			finderCheckBox2.TabIndex = 245;
			finderCheckBox2.Text = PayloadLoader.GetString(65475);
			finderCheckBox2.UseVisualStyleBackColor = true;
			finderCheckBox4.AutoSize = true;
			finderCheckBox4.Location = new Point(4, 145);
			finderCheckBox4.Name = PayloadLoader.GetString(65424);
			finderCheckBox4.Size = new Size(141, 17);
			finderCheckBox4.TabIndex = 247;
			finderCheckBox4.Text = PayloadLoader.GetString(65342);
			finderCheckBox4.UseVisualStyleBackColor = true;
			finderPanel.Controls.Add(hitsPanel);
			finderPanel.Controls.Add(productionOptionCheckBox);
			finderPanel.Controls.Add(productionCheckBox);
			finderPanel.Controls.Add(finderCheckBox6);
			finderPanel.Controls.Add(finderCheckBox5);
			finderPanel.Controls.Add(finderCheckBox3);
			finderPanel.Controls.Add(finderCheckBox4);
			finderPanel.Controls.Add(finderCheckBox2);
			finderPanel.Controls.Add(finderCheckBox1);
			finderPanel.Location = new Point(557, 35);
			finderPanel.Name = PayloadLoader.GetString(65296);
			finderPanel.Size = new Size(332, 200);
			finderPanel.TabIndex = 249;
			hitsPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			hitsPanel.Controls.Add(hitsLabel3);
			hitsPanel.Controls.Add(hitsTextBox4);
			hitsPanel.Controls.Add(hitsTextBox3);
			hitsPanel.Controls.Add(hitsTextBox2);
			hitsPanel.Controls.Add(hitsTextBox1);
			hitsPanel.Controls.Add(hitsLabel2);
			hitsPanel.Controls.Add(hitsLabel1);
			hitsPanel.Location = new Point(4, 20);
			hitsPanel.Name = PayloadLoader.GetString(65278);
			hitsPanel.Size = new Size(325, 68);
			hitsPanel.TabIndex = 252;
			hitsLabel3.AutoSize = true;
			hitsLabel3.Location = new Point(180, 4);
			hitsLabel3.Name = PayloadLoader.GetString(65150);
			hitsLabel3.Size = new Size(24, 13);
			hitsLabel3.TabIndex = 263;
			hitsLabel3.Text = PayloadLoader.GetString(57804);
			hitsTextBox4.Location = new Point(205, 21);
			hitsTextBox4.Name = PayloadLoader.GetString(57822);
			hitsTextBox4.Size = new Size(120, 20);
			hitsTextBox4.TabIndex = 261;
			hitsTextBox3.Location = new Point(205, 0);
			hitsTextBox3.Name = PayloadLoader.GetString(57752);
			hitsTextBox3.Size = new Size(120, 20);
			hitsTextBox3.TabIndex = 260;
			hitsTextBox2.Location = new Point(62, 21);
			hitsTextBox2.Name = PayloadLoader.GetString(57715);
			hitsTextBox2.Size = new Size(116, 20);
			hitsTextBox2.TabIndex = 256;
			hitsTextBox1.Location = new Point(62, 0);
			hitsTextBox1.Name = PayloadLoader.GetString(57656);
			hitsTextBox1.Size = new Size(116, 20);
			hitsTextBox1.TabIndex = 254;
			hitsLabel2.AutoSize = true;
			hitsLabel2.Location = new Point(4, 24);
			hitsLabel2.Name = PayloadLoader.GetString(57496);
			hitsLabel2.Size = new Size(47, 13);
			hitsLabel2.TabIndex = 257;
			hitsLabel2.Text = PayloadLoader.GetString(57364);
			hitsLabel1.AutoSize = true;
			hitsLabel1.Location = new Point(4, 3);
			hitsLabel1.Name = PayloadLoader.GetString(58343);
			hitsLabel1.Size = new Size(57, 13);
			hitsLabel1.TabIndex = 255;
			hitsLabel1.Text = PayloadLoader.GetString(58367);
			productionOptionCheckBox.AutoSize = true;
			productionOptionCheckBox.Location = new Point(124, 3);
			productionOptionCheckBox.Name = PayloadLoader.GetString(58247);
			productionOptionCheckBox.Size = new Size(62, 17);
			productionOptionCheckBox.TabIndex = 253;
			productionOptionCheckBox.Text = PayloadLoader.GetString(58062);
			productionOptionCheckBox.UseVisualStyleBackColor = true;
			productionCheckBox.AutoSize = true;
			productionCheckBox.Location = new Point(4, 3);
			productionCheckBox.Name = PayloadLoader.GetString(58054);
			productionCheckBox.Size = new Size(120, 17);
			productionCheckBox.TabIndex = 252;
			productionCheckBox.Text = PayloadLoader.GetString(58066);
			productionCheckBox.UseVisualStyleBackColor = true;
			productionCheckBox.CheckedChanged += ProductionCheckBox_CheckedChanged;
			finderCheckBox6.AutoSize = true;
			finderCheckBox6.Location = new Point(4, 179);
			finderCheckBox6.Name = PayloadLoader.GetString(58044);
			finderCheckBox6.Size = new Size(137, 17);
			finderCheckBox6.TabIndex = 251;
			finderCheckBox6.Text = PayloadLoader.GetString(57944);
			finderCheckBox6.UseVisualStyleBackColor = true;
			finderCheckBox5.AutoSize = true;
			finderCheckBox5.Location = new Point(4, 162);
			finderCheckBox5.Name = PayloadLoader.GetString(58873);
			finderCheckBox5.Size = new Size(114, 17);
			finderCheckBox5.TabIndex = 250;
			finderCheckBox5.Text = PayloadLoader.GetString(58671);
			finderCheckBox5.UseVisualStyleBackColor = true;
			finderCheckBox3.AutoSize = true;
			finderCheckBox3.Location = new Point(4, 127);
			finderCheckBox3.Name = PayloadLoader.GetString(58603);
			finderCheckBox3.Size = new Size(152, 17);
			finderCheckBox3.TabIndex = 249;
			finderCheckBox3.Text = PayloadLoader.GetString(58612);
			finderCheckBox3.UseVisualStyleBackColor = true;
			thresholdUpperTextBox1.Location = new Point(367, 17);
			thresholdUpperTextBox1.Name = PayloadLoader.GetString(58591);
			thresholdUpperTextBox1.Size = new Size(23, 20);
			thresholdUpperTextBox1.TabIndex = 250;
			thresholdUpperTextBox1.Text = PayloadLoader.GetString(63039);
			resetButton.Location = new Point(561, 7);
			resetButton.Name = PayloadLoader.GetString(58555);
			resetButton.Size = new Size(75, 23);
			resetButton.TabIndex = 251;
			resetButton.Text = PayloadLoader.GetString(58402);
			resetButton.UseVisualStyleBackColor = true;
			resetButton.Click += ResetButton_Click;
			sourcePanel.Controls.Add(sourceOptionsPanel);
			sourcePanel.Controls.Add(sourceCheckBox);
			sourcePanel.Location = new Point(352, 140);
			sourcePanel.Name = PayloadLoader.GetString(58430);
			sourcePanel.Size = new Size(198, 95);
			sourcePanel.TabIndex = 252;
			sourceOptionsPanel.Controls.Add(sourceRadioButton1);
			sourceOptionsPanel.Controls.Add(sourceRadioButton2);
			sourceOptionsPanel.Location = new Point(15, 18);
			sourceOptionsPanel.Name = PayloadLoader.GetString(58372);
			sourceOptionsPanel.Size = new Size(183, 50);
			sourceOptionsPanel.TabIndex = 1;
			sourceRadioButton1.AutoSize = true;
			sourceRadioButton1.Location = new Point(4, 25);
			sourceRadioButton1.Name = PayloadLoader.GetString(59336);
			sourceRadioButton1.Size = new Size(78, 17);
			sourceRadioButton1.TabIndex = 1;
			sourceRadioButton1.Text = PayloadLoader.GetString(59248);
			sourceRadioButton1.UseVisualStyleBackColor = true;
			sourceRadioButton2.AutoSize = true;
			sourceRadioButton2.Checked = true;
			sourceRadioButton2.Location = new Point(4, 7);
			sourceRadioButton2.Name = PayloadLoader.GetString(59213);
			sourceRadioButton2.Size = new Size(141, 17);
			sourceRadioButton2.TabIndex = 0;
			sourceRadioButton2.TabStop = true;
			sourceRadioButton2.Text = PayloadLoader.GetString(59172);
			sourceRadioButton2.UseVisualStyleBackColor = true;
			sourceCheckBox.AutoSize = true;
			sourceCheckBox.Checked = true;
			sourceCheckBox.CheckState = CheckState.Checked;
			sourceCheckBox.Location = new Point(4, 2);
			sourceCheckBox.Name = PayloadLoader.GetString(59165);
			sourceCheckBox.Size = new Size(81, 17);
			sourceCheckBox.TabIndex = 0;
			sourceCheckBox.Text = PayloadLoader.GetString(59047);
			sourceCheckBox.UseVisualStyleBackColor = true;
			sourceCheckBox.CheckedChanged += SourceCheckBox_CheckedChanged;
			AutoScaleDimensions = new SizeF(6f, 13f);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(sourcePanel);
			Controls.Add(resetButton);
			Controls.Add(thresholdUpperTextBox1);
			Controls.Add(finderPanel);
			Controls.Add(limitLabel6);
			Controls.Add(limitTextBox6);
			Controls.Add(parsedPanel);
			Controls.Add(saveButton);
			Controls.Add(limitTextBox2);
			Controls.Add(limitLabel2);
			Controls.Add(limitTextBox3);
			Controls.Add(limitLabel3);
			Controls.Add(limitTextBox4);
			Controls.Add(limitLabel4);
			Controls.Add(limitTextBox1);
			Controls.Add(limitLabel1);
			Controls.Add(limitLabel5);
			Controls.Add(limitTextBox5);
			Controls.Add(thresholdLabel6);
			Controls.Add(thresholdTextBox6);
			Controls.Add(thresholdLabel5);
			Controls.Add(thresholdTextBox5);
			Controls.Add(thresholdLabel4);
			Controls.Add(thresholdLabel3);
			Controls.Add(thresholdLabel2);
			Controls.Add(thresholdLabel1);
			Controls.Add(thresholdTextBox4);
			Controls.Add(thresholdTextBox3);
			Controls.Add(thresholdTextBox2);
			Controls.Add(thresholdTextBox1);
			Controls.Add(fieldEnabledCheckBox6);
			Controls.Add(fieldEnabledCheckBox5);
			Controls.Add(fieldEnabledCheckBox4);
			Controls.Add(fieldEnabledCheckBox3);
			Controls.Add(fieldEnabledCheckBox2);
			Controls.Add(fieldEnabledCheckBox1);
			Controls.Add(headerLabel);
			Controls.Add(fieldLabel6);
			Controls.Add(fieldLabel5);
			Controls.Add(fieldScoreTextBox6);
			Controls.Add(fieldScoreTextBox5);
			Controls.Add(fieldLabel4);
			Controls.Add(fieldLabel3);
			Controls.Add(fieldLabel2);
			Controls.Add(fieldLabel1);
			Controls.Add(fieldScoreTextBox4);
			Controls.Add(fieldScoreTextBox3);
			Controls.Add(fieldScoreTextBox2);
			Controls.Add(fieldScoreTextBox1);
			Name = PayloadLoader.GetString(59902);
			Size = new Size(892, 242);
			parsedPanel.ResumeLayout(false);
			parsedPanel.PerformLayout();
			finderPanel.ResumeLayout(false);
			finderPanel.PerformLayout();
			hitsPanel.ResumeLayout(false);
			hitsPanel.PerformLayout();
			sourcePanel.ResumeLayout(false);
			sourcePanel.PerformLayout();
			sourceOptionsPanel.ResumeLayout(false);
			sourceOptionsPanel.PerformLayout();
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// Takes no arguments, so subscribers must call GetSettings to read what was just saved.
		/// </summary>
		public delegate void OnSaveButtonClick();
	}
}
