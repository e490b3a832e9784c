/*
 * Builds and drives the main form's toolbar. LayoutToolStripButtons clears the tool strip and
 * fills it with hosted flat buttons and separators. CreateToolButton wires each button's host to a
 * click handler, either one defined here or one elsewhere in the form. Every button's mouse enter
 * and leave handlers share the buttonImage field, so hovering saves the image on enter and
 * restores it on leave. The settings and defaults handlers edit an options object in a
 * DefaultsEditor and, on OK, write it to disk, showing an error box if that throws.
 */
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using SydaVan.Engine.Dps.Params;
using SydaVan.Winforms.Designer.DpsImportControls;
using SydaVan.Winforms.Designer.DPSOutputControls;
using SydaVan.NorneNia.License;

namespace SydaVan.NorneNia
{

	public partial class fmMain : Office2007Form
	{
		private void OnShowUserInfoClick(object sender, EventArgs e)
		{
			// Path.ChangeExtension returns null only when OptionsFilePath is null, so the check
			// below skips the open in that case rather than passing null on.
			string fileName = Path.ChangeExtension(this.userOptions.OptionsFilePath, PayloadLoader.GetString(45538));
			if (fileName != null)
			{
				this.OpenFileOrReportError(fileName, PayloadLoader.GetString(45517));
			}
		}

