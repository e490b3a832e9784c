/*
 * Drives the main form's step-by-step movement across its tabs and passes processing events on to
 * the background worker. The Next and Back buttons only change the selected tab index, and
 * OnTabChanging then decides whether each move goes ahead: it refuses with a beep or runs checks
 * first. Moving into the options tab rebuilds the summary through PrepareSummary. Leaving
 * optionsTab2 for the report or options tab first stores the displayed parameters through
 * TryStartRun. While the background worker is busy, no tab change is allowed, and the processing
 * message and status events are forwarded through ReportProgress.
 */
using System;
using System.Media;
using System.Threading;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;
using SydaVan.LL.SortMessages;

namespace SydaVan.NorneNia
{
	public partial class fmMain : Office2007Form
	{
		/// <summary>
		/// The add and remove accessors update the field without a lock. Each pass reads the
		/// current delegate and builds a combined one, and CompareExchange stores it only if the
		/// field still holds what was read. If another thread changed the field in between, the
		/// loop retries with the newer value, so no subscription is lost.
		/// </summary>
		public event StatusChangedEventHandler StatusChanged
		{
			add
			{
				StatusChangedEventHandler current = statusChangedHandler;
				StatusChangedEventHandler previous;
				do
				{
					previous = current;
					StatusChangedEventHandler combined = (StatusChangedEventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref statusChangedHandler, combined, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				StatusChangedEventHandler current = statusChangedHandler;
				StatusChangedEventHandler previous;
				do
				{
					previous = current;
					StatusChangedEventHandler reduced = (StatusChangedEventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref statusChangedHandler, reduced, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		/// <summary>
		/// Uses the same compare-and-retry pattern as StatusChanged, applied to the audit message
		/// handler field.
		/// </summary>
		public event AuditMessageReceivedHandler AuditMessageReceived
		{
			add
			{
				AuditMessageReceivedHandler current = auditMessageHandler;
				AuditMessageReceivedHandler previous;
				do
				{
					previous = current;
					AuditMessageReceivedHandler combined = (AuditMessageReceivedHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref auditMessageHandler, combined, previous);
				}
				while ((object)current != (object)previous);
			}
			remove
			{
				AuditMessageReceivedHandler current = auditMessageHandler;
				AuditMessageReceivedHandler previous;
				do
				{
					previous = current;
					AuditMessageReceivedHandler reduced = (AuditMessageReceivedHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref auditMessageHandler, reduced, previous);
				}
				while ((object)current != (object)previous);
			}
		}

		private void SaveOptions()
		{
			// The inputs are stored first because Initialise is passed the userOptions.Inputs
			// value assigned here.
			userOptions.Inputs = defineInputsControl.GetInputs();
			outputControl.Initialise(true, userOptions.Inputs);
		}

		private void ApplyApplicationParams(ApplicationParams applicationParams)
		{
			userOptions.Params = applicationParams;
		}

		private void SetOptionsParams(ApplicationParams applicationParams)
		{
			if (applicationParams == null)
			{
				optionsControl.ObjectToDisplay(null);
				return;
			}
			optionsControl.ObjectToDisplay(applicationParams);
		}

		/// <summary>
		/// On invalid displayed options, this beeps and returns false, leaving userOptions.Params
		/// as it was. Otherwise it reads the display into parameters and stores them.
		/// </summary>
		private bool TryStartRun()
		{
			if (!optionsControl.DisplayOptionsValid())
			{
				SystemSound systemSound = SystemSounds.Beep;
				systemSound.Play();
				return false;
			}
			ApplicationParams applicationParams = optionsControl.DisplayToObject();
			ApplyApplicationParams(applicationParams);
			return true;
		}

		private void OnNextClicked(object sender, EventArgs e)
		{
			// On any tab other than options, Next only moves the index forward, and OnTabChanging
			// can still cancel that move.
			if (mainTabControl.SelectedTab != optionsTab)
			{
				mainTabControl.SelectedTabIndex++;
				return;
			}
			if (backgroundWorker.IsBusy)
			{
				SystemSounds.Beep.Play();
				return;
			}
			// This confirmation appears only when the system settings do not suppress it. Any
			// answer but Yes stops here.
			if (!systemSettings.SuppressRunConfirmation && MessageBox.Show(PayloadLoader.GetString(35270), PayloadLoader.GetString(35201), MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
			{
				return;
			}
			// IsBusy is checked again after the confirmation dialog, so KickOffProcessing is not
			// called while the worker is running.
			if (!backgroundWorker.IsBusy)
			{
				KickOffProcessing();
			}
		}

		private void OnBackClicked(object sender, EventArgs e)
		{
			// The define page is the first step, so Back beeps there instead of moving.
			if (mainTabControl.SelectedTab == definePageTab)
			{
				SystemSounds.Beep.Play();
				return;
			}
			mainTabControl.SelectedTabIndex--;
		}

		private bool AlwaysAllow()
		{
			return true;
		}

		private bool IsWorkerIdle()
		{
			return !backgroundWorker.IsBusy;
		}

		private void ClearResults()
		{
			detailLabel.Text = "";
			messageLabel.Text = "";
			logTextBox.Text = "";
		}

		private bool PrepareSummary()
		{
			// The output control's display is copied into userOptions.Output before it is checked.
			// The summary then reads userOptions.Params, so Params must already be set.
			outputControl.DisplayToObject(userOptions.Output);
			// When ObjectIsValid rejects the output settings, the summary is not rebuilt and
			// ClearResults is not called.
			if (!outputControl.ObjectIsValid(userOptions.Output))
			{
				SystemSounds.Beep.Play();
				return false;
			}
			summaryControl.DisplayOptionsSummary(userOptions.Inputs, userOptions.Output, userOptions.Params.DictionaryHeaders(), userOptions.Params.ToDictionaries());
			ClearResults();
			return true;
		}

		private void OnTabChanging(object sender, SuperTabStripSelectedTabChangingEventArgs e)
		{
			// While the worker is busy, every tab change is refused, whatever the source or target
			// tab.
			if (backgroundWorker.IsBusy)
			{
				SystemSound systemSound = SystemSounds.Beep;
				systemSound.Play();
				e.Cancel = true;
				return;
			}
			if (e.OldValue == definePageTab)
			{
				if (!defineInputsControl.InputsObjectIsValid())
				{
					SystemSounds.Beep.Play();
					e.Cancel = true;
				}
				else if (e.NewValue != reportTab && e.NewValue == optionsTab)
				{
					// Entering the options tab needs PrepareSummary to succeed. When it fails, the
					// report tab is shown instead.
					e.Cancel = !PrepareSummary();
					if (e.Cancel)
					{
						mainTabControl.SelectedTab = reportTab;
					}
				}
			}
			else if (e.OldValue == optionsTab2 && (e.NewValue == reportTab || e.NewValue == optionsTab))
			{
				e.Cancel = !TryStartRun();
				if (!e.Cancel && e.NewValue == optionsTab)
				{
					e.Cancel = !PrepareSummary();
					if (e.Cancel)
					{
						mainTabControl.SelectedTab = reportTab;
					}
				}
			}
			else if (e.OldValue == reportTab && e.NewValue == optionsTab)
			{
				e.Cancel = !PrepareSummary();
			}
			else if (e.OldValue == optionsTab2)
			{
				if (e.NewValue != definePageTab)
				{
					SystemSounds.Beep.Play();
					e.Cancel = true;
				}
			}
			else if (e.OldValue == reportTab)
			{
				// From the report tab, only optionsTab2 and the define page are allowed here,
				// since moving to the options tab was handled above.
				if (e.NewValue != optionsTab2 && e.NewValue != definePageTab)
				{
					SystemSounds.Beep.Play();
					e.Cancel = true;
				}
			}
			else if (e.OldValue == optionsTab)
			{
				if (e.NewValue != optionsTab2 && e.NewValue != definePageTab && e.NewValue != reportTab)
				{
					SystemSounds.Beep.Play();
					e.Cancel = true;
				}
			}
			else
			{
				SystemSounds.Beep.Play();
				e.Cancel = true;
			}
			if (e.Cancel)
			{
				return;
			}
			// Only an allowed change reaches here: entering the options tab gives the export item
			// one text, and leaving it gives another.
			if (e.NewValue == optionsTab)
			{
				exportMenuItem.Text = PayloadLoader.GetString(35021);
				return;
			}
			if (e.OldValue == optionsTab)
			{
				exportMenuItem.Text = PayloadLoader.GetString(35009);
			}
		}

		private void OnMessageReceived(object sender, CYSALINMessageEventArgs e)
		{
			// Percentage 0 is only a placeholder; the event arguments travel as the progress
			// UserState.
			backgroundWorker.ReportProgress(0, e);
		}

		private void OnStatusChanged(object sender, CYSALINStatusChangedEventArgs e)
		{
			backgroundWorker.ReportProgress(0, e);
			// When a cancel has been requested, each status change marks its event arguments as
			// cancelled.
			if (backgroundWorker.CancellationPending)
			{
				e.Cancelled = true;
			}
		}

		private void UpdateCountLabel(int count)
		{
			if (count == 0)
			{
				detailLabel.Text = "";
			}
			detailLabel.Text = count.ToString(PayloadLoader.GetString(35493));
		}

		private string FormatCount(int count)
		{
			// Both 0 and -1 give an empty string. Any other count, such as 5, becomes a prefix
			// string, then the number formatted with a format string, then a suffix string.
			if (count == 0 || count == -1)
			{
				return "";
			}
			return string.Concat(PayloadLoader.GetString(35426), count.ToString(PayloadLoader.GetString(35443)), PayloadLoader.GetString(35393));
		}
	}
}
