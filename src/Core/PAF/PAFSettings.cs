/*
 * Edits a Settings object of numeric thresholds and option flags and stores it in two places: an
 * XML serialization under the local application data folder, in company and product subfolders,
 * and flag and path entries in an INI file beside the executable. The host calls InitValues first.
 * It loads or rebuilds the XML, then SettingsToForm copies Settings and the INI entries into the
 * controls. The Save button runs FormToSettings, which parses the controls into a new Settings and
 * passes to WriteINIFile, which writes both stores and raises SaveHandler. CheckedChanged handlers
 * keep dependent controls enabled or mutually exclusive.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using SydaVan.Core.File;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF
{
  public class PAFSettings : UserControl
  {
    /// <summary>
    /// Signature of the notification WriteINIFile raises after both stores are written; it carries
    /// no arguments, so subscribers read the new values through GetSettings.
    /// </summary>
    public delegate void OnSaveButtonClick();

    /// <summary>
    /// Raised on every write, not only on Save: InitValues also writes, and so raises it, on first
    /// run, on a forced reset and after a failed load.
    /// </summary>
    public event OnSaveButtonClick SaveHandler;

    /// <summary>
    /// This field and the next two are set only by InitValues, and WriteINIFile rebuilds the XML
    /// folder from them, so a save before InitValues passes null to Path.Combine and throws.
    /// </summary>
    private string localAppDataDir;

    private string productName;

    private string companyName;

    /// <summary>
    /// The instance the controls are copied from and into; loading, resetting and saving each
    /// assign a new object rather than changing this one.
    /// </summary>
    private Settings settings;

    /// <summary>
    /// Returns the field itself, so a reference obtained earlier goes stale after the next load,
    /// reset or save replaces it.
    /// </summary>
    public Settings GetSettings() => settings;

    /// <summary>
    /// Only replaces the field; the controls are not refreshed until SettingsToForm runs, and
    /// InitValues' load path uses this instance's runtime type to build its serializer.
    /// </summary>
    public void SetSettings(Settings settings)
    {
      this.settings = settings;
    }

    /// <summary>
    /// The combo box exists only after InitializeComponent; binding it to the enum values here lets
    /// SettingsToForm select a stored MatchBuildings value.
    /// </summary>
    public PAFSettings()
    {
      InitializeComponent();
      compareBuildingsComboBox.DataSource = Enum.GetValues(typeof(MatchBuildings));
    }

    /// <summary>
    /// Must run before the first save, since it sets the folder fields. With overideFile true the
    /// stored file is not read; the form is filled only at the end, after WriteINIFile has already
    /// copied the current check boxes into the INI.
    /// </summary>
    public void InitValues(bool overideFile = false)
    {
      localAppDataDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      productName = Application.ProductName;
      companyName = Application.CompanyName;
      var pafDir = Path.Combine(localAppDataDir, companyName, productName);

      // CreateDirectory makes any missing parent folders too, so company and product folders come
      // into being in one call.
      if (!Directory.Exists(pafDir))
        Directory.CreateDirectory(pafDir);

      var path = Path.Combine(pafDir, StringTable.Lookup(17037));
      // The file is rebuilt from defaults when it is absent or when the caller forces a reset;
      // either way a fresh XML file and INI entries are written. On a first run the form is
      // filled before that, so the INI keeps the values it already holds.
      if (!System.IO.File.Exists(path) || overideFile)
      {
        settings = new Settings(true);
        if (!overideFile)
          SettingsToForm();
        WriteINIFile();
      }
      else
      {
        FileStream fileStream = null;
        try
        {
          try
          {
            XmlSerializer xmlSerializer = null;
            try
            {
              // If building the serializer fails, this catch swallows the error and xmlSerializer
              // stays null; the Deserialize call then throws, which sends control to the outer
              // catch and the reset path.
              xmlSerializer = new XmlSerializer(settings.GetType());
            }
            catch
            {
            }

            fileStream = System.IO.File.Open(path, FileMode.Open);
            // Any read or format failure, such as a truncated file or XML that does not match the
            // Settings type, lands in the catch below.
            settings = (Settings) xmlSerializer.Deserialize(fileStream);
          }
          catch (Exception)
          {
            if (System.IO.File.Exists(path))
            {
              // The handle opened above is released first; on Windows, deleting a file that is
              // still open fails, and that exception would escape this catch.
              if (fileStream != null)
              {
                fileStream.Close();
                fileStream = null;
              }

              // The unreadable file is removed and replaced by defaults, with the form filled
              // first so the INI write keeps the flag values it already holds.
              System.IO.File.Delete(path);
            }

            settings = new Settings(true);
            SettingsToForm();
            WriteINIFile();
          }
        }
        finally
        {
          // Closes the stream on the success path; the catch path has already nulled it, so it is
          // never closed twice.
          if (fileStream != null)
          {
            fileStream.Close();
            fileStream = null;
          }
        }
      }

      // Runs on every path, so the controls always end up showing the settings that were loaded or
      // rebuilt; on the first-run and failed-load paths this is a second fill.
      SettingsToForm();
    }

    /// <summary>
    /// Copies every Settings property into its control, then reads the output-file flags and paths
    /// from the INI beside the executable.
    /// </summary>
    private void SettingsToForm()
    {
      threshold1TextBox.Text = settings.Threshold1.ToString();
      threshold2TextBox.Text = settings.Threshold2.ToString();
      threshold3TextBox.Text = settings.Threshold3.ToString();
      threshold4TextBox.Text = settings.Threshold4.ToString();
      threshold5TextBox.Text = settings.Threshold5.ToString();
      threshold6TextBox.Text = settings.Threshold6.ToString();
      threshold1CheckBox.Checked = settings.Threshold1Enabled;
      threshold2CheckBox.Checked = settings.Threshold2Enabled;
      threshold3CheckBox.Checked = settings.Threshold3Enabled;
      threshold4CheckBox.Checked = settings.Threshold4Enabled;
      threshold5CheckBox.Checked = settings.Threshold5Enabled;
      threshold6CheckBox.Checked = settings.Threshold6Enabled;
      noMoveMinTextBox.Text = settings.CarrierRouteNoMoveMin.ToString();
      segment9ScoreTextBox.Text = settings.Segment9Score.ToString();
      limitedMajorMinTextBox.Text = settings.CarrierRouteLimitedMajorMin.ToString();
      limitedMinorMinTextBox.Text = settings.CarrierRouteLimitedMinorMin.ToString();
      limitedLowMajorMinTextBox.Text = settings.CarrierRouteLimitedLowMajorMin.ToString();
      eSeriaMinTextBox.Text = settings.ESeriaMin.ToString();
      offsetSegmentOneTextBox.Text = settings.OffsetSegmentOne.ToString();
      useSqlDbCheckBox.Checked = settings.UseSQLDB;
      autoWriteSqlDbCheckBox.Checked = settings.AutoWriteSQLDB;
      iterationMinorTextBox.Text = settings.iteration_minor.ToString();
      iterationCreatedTextBox.Text = settings.iteration_created.ToString();
      iterationMajorTextBox.Text = settings.iteration_major.ToString();
      iterationNumberTextBox.Text = settings.iteration_number.ToString();
      compareBuildingsComboBox.SelectedItem = settings.CompareBuildings;
      option1CheckBox.Checked = settings.Option1;
      option2CheckBox.Checked = settings.Option2;
      // Assigning option3 and option5 fires their handlers whenever the state changes, and those
      // force the two boxes opposite, so the stored Option5 decides both. Example: Option3 true,
      // Option5 true: checking option5 makes its handler uncheck option3, ending with option3
      // false and option5 true.
      option3CheckBox.Checked = settings.Option3;
      option4CheckBox.Checked = settings.Option4;
      option5CheckBox.Checked = settings.Option5;
      altERODMinMultTextBox.Text = settings.AltERODMinMult.ToString();

      var iniParser = new IniParser(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.Lookup(17048)));
      // Each flag is checked only when its upper-cased INI value equals the same looked-up string;
      // WriteINIFile stores bool.ToString().ToUpper(), that is TRUE or FALSE. A missing key reads
      // as "" here, so these five stay unchecked.
      timeStampCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(17080)) ?? "").ToUpper() == StringTable.Lookup(16983);
      auxiliaryFileCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(17010)) ?? "").ToUpper() == StringTable.Lookup(16983);
      exactAuxiliaryFileCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(16915)) ?? "").ToUpper() == StringTable.Lookup(16983);
      lowerCaseCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(16941)) ?? "").ToUpper() == StringTable.Lookup(16983);
      logicalHouseNumberCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(17345)) ?? "").ToUpper() == StringTable.Lookup(16983);
      // These three differ: a missing key falls back to the compared string itself, so on an INI
      // without them, split file, control file and new control file come up checked.
      splitFileCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17065), StringTable.Lookup(17376)) ?? StringTable.Lookup(16983)).ToUpper() == StringTable.Lookup(16983);
      controlFileCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17289)) ?? StringTable.Lookup(16983)).ToUpper() == StringTable.Lookup(16983);
      controlNewFileCheckBox.Checked = (iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17317)) ?? StringTable.Lookup(16983)).ToUpper() == StringTable.Lookup(16983);
      controlPathTextBox.Text = iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17226));
      controlNameTextBox.Text = iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17251));
      auxiliaryPathTextBox.Text = iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17340));
      auxiliaryNameTextBox.Text = iniParser.GetSetting(StringTable.Lookup(17284), StringTable.Lookup(17156));
      // Called explicitly because setting controlFileCheckBox.Checked above fires its handler only
      // when the value actually changes.
      UpdateControlFileState();
    }

    /// <summary>
    /// Save button handler. The six thresholds and the five minimum fields go through
    /// Convert.ToByte, so each must be a whole number from 0 to 255: "300" raises OverflowException
    /// and "12.5" or "" raise FormatException. The other numeric boxes use Convert.ToInt32.
    /// </summary>
    private void FormToSettings(object sender, EventArgs e)
    {
      // A blank box, or one that is not a number or is out of range, is reported and the save
      // stops, leaving the files as they were.
      try
      {
        // All arguments are parsed before the constructor runs, so a bad box in this call leaves
        // the previous object in place. Everything after the two SQL flags is passed as fixed
        // values; the properties assigned below then take their values from the form.
        settings = new Settings(Convert.ToByte(threshold1TextBox.Text), Convert.ToByte(threshold2TextBox.Text), Convert.ToByte(threshold3TextBox.Text), Convert.ToByte(threshold4TextBox.Text), Convert.ToByte(threshold5TextBox.Text), Convert.ToByte(threshold6TextBox.Text), threshold1CheckBox.Checked, threshold2CheckBox.Checked, threshold3CheckBox.Checked, threshold4CheckBox.Checked, threshold5CheckBox.Checked, threshold6CheckBox.Checked, Convert.ToByte(noMoveMinTextBox.Text), Convert.ToByte(segment9ScoreTextBox.Text), Convert.ToByte(limitedMajorMinTextBox.Text), Convert.ToByte(limitedMinorMinTextBox.Text), Convert.ToByte(limitedLowMajorMinTextBox.Text), Convert.ToByte(eSeriaMinTextBox.Text), Convert.ToInt32(offsetSegmentOneTextBox.Text), useSqlDbCheckBox.Checked, autoWriteSqlDbCheckBox.Checked, MatchBuildings.Exact, false, false, false, true, false, false, true, false, 2000);
        settings.iteration_minor = Convert.ToInt32(iterationMinorTextBox.Text);
        settings.iteration_created = Convert.ToInt32(iterationCreatedTextBox.Text);
        settings.iteration_major = Convert.ToInt32(iterationMajorTextBox.Text);
        settings.iteration_number = Convert.ToInt32(iterationNumberTextBox.Text);
        settings.Option1 = option1CheckBox.Checked;
        settings.Option2 = option2CheckBox.Checked;
        settings.Option3 = option3CheckBox.Checked;
        settings.Option4 = option4CheckBox.Checked;
        settings.Option5 = option5CheckBox.Checked;
        settings.AltERODMinMult = Convert.ToInt32(altERODMinMultTextBox.Text);
      }
      catch (Exception ex) when (ex is FormatException || ex is OverflowException)
      {
        MessageBox.Show(ex.Message);
        return;
      }
      // With no selection, the CompareBuildings value given to the constructor is kept.
      if (compareBuildingsComboBox.SelectedItem != null)
        settings.CompareBuildings = (MatchBuildings) compareBuildingsComboBox.SelectedItem;
      WriteINIFile();
    }

    /// <summary>
    /// Writes the XML first, then the INI keys, then refreshes the control-file panel and raises
    /// SaveHandler last, so subscribers see both stores already written.
    /// </summary>
    private void WriteINIFile()
    {
      var pafDir = Path.Combine(localAppDataDir, companyName, productName);
      XmlSerializer serializer = new XmlSerializer(settings.GetType());
      // FileMode.Create replaces any existing file of that name with the new serialization.
      var stream = System.IO.File.Open(Path.Combine(pafDir, StringTable.Lookup(18147)), FileMode.Create);
      serializer.Serialize(stream, settings);
      stream.Close();
      var iniParser = new IniParser(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, StringTable.Lookup(18100)));
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(17883), timeStampCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(17913), auxiliaryFileCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(18062), exactAuxiliaryFileCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(17690), lowerCaseCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(18072), logicalHouseNumberCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(17852), splitFileCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17861), StringTable.Lookup(17809), controlFileCheckBox.Checked.ToString().ToUpper());
      // The control-file flag is written under both sections: once beside the other output flags
      // and once beside the control and auxiliary paths.
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(17809), controlFileCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(18163), controlNewFileCheckBox.Checked.ToString().ToUpper());
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(18131), controlPathTextBox.Text);
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(17824), controlNameTextBox.Text);
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(17725), auxiliaryPathTextBox.Text);
      iniParser.AddSetting(StringTable.Lookup(17803), StringTable.Lookup(17736), auxiliaryNameTextBox.Text);
      iniParser.SaveSettings();
      UpdateControlFileState();
      var onSaveButtonClick = SaveHandler;
      onSaveButtonClick?.Invoke();
    }

    /// <summary>
    /// Only the Enabled state follows useSqlDbCheckBox; FormToSettings still reads
    /// autoWriteSqlDbCheckBox.Checked while it is disabled.
    /// </summary>
    private void useSqlDbCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      sqlDbOptionCheckBox.Enabled = useSqlDbCheckBox.Checked;
      autoWriteSqlDbCheckBox.Enabled = useSqlDbCheckBox.Checked;
    }

    /// <summary>
    /// Together with option5's handler this keeps option3 and option5 opposite, and option4 is
    /// editable only while option3 is checked. The mutual calls stop because CheckedChanged fires
    /// only on a real change.
    /// </summary>
    private void option3CheckBox_CheckedChanged(object sender, EventArgs e)
    {
      option4CheckBox.Enabled = option3CheckBox.Checked;
      option5CheckBox.Checked = !option3CheckBox.Checked;
    }

    private void option5CheckBox_CheckedChanged(object sender, EventArgs e)
    {
      option3CheckBox.Checked = !option5CheckBox.Checked;
    }

    /// <summary>
    /// Shared by SettingsToForm, WriteINIFile and the control-file check box handler, so the panel
    /// tracks the box however its state was set.
    /// </summary>
    private void UpdateControlFileState()
    {
      var enabled = controlFileCheckBox.Checked;
      controlFilePanel.Enabled = enabled;
      controlNewFileCheckBox.Enabled = enabled;
    }

    /// <summary>
    /// Rebuilds the XML from defaults and raises SaveHandler without a Save click; the INI flags
    /// keep the states currently shown.
    /// </summary>
    private void defaultsButton_Click(object sender, EventArgs e)
    {
      InitValues(true);
    }

    private void controlFileCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      UpdateControlFileState();
    }

    private void extraOptionsCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      extraChoicePanel.Enabled = extraOptionsCheckBox.Checked;
    }

    /// <summary>
    /// disposing is false on a finalizer call, and then the components container is left alone.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      var num = disposing ? 1 : 0;
      if (num != 0 && components != null)
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the controls, sets their initial check states and wires the Click and CheckedChanged
    /// handlers; InitValues later overwrites those initial states through SettingsToForm.
    /// </summary>
    private void InitializeComponent()
    {
      optionsPanel = new Panel();
      option5CheckBox = new CheckBox();
      option4CheckBox = new CheckBox();
      option3CheckBox = new CheckBox();
      option2CheckBox = new CheckBox();
      option1CheckBox = new CheckBox();
      sqlDbOptionCheckBox = new CheckBox();
      autoWriteSqlDbCheckBox = new CheckBox();
      compareBuildingsComboBox = new ComboBox();
      compareBuildingsLabel = new Label();
      useSqlDbCheckBox = new CheckBox();
      saveButton = new Button();
      iterationCreatedTextBox = new TextBox();
      iterationCreatedLabel = new Label();
      iterationMajorTextBox = new TextBox();
      iterationMajorLabel = new Label();
      iterationNumberTextBox = new TextBox();
      iterationNumberLabel = new Label();
      iterationMinorTextBox = new TextBox();
      iterationMinorLabel = new Label();
      spareLabel = new Label();
      spareTextBox = new TextBox();
      offsetSegmentOneLabel = new Label();
      offsetSegmentOneTextBox = new TextBox();
      eSeriaMinLabel = new Label();
      eSeriaMinTextBox = new TextBox();
      limitedLowMajorMinLabel = new Label();
      limitedMinorMinLabel = new Label();
      limitedMajorMinLabel = new Label();
      noMoveMinLabel = new Label();
      limitedLowMajorMinTextBox = new TextBox();
      limitedMinorMinTextBox = new TextBox();
      limitedMajorMinTextBox = new TextBox();
      noMoveMinTextBox = new TextBox();
      threshold6CheckBox = new CheckBox();
      threshold5CheckBox = new CheckBox();
      threshold4CheckBox = new CheckBox();
      threshold3CheckBox = new CheckBox();
      threshold2CheckBox = new CheckBox();
      threshold1CheckBox = new CheckBox();
      thresholdHeaderLabel = new Label();
      threshold6Label = new Label();
      threshold5Label = new Label();
      threshold6TextBox = new TextBox();
      threshold5TextBox = new TextBox();
      threshold4Label = new Label();
      threshold3Label = new Label();
      threshold2Label = new Label();
      threshold1Label = new Label();
      threshold4TextBox = new TextBox();
      threshold3TextBox = new TextBox();
      threshold2TextBox = new TextBox();
      threshold1TextBox = new TextBox();
      altERODMinMultLabel = new Label();
      altERODMinMultTextBox = new TextBox();
      auxiliaryFileCheckBox = new CheckBox();
      exactAuxiliaryFileCheckBox = new CheckBox();
      logicalHouseNumberCheckBox = new CheckBox();
      outputFilesPanel = new Panel();
      controlFilePanel = new Panel();
      auxiliaryLabel = new Label();
      auxiliaryNameTextBox = new TextBox();
      auxiliaryPathTextBox = new TextBox();
      controlNameTextBox = new TextBox();
      controlPathTextBox = new TextBox();
      controlNameLabel = new Label();
      controlPathLabel = new Label();
      controlNewFileCheckBox = new CheckBox();
      controlFileCheckBox = new CheckBox();
      splitFileCheckBox = new CheckBox();
      timeStampCheckBox = new CheckBox();
      lowerCaseCheckBox = new CheckBox();
      segment9ScoreTextBox = new TextBox();
      defaultsButton = new Button();
      extraOptionsPanel = new Panel();
      extraChoicePanel = new Panel();
      secondChoiceRadioButton = new RadioButton();
      firstChoiceRadioButton = new RadioButton();
      extraOptionsCheckBox = new CheckBox();
      optionsPanel.SuspendLayout();
      outputFilesPanel.SuspendLayout();
      controlFilePanel.SuspendLayout();
      extraOptionsPanel.SuspendLayout();
      extraChoicePanel.SuspendLayout();
      SuspendLayout();
      optionsPanel.Controls.Add(option5CheckBox);
      optionsPanel.Controls.Add(option4CheckBox);
      optionsPanel.Controls.Add(option3CheckBox);
      optionsPanel.Controls.Add(option2CheckBox);
      optionsPanel.Controls.Add(option1CheckBox);
      optionsPanel.Controls.Add(sqlDbOptionCheckBox);
      optionsPanel.Controls.Add(autoWriteSqlDbCheckBox);
      optionsPanel.Controls.Add(compareBuildingsComboBox);
      optionsPanel.Controls.Add(compareBuildingsLabel);
      optionsPanel.Controls.Add(useSqlDbCheckBox);
      optionsPanel.Location = new Point(10, 140);
      optionsPanel.Name = StringTable.Lookup(22753);
      optionsPanel.Size = new Size(345, 95);
      optionsPanel.TabIndex = 237;
      option5CheckBox.AutoSize = true;
      option5CheckBox.Location = new Point(190, 69);
      option5CheckBox.Name = StringTable.Lookup(22696);
      option5CheckBox.Size = new Size(121, 17);
      option5CheckBox.TabIndex = 199;
      option5CheckBox.Text = StringTable.Lookup(22536);
      option5CheckBox.UseMnemonic = false;
      option5CheckBox.UseVisualStyleBackColor = true;
      option5CheckBox.CheckedChanged += new EventHandler(option5CheckBox_CheckedChanged);
      option4CheckBox.AutoSize = true;
      option4CheckBox.Checked = true;
      option4CheckBox.CheckState = CheckState.Checked;
      option4CheckBox.Location = new Point(210, 52);
      option4CheckBox.Name = StringTable.Lookup(22562);
      option4CheckBox.Size = new Size(126, 17);
      option4CheckBox.TabIndex = 198;
      option4CheckBox.Text = StringTable.Lookup(22591);
      option4CheckBox.UseVisualStyleBackColor = true;
      option3CheckBox.AutoSize = true;
      option3CheckBox.Checked = true;
      option3CheckBox.CheckState = CheckState.Checked;
      option3CheckBox.Location = new Point(190, 35);
      option3CheckBox.Name = StringTable.Lookup(22987);
      option3CheckBox.Size = new Size(100, 17);
      option3CheckBox.TabIndex = 197;
      option3CheckBox.Text = StringTable.Lookup(23003);
      option3CheckBox.UseVisualStyleBackColor = true;
      option3CheckBox.CheckedChanged += new EventHandler(option3CheckBox_CheckedChanged);
      option2CheckBox.AutoSize = true;
      option2CheckBox.Location = new Point(190, 18);
      option2CheckBox.Name = StringTable.Lookup(23017);
      option2CheckBox.Size = new Size(127, 17);
      option2CheckBox.TabIndex = 196;
      option2CheckBox.Text = StringTable.Lookup(22917);
      option2CheckBox.UseVisualStyleBackColor = true;
      option1CheckBox.AutoSize = true;
      option1CheckBox.Location = new Point(190, 2);
      option1CheckBox.Name = StringTable.Lookup(22928);
      option1CheckBox.Size = new Size(117, 17);
      option1CheckBox.TabIndex = 195;
      option1CheckBox.Text = StringTable.Lookup(22947);
      option1CheckBox.UseVisualStyleBackColor = true;
      sqlDbOptionCheckBox.AutoSize = true;
      sqlDbOptionCheckBox.Location = new Point(18, 41);
      sqlDbOptionCheckBox.Name = StringTable.Lookup(22973);
      sqlDbOptionCheckBox.Size = new Size(131, 17);
      sqlDbOptionCheckBox.TabIndex = 194;
      sqlDbOptionCheckBox.Text = StringTable.Lookup(22869);
      sqlDbOptionCheckBox.UseVisualStyleBackColor = true;
      autoWriteSqlDbCheckBox.AutoSize = true;
      autoWriteSqlDbCheckBox.Checked = true;
      autoWriteSqlDbCheckBox.CheckState = CheckState.Checked;
      autoWriteSqlDbCheckBox.Location = new Point(18, 58);
      autoWriteSqlDbCheckBox.Name = StringTable.Lookup(22894);
      autoWriteSqlDbCheckBox.Size = new Size(125, 17);
      autoWriteSqlDbCheckBox.TabIndex = 193;
      autoWriteSqlDbCheckBox.Text = StringTable.Lookup(22907);
      autoWriteSqlDbCheckBox.UseVisualStyleBackColor = true;
      compareBuildingsComboBox.FormattingEnabled = true;
      compareBuildingsComboBox.Location = new Point(87, 0);
      compareBuildingsComboBox.Name = StringTable.Lookup(22807);
      compareBuildingsComboBox.Size = new Size(95, 21);
      compareBuildingsComboBox.TabIndex = 235;
      compareBuildingsLabel.AutoSize = true;
      compareBuildingsLabel.Location = new Point(4, 3);
      compareBuildingsLabel.Name = StringTable.Lookup(22816);
      compareBuildingsLabel.Size = new Size(77, 13);
      compareBuildingsLabel.TabIndex = 234;
      compareBuildingsLabel.Text = StringTable.Lookup(22824);
      useSqlDbCheckBox.AutoSize = true;
      useSqlDbCheckBox.Checked = true;
      useSqlDbCheckBox.CheckState = CheckState.Checked;
      useSqlDbCheckBox.Location = new Point(0, 24);
      useSqlDbCheckBox.Name = StringTable.Lookup(22847);
      useSqlDbCheckBox.Size = new Size(103, 17);
      useSqlDbCheckBox.TabIndex = 192;
      useSqlDbCheckBox.Text = StringTable.Lookup(23241);
      useSqlDbCheckBox.UseVisualStyleBackColor = true;
      useSqlDbCheckBox.CheckedChanged += new EventHandler(useSqlDbCheckBox_CheckedChanged);
      saveButton.Location = new Point(637, 7);
      saveButton.Name = StringTable.Lookup(23257);
      saveButton.Size = new Size(75, 23);
      saveButton.TabIndex = 236;
      saveButton.Text = StringTable.Lookup(23282);
      saveButton.UseVisualStyleBackColor = true;
      saveButton.Click += new EventHandler(FormToSettings);
      iterationCreatedTextBox.Location = new Point(485, 36);
      iterationCreatedTextBox.Name = StringTable.Lookup(23189);
      iterationCreatedTextBox.Size = new Size(65, 20);
      iterationCreatedTextBox.TabIndex = 233;
      iterationCreatedTextBox.Text = StringTable.Lookup(23194);
      iterationCreatedLabel.AutoSize = true;
      iterationCreatedLabel.Location = new Point(398, 42);
      iterationCreatedLabel.Name = StringTable.Lookup(23204);
      iterationCreatedLabel.Size = new Size(60, 13);
      iterationCreatedLabel.TabIndex = 232;
      iterationCreatedLabel.Text = StringTable.Lookup(23212);
      iterationMajorTextBox.Location = new Point(485, 56);
      iterationMajorTextBox.Name = StringTable.Lookup(23223);
      iterationMajorTextBox.Size = new Size(65, 20);
      iterationMajorTextBox.TabIndex = 231;
      iterationMajorTextBox.Text = StringTable.Lookup(23194);
      iterationMajorLabel.AutoSize = true;
      iterationMajorLabel.Location = new Point(398, 62);
      iterationMajorLabel.Name = StringTable.Lookup(23227);
      iterationMajorLabel.Size = new Size(62, 13);
      iterationMajorLabel.TabIndex = 230;
      iterationMajorLabel.Text = StringTable.Lookup(23132);
      iterationNumberTextBox.Location = new Point(485, 76);
      iterationNumberTextBox.Name = StringTable.Lookup(23443);
      iterationNumberTextBox.Size = new Size(65, 20);
      iterationNumberTextBox.TabIndex = 229;
      iterationNumberTextBox.Text = StringTable.Lookup(23194);
      iterationNumberLabel.AutoSize = true;
      iterationNumberLabel.Location = new Point(398, 82);
      iterationNumberLabel.Name = StringTable.Lookup(23457);
      iterationNumberLabel.Size = new Size(80, 13);
      iterationNumberLabel.TabIndex = 228;
      iterationNumberLabel.Text = StringTable.Lookup(23386);
      iterationMinorTextBox.Location = new Point(485, 17);
      iterationMinorTextBox.Name = StringTable.Lookup(23400);
      iterationMinorTextBox.Size = new Size(65, 20);
      iterationMinorTextBox.TabIndex = 227;
      iterationMinorTextBox.Text = StringTable.Lookup(23194);
      iterationMinorLabel.AutoSize = true;
      iterationMinorLabel.Location = new Point(398, 21);
      iterationMinorLabel.Name = StringTable.Lookup(23416);
      iterationMinorLabel.Size = new Size(80, 13);
      iterationMinorLabel.TabIndex = 226;
      iterationMinorLabel.Text = StringTable.Lookup(23386);
      spareLabel.AutoSize = true;
      spareLabel.Location = new Point(398, 101);
      spareLabel.Name = StringTable.Lookup(23296);
      spareLabel.Size = new Size(55, 13);
      spareLabel.TabIndex = 225;
      spareLabel.Text = StringTable.Lookup(23304);
      spareTextBox.Location = new Point(485, 96);
      spareTextBox.Name = StringTable.Lookup(23314);
      spareTextBox.Size = new Size(65, 20);
      spareTextBox.TabIndex = 224;
      spareTextBox.Text = StringTable.Lookup(23334);
      offsetSegmentOneLabel.AutoSize = true;
      offsetSegmentOneLabel.Location = new Point(205, 118);
      offsetSegmentOneLabel.Name = StringTable.Lookup(23341);
      offsetSegmentOneLabel.Size = new Size(54, 13);
      offsetSegmentOneLabel.TabIndex = 222;
      offsetSegmentOneLabel.Text = StringTable.Lookup(23348);
      offsetSegmentOneTextBox.Location = new Point(344, 116);
      offsetSegmentOneTextBox.Name = StringTable.Lookup(23747);
      offsetSegmentOneTextBox.Size = new Size(46, 20);
      offsetSegmentOneTextBox.TabIndex = 223;
      offsetSegmentOneTextBox.Text = StringTable.Lookup(23683);
      eSeriaMinLabel.AutoSize = true;
      eSeriaMinLabel.Location = new Point(205, 99);
      eSeriaMinLabel.Name = StringTable.Lookup(23694);
      eSeriaMinLabel.Size = new Size(112, 13);
      eSeriaMinLabel.TabIndex = 220;
      eSeriaMinLabel.Text = StringTable.Lookup(23701);
      eSeriaMinTextBox.Location = new Point(344, 96);
      eSeriaMinTextBox.Name = StringTable.Lookup(23715);
      eSeriaMinTextBox.Size = new Size(46, 20);
      eSeriaMinTextBox.TabIndex = 221;
      eSeriaMinTextBox.Text = StringTable.Lookup(23616);
      limitedLowMajorMinLabel.AutoSize = true;
      limitedLowMajorMinLabel.Location = new Point(205, 79);
      limitedLowMajorMinLabel.Name = StringTable.Lookup(23618);
      limitedLowMajorMinLabel.Size = new Size(134, 13);
      limitedLowMajorMinLabel.TabIndex = 218;
      limitedLowMajorMinLabel.Text = StringTable.Lookup(23625);
      limitedMinorMinLabel.AutoSize = true;
      limitedMinorMinLabel.Location = new Point(205, 59);
      limitedMinorMinLabel.Name = StringTable.Lookup(23651);
      limitedMinorMinLabel.Size = new Size(102, 13);
      limitedMinorMinLabel.TabIndex = 216;
      limitedMinorMinLabel.Text = StringTable.Lookup(23582);
      limitedMajorMinLabel.AutoSize = true;
      limitedMajorMinLabel.Location = new Point(205, 39);
      limitedMajorMinLabel.Name = StringTable.Lookup(23592);
      limitedMajorMinLabel.Size = new Size(103, 13);
      limitedMajorMinLabel.TabIndex = 214;
      limitedMajorMinLabel.Text = StringTable.Lookup(23828);
      noMoveMinLabel.AutoSize = true;
      noMoveMinLabel.Location = new Point(205, 20);
      noMoveMinLabel.Name = StringTable.Lookup(23847);
      noMoveMinLabel.Size = new Size(114, 13);
      noMoveMinLabel.TabIndex = 212;
      noMoveMinLabel.Text = StringTable.Lookup(23850);
      limitedLowMajorMinTextBox.Location = new Point(344, 76);
      limitedLowMajorMinTextBox.Name = StringTable.Lookup(24258);
      limitedLowMajorMinTextBox.Size = new Size(46, 20);
      limitedLowMajorMinTextBox.TabIndex = 219;
      limitedLowMajorMinTextBox.Text = StringTable.Lookup(24301);
      limitedMinorMinTextBox.Location = new Point(344, 56);
      limitedMinorMinTextBox.Name = StringTable.Lookup(24316);
      limitedMinorMinTextBox.Size = new Size(46, 20);
      limitedMinorMinTextBox.TabIndex = 217;
      limitedMinorMinTextBox.Text = StringTable.Lookup(24128);
      limitedMajorMinTextBox.Location = new Point(344, 36);
      limitedMajorMinTextBox.Name = StringTable.Lookup(24159);
      limitedMajorMinTextBox.Size = new Size(46, 20);
      limitedMajorMinTextBox.TabIndex = 215;
      limitedMajorMinTextBox.Text = StringTable.Lookup(24171);
      noMoveMinTextBox.Location = new Point(344, 17);
      noMoveMinTextBox.Name = StringTable.Lookup(24181);
      noMoveMinTextBox.Size = new Size(23, 20);
      noMoveMinTextBox.TabIndex = 213;
      noMoveMinTextBox.Text = StringTable.Lookup(24128);
      threshold6CheckBox.AutoSize = true;
      threshold6CheckBox.Checked = true;
      threshold6CheckBox.CheckState = CheckState.Checked;
      threshold6CheckBox.Location = new Point(189, 121);
      threshold6CheckBox.Name = StringTable.Lookup(24088);
      threshold6CheckBox.Size = new Size(15, 14);
      threshold6CheckBox.TabIndex = 193;
      threshold6CheckBox.UseVisualStyleBackColor = true;
      threshold5CheckBox.AutoSize = true;
      threshold5CheckBox.Checked = true;
      threshold5CheckBox.CheckState = CheckState.Checked;
      threshold5CheckBox.Location = new Point(189, 99);
      threshold5CheckBox.Name = StringTable.Lookup(24127);
      threshold5CheckBox.Size = new Size(15, 14);
      threshold5CheckBox.TabIndex = 209;
      threshold5CheckBox.UseVisualStyleBackColor = true;
      threshold4CheckBox.AutoSize = true;
      threshold4CheckBox.Checked = true;
      threshold4CheckBox.CheckState = CheckState.Checked;
      threshold4CheckBox.Location = new Point(189, 77);
      threshold4CheckBox.Name = StringTable.Lookup(24562);
      threshold4CheckBox.Size = new Size(15, 14);
      threshold4CheckBox.TabIndex = 206;
      threshold4CheckBox.UseVisualStyleBackColor = true;
      threshold3CheckBox.AutoSize = true;
      threshold3CheckBox.Location = new Point(189, 56);
      threshold3CheckBox.Name = StringTable.Lookup(24482);
      threshold3CheckBox.Size = new Size(15, 14);
      threshold3CheckBox.TabIndex = 203;
      threshold3CheckBox.UseVisualStyleBackColor = true;
      threshold2CheckBox.AutoSize = true;
      threshold2CheckBox.Location = new Point(189, 35);
      threshold2CheckBox.Name = StringTable.Lookup(24394);
      threshold2CheckBox.Size = new Size(15, 14);
      threshold2CheckBox.TabIndex = 200;
      threshold2CheckBox.UseVisualStyleBackColor = true;
      threshold1CheckBox.AutoSize = true;
      threshold1CheckBox.Checked = true;
      threshold1CheckBox.CheckState = CheckState.Checked;
      threshold1CheckBox.Location = new Point(189, 16);
      threshold1CheckBox.Name = StringTable.Lookup(24433);
      threshold1CheckBox.Size = new Size(15, 14);
      threshold1CheckBox.TabIndex = 197;
      threshold1CheckBox.UseVisualStyleBackColor = true;
      thresholdHeaderLabel.AutoSize = true;
      thresholdHeaderLabel.Font = new Font(StringTable.Lookup(20486), 6.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
      thresholdHeaderLabel.Location = new Point(163, 4);
      thresholdHeaderLabel.Name = StringTable.Lookup(20523);
      thresholdHeaderLabel.Size = new Size(62, 12);
      thresholdHeaderLabel.TabIndex = 194;
      thresholdHeaderLabel.Text = StringTable.Lookup(20944);
      threshold6Label.AutoSize = true;
      threshold6Label.Location = new Point(7, 120);
      threshold6Label.Name = StringTable.Lookup(20982);
      threshold6Label.Size = new Size(105, 13);
      threshold6Label.TabIndex = 210;
      threshold6Label.Text = StringTable.Lookup(20884);
      threshold5Label.AutoSize = true;
      threshold5Label.Location = new Point(7, 100);
      threshold5Label.Name = StringTable.Lookup(20906);
      threshold5Label.Size = new Size(101, 13);
      threshold5Label.TabIndex = 207;
      threshold5Label.Text = StringTable.Lookup(21223);
      threshold6TextBox.Location = new Point(136, 116);
      threshold6TextBox.Name = StringTable.Lookup(21233);
      threshold6TextBox.Size = new Size(46, 20);
      threshold6TextBox.TabIndex = 211;
      threshold6TextBox.Text = StringTable.Lookup(21142);
      threshold5TextBox.Location = new Point(136, 96);
      threshold5TextBox.Name = StringTable.Lookup(21136);
      threshold5TextBox.Size = new Size(46, 20);
      threshold5TextBox.TabIndex = 208;
      threshold5TextBox.Text = StringTable.Lookup(24171);
      threshold4Label.AutoSize = true;
      threshold4Label.Location = new Point(7, 79);
      threshold4Label.Name = StringTable.Lookup(21092);
      threshold4Label.Size = new Size(127, 13);
      threshold4Label.TabIndex = 204;
      threshold4Label.Text = StringTable.Lookup(21036);
      threshold3Label.AutoSize = true;
      threshold3Label.Location = new Point(7, 59);
      threshold3Label.Name = StringTable.Lookup(21446);
      threshold3Label.Size = new Size(95, 13);
      threshold3Label.TabIndex = 201;
      threshold3Label.Text = StringTable.Lookup(21450);
      threshold2Label.AutoSize = true;
      threshold2Label.Location = new Point(7, 39);
      threshold2Label.Name = StringTable.Lookup(21466);
      threshold2Label.Size = new Size(96, 13);
      threshold2Label.TabIndex = 198;
      threshold2Label.Text = StringTable.Lookup(21485);
      threshold1Label.AutoSize = true;
      threshold1Label.Location = new Point(7, 20);
      threshold1Label.Name = StringTable.Lookup(21407);
      threshold1Label.Size = new Size(113, 13);
      threshold1Label.TabIndex = 195;
      threshold1Label.Text = StringTable.Lookup(21414);
      threshold4TextBox.Location = new Point(136, 76);
      threshold4TextBox.Name = StringTable.Lookup(21426);
      threshold4TextBox.Size = new Size(46, 20);
      threshold4TextBox.TabIndex = 205;
      threshold4TextBox.Text = StringTable.Lookup(24128);
      threshold3TextBox.Location = new Point(136, 56);
      threshold3TextBox.Name = StringTable.Lookup(3625);
      threshold3TextBox.Size = new Size(46, 20);
      threshold3TextBox.TabIndex = 202;
      threshold3TextBox.Text = StringTable.Lookup(23616);
      threshold2TextBox.Location = new Point(136, 36);
      threshold2TextBox.Name = StringTable.Lookup(4094);
      threshold2TextBox.Size = new Size(46, 20);
      threshold2TextBox.TabIndex = 199;
      threshold2TextBox.Text = StringTable.Lookup(3976);
      threshold1TextBox.Location = new Point(136, 17);
      threshold1TextBox.Name = StringTable.Lookup(4006);
      threshold1TextBox.Size = new Size(46, 20);
      threshold1TextBox.TabIndex = 196;
      threshold1TextBox.Text = StringTable.Lookup(3844);
      altERODMinMultLabel.AutoSize = true;
      altERODMinMultLabel.Location = new Point(398, 120);
      altERODMinMultLabel.Name = StringTable.Lookup(1657);
      altERODMinMultLabel.Size = new Size(67, 13);
      altERODMinMultLabel.TabIndex = 239;
      altERODMinMultLabel.Text = StringTable.Lookup(1537);
      altERODMinMultTextBox.Location = new Point(485, 116);
      altERODMinMultTextBox.Name = StringTable.Lookup(1567);
      altERODMinMultTextBox.Size = new Size(65, 20);
      altERODMinMultTextBox.TabIndex = 238;
      altERODMinMultTextBox.Text = StringTable.Lookup(1594);
      auxiliaryFileCheckBox.AutoSize = true;
      auxiliaryFileCheckBox.Location = new Point(4, 93);
      auxiliaryFileCheckBox.Name = StringTable.Lookup(2021);
      auxiliaryFileCheckBox.Size = new Size(134, 17);
      auxiliaryFileCheckBox.TabIndex = 244;
      auxiliaryFileCheckBox.Text = StringTable.Lookup(1962);
      auxiliaryFileCheckBox.UseVisualStyleBackColor = true;
      exactAuxiliaryFileCheckBox.AutoSize = true;
      exactAuxiliaryFileCheckBox.Location = new Point(4, 110);
      exactAuxiliaryFileCheckBox.Name = StringTable.Lookup(1856);
      exactAuxiliaryFileCheckBox.Size = new Size(134, 17);
      exactAuxiliaryFileCheckBox.TabIndex = 245;
      exactAuxiliaryFileCheckBox.Text = StringTable.Lookup(1885);
      exactAuxiliaryFileCheckBox.UseVisualStyleBackColor = true;
      logicalHouseNumberCheckBox.AutoSize = true;
      logicalHouseNumberCheckBox.Location = new Point(4, 145);
      logicalHouseNumberCheckBox.Name = StringTable.Lookup(1899);
      logicalHouseNumberCheckBox.Size = new Size(141, 17);
      logicalHouseNumberCheckBox.TabIndex = 247;
      logicalHouseNumberCheckBox.Text = StringTable.Lookup(1839);
      logicalHouseNumberCheckBox.UseVisualStyleBackColor = true;
      outputFilesPanel.Controls.Add(controlFilePanel);
      outputFilesPanel.Controls.Add(controlNewFileCheckBox);
      outputFilesPanel.Controls.Add(controlFileCheckBox);
      outputFilesPanel.Controls.Add(splitFileCheckBox);
      outputFilesPanel.Controls.Add(timeStampCheckBox);
      outputFilesPanel.Controls.Add(lowerCaseCheckBox);
      outputFilesPanel.Controls.Add(logicalHouseNumberCheckBox);
      outputFilesPanel.Controls.Add(exactAuxiliaryFileCheckBox);
      outputFilesPanel.Controls.Add(auxiliaryFileCheckBox);
      outputFilesPanel.Location = new Point(557, 35);
      outputFilesPanel.Name = StringTable.Lookup(1851);
      outputFilesPanel.Size = new Size(332, 200);
      outputFilesPanel.TabIndex = 249;
      controlFilePanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
      controlFilePanel.Controls.Add(auxiliaryLabel);
      controlFilePanel.Controls.Add(auxiliaryNameTextBox);
      controlFilePanel.Controls.Add(auxiliaryPathTextBox);
      controlFilePanel.Controls.Add(controlNameTextBox);
      controlFilePanel.Controls.Add(controlPathTextBox);
      controlFilePanel.Controls.Add(controlNameLabel);
      controlFilePanel.Controls.Add(controlPathLabel);
      controlFilePanel.Location = new Point(4, 20);
      controlFilePanel.Name = StringTable.Lookup(6273);
      controlFilePanel.Size = new Size(325, 68);
      controlFilePanel.TabIndex = 252;
      auxiliaryLabel.AutoSize = true;
      auxiliaryLabel.Location = new Point(180, 4);
      auxiliaryLabel.Name = StringTable.Lookup(6282);
      auxiliaryLabel.Size = new Size(24, 13);
      auxiliaryLabel.TabIndex = 263;
      auxiliaryLabel.Text = StringTable.Lookup(6290);
      auxiliaryNameTextBox.Location = new Point(205, 21);
      auxiliaryNameTextBox.Name = StringTable.Lookup(6236);
      auxiliaryNameTextBox.Size = new Size(120, 20);
      auxiliaryNameTextBox.TabIndex = 261;
      auxiliaryPathTextBox.Location = new Point(205, 0);
      auxiliaryPathTextBox.Name = StringTable.Lookup(6587);
      auxiliaryPathTextBox.Size = new Size(120, 20);
      auxiliaryPathTextBox.TabIndex = 260;
      controlNameTextBox.Location = new Point(62, 21);
      controlNameTextBox.Name = StringTable.Lookup(6492);
      controlNameTextBox.Size = new Size(116, 20);
      controlNameTextBox.TabIndex = 256;
      controlPathTextBox.Location = new Point(62, 0);
      controlPathTextBox.Name = StringTable.Lookup(6412);
      controlPathTextBox.Size = new Size(116, 20);
      controlPathTextBox.TabIndex = 254;
      controlNameLabel.AutoSize = true;
      controlNameLabel.Location = new Point(4, 24);
      controlNameLabel.Name = StringTable.Lookup(6451);
      controlNameLabel.Size = new Size(47, 13);
      controlNameLabel.TabIndex = 257;
      controlNameLabel.Text = StringTable.Lookup(6796);
      controlPathLabel.AutoSize = true;
      controlPathLabel.Location = new Point(4, 3);
      controlPathLabel.Name = StringTable.Lookup(6804);
      controlPathLabel.Size = new Size(57, 13);
      controlPathLabel.TabIndex = 255;
      controlPathLabel.Text = StringTable.Lookup(6812);
      controlNewFileCheckBox.AutoSize = true;
      controlNewFileCheckBox.Location = new Point(124, 3);
      controlNewFileCheckBox.Name = StringTable.Lookup(6823);
      controlNewFileCheckBox.Size = new Size(62, 17);
      controlNewFileCheckBox.TabIndex = 253;
      controlNewFileCheckBox.Text = StringTable.Lookup(6832);
      controlNewFileCheckBox.UseVisualStyleBackColor = true;
      controlFileCheckBox.AutoSize = true;
      controlFileCheckBox.Location = new Point(4, 3);
      controlFileCheckBox.Name = StringTable.Lookup(6737);
      controlFileCheckBox.Size = new Size(120, 17);
      controlFileCheckBox.TabIndex = 252;
      controlFileCheckBox.Text = StringTable.Lookup(6668);
      controlFileCheckBox.UseVisualStyleBackColor = true;
      controlFileCheckBox.CheckedChanged += new EventHandler(controlFileCheckBox_CheckedChanged);
      splitFileCheckBox.AutoSize = true;
      splitFileCheckBox.Location = new Point(4, 179);
      splitFileCheckBox.Name = StringTable.Lookup(6707);
      splitFileCheckBox.Size = new Size(137, 17);
      splitFileCheckBox.TabIndex = 251;
      splitFileCheckBox.Text = StringTable.Lookup(7115);
      splitFileCheckBox.UseVisualStyleBackColor = true;
      timeStampCheckBox.AutoSize = true;
      timeStampCheckBox.Location = new Point(4, 162);
      timeStampCheckBox.Name = StringTable.Lookup(7074);
      timeStampCheckBox.Size = new Size(114, 17);
      timeStampCheckBox.TabIndex = 250;
      timeStampCheckBox.Text = StringTable.Lookup(7101);
      timeStampCheckBox.UseVisualStyleBackColor = true;
      lowerCaseCheckBox.AutoSize = true;
      lowerCaseCheckBox.Location = new Point(4, 127);
      lowerCaseCheckBox.Name = StringTable.Lookup(6972);
      lowerCaseCheckBox.Size = new Size(152, 17);
      lowerCaseCheckBox.TabIndex = 249;
      lowerCaseCheckBox.Text = StringTable.Lookup(7397);
      lowerCaseCheckBox.UseVisualStyleBackColor = true;
      segment9ScoreTextBox.Location = new Point(367, 17);
      segment9ScoreTextBox.Name = StringTable.Lookup(7304);
      segment9ScoreTextBox.Size = new Size(23, 20);
      segment9ScoreTextBox.TabIndex = 250;
      segment9ScoreTextBox.Text = StringTable.Lookup(24301);
      defaultsButton.Location = new Point(561, 7);
      defaultsButton.Name = StringTable.Lookup(7351);
      defaultsButton.Size = new Size(75, 23);
      defaultsButton.TabIndex = 251;
      defaultsButton.Text = StringTable.Lookup(7270);
      defaultsButton.UseVisualStyleBackColor = true;
      defaultsButton.Click += new EventHandler(defaultsButton_Click);
      extraOptionsPanel.Controls.Add(extraChoicePanel);
      extraOptionsPanel.Controls.Add(extraOptionsCheckBox);
      extraOptionsPanel.Location = new Point(352, 140);
      extraOptionsPanel.Name = StringTable.Lookup(7633);
      extraOptionsPanel.Size = new Size(198, 95);
      extraOptionsPanel.TabIndex = 252;
      extraChoicePanel.Controls.Add(secondChoiceRadioButton);
      extraChoicePanel.Controls.Add(firstChoiceRadioButton);
      extraChoicePanel.Location = new Point(15, 18);
      extraChoicePanel.Name = StringTable.Lookup(7666);
      extraChoicePanel.Size = new Size(183, 50);
      extraChoicePanel.TabIndex = 1;
      secondChoiceRadioButton.AutoSize = true;
      secondChoiceRadioButton.Location = new Point(4, 25);
      secondChoiceRadioButton.Name = StringTable.Lookup(7570);
      secondChoiceRadioButton.Size = new Size(78, 17);
      secondChoiceRadioButton.TabIndex = 1;
      secondChoiceRadioButton.Text = StringTable.Lookup(7508);
      secondChoiceRadioButton.UseVisualStyleBackColor = true;
      firstChoiceRadioButton.AutoSize = true;
      firstChoiceRadioButton.Checked = true;
      firstChoiceRadioButton.Location = new Point(4, 7);
      firstChoiceRadioButton.Name = StringTable.Lookup(7855);
      firstChoiceRadioButton.Size = new Size(141, 17);
      firstChoiceRadioButton.TabIndex = 0;
      firstChoiceRadioButton.TabStop = true;
      firstChoiceRadioButton.Text = StringTable.Lookup(7766);
      firstChoiceRadioButton.UseVisualStyleBackColor = true;
      extraOptionsCheckBox.AutoSize = true;
      extraOptionsCheckBox.Checked = true;
      extraOptionsCheckBox.CheckState = CheckState.Checked;
      extraOptionsCheckBox.Location = new Point(4, 2);
      extraOptionsCheckBox.Name = StringTable.Lookup(5490);
      extraOptionsCheckBox.Size = new Size(81, 17);
      extraOptionsCheckBox.TabIndex = 0;
      extraOptionsCheckBox.Text = StringTable.Lookup(5782);
      extraOptionsCheckBox.UseVisualStyleBackColor = true;
      extraOptionsCheckBox.CheckedChanged += new EventHandler(extraOptionsCheckBox_CheckedChanged);
      AutoScaleDimensions = new SizeF(6f, 13f);
      AutoScaleMode = AutoScaleMode.Font;
      Controls.Add(extraOptionsPanel);
      Controls.Add(defaultsButton);
      Controls.Add(segment9ScoreTextBox);
      Controls.Add(outputFilesPanel);
      Controls.Add(altERODMinMultLabel);
      Controls.Add(altERODMinMultTextBox);
      Controls.Add(optionsPanel);
      Controls.Add(saveButton);
      Controls.Add(iterationCreatedTextBox);
      Controls.Add(iterationCreatedLabel);
      Controls.Add(iterationMajorTextBox);
      Controls.Add(iterationMajorLabel);
      Controls.Add(iterationNumberTextBox);
      Controls.Add(iterationNumberLabel);
      Controls.Add(iterationMinorTextBox);
      Controls.Add(iterationMinorLabel);
      Controls.Add(spareLabel);
      Controls.Add(spareTextBox);
      Controls.Add(offsetSegmentOneLabel);
      Controls.Add(offsetSegmentOneTextBox);
      Controls.Add(eSeriaMinLabel);
      Controls.Add(eSeriaMinTextBox);
      Controls.Add(limitedLowMajorMinLabel);
      Controls.Add(limitedMinorMinLabel);
      Controls.Add(limitedMajorMinLabel);
      Controls.Add(noMoveMinLabel);
      Controls.Add(limitedLowMajorMinTextBox);
      Controls.Add(limitedMinorMinTextBox);
      Controls.Add(limitedMajorMinTextBox);
      Controls.Add(noMoveMinTextBox);
      Controls.Add(threshold6CheckBox);
      Controls.Add(threshold5CheckBox);
      Controls.Add(threshold4CheckBox);
      Controls.Add(threshold3CheckBox);
      Controls.Add(threshold2CheckBox);
      Controls.Add(threshold1CheckBox);
      Controls.Add(thresholdHeaderLabel);
      Controls.Add(threshold6Label);
      Controls.Add(threshold5Label);
      Controls.Add(threshold6TextBox);
      Controls.Add(threshold5TextBox);
      Controls.Add(threshold4Label);
      Controls.Add(threshold3Label);
      Controls.Add(threshold2Label);
      Controls.Add(threshold1Label);
      Controls.Add(threshold4TextBox);
      Controls.Add(threshold3TextBox);
      Controls.Add(threshold2TextBox);
      Controls.Add(threshold1TextBox);
      Name = StringTable.Lookup(5752);
      Size = new Size(892, 242);
      optionsPanel.ResumeLayout(false);
      optionsPanel.PerformLayout();
      outputFilesPanel.ResumeLayout(false);
      outputFilesPanel.PerformLayout();
      controlFilePanel.ResumeLayout(false);
      controlFilePanel.PerformLayout();
      extraOptionsPanel.ResumeLayout(false);
      extraOptionsPanel.PerformLayout();
      extraChoicePanel.ResumeLayout(false);
      extraChoicePanel.PerformLayout();
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Never assigned here, so Dispose's null check skips it.
    /// </summary>
    private IContainer components = null;

    private Panel optionsPanel;

    private CheckBox autoWriteSqlDbCheckBox;

    private CheckBox useSqlDbCheckBox;

    private Button saveButton;

    private ComboBox compareBuildingsComboBox;

    private Label compareBuildingsLabel;

    private TextBox iterationCreatedTextBox;

    private Label iterationCreatedLabel;

    private TextBox iterationMajorTextBox;

    private Label iterationMajorLabel;

    private TextBox iterationNumberTextBox;

    private Label iterationNumberLabel;

    private TextBox iterationMinorTextBox;

    private Label iterationMinorLabel;

    private Label spareLabel;

    private TextBox spareTextBox;

    private Label offsetSegmentOneLabel;

    private TextBox offsetSegmentOneTextBox;

    private Label eSeriaMinLabel;

    private TextBox eSeriaMinTextBox;

    private Label limitedLowMajorMinLabel;

    private Label limitedMinorMinLabel;

    private Label limitedMajorMinLabel;

    private Label noMoveMinLabel;

    private TextBox limitedLowMajorMinTextBox;

    private TextBox limitedMinorMinTextBox;

    private TextBox limitedMajorMinTextBox;

    private TextBox noMoveMinTextBox;

    private CheckBox threshold6CheckBox;

    private CheckBox threshold5CheckBox;

    private CheckBox threshold4CheckBox;

    private CheckBox threshold3CheckBox;

    private CheckBox threshold2CheckBox;

    private CheckBox threshold1CheckBox;

    private Label thresholdHeaderLabel;

    private Label threshold6Label;

    private Label threshold5Label;

    private TextBox threshold6TextBox;

    private TextBox threshold5TextBox;

    private Label threshold4Label;

    private Label threshold3Label;

    private Label threshold2Label;

    private Label threshold1Label;

    private TextBox threshold4TextBox;

    private TextBox threshold3TextBox;

    private TextBox threshold2TextBox;

    private TextBox threshold1TextBox;

    private CheckBox option5CheckBox;

    private CheckBox option4CheckBox;

    private CheckBox option3CheckBox;

    private CheckBox option2CheckBox;

    private CheckBox option1CheckBox;

    /// <summary>
    /// Its Enabled state follows useSqlDbCheckBox.
    /// </summary>
    private CheckBox sqlDbOptionCheckBox;

    private Label altERODMinMultLabel;

    private TextBox altERODMinMultTextBox;

    private CheckBox auxiliaryFileCheckBox;

    private CheckBox exactAuxiliaryFileCheckBox;

    private CheckBox logicalHouseNumberCheckBox;

    private Panel outputFilesPanel;

    private CheckBox lowerCaseCheckBox;

    private CheckBox timeStampCheckBox;

    private CheckBox splitFileCheckBox;

    private TextBox segment9ScoreTextBox;

    private Button defaultsButton;

    /// <summary>
    /// Its checked state enables controlFilePanel and controlNewFileCheckBox through
    /// UpdateControlFileState.
    /// </summary>
    private CheckBox controlFileCheckBox;

    private CheckBox controlNewFileCheckBox;

    private Label controlNameLabel;

    private TextBox controlNameTextBox;

    private Label controlPathLabel;

    private TextBox controlPathTextBox;

    private Panel controlFilePanel;

    private Panel extraOptionsPanel;

    private CheckBox extraOptionsCheckBox;

    /// <summary>
    /// Enabled only while extraOptionsCheckBox is checked.
    /// </summary>
    private Panel extraChoicePanel;

    private RadioButton secondChoiceRadioButton;

    private RadioButton firstChoiceRadioButton;

    private Label auxiliaryLabel;

    private TextBox auxiliaryNameTextBox;

    private TextBox auxiliaryPathTextBox;
  }
}
