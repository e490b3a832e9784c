/*
 * These tests drive the main window's dialogs, wizards and controls one at a time, reaching their
 * private fields and event handlers by reflection and invoking the handlers as the designer's
 * wiring would. Most tests build their form inside OnUiThread, which runs the steps on an STA
 * thread while a timer closes any other form that opens and records its type name and text. Each
 * test then asserts on that record and on state copied out of the closure. Every test instance
 * gets its own temporary folder, created in the constructor and deleted in Dispose. Besides the
 * UI, one test starts the built executable under mono, and two read real databases: a SQLite file
 * and a MySQL server on the local host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using MySql.Data.MySqlClient;
using SydaVan.Engine.Dps.Params;
using SydaVan.IO.Options;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Swift.Options.Inputs;
using SydaVan.LL.Swift.Options.OutputOptions;
using SydaVan.NorneNia;
using SydaVan.NorneNia.License;
using SydaVan.UI.Dialogs;
using SydaVan.Winforms.Designer.DpsImportControls;
using SydaVan.Winforms.Designer.DPSOutputControls;
using SydaVan.Winforms.Designer.GenerateControls;
using Xunit;
using InputDataFile = SydaVan.LL.Swift.Options.Dps.Inputs.InputDataFile;

namespace SydaVan.Tests
{
    /// <summary>
    /// The main window's dialogs and controls, each created and used as fmMain uses it (its constructor's licence
    /// check refuses here, so the tests begin behind it). Message boxes and nested dialogs are answered by closing
    /// them; their texts are kept.
    /// </summary>
    public class MainWindowTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets a fresh folder under the system temp path, because xUnit creates
        /// a new instance of the class for every test. The GUID's "N" form has no hyphens or
        /// braces.
        /// </summary>
        readonly string root = Path.Combine(Path.GetTempPath(), "mainwindow-" + Guid.NewGuid().ToString("N"));

        public MainWindowTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            // The delete is recursive. Only an IOException is swallowed, so a file still held open
            // at teardown does not fail a test that has already passed; any other exception still
            // propagates.
            try { Directory.Delete(root, true); } catch (IOException) { }
        }

        /// <summary>
        /// Looks up an instance method by name, public or not, and invokes it with the given
        /// arguments; the return value is discarded. An overloaded name makes GetMethod throw, and
        /// a missing one gives a null and so a NullReferenceException. Exceptions thrown by the
        /// method arrive wrapped in a TargetInvocationException.
        /// </summary>
        static void Call(object o, string method, params object[] args) =>
            o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);

        /// <summary>A CSV file with a header and two addresses, and its definition as the analysis leaves it.</summary>
        FileDefinitionInput CsvInput()
        {
            // Every call rewrites the same file, so tests that edit the returned definition start
            // from the same three-column content.
            string path = Path.Combine(root, "addresses.csv");
            File.WriteAllText(path, "Name,Street,Postcode\nAnn Smith,1 High Street,AB1 2CD\nBob Jones,2 Low Road,EF3 4GH\n");
            var fields = new FileDefinitionFieldCollection();
            foreach (string name in new[] { "Name", "Street", "Postcode" })
                fields.Add(new FileDefinitionField { name = name, Length = 20 });
            // Every field is given length 20 and header_rec is true, matching the header line
            // written above.
            return new FileDefinitionInput { Name = "addresses.csv", format = "Delimited", filepath = path, seperator = ",", header_rec = true, fields = fields, Encoding = System.Text.Encoding.UTF8 };
        }

        /// <summary>
        /// A single input wrapping CsvInput's definition with an empty mapping; the InputFile
        /// arguments are passed as they stand.
        /// </summary>
        List<InputDataFile> Inputs() => new List<InputDataFile>
        {
            new InputDataFile { Definition = CsvInput(), Mapping = new MapList { Maps = new List<Map>() }, FileDetails = new InputFile("addresses.csv", 80, root) },
        };
        /// <summary>
        /// Only non-public instance fields are searched. A private field declared on a base class
        /// is not returned by this lookup, so such a name gives a NullReferenceException rather
        /// than a value.
        /// </summary>
        static T Field<T>(object o, string name) =>
            (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);

        /// <summary>
        /// The object itself is passed as the sender and EventArgs.Empty as the arguments, so the
        /// handler must take exactly (object, EventArgs).
        /// </summary>
        static void Click(object o, string handler) =>
            o.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, new object[] { o, EventArgs.Empty });

        /// <summary>Runs the steps on an STA thread; forms it opens, other than the kept ones, are closed as they open.</summary>
        static List<string> OnUiThread(Action steps, params Form[] kept)
        {
            var closed = new List<string>();
            Exception failure = null;
            var thread = new Thread(() =>
            {
                // A Windows Forms timer ticks only while this thread pumps messages. That happens
                // when the steps open a modal dialog or message box, whose own loop pumps, so the
                // timer can close the dialog and let the steps go on. A form opened with Show is
                // not reached until the steps yield.
                var timer = new System.Windows.Forms.Timer { Interval = 200 };
                timer.Tick += (s, e) =>
                {
                    // InvokeRequired is false only for forms created on this thread, and kept
                    // forms are passed over. ToList takes a snapshot first, because closing a form
                    // changes Application.OpenForms and would break the enumeration.
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => !f.InvokeRequired && !kept.Contains(f)).ToList())
                    {
                        // A form type that has a private msgbox_text field is recorded with that
                        // text; any other form is recorded with its title. Entries read "TypeName:
                        // text", which tests split at the first colon.
                        var text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                        closed.Add(form.GetType().Name + ": " + (text != null ? text.GetValue(form) : form.Text));
                        form.Close();
                    }
                };
                timer.Start();
                try
                {
                    steps();
                }
                catch (Exception e)
                {
                    // The exception is held so it can be rethrown on the test's thread after Join.
                    // An exception left unhandled on this thread would end the whole process
                    // instead of failing the one test.
                    failure = e;
                }
                timer.Dispose();
            });
            // Windows Forms controls and their dialogs require a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // Join has no timeout, so a modal dialog that the timer cannot close stops the test
            // run here. The closed list is read only after the thread has ended.
            thread.Join();
            if (failure != null)
                throw new Exception("UI thread failed", failure);
            return closed;
        }

        [Fact]
        public void ActivationDialogRefusesAProductKey()
        {
            frmActivate dialog = null;
            var closed = OnUiThread(() =>
            {
                // The licence is created with false and null and the callback does nothing, so an
                // activation result can only show up in the dialog's own properties.
                dialog = new frmActivate(LicenseData.CreateLicense(false, null), null, (s, t) => { });
                Field<TextBox>(dialog, "txtPKey").Text = "ABCD-EFGH-IJKL";
                // The key typed above is refused; the refusal's message box is closed by the timer
                // and recorded as "MessageBoxForm: Activation failed".
                Click(dialog, "bActivate_Click");
            });
            Assert.Equal(LicenseStatus.Unlicensed, dialog.ActivateLicenseStatus);
            Assert.False(dialog.LimeLmLicense.IsActivated);
            Assert.Null(dialog.Permissions);
            Assert.Contains("MessageBoxForm: Activation failed", closed);
        }

        [Fact]
        public void FloatServerDialogGetsNoLease()
        {
            FrmConfigServer dialog = null;
            var closed = OnUiThread(() =>
            {
                // This licence is created with true instead of false, and that form is the one
                // handed to the floating-server dialog.
                dialog = new FrmConfigServer(LicenseData.CreateLicense(true, null), null, (s, t) => { });
                Field<TextBox>(dialog, "txt_user1").Text = "127.0.0.1";
                Field<TextBox>(dialog, "txt_user2").Text = "13";
                // The two boxes get the values above as typed. Asking for a licence then ends with
                // exactly one message box, and neither the status nor the permissions are set.
                Click(dialog, "btnGetFreeLicense_Click");
            });
            Assert.Equal(LicenseStatus.Unlicensed, dialog.FloatLicenseStatus);
            Assert.Null(dialog.LimeLmLicense.Permissions);
            Assert.Single(closed, c => c.StartsWith("MessageBoxForm: Failed to install licence"));
        }

        /// <summary>The start's licence question: OK with "activate" opens the activation dialog, which ends without a licence.</summary>
        [Fact]
        public void LicenceQuestionRefusesWithoutAnActivation()
        {
            var settings = new DpsSystemSettings();
            bool typeChosen = false;
            frmLicenseQueryBox question = null;
            var closed = OnUiThread(() =>
            {
                // The first argument is passed as it stands. The settings go by ref, and the
                // callback records whether the licence-type choice was ever reported.
                question = new frmLicenseQueryBox("s40379", ref settings, LicenseData.CreateLicense(false, null), (s, t) => typeChosen = true);
                // In order, the click opens the activation dialog, which the timer closes, and
                // then a message box. The assertions below check that order through closed[0] and
                // closed[1], compare the message text as it stands, and expect the question to end
                // with Cancel and no type chosen.
                Click(question, "button1_Click");
            });
            Assert.Equal(DialogResult.Cancel, question.DialogResult);
            Assert.False(typeChosen);
            Assert.Equal("frmActivate", closed[0].Split(':')[0]);
            Assert.Equal("MessageBoxForm: s36687", closed[1]);
        }
    
        /// <summary>
        /// The README's start: the window's input panel sets its file dialogs' filters from the hidden string table
        /// while it is built, and a placeholder is no filter, so the start ends there, before the licence check.
        /// </summary>
        [Fact]
        public void StartEndsWhileTheInputPanelIsBuilt()
        {
            // CodeBase is a file URI, and Uri.LocalPath turns it into a path, so the executable is
            // looked for next to the test assembly.
            string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(MainWindowTests).Assembly.CodeBase).LocalPath), "NorneNia.exe");
            var start = new ProcessStartInfo("mono", "\"" + exe + "\"") { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true };
            using (var process = Process.Start(start))
            {
                // Standard error is read to the end before waiting, so the child can write its
                // whole stack trace without blocking on a full pipe.
                string errors = process.StandardError.ReadToEnd();
                // The process gets 60 seconds to exit. It must exit with code 1 and a trace that
                // names ucDefineInputsDps.InitializeComponent.
                Assert.True(process.WaitForExit(60000));
                Assert.Equal(1, process.ExitCode);
                Assert.Contains("ucDefineInputsDps.InitializeComponent", errors);
            }
        }

        [Fact]
        public void AboutBoxShowsNoLicence()
        {
            Form about = null;
            var closed = OnUiThread(() =>
            {
                // The type is looked up by name in fmMain's assembly. A name with no namespace
                // finds only a type declared in the global namespace.
                Type type = typeof(fmMain).Assembly.GetType("LicenseAboutForm");
                // The lambda is cast to LicenceTypeCallback because a lambda has no type of its
                // own, and Activator.CreateInstance picks a constructor by the runtime types of
                // its arguments.
                about = (Form)Activator.CreateInstance(type, LicenseData.CreateLicense(false, null), new DpsSystemSettings(), "key", "code", root, null, (LicenceTypeCallback)((s, t) => { }));
                // The licence button opens the activation dialog, which the timer closes; it is
                // recorded as closed[0].
                Click(about, "btnGetLicence_Click");
            });
            // With no licence the serial shows as a dash, the validity line begins "License
            // expired on", and the private state stays Unlicensed.
            Assert.Equal("Serial Number [SN]: -", Field<Control>(about, "lblLicenceKey").Text);
            Assert.StartsWith("License expired on", Field<Control>(about, "lblValidated").Text);
            Assert.Equal(LicenseStatus.Unlicensed, Field<LicenseStatus>(about, "licenseState"));
            Assert.Equal("frmActivate", closed[0].Split(':')[0]);
        }

        /// <summary>
        /// The file-format wizard on a CSV file whose columns bear the delimited page's names, through its naming
        /// grid: "Use sample" on the first record (the header) names the columns, a name typed into the grid is kept,
        /// and the "all required" box it ticks reaches the definition.
        /// </summary>
        [Fact]
        public void FileFormatWizardNamesTheColumns()
        {
            FileDefinitionInput edited = null;
            DataTable sample = null;
            OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                FileDefinitionInput input = CsvInput();
                // The columns are renamed Column_1 to Column_3, so that the names after "Use
                // sample" can only have come from the file's header.
                for (int i = 0; i < input.fields.Count; i++)
                    input.fields[i].name = "Column_" + (i + 1);
                wizard.FilePath = input.filepath;
                wizard.SetFormatObjects(new MapList { Maps = new List<Map>() }, input);
                // The sample grid's table is taken right after SetFormatObjects and holds the
                // file's records; in the row asserted below, the street is in column 1.
                sample = (DataTable)Field<DataGridView>(wizard, "dataGridViewX1").DataSource;
                // Show rather than ShowDialog, so the steps keep running and the wizard is driven
                // by calls.
                wizard.Show();
                var pages = Field<Wizard>(wizard, "wizardControl1");
                pages.NextPage();
                // Two NextPage calls reach the naming grid.
                pages.NextPage();
                Click(wizard, "btnUseSample_Click");
                // The naming grid has one row per column, so row 1 is the second column (Street)
                // and cell 0 is its name, which becomes Address1.
                Field<DataGridView>(wizard, "dataGridViewX2").Rows[1].Cells[0].Value = "Address1";
                // Moving on from the naming page is what writes the grid's names into
                // InputDefiniton.
                pages.NextPage();
                edited = wizard.InputDefiniton;
                wizard.Close();
            });
            Assert.Contains(sample.Rows.Cast<DataRow>(), r => Equals(r[1], "1 High Street"));
            Assert.Equal(new[] { "Name", "Address1", "Postcode" }, edited.fields.Cast<FileDefinitionField>().Select(f => f.name));
            // AllRequired comes from the box ticked on the naming page, without anything being set
            // here.
            Assert.True(edited.AllRequired);
        }

        /// <summary>
        /// The wizard ticks "has headers" for every delimited file it opens; an input analysed as having no header
        /// record keeps none (with one, the load would skip its first address).
        /// </summary>
        [Fact]
        public void FileFormatWizardKeepsAnInputWithoutHeader()
        {
            FileDefinitionInput input = CsvInput();
            // With header_rec false, SetFormatObjects alone must not turn the header on; the
            // wizard is never shown.
            input.header_rec = false;
            FileDefinitionInput edited = null;
            OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                wizard.SetFormatObjects(new MapList { Maps = new List<Map>() }, input);
                edited = wizard.InputDefiniton;
            });
            Assert.False(edited.header_rec);
        }

        /// <summary>
        /// Under the naming convention the column names page is the last: Finish there keeps the names edited on
        /// it, as Next to the mapping page does.
        /// </summary>
        [Fact]
        public void FileFormatWizardFinishesWithTheNamesEditedUnderTheNamingConvention()
        {
            FileDefinitionInput edited = null;
            DialogResult result = DialogResult.None;
            OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                FileDefinitionInput input = CsvInput();
                wizard.FilePath = input.filepath;
                wizard.SetFormatObjects(new MapList { Maps = new List<Map>() }, input);
                wizard.Show();
                // Index 0 picks the naming convention, which makes the column names page the last
                // one.
                Field<ComboBox>(wizard, "cboAddressMethod").SelectedIndex = 0;
                var pages = Field<Wizard>(wizard, "wizardControl1");
                pages.NextPage();
                pages.NextPage();
                // As in the naming test, row 1 is the second column, Street.
                Field<DataGridView>(wizard, "dataGridViewX2").Rows[1].Cells[0].Value = "Address1";
                // The finish handler is called directly, with the wizard control as sender,
                // because Finish on the last page is the only way out here. A DialogResult of OK
                // and the edited name in the definition show that Finish kept the grid.
                Call(wizard, "wizardControl1_FinishButtonClick", pages, new CancelEventArgs());
                result = wizard.DialogResult;
                edited = wizard.InputDefiniton;
            });
            Assert.Equal(DialogResult.OK, result);
            Assert.Equal(new[] { "Name", "Address1", "Postcode" }, edited.fields.Cast<FileDefinitionField>().Select(f => f.name));
        }

        /// <summary>Switching a delimited file to the naming convention and back puts the mapping page after the column names.</summary>
        [Fact]
        public void FileFormatWizardPutsTheMappingPageBackAfterTheColumnNames()
        {
            int names = -1, mappings = -1;
            OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                wizard.SetFormatObjects(new MapList { Maps = new List<Map>() }, CsvInput());
                var method = Field<ComboBox>(wizard, "cboAddressMethod");
                method.SelectedIndex = 0;
                // Index 0 and then index 1 switches to the naming convention and back, which
                // reorders the wizard pages.
                method.SelectedIndex = 1;
                var pages = Field<Wizard>(wizard, "wizardControl1").WizardPages;
                names = pages.IndexOf(Field<WizardPage>(wizard, "wizardPageColumnNames"));
                mappings = pages.IndexOf(Field<WizardPage>(wizard, "wizardPageMappings"));
            });
            // IndexOf gives each page's position in the wizard's page list, and the mapping page
            // must come directly after the names page.
            Assert.Equal(names + 1, mappings);
        }

        /// <summary>The delimited page before a file is assigned: a delimiter picked is kept, and no file is read.</summary>
        /// <summary>The format wizard's encoding list refuses a code page the system does not have.</summary>
        [Fact]
        public void FileFormatWizardRefusesAnUnknownCodePage()
        {
            // The event arguments are created outside the UI thread so their Cancel flag can be
            // read after it ends. The node's text is the code page number being chosen.
            var choice = new DevComponents.AdvTree.AdvTreeNodeCancelEventArgs(new DevComponents.AdvTree.Node("99999"));
            OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                var selector = Field<ucEncodingSelector>(wizard, "ucEncodingSelector1");
                // The handler is called directly with the selector as sender, as the tree's
                // BeforeSelect event would call it; setting Cancel means the selection is refused.
                Call(selector, "node_BeforeSelect", selector, choice);
                wizard.Dispose();
            });
            Assert.True(choice.Cancel);
        }

        [Fact]
        public void DelimitedPageTakesADelimiterBeforeAFile()
        {
            bool ok = false;
            OnUiThread(() =>
            {
                // The page is created on its own, with no wizard and no file path, so DefinitionOK
                // has no file to read.
                var page = new ucXsvFieldDelimited();
                Field<CheckBox>(page, "rbnTab").Checked = true;
                // DefinitionOK's out value is discarded; only the returned flag is checked.
                ok = page.DefinitionOK(out _);
            });
            Assert.True(ok);
        }

        /// <summary>Opens the format wizard on a fixed-width input and goes on to its fixed-width page.</summary>
        static ucFixedFieldDelimited OpenFixedWidthPage(frmFileFormatWizardDps wizard, FileDefinitionInput input)
        {
            // FilePath is set before SetFormatObjects, in the same order as the other wizard
            // tests.
            wizard.FilePath = input.filepath;
            wizard.SetFormatObjects(new MapList { Maps = new List<Map>() }, input);
            wizard.Show();
            // One NextPage reaches the fixed-width page, because the format is FlatDelimited.
            Field<Wizard>(wizard, "wizardControl1").NextPage();
            return Field<ucFixedFieldDelimited>(wizard, "ucFixedFieldDelimited1");
        }

        /// <summary>
        /// Gives the current record as the page cuts it, one Data value per field. The values come
        /// back without trailing blanks, as the expected strings below show.
        /// </summary>
        static List<string> Shown(ucFixedFieldDelimited page) =>
            Field<BindingList<FixedFieldDelimitedDataRow>>(page, "m_fieldsCollection").Select(r => r.Data).ToList();

        /// <summary>
        /// The wizard's fixed-width page: a length changed as its grid's check does it shows no error, and the next
        /// record is cut by the new lengths, also where the field's value is shorter than the new length.
        /// </summary>
        [Theory]
        [InlineData("Ann Smith AB1 2CD ", 4, "Bob", "Jones EF3 4GH")]
        [InlineData("Ann       AB1 2CD ", 6, "Bob Jo", "nes EF3 4GH")]
        public void FixedWidthPageFollowsALengthChange(string firstRecord, int length, string name, string rest)
        {
            string path = Path.Combine(root, "fixed" + length + ".txt");
            // Each record is 18 characters long, matching the two field lengths of 10 and 8.
            File.WriteAllText(path, firstRecord + "\nBob Jones EF3 4GH \n");
            var fields = new FileDefinitionFieldCollection();
            fields.Add(new FileDefinitionField { name = "Name", Length = 10 });
            fields.Add(new FileDefinitionField { name = "Postcode", Length = 8 });
            var input = new FileDefinitionInput { Name = Path.GetFileName(path), format = "FlatDelimited", filepath = path, fields = fields, Encoding = System.Text.Encoding.UTF8 };
            FileDefinitionInput edited = null;
            List<string> shown = null;
            var closed = OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                var page = OpenFixedWidthPage(wizard, input);
                // The total width stays 18, so the second field takes what the first gives up. A
                // length of 4 leaves 14; a length of 6 leaves 12.
                page.SetFieldLength(0, length);
                // The navigator's Next button moves to the second record, which is cut by the new
                // lengths. At 4, the second record gives its first four characters and the
                // fourteen after them; at 6, the cut falls inside the surname.
                Click(Field<Control>(page, "navigator"), "btnGoNext_Click");
                shown = Shown(page);
                edited = wizard.InputDefiniton;
                wizard.Close();
            });
            // An empty record means no error box opened while the length changed.
            Assert.Empty(closed);
            Assert.Equal(new[] { length, 18 - length }, edited.fields.Cast<FileDefinitionField>().Select(f => f.Length));
            Assert.Equal(new[] { name, rest }, shown);
        }

        /// <summary>Decrease and Increase move one character between a field with a short value and a blank one.</summary>
        [Fact]
        public void FixedWidthPageMovesACharacterNextToABlankField()
        {
            string path = Path.Combine(root, "blank.txt");
            // Both records have a three-letter value followed by blanks up to 18 characters, so
            // the second field is wholly blank.
            File.WriteAllText(path, "Ann               \nBob               \n");
            var fields = new FileDefinitionFieldCollection();
            fields.Add(new FileDefinitionField { name = "Name", Length = 10 });
            fields.Add(new FileDefinitionField { name = "Postcode", Length = 8 });
            var input = new FileDefinitionInput { Name = "blank.txt", format = "FlatDelimited", filepath = path, fields = fields, Encoding = System.Text.Encoding.UTF8 };
            List<int> narrowed = null, widened = null;
            var closed = OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                var page = OpenFixedWidthPage(wizard, input);
                // Decrease acts on the first field, the one selected when the page opens: lengths
                // 10 and 8 become 9 and 9.
                Click(page, "btnDecreaseWidth_Click");
                narrowed = wizard.InputDefiniton.fields.Cast<FileDefinitionField>().Select(f => f.Length).ToList();
                Click(Field<Control>(page, "navigator"), "btnGoNext_Click");
                // After moving to the next record, Increase gives the character back: 9 and 9
                // become 10 and 8.
                Click(page, "btnIncreaseWidth_Click");
                widened = wizard.InputDefiniton.fields.Cast<FileDefinitionField>().Select(f => f.Length).ToList();
                wizard.Close();
            });
            Assert.Empty(closed);
            Assert.Equal(new[] { 9, 9 }, narrowed);
            Assert.Equal(new[] { 10, 8 }, widened);
        }

        /// <summary>Decrease on the fixed-width page's only field, of one character, leaves it as it is.</summary>
        [Fact]
        public void FixedWidthPageKeepsItsOnlyOneCharacterField()
        {
            string path = Path.Combine(root, "narrow.txt");
            File.WriteAllText(path, "A\nB\n");
            var fields = new FileDefinitionFieldCollection();
            fields.Add(new FileDefinitionField { name = "Code", Length = 1 });
            var input = new FileDefinitionInput { Name = "narrow.txt", format = "FlatDelimited", filepath = path, fields = fields, Encoding = System.Text.Encoding.UTF8 };
            List<string> shown = null;
            var closed = OnUiThread(() =>
            {
                var wizard = new frmFileFormatWizardDps();
                var page = OpenFixedWidthPage(wizard, input);
                // With one field one character wide there is nothing to shrink or give away. The
                // record still shows as its one character, and no message box opens.
                Click(page, "btnDecreaseWidth_Click");
                shown = Shown(page);
                wizard.Close();
            });
            Assert.Empty(closed);
            Assert.Equal(new[] { "A" }, shown);
        }

        /// <summary>
        /// The database wizard on a SQLite file. The data type's radio tags are hidden strings, so the test sets the
        /// type as the radio would; the table list's text is a hidden format as well, so its entries are counted.
        /// </summary>
        [Fact]
        public void DatabaseWizardListsTheTablesOfASqliteFile()
        {
            string path = Path.Combine(root, "sources.db");
            // The database file gets two tables; the using block closes the connection before the
            // wizard opens the file.
            using (var connection = new SQLiteConnection("Data Source=" + path))
            {
                connection.Open();
                new SQLiteCommand("CREATE TABLE addresses (name TEXT, postcode TEXT); CREATE TABLE people (name TEXT)", connection).ExecuteNonQuery();
            }
            frmODBCwizard wizard = null;
            int tables = 0;
            OnUiThread(() =>
            {
                wizard = new frmODBCwizard();
                // The data type is set on the definition directly, just as checking its radio
                // button would.
                wizard.OdbcDefinition.DataSourceType = ODBCDataType.SQLite;
                // The page handlers are called in the order the wizard would move through them:
                // data type, file, extraction, tables, finish. Each handler reads what the ones
                // before it set, so this order matters.
                Call(wizard, "wizardPageDataType_NextButtonClick", wizard, new CancelEventArgs());
                Field<TextBox>(wizard, "txtFileName").Text = path;
                Call(wizard, "wizardPageFile_NextButtonClick", wizard, new CancelEventArgs());
                wizard.OdbcDefinition.ExtractType = ODBCExtractionType.Table;
                Call(wizard, "wizardPageExtraction_NextButtonClick", wizard, new CancelEventArgs());
                var list = Field<ListBox>(wizard, "lbxTables");
                // Both tables appear in the list. The first one is then selected so the finish
                // handler has a table.
                tables = list.Items.Count;
                list.SelectedIndex = 0;
                Call(wizard, "wizardPageTables_FinishButtonClick", wizard, new CancelEventArgs());
            });
            Assert.Equal(2, tables);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal("SQLite", wizard.OdbcDefinition.FileFormat);
            Assert.Equal(path, wizard.OdbcDefinition.Filepath);
        }

        /// <summary>
        /// The database wizard on a MySQL database (MariaDB on 127.0.0.1, started by .ci/run), read with an SQL
        /// statement; the program's reader then reads the source the wizard defined.
        /// </summary>
        [Fact]
        public void DatabaseWizardDefinesAMySqlSource()
        {
            const string server = "server=127.0.0.1;port=3306;uid=sydavan;pwd=sydavan;";
            using (var connection = new MySqlConnection(server))
            {
                connection.Open();
                // The database is dropped and built again, so every run starts with one table
                // holding one row.
                new MySqlCommand("DROP DATABASE IF EXISTS ui_wizard; CREATE DATABASE ui_wizard; CREATE TABLE ui_wizard.addresses (name VARCHAR(40), postcode VARCHAR(8)); " +
                    "INSERT INTO ui_wizard.addresses VALUES ('Ann Smith', 'AB1 2CD')", connection).ExecuteNonQuery();
            }
            frmODBCwizard wizard = null;
            // Starts as true, so the assertion below shows that the handler actually ran and left
            // Cancel false after the connection details were entered.
            bool refused = true;
            OnUiThread(() =>
            {
                wizard = new frmODBCwizard();
                wizard.OdbcDefinition.DataSourceType = ODBCDataType.MySQL;
                Call(wizard, "wizardPageDataType_NextButtonClick", wizard, new CancelEventArgs());
                Field<TextBox>(wizard, "txtMySqlServer").Text = "127.0.0.1";
                Field<TextBox>(wizard, "txtMySqlDatabase").Text = "ui_wizard";
                Field<TextBox>(wizard, "txtMySqlUserId").Text = "sydavan";
                Field<TextBox>(wizard, "txtMySqlPassword").Text = "sydavan";
                var next = new CancelEventArgs();
                Call(wizard, "wizardPageMySql_NextButtonClick", wizard, next);
                refused = next.Cancel;
                // The extraction type is set on the definition, again as the radio would, before
                // the extraction page's handler runs.
                wizard.OdbcDefinition.ExtractType = ODBCExtractionType.SqlStatment;
                Call(wizard, "wizardPageExtraction_NextButtonClick", wizard, new CancelEventArgs());
                Field<RichTextBox>(wizard, "rtbSqlStatement").Text = "SELECT name, postcode FROM addresses";
                Call(wizard, "wizardPageSqlStatement_FinishButtonClick", wizard, new CancelEventArgs());
            });
            Assert.False(refused);
            Assert.Equal(DialogResult.OK, wizard.DialogResult);
            Assert.Equal("MySQL", wizard.OdbcDefinition.FileFormat);
            // The program's own MySQL reader is built from the finished definition alone. It must
            // return the statement's two columns and, in the first row's second value, the one
            // inserted postcode.
            var reader = new SydaVan.LL.TSBdataReader.CYSALINMySqlReader(wizard.OdbcDefinition);
            Assert.Equal(new[] { "name", "postcode" }, reader.GetFieldNames());
            Assert.Equal("AB1 2CD", reader.First().Values[1]);
        }

        /// <summary>The database wizard on an Access file: Next from the data type goes straight to the file page, the last.</summary>
        [Fact]
        public void DatabaseWizardGoesFromAccessToItsFilePage()
        {
            frmODBCwizard wizard = null;
            Wizard pages = null;
            OnUiThread(() =>
            {
                wizard = new frmODBCwizard();
                wizard.OdbcDefinition.DataSourceType = ODBCDataType.Access;
                pages = Field<Wizard>(wizard, "wizard");
                // A single NextPage from the data type page lands on the file page, which is also
                // the last page.
                pages.NextPage();
            });
            Assert.Same(Field<WizardPage>(wizard, "wizardPageFile"), pages.SelectedPage);
            Assert.Equal(pages.WizardPages.Count - 1, pages.SelectedPageIndex);
        }

        /// <summary>The Report tab as the window uses it: the inputs' fields offered, all chosen, read back into the output options.</summary>
        [Fact]
        public void OutputTabReadsBackFormatAndFields()
        {
            var output = new Output();
            OnUiThread(() =>
            {
                var tab = new OutputTabDPS();
                // The true flag and the inputs fill the field selector with the input file's
                // fields.
                tab.Initialise(true, Inputs());
                tab.ObjectToDisplay(output);
                var selector = Field<DPSFieldSelector>(tab, "DPSFieldSelector");
                // Add All moves every offered field into the selection.
                Click(selector, "btnAddAll_Click");
                var format = Field<Control>(tab, "FileFormat");
                Field<TextBox>(format, "txtFilePrefix").Text = "moved";
                Field<CheckBox>(format, "chkCommaSeparated").Checked = true;
                tab.DisplayToObject(output);
            });
            // The names are upper-cased and sorted, so neither the case nor the order in which the
            // tab returns the fields affects the check.
            Assert.Equal(new[] { "NAME", "POSTCODE", "STREET" }, output.OutputOptions.OutputFields.Select(f => f.FieldName.ToUpper()).OrderBy(n => n));
            Assert.Equal("moved", output.OutputOptions.FileRoot);
            Assert.Equal(OutputFileFormat.Delimited, output.OutputOptions.Format);
        }

        /// <summary>Hiding the source field option while it is chosen moves the choice to the output fields.</summary>
        [Fact]
        public void FieldSelectorHidingTheChosenSourceOptionChoosesTheOther()
        {
            // The flags start as the opposite of the expected results, so the assertions can only
            // pass if the setter changed both buttons.
            bool source = true, output = false;
            OnUiThread(() =>
            {
                var selector = new DPSFieldSelector();
                selector.ShowSourceFieldRadioButton = false;
                source = Field<CheckBox>(selector, "rdoSourceField").Checked;
                output = Field<CheckBox>(selector, "rdoDPSOutputField").Checked;
            });
            Assert.False(source);
            Assert.True(output);
        }

        /// <summary>Turning merging off takes the input file fields out of the selection and offers them again.</summary>
        [Fact]
        public void FieldSelectorOffersTheFieldsTakenOutWhenMergingStops()
        {
            List<string> left = null, right = null;
            OnUiThread(() =>
            {
                var selector = new DPSFieldSelector();
                selector.InitialiseOutputAvailableFields(true, Inputs());
                // Street is loaded as a selected source field while merging is on.
                selector.ObjectToDisplay(new List<OutputField> { new OutputField("Street", 20, "$SourceField") });
                // Turning merging off must take Street out of the selection and list it as
                // available again.
                selector.OnMergeOutputFilesChanged(false);
                left = Field<ListView>(selector, "lstLeftList").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                right = Field<ListView>(selector, "lstRightList").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
            });
            Assert.Empty(right);
            Assert.Contains("Street", left);
        }

        /// <summary>A loaded output field taken out of the selection, merging off, goes back to its place among the output fields.</summary>
        [Fact]
        public void FieldSelectorPutsARemovedLoadedFieldBackInPlace()
        {
            // The names list is the output field names in their own order; the second of them is
            // loaded as the one selected field.
            List<string> names = DPSOutputFieldNames.FieldNames(), left = null;
            var closed = OnUiThread(() =>
            {
                var selector = new DPSFieldSelector();
                var form = new Form();
                // The selector is hosted in a form that is shown, so its list views are created as
                // they would be in the window.
                form.Controls.Add(selector);
                form.Show();
                // Merging is off and the output field option is chosen before the fields are
                // initialised, so the available list holds output fields and not source fields.
                Field<CheckBox>(selector, "chkMergeFiles").Checked = false;
                Field<CheckBox>(selector, "rdoDPSOutputField").Checked = true;
                selector.InitialiseOutputAvailableFields(false, Inputs());
                selector.ObjectToDisplay(new List<OutputField> { new OutputField(names[1], 0, names[1]) });
                Field<ListView>(selector, "lstRightList").Items[0].Selected = true;
                Click(selector, "btnRemoveSelected_Click");
                left = Field<ListView>(selector, "lstLeftList").Items.Cast<ListViewItem>().Select(i => i.Text).ToList();
                form.Close();
            });
            Assert.Empty(closed);
            // The available list must equal the full names list in order, which means the removed
            // field went back to index 1 and not to the end.
            Assert.Equal(names, left);
        }

        [Fact]
        public void OutputTabKeepsALoadedCustomDelimiter()
        {
            var output = new Output();
            // A delimited output with a delimiter other than the usual choices; only a load and a
            // read-back follow, with no Initialise.
            output.OutputOptions.Format = OutputFileFormat.Delimited;
            output.OutputOptions.FieldDelimiter = "#";
            OnUiThread(() =>
            {
                var tab = new OutputTabDPS();
                tab.ObjectToDisplay(output);
                tab.DisplayToObject(output);
            });
            Assert.Equal("#", output.OutputOptions.FieldDelimiter);
        }

        [Fact]
        public void FieldSelectorJoinsTheInputsFieldsInMappedOrder()
        {
            // This local function hides System.IO.File within this method. It builds an input from
            // name and length pairs and an optional mapping.
            SydaVan.LL.Swift.Options.Inputs.InputDataFile File(MapList mapping, params (string name, int length)[] fields)
            {
                var definition = new FileDefinitionInput { fields = new FileDefinitionFieldCollection() };
                foreach (var (name, length) in fields)
                    definition.fields.Add(new FileDefinitionField { name = name, Length = length });
                return new SydaVan.LL.Swift.Options.Inputs.InputDataFile { Definition = definition, Mapping = mapping };
            }
            var maps = new MapList { Maps = new List<Map> { new Map { SourceField = "Name", AddressField = "F1" }, new Map { SourceField = "Notes", AddressField = "F2" } } };
            // The first file's mapping names Name and Notes, but Notes exists only in the second
            // file, which has no mapping of its own. Street appears in both files, with lengths 10
            // and 25.
            var files = new List<SydaVan.LL.Swift.Options.Inputs.InputDataFile> { File(maps, ("Name", 20), ("Street", 10)), File(null, ("Street", 25), ("Notes", -1)) };
            var output = new List<OutputField>();
            OnUiThread(() =>
            {
                var selector = new SydaVan.Winforms.Designer.OutputControls.FieldSelector();
                var form = new Form();
                form.Controls.Add(selector);
                form.Show();
                selector.InitialiseOutputAvailableFields(true, files, null);
                // The move-up button is clicked once before the selection is read back.
                Click(selector, "ButtonMoveSourceUp_Click");
                selector.DisplayToObject(output);
                form.Close();
            });
            // Mapped fields stay together ahead of the others; a field in two files takes the larger length, and
            // a length to the end of the record (-1) reads back as such.
            Assert.Equal(new[] { "Name:20", "Notes:-1", "Street:25" }, output.Select(f => f.FieldName + ":" + f.Len));
        }

        [Fact]
        public void SummaryShowsInputsOptionsAndOutputFields()
        {
            var output = new Output();
            output.OutputOptions.FileRoot = "moved";
            output.OutputOptions.OutputFields.Add(new OutputField("Postcode", 0, "$SourceField"));
            TreeNodeCollection nodes = null;
            OnUiThread(() =>
            {
                // The options come from a new options control read back at once, so the summary
                // shows its default options.
                ApplicationParams options = new ucDPSOptions().DisplayToObject();
                var summary = new ucSummary();
                summary.DisplayOptionsSummary(Inputs(), output, options.DictionaryHeaders(), options.ToDictionaries());
                nodes = Field<TreeView>(summary, "summaryTree").Nodes;
            });
            // The summary tree's top nodes are read by position: 0 holds the inputs, 1 the input
            // definition with its delimiter, 3 the option headers, 4 the output root under a
            // further level, and 6 the output fields.
            Assert.Equal("addresses.csv", nodes[0].Nodes[0].Text);
            Assert.Contains(nodes[1].Nodes.Cast<TreeNode>(), n => n.Text == "Delimiter" && n.Nodes[0].Text == ",");
            Assert.Equal("Option", nodes[3].Nodes[0].Text);
            Assert.Equal("moved", nodes[4].Nodes[0].Nodes[0].Text);
            Assert.Equal("Postcode", nodes[6].Nodes[0].Text);
        }

        /// <summary>A delimited output whose delimiter isn't chosen yet is summed up with an empty delimiter.</summary>
        [Fact]
        public void SummaryShowsADelimitedOutputBeforeItsDelimiterIsChosen()
        {
            var output = new Output();
            output.OutputOptions.Format = OutputFileFormat.Delimited;
            TreeNodeCollection nodes = null;
            OnUiThread(() =>
            {
                var summary = new ucSummary();
                // The header list and the option dictionaries are empty, so only the inputs and
                // the output fill the tree.
                summary.DisplayOptionsSummary(Inputs(), output, new List<string>(), new List<Dictionary<string, string>>());
                nodes = Field<TreeView>(summary, "summaryTree").Nodes;
            });
            // The delimited output's delimiter node sits under top node 5 and has an empty child,
            // because no delimiter was set.
            Assert.Contains(nodes[5].Nodes.Cast<TreeNode>(), n => n.Text == "Delimiter" && n.Nodes[0].Text == "");
        }

        /// <summary>Save and open of an options file as the window's buttons do them; the opened options know their file.</summary>
        [Fact]
        public void OptionsFileSavedAndOpened()
        {
            string path = Path.Combine(root, "job.xml");
            var options = new UserOptions { Inputs = Inputs() };
            options.Output.OutputOptions.FileRoot = "moved";
            // The round trip runs on the test thread, since saving and opening need no form.
            UserOptions.ToXmlFile(options, path);
            UserOptions opened = UserOptions.FromXmlFile(path);
            // Opening records the path it read from, and the nested output root and the second
            // field's name survive the XML round trip.
            Assert.Equal(path, opened.OptionsFilePath);
            Assert.Equal("moved", opened.Output.OutputOptions.FileRoot);
            Assert.Equal("Street", opened.Inputs[0].Definition.fields[1].name);
        }

        /// <summary>The defaults editor shows the settings' visible properties; an edit made in it is saved with them.</summary>
        [Fact]
        public void DefaultsEditorEditsTheSettings()
        {
            var settings = new DpsSystemSettings();
            string path = Path.Combine(root, "settings.xml");
            List<string> shown = null;
            OnUiThread(() =>
            {
                var editor = new DefaultsEditor { FormCaption = "Settings", SelectedObject = settings };
                editor.Show();
                var grid = Field<PropertyGrid>(editor, "propGrid");
                // The walk goes from the selected item up to the grid's root.
                GridItem top = grid.SelectedGridItem;
                while (top.Parent != null)
                    top = top.Parent;
                // The root's children are the categories, so one SelectMany reaches the properties
                // under each of them.
                var items = top.GridItems.Cast<GridItem>().SelectMany(c => c.GridItems.Cast<GridItem>()).ToList();
                shown = items.Select(i => i.Label).ToList();
                // The value is written through the grid's property descriptor, as an edit in the
                // grid would be, and lands on the settings object itself.
                items.Single(i => i.Label == "OutputFolder").PropertyDescriptor.SetValue(settings, root);
                editor.Close();
            });
            Assert.Contains("OutputFolder", shown);
            Assert.DoesNotContain("LicenceFile", shown);
            // The settings are saved after the editor closes and loaded back to check that the
            // edited folder was kept.
            settings.Save(path);
            Assert.Equal(root, DpsSystemSettings.Load(path).OutputFolder);
        }

        /// <summary>The PAF settings' Save with a blank iteration box reports it and stops, as with a blank score box.</summary>
        [Fact]
        public void PafSettingsSaveReportsABlankIterationBox()
        {
            var closed = OnUiThread(() =>
            {
                var control = new SydaVan.Core.PAF.PAFSettings();
                // Every field declared exactly as TextBox is filled with "1", so no other box's
                // check stops the save first. A field declared as a subclass of TextBox is not
                // matched.
                foreach (var box in control.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic).Where(f => f.FieldType == typeof(TextBox)))
                    ((TextBox)box.GetValue(control)).Text = "1";
                Field<TextBox>(control, "iterationMinorTextBox").Text = "";
                // The save handler is invoked like a click; with the iteration box blank, exactly
                // one message box must appear.
                Click(control, "FormToSettings");
                control.Dispose();
            });
            Assert.Single(closed);
        }

        [Fact]
        public void CipQuestionAnsweredNo()
        {
            CipQuestionBox box = null;
            DialogResult result = DialogResult.None;
            // A thread of its own instead of OnUiThread, because that helper's timer would close
            // the dialog without pressing OK and leave a different result.
            var thread = new Thread(() =>
            {
                box = new CipQuestionBox();
                Field<CheckBox>(box, "checkBoxX1").Checked = false;
                var ok = new System.Windows.Forms.Timer { Interval = 100 };
                // The timer stops itself before clicking, so OK is pressed exactly once, about 100
                // ms after the dialog's loop starts pumping.
                ok.Tick += (s, e) => { ok.Stop(); Field<Button>(box, "btnOK").PerformClick(); };
                ok.Start();
                // ShowDialog blocks until OK closes the box and returns the result the button
                // sets.
                result = box.ShowDialog();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // The join waits at most 30 seconds, so a dialog that never closes fails the test
            // instead of hanging it.
            Assert.True(thread.Join(30000));
            Assert.Equal(DialogResult.OK, result);
            // With the box unchecked before the dialog was shown, answering OK must leave TakePart
            // false.
            Assert.False(box.TakePart);
        }
    }
}