		private void OnSaveSettingsClick(object sender, EventArgs e)
		{
			// The editor is handed systemSettings itself, and the steps below read their values
			// back from that same object.
			DefaultsEditor frmDefaults = new DefaultsEditor();
			frmDefaults.FormCaption = PayloadLoader.GetString(45400);
			frmDefaults.SelectedObject = this.systemSettings;
			if (DialogResult.OK == frmDefaults.ShowDialog())
			{
				try
				{
					// Pushing the folders into the output and inputs controls sits inside the try,
					// so a throw here also skips the save and shows the error naming dpsFilePath.
					this.outputControl.DataOutputFolder = this.systemSettings.OutputFolder;
					this.defineInputsControl.DatabaseFolder = this.systemSettings.PathDatabase;

					if (this.systemSettings.ContinuousImprovementProgram.Active)
					{
						// An id is created only once, when the program is active and no id exists
						// yet; an existing id is kept across later saves.
						if (this.systemSettings.ContinuousImprovementProgram.Id == Guid.Empty)
						{
							this.systemSettings.ContinuousImprovementProgram.Id = Guid.NewGuid();
						}
					}
					this.systemSettings.Save(this.dpsFilePath);
				}
				catch
				{
					// GetEntryAssembly can be null when the form runs without a managed entry
					// point, so the executing assembly's name is the fallback caption.
					MessageBoxEx.Show(string.Format(PayloadLoader.GetString(45360), this.dpsFilePath), (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void OnApplyDefaultsClick(object sender, EventArgs e)
		{
			DefaultsEditor frmDefaults = new DefaultsEditor();

			frmDefaults.FormCaption = PayloadLoader.GetString(45132);
			frmDefaults.SelectedObject = this.defaultOptions;
			if (DialogResult.OK == frmDefaults.ShowDialog())
			{
				try
				{
					// Only the OK result reaches the write; Cancel leaves the options file
					// untouched. Success and failure each get their own message box.
					this.defaultOptions.ToXmlFile(this.optionsFilePath);
					MessageBoxEx.Show(PayloadLoader.GetString(45148), (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				catch
				{
					MessageBoxEx.Show(string.Format(PayloadLoader.GetString(46073), this.optionsFilePath), (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Name, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void PositionStatusLabel(LabelX label)
		{
			// The flag is set true just before use, so the label is always made visible. Its
			// position then depends only on whether statusLabel2 is showing.
			this.isCompactLayout = true;
			label.Visible = this.isCompactLayout;
			if (this.statusLabel2.Visible)
			{
				label.Location = new System.Drawing.Point(250, 6);
			}
			else
			{
				label.Location = new System.Drawing.Point(6, 6);
			}
		}

		private void OnIconChooserClick(object sender, EventArgs e)
		{
			// Wired to MouseEnter, not Click. The current image is stored in the single shared
			// buttonImage field so that OnIconSizeClick can put it back on MouseLeave. This relies
			// on enter and leave arriving in pairs for one button at a time.
			this.buttonImage = ((System.Windows.Forms.Button)sender).Image;
			// Only values 1 to 11 change the image (to none: no images ship with the parts); any
			// other value leaves the button image as it was.
			switch (Convert.ToInt32(Convert.ToString(((System.Windows.Forms.Button)sender).Tag)))
			{
				case 1:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 2:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 3:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 4:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 5:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 6:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 7:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 8:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 9:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 10:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				case 11:
					((System.Windows.Forms.Button)sender).Image = null;
					break;
				default:
					break;
			}
			((System.Windows.Forms.Button)sender).BackColor = SystemColors.ControlLight;
			((System.Windows.Forms.Button)sender).FlatAppearance.BorderColor = SystemColors.Highlight;
		}

		/// <summary>
		/// Wired to MouseLeave: restores the image saved on enter and resets the colours and 32x32
		/// size to the values CreateToolButton gave the button.
		/// </summary>
		private void OnIconSizeClick(object sender, EventArgs e)
		{
			((System.Windows.Forms.Button)sender).Image = this.buttonImage;
			((System.Windows.Forms.Button)sender).BackColor = SystemColors.Control;
			((System.Windows.Forms.Button)sender).FlatAppearance.BorderColor = SystemColors.Control;
			((System.Windows.Forms.Button)sender).Size = new System.Drawing.Size(32, 32);
		}

		private void LayoutToolStripButtons()
		{
			// Clearing first lets the method rebuild the strip from scratch. The resulting order
			// is buttons 1 and 2, separator 1, button 4, separator 2, buttons 5 and 6, separators
			// 3 and 4, buttons 7 and 8, separator 5, then buttons 9 to 11.
			this.toolStrip.Items.Clear();
			for (int i = 1; 4 > i; ++i)
			{
				// Runs for 1 to 3, but CreateToolButton returns early for 3, so only two buttons
				// are added here.
				this.CreateToolButton(i);
			}

			this.AddToolStripSeparator(1, 3);
			this.CreateToolButton(4);
			this.AddToolStripSeparator(2, 3);
			for (int i = 5; 7 > i; ++i)
			{
				this.CreateToolButton(i);
			}

			this.AddToolStripSeparator(3, 3);
			// The 272-pixel left margin on this separator pushes the remaining buttons to the
			// right of the strip.
			this.AddToolStripSeparator(4, 272);
			for (int i = 7; 9 > i; ++i)
			{
				this.CreateToolButton(i);
			}

			this.AddToolStripSeparator(5, 3);
			for (int i = 9; 12 > i; ++i)
			{
				this.CreateToolButton(i);
			}
		}

		private void AddToolStripSeparator(int index, int leftMargin)
		{
			ToolStripSeparator separator = new ToolStripSeparator();
			// The left margin is caller-chosen and the right margin is fixed at 3. The separator
			// is 6 wide and 47 tall.
			separator.Margin = new System.Windows.Forms.Padding(leftMargin, 0, 3, 0);
			separator.Name = string.Format(PayloadLoader.GetString(45961), (object)index);
			separator.Size = new System.Drawing.Size(6, 47);
			this.toolStrip.Items.Add(separator);
		}

		private void CreateToolButton(int index)
		{
			// Index 3 adds nothing to the strip.
			if (index == 3)
			{
				return;
			}

			System.Windows.Forms.Button newButton = new System.Windows.Forms.Button();
			// The Tag holds the index, and OnIconChooserClick reads it back through
			// Convert.ToString and Convert.ToInt32 to choose its case.
			newButton.Tag = index;
			newButton.Size = new System.Drawing.Size(32, 32);
			newButton.FlatStyle = FlatStyle.Flat;
			newButton.BackColor = SystemColors.Control;
			newButton.FlatAppearance.BorderColor = SystemColors.Control;
			newButton.MouseEnter += new System.EventHandler(this.OnIconChooserClick);
			newButton.MouseLeave += new System.EventHandler(this.OnIconSizeClick);
			this.helpProvider.SetHelpNavigator(newButton, HelpNavigator.TopicId);
			newButton.Margin = new System.Windows.Forms.Padding(0, 0, 2, 0);
			// Clicks and tooltips are attached to this host, not to the button, so the switch
			// below configures the host.
			ToolStripControlHost host = new ToolStripControlHost(newButton);

			// Index 11 matches no case: its button is added with hover handlers and a help
			// navigator, but with no click handler, keyword or tooltip.
			switch (index)
			{
				case 1:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45890));
					host.Click += new System.EventHandler(this.ConfirmNewProject);
					host.ToolTipText = PayloadLoader.GetString(45983);
					break;

				case 2:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45908));
					host.Click += new System.EventHandler(this.OpenOptionsFile);
					host.ToolTipText = PayloadLoader.GetString(45913);
					break;

				case 4:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45845));
					host.Click += new System.EventHandler(this.ValidateCredentials);
					host.ToolTipText = PayloadLoader.GetString(45781);
					break;

				case 5:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45679));
					host.Click += new System.EventHandler(this.RunInstallerProcess);
					host.ToolTipText = PayloadLoader.GetString(45666);
					break;

				case 6:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45649));
					host.Click += new System.EventHandler(this.OnCheckUpdatesClick);
					host.ToolTipText = PayloadLoader.GetString(45652);
					break;

				case 7:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45618));
					host.Click += new System.EventHandler(this.OnApplyDefaultsClick);
					host.ToolTipText = PayloadLoader.GetString(45577);
					break;

				case 8:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(45593));
					host.Click += new System.EventHandler(this.OnSaveSettingsClick);
					host.ToolTipText = PayloadLoader.GetString(45596);
					break;

				case 9:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(46572));
					host.Click += new System.EventHandler(this.OnActivateLicenseClick);
					host.ToolTipText = PayloadLoader.GetString(46563);
					break;

				case 10:
					newButton.Image = null;
					this.helpProvider.SetHelpKeyword(newButton, PayloadLoader.GetString(46585));
					host.Click += new System.EventHandler(this.OpenHelpPage);
					host.ToolTipText = PayloadLoader.GetString(46588);
					break;
			}
			this.toolStrip.Items.Add(host);
		}

		private void OnActivateLicenseClick(object sender, EventArgs e)
		{
			// The license, settings, both file paths, this form and an ApplyLicenceType callback
			// are passed through the helper calls in one expression.
			SingletonHolder0782.sgx(SingletonHolder449.tjr(this.license, this.systemSettings, this.dpsFilePath, this.optionsFilePath, SingletonHolder448.tjp(this.systemSettings), this, new SydaVan.NorneNia.License.LicenceTypeCallback(this.ApplyLicenceType)));
			// If the value read from the license is null or fails the check, defineInputsControl
			// is passed on to a further call. Null is tested first, so the check never sees null.
			if (SingletonHolder0202.sck(this.license) == null || !SingletonHolder0552.sfd(SingletonHolder0202.sck(this.license)))
			{
				SingletonHolder2522.sul(this.defineInputsControl);
			}
		}
	}
}
