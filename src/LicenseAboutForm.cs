/*
 * Shows a license and about dialog. The constructor fills labels from assembly attributes, from
 * the license's permissions and expiry, and from database info read through the shared Database
 * path. The Activate button opens an activation or server dialog, and its result updates the
 * license and the permission labels. The Show Xml button gathers the displayed values and the two
 * activation strings into one XML document on the clipboard. ActivationKeyText and
 * ActivationCodeText pass straight through to labels, so whatever the constructor stores there is
 * what the XML export later parses.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevComponents.DotNetBar;

using SydaVan.Core.PAF.Resources;
using SydaVan.Engine.Dps.Params;
using SydaVan.NorneNia;
using SydaVan.NorneNia.License;

internal partial class LicenseAboutForm : Office2007Form
{
	public String ActivationKeyText
	{
		get { return lblActivationKey.Text;  }
		set { lblActivationKey.Text = value; }
	}

	public String ActivationCodeText
	{
		get { return lblActivationCode.Text;  }
		set { lblActivationCode.Text = value; }
	}

	/// <summary>
	/// Reads the whole file as text and trims surrounding whitespace, applying no other
	/// transformation to the content. Any exception, such as a missing file or denied access, is
	/// swallowed and the fixed text "File Format Error" is returned. Callers therefore cannot tell
	/// that result apart from a file that contains the same text.
	/// </summary>
	public static String DecryptValue(String FileName)
	{
		try
		{
			return File.ReadAllText(FileName).Trim();
		}
		catch (Exception)			
		{
			return "File Format Error";
		}
	}

	public static String BuildVersionText(String DatabasePath, String SettingsFilePath)
	{
		// SetPath changes the path shared through Database, so GetDBInfo on the next line reads
		// this file, and later Database calls keep using it until another SetPath.
		SydaVan.Core.PAF.Resources.Database.SetPath(DatabasePath);
		DBInfo lDbInfo = SydaVan.Core.PAF.Resources.Database.GetDBInfo();
		// The four fields are joined by newlines, one per line, whereas the constructor joins the
		// same fields with spaces for a single label line.
		return String.Format("{0}\n{1}\n{2}\n{3}", lDbInfo.Desc, lDbInfo.VersionNumber, lDbInfo.BuildDate, lDbInfo.ExtraInfo);
	}

	private LicenceTypeCallback iCallback;
	private fmMain fromForm;
	private ILimeLmLicense license = null;
	private DpsSystemSettings  settings = null;

	private LicenseStatus licenseState = LicenseStatus.Undefined;

    public LicenseAboutForm(ILimeLmLicense theLicense, DpsSystemSettings theDpsSettings, String theOrgId, String theDevId, String theSrcPath, fmMain fromMain, LicenceTypeCallback LicenceTypeCallback)
    {
        fromForm = fromMain;
        settings = theDpsSettings;
        // InitializeComponent creates the labels, so every label assignment below must come after
        // it.
        InitializeComponent();

        // theLicense must not be null: its Permissions property is read directly further down.
        license = theLicense;
        iCallback = LicenceTypeCallback;

        this.Text = String.Format("About {0}", AssemblyTitle);
        lblTitle.Text = String.Format("License: {0}", AssemblyDescription);

        var lNow = DateTime.Now;

        lblProduct.Text = String.Format("Version: {0}, {1}", AssemblyLocation, lNow.Year);
        lblValid.Text = AssemblyCopyright;
        lblOrg.Text = String.Format("{0} - Product {1}, version {2}", AssemblyCompany, license.Permissions?.ProductEdition, new Version(AssemblyLocation).Major);

        ActivationKeyText = theOrgId;
        ActivationCodeText = theDevId;

        if (license.Permissions == null)
        {
            ClearPermissions();
        }
        else
        {
            ShowPermissions(license.Permissions);
        }

        // Null permissions give DateTime.MinValue, which lands in the last branch. Comparisons use
        // dates only, so a license expiring on the 10th is still valid all of that day. On the
        // 12th it falls in the second branch (12 is before 10 + 7 = 17), and from the 17th on it
        // falls in the third, shown in red.
        DateTime lExpiry = license.Permissions?.Expires ?? DateTime.MinValue;
        if (DateTime.Now.Date <= lExpiry.Date)
        {
            lblValidated.Text = "License valid until " + lExpiry.ToString("dd MMM yyyy");
        }
        else if (DateTime.Now.Date < lExpiry.AddDays(7).Date)
        {
            lblValidated.Text = lblValidated.Text + "License expired on " + lExpiry.ToString("dd MMM yyyy");
        }
        else //if license has expired and we are past grace period
        {
            TimeSpan lRemaining = lExpiry.AddDays(7) - DateTime.Now.Date;
            lblValidated.ForeColor = Color.Red;
            lblValidated.Text = "License expired on " + lExpiry.ToString("dd MMM yyyy") + ", you have " + lRemaining.Days.ToString() + " days to update your license";
        }

        try
        {
            // File.Exists resolves a relative BurstDatabase against the process's current
            // directory, while the label shows it combined with theSrcPath; Path.Combine returns
            // BurstDatabase unchanged when it is already rooted. A null settings throws here and
            // lands in the catch below.
            if (File.Exists(settings.BurstDatabase))
            {
                lblDatabase.Text = Path.Combine(theSrcPath, settings.BurstDatabase);
                // As in BuildVersionText, this repoints the shared Database path before reading
                // its info.
                SydaVan.Core.PAF.Resources.Database.SetPath(settings.BurstDatabase);
                DBInfo lDbInfo = SydaVan.Core.PAF.Resources.Database.GetDBInfo();
                lblDatabaseInfo.Text = String.Format("{0} {1} {2} {3}", lDbInfo.Desc, lDbInfo.VersionNumber, lDbInfo.BuildDate, lDbInfo.ExtraInfo);
            }
            else
            {
                lblDatabase.ForeColor = Color.Red;
                lblDatabase.Text = "Database not found";
                lblDatabaseInfo.Text = "";
            }
        }
        catch (Exception e)
        {
            // Any failure in the block, including from SetPath or GetDBInfo, is reported in red on
            // the database label, and lblDatabaseInfo keeps whatever it held at that point.
            lblDatabase.ForeColor = Color.Red;
            lblDatabase.Text = "Settings File Error: " + e.Message;
        }
    }

    private void ShowPermissions(Permissions permissions)
    {
        lblLicenceKey.Text = String.Format("Serial Number [SN]: {0}", permissions.ProductKey);
        lblLicenceType.Text = String.Format("Licence Type: {0}", permissions.LicenseType);
        lblLicenceSeats.Text = String.Format("Concurrent Users: {0}", permissions.seats);
        lblLicenceDescription.Text = permissions.Description;
    }

    /// <summary>
    /// Resets the key, type and seat labels to a dash. The description label is not touched, so
    /// after a refresh it keeps its previous text.
    /// </summary>
    private void ClearPermissions()
    {
        lblLicenceKey.Text = "Serial Number [SN]: -";
        lblLicenceType.Text = "Licence Type: -";
        lblLicenceSeats.Text = "Concurrent Users: -";
    }

    /// <summary>
    /// Returns the AssemblyTitle attribute of the executing assembly when present and non-empty.
    /// Otherwise it returns the file name without extension taken from CodeBase, e.g. "Foo" from a
    /// CodeBase ending in "/Foo.exe".
    /// </summary>
    public string AssemblyTitle
    {
        get
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
            if (attributes.Length > 0)
            {
                AssemblyTitleAttribute titleAttribute = (AssemblyTitleAttribute)attributes[0];
                if (titleAttribute.Title != "")
                {
                    return titleAttribute.Title;
                }
            }
            return Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);
        }
    }

    public string AssemblyLocation
    {
        get
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }
    }

    /// <summary>
    /// This and the following attribute properties return an empty string when the attribute is
    /// absent; unlike AssemblyTitle they have no fallback.
    /// </summary>
    public string AssemblyDescription
    {
        get
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyDescriptionAttribute)attributes[0]).Description;
        }
    }

    public string AssemblyProduct
    {
        get
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyProductAttribute)attributes[0]).Product;
        }
    }

    public string AssemblyCopyright
    {
        get
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyCopyrightAttribute)attributes[0]).Copyright;
        }
    }

    public string AssemblyCompany
    {
        get
        {
            object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
            if (attributes.Length == 0)
            {
                return "";
            }
            return ((AssemblyCompanyAttribute)attributes[0]).Company;
        }
    }

    private void lblWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
        lblWeb.LinkVisited = true;
        System.Diagnostics.Process.Start("http://" + lblWeb.Text);
    }

    /// <summary>
    /// Activate-type settings open frmActivate seeded with the stored product key and copy the
    /// possibly edited key back afterwards; other types open FrmConfigServer. Both dialogs are
    /// modal, so the license update and status capture run only after the user closes them.
    /// </summary>
    private void btnGetLicence_Click(object sender, System.EventArgs e)
    {
        if (settings.LmLicenceType == LicenceType.Activate)
        {
            frmActivate lLicenseForm = new frmActivate(license, settings.Proxy, iCallback);
            lLicenseForm.ProductKey = settings.ProductKey;
            lLicenseForm.ShowDialog();
            settings.ProductKey = lLicenseForm.ProductKey;
            license.UpdateActivation(lLicenseForm.ActivationData);
            licenseState = lLicenseForm.ActivateLicenseStatus;
        }
        else
        {
            FrmConfigServer lServerForm = new FrmConfigServer(license, settings.Proxy, iCallback);
            lServerForm.ShowDialog();
            // The as-cast yields null when the dialog's license is not a LimeLmLicense, and the
            // null-conditional then passes null to UpdateActivation.
            license.UpdateActivation((lServerForm.LimeLmLicense as LimeLmLicense)?.Activation);
            licenseState = lServerForm.FloatLicenseStatus;
        }

        // Permission labels are rebuilt from the license after either dialog so the form reflects
        // the new activation.
        if (license.Permissions != null)
        {
            ShowPermissions(license.Permissions);
        }
        else
        {
            ClearPermissions();
        }
    }

    /// <summary>
    /// Builds Info/License, Activation and Database sections from the license and current label
    /// texts, then appends the parsed activation key and code as extra root children and puts the
    /// result on the clipboard. Permissions must be non-null, since ProductEdition and Expires are
    /// read from it.
    /// </summary>
    private void btnShowXml_Click(object sender, EventArgs e)
    {
        Cursor lCursor = this.Cursor;
        this.Cursor = Cursors.WaitCursor;
        try
        {
            XmlDocument lDocument = new XmlDocument();

            XmlElement lRoot = ((XmlElement)lDocument.AppendChild(lDocument.CreateElement("dps_sqlite_license_db")));
            XmlNode lInfo = lDocument.CreateElement("Info");
            lRoot.AppendChild(lInfo);

            XmlNode lLicence = lDocument.CreateElement("License");
            lInfo.AppendChild(lLicence);

            XmlNode lProductId = lDocument.CreateElement("ProductId");
            lProductId.InnerText = license.Permissions.ProductEdition.ToString();
            lLicence.AppendChild(lProductId);

            XmlNode lTitle = lDocument.CreateElement("Description");
            lTitle.InnerText = lblTitle.Text;
            lLicence.AppendChild(lTitle);

            XmlNode lDescription = lDocument.CreateElement("Owner");
            lDescription.InnerText = lblLicenceDescription.Text;
            lLicence.AppendChild(lDescription);

            XmlNode lExpiry = lDocument.CreateElement("Expiry");
            lExpiry.InnerText = license.Permissions.Expires.ToString("yyyy-MM-dd");
            lLicence.AppendChild(lExpiry);

            XmlNode lActivation = lDocument.CreateElement("Activation");
            lInfo.AppendChild(lActivation);

            XmlNode lKey = lDocument.CreateElement("Key");
            lKey.InnerText = ActivationKeyText;
            lActivation.AppendChild(lKey);

            XmlNode lCode = lDocument.CreateElement("Code");
            lCode.InnerText = ActivationCodeText;
            lActivation.AppendChild(lCode);

            // Machines and the Usage element below are left empty.
            XmlNode lMachines = lDocument.CreateElement("Machines");
            lActivation.AppendChild(lMachines);

            XmlNode lDatabase = lDocument.CreateElement("Database");
            lInfo.AppendChild(lDatabase);

            XmlNode lDatabaseDescription = lDocument.CreateElement("Description");
            lDatabaseDescription.InnerText = lblDatabase.Text;
            lDatabase.AppendChild(lDatabaseDescription);

            XmlNode lUsage = lDocument.CreateElement("Usage");
            lInfo.AppendChild(lUsage);

            XmlDocument lSource = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // activation text.
            lSource.XmlResolver = null;
            // Each activation string must be a well-formed XML document. Otherwise LoadXml throws,
            // the clipboard is left unchanged, and the finally block still restores the cursor.
            lSource.LoadXml(ActivationKeyText);
            // ImportNode with deep set to true copies the element into lDocument, so reloading
            // lSource for the code leaves the imported copy intact.
            XmlNode lKeyXml = lDocument.ImportNode(lSource.DocumentElement, true);
            lRoot.AppendChild(lKeyXml);

            lSource.LoadXml(ActivationCodeText);
            XmlNode lCodeXml = lDocument.ImportNode(lSource.DocumentElement, true);
            lRoot.AppendChild(lCodeXml);

            Clipboard.Clear();
            Clipboard.SetText(lDocument.OuterXml);
        }
        finally
        {
            // The cursor captured before the wait cursor is restored even if building or copying
            // fails.
            this.Cursor = lCursor;
        }
    }

	private void LicenseAboutForm_Load(object sender, EventArgs e)
	{
		// The Activate button is shown only when the license is a LimeLmLicense or a derived type;
		// any other ILimeLmLicense hides it.
		btnActivate.Visible = license is LimeLmLicense;
	}
}
