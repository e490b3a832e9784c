/*
 * Collects the settings of a data import source into one ODBCDefinition, odb, through a DotNetBar
 * wizard that supports SQL Server, SQLite, Access, XML and MySQL. The format page's Next handler
 * records the chosen type and rebuilds the page sequence by adding and removing stored page
 * references, so each type visits only its own pages. Later Next handlers copy user input into odb
 * through CONFIG_ODBC. They also fill lists of servers, databases, objects, procedure parameters
 * or XML columns from the live source. Finish handlers write the last piece, test some results
 * against the source, then set DialogResult.OK and close, after which callers read OdbcDefinition.
 */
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
using SydaVan.Core;
using SydaVan.LL.FileAnalyserObjects;
using SydaVan.LL.Swift.Fixed;
using SydaVan.LL.TSBdataReader;

namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// Everything the wizard gathers lands in odb; the controls only feed it, and the dynamic
    /// control lists below track what must be taken out of a panel when its list is rebuilt.
    /// </summary>
    public class frmODBCwizard : Form
    {
        /// <summary>
        /// Parameter editors created by CommitParameters for SQL Server; the parameters page Finish
        /// handler reads them back and KillParams removes them from the panel.
        /// </summary>
        List<ucSQLparameter> paramctrls;
        /// <summary>
        /// MySQL counterpart of paramctrls, filled by CommitParameters_mysql and read by the same
        /// Finish handler.
        /// </summary>
        List<ucMySqlParameter> mysqlparamctrls;
        /// <summary>
        /// One checkbox per XML column, built by LoadXmlColumns; the columns page Finish handler
        /// turns each one into an XmlTableDefinition.
        /// </summary>
        List<CheckBoxX> columnctrls;

        /// <summary>
        /// Page references used by the Add and Remove helpers; StorePages copies them from the
        /// designer fields so a page taken out of WizardPages can be put back later.
        /// </summary>
        private WizardPage page_server;
        private WizardPage page_login;
        private WizardPage page_extraction;
        private WizardPage page_objects;
        private WizardPage page_query;
        private WizardPage page_file;
        private WizardPage page_parameters;
        private WizardPage page_columns;
        private WizardPage page_mysql;

        private IContainer components;
        private Wizard wiz_dPSImport;
        private WizardPage wiz_page_format;
        private WizardPage wiz_page_server;
        private System.Windows.Forms.ComboBox txt_potential_servers;
        private CheckBoxX chk_format1;
        private CheckBoxX chk_format2;
        private CheckBoxX chk_format3;
        private CheckBoxX chk_format4;
        private CheckBoxX chk_format5;
        private LabelX lbl_server;
        private WizardPage wiz_page_login;
        private LabelX lbl_database;
        private System.Windows.Forms.ComboBox txt_databases;
        private TextBoxX txt_password;
        private LabelX lbl_password;
        private LabelX lbl_username;
        private WizardPage wiz_page_extraction;
        private CheckBoxX chk_extraction_query;
        private CheckBoxX chk_extraction3;
        private CheckBoxX chk_extraction1;
        private CheckBoxX chk_extraction2;
        private WizardPage wiz_page_objects;
        private System.Windows.Forms.ListBox lst_objects;
        private WizardPage wiz_page_query;
        private WizardPage wiz_page_file;
        private ButtonX cmd_browse;
        private TextBoxX txt_odbcfile;
        private CheckBoxX chk_format6;
        private WizardPage wiz_page_parameters;
        private CheckBoxX chk_format7;
        private WizardPage wiz_page_columns;
        private OpenFileDialog dlg_open_file;
        private System.Windows.Forms.Panel pnl_col_list;
        private System.Windows.Forms.Panel pnl_params_qry;
        private TextBoxX txt_username;
        private LabelX lbl_trythis;
        private CheckBoxX chk_hide_password;
        private System.Windows.Forms.RichTextBox txt_SQLquery;
        private CheckBoxX chk_format8;
        private CheckBoxX chk_hide_mysqlpass;
        private WizardPage wiz_page_mysql;
        private TextBoxX txt_mysql_server;
        private TextBoxX txt_mysql_database;
        private LabelX lbl_mysql_database;
        private LabelX lbl_mysql_server;
        private TextBoxX txt_mysqluser;
        private TextBoxX txt_mysqlpass;
        private LabelX lbl_mysql_password;
        private LabelX lbl_mysql_user;
        private LabelX lbl_objects_info;
        private HelpProvider help_provider;

        /// <summary>
        /// Returns the same instance the wizard fills, so it holds the full set of choices only
        /// after the form has closed with DialogResult.OK.
        /// </summary>
        public ODBCDefinition OdbcDefinition => odb;
        /// <summary>
        /// Reads and writes the timeout kept inside odb; FillDatabases passes it into its
        /// connection string, and the constructor starts it at 15.
        /// </summary>
        public int TimeOut
        {
            get => CONFIG_ODBC.Timeout(odb);
            set => CONFIG_ODBC.Timeout(odb, value);
        }

        /// <summary>
        /// Created at field initialisation, before the constructor body runs, so it exists before
        /// any handler can fire.
        /// </summary>
        private ODBCDefinition odb = LL.FileAnalyserObjects.ODBC.NewODBC();
        /// <summary>
        /// InitializeComponent must run first, because StorePages reads the designer pages it
        /// creates.
        /// </summary>
        public frmODBCwizard()
        {
            InitializeComponent();
            StorePages();
            CONFIG_ODBC.Timeout(odb, 15);
        }

        #region SERVER PAGE

        /// <summary>
        /// Scans for SQL Server instances and lists them in the server combo. A single result is
        /// selected at once, which raises SelectedIndexChanged and so loads that server's
        /// databases. A null result shows a message and leaves the list empty, and the previous
        /// cursor is put back at the end.
        /// </summary>
        private void RefreshServers()
        {
            Cursor cur = this.Cursor;
            this.Cursor = Cursors.WaitCursor;
            txt_potential_servers.Items.Clear();
            string[] f = Tools.SqlServer.FindSQLInstances();
            if (f != null)
            {
                foreach (string s in f)
                    txt_potential_servers.Items.Add(s);
                if (f.Length == 1)
                    txt_potential_servers.SelectedIndex = 0;
            }
            else
                MessageBox.Show(PayloadLoader.GetString(67519));
            this.Cursor = cur;
        }

        /// <summary>
        /// Lists the databases of the given server by reading the name column of
        /// master..sysdatabases. The combo is emptied first, so after a failed connection it stays
        /// empty, and the error text names the server and the exception message.
        /// </summary>
        private void FillDatabases(string serveraddress)
        {
            txt_databases.Items.Clear();
            try
            {
                using (SqlConnection sqc = new SqlConnection(string.Format(PayloadLoader.GetString(67461), serveraddress, CONFIG_ODBC.Timeout(odb))))
                {
                    sqc.Open();
                    // The connection serves only this one query and is closed before the rows are
                    // copied into the combo.
                    DataTable data = Tools.SqlServer.GetDataTable(sqc, @"SELECT name FROM master..sysdatabases");
                    sqc.Close();
                    foreach (DataRow row in data.AsEnumerable())
                        txt_databases.Items.Add(HelperFunctions.DataReader.ValueRead.ReadString(row, "name"));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(67963), serveraddress, ex.Message), "DPS Connection Failure", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Builds one editor per input parameter of the stored procedure named by query, asking the
        /// server for the parameter list. Old editors are removed first and paramctrls is replaced
        /// before connecting, so after any failure the list is empty and only the error message is
        /// shown.
        /// </summary>
        private void CommitParameters(string query)
        {
            KillParams();
            try
            {
                // Editors stack downward from y = 5, each at the previous y plus its height; with
                // two 30-pixel editors they sit at 5 and 35 and y ends at 65.
                int y = 5;
                paramctrls = new List<ucSQLparameter>();
                using (SqlConnection sqc = new SqlConnection(SqlStrings.ConnectionString(odb)))
                using (SqlCommand sqcm = new SqlCommand(query, sqc))
                {
                    sqc.Open();
                    sqcm.CommandType = CommandType.StoredProcedure;
                    // DeriveParameters needs an open connection and CommandType.StoredProcedure,
                    // both set just above; it fills sqcm.Parameters from the server's definition.
                    SqlCommandBuilder.DeriveParameters(sqcm);
                    for (int i = 0; i < sqcm.Parameters.Count; i++)
                    {
                        // Return values and pure output parameters are skipped, so only values
                        // sent into the procedure get an editor.
                        if (sqcm.Parameters[i].Direction != ParameterDirection.Input && sqcm.Parameters[i].Direction != ParameterDirection.InputOutput)
                            continue;

                        ucSQLparameter ucParam = new ucSQLparameter(sqcm.Parameters[i]);
                        ucParam.Location = new Point(0, y);
                        pnl_params_qry.Controls.Add(ucParam);
                        paramctrls.Add(ucParam);
                        y += ucParam.Height;
                    }
                    sqc.Close();
                    // When y is still 5, no editor was created, and lbl_trythis is shown in the
                    // empty panel instead.
                    lbl_trythis.Visible = y == 5;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(67828), CONFIG_ODBC.Database(odb), query, ex.Message), "ODBC Problem", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Same layout as CommitParameters, but the parameters come from MySqlODBC.GetParameters
        /// for the connection built from odb, and no direction filter is applied.
        /// </summary>
        private void CommitParameters_mysql()
        {
            KillParams();
            try
            {
                int y = 5;
                mysqlparamctrls = new List<ucMySqlParameter>();
                List<MySqlParameter> sqcm = MySqlODBC.GetParameters(MySqlODBC.GetConnection(odb));
                foreach (MySqlParameter i in sqcm)
                {
                    ucMySqlParameter ucParam = new ucMySqlParameter(i);
                    mysqlparamctrls.Add(ucParam);
                    ucParam.Location = new Point(0, y);
                    // A control has one parent, so the Add to pnl_params_qry on the next line
                    // moves it into the panel, which is where KillParams removes it from.
                    wiz_page_parameters.Controls.Add(ucParam);
                    pnl_params_qry.Controls.Add(ucParam);
                    y += ucParam.Height;
                }

                lbl_trythis.Visible = y == 5;
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(67609), CONFIG_ODBC.Database(odb), CONFIG_ODBC.Table(odb), ex.Message), PayloadLoader.GetString(68562), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Takes both kinds of parameter editors out of pnl_params_qry; the lists themselves are
        /// left for the callers to replace.
        /// </summary>
        private void KillParams()
        {
            if (paramctrls != null)
            {
                foreach (ucSQLparameter ctl in paramctrls)
                    pnl_params_qry.Controls.Remove(ctl);
            }

            if (mysqlparamctrls != null)
            {
                foreach (ucMySqlParameter ctl in mysqlparamctrls)
                    pnl_params_qry.Controls.Remove(ctl);
            }
        }

        #endregion

        #region COLUMN LIST

        /// <summary>
        /// Rebuilds the column checkboxes from the columns XmlODBC reads out of the file in odb.
        /// Each box starts checked at x = 54, 18 pixels below the last, starting at y = 2, so the
        /// third column sits at y = 38. A read failure shows the exception message and leaves any
        /// boxes already made.
        /// </summary>
        private void LoadXmlColumns()
        {
            try
            {
                KillCols();
                int y = 2;
                columnctrls = new List<CheckBoxX>();
                foreach (string column in XmlODBC.GetColumns(XmlODBC.GetReader(odb)))
                {
                    CheckBoxX c = new CheckBoxX();
                    c.BackgroundStyle.CornerType = eCornerType.Square;
                    c.Text = column;
                    c.Location = new Point(54, y);
                    c.Size = new Size(150, 23);
                    c.Checked = true;
                    pnl_col_list.Controls.Add(c);
                    columnctrls.Add(c);
                    y += 18;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(68538), ex.Message));
            }
        }

        /// <summary>
        /// Removes the checkboxes from the panel and empties the list, so the next load starts from
        /// nothing.
        /// </summary>
        private void KillCols()
        {
            if (columnctrls != null)
            {
                foreach (CheckBoxX ctl in columnctrls)
                    pnl_col_list.Controls.Remove(ctl);
                columnctrls.Clear();
            }
        }

        #endregion

        #region SELECTION EVENTS

        /// <summary>
        /// Choosing a server loads its databases straight away; the -1 check ignores changes that
        /// leave nothing selected.
        /// </summary>
        private void txt_potential_servers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (txt_potential_servers.SelectedIndex > -1)
                FillDatabases(Convert.ToString(txt_potential_servers.Items[txt_potential_servers.SelectedIndex]));
        }

        /// <summary>
        /// Stores the picked database in odb as soon as the selection changes; the server page Next
        /// handler stores it again.
        /// </summary>
        private void txt_databases_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (txt_databases.SelectedIndex > -1)
                CONFIG_ODBC.Database(odb, Convert.ToString(txt_databases.Items[txt_databases.SelectedIndex]));
        }

        /// <summary>
        /// All format radio buttons share this handler; each box's Tag holds the numeric
        /// ODBCDataType value, and int.Parse throws if a Tag is not numeric. The handler does not
        /// look at Checked, so the value left in odb comes from whichever box raised its change
        /// last.
        /// </summary>
        private void chk_format_CheckedChanged(object sender, EventArgs e)
        {
            int value = int.Parse(Convert.ToString(((CheckBoxX)sender).Tag));
            CONFIG_ODBC.ConnectToWhat(odb, (ODBCDataType)value);
        }

        /// <summary>
        /// Same pattern as chk_format_CheckedChanged, with the Tag holding an ODBCExtractionType
        /// value.
        /// </summary>
        private void chk_extraction_CheckedChanged(object sender, EventArgs e)
        {
            int value = int.Parse(Convert.ToString(((CheckBoxX)sender).Tag));
            CONFIG_ODBC.ExtractionType(odb, (ODBCExtractionType)value);
        }

        #endregion

        #region DB WIZARD

        /// <summary>
        /// Records the chosen format and reshapes the page list for it, after clearing Action_SQL.
        /// Format is stored as the FileEnums.Format name, which the help handlers later compare in
        /// upper case.
        /// </summary>
        private void wiz_page_format_NextButtonClick(object sender, CancelEventArgs e)
        {
            CONFIG_ODBC.Action_SQL(odb, "");
            ODBCDataType connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
            // Access is handled before the switch and returns, so the switch only sees the four
            // remaining types.
            if (connecttopdbtype == ODBCDataType.Access)
            {
                CONFIG_ODBC.Format(odb, FileEnums.Format.Access.ToString());
                SetupAccess();
                return;
            }

            switch (connecttopdbtype)
            {
                case ODBCDataType.SQL:
                    {
                        CONFIG_ODBC.Format(odb, FileEnums.Format.SQL.ToString());
                        SetupSql();
                        break;
                    }

                case ODBCDataType.SQLite:
                    {
                        CONFIG_ODBC.Format(odb, FileEnums.Format.SQLite.ToString());
                        SetupSQLite();
                        break;
                    }

                case ODBCDataType.Xml:
                    {
                        CONFIG_ODBC.Format(odb, FileEnums.Format.XML.ToString());
                        SetupXml();
                        break;
                    }

                case ODBCDataType.MySQL:
                    {
                        CONFIG_ODBC.Format(odb, FileEnums.Format.MySQL.ToString());
                        SetupMySql();
                        break;
                    }
            }
        }

        /// <summary>
        /// Adds the pages the chosen extraction type needs and fills the object list for the
        /// connected type. Add appends at the end, so for stored procedures the objects page lands
        /// before the parameters page; a SQL statement only gets the query page.
        /// </summary>
        private void wiz_page_extraction_NextButtonClick(object sender, CancelEventArgs e)
        {
            ODBCDataType connecttopdbtype;
            ODBCExtractionType lst_extraction_type_sel = CONFIG_ODBC.ExtractionType(odb);

            switch (lst_extraction_type_sel)
            {
                case ODBCExtractionType.Table:
                    {
                        AddObjectsPage();
                        RemoveParametersPage();
                        RemoveQueryPage();
                        connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
                        // Each source type loads through its own reader; a type with no branch
                        // leaves the object list as it was.
                        if (connecttopdbtype == ODBCDataType.SQL)
                            LoadSqlObjects(PayloadLoader.GetString(68354));
                        else if (connecttopdbtype == ODBCDataType.SQLite)
                            LoadSQLiteTables();
                        else if (connecttopdbtype == ODBCDataType.MySQL)
                            LoadMySqlObjects(ODBCExtractionType.Table);
                        break;
                    }

                case ODBCExtractionType.View:
                    {
                        AddObjectsPage();
                        RemoveParametersPage();
                        RemoveQueryPage();
                        connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
                        if (connecttopdbtype == ODBCDataType.SQL)
                            LoadSqlObjects(PayloadLoader.GetString(68327));
                        else if (connecttopdbtype == ODBCDataType.SQLite)
                            LoadSQLiteViews();
                        else if (connecttopdbtype == ODBCDataType.MySQL)
                            LoadMySqlObjects(ODBCExtractionType.View);
                        break;
                    }

                case ODBCExtractionType.StoredProc:
                    {
                        RemoveQueryPage();
                        AddObjectsPage();
                        AddParametersPage();
                        connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
                        // For stored procedures, only SQL Server and MySQL reload the object list.
                        if (connecttopdbtype == ODBCDataType.SQL)
                            LoadSqlObjects(PayloadLoader.GetString(68382));
                        else if (connecttopdbtype == ODBCDataType.MySQL)
                            LoadMySqlObjects(ODBCExtractionType.StoredProc);
                        break;
                    }

                case ODBCExtractionType.SqlStatment:
                    {
                        AddQueryPage();
                        RemoveParametersPage();
                        RemoveObjectsPage();
                        break;
                    }
            }
        }

        /// <summary>
        /// Stores the credentials typed on the login page, then keeps the user on the page if a
        /// test connection with them fails.
        /// </summary>
        private void wiz_page_login_NextButtonClick(object sender, CancelEventArgs e)
        {
            CONFIG_ODBC.Action_SQL(odb, "");
            CONFIG_ODBC.UserName(odb, txt_username.Text);
            CONFIG_ODBC.Password(odb, txt_password.Text);
            if (!TestSqlConnection())
                e.Cancel = true;
        }

        /// <summary>
        /// Stores the selected server and database. Both checks run every time, so with nothing
        /// chosen two messages appear, and either failed check alone cancels the move.
        /// </summary>
        private void wiz_page_server_NextButtonClick(object sender, CancelEventArgs e)
        {
            if (txt_potential_servers.SelectedIndex <= -1)
            {
                MessageBox.Show(PayloadLoader.GetString(68305));
                e.Cancel = true;
            }
            else
            {
                CONFIG_ODBC.Server(odb, Convert.ToString(txt_potential_servers.SelectedItem));
            }

            if (txt_databases.SelectedIndex > -1)
            {
                CONFIG_ODBC.Database(odb, Convert.ToString(txt_databases.SelectedItem));
                return;
            }

            MessageBox.Show(PayloadLoader.GetString(68262));
            e.Cancel = true;
        }

        /// <summary>
        /// Saves the highlighted object as the Table value. For SQL Server that same name is passed
        /// to CommitParameters as a stored procedure name; MySQL loads its parameters from the
        /// connection. With nothing highlighted, the message names the extraction type and the move
        /// is cancelled.
        /// </summary>
        private void wiz_page_objects_NextButtonClick(object sender, CancelEventArgs e)
        {
            if (lst_objects.SelectedIndex >= 0)
            {
                CONFIG_ODBC.Table(odb, Convert.ToString(lst_objects.SelectedItem));
                ODBCDataType connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
                if (connecttopdbtype == ODBCDataType.SQL)
                    CommitParameters(CONFIG_ODBC.Table(odb));
                else if (connecttopdbtype == ODBCDataType.MySQL)
                    CommitParameters_mysql();
            }
            else
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(68225), CONFIG_ODBC.ExtractionType(odb)));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Requires a path that exists on disk before storing it in odb. For XML the columns page
        /// is filled here, so LoadXmlColumns reads the path that was just stored.
        /// </summary>
        private void wiz_page_file_NextButtonClick(object sender, CancelEventArgs e)
        {
            if (txt_odbcfile.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(68175));
                e.Cancel = true;
                return;
            }

            if (!File.Exists(txt_odbcfile.Text))
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(68928), CONFIG_ODBC.File(odb)));
                e.Cancel = true;
                return;
            }

            CONFIG_ODBC.File(odb, txt_odbcfile.Text);
            if (CONFIG_ODBC.ConnectToWhat(odb) == ODBCDataType.Xml)
                LoadXmlColumns();
        }

        /// <summary>
        /// Scans for servers only while the combo is empty, so returning to the page keeps the
        /// earlier list and selection.
        /// </summary>
        private void wiz_page_server_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (txt_potential_servers.Items.Count == 0)
                RefreshServers();
        }

        #endregion

        #region PAGE LIST

        /// <summary>
        /// Each Add helper appends its page only if it is absent, and each Remove helper removes it
        /// only if present, so repeated calls change nothing. Because Add appends, the order of Add
        /// calls decides the order of the pages.
        /// </summary>
        private void AddQueryPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_query) == -1)
                wiz_dPSImport.WizardPages.Add(page_query);
        }

        private void RemoveQueryPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_query) != -1)
                wiz_dPSImport.WizardPages.Remove(page_query);
        }

        private void AddParametersPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_parameters) == -1)
                wiz_dPSImport.WizardPages.Add(page_parameters);
        }

        /// <summary>
        /// Besides removing the page, resets the parameters in odb to an empty collection, so
        /// values from an earlier stored procedure choice do not carry into a table, view or query
        /// import.
        /// </summary>
        private void RemoveParametersPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_parameters) != -1)
                wiz_dPSImport.WizardPages.Remove(page_parameters);
            CONFIG_ODBC.Parameters(odb, new ParameterDefinitionCollection());
        }

        private void AddObjectsPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_objects) == -1)
                wiz_dPSImport.WizardPages.Add(page_objects);
        }

        private void RemoveObjectsPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_objects) != -1)
                wiz_dPSImport.WizardPages.Remove(page_objects);
        }

        private void AddMySqlPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_mysql) == -1)
                wiz_dPSImport.WizardPages.Add(page_mysql);
        }

        private void RemoveMySqlPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_mysql) != -1)
                wiz_dPSImport.WizardPages.Remove(page_mysql);
        }

        private void AddFilePage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_file) == -1)
                wiz_dPSImport.WizardPages.Add(page_file);
        }

        private void RemoveFilePage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_file) != -1)
                wiz_dPSImport.WizardPages.Remove(page_file);
        }

        private void AddServerPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_server) == -1)
                wiz_dPSImport.WizardPages.Add(page_server);
        }

        private void RemoveServerPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_server) != -1)
                wiz_dPSImport.WizardPages.Remove(page_server);
        }

        private void AddLoginPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_login) == -1)
                wiz_dPSImport.WizardPages.Add(page_login);
        }

        private void RemoveLoginPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_login) != -1)
                wiz_dPSImport.WizardPages.Remove(page_login);
        }

        private void AddExtractionPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_extraction) == -1)
                wiz_dPSImport.WizardPages.Add(page_extraction);
        }

        private void RemoveExtractionPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_extraction) != -1)
                wiz_dPSImport.WizardPages.Remove(page_extraction);
        }

        private void AddColumnsPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_columns) == -1)
                wiz_dPSImport.WizardPages.Add(page_columns);
        }

        private void RemoveColumnsPage()
        {
            if (wiz_dPSImport.WizardPages.IndexOf(page_columns) != -1)
                wiz_dPSImport.WizardPages.Remove(page_columns);
        }

        /// <summary>
        /// Starting from the designer order, this leaves the format, server, login and extraction
        /// pages and shows the SQL statement option; the extraction page later appends objects,
        /// parameters or query.
        /// </summary>
        private void SetupSql()
        {
            RemoveFilePage();
            AddObjectsPage();
            RemoveParametersPage();
            RemoveColumnsPage();
            RemoveObjectsPage();
            RemoveMySqlPage();
            AddServerPage();
            AddLoginPage();
            AddExtractionPage();
            RemoveQueryPage();
            chk_extraction_query.Visible = true;
        }

        private void SetupAccess()
        {
            RemoveServerPage();
            RemoveLoginPage();
            // The objects, query and parameters pages are removed too, so the file page follows
            // the format page.
            RemoveExtractionPage();
            RemoveObjectsPage();
            RemoveQueryPage();
            RemoveParametersPage();
            RemoveColumnsPage();
            RemoveMySqlPage();
            AddFilePage();
        }

        /// <summary>
        /// The extraction page is removed and then added again after AddFilePage, and since Add
        /// appends, this puts it after the file page: format, file, extraction. The SQL statement
        /// option is hidden for this type.
        /// </summary>
        private void SetupSQLite()
        {
            RemoveServerPage();
            RemoveLoginPage();
            RemoveExtractionPage();
            AddObjectsPage();
            RemoveColumnsPage();
            RemoveParametersPage();
            RemoveObjectsPage();
            RemoveMySqlPage();
            AddFilePage();
            AddExtractionPage();
            RemoveQueryPage();
            chk_extraction_query.Visible = false;
        }

        /// <summary>
        /// Ends with the format, file and columns pages, so the XML path is chosen before its
        /// columns are listed.
        /// </summary>
        private void SetupXml()
        {
            RemoveServerPage();
            RemoveObjectsPage();
            RemoveLoginPage();
            RemoveExtractionPage();
            AddObjectsPage();
            RemoveParametersPage();
            RemoveMySqlPage();
            AddFilePage();
            AddColumnsPage();
        }

        /// <summary>
        /// Ends with the format page, the MySQL connection page and the extraction page; the
        /// extraction page is added last, so it follows the connection page.
        /// </summary>
        private void SetupMySql()
        {
            RemoveServerPage();
            RemoveLoginPage();
            RemoveExtractionPage();
            AddObjectsPage();
            RemoveColumnsPage();
            RemoveParametersPage();
            RemoveObjectsPage();
            RemoveFilePage();
            AddMySqlPage();
            AddExtractionPage();
            RemoveQueryPage();
        }

        /// <summary>
        /// Must run after InitializeComponent; the Add and Remove helpers only use these copies.
        /// </summary>
        private void StorePages()
        {
            page_objects = wiz_page_objects;
            page_extraction = wiz_page_extraction;
            page_login = wiz_page_login;
            page_server = wiz_page_server;
            page_file = wiz_page_file;
            page_query = wiz_page_query;
            page_parameters = wiz_page_parameters;
            page_columns = wiz_page_columns;
            page_mysql = wiz_page_mysql;
        }

        #endregion

        #region OBJECT LIST

        /// <summary>
        /// Sets the extraction type to Table before SetObjectsPageText, so the page title matches,
        /// then lists each table name through a resource format string. Failures show the file path
        /// and the exception message.
        /// </summary>
        private void LoadSQLiteTables()
        {
            try
            {
                lst_objects.Items.Clear();
                CONFIG_ODBC.ExtractionType(odb, ODBCExtractionType.Table);
                SetObjectsPageText();
                foreach (string name in TSBSQLiteReader.GetReader(odb).GetTables())
                    lst_objects.Items.Add(string.Format(PayloadLoader.GetString(68746), name));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(68707), CONFIG_ODBC.File(odb), ex.Message));
            }
        }

        /// <summary>
        /// View counterpart of LoadSQLiteTables, using the reader's view list and its own messages.
        /// </summary>
        private void LoadSQLiteViews()
        {
            try
            {
                lst_objects.Items.Clear();
                CONFIG_ODBC.ExtractionType(odb, ODBCExtractionType.View);
                SetObjectsPageText();
                foreach (string name in TSBSQLiteReader.GetReader(odb).GetViews())
                    lst_objects.Items.Add(string.Format(PayloadLoader.GetString(68700), name));
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(68653), CONFIG_ODBC.File(odb), ex.Message));
            }
        }

        /// <summary>
        /// Lists SQL Server objects of one kind. objectType is inserted into a resource query
        /// string, and each row is shown by combining two of its columns through another format
        /// string. On failure, the message names the object type and the database, without the
        /// exception text.
        /// </summary>
        private void LoadSqlObjects(string objectType)
        {
            SetObjectsPageText();
            lst_objects.Items.Clear();
            string query = string.Format(PayloadLoader.GetString(69613), objectType);
            try
            {
                using (SqlConnection sqc = new SqlConnection(SqlStrings.ConnectionString(odb)))
                {
                    SqlCommand sqcm = new SqlCommand(query, sqc);
                    sqc.Open();
                    SqlDataReader reader = sqcm.ExecuteReader();
                    while (reader.Read())
                        lst_objects.Items.Add(string.Format(PayloadLoader.GetString(69516), reader[PayloadLoader.GetString(78082)], reader[PayloadLoader.GetString(77892)]));
                    sqc.Close();
                }
            }
            catch (Exception)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(77910), objectType, CONFIG_ODBC.Database(odb)), PayloadLoader.GetString(77826), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Sets the objects page title and description from the extraction type; a SQL statement
        /// matches no case and leaves the text unchanged.
        /// </summary>
        private void SetObjectsPageText()
        {
            switch (CONFIG_ODBC.ExtractionType(odb))
            {
                case ODBCExtractionType.Table:
                    wiz_page_objects.PageTitle = OdbcWizardText.TablesTitle;
                    wiz_page_objects.PageDescription = OdbcWizardText.TablesDescription;
                    break;
                case ODBCExtractionType.View:
                    wiz_page_objects.PageTitle = OdbcWizardText.ViewsTitle;
                    wiz_page_objects.PageDescription = OdbcWizardText.ViewsDescription;
                    break;
                case ODBCExtractionType.StoredProc:
                    wiz_page_objects.PageTitle = OdbcWizardText.StoredProceduresTitle;
                    wiz_page_objects.PageDescription = OdbcWizardText.StoredProceduresDescription;
                    break;
            }
        }

        /// <summary>
        /// Lists the MySQL tables, views or procedures returned by MySqlODBC.GetObjects for the
        /// connection built from odb; a failure shows the database and exception text and leaves
        /// any names added before it.
        /// </summary>
        private bool LoadMySqlObjects(ODBCExtractionType extractionType)
        {
            bool result = true;
            lst_objects.Items.Clear();
            SetObjectsPageText();
            CONFIG_ODBC.ExtractionType(odb, extractionType);
            try
            {
                foreach (string name in MySqlODBC.GetObjects(MySqlODBC.GetConnection(odb), extractionType))
                    lst_objects.Items.Add(name);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(78409), CONFIG_ODBC.Database(odb), ex.Message));
            }
            return result;
        }

        /// <summary>
        /// Before the objects page appears, an empty list is swapped for a red label whose text is
        /// built from the database name for the current kind of object; a filled list is shown
        /// normally.
        /// </summary>
        private void wiz_page_objects_BeforePageDisplayed(object sender, WizardCancelPageChangeEventArgs e)
        {
            if (lst_objects.Items.Count <= 0)
            {
                lst_objects.Visible = false;
                lbl_objects_info.Visible = true;
                switch (CONFIG_ODBC.ExtractionType(odb))
                {
                    case ODBCExtractionType.View:
                        lbl_objects_info.Text = string.Format(PayloadLoader.GetString(80297), CONFIG_ODBC.Database(odb));
                        break;
                    case ODBCExtractionType.Table:
                        lbl_objects_info.Text = string.Format(PayloadLoader.GetString(80239), CONFIG_ODBC.Database(odb));
                        break;
                    case ODBCExtractionType.StoredProc:
                        lbl_objects_info.Text = string.Format(PayloadLoader.GetString(80192), CONFIG_ODBC.Database(odb));
                        break;
                }
            }
            else
            {
                lst_objects.Visible = true;
                lbl_objects_info.Visible = false;
            }
        }

        #endregion

        #region FINISH

        /// <summary>
        /// Stores the typed SQL in the Table field before testing, since TestQuery builds its
        /// reader from odb. The form closes only if the test passes; otherwise it stays open with
        /// the text in place.
        /// </summary>
        private void wiz_page_query_FinishButtonClick(object sender, CancelEventArgs e)
        {
            CONFIG_ODBC.Table(odb, txt_SQLquery.Text);
            if (TestQuery())
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        /// <summary>
        /// Finishing on the objects page stores the highlighted name; with nothing highlighted, the
        /// message names the extraction type and the form stays open.
        /// </summary>
        private void wiz_page_objects_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (lst_objects.SelectedIndex >= 0)
            {
                CONFIG_ODBC.Table(odb, Convert.ToString(lst_objects.SelectedItem));
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            MessageBox.Show(string.Format(PayloadLoader.GetString(78826), CONFIG_ODBC.ExtractionType(odb)));
        }

        /// <summary>
        /// Same checks as wiz_page_file_NextButtonClick, used when the file page ends the wizard; a
        /// valid path is stored and the form closes.
        /// </summary>
        private void wiz_page_file_FinishButtonClick(object sender, CancelEventArgs e)
        {
            if (txt_odbcfile.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(78792));
                e.Cancel = true;
                return;
            }

            if (!File.Exists(txt_odbcfile.Text))
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(78764), CONFIG_ODBC.File(odb)));
                e.Cancel = true;
                return;
            }

            CONFIG_ODBC.File(odb, txt_odbcfile.Text);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Rebuilds the parameter list in odb from the editors of the connected type, then runs the
        /// procedure with those values and cancels the finish if that fails.
        /// </summary>
        private void wiz_page_parameters_FinishButtonClick(object sender, CancelEventArgs e)
        {
            CONFIG_ODBC.Parameters(odb, new ParameterDefinitionCollection());
            ODBCDataType connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
            if (connecttopdbtype == ODBCDataType.SQL)
            {
                if (paramctrls.Count > 0)
                {
                    foreach (ucSQLparameter ctl in paramctrls)
                    {
                        ParameterDefinition definition = new ParameterDefinition();
                        definition.Name = ctl.Parameter.ParameterName;
                        // The type is stored as the SqlDbType name, for example NVarChar.
                        definition.DataType = ctl.Parameter.SqlDbType.ToString();
                        // Convert.ToString turns a null value into an empty string, so an unset
                        // parameter is stored as empty text.
                        definition.Value = Convert.ToString(ctl.Parameter.Value);
                        CONFIG_ODBC.Parameters(odb).Add(definition);
                    }
                }
            }
            else if (connecttopdbtype == ODBCDataType.MySQL)
            {
                if (mysqlparamctrls.Count > 0)
                {
                    foreach (ucMySqlParameter ctl in mysqlparamctrls)
                    {
                        ParameterDefinition definition = new ParameterDefinition();
                        definition.Name = ctl.Parameter.ParameterName;
                        definition.DataType = ctl.Parameter.MySqlDbType.ToString();
                        definition.Value = Convert.ToString(ctl.Parameter.Value);
                        CONFIG_ODBC.Parameters(odb).Add(definition);
                    }
                }
            }

            if (!TestProcedure())
            {
                e.Cancel = true;
                return;
            }

            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Writes one XmlTableDefinition per column checkbox, unchecked ones included with Selected
        /// set to false, and only closes when at least one box is checked.
        /// </summary>
        private void wiz_page_columns_FinishButtonClick(object sender, CancelEventArgs e)
        {
            bool anySelected = false;
            CONFIG_ODBC.XmlTables(odb, new XmlTableDefinitionCollection());
            foreach (CheckBoxX chk in columnctrls)
            {
                XmlTableDefinition definition = new XmlTableDefinition();
                definition.Name = chk.Text;
                definition.Selected = chk.Checked;
                CONFIG_ODBC.XmlTables(odb).Add(definition);
                if (chk.Checked)
                    anySelected = true;
            }

            if (anySelected)
            {
                DialogResult = DialogResult.OK;
                Close();
                return;
            }

            MessageBox.Show(PayloadLoader.GetString(78660));
            e.Cancel = true;
        }

        #endregion

        #region TESTS

        /// <summary>
        /// Runs the stored statement through the reader for SQL Server or SQLite and closes the
        /// reader. For any other type nothing is executed and the result stays true; any exception
        /// is shown and turns the result false.
        /// </summary>
        private bool TestQuery()
        {
            bool result = true;
            try
            {
                ODBCDataType connecttopdbtype = CONFIG_ODBC.ConnectToWhat(odb);
                if (connecttopdbtype == ODBCDataType.SQL)
                {
                    SqlReader reader = SqlReader.GetReader(odb);
                    reader.ExecuteReader();
                    reader.Close();
                }
                else if (connecttopdbtype == ODBCDataType.SQLite)
                {
                    TSBSQLiteReader reader = TSBSQLiteReader.GetReader(odb);
                    reader.ExecuteReader();
                    reader.Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(78573), ex.Message));
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Opens a connection from odb's connection string and runs a fixed command taken from
        /// resources; an exception's message is shown as is and the result is false.
        /// </summary>
        private bool TestSqlConnection()
        {
            bool result = true;
            try
            {
                SqlConnection sqc = new SqlConnection(SqlStrings.ConnectionString(odb));
                sqc.Open();
                new SqlCommand(PayloadLoader.GetString(78549), sqc).ExecuteReader();
                sqc.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Builds an ODBCreader from odb, which now holds the procedure name and parameters,
        /// executes it once and disposes it; a failure message names the procedure from the Table
        /// field.
        /// </summary>
        private bool TestProcedure()
        {
            bool result = true;
            try
            {
                ODBCreader reader = ODBCreader.GetReader(odb);
                reader.ExecuteReader();
                reader.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(78391), CONFIG_ODBC.Table(odb), ex.Message));
                result = false;
            }
            return result;
        }

        #endregion

        #region INPUT EVENTS

        /// <summary>
        /// The dialog's result is not checked; a non-empty FileName is copied both into odb and
        /// into the path box that the file page validates.
        /// </summary>
        private void cmd_browse_Click(object sender, EventArgs e)
        {
            dlg_open_file.ShowDialog();
            if (dlg_open_file.FileName != "")
            {
                CONFIG_ODBC.File(odb, dlg_open_file.FileName);
                txt_odbcfile.Text = dlg_open_file.FileName;
            }
        }

        /// <summary>
        /// A PasswordChar of '\0' shows the password as plain text, while '*' masks it.
        /// </summary>
        private void chk_hide_password_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_hide_password.Checked)
            {
                txt_password.PasswordChar = '*';
                return;
            }
            txt_password.PasswordChar = '\0';
        }

        /// <summary>
        /// With Caps Lock on and a key whose upper-cased name matches a resource string, one
        /// message is shown and the Num Lock check is skipped. Otherwise, Num Lock being on shows
        /// its message on every key press in the query box.
        /// </summary>
        private void txt_SQLquery_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (Console.CapsLock)
            {
                Keys key = e.KeyCode;
                if (key.ToString().ToUpper() == PayloadLoader.GetString(79359))
                {
                    MessageBox.Show(PayloadLoader.GetString(79192));
                    return;
                }
            }

            if (Console.NumberLock)
                MessageBox.Show(PayloadLoader.GetString(79156));
        }

        /// <summary>
        /// Checks the MySQL fields in order, storing each in odb once it is known to be non-empty
        /// and cancelling at the first empty server, database or user. An empty password cancels
        /// without returning, so the connection attempt below still runs; a connection failure also
        /// cancels.
        /// </summary>
        private void wiz_page_mysql_NextButtonClick(object sender, CancelEventArgs e)
        {
            CONFIG_ODBC.Action_SQL(odb, "");
            if (txt_mysql_server.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(79050));
                e.Cancel = true;
                return;
            }

            CONFIG_ODBC.Server(odb, txt_mysql_server.Text);
            if (txt_mysql_database.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(79036));
                e.Cancel = true;
                return;
            }

            CONFIG_ODBC.Database(odb, txt_mysql_database.Text);
            if (txt_mysqluser.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(78944));
                e.Cancel = true;
                return;
            }

            CONFIG_ODBC.UserName(odb, txt_mysqluser.Text);
            if (txt_mysqlpass.Text == "")
            {
                MessageBox.Show(PayloadLoader.GetString(78923));
                e.Cancel = true;
            }
            else
            {
                CONFIG_ODBC.Password(odb, txt_mysqlpass.Text);
            }

            // Only tests that a connection can be obtained from the values now in odb; the
            // returned connection is not kept.
            try
            {
                MySqlODBC.GetConnection(odb);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format(PayloadLoader.GetString(79406), ex.Message));
                e.Cancel = true;
            }
        }

        private void chk_hide_mysqlpass_CheckedChanged(object sender, EventArgs e)
        {
            if (chk_hide_mysqlpass.Checked)
            {
                txt_mysqlpass.PasswordChar = '*';
                return;
            }
            txt_mysqlpass.PasswordChar = '\0';
        }

        #endregion

        #region HELP

        /// <summary>
        /// Each help handler opens a topic from the help_provider file by topic id, and the ids are
        /// resource strings.
        /// </summary>
        private void wiz_page_format_HelpButtonClick(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80777));
        }

        private void wiz_page_server_HelpButtonClick(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80799));
        }

        private void wiz_page_login_HelpButtonClick(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80790));
        }

        /// <summary>
        /// Picks the topic from the upper-cased format and the extraction type; a format that
        /// matches neither string opens no help.
        /// </summary>
        private void wiz_page_objects_HelpButtonClick(object sender, CancelEventArgs e)
        {
            string format = CONFIG_ODBC.Format(odb).ToUpper();
            if (format == PayloadLoader.GetString(80720))
            {
                switch (CONFIG_ODBC.ExtractionType(odb))
                {
                    case ODBCExtractionType.Table:
                        Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80589));
                        break;
                    case ODBCExtractionType.View:
                        Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80576));
                        break;
                    case ODBCExtractionType.StoredProc:
                        Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80583));
                        break;
                }
            }
            else if (format == PayloadLoader.GetString(80678))
            {
                ODBCExtractionType extraction = CONFIG_ODBC.ExtractionType(odb);
                if (extraction == ODBCExtractionType.Table)
                    Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80602));
                else if (extraction == ODBCExtractionType.View)
                    Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80593));
            }
        }

        /// <summary>
        /// Chooses a query page topic by the stored format; any other format opens nothing.
        /// </summary>
        private void wiz_page_query_HelpButtonClick(object sender, CancelEventArgs e)
        {
            string format = CONFIG_ODBC.Format(odb).ToUpper();
            if (format == PayloadLoader.GetString(80398))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80415));
            else if (format == PayloadLoader.GetString(80390))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(80402));
        }

        private void wiz_page_parameters_HelpButtonClick(object sender, CancelEventArgs e)
        {
            Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(81385));
        }

        /// <summary>
        /// Chooses a file page topic by the stored format; any other format opens nothing.
        /// </summary>
        private void wiz_page_file_HelpButtonClick(object sender, CancelEventArgs e)
        {
            string format = CONFIG_ODBC.Format(odb).ToUpper();
            if (format == PayloadLoader.GetString(81388))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(81406));
            else if (format == PayloadLoader.GetString(81401))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(81354));
        }

        private void wiz_page_extraction_HelpButtonClick(object sender, CancelEventArgs e)
        {
            string format = CONFIG_ODBC.Format(odb).ToUpper();
            if (format == PayloadLoader.GetString(81345))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(81366));
            else if (format == PayloadLoader.GetString(81361))
                Help.ShowHelp(this, help_provider.HelpNamespace, HelpNavigator.TopicId, PayloadLoader.GetString(81325));
        }

        #endregion

        /// <summary>
        /// On Dispose(true) the designer component container is disposed before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds every page, adds all ten to the wizard in the order format, server, login,
        /// extraction, objects, query, file, parameters, columns, mysql, and wires the handlers;
        /// the Setup methods prune that order later. chk_format1 and chk_extraction1 are checked
        /// before their CheckedChanged handlers are attached, so odb's starting type values come
        /// from NewODBC rather than from these boxes. Format boxes 2, 3, 4, 5 and 8 are disabled
        /// and hidden.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmODBCwizard));
            wiz_dPSImport = new Wizard();
            wiz_page_format = new WizardPage();
            chk_format8 = new CheckBoxX();
            chk_format7 = new CheckBoxX();
            chk_format6 = new CheckBoxX();
            chk_format1 = new CheckBoxX();
            chk_format2 = new CheckBoxX();
            chk_format3 = new CheckBoxX();
            chk_format4 = new CheckBoxX();
            chk_format5 = new CheckBoxX();
            wiz_page_server = new WizardPage();
            lbl_database = new LabelX();
            txt_databases = new System.Windows.Forms.ComboBox();
            lbl_server = new LabelX();
            txt_potential_servers = new System.Windows.Forms.ComboBox();
            wiz_page_login = new WizardPage();
            chk_hide_password = new CheckBoxX();
            txt_username = new TextBoxX();
            txt_password = new TextBoxX();
            lbl_password = new LabelX();
            lbl_username = new LabelX();
            wiz_page_extraction = new WizardPage();
            chk_extraction_query = new CheckBoxX();
            chk_extraction3 = new CheckBoxX();
            chk_extraction1 = new CheckBoxX();
            chk_extraction2 = new CheckBoxX();
            wiz_page_objects = new WizardPage();
            lbl_objects_info = new LabelX();
            lst_objects = new System.Windows.Forms.ListBox();
            wiz_page_query = new WizardPage();
            txt_SQLquery = new System.Windows.Forms.RichTextBox();
            wiz_page_file = new WizardPage();
            cmd_browse = new ButtonX();
            txt_odbcfile = new TextBoxX();
            wiz_page_parameters = new WizardPage();
            pnl_params_qry = new System.Windows.Forms.Panel();
            lbl_trythis = new LabelX();
            wiz_page_columns = new WizardPage();
            pnl_col_list = new System.Windows.Forms.Panel();
            wiz_page_mysql = new WizardPage();
            txt_mysql_server = new TextBoxX();
            txt_mysql_database = new TextBoxX();
            lbl_mysql_database = new LabelX();
            lbl_mysql_server = new LabelX();
            chk_hide_mysqlpass = new CheckBoxX();
            txt_mysqluser = new TextBoxX();
            txt_mysqlpass = new TextBoxX();
            lbl_mysql_password = new LabelX();
            lbl_mysql_user = new LabelX();
            dlg_open_file = new OpenFileDialog();
            help_provider = new HelpProvider();
            wiz_dPSImport.SuspendLayout();
            wiz_page_format.SuspendLayout();
            wiz_page_server.SuspendLayout();
            wiz_page_login.SuspendLayout();
            wiz_page_extraction.SuspendLayout();
            wiz_page_objects.SuspendLayout();
            wiz_page_query.SuspendLayout();
            wiz_page_file.SuspendLayout();
            wiz_page_parameters.SuspendLayout();
            pnl_params_qry.SuspendLayout();
            wiz_page_columns.SuspendLayout();
            wiz_page_mysql.SuspendLayout();
            SuspendLayout();
            // 
            // wiz_dPSImport
            // 
            wiz_dPSImport.CancelButtonText = PayloadLoader.GetString(81232);
            wiz_dPSImport.Cursor = Cursors.Default;
            wiz_dPSImport.Dock = DockStyle.Fill;
            wiz_dPSImport.FinishButtonTabIndex = 3;
            wiz_dPSImport.FooterStyle.BackColor = SystemColors.Control;
            wiz_dPSImport.FooterStyle.BackColorGradientAngle = 90;
            wiz_dPSImport.FooterStyle.BorderBottomWidth = 1;
            wiz_dPSImport.FooterStyle.BorderColor = SystemColors.Control;
            wiz_dPSImport.FooterStyle.BorderLeftWidth = 1;
            wiz_dPSImport.FooterStyle.BorderRightWidth = 1;
            wiz_dPSImport.FooterStyle.BorderTop = eStyleBorderType.Etched;
            wiz_dPSImport.FooterStyle.BorderTopColor = SystemColors.Control;
            wiz_dPSImport.FooterStyle.BorderTopWidth = 1;
            wiz_dPSImport.FooterStyle.CornerType = eCornerType.Square;
            wiz_dPSImport.FooterStyle.TextAlignment = eStyleTextAlignment.Center;
            wiz_dPSImport.FooterStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            wiz_dPSImport.HeaderCaptionFont = new Font(PayloadLoader.GetString(81193), 8.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            wiz_dPSImport.HeaderDescriptionFont = new Font(PayloadLoader.GetString(81193), 8.25F, FontStyle.Regular, GraphicsUnit.Point, 0);
            wiz_dPSImport.HeaderDescriptionIndent = 16;
            wiz_dPSImport.HeaderStyle.BackColor = Color.FromArgb(255, 255, 255);
            wiz_dPSImport.HeaderStyle.BackColorGradientAngle = 90;
            wiz_dPSImport.HeaderStyle.BorderBottom = eStyleBorderType.Etched;
            wiz_dPSImport.HeaderStyle.BorderBottomWidth = 1;
            wiz_dPSImport.HeaderStyle.BorderColor = SystemColors.Control;
            wiz_dPSImport.HeaderStyle.BorderLeftWidth = 1;
            wiz_dPSImport.HeaderStyle.BorderRightWidth = 1;
            wiz_dPSImport.HeaderStyle.BorderTopWidth = 1;
            wiz_dPSImport.HeaderStyle.CornerType = eCornerType.Square;
            wiz_dPSImport.HeaderStyle.TextAlignment = eStyleTextAlignment.Center;
            wiz_dPSImport.HeaderStyle.TextColorSchemePart = eColorSchemePart.PanelText;
            wiz_dPSImport.HelpButtonText = PayloadLoader.GetString(81212);
            wiz_dPSImport.Location = new Point(0, 0);
            wiz_dPSImport.Name = PayloadLoader.GetString(81171);
            wiz_dPSImport.Size = new Size(460, 360);
            wiz_dPSImport.TabIndex = 0;
            wiz_dPSImport.Tag = PayloadLoader.GetString(81131);
            wiz_dPSImport.WizardPages.AddRange(new WizardPage[] { wiz_page_format, wiz_page_server, wiz_page_login, wiz_page_extraction, wiz_page_objects, wiz_page_query, wiz_page_file, wiz_page_parameters, wiz_page_columns, wiz_page_mysql });
            // 
            // wiz_page_format
            // 
            wiz_page_format.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_format.AntiAlias = false;
            wiz_page_format.Controls.Add(chk_format8);
            wiz_page_format.Controls.Add(chk_format7);
            wiz_page_format.Controls.Add(chk_format6);
            wiz_page_format.Controls.Add(chk_format1);
            wiz_page_format.Controls.Add(chk_format2);
            wiz_page_format.Controls.Add(chk_format3);
            wiz_page_format.Controls.Add(chk_format4);
            wiz_page_format.Controls.Add(chk_format5);
            help_provider.SetHelpKeyword(wiz_page_format, PayloadLoader.GetString(81133));
            wiz_page_format.Location = new Point(7, 72);
            wiz_page_format.Name = PayloadLoader.GetString(81144);
            wiz_page_format.PageDescription = PayloadLoader.GetString(81102);
            wiz_page_format.PageTitle = PayloadLoader.GetString(80960);
            help_provider.SetShowHelp(wiz_page_format, true);
            wiz_page_format.Size = new Size(446, 230);
            wiz_page_format.Style.CornerType = eCornerType.Square;
            wiz_page_format.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_format.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_format.TabIndex = 8;
            wiz_page_format.Tag = PayloadLoader.GetString(80976);
            wiz_page_format.NextButtonClick += new CancelEventHandler(wiz_page_format_NextButtonClick);
            wiz_page_format.HelpButtonClick += new CancelEventHandler(wiz_page_format_HelpButtonClick);
            // 
            // chk_format8
            // 
            chk_format8.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format8.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format8.Enabled = false;
            chk_format8.Location = new Point(293, 100);
            chk_format8.Name = PayloadLoader.GetString(80938);
            chk_format8.Size = new Size(62, 23);
            chk_format8.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format8.TabIndex = 10;
            chk_format8.Tag = PayloadLoader.GetString(80946);
            chk_format8.Text = PayloadLoader.GetString(80951);
            chk_format8.Visible = false;
            chk_format8.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format7
            // 
            chk_format7.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format7.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format7.Location = new Point(177, 136);
            chk_format7.Name = PayloadLoader.GetString(80909);
            chk_format7.Size = new Size(47, 23);
            chk_format7.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format7.TabIndex = 9;
            chk_format7.Tag = PayloadLoader.GetString(80899);
            chk_format7.Text = PayloadLoader.GetString(80900);
            chk_format7.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format6
            // 
            chk_format6.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format6.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format6.Location = new Point(177, 107);
            chk_format6.Name = PayloadLoader.GetString(81832);
            chk_format6.Size = new Size(54, 23);
            chk_format6.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format6.TabIndex = 8;
            chk_format6.Tag = PayloadLoader.GetString(81776);
            chk_format6.Text = PayloadLoader.GetString(81646);
            chk_format6.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format1
            // 
            chk_format1.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format1.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format1.Checked = true;
            chk_format1.CheckState = CheckState.Checked;
            chk_format1.CheckValue = PayloadLoader.GetString(81639);
            chk_format1.Location = new Point(177, 78);
            chk_format1.Name = PayloadLoader.GetString(81657);
            chk_format1.Size = new Size(86, 23);
            chk_format1.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format1.TabIndex = 7;
            chk_format1.Tag = PayloadLoader.GetString(81663);
            chk_format1.Text = PayloadLoader.GetString(81649);
            chk_format1.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format2
            // 
            chk_format2.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format2.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format2.Enabled = false;
            chk_format2.Location = new Point(293, 177);
            chk_format2.Name = PayloadLoader.GetString(81610);
            chk_format2.Size = new Size(127, 23);
            chk_format2.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format2.TabIndex = 6;
            chk_format2.Tag = PayloadLoader.GetString(81607);
            chk_format2.Text = PayloadLoader.GetString(81625);
            chk_format2.Visible = false;
            chk_format2.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format3
            // 
            chk_format3.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format3.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format3.Enabled = false;
            chk_format3.Location = new Point(293, 153);
            chk_format3.Name = PayloadLoader.GetString(81630);
            chk_format3.Size = new Size(127, 23);
            chk_format3.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format3.TabIndex = 5;
            chk_format3.Tag = PayloadLoader.GetString(81576);
            chk_format3.Text = PayloadLoader.GetString(81578);
            chk_format3.Visible = false;
            chk_format3.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format4
            // 
            chk_format4.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format4.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format4.Enabled = false;
            chk_format4.Location = new Point(293, 129);
            chk_format4.Name = PayloadLoader.GetString(81468);
            chk_format4.Size = new Size(127, 23);
            chk_format4.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format4.TabIndex = 3;
            chk_format4.Tag = PayloadLoader.GetString(81463);
            chk_format4.Text = PayloadLoader.GetString(81417);
            chk_format4.Visible = false;
            chk_format4.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // chk_format5
            // 
            chk_format5.BackgroundStyle.CornerType = eCornerType.Square;
            chk_format5.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_format5.Enabled = false;
            chk_format5.Location = new Point(293, 200);
            chk_format5.Name = PayloadLoader.GetString(81422);
            chk_format5.Size = new Size(71, 23);
            chk_format5.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_format5.TabIndex = 2;
            chk_format5.Tag = PayloadLoader.GetString(81131);
            chk_format5.Text = PayloadLoader.GetString(81433);
            chk_format5.Visible = false;
            chk_format5.CheckedChanged += new EventHandler(chk_format_CheckedChanged);
            // 
            // wiz_page_server
            // 
            wiz_page_server.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_server.AntiAlias = false;
            wiz_page_server.Controls.Add(lbl_database);
            wiz_page_server.Controls.Add(txt_databases);
            wiz_page_server.Controls.Add(lbl_server);
            wiz_page_server.Controls.Add(txt_potential_servers);
            wiz_page_server.Location = new Point(7, 72);
            wiz_page_server.Name = PayloadLoader.GetString(74184);
            wiz_page_server.PageDescription = PayloadLoader.GetString(74152);
            wiz_page_server.PageTitle = PayloadLoader.GetString(74110);
            wiz_page_server.Size = new Size(446, 230);
            wiz_page_server.Style.CornerType = eCornerType.Square;
            wiz_page_server.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_server.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_server.TabIndex = 9;
            wiz_page_server.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(wiz_page_server_BeforePageDisplayed);
            wiz_page_server.NextButtonClick += new CancelEventHandler(wiz_page_server_NextButtonClick);
            wiz_page_server.HelpButtonClick += new CancelEventHandler(wiz_page_server_HelpButtonClick);
            // 
            // lbl_database
            // 
            lbl_database.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_database.Location = new Point(59, 105);
            lbl_database.Name = PayloadLoader.GetString(74062);
            lbl_database.Size = new Size(118, 23);
            lbl_database.TabIndex = 7;
            lbl_database.Text = PayloadLoader.GetString(74110);
            // 
            // txt_databases
            // 
            txt_databases.FormattingEnabled = true;
            txt_databases.Location = new Point(59, 134);
            txt_databases.Name = PayloadLoader.GetString(74054);
            txt_databases.Size = new Size(330, 21);
            txt_databases.TabIndex = 6;
            txt_databases.Text = PayloadLoader.GetString(74070);
            txt_databases.SelectedIndexChanged += new EventHandler(txt_databases_SelectedIndexChanged);
            // 
            // lbl_server
            // 
            lbl_server.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_server.Location = new Point(59, 38);
            lbl_server.Name = PayloadLoader.GetString(74040);
            lbl_server.Size = new Size(118, 23);
            lbl_server.TabIndex = 3;
            lbl_server.Text = PayloadLoader.GetString(74032);
            // 
            // txt_potential_servers
            // 
            txt_potential_servers.FormattingEnabled = true;
            txt_potential_servers.Location = new Point(59, 67);
            txt_potential_servers.Name = PayloadLoader.GetString(73998);
            txt_potential_servers.Size = new Size(330, 21);
            txt_potential_servers.TabIndex = 2;
            txt_potential_servers.Text = PayloadLoader.GetString(74008);
            txt_potential_servers.SelectedIndexChanged += new EventHandler(txt_potential_servers_SelectedIndexChanged);
            // 
            // wiz_page_login
            // 
            wiz_page_login.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_login.AntiAlias = false;
            wiz_page_login.Controls.Add(chk_hide_password);
            wiz_page_login.Controls.Add(txt_username);
            wiz_page_login.Controls.Add(txt_password);
            wiz_page_login.Controls.Add(lbl_password);
            wiz_page_login.Controls.Add(lbl_username);
            wiz_page_login.Location = new Point(7, 72);
            wiz_page_login.Name = PayloadLoader.GetString(73953);
            wiz_page_login.PageDescription = PayloadLoader.GetString(73974);
            wiz_page_login.PageTitle = PayloadLoader.GetString(73875);
            wiz_page_login.Size = new Size(446, 230);
            wiz_page_login.Style.CornerType = eCornerType.Square;
            wiz_page_login.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_login.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_login.TabIndex = 10;
            wiz_page_login.NextButtonClick += new CancelEventHandler(wiz_page_login_NextButtonClick);
            wiz_page_login.HelpButtonClick += new CancelEventHandler(wiz_page_login_HelpButtonClick);
            // 
            // chk_hide_password
            // 
            chk_hide_password.BackgroundStyle.CornerType = eCornerType.Square;
            chk_hide_password.Checked = true;
            chk_hide_password.CheckState = CheckState.Checked;
            chk_hide_password.CheckValue = PayloadLoader.GetString(81639);
            chk_hide_password.Location = new Point(117, 140);
            chk_hide_password.Name = PayloadLoader.GetString(73826);
            chk_hide_password.Size = new Size(100, 23);
            chk_hide_password.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_hide_password.TabIndex = 6;
            chk_hide_password.Text = PayloadLoader.GetString(73853);
            chk_hide_password.CheckedChanged += new EventHandler(chk_hide_password_CheckedChanged);
            // 
            // txt_username
            // 
            txt_username.Border.Class = PayloadLoader.GetString(73803);
            txt_username.Border.CornerType = eCornerType.Square;
            txt_username.Location = new Point(117, 57);
            txt_username.Name = PayloadLoader.GetString(73811);
            txt_username.Size = new Size(270, 20);
            txt_username.TabIndex = 5;
            // 
            // txt_password
            // 
            txt_password.Border.Class = PayloadLoader.GetString(73803);
            txt_password.Border.CornerType = eCornerType.Square;
            txt_password.Location = new Point(117, 102);
            txt_password.Name = PayloadLoader.GetString(73747);
            txt_password.PasswordChar = '*';
            txt_password.Size = new Size(270, 20);
            txt_password.TabIndex = 4;
            // 
            // lbl_password
            // 
            lbl_password.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_password.Location = new Point(59, 98);
            lbl_password.Name = PayloadLoader.GetString(74702);
            lbl_password.Size = new Size(126, 23);
            lbl_password.TabIndex = 3;
            lbl_password.Text = PayloadLoader.GetString(74659);
            // 
            // lbl_username
            // 
            lbl_username.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_username.Location = new Point(59, 57);
            lbl_username.Name = PayloadLoader.GetString(74685);
            lbl_username.Size = new Size(126, 23);
            lbl_username.TabIndex = 1;
            lbl_username.Text = PayloadLoader.GetString(74627);
            // 
            // wiz_page_extraction
            // 
            wiz_page_extraction.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_extraction.AntiAlias = false;
            wiz_page_extraction.Controls.Add(chk_extraction_query);
            wiz_page_extraction.Controls.Add(chk_extraction3);
            wiz_page_extraction.Controls.Add(chk_extraction1);
            wiz_page_extraction.Controls.Add(chk_extraction2);
            wiz_page_extraction.Location = new Point(7, 72);
            wiz_page_extraction.Name = PayloadLoader.GetString(74646);
            wiz_page_extraction.PageDescription = PayloadLoader.GetString(74561);
            wiz_page_extraction.PageTitle = PayloadLoader.GetString(74341);
            wiz_page_extraction.Size = new Size(446, 230);
            wiz_page_extraction.Style.CornerType = eCornerType.Square;
            wiz_page_extraction.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_extraction.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_extraction.TabIndex = 11;
            wiz_page_extraction.NextButtonClick += new CancelEventHandler(wiz_page_extraction_NextButtonClick);
            wiz_page_extraction.HelpButtonClick += new CancelEventHandler(wiz_page_extraction_HelpButtonClick);
            // 
            // chk_extraction_query
            // 
            chk_extraction_query.BackgroundStyle.CornerType = eCornerType.Square;
            chk_extraction_query.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_extraction_query.Location = new Point(160, 147);
            chk_extraction_query.Name = PayloadLoader.GetString(74309);
            chk_extraction_query.Size = new Size(127, 23);
            chk_extraction_query.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_extraction_query.TabIndex = 12;
            chk_extraction_query.Tag = PayloadLoader.GetString(81463);
            chk_extraction_query.Text = PayloadLoader.GetString(74276);
            chk_extraction_query.CheckedChanged += new EventHandler(chk_extraction_CheckedChanged);
            // 
            // chk_extraction3
            // 
            chk_extraction3.BackgroundStyle.CornerType = eCornerType.Square;
            chk_extraction3.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_extraction3.Location = new Point(160, 118);
            chk_extraction3.Name = PayloadLoader.GetString(74244);
            chk_extraction3.Size = new Size(127, 23);
            chk_extraction3.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_extraction3.TabIndex = 11;
            chk_extraction3.Tag = PayloadLoader.GetString(74256);
            chk_extraction3.Text = PayloadLoader.GetString(74258);
            chk_extraction3.CheckedChanged += new EventHandler(chk_extraction_CheckedChanged);
            // 
            // chk_extraction1
            // 
            chk_extraction1.BackgroundStyle.CornerType = eCornerType.Square;
            chk_extraction1.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_extraction1.Checked = true;
            chk_extraction1.CheckState = CheckState.Checked;
            chk_extraction1.CheckValue = PayloadLoader.GetString(81639);
            chk_extraction1.Location = new Point(160, 60);
            chk_extraction1.Name = PayloadLoader.GetString(75257);
            chk_extraction1.Size = new Size(60, 23);
            chk_extraction1.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_extraction1.TabIndex = 10;
            chk_extraction1.Tag = PayloadLoader.GetString(80976);
            chk_extraction1.Text = PayloadLoader.GetString(75209);
            chk_extraction1.CheckedChanged += new EventHandler(chk_extraction_CheckedChanged);
            // 
            // chk_extraction2
            // 
            chk_extraction2.BackgroundStyle.CornerType = eCornerType.Square;
            chk_extraction2.CheckBoxStyle = eCheckBoxStyle.RadioButton;
            chk_extraction2.Location = new Point(160, 89);
            chk_extraction2.Name = PayloadLoader.GetString(75215);
            chk_extraction2.Size = new Size(127, 23);
            chk_extraction2.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_extraction2.TabIndex = 9;
            chk_extraction2.Tag = PayloadLoader.GetString(81131);
            chk_extraction2.Text = PayloadLoader.GetString(75230);
            chk_extraction2.CheckedChanged += new EventHandler(chk_extraction_CheckedChanged);
            // 
            // wiz_page_objects
            // 
            wiz_page_objects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_objects.AntiAlias = false;
            wiz_page_objects.Controls.Add(lbl_objects_info);
            wiz_page_objects.Controls.Add(lst_objects);
            wiz_page_objects.Location = new Point(7, 72);
            wiz_page_objects.Name = PayloadLoader.GetString(74824);
            wiz_page_objects.PageDescription = PayloadLoader.GetString(74846);
            wiz_page_objects.PageTitle = PayloadLoader.GetString(75764);
            wiz_page_objects.Size = new Size(446, 230);
            wiz_page_objects.Style.CornerType = eCornerType.Square;
            wiz_page_objects.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_objects.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_objects.TabIndex = 12;
            wiz_page_objects.BeforePageDisplayed += new WizardCancelPageChangeEventHandler(wiz_page_objects_BeforePageDisplayed);
            wiz_page_objects.NextButtonClick += new CancelEventHandler(wiz_page_objects_NextButtonClick);
            wiz_page_objects.FinishButtonClick += new CancelEventHandler(wiz_page_objects_FinishButtonClick);
            wiz_page_objects.HelpButtonClick += new CancelEventHandler(wiz_page_objects_HelpButtonClick);
            // 
            // lbl_objects_info
            // 
            lbl_objects_info.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_objects_info.ForeColor = Color.Red;
            lbl_objects_info.Location = new Point(104, 104);
            lbl_objects_info.Name = PayloadLoader.GetString(75741);
            lbl_objects_info.Size = new Size(236, 23);
            lbl_objects_info.TabIndex = 1;
            lbl_objects_info.Text = PayloadLoader.GetString(75694);
            // 
            // lst_objects
            // 
            lst_objects.Dock = DockStyle.Fill;
            lst_objects.FormattingEnabled = true;
            lst_objects.Location = new Point(0, 0);
            lst_objects.Name = PayloadLoader.GetString(75617);
            lst_objects.Size = new Size(446, 230);
            lst_objects.TabIndex = 0;
            // 
            // wiz_page_query
            // 
            wiz_page_query.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_query.AntiAlias = false;
            wiz_page_query.Controls.Add(txt_SQLquery);
            wiz_page_query.Location = new Point(7, 72);
            wiz_page_query.Name = PayloadLoader.GetString(75593);
            wiz_page_query.PageDescription = PayloadLoader.GetString(75609);
            wiz_page_query.PageTitle = PayloadLoader.GetString(75512);
            wiz_page_query.Size = new Size(446, 230);
            wiz_page_query.Style.CornerType = eCornerType.Square;
            wiz_page_query.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_query.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_query.TabIndex = 13;
            wiz_page_query.FinishButtonClick += new CancelEventHandler(wiz_page_query_FinishButtonClick);
            wiz_page_query.HelpButtonClick += new CancelEventHandler(wiz_page_query_HelpButtonClick);
            // 
            // txt_SQLquery
            // 
            txt_SQLquery.AccessibleRole = AccessibleRole.None;
            txt_SQLquery.BackColor = SystemColors.Window;
            txt_SQLquery.Dock = DockStyle.Fill;
            txt_SQLquery.Location = new Point(0, 0);
            txt_SQLquery.Name = PayloadLoader.GetString(75480);
            txt_SQLquery.Size = new Size(446, 230);
            txt_SQLquery.TabIndex = 0;
            txt_SQLquery.Text = "";
            txt_SQLquery.PreviewKeyDown += new PreviewKeyDownEventHandler(txt_SQLquery_PreviewKeyDown);
            // 
            // wiz_page_file
            // 
            wiz_page_file.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_file.AntiAlias = false;
            wiz_page_file.Controls.Add(cmd_browse);
            wiz_page_file.Controls.Add(txt_odbcfile);
            wiz_page_file.Location = new Point(7, 72);
            wiz_page_file.Name = PayloadLoader.GetString(75476);
            wiz_page_file.PageDescription = PayloadLoader.GetString(75443);
            wiz_page_file.PageTitle = PayloadLoader.GetString(76064);
            wiz_page_file.Size = new Size(446, 230);
            wiz_page_file.Style.CornerType = eCornerType.Square;
            wiz_page_file.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_file.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_file.TabIndex = 14;
            wiz_page_file.NextButtonClick += new CancelEventHandler(wiz_page_file_NextButtonClick);
            wiz_page_file.FinishButtonClick += new CancelEventHandler(wiz_page_file_FinishButtonClick);
            wiz_page_file.HelpButtonClick += new CancelEventHandler(wiz_page_file_HelpButtonClick);
            // 
            // cmd_browse
            // 
            cmd_browse.AccessibleRole = AccessibleRole.PushButton;
            cmd_browse.ColorTable = eButtonColor.OrangeWithBackground;
            cmd_browse.Location = new Point(322, 71);
            cmd_browse.Name = PayloadLoader.GetString(76046);
            cmd_browse.Size = new Size(75, 23);
            cmd_browse.Style = eDotNetBarStyle.StyleManagerControlled;
            cmd_browse.TabIndex = 1;
            cmd_browse.Text = PayloadLoader.GetString(76060);
            cmd_browse.Click += new EventHandler(cmd_browse_Click);
            // 
            // txt_odbcfile
            // 
            txt_odbcfile.Border.Class = PayloadLoader.GetString(73803);
            txt_odbcfile.Border.CornerType = eCornerType.Square;
            txt_odbcfile.Location = new Point(53, 45);
            txt_odbcfile.Name = PayloadLoader.GetString(75984);
            txt_odbcfile.Size = new Size(344, 20);
            txt_odbcfile.TabIndex = 0;
            // 
            // wiz_page_parameters
            // 
            wiz_page_parameters.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_parameters.AntiAlias = false;
            wiz_page_parameters.Controls.Add(pnl_params_qry);
            wiz_page_parameters.Location = new Point(7, 72);
            wiz_page_parameters.Name = PayloadLoader.GetString(75950);
            wiz_page_parameters.PageDescription = PayloadLoader.GetString(75919);
            wiz_page_parameters.PageTitle = PayloadLoader.GetString(75844);
            wiz_page_parameters.Size = new Size(446, 230);
            wiz_page_parameters.Style.CornerType = eCornerType.Square;
            wiz_page_parameters.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_parameters.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_parameters.TabIndex = 15;
            wiz_page_parameters.FinishButtonClick += new CancelEventHandler(wiz_page_parameters_FinishButtonClick);
            wiz_page_parameters.HelpButtonClick += new CancelEventHandler(wiz_page_parameters_HelpButtonClick);
            // 
            // pnl_params_qry
            // 
            pnl_params_qry.AutoScroll = true;
            pnl_params_qry.Controls.Add(lbl_trythis);
            pnl_params_qry.Dock = DockStyle.Fill;
            pnl_params_qry.Location = new Point(0, 0);
            pnl_params_qry.Name = PayloadLoader.GetString(75779);
            pnl_params_qry.Size = new Size(446, 230);
            pnl_params_qry.TabIndex = 1;
            // 
            // lbl_trythis
            // 
            lbl_trythis.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_trythis.Location = new Point(94, 94);
            lbl_trythis.Name = PayloadLoader.GetString(76791);
            lbl_trythis.Size = new Size(261, 47);
            lbl_trythis.TabIndex = 2;
            lbl_trythis.Text = PayloadLoader.GetString(76739);
            lbl_trythis.WordWrap = true;
            // 
            // wiz_page_columns
            // 
            wiz_page_columns.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_columns.AntiAlias = false;
            wiz_page_columns.Controls.Add(pnl_col_list);
            wiz_page_columns.Location = new Point(7, 72);
            wiz_page_columns.Name = PayloadLoader.GetString(76649);
            wiz_page_columns.PageDescription = PayloadLoader.GetString(76664);
            wiz_page_columns.PageTitle = PayloadLoader.GetString(76631);
            wiz_page_columns.Size = new Size(446, 230);
            wiz_page_columns.Style.CornerType = eCornerType.Square;
            wiz_page_columns.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_columns.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_columns.TabIndex = 16;
            wiz_page_columns.FinishButtonClick += new CancelEventHandler(wiz_page_columns_FinishButtonClick);
            // 
            // pnl_col_list
            // 
            pnl_col_list.AutoScroll = true;
            pnl_col_list.Dock = DockStyle.Fill;
            pnl_col_list.Location = new Point(0, 0);
            pnl_col_list.Name = PayloadLoader.GetString(76568);
            pnl_col_list.Size = new Size(446, 230);
            pnl_col_list.TabIndex = 0;
            // 
            // wiz_page_mysql
            // 
            wiz_page_mysql.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            wiz_page_mysql.AntiAlias = false;
            wiz_page_mysql.Controls.Add(txt_mysql_server);
            wiz_page_mysql.Controls.Add(txt_mysql_database);
            wiz_page_mysql.Controls.Add(lbl_mysql_database);
            wiz_page_mysql.Controls.Add(lbl_mysql_server);
            wiz_page_mysql.Controls.Add(chk_hide_mysqlpass);
            wiz_page_mysql.Controls.Add(txt_mysqluser);
            wiz_page_mysql.Controls.Add(txt_mysqlpass);
            wiz_page_mysql.Controls.Add(lbl_mysql_password);
            wiz_page_mysql.Controls.Add(lbl_mysql_user);
            wiz_page_mysql.Location = new Point(7, 72);
            wiz_page_mysql.Name = PayloadLoader.GetString(76458);
            wiz_page_mysql.PageDescription = PayloadLoader.GetString(76907);
            wiz_page_mysql.PageTitle = PayloadLoader.GetString(76869);
            wiz_page_mysql.Size = new Size(446, 230);
            wiz_page_mysql.Style.CornerType = eCornerType.Square;
            wiz_page_mysql.StyleMouseDown.CornerType = eCornerType.Square;
            wiz_page_mysql.StyleMouseOver.CornerType = eCornerType.Square;
            wiz_page_mysql.TabIndex = 17;
            wiz_page_mysql.NextButtonClick += new CancelEventHandler(wiz_page_mysql_NextButtonClick);
            // 
            // txt_mysql_server
            // 
            txt_mysql_server.Border.Class = PayloadLoader.GetString(73803);
            txt_mysql_server.Border.CornerType = eCornerType.Square;
            txt_mysql_server.Location = new Point(121, 38);
            txt_mysql_server.Name = PayloadLoader.GetString(77782);
            txt_mysql_server.Size = new Size(270, 20);
            txt_mysql_server.TabIndex = 1;
            // 
            // txt_mysql_database
            // 
            txt_mysql_database.Border.Class = PayloadLoader.GetString(73803);
            txt_mysql_database.Border.CornerType = eCornerType.Square;
            txt_mysql_database.Location = new Point(121, 71);
            txt_mysql_database.Name = PayloadLoader.GetString(77601);
            txt_mysql_database.Size = new Size(270, 20);
            txt_mysql_database.TabIndex = 2;
            // 
            // lbl_mysql_database
            // 
            lbl_mysql_database.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_mysql_database.Location = new Point(63, 70);
            lbl_mysql_database.Name = PayloadLoader.GetString(77596);
            lbl_mysql_database.Size = new Size(126, 23);
            lbl_mysql_database.TabIndex = 13;
            lbl_mysql_database.Text = PayloadLoader.GetString(77545);
            // 
            // lbl_mysql_server
            // 
            lbl_mysql_server.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_mysql_server.Location = new Point(63, 38);
            lbl_mysql_server.Name = PayloadLoader.GetString(77536);
            lbl_mysql_server.Size = new Size(126, 23);
            lbl_mysql_server.TabIndex = 12;
            lbl_mysql_server.Text = PayloadLoader.GetString(77553);
            // 
            // chk_hide_mysqlpass
            // 
            chk_hide_mysqlpass.BackgroundStyle.CornerType = eCornerType.Square;
            chk_hide_mysqlpass.Checked = true;
            chk_hide_mysqlpass.CheckState = CheckState.Checked;
            chk_hide_mysqlpass.CheckValue = PayloadLoader.GetString(81639);
            chk_hide_mysqlpass.Location = new Point(121, 165);
            chk_hide_mysqlpass.Name = PayloadLoader.GetString(77513);
            chk_hide_mysqlpass.Size = new Size(100, 23);
            chk_hide_mysqlpass.Style = eDotNetBarStyle.StyleManagerControlled;
            chk_hide_mysqlpass.TabIndex = 11;
            chk_hide_mysqlpass.Text = PayloadLoader.GetString(73853);
            chk_hide_mysqlpass.CheckedChanged += new EventHandler(chk_hide_mysqlpass_CheckedChanged);
            // 
            // txt_mysqluser
            // 
            txt_mysqluser.Border.Class = PayloadLoader.GetString(73803);
            txt_mysqluser.Border.CornerType = eCornerType.Square;
            txt_mysqluser.Location = new Point(121, 104);
            txt_mysqluser.Name = PayloadLoader.GetString(77520);
            txt_mysqluser.Size = new Size(270, 20);
            txt_mysqluser.TabIndex = 3;
            // 
            // txt_mysqlpass
            // 
            txt_mysqlpass.Border.Class = PayloadLoader.GetString(73803);
            txt_mysqlpass.Border.CornerType = eCornerType.Square;
            txt_mysqlpass.Location = new Point(121, 137);
            txt_mysqlpass.Name = PayloadLoader.GetString(77499);
            txt_mysqlpass.PasswordChar = '*';
            txt_mysqlpass.Size = new Size(270, 20);
            txt_mysqlpass.TabIndex = 4;
            // 
            // lbl_mysql_password
            // 
            lbl_mysql_password.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_mysql_password.Location = new Point(63, 134);
            lbl_mysql_password.Name = PayloadLoader.GetString(77450);
            lbl_mysql_password.Size = new Size(126, 23);
            lbl_mysql_password.TabIndex = 8;
            lbl_mysql_password.Text = PayloadLoader.GetString(74659);
            // 
            // lbl_mysql_user
            // 
            lbl_mysql_user.BackgroundStyle.CornerType = eCornerType.Square;
            lbl_mysql_user.Location = new Point(63, 102);
            lbl_mysql_user.Name = PayloadLoader.GetString(77417);
            lbl_mysql_user.Size = new Size(126, 23);
            lbl_mysql_user.TabIndex = 7;
            lbl_mysql_user.Text = PayloadLoader.GetString(74627);
            // 
            // dlg_open_file
            // 
            dlg_open_file.FileName = PayloadLoader.GetString(77424);
            // 
            // help_provider
            // 
            help_provider.HelpNamespace = PayloadLoader.GetString(77376);
            // 
            // frmODBCwizard
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(460, 360);
            Controls.Add(wiz_dPSImport);
            Icon = (Icon)resources.GetObject(PayloadLoader.GetString(77353));
            Name = PayloadLoader.GetString(77375);
            Text = PayloadLoader.GetString(77325);
            wiz_dPSImport.ResumeLayout(false);
            wiz_page_format.ResumeLayout(false);
            wiz_page_server.ResumeLayout(false);
            wiz_page_login.ResumeLayout(false);
            wiz_page_extraction.ResumeLayout(false);
            wiz_page_objects.ResumeLayout(false);
            wiz_page_query.ResumeLayout(false);
            wiz_page_file.ResumeLayout(false);
            wiz_page_parameters.ResumeLayout(false);
            pnl_params_qry.ResumeLayout(false);
            wiz_page_columns.ResumeLayout(false);
            wiz_page_mysql.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
