/*
 * Runs a multi-page wizard that fills one ODBCDefinition with a data source type, connection
 * details, a table, view, stored procedure, SQL statement or file, and any parameters. Choosing a
 * type on the first page rebuilds the wizard's page list so that only that type's pages remain.
 * Each later Next or Finish handler validates its page, writes into the shared _odbcDefinition and
 * often loads data for the next page, such as the object names or parameter controls. A Finish
 * handler that succeeds sets DialogResult.OK and closes the form, and callers then read
 * OdbcDefinition. Add* methods append to the end of WizardPages, so the order of calls in the
 * Configure methods decides the order of the pages.
 */
namespace SydaVan.Winforms.Designer.DpsImportControls
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.SqlClient;
	using System.Drawing;
	using System.IO;
	using System.Windows.Forms;
	using DevComponents.DotNetBar;
	using DevComponents.DotNetBar.Controls;
	using MySql.Data.MySqlClient;
	using SydaVan.LL.FileAnalyserObjects;
	using SydaVan.LL.Swift.Fixed;
	using SydaVan.LL.TSBdataReader;

	public class frmODBCwizard : Form
	{

		#region Constructor & Vars

		/// <summary>
		/// The same instance that every handler below writes into. Fields already written stay in
		/// it even when a later page cancels.
		/// </summary>
		public SydaVan.LL.FileAnalyserObjects.ODBCDefinition OdbcDefinition { get { return _odbcDefinition; } }
		
		
		/// <summary>
		/// The value is kept on the definition, not on the form. GetDataBaseNams passes it as the
		/// second format argument of the connection string it uses to list databases.
		/// </summary>
		public int TimeOut
		{
			set { _odbcDefinition.Timeout = value; }
			get { return _odbcDefinition.Timeout; }
		}

		/// <summary>
		/// The one definition for the whole wizard. The readers built below (SqlReader,
		/// TSBSQLiteReader, CYSALINMySqlReader, CysalinXmlReader, ODBCreader) are all built from
		/// it, so they see whatever earlier pages have written.
		/// </summary>
		SydaVan.LL.FileAnalyserObjects.ODBCDefinition _odbcDefinition = new SydaVan.LL.FileAnalyserObjects.ODBCDefinition();
		/// <summary>
		/// One editor control for each Input or InputOutput parameter of the chosen SQL Server
		/// stored procedure. It is null until GetParameters first runs, and the Parameters page's
		/// Finish handler reads it back.
		/// </summary>
		private List<ucSQLparameter> _sqlparameters;
		/// <summary>
		/// MySQL counterpart of _sqlparameters. GetMYSQLParameters replaces it and the Parameters
		/// Finish handler reads it.
		/// </summary>
		private List<ucMySqlParameter> _MySQLParameters;
		/// <summary>
		/// The checkboxes that SetTableControls builds for XML tables. The XmlTables Finish handler
		/// turns each one into an XmlTableDefinition.
		/// </summary>
		List<CheckBoxX> _selectedTables;

		private WizardPage _sqlServerPage;
		private WizardPage _loginPage;
		private WizardPage _extractionPage;
		private WizardPage _tablesPage;
		private WizardPage _sqlStatementPage;
		private WizardPage _filePage;
		private WizardPage _parametersPage;
		private WizardPage _xmlTablesPage;
		private WizardPage _mySqlPage;

		private IContainer components;
		private Wizard wizard;
		private WizardPage wizardPageDataType;
		private WizardPage wizardPageSqlServer;
		private ComboBox cbxServers;
		private CheckBoxX cbxDataType1;
		private CheckBoxX cbxDataType7;
		private CheckBoxX cbxDataType6;
		private CheckBoxX cbxDataType5;
		private CheckBoxX cbxDataType8;
		private LabelX lblServer;
		private WizardPage wizardPageLogin;
		private LabelX lblDatabase;
		private ComboBox cbx2DataBase;
		private TextBoxX txtPassword;
		private LabelX lblPassword;
		private LabelX lblUserId;
		private WizardPage wizardPageExtraction;
		private CheckBoxX cbxExtractionStoredProc;
		private CheckBoxX cbxExtraction3;
		private CheckBoxX cbxExtraction1;
		private CheckBoxX cbxExtraction2;
		private WizardPage wizardPageTables;
		private ListBox lbxTables;
		private WizardPage wizardPageSqlStatement;
		private WizardPage wizardPageFile;
		private ButtonX btnBrowse;
		private TextBoxX txtFileName;
		private CheckBoxX cbxDataType2;
		private WizardPage wizardPageParameters;
		private CheckBoxX cbxDataType3;
		private WizardPage wizardPageXmlTables;
		private OpenFileDialog openFileDialog;
		private Panel pnlTables;
		private Panel pnlFilter;
		private TextBoxX txtUserId;
		private LabelX lblNoParameters;
		private CheckBoxX cbxHidePassword;
		private RichTextBox rtbSqlStatement;
		private CheckBoxX cbxDataType4;
		private CheckBoxX cbxMySqlHidePassword;
		private WizardPage wizardPageMySql;
		private TextBoxX txtMySqlServer;
		private TextBoxX txtMySqlDatabase;
		private LabelX lblMySqlDatabase;
		private LabelX lblMySqlServer;
		private TextBoxX txtMySqlUserId;
		private TextBoxX txtMySqlPassword;
		private LabelX lblMySqlPassword;
		private LabelX lblMySqlUserId;
		private LabelX lblnoTables;
		private HelpProvider helpProvider;
		
		/// <summary>
		/// InitialisePageReferences must follow InitializeComponent, because before it the designer
		/// page fields are still null. The 15 is stored on the definition through TimeOut.
		/// </summary>
		public frmODBCwizard()
		{
			this.InitializeComponent();
			InitialisePageReferences();
			this.TimeOut = 15;
		}

		#endregion
		#region Local Methods

		/// <summary>
		/// Fills the server combo from SqlLocator.GetServers. When exactly one server is found it
		/// is selected, and that selection raises cbxServers_SelectedIndexChanged, which loads the
		/// server's databases straight away. The wait cursor is shown while the lookup runs and the
		/// earlier cursor is put back afterwards.
		/// </summary>
		private void GetServerList()
		{
			string[] servers = default;
			Cursor cur = Cursor;

			this.Cursor = Cursors.WaitCursor;
			cbxServers.Items.Clear();
			servers = SqlLocator.GetServers();

			// A null result shows a message. An empty array takes this branch instead and leaves
			// the combo empty with no message.
			if (servers != default)
			{
				foreach (string server in servers)
					cbxServers.Items.Add(server);

				if (servers.Length == 1)
					cbxServers.SelectedIndex = 0;
			}
			else
			{
				MessageBox.Show(StringTable.Lookup(69057));
			}
			this.Cursor = cur;
		}

		/// <summary>
		/// The combo is cleared, then the server's database names are added. Connection errors are
		/// caught and shown with the server name.
		/// </summary>
		private void GetDataBaseNams(string server)
		{
			cbx2DataBase.Items.Clear();
			try
			{
				// The connection string is a looked-up format string that gets the server as {0}
				// and TimeOut as {1}.
				using (SqlConnection connection = new SqlConnection(String.Format(StringTable.Lookup(69091), server, TimeOut)))
				{
					connection.Open();
					// Reads a schema collection whose name comes from the string table. Each row's
					// looked-up column becomes one entry in the database combo.
					DataTable databases = connection.GetSchema(StringTable.Lookup(68933));
					connection.Close();

					foreach (DataRow row in databases.Rows)
					{
						cbx2DataBase.Items.Add(row[StringTable.Lookup(68950)]);
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(68964), server, ex.Message), StringTable.Lookup(69335), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}			
		}
		
		/// <summary>
		/// Builds one editor control for each input parameter of the stored procedure.
		/// RemoveControlArrayObjects runs first so that controls from an earlier choice leave the
		/// panel. DeriveParameters asks the server for the parameter list over the definition's
		/// connection string. Controls are stacked from y = 5, each at the previous top plus its
		/// height. For example, two controls 30 pixels high land at 5 and 35, and controltop ends
		/// at 65.
		/// </summary>
		private void GetParameters(string storedProcedureName)
		{
			int position = 0;
			ucSQLparameter control = null;

			RemoveControlArrayObjects();

			try
			{
				int controltop = 5;
				_sqlparameters = new List<ucSQLparameter>();

				using (SqlConnection connection = new SqlConnection(_odbcDefinition.ConnectionString))
				using (SqlCommand cmd = new SqlCommand(storedProcedureName, connection))
				{
					connection.Open();
					cmd.CommandType = CommandType.StoredProcedure;

					SqlCommandBuilder.DeriveParameters(cmd);

					for (position = 0; position < cmd.Parameters.Count; position++)
					{
						ParameterDirection direction = cmd.Parameters[position].Direction;

						// Output and return-value parameters get no control, so only values the
						// user can supply are collected.
						if (direction != ParameterDirection.Input && direction != ParameterDirection.InputOutput)
							continue;

						control = new ucSQLparameter(cmd.Parameters[position]);
						control.Location = new System.Drawing.Point(0, controltop);
						pnlFilter.Controls.Add(control);
						_sqlparameters.Add(control);
						controltop += control.Height;
					}

					connection.Close();
					// The label shows only when controltop is still 5, meaning no parameter passed
					// the direction filter.
					lblNoParameters.Visible = (controltop == 5);
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(69371), _odbcDefinition.DatabaseName, storedProcedureName, ex.Message), StringTable.Lookup(69217), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// This is the MySQL version of GetParameters. CYSALINMySQLReader supplies the list for the
		/// current definition.
		/// </summary>
		private void GetMYSQLParameters()
		{
			RemoveControlArrayObjects();

			try
			{
				int controltop = 5;
				_MySQLParameters = new List<ucMySqlParameter>();
				// This runs after the Tables page has set ExtractionCriteria, and the error
				// message below reports that name. The controls are stacked the same way as in
				// GetParameters.
				List<MySqlParameter> parms = new CYSALINMySqlReader(_odbcDefinition).GetParameters();

				foreach (MySqlParameter parameter in parms)
				{
					ucMySqlParameter control = new ucMySqlParameter(parameter);
					_MySQLParameters.Add(control);
					control.Location = new Point(0, controltop);
					wizardPageParameters.Controls.Add(control);
					pnlFilter.Controls.Add(control);
					controltop += control.Height;
				}

				lblNoParameters.Visible = controltop == 5;
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(69122), _odbcDefinition.DatabaseName, _odbcDefinition.ExtractionCriteria, ex.Message), StringTable.Lookup(69589), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Takes both kinds of parameter control out of pnlFilter. The lists themselves are not
		/// cleared, because each caller replaces its list straight after. The null checks cover the
		/// first call, before either list exists.
		/// </summary>
		private void RemoveControlArrayObjects()
		{
			if ((_sqlparameters != default))
				foreach (ucSQLparameter control in _sqlparameters)
					pnlFilter.Controls.Remove(control);

			if (_MySQLParameters != default)
				foreach (ucMySqlParameter control in _MySQLParameters)
					pnlFilter.Controls.Remove(control);
		}

		/// <summary>
		/// Builds one checkbox per XML table name at x = 54, starting at y = 2 and 18 pixels apart,
		/// so the third table sits at y = 38. Every box starts checked, so the XmlTables Finish
		/// check passes unless the user unchecks all of them. It runs from the File page's Next
		/// handler for XML only.
		/// </summary>
		private void SetTableControls()
		{
			int offset = default;
			CheckBoxX item = default;

			try
			{
				RemoveTableControls();
				offset = 2;
				_selectedTables = new List<CheckBoxX>();

				foreach (string sTable in new CysalinXmlReader(_odbcDefinition).TableNames)
				{
					item = new CheckBoxX();
					item.BackgroundStyle.CornerType = eCornerType.Square;
					item.Text = sTable;
					item.Location = new System.Drawing.Point(54, offset);
					item.Size = new System.Drawing.Size(150, 23);
					item.Checked = true;
					pnlTables.Controls.Add(item);
					_selectedTables.Add(item);
					offset += 18;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(69626), ex.Message));
			}
		}

		/// <summary>
		/// Removes the old checkboxes from the panel and empties the list, so picking another file
		/// does not stack new boxes on top of stale ones.
		/// </summary>
		private void RemoveTableControls()
		{
			if (_selectedTables != null)
			{
				foreach (CheckBoxX item in _selectedTables)
					pnlTables.Controls.Remove(item);

				_selectedTables.Clear();
			}
		}

		private void AddSqlStatementPage()
		{
			if (wizard.WizardPages.IndexOf(_sqlStatementPage) == -1)
				wizard.WizardPages.Add(_sqlStatementPage);
		}

		private void RemoveSqlStatementPage()
		{
			if (wizard.WizardPages.IndexOf(_sqlStatementPage) != -1)
				wizard.WizardPages.Remove(_sqlStatementPage);
		}

		private void AddParametersPage()
		{
			if (wizard.WizardPages.IndexOf(_parametersPage) == -1)
				wizard.WizardPages.Add(_parametersPage);
		}

		private void RemoveParametersPage()
		{
			if (wizard.WizardPages.IndexOf(_parametersPage) != -1)
				wizard.WizardPages.Remove(_parametersPage);

			// Leaving the stored-procedure path also throws away any parameters collected before,
			// so a later Finish starts from an empty collection.
			_odbcDefinition.Parameters = new ParameterDefinitionCollection();
		}

		private void AddTablesPage()
		{
			if (wizard.WizardPages.IndexOf(_tablesPage) == -1)
				wizard.WizardPages.Add(_tablesPage);
		}

		private void RemoveTablesPage()
		{
			if (wizard.WizardPages.IndexOf(_tablesPage) != -1)
				wizard.WizardPages.Remove(_tablesPage);
		}

		private void AddMySqlPage()
		{
			if (wizard.WizardPages.IndexOf(_mySqlPage) == -1)
				wizard.WizardPages.Add(_mySqlPage);
		}

		private void RemoveMySqlPage()
		{
			if (wizard.WizardPages.IndexOf(_mySqlPage) != -1)
				wizard.WizardPages.Remove(_mySqlPage);
		}

		private void AddFilePage()
		{
			if (wizard.WizardPages.IndexOf(_filePage) == -1)
				wizard.WizardPages.Add(_filePage);
		}

		private void RemoveFilePage()
		{
			if (wizard.WizardPages.IndexOf(_filePage) != -1)
				wizard.WizardPages.Remove(_filePage);
		}

		private void AddSqlServerPage()
		{
			if (wizard.WizardPages.IndexOf(_sqlServerPage) == -1)
				wizard.WizardPages.Add(_sqlServerPage);
		}

		private void RemoveSqlServerPage()
		{
			if (wizard.WizardPages.IndexOf(_sqlServerPage) != -1)
				wizard.WizardPages.Remove(_sqlServerPage);
		}

		private void AddLoginPage()
		{
			if (wizard.WizardPages.IndexOf(_loginPage) == -1)
				wizard.WizardPages.Add(_loginPage);
		}

		private void RemoveLoginPage()
		{
			if (wizard.WizardPages.IndexOf(_loginPage) != -1)
				wizard.WizardPages.Remove(_loginPage);
		}

		private void AddExtractionPage()
		{
			if (wizard.WizardPages.IndexOf(_extractionPage) == -1)
				wizard.WizardPages.Add(_extractionPage);
		}

		private void RemoveExtractionPage()
		{
			if (wizard.WizardPages.IndexOf(_extractionPage) != -1)
				wizard.WizardPages.Remove(_extractionPage);
		}

		private void AddXmlTablesPage()
		{
			if (wizard.WizardPages.IndexOf(_xmlTablesPage) == -1)
				wizard.WizardPages.Add(_xmlTablesPage);
		}

		private void RemoveXmlTablesPage()
		{
			if (wizard.WizardPages.IndexOf(_xmlTablesPage) != -1)
				wizard.WizardPages.Remove(_xmlTablesPage);
		}

		/// <summary>
		/// The first page is never removed, so the SQL Server order is DataType, SqlServer, Login,
		/// Extraction, Tables. Tables is removed before it is re-added so that it always ends up
		/// last. The stored-procedure option is shown again here because ConfigureSqlitePages hides
		/// it.
		/// </summary>
		private void ConfigureSqlPages()
		{
			RemoveFilePage();
			RemoveSqlStatementPage();
			RemoveParametersPage();
			RemoveXmlTablesPage();
			RemoveTablesPage();
			RemoveMySqlPage();
			AddSqlServerPage();
			AddLoginPage();
			AddExtractionPage();
			AddTablesPage();
			cbxExtractionStoredProc.Visible = true;
		}

		/// <summary>
		/// Leaves only DataType and File. The File page's Finish handler then ends the wizard with
		/// the file path as ExtractionCriteria.
		/// </summary>
		private void ConfigureAccessPages()
		{
			RemoveSqlServerPage();
			RemoveLoginPage();
			RemoveExtractionPage();
			RemoveSqlStatementPage();
			RemoveXmlTablesPage();
			RemoveParametersPage();
			RemoveTablesPage();
			RemoveMySqlPage();
			AddFilePage();
		}

		/// <summary>
		/// This removes the tables and parameters pages before re-adding tables. That way, file,
		/// extraction and tables come in that order.
		/// </summary>
		private void ConfigureSqlitePages()
		{
			RemoveSqlServerPage();
			RemoveLoginPage();
			RemoveExtractionPage();
			RemoveSqlStatementPage();
			RemoveXmlTablesPage();
			RemoveParametersPage();
			RemoveTablesPage();
			RemoveMySqlPage();
			AddFilePage();
			AddExtractionPage();
			AddTablesPage();
			cbxExtractionStoredProc.Visible = false;
		}

		/// <summary>
		/// Order is DataType, File, XmlTables. The File page's Next handler builds the table
		/// checkboxes that XmlTables shows.
		/// </summary>
		private void ConfigureXmlPages()
		{
			RemoveSqlServerPage();
			RemoveTablesPage();
			RemoveLoginPage();
			RemoveExtractionPage();
			RemoveSqlStatementPage();
			RemoveParametersPage();
			RemoveMySqlPage();
			AddFilePage();
			AddXmlTablesPage();
		}

		/// <summary>
		/// Order is DataType, MySql, Extraction, Tables. This method does not change whether the
		/// stored-procedure option is visible, so that stays as the last SQL Server or SQLite setup
		/// left it.
		/// </summary>
		private void ConfigureMySqlPages()
		{
			RemoveSqlServerPage();
			RemoveLoginPage();
			RemoveExtractionPage();
			RemoveSqlStatementPage();
			RemoveXmlTablesPage();
			RemoveParametersPage();
			RemoveTablesPage();
			RemoveFilePage();
			AddMySqlPage();
			AddExtractionPage();
			AddTablesPage();
		}

		private void InitialisePageReferences()
		{
			_tablesPage = wizardPageTables;
			_extractionPage = wizardPageExtraction;
			_loginPage = wizardPageLogin;
			_sqlServerPage = wizardPageSqlServer;
			_filePage = wizardPageFile;
			_sqlStatementPage = wizardPageSqlStatement;
			_parametersPage = wizardPageParameters;
			_xmlTablesPage = wizardPageXmlTables;
			_mySqlPage = wizardPageMySql;
		}

		/// <summary>
		/// ExtractType is set before SetTablesPageText so the page title matches tables. Each name
		/// goes through a looked-up format string, and the formatted entry is what the Tables page
		/// later stores as ExtractionCriteria.
		/// </summary>
		private void LoadSqliteTables()
		{
			try
			{
				lbxTables.Items.Clear();
				_odbcDefinition.ExtractType = ODBCExtractionType.Table;
				SetTablesPageText();

				foreach (string table in new TSBSQLiteReader(_odbcDefinition).GetTableNames())
					lbxTables.Items.Add(String.Format(StringTable.Lookup(65713), table));
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(65727), _odbcDefinition.FileFormat, ex.Message));
			}
		}

		/// <summary>
		/// Same as LoadSqliteTables but for views, with its own format string for each entry and
		/// for the error message.
		/// </summary>
		private void LoadSqliteViews()
		{
			try
			{
				lbxTables.Items.Clear();
				_odbcDefinition.ExtractType = ODBCExtractionType.View;
				SetTablesPageText();

				foreach (string view in new TSBSQLiteReader(_odbcDefinition).GetTableNames())
					lbxTables.Items.Add(String.Format(StringTable.Lookup(65647), view));
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(65542), _odbcDefinition.FileFormat, ex.Message));
			}
		}

		/// <summary>
		/// The query is a looked-up format string with objectType as {0}. Each row formats two
		/// looked-up columns into one list entry. For stored procedures, that entry is later passed
		/// to GetParameters as the command text. Any failure shows a message naming the object type
		/// and database; the exception text is not shown.
		/// </summary>
		private void LoadSqlServerObjects(string objectType)
		{
			SetTablesPageText();
			lbxTables.Items.Clear();
			string query = String.Format(StringTable.Lookup(66010), objectType);

			try
			{
				using (SqlConnection connection = new SqlConnection(_odbcDefinition.ConnectionString))
				{
					SqlCommand cmd = new SqlCommand(query, connection);
					connection.Open();
					SqlDataReader reader = cmd.ExecuteReader();

					while (reader.Read())
						lbxTables.Items.Add(String.Format(StringTable.Lookup(65859), reader[StringTable.Lookup(65879)], reader[StringTable.Lookup(65882)]));

					connection.Close();
				}
			}
			catch (Exception)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(65895), objectType, _odbcDefinition.DatabaseName), StringTable.Lookup(65803), MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		/// <summary>
		/// Sets the Tables page title and description from ExtractType. For any other type, such as
		/// SqlStatment, the current texts stay as they are.
		/// </summary>
		private void SetTablesPageText()
		{
			switch (_odbcDefinition.ExtractType)
			{
				case ODBCExtractionType.Table:
					wizardPageTables.PageTitle = WizardTexts.TablesPageTitle;
					wizardPageTables.PageDescription = WizardTexts.TablesPageDescription;
					break;
				case ODBCExtractionType.View:
					wizardPageTables.PageTitle = WizardTexts.ViewsPageTitle;
					wizardPageTables.PageDescription = WizardTexts.ViewsPageDescription;
					break;
				case ODBCExtractionType.StoredProc:
					wizardPageTables.PageTitle = WizardTexts.StoredProceduresPageTitle;
					wizardPageTables.PageDescription = WizardTexts.StoredProceduresPageDescription;
					break;
			}
		}

		/// <summary>
		/// Probes the source before a SQL statement is accepted: SQL Server runs SELECT 1 through
		/// SqlReader, and SQLite lists its tables. Other source types pass with no check. Any
		/// exception shows its message and returns false, which keeps the dialog open.
		/// </summary>
		private bool IsConnectionValid()
		{
			bool kitty = true;

			try
			{
				ODBCDataType actype = _odbcDefinition.DataSourceType;

				if (actype == ODBCDataType.SQL)
				{
					SqlReader reader = new SqlReader(_odbcDefinition);
					reader.GetDataReader("SELECT 1").Close();
				}
				else if (actype == ODBCDataType.SQLite)
				{
					TSBSQLiteReader reader = new TSBSQLiteReader(_odbcDefinition);
					reader.GetTableNames();
				}
			}
			catch (Exception x)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(66142), x.Message));
				kitty = false;
			}

			return kitty;
		}

		/// <summary>
		/// Opens the definition's connection string and runs a looked-up command as a login check.
		/// The Login page's Next handler cancels the page change when this returns false.
		/// </summary>
		private bool ConnectSqlServer()
		{
			bool kitty = true;

			try
			{
				SqlConnection connection = new SqlConnection(_odbcDefinition.ConnectionString);
				connection.Open();
				new SqlCommand(StringTable.Lookup(66059), connection).ExecuteReader();
				connection.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
				kitty = false;
			}

			return kitty;
		}

		/// <summary>
		/// Fills the lbxTables list box with MySQL object names of the given type through
		/// CYSALINMySqlReader. An error shows a message and leaves the list as far as it got. kitty
		/// is true in every path.
		/// </summary>
		private bool AddTablesToCheckBoxs(ODBCExtractionType type)
		{
			bool kitty = true;

			lbxTables.Items.Clear();
			SetTablesPageText();
			_odbcDefinition.ExtractType = type;

			try
			{
				foreach (string table in new CYSALINMySqlReader(_odbcDefinition).GetObjectNames(type))
					lbxTables.Items.Add(table);
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(66095), _odbcDefinition.DatabaseName, ex.Message));
			}

			return kitty;
		}

		/// <summary>
		/// Asks ODBCreader for the field names of the current definition as a last check before the
		/// Parameters page closes the dialog. A failure shows the extraction criteria and the
		/// error, and returns false.
		/// </summary>
		private bool EstablishODBCconnection()
		{
			bool kitty = true;

			try
			{
				SydaVan.LL.TSBdataReader.ODBCreader reader = new ODBCreader(_odbcDefinition);
				reader.GetFieldNames();
			}
			catch (Exception t)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(66517), _odbcDefinition.ExtractionCriteria, t.Message));
				kitty = false;
			}

			return kitty;
		}

		#endregion
		#region Events

		private void cbxServers_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The guard skips the -1 index that the combo reports when its items are cleared.
			if (cbxServers.SelectedIndex > -1)
				GetDataBaseNams(cbxServers.Items[cbxServers.SelectedIndex].ToString());
		}

		private void cbx2DataBase_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The name is written as soon as it is selected. The SqlServer page's Next handler
			// writes it again from SelectedItem.
			if (cbx2DataBase.SelectedIndex > -1)
				_odbcDefinition.DatabaseName = cbx2DataBase.Items[cbx2DataBase.SelectedIndex].ToString();
		}

		/// <summary>
		/// Each data-type radio's Tag holds the integer code of an ODBCDataType. Convert.ToInt32
		/// throws if a Tag is not an integer string.
		/// </summary>
		private void cbxDataType_CheckedChanged(object sender, EventArgs e)
		{
			int checker = Convert.ToInt32(((CheckBoxX)sender).Tag.ToString());
			_odbcDefinition.DataSourceType = (ODBCDataType)checker;
		}

		/// <summary>
		/// Same Tag scheme as the data-type radios, cast to ODBCExtractionType.
		/// </summary>
		private void cbxExtraction_CheckedChanged(object sender, EventArgs e)
		{
			int checker = Convert.ToInt32(((CheckBoxX)sender).Tag.ToString());
			_odbcDefinition.ExtractType = (ODBCExtractionType)checker;
		}

		/// <summary>
		/// Next on the first page clears the connection string, records the format name from
		/// FileEnums, and rebuilds the page list for the chosen type before the wizard moves on. A
		/// type that is not listed in the switch leaves the pages as they are.
		/// </summary>
		private void wizardPageDataType_NextButtonClick(object sender, CancelEventArgs e)
		{
			_odbcDefinition.ConnectionString = "";

			switch (_odbcDefinition.DataSourceType)
			{
				case ODBCDataType.Access:
					_odbcDefinition.FileFormat = FileEnums.Format.Access.ToString();
					ConfigureAccessPages();
					break;
				case ODBCDataType.SQL:
					_odbcDefinition.FileFormat = FileEnums.Format.SQL.ToString();
					ConfigureSqlPages();
					break;
				case ODBCDataType.SQLite:
					_odbcDefinition.FileFormat = FileEnums.Format.SQLite.ToString();
					ConfigureSqlitePages();
					break;
				case ODBCDataType.Xml:
					_odbcDefinition.FileFormat = FileEnums.Format.XML.ToString();
					ConfigureXmlPages();
					break;
				case ODBCDataType.MySQL:
					_odbcDefinition.FileFormat = FileEnums.Format.MySQL.ToString();
					ConfigureMySqlPages();
					break;
			}
		}

		/// <summary>
		/// Arranges the pages for the chosen extraction type and loads lbxTables before the Tables
		/// page opens. Table and view loading covers SQL Server, SQLite and MySQL; stored
		/// procedures cover SQL Server and MySQL. For stored procedures, Tables is added before
		/// Parameters so that Parameters comes after it. A SQL statement removes Tables, and the
		/// SqlStatement page finishes the wizard.
		/// </summary>
		private void wizardPageExtraction_NextButtonClick(object sender, CancelEventArgs e)
		{
			switch (_odbcDefinition.ExtractType)
			{
				case ODBCExtractionType.Table:
					RemoveSqlStatementPage();
					RemoveParametersPage();
					AddTablesPage();

					switch (_odbcDefinition.DataSourceType)
					{
						case ODBCDataType.SQL:
							LoadSqlServerObjects(StringTable.Lookup(69449));
							break;
						case ODBCDataType.SQLite:
							LoadSqliteTables();
							break;
						case ODBCDataType.MySQL:
							AddTablesToCheckBoxs(ODBCExtractionType.Table);
							break;
					}
					break;
				case ODBCExtractionType.StoredProc:
					AddTablesPage();
					RemoveSqlStatementPage();
					AddParametersPage();

					switch (_odbcDefinition.DataSourceType)
					{
						case ODBCDataType.SQL:
							LoadSqlServerObjects(StringTable.Lookup(69456));
							break;
						case ODBCDataType.MySQL:
							AddTablesToCheckBoxs(ODBCExtractionType.StoredProc);
							break;
					}
					break;
				case ODBCExtractionType.View:
					RemoveSqlStatementPage();
					RemoveParametersPage();
					AddTablesPage();

					switch (_odbcDefinition.DataSourceType)
					{
						case ODBCDataType.SQL:
							LoadSqlServerObjects(StringTable.Lookup(69467));
							break;
						case ODBCDataType.SQLite:
							LoadSqliteViews();
							break;
						case ODBCDataType.MySQL:
							AddTablesToCheckBoxs(ODBCExtractionType.View);
							break;
					}
					break;
				case ODBCExtractionType.SqlStatment:
					AddSqlStatementPage();
					RemoveParametersPage();
					RemoveTablesPage();
					break;
			}
		}

		/// <summary>
		/// Credentials are copied from the text boxes before ConnectSqlServer opens the connection.
		/// A failed login keeps the user on this page.
		/// </summary>
		private void wizardPageLogin_NextButtonClick(object sender, CancelEventArgs e)
		{
			_odbcDefinition.ConnectionString = "";
			_odbcDefinition.Username = txtUserId.Text;
			_odbcDefinition.Password = txtPassword.Text;

			if (!ConnectSqlServer())
				e.Cancel = true;
		}

		/// <summary>
		/// A missing server and a missing database are checked separately, and each one shows its
		/// own message and cancels the page change.
		/// </summary>
		private void wizardPageSqlServer_NextButtonClick(object sender, CancelEventArgs e)
		{
			if (cbxServers.SelectedIndex <= -1)
			{
				MessageBox.Show(StringTable.Lookup(69473));
				e.Cancel = true;
			}
			else
				_odbcDefinition.ServerName = cbxServers.SelectedItem.ToString();

			if (cbx2DataBase.SelectedIndex > -1)
			{
				_odbcDefinition.DatabaseName = cbx2DataBase.SelectedItem.ToString();
				return;
			}

			MessageBox.Show(StringTable.Lookup(69496));
			e.Cancel = true;
		}

		/// <summary>
		/// The selected entry becomes ExtractionCriteria. For SQL Server and MySQL the parameter
		/// controls are built here, so they already exist when the Parameters page opens.
		/// </summary>
		private void wizardPageTables_NextButtonClick(object sender, CancelEventArgs e)
		{
			if (lbxTables.SelectedIndex < 0)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(69393), _odbcDefinition.ExtractType));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.ExtractionCriteria = lbxTables.SelectedItem.ToString();

			ODBCDataType actype = _odbcDefinition.DataSourceType;

			if (actype == ODBCDataType.SQL)
				GetParameters(_odbcDefinition.ExtractionCriteria);
			else if (actype == ODBCDataType.MySQL)
				GetMYSQLParameters();
		}

		/// <summary>
		/// Needs a non-empty path to a file that exists. For XML the table checkboxes are built
		/// here from the file just recorded.
		/// </summary>
		private void wizardPageFile_NextButtonClick(object sender, CancelEventArgs e)
		{
			if (txtFileName.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(65751));
				e.Cancel = true;
				return;
			}

			if (!File.Exists(txtFileName.Text))
			{
				MessageBox.Show(String.Format(StringTable.Lookup(65791), _odbcDefinition.FileFormat));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.Filepath = txtFileName.Text;

			if (_odbcDefinition.DataSourceType == ODBCDataType.Xml)
				SetTableControls();
		}

		private void wizardPageSqlServer_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
		{
			if (cbxServers.Items.Count == 0)
				GetServerList();
		}

		/// <summary>
		/// The typed statement becomes ExtractionCriteria. If IsConnectionValid fails, the dialog
		/// just stays open.
		/// </summary>
		private void wizardPageSqlStatement_FinishButtonClick(object sender, CancelEventArgs e)
		{
			_odbcDefinition.ExtractionCriteria = rtbSqlStatement.Text;

			if (IsConnectionValid())
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		/// <summary>
		/// With no selection it shows a message and returns without closing. Otherwise the selected
		/// entry is stored and the dialog closes with OK.
		/// </summary>
		private void wizardPageTables_FinishButtonClick(object sender, CancelEventArgs e)
		{
			if (lbxTables.SelectedIndex < 0)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(65827), _odbcDefinition.ExtractType));
				return;
			}

			_odbcDefinition.ExtractionCriteria = lbxTables.SelectedItem.ToString();
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Same path checks as the Next handler, but here the path also becomes ExtractionCriteria
		/// before the dialog closes.
		/// </summary>
		private void wizardPageFile_FinishButtonClick(object sender, CancelEventArgs e)
		{
			if (txtFileName.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(65855));
				e.Cancel = true;
				return;
			}

			if (!File.Exists(txtFileName.Text))
			{
				MessageBox.Show(String.Format(StringTable.Lookup(66267), _odbcDefinition.FileFormat));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.ExtractionCriteria = txtFileName.Text;
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// Rebuilds Parameters from the controls for the current source type. The type is stored as
		/// the enum name, for example SqlDbType.Int becomes "Int", and the value as
		/// Value.ToString(). EstablishODBCconnection must succeed or the page change is cancelled.
		/// </summary>
		private void wizardPageParameters_FinishButtonClick(object sender, CancelEventArgs e)
		{
			_odbcDefinition.Parameters = new ParameterDefinitionCollection();

			ODBCDataType actype = _odbcDefinition.DataSourceType;

			if (actype == ODBCDataType.SQL)
			{
				if (_sqlparameters.Count > 0)
				{
					foreach (ucSQLparameter control in _sqlparameters)
					{
						ParameterDefinition definition = new ParameterDefinition();
						definition.ParameterName = control.DefinedSqlParameter.ParameterName;
						definition.ParameterType = control.DefinedSqlParameter.SqlDbType.ToString();
						definition.ParameterValue = control.DefinedSqlParameter.Value.ToString();
						_odbcDefinition.Parameters.Add(definition);
					}
				}
			}
			else if (actype == ODBCDataType.MySQL)
			{
				if (_MySQLParameters.Count > 0)
				{
					foreach (ucMySqlParameter control in _MySQLParameters)
					{
						ParameterDefinition definition = new ParameterDefinition();
						definition.ParameterName = control.DefinedSqlParameter.ParameterName;
						definition.ParameterType = control.DefinedSqlParameter.MySqlDbType.ToString();
						definition.ParameterValue = control.DefinedSqlParameter.Value.ToString();
						_odbcDefinition.Parameters.Add(definition);
					}
				}
			}

			if (EstablishODBCconnection())
			{
				DialogResult = DialogResult.OK;
				this.Close();
			}
			else
				e.Cancel = true;
		}

		/// <summary>
		/// Every table is recorded with its Include flag, checked or not. Finish needs at least one
		/// checked box. For example, three tables with one checked give three definitions, and
		/// kitty becomes true.
		/// </summary>
		private void wizardPageXmlTables_FinishButtonClick(object sender, CancelEventArgs e)
		{
			bool kitty = false;

			_odbcDefinition.XmlTables = new XmlTableDefinitionCollection();

			foreach (CheckBoxX item in _selectedTables)
			{
				XmlTableDefinition table = new XmlTableDefinition();
				table.TableName = item.Text;
				table.Include = item.Checked;
				_odbcDefinition.XmlTables.Add(table);

				if (item.Checked)
					kitty = true;
			}

			if (!kitty)
			{
				MessageBox.Show(StringTable.Lookup(66187));
				e.Cancel = true;
				return;
			}

			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// A confirmed, non-empty choice updates both the definition's Filepath and the text box
		/// that the File page handlers check.
		/// </summary>
		private void buttonBrowse_Click(object sender, EventArgs e)
		{
			DialogResult res = openFileDialog.ShowDialog();

			if (res == DialogResult.OK && openFileDialog.FileName != "")
			{
				_odbcDefinition.Filepath = openFileDialog.FileName;
				txtFileName.Text = openFileDialog.FileName;
			}
		}

		/// <summary>
		/// Char.MinValue, which is '\0', turns masking off so the password shows as plain text.
		/// </summary>
		private void cbPassword_CheckedChanged(object sender, EventArgs e)
		{
			if (cbxHidePassword.Checked)
				txtPassword.PasswordChar = '*';
			else
				txtPassword.PasswordChar = Char.MinValue;
		}

		/// <summary>
		/// With Caps Lock on, the upper-cased key name is compared with a looked-up string, and on
		/// a match one message is shown and the method returns. Otherwise, with Num Lock on,
		/// another message appears on every key press.
		/// </summary>
		private void rtbSqlStatement_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
		{
			if (Console.CapsLock)
			{
				Keys key = e.KeyCode;

				if (key.ToString().ToUpper() == StringTable.Lookup(66555))
				{
					MessageBox.Show(StringTable.Lookup(66449));
					return;
				}
			}

			if (Console.NumberLock)
				MessageBox.Show(StringTable.Lookup(66373));
		}

		/// <summary>
		/// Checks server, database and user ID in that order, and the first empty one stops with a
		/// message. Each accepted value is written to the definition before the next check.
		/// Building a CYSALINMySqlReader from the definition acts as the final check, and any
		/// exception it throws cancels the page change.
		/// </summary>
		private void wizardPageMySql_NextButtonClick(object sender, CancelEventArgs e)
		{
			_odbcDefinition.ConnectionString = "";

			if (txtMySqlServer.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(66408));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.ServerName = txtMySqlServer.Text;

			if (txtMySqlDatabase.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(66313));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.DatabaseName = txtMySqlDatabase.Text;

			if (txtMySqlUserId.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(66350));
				e.Cancel = true;
				return;
			}

			_odbcDefinition.Username = txtMySqlUserId.Text;

			if (txtMySqlPassword.Text == "")
			{
				MessageBox.Show(StringTable.Lookup(66773));
				e.Cancel = true;
			}
			else
				_odbcDefinition.Password = txtMySqlPassword.Text;

			try
			{
				new CYSALINMySqlReader(_odbcDefinition);
			}
			catch (Exception ex)
			{
				MessageBox.Show(String.Format(StringTable.Lookup(66803), ex.Message));
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Same masking toggle as cbPassword_CheckedChanged, for the MySQL password box.
		/// </summary>
		private void cbxMySqlPassword_CheckedChanged(object sender, EventArgs e)
		{
			if (cbxMySqlHidePassword.Checked)
				txtMySqlPassword.PasswordChar = '*';
			else
				txtMySqlPassword.PasswordChar = Char.MinValue;
		}

		/// <summary>
		/// With entries, the list is shown. With none, the list is hidden and a label names the
		/// database, using a text chosen by ExtractType. SqlStatment leaves the label text as it
		/// is.
		/// </summary>
		private void wizardPageTables_BeforePageDisplay(object sender, WizardCancelPageChangeEventArgs e)
		{
			if (lbxTables.Items.Count > 0)
			{
				lbxTables.Visible = true;
				lblnoTables.Visible = false;
				return;
			}

			lbxTables.Visible = false;
			lblnoTables.Visible = true;

			switch (_odbcDefinition.ExtractType)
			{
				case ODBCExtractionType.Table:
					lblnoTables.Text = String.Format(StringTable.Lookup(67013), _odbcDefinition.DatabaseName);
					break;
				case ODBCExtractionType.View:
					lblnoTables.Text = String.Format(StringTable.Lookup(66587), _odbcDefinition.DatabaseName);
					break;
				case ODBCExtractionType.StoredProc:
					lblnoTables.Text = String.Format(StringTable.Lookup(67040), _odbcDefinition.DatabaseName);
					break;
			}
		}

		private void wizardPageDataType_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// Each help handler opens a topic ID from the string table in
			// helpProvider.HelpNamespace.
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66966));
		}

		private void wizardPageSqlServer_HelpButtonClick(object sender, CancelEventArgs e)
		{
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66963));
		}

		private void wizardPageLogin_HelpButtonClick(object sender, CancelEventArgs e)
		{
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66968));
		}

		private void wizardPageTables_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// The key is the definition's ToString, upper-cased. It picks the topic set, and a key
			// that matches neither looked-up string shows nothing.
			string DialogKey = Convert.ToString(_odbcDefinition).ToUpper();

			if (DialogKey == StringTable.Lookup(66981))
			{
				switch (_odbcDefinition.ExtractType)
				{
					case ODBCExtractionType.Table:
						Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(67001));
						break;
					case ODBCExtractionType.View:
						Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66886));
						break;
					case ODBCExtractionType.StoredProc:
						Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66883));
						break;
				}
			}
			else if (DialogKey == StringTable.Lookup(66977))
			{
				ODBCExtractionType extractionType = _odbcDefinition.ExtractType;

				if (extractionType == ODBCExtractionType.Table)
					Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66888));
				else if (extractionType == ODBCExtractionType.View)
					Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66901));
			}
		}

		private void wizardPageSqlStatement_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// Same key scheme as the Tables page help. Only the two listed keys open a topic.
			string DialogKey = Convert.ToString(_odbcDefinition).ToUpper();

			if (DialogKey == StringTable.Lookup(66932))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66820));
			else if (DialogKey == StringTable.Lookup(66941))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66817));
		}

		private void wizardPageParameters_HelpButtonClick(object sender, CancelEventArgs e)
		{
			Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66830));
		}

		private void wizardPageFile_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// Uses the same upper-cased key to choose between two File page topics.
			string DialogKey = Convert.ToString(_odbcDefinition).ToUpper();

			if (DialogKey == StringTable.Lookup(66834))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(66877));
			else if (DialogKey == StringTable.Lookup(66870))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(67308));
		}

		private void wizardPageExtraction_HelpButtonClick(object sender, CancelEventArgs e)
		{
			// Uses the same upper-cased key to choose between two Extraction page topics.
			string DialogKey = Convert.ToString(_odbcDefinition).ToUpper();

			if (DialogKey == StringTable.Lookup(67201))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(67151));
			else if (DialogKey == StringTable.Lookup(67239))
				Help.ShowHelp(this, helpProvider.HelpNamespace, HelpNavigator.TopicId, StringTable.Lookup(67156));
		}
		#endregion
		#region Designer

		/// <summary>
		/// Disposes the designer's components container along with the form.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. It registers all ten pages in a fixed order, which the Configure
		/// methods later prune. It wires each page's Next, Finish, Help and BeforePageDisplay
		/// handlers and gives each radio its Tag code. cbxDataType1 and cbxExtraction1 are set
		/// Checked before their CheckedChanged handlers are attached, so those first selections do
		/// not write to the definition; its own defaults stand until the user clicks. Several
		/// data-type radios start disabled and hidden.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmODBCwizard));
			this.wizard = new DevComponents.DotNetBar.Wizard();
			this.wizardPageDataType = new DevComponents.DotNetBar.WizardPage();
			this.cbxDataType4 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType3 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType7 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType6 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType5 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxDataType8 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.wizardPageSqlServer = new DevComponents.DotNetBar.WizardPage();
			this.lblDatabase = new DevComponents.DotNetBar.LabelX();
			this.cbx2DataBase = new System.Windows.Forms.ComboBox();
			this.lblServer = new DevComponents.DotNetBar.LabelX();
			this.cbxServers = new System.Windows.Forms.ComboBox();
			this.wizardPageLogin = new DevComponents.DotNetBar.WizardPage();
			this.cbxHidePassword = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.txtUserId = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.txtPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblPassword = new DevComponents.DotNetBar.LabelX();
			this.lblUserId = new DevComponents.DotNetBar.LabelX();
			this.wizardPageExtraction = new DevComponents.DotNetBar.WizardPage();
			this.cbxExtractionStoredProc = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxExtraction3 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxExtraction1 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.cbxExtraction2 = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.wizardPageTables = new DevComponents.DotNetBar.WizardPage();
			this.lblnoTables = new DevComponents.DotNetBar.LabelX();
			this.lbxTables = new System.Windows.Forms.ListBox();
			this.wizardPageSqlStatement = new DevComponents.DotNetBar.WizardPage();
			this.rtbSqlStatement = new System.Windows.Forms.RichTextBox();
			this.wizardPageFile = new DevComponents.DotNetBar.WizardPage();
			this.btnBrowse = new DevComponents.DotNetBar.ButtonX();
			this.txtFileName = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.wizardPageParameters = new DevComponents.DotNetBar.WizardPage();
			this.pnlFilter = new System.Windows.Forms.Panel();
			this.lblNoParameters = new DevComponents.DotNetBar.LabelX();
			this.wizardPageXmlTables = new DevComponents.DotNetBar.WizardPage();
			this.pnlTables = new System.Windows.Forms.Panel();
			this.wizardPageMySql = new DevComponents.DotNetBar.WizardPage();
			this.txtMySqlServer = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.txtMySqlDatabase = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblMySqlDatabase = new DevComponents.DotNetBar.LabelX();
			this.lblMySqlServer = new DevComponents.DotNetBar.LabelX();
			this.cbxMySqlHidePassword = new DevComponents.DotNetBar.Controls.CheckBoxX();
			this.txtMySqlUserId = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.txtMySqlPassword = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.lblMySqlPassword = new DevComponents.DotNetBar.LabelX();
			this.lblMySqlUserId = new DevComponents.DotNetBar.LabelX();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.helpProvider = new System.Windows.Forms.HelpProvider();
			this.wizard.SuspendLayout();
			this.wizardPageDataType.SuspendLayout();
			this.wizardPageSqlServer.SuspendLayout();
			this.wizardPageLogin.SuspendLayout();
			this.wizardPageExtraction.SuspendLayout();
			this.wizardPageTables.SuspendLayout();
			this.wizardPageSqlStatement.SuspendLayout();
			this.wizardPageFile.SuspendLayout();
			this.wizardPageParameters.SuspendLayout();
			this.pnlFilter.SuspendLayout();
			this.wizardPageXmlTables.SuspendLayout();
			this.wizardPageMySql.SuspendLayout();
			this.SuspendLayout();
			// 
			// wizard
			// 
			this.wizard.BackButtonText = StringTable.Lookup(67153);
			this.wizard.Cursor = System.Windows.Forms.Cursors.Default;
			this.wizard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.wizard.FinishButtonTabIndex = 3;
			this.wizard.FooterStyle.BackColor = System.Drawing.SystemColors.Control;
			this.wizard.FooterStyle.BackColorGradientAngle = 90;
			this.wizard.FooterStyle.BorderBottomWidth = 1;
			this.wizard.FooterStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard.FooterStyle.BorderLeftWidth = 1;
			this.wizard.FooterStyle.BorderRightWidth = 1;
			this.wizard.FooterStyle.BorderTop = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard.FooterStyle.BorderTopColor = System.Drawing.SystemColors.Control;
			this.wizard.FooterStyle.BorderTopWidth = 1;
			this.wizard.FooterStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizard.FooterStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.wizard.FooterStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.wizard.HeaderCaptionFont = new System.Drawing.Font(StringTable.Lookup(67160), 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizard.HeaderDescriptionFont = new System.Drawing.Font(StringTable.Lookup(67160), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.wizard.HeaderDescriptionIndent = 16;
			this.wizard.HeaderStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.wizard.HeaderStyle.BackColorGradientAngle = 90;
			this.wizard.HeaderStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Etched;
			this.wizard.HeaderStyle.BorderBottomWidth = 1;
			this.wizard.HeaderStyle.BorderColor = System.Drawing.SystemColors.Control;
			this.wizard.HeaderStyle.BorderLeftWidth = 1;
			this.wizard.HeaderStyle.BorderRightWidth = 1;
			this.wizard.HeaderStyle.BorderTopWidth = 1;
			this.wizard.HeaderStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizard.HeaderStyle.TextAlignment = DevComponents.DotNetBar.eStyleTextAlignment.Center;
			this.wizard.HeaderStyle.TextColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.wizard.LicenseKey = StringTable.Lookup(67189);
			this.wizard.Location = new System.Drawing.Point(0, 0);
			this.wizard.Name = StringTable.Lookup(67102);
			this.wizard.Size = new System.Drawing.Size(460, 360);
			this.wizard.TabIndex = 0;
			this.wizard.Tag = StringTable.Lookup(67110);
			this.wizard.WizardPages.AddRange(new DevComponents.DotNetBar.WizardPage[] {
				this.wizardPageDataType,
				this.wizardPageSqlServer,
				this.wizardPageLogin,
				this.wizardPageExtraction,
				this.wizardPageTables,
				this.wizardPageSqlStatement,
				this.wizardPageFile,
				this.wizardPageParameters,
				this.wizardPageXmlTables,
				this.wizardPageMySql});
			// 
			// wizardPageDataType
			// 
			this.wizardPageDataType.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageDataType.AntiAlias = false;
			this.wizardPageDataType.Controls.Add(this.cbxDataType4);
			this.wizardPageDataType.Controls.Add(this.cbxDataType3);
			this.wizardPageDataType.Controls.Add(this.cbxDataType2);
			this.wizardPageDataType.Controls.Add(this.cbxDataType1);
			this.wizardPageDataType.Controls.Add(this.cbxDataType7);
			this.wizardPageDataType.Controls.Add(this.cbxDataType6);
			this.wizardPageDataType.Controls.Add(this.cbxDataType5);
			this.wizardPageDataType.Controls.Add(this.cbxDataType8);
			this.helpProvider.SetHelpKeyword(this.wizardPageDataType, StringTable.Lookup(67104));
			this.wizardPageDataType.Location = new System.Drawing.Point(7, 72);
			this.wizardPageDataType.Name = StringTable.Lookup(67117);
			this.wizardPageDataType.PageDescription = StringTable.Lookup(67131);
			this.wizardPageDataType.PageTitle = StringTable.Lookup(67579);
			this.helpProvider.SetShowHelp(this.wizardPageDataType, true);
			this.wizardPageDataType.Size = new System.Drawing.Size(446, 230);
			this.wizardPageDataType.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageDataType.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageDataType.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageDataType.TabIndex = 8;
			this.wizardPageDataType.Tag = StringTable.Lookup(67467);
			this.wizardPageDataType.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageDataType_NextButtonClick);
			this.wizardPageDataType.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageDataType_HelpButtonClick);
			// 
			// cbxDataType4
			// 
			this.cbxDataType4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType4.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType4.Enabled = false;
			this.cbxDataType4.Location = new System.Drawing.Point(293, 100);
			this.cbxDataType4.Name = StringTable.Lookup(67484);
			this.cbxDataType4.Size = new System.Drawing.Size(62, 23);
			this.cbxDataType4.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType4.TabIndex = 10;
			this.cbxDataType4.Tag = StringTable.Lookup(67511);
			this.cbxDataType4.Text = StringTable.Lookup(67399);
			this.cbxDataType4.Visible = false;
			this.cbxDataType4.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType3
			// 
			this.cbxDataType3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType3.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType3.Location = new System.Drawing.Point(177, 136);
			this.cbxDataType3.Name = StringTable.Lookup(67411);
			this.cbxDataType3.Size = new System.Drawing.Size(47, 23);
			this.cbxDataType3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType3.TabIndex = 9;
			this.cbxDataType3.Tag = StringTable.Lookup(67331);
			this.cbxDataType3.Text = StringTable.Lookup(67344);
			this.cbxDataType3.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType2
			// 
			this.cbxDataType2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType2.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType2.Location = new System.Drawing.Point(177, 107);
			this.cbxDataType2.Name = StringTable.Lookup(67389);
			this.cbxDataType2.Size = new System.Drawing.Size(54, 23);
			this.cbxDataType2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType2.TabIndex = 8;
			this.cbxDataType2.Tag = StringTable.Lookup(71878);
			this.cbxDataType2.Text = StringTable.Lookup(71873);
			this.cbxDataType2.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType1
			// 
			this.cbxDataType1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType1.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType1.Checked = true;
			this.cbxDataType1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxDataType1.CheckValue = StringTable.Lookup(71880);
			this.cbxDataType1.Location = new System.Drawing.Point(177, 78);
			this.cbxDataType1.Name = StringTable.Lookup(71882);
			this.cbxDataType1.Size = new System.Drawing.Size(86, 23);
			this.cbxDataType1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType1.TabIndex = 7;
			this.cbxDataType1.Tag = StringTable.Lookup(71888);
			this.cbxDataType1.Text = StringTable.Lookup(71890);
			this.cbxDataType1.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType7
			// 
			this.cbxDataType7.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType7.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType7.Enabled = false;
			this.cbxDataType7.Location = new System.Drawing.Point(293, 177);
			this.cbxDataType7.Name = StringTable.Lookup(71909);
			this.cbxDataType7.Size = new System.Drawing.Size(127, 23);
			this.cbxDataType7.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType7.TabIndex = 6;
			this.cbxDataType7.Tag = StringTable.Lookup(71912);
			this.cbxDataType7.Text = StringTable.Lookup(71914);
			this.cbxDataType7.Visible = false;
			this.cbxDataType7.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType6
			// 
			this.cbxDataType6.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType6.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType6.Enabled = false;
			this.cbxDataType6.Location = new System.Drawing.Point(293, 153);
			this.cbxDataType6.Name = StringTable.Lookup(71921);
			this.cbxDataType6.Size = new System.Drawing.Size(127, 23);
			this.cbxDataType6.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType6.TabIndex = 5;
			this.cbxDataType6.Tag = StringTable.Lookup(71931);
			this.cbxDataType6.Text = StringTable.Lookup(71823);
			this.cbxDataType6.Visible = false;
			this.cbxDataType6.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType5
			// 
			this.cbxDataType5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType5.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType5.Enabled = false;
			this.cbxDataType5.Location = new System.Drawing.Point(293, 129);
			this.cbxDataType5.Name = StringTable.Lookup(71831);
			this.cbxDataType5.Size = new System.Drawing.Size(127, 23);
			this.cbxDataType5.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType5.TabIndex = 3;
			this.cbxDataType5.Tag = StringTable.Lookup(71832);
			this.cbxDataType5.Text = StringTable.Lookup(71834);
			this.cbxDataType5.Visible = false;
			this.cbxDataType5.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// cbxDataType8
			// 
			this.cbxDataType8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxDataType8.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxDataType8.Enabled = false;
			this.cbxDataType8.Location = new System.Drawing.Point(293, 200);
			this.cbxDataType8.Name = StringTable.Lookup(71841);
			this.cbxDataType8.Size = new System.Drawing.Size(71, 23);
			this.cbxDataType8.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxDataType8.TabIndex = 2;
			this.cbxDataType8.Tag = StringTable.Lookup(67110);
			this.cbxDataType8.Text = StringTable.Lookup(71850);
			this.cbxDataType8.Visible = false;
			this.cbxDataType8.CheckedChanged += new System.EventHandler(this.cbxDataType_CheckedChanged);
			// 
			// wizardPageSqlServer
			// 
			this.wizardPageSqlServer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageSqlServer.AntiAlias = false;
			this.wizardPageSqlServer.Controls.Add(this.lblDatabase);
			this.wizardPageSqlServer.Controls.Add(this.cbx2DataBase);
			this.wizardPageSqlServer.Controls.Add(this.lblServer);
			this.wizardPageSqlServer.Controls.Add(this.cbxServers);
			this.wizardPageSqlServer.Location = new System.Drawing.Point(7, 72);
			this.wizardPageSqlServer.Name = StringTable.Lookup(71864);
			this.wizardPageSqlServer.PageDescription = StringTable.Lookup(71755);
			this.wizardPageSqlServer.PageTitle = StringTable.Lookup(71709);
			this.wizardPageSqlServer.Size = new System.Drawing.Size(446, 230);
			this.wizardPageSqlServer.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlServer.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlServer.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlServer.TabIndex = 9;
			this.wizardPageSqlServer.BeforePageDisplay += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPageSqlServer_BeforePageDisplay);
			this.wizardPageSqlServer.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageSqlServer_NextButtonClick);
			this.wizardPageSqlServer.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageSqlServer_HelpButtonClick);
			// 
			// lblDatabase
			// 
			this.lblDatabase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblDatabase.Location = new System.Drawing.Point(59, 105);
			this.lblDatabase.Name = StringTable.Lookup(71725);
			this.lblDatabase.Size = new System.Drawing.Size(118, 23);
			this.lblDatabase.TabIndex = 7;
			this.lblDatabase.Text = StringTable.Lookup(71709);
			// 
			// cbx2DataBase
			// 
			this.cbx2DataBase.FormattingEnabled = true;
			this.cbx2DataBase.Location = new System.Drawing.Point(59, 134);
			this.cbx2DataBase.Name = StringTable.Lookup(71740);
			this.cbx2DataBase.Size = new System.Drawing.Size(330, 21);
			this.cbx2DataBase.TabIndex = 6;
			this.cbx2DataBase.Text = StringTable.Lookup(72141);
			this.cbx2DataBase.SelectedIndexChanged += new System.EventHandler(this.cbx2DataBase_SelectedIndexChanged);
			// 
			// lblServer
			// 
			this.lblServer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblServer.Location = new System.Drawing.Point(59, 38);
			this.lblServer.Name = StringTable.Lookup(72164);
			this.lblServer.Size = new System.Drawing.Size(118, 23);
			this.lblServer.TabIndex = 3;
			this.lblServer.Text = StringTable.Lookup(72171);
			// 
			// cbxServers
			// 
			this.cbxServers.FormattingEnabled = true;
			this.cbxServers.Location = new System.Drawing.Point(59, 67);
			this.cbxServers.Name = StringTable.Lookup(72185);
			this.cbxServers.Size = new System.Drawing.Size(330, 21);
			this.cbxServers.TabIndex = 2;
			this.cbxServers.Text = StringTable.Lookup(72067);
			this.cbxServers.SelectedIndexChanged += new System.EventHandler(this.cbxServers_SelectedIndexChanged);
			// 
			// wizardPageLogin
			// 
			this.wizardPageLogin.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageLogin.AntiAlias = false;
			this.wizardPageLogin.Controls.Add(this.cbxHidePassword);
			this.wizardPageLogin.Controls.Add(this.txtUserId);
			this.wizardPageLogin.Controls.Add(this.txtPassword);
			this.wizardPageLogin.Controls.Add(this.lblPassword);
			this.wizardPageLogin.Controls.Add(this.lblUserId);
			this.wizardPageLogin.Location = new System.Drawing.Point(7, 72);
			this.wizardPageLogin.Name = StringTable.Lookup(72083);
			this.wizardPageLogin.PageDescription = StringTable.Lookup(72099);
			this.wizardPageLogin.PageTitle = StringTable.Lookup(72050);
			this.wizardPageLogin.Size = new System.Drawing.Size(446, 230);
			this.wizardPageLogin.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageLogin.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageLogin.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageLogin.TabIndex = 10;
			this.wizardPageLogin.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageLogin_NextButtonClick);
			this.wizardPageLogin.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageLogin_HelpButtonClick);
			// 
			// cbxHidePassword
			// 
			this.cbxHidePassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxHidePassword.Checked = true;
			this.cbxHidePassword.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxHidePassword.CheckValue = StringTable.Lookup(71880);
			this.cbxHidePassword.Location = new System.Drawing.Point(117, 140);
			this.cbxHidePassword.Name = StringTable.Lookup(71957);
			this.cbxHidePassword.Size = new System.Drawing.Size(100, 23);
			this.cbxHidePassword.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxHidePassword.TabIndex = 6;
			this.cbxHidePassword.Text = StringTable.Lookup(71966);
			this.cbxHidePassword.CheckedChanged += new System.EventHandler(this.cbPassword_CheckedChanged);
			// 
			// txtUserId
			// 
			this.txtUserId.Border.Class = StringTable.Lookup(72336);
			this.txtUserId.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtUserId.Location = new System.Drawing.Point(117, 57);
			this.txtUserId.Name = StringTable.Lookup(72358);
			this.txtUserId.Size = new System.Drawing.Size(270, 20);
			this.txtUserId.TabIndex = 5;
			// 
			// txtPassword
			// 
			this.txtPassword.Border.Class = StringTable.Lookup(72336);
			this.txtPassword.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtPassword.Location = new System.Drawing.Point(117, 102);
			this.txtPassword.Name = StringTable.Lookup(72366);
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(270, 20);
			this.txtPassword.TabIndex = 4;
			// 
			// lblPassword
			// 
			this.lblPassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblPassword.Location = new System.Drawing.Point(59, 98);
			this.lblPassword.Name = StringTable.Lookup(72370);
			this.lblPassword.Size = new System.Drawing.Size(126, 23);
			this.lblPassword.TabIndex = 3;
			this.lblPassword.Text = StringTable.Lookup(72378);
			// 
			// lblUserId
			// 
			this.lblUserId.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblUserId.Location = new System.Drawing.Point(59, 57);
			this.lblUserId.Name = StringTable.Lookup(72264);
			this.lblUserId.Size = new System.Drawing.Size(126, 23);
			this.lblUserId.TabIndex = 1;
			this.lblUserId.Text = StringTable.Lookup(72272);
			// 
			// wizardPageExtraction
			// 
			this.wizardPageExtraction.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageExtraction.AntiAlias = false;
			this.wizardPageExtraction.Controls.Add(this.cbxExtractionStoredProc);
			this.wizardPageExtraction.Controls.Add(this.cbxExtraction3);
			this.wizardPageExtraction.Controls.Add(this.cbxExtraction1);
			this.wizardPageExtraction.Controls.Add(this.cbxExtraction2);
			this.wizardPageExtraction.Location = new System.Drawing.Point(7, 72);
			this.wizardPageExtraction.Name = StringTable.Lookup(72281);
			this.wizardPageExtraction.PageDescription = StringTable.Lookup(72308);
			this.wizardPageExtraction.PageTitle = StringTable.Lookup(72245);
			this.wizardPageExtraction.Size = new System.Drawing.Size(446, 230);
			this.wizardPageExtraction.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageExtraction.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageExtraction.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageExtraction.TabIndex = 11;
			this.wizardPageExtraction.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageExtraction_NextButtonClick);
			this.wizardPageExtraction.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageExtraction_HelpButtonClick);
			// 
			// cbxExtractionStoredProc
			// 
			this.cbxExtractionStoredProc.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxExtractionStoredProc.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxExtractionStoredProc.Location = new System.Drawing.Point(160, 147);
			this.cbxExtractionStoredProc.Name = StringTable.Lookup(72649);
			this.cbxExtractionStoredProc.Size = new System.Drawing.Size(127, 23);
			this.cbxExtractionStoredProc.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxExtractionStoredProc.TabIndex = 12;
			this.cbxExtractionStoredProc.Tag = StringTable.Lookup(71832);
			this.cbxExtractionStoredProc.Text = StringTable.Lookup(72687);
			this.cbxExtractionStoredProc.CheckedChanged += new System.EventHandler(this.cbxExtraction_CheckedChanged);
			// 
			// cbxExtraction3
			// 
			this.cbxExtraction3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxExtraction3.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxExtraction3.Location = new System.Drawing.Point(160, 118);
			this.cbxExtraction3.Name = StringTable.Lookup(72696);
			this.cbxExtraction3.Size = new System.Drawing.Size(127, 23);
			this.cbxExtraction3.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxExtraction3.TabIndex = 11;
			this.cbxExtraction3.Tag = StringTable.Lookup(72588);
			this.cbxExtraction3.Text = StringTable.Lookup(72590);
			this.cbxExtraction3.CheckedChanged += new System.EventHandler(this.cbxExtraction_CheckedChanged);
			// 
			// cbxExtraction1
			// 
			this.cbxExtraction1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxExtraction1.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxExtraction1.Checked = true;
			this.cbxExtraction1.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxExtraction1.CheckValue = StringTable.Lookup(71880);
			this.cbxExtraction1.Location = new System.Drawing.Point(160, 60);
			this.cbxExtraction1.Name = StringTable.Lookup(72631);
			this.cbxExtraction1.Size = new System.Drawing.Size(60, 23);
			this.cbxExtraction1.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxExtraction1.TabIndex = 10;
			this.cbxExtraction1.Tag = StringTable.Lookup(67467);
			this.cbxExtraction1.Text = StringTable.Lookup(72471);
			this.cbxExtraction1.CheckedChanged += new System.EventHandler(this.cbxExtraction_CheckedChanged);
			// 
			// cbxExtraction2
			// 
			this.cbxExtraction2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxExtraction2.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
			this.cbxExtraction2.Location = new System.Drawing.Point(160, 89);
			this.cbxExtraction2.Name = StringTable.Lookup(72477);
			this.cbxExtraction2.Size = new System.Drawing.Size(127, 23);
			this.cbxExtraction2.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxExtraction2.TabIndex = 9;
			this.cbxExtraction2.Tag = StringTable.Lookup(67110);
			this.cbxExtraction2.Text = StringTable.Lookup(72487);
			this.cbxExtraction2.CheckedChanged += new System.EventHandler(this.cbxExtraction_CheckedChanged);
			// 
			// wizardPageTables
			// 
			this.wizardPageTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageTables.AntiAlias = false;
			this.wizardPageTables.Controls.Add(this.lblnoTables);
			this.wizardPageTables.Controls.Add(this.lbxTables);
			this.wizardPageTables.Location = new System.Drawing.Point(7, 72);
			this.wizardPageTables.Name = StringTable.Lookup(72492);
			this.wizardPageTables.PageDescription = StringTable.Lookup(72506);
			this.wizardPageTables.PageTitle = StringTable.Lookup(72834);
			this.wizardPageTables.Size = new System.Drawing.Size(446, 230);
			this.wizardPageTables.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageTables.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageTables.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageTables.TabIndex = 12;
			this.wizardPageTables.BeforePageDisplay += new DevComponents.DotNetBar.WizardCancelPageChangeEventHandler(this.wizardPageTables_BeforePageDisplay);
			this.wizardPageTables.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageTables_NextButtonClick);
			this.wizardPageTables.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageTables_FinishButtonClick);
			this.wizardPageTables.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageTables_HelpButtonClick);
			// 
			// lblnoTables
			// 
			this.lblnoTables.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblnoTables.ForeColor = System.Drawing.Color.Red;
			this.lblnoTables.Location = new System.Drawing.Point(104, 104);
			this.lblnoTables.Name = StringTable.Lookup(72850);
			this.lblnoTables.Size = new System.Drawing.Size(236, 23);
			this.lblnoTables.TabIndex = 1;
			this.lblnoTables.Text = StringTable.Lookup(72870);
			// 
			// lbxTables
			// 
			this.lbxTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lbxTables.FormattingEnabled = true;
			this.lbxTables.Location = new System.Drawing.Point(0, 0);
			this.lbxTables.Name = StringTable.Lookup(72882);
			this.lbxTables.Size = new System.Drawing.Size(446, 230);
			this.lbxTables.TabIndex = 0;
			// 
			// wizardPageSqlStatement
			// 
			this.wizardPageSqlStatement.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageSqlStatement.AntiAlias = false;
			this.wizardPageSqlStatement.Controls.Add(this.rtbSqlStatement);
			this.wizardPageSqlStatement.Location = new System.Drawing.Point(7, 72);
			this.wizardPageSqlStatement.Name = StringTable.Lookup(72780);
			this.wizardPageSqlStatement.PageDescription = StringTable.Lookup(72796);
			this.wizardPageSqlStatement.PageTitle = StringTable.Lookup(72747);
			this.wizardPageSqlStatement.Size = new System.Drawing.Size(446, 230);
			this.wizardPageSqlStatement.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlStatement.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlStatement.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageSqlStatement.TabIndex = 13;
			this.wizardPageSqlStatement.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageSqlStatement_FinishButtonClick);
			this.wizardPageSqlStatement.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageSqlStatement_HelpButtonClick);
			// 
			// rtbSqlStatement
			// 
			this.rtbSqlStatement.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
			this.rtbSqlStatement.BackColor = System.Drawing.Color.White;
			this.rtbSqlStatement.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtbSqlStatement.Location = new System.Drawing.Point(0, 0);
			this.rtbSqlStatement.Name = StringTable.Lookup(73170);
			this.rtbSqlStatement.Size = new System.Drawing.Size(446, 230);
			this.rtbSqlStatement.TabIndex = 0;
			this.rtbSqlStatement.Text = "";
			this.rtbSqlStatement.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.rtbSqlStatement_PreviewKeyDown);
			// 
			// wizardPageFile
			// 
			this.wizardPageFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageFile.AntiAlias = false;
			this.wizardPageFile.Controls.Add(this.btnBrowse);
			this.wizardPageFile.Controls.Add(this.txtFileName);
			this.wizardPageFile.Location = new System.Drawing.Point(7, 72);
			this.wizardPageFile.Name = StringTable.Lookup(73187);
			this.wizardPageFile.PageDescription = StringTable.Lookup(73210);
			this.wizardPageFile.PageTitle = StringTable.Lookup(73057);
			this.wizardPageFile.Size = new System.Drawing.Size(446, 230);
			this.wizardPageFile.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageFile.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageFile.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageFile.TabIndex = 14;
			this.wizardPageFile.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageFile_NextButtonClick);
			this.wizardPageFile.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageFile_FinishButtonClick);
			this.wizardPageFile.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageFile_HelpButtonClick);
			// 
			// btnBrowse
			// 
			this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.btnBrowse.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.btnBrowse.Location = new System.Drawing.Point(322, 71);
			this.btnBrowse.Name = StringTable.Lookup(72967);
			this.btnBrowse.Size = new System.Drawing.Size(75, 23);
			this.btnBrowse.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.btnBrowse.TabIndex = 1;
			this.btnBrowse.Text = StringTable.Lookup(72981);
			this.btnBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// txtFileName
			// 
			this.txtFileName.Border.Class = StringTable.Lookup(72336);
			this.txtFileName.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtFileName.Location = new System.Drawing.Point(53, 45);
			this.txtFileName.Name = StringTable.Lookup(73005);
			this.txtFileName.Size = new System.Drawing.Size(344, 20);
			this.txtFileName.TabIndex = 0;
			// 
			// wizardPageParameters
			// 
			this.wizardPageParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageParameters.AntiAlias = false;
			this.wizardPageParameters.Controls.Add(this.pnlFilter);
			this.wizardPageParameters.Location = new System.Drawing.Point(7, 72);
			this.wizardPageParameters.Name = StringTable.Lookup(73018);
			this.wizardPageParameters.PageDescription = StringTable.Lookup(73419);
			this.wizardPageParameters.PageTitle = StringTable.Lookup(73351);
			this.wizardPageParameters.Size = new System.Drawing.Size(446, 230);
			this.wizardPageParameters.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageParameters.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageParameters.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageParameters.TabIndex = 15;
			this.wizardPageParameters.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageParameters_FinishButtonClick);
			this.wizardPageParameters.HelpButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageParameters_HelpButtonClick);
			// 
			// pnlFilter
			// 
			this.pnlFilter.AutoScroll = true;
			this.pnlFilter.Controls.Add(this.lblNoParameters);
			this.pnlFilter.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlFilter.Location = new System.Drawing.Point(0, 0);
			this.pnlFilter.Name = StringTable.Lookup(73371);
			this.pnlFilter.Size = new System.Drawing.Size(446, 230);
			this.pnlFilter.TabIndex = 1;
			// 
			// lblNoParameters
			// 
			this.lblNoParameters.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblNoParameters.Location = new System.Drawing.Point(94, 94);
			this.lblNoParameters.Name = StringTable.Lookup(73400);
			this.lblNoParameters.Size = new System.Drawing.Size(261, 47);
			this.lblNoParameters.TabIndex = 2;
			this.lblNoParameters.Text = StringTable.Lookup(73298);
			this.lblNoParameters.WordWrap = true;
			// 
			// wizardPageXmlTables
			// 
			this.wizardPageXmlTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageXmlTables.AntiAlias = false;
			this.wizardPageXmlTables.Controls.Add(this.pnlTables);
			this.wizardPageXmlTables.Location = new System.Drawing.Point(7, 72);
			this.wizardPageXmlTables.Name = StringTable.Lookup(73700);
			this.wizardPageXmlTables.PageDescription = StringTable.Lookup(73622);
			this.wizardPageXmlTables.PageTitle = StringTable.Lookup(73662);
			this.wizardPageXmlTables.Size = new System.Drawing.Size(446, 230);
			this.wizardPageXmlTables.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageXmlTables.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageXmlTables.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageXmlTables.TabIndex = 16;
			this.wizardPageXmlTables.FinishButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageXmlTables_FinishButtonClick);
			// 
			// pnlTables
			// 
			this.pnlTables.AutoScroll = true;
			this.pnlTables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlTables.Location = new System.Drawing.Point(0, 0);
			this.pnlTables.Name = StringTable.Lookup(73544);
			this.pnlTables.Size = new System.Drawing.Size(446, 230);
			this.pnlTables.TabIndex = 0;
			// 
			// wizardPageMySql
			// 
			this.wizardPageMySql.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.wizardPageMySql.AntiAlias = false;
			this.wizardPageMySql.Controls.Add(this.txtMySqlServer);
			this.wizardPageMySql.Controls.Add(this.txtMySqlDatabase);
			this.wizardPageMySql.Controls.Add(this.lblMySqlDatabase);
			this.wizardPageMySql.Controls.Add(this.lblMySqlServer);
			this.wizardPageMySql.Controls.Add(this.cbxMySqlHidePassword);
			this.wizardPageMySql.Controls.Add(this.txtMySqlUserId);
			this.wizardPageMySql.Controls.Add(this.txtMySqlPassword);
			this.wizardPageMySql.Controls.Add(this.lblMySqlPassword);
			this.wizardPageMySql.Controls.Add(this.lblMySqlUserId);
			this.wizardPageMySql.Location = new System.Drawing.Point(7, 72);
			this.wizardPageMySql.Name = StringTable.Lookup(73565);
			this.wizardPageMySql.PageDescription = StringTable.Lookup(73588);
			this.wizardPageMySql.PageTitle = StringTable.Lookup(73516);
			this.wizardPageMySql.Size = new System.Drawing.Size(446, 230);
			this.wizardPageMySql.Style.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageMySql.StyleMouseDown.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageMySql.StyleMouseOver.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.wizardPageMySql.TabIndex = 17;
			this.wizardPageMySql.NextButtonClick += new System.ComponentModel.CancelEventHandler(this.wizardPageMySql_NextButtonClick);
			// 
			// txtMySqlServer
			// 
			this.txtMySqlServer.Border.Class = StringTable.Lookup(72336);
			this.txtMySqlServer.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtMySqlServer.Location = new System.Drawing.Point(121, 38);
			this.txtMySqlServer.Name = StringTable.Lookup(69709);
			this.txtMySqlServer.Size = new System.Drawing.Size(270, 20);
			this.txtMySqlServer.TabIndex = 1;
			// 
			// txtMySqlDatabase
			// 
			this.txtMySqlDatabase.Border.Class = StringTable.Lookup(72336);
			this.txtMySqlDatabase.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtMySqlDatabase.Location = new System.Drawing.Point(121, 71);
			this.txtMySqlDatabase.Name = StringTable.Lookup(70115);
			this.txtMySqlDatabase.Size = new System.Drawing.Size(270, 20);
			this.txtMySqlDatabase.TabIndex = 2;
			// 
			// lblMySqlDatabase
			// 
			this.lblMySqlDatabase.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMySqlDatabase.Location = new System.Drawing.Point(63, 70);
			this.lblMySqlDatabase.Name = StringTable.Lookup(70068);
			this.lblMySqlDatabase.Size = new System.Drawing.Size(126, 23);
			this.lblMySqlDatabase.TabIndex = 13;
			this.lblMySqlDatabase.Text = StringTable.Lookup(69965);
			// 
			// lblMySqlServer
			// 
			this.lblMySqlServer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMySqlServer.Location = new System.Drawing.Point(63, 38);
			this.lblMySqlServer.Name = StringTable.Lookup(69908);
			this.lblMySqlServer.Size = new System.Drawing.Size(126, 23);
			this.lblMySqlServer.TabIndex = 12;
			this.lblMySqlServer.Text = StringTable.Lookup(70291);
			// 
			// cbxMySqlHidePassword
			// 
			this.cbxMySqlHidePassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.cbxMySqlHidePassword.Checked = true;
			this.cbxMySqlHidePassword.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cbxMySqlHidePassword.CheckValue = StringTable.Lookup(71880);
			this.cbxMySqlHidePassword.Location = new System.Drawing.Point(121, 165);
			this.cbxMySqlHidePassword.Name = StringTable.Lookup(70269);
			this.cbxMySqlHidePassword.Size = new System.Drawing.Size(100, 23);
			this.cbxMySqlHidePassword.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
			this.cbxMySqlHidePassword.TabIndex = 11;
			this.cbxMySqlHidePassword.Text = StringTable.Lookup(71966);
			this.cbxMySqlHidePassword.CheckedChanged += new System.EventHandler(this.cbxMySqlPassword_CheckedChanged);
			// 
			// txtMySqlUserId
			// 
			this.txtMySqlUserId.Border.Class = StringTable.Lookup(72336);
			this.txtMySqlUserId.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtMySqlUserId.Location = new System.Drawing.Point(121, 104);
			this.txtMySqlUserId.Name = StringTable.Lookup(70615);
			this.txtMySqlUserId.Size = new System.Drawing.Size(270, 20);
			this.txtMySqlUserId.TabIndex = 3;
			// 
			// txtMySqlPassword
			// 
			this.txtMySqlPassword.Border.Class = StringTable.Lookup(72336);
			this.txtMySqlPassword.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.txtMySqlPassword.Location = new System.Drawing.Point(121, 137);
			this.txtMySqlPassword.Name = StringTable.Lookup(70418);
			this.txtMySqlPassword.PasswordChar = '*';
			this.txtMySqlPassword.Size = new System.Drawing.Size(270, 20);
			this.txtMySqlPassword.TabIndex = 4;
			// 
			// lblMySqlPassword
			// 
			this.lblMySqlPassword.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMySqlPassword.Location = new System.Drawing.Point(63, 134);
			this.lblMySqlPassword.Name = StringTable.Lookup(70855);
			this.lblMySqlPassword.Size = new System.Drawing.Size(126, 23);
			this.lblMySqlPassword.TabIndex = 8;
			this.lblMySqlPassword.Text = StringTable.Lookup(72378);
			// 
			// lblMySqlUserId
			// 
			this.lblMySqlUserId.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.lblMySqlUserId.Location = new System.Drawing.Point(63, 102);
			this.lblMySqlUserId.Name = StringTable.Lookup(70864);
			this.lblMySqlUserId.Size = new System.Drawing.Size(126, 23);
			this.lblMySqlUserId.TabIndex = 7;
			this.lblMySqlUserId.Text = StringTable.Lookup(72272);
			// 
			// openFileDialog
			// 
			this.openFileDialog.FileName = StringTable.Lookup(70820);
			// 
			// helpProvider
			// 
			this.helpProvider.HelpNamespace = StringTable.Lookup(70836);
			// 
			// frmODBCwizard
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(460, 360);
			this.Controls.Add(this.wizard);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject(StringTable.Lookup(70846))));
			this.Name = StringTable.Lookup(70721);
			this.Text = StringTable.Lookup(70752);
			this.wizard.ResumeLayout(false);
			this.wizardPageDataType.ResumeLayout(false);
			this.wizardPageSqlServer.ResumeLayout(false);
			this.wizardPageLogin.ResumeLayout(false);
			this.wizardPageExtraction.ResumeLayout(false);
			this.wizardPageTables.ResumeLayout(false);
			this.wizardPageSqlStatement.ResumeLayout(false);
			this.wizardPageFile.ResumeLayout(false);
			this.wizardPageParameters.ResumeLayout(false);
			this.pnlFilter.ResumeLayout(false);
			this.wizardPageXmlTables.ResumeLayout(false);
			this.wizardPageMySql.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
