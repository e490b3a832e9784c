using System;
using System.Windows.Forms;
using NLog;
using SydaVan.Engine.Dps.Params;
using SydaVan.NorneNia.License;

namespace SydaVan.NorneNia
{
    /// <summary>
    /// Members the window's pieces call that no piece holds: the start-up steps, the run's progress and the
    /// licence helpers. Each joins handlers the pieces hold but nothing called.
    /// </summary>
    public partial class fmMain
    {
        private static readonly Logger log = LogManager.GetCurrentClassLogger();

        /// <summary>Licence data file the batch run checks.</summary>
        private string ProcessorContext => this.systemSettings.LicenceFile;

        /// <summary>
        /// Nothing to attach at the start: a run's status and message handlers are attached to its processor in
        /// OnWorkerDoWork, and the designer hides the progress indicator.
        /// </summary>
        private void InitialiseStatusHandlers()
        {
        }

        private void InitialiseToolbar()
        {
            this.LayoutToolStripButtons();
        }

        /// <summary>The tabs show the default options, the CIP question is asked once, and the licence poll starts.</summary>
        private void InitialiseLayout()
        {
            this.InitializeControls();
            this.ConfirmSettings();
            this.UpdateRefreshTimer();
        }

        private void InitialiseUpdater()
        {
            this.ApplyUpdateSettings();
            this.InitializeUpdateUi();
        }

        private void ApplyOptionsToControls()
        {
            this.outputControl.DataOutputFolder = this.systemSettings.OutputFolder;
            this.defineInputsControl.DatabaseFolder = this.systemSettings.PathDatabase;
        }

        private void MainFormRefresh()
        {
            this.Refresh();
        }

        private void UpdateProgress(decimal percentage)
        {
            if (!this.progressIndicator.Visible)
                this.SetProgressVisible(true);
            this.progressIndicator.Value = (int)Math.Max(0, Math.Min(100, percentage));
        }

        private string FormatPercentage(decimal percentage)
        {
            return string.Format(this.progressIndicator.ProgressTextFormat, percentage.ToString("N0"));
        }

        private void ShowNotification(Form owner, Notification notification)
        {
            MessageBox.Show(owner, notification.Text, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void UnlockForProcessing()
        {
            this.SetProgressVisible(false);
        }

        /// <summary>The licence helpers of the start-up check (DoAbc) and the About item.</summary>
        private static class Functions
        {
            /// <summary>The licence kept in the licence file: a floating licence's lease client, or the activation.</summary>
            public static ILimeLmLicense LicenceForm(bool isFloat, string licenceFile, string helpFile, fmMain owner)
            {
                return LicenseData.ActivateWithProxy(isFloat, owner.systemSettings.ActivatedOffline, owner.systemSettings.Proxy, licenceFile);
            }

            public static frmLicenseQueryBox GetAboutForm(string status, ref DpsSystemSettings settings, LimeLmLicense license, LicenceTypeCallback callback)
            {
                return new frmLicenseQueryBox(status, ref settings, license, callback);
            }

            /// <summary>The window's caption shows the licence's product key.</summary>
            public static void SetSerialsFromLicense(ILimeLmLicense license, fmMain owner)
            {
                string productKey = license.Permissions?.ProductKey;
                if (!string.IsNullOrEmpty(productKey))
                    owner.Text = owner.Text + " - " + productKey;
            }

            public static void FixDialogLocation(fmMain owner)
            {
                owner.StartPosition = FormStartPosition.CenterScreen;
            }

            public static void ShowAboutForm(fmMain owner)
            {
                owner.OnActivateLicenseClick(owner, EventArgs.Empty);
            }
        }

        /// <summary>The hourly check is the start-up check again on the licence already held.</summary>
        private static class LicenseHelper
        {
            public static bool IsActivated(fmMain owner, bool dropLease, bool deactivate, bool isReCheck)
            {
                return owner.DoAbc(dropLease, deactivate, isReCheck);
            }
        }
    }
}
