/*
 * Reports batch results and manages the form's licensing lifecycle. After a batch, BuildSummary
 * reads the processor's counts and writes them both into the log text box and as a list handed to
 * the summary control. Load exits the application when activation fails, and closing releases any
 * held license lease. The remaining members build the archive path under the source folder and
 * dispose designer components.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.NorneNia.License;

namespace SydaVan.NorneNia
{
    public partial class fmMain : Office2007Form
    {
        private void BuildSummary()
        {
            var results = this.batchProcessor.Results;
            // With no results or a zero total there is nothing to report, and the zero check also
            // prevents division by zero in the percentages.
            if (results == null)
            {
                return;
            }

            int total = results.Volume;
            if (total <= 0)
            {
                return;
            }

            string countFormat = PayloadLoader.GetString(48133);
            string percentFormat = PayloadLoader.GetString(49086);
            decimal percent;

            // Each write passes the current log text back in as an argument, so every line is
            // built around what is already there and the order of these calls decides the final
            // layout.
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(48166), new string('=', 30), Environment.NewLine, this.logTextBox.Text);

            // Decimal division gives the fraction, e.g. 25 partial matches of 200 gives 0.125,
            // which the percent format then renders.
            percent = (decimal)results.MatchPartial / total;
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(49108), new object[]
            {
                results.MatchPartial.ToString(countFormat),
                percent.ToString(percentFormat),
                Environment.NewLine,
                this.logTextBox.Text
            });

            percent = (decimal)results.Ineligible / total;
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(49030), new object[]
            {
                results.Ineligible.ToString(countFormat),
                percent.ToString(percentFormat),
                Environment.NewLine,
                this.logTextBox.Text
            });

            percent = (decimal)results.MatchNone / total;
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(48998), new object[]
            {
                results.MatchNone.ToString(countFormat),
                percent.ToString(percentFormat),
                Environment.NewLine,
                this.logTextBox.Text
            });

            this.logTextBox.Text = string.Format(PayloadLoader.GetString(48156), total.ToString(countFormat), Environment.NewLine, this.logTextBox.Text);
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(48965), Environment.NewLine, this.logTextBox.Text);
            this.logTextBox.Text = string.Format(PayloadLoader.GetString(48166), new string('=', 30), Environment.NewLine, this.logTextBox.Text);

            // The list holds the total first, then no-match, ineligible and partial-match entries,
            // in that order, for the summary control.
            List<string> x = new List<string>();

            percent = (decimal)results.MatchNone / total;
            x.Add(string.Format(PayloadLoader.GetString(49091), total.ToString(countFormat)));
            x.Add(string.Format(PayloadLoader.GetString(49075), results.MatchNone.ToString(countFormat), percent.ToString(percentFormat)));

            percent = (decimal)results.Ineligible / total;
            // Ineligible and partial-match percentages use their own format strings here instead
            // of percentFormat.
            x.Add(string.Format(PayloadLoader.GetString(49127), results.Ineligible.ToString(countFormat), percent.ToString(PayloadLoader.GetString(49102))));

            percent = (decimal)results.MatchPartial / total;
            x.Add(string.Format(PayloadLoader.GetString(48176), results.MatchPartial.ToString(countFormat), percent.ToString(PayloadLoader.GetString(48155))));

            this.summaryControl.DisplayResults(x);
        }

        private void HandleFormClosing(object sender, FormClosingEventArgs e)
        {
            var activeLicense = this.license;

            if (activeLicense == null)
            {
                return;
            }

            // Only a form that holds a license releases its lease on close.
            activeLicense.DropLease();
        }

        private void HandleLoad(object sender, EventArgs e)
        {
            bool isLicensed = LicenseHelper.IsActivated(this, false, false, true);
            if (isLicensed)
            {
                return;
            }

            // The poll timer is stopped before the blocking message box so it cannot fire while
            // the application is shutting down.
            this.pollTimer.Enabled = false;
            try
            {
                MessageBox.Show(this, PayloadLoader.GetString(48908), PayloadLoader.GetString(48870), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
            catch (Exception)
            {
            }
            Application.Exit();
        }

        private string BuildSourcePath()
        {
            // Path.Combine throws if sourceFolder is null.
            return Path.Combine(this.sourceFolder, "zCASS.zip");
        }

        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit dispose, not from the finalizer
            // path.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
