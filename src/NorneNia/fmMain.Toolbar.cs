using System;
using System.Drawing;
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
			string fileName = SingletonHolder3922.tfg(SingletonHolder3902.tfc(this.userOptions), PayloadLoader.GetString(45538));
			// When fileName is null nothing is shown.
			if (fileName != null)
			{
				SingletonHolder3912.tfe(this, fileName, PayloadLoader.GetString(45517));
			}
		}

		private void OnSaveSettingsClick(object sender, EventArgs e)
		{
			DefaultsEditor frmDefaults = SingletonHolder3932.tfi();
			SingletonHolder3942.tfk(frmDefaults, PayloadLoader.GetString(45400));
			SingletonHolder3952.tfm(frmDefaults, this.systemSettings);
			if (DialogResult.OK == SingletonHolder0782.sgx(frmDefaults))
			{
				try
				{
					// The edited settings are pushed to the output and input controls before being
					// saved, so a failed save still leaves the controls using the new values.
					SingletonHolder2242.ssf(this.outputControl, SingletonHolder2232.ssd(this.systemSettings));
					SingletonHolder2202.srx(this.defineInputsControl, SingletonHolder2192.srv(this.systemSettings));

					if (SingletonHolder2372.stf(SingletonHolder2312.sst(this.systemSettings)))
					{
						// An empty Guid is replaced with a new value, so a stored empty identifier
						// does not stay empty once these settings are saved.
						if (SingletonHolder2392.stj(SingletonHolder2382.sth(SingletonHolder2312.sst(this.systemSettings)), Guid.Empty))
						{
							SingletonHolder2412.stn(SingletonHolder2312.sst(this.systemSettings), SingletonHolder2402.stl());
						}
					}
					// Saving happens last; an exception here or in any step above lands in the
					// catch, which shows a message containing dpsFilePath.
					SingletonHolder2442.stu(this.systemSettings, this.dpsFilePath);
				}
				catch
				{
					SingletonHolder2552.sur(SingletonHolder0122.sbu(PayloadLoader.GetString(45360), this.dpsFilePath), SingletonHolder3972.tfq(SingletonHolder3962.tfo()), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void OnApplyDefaultsClick(object sender, EventArgs e)
		{
			DefaultsEditor frmDefaults = SingletonHolder3932.tfi();

			SingletonHolder3942.tfk(frmDefaults, PayloadLoader.GetString(45132));
			SingletonHolder3952.tfm(frmDefaults, this.defaultOptions);
			if (DialogResult.OK == SingletonHolder0782.sgx(frmDefaults))
			{
				try
				{
					// The success message is only shown if saving to optionsFilePath did not
					// throw.
					SingletonHolder3982.tfs(this.defaultOptions, this.optionsFilePath);
					SingletonHolder2552.sur(PayloadLoader.GetString(45148), SingletonHolder3972.tfq(SingletonHolder3962.tfo()), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				catch
				{
					SingletonHolder2552.sur(SingletonHolder0122.sbu(PayloadLoader.GetString(46073), this.optionsFilePath), SingletonHolder3972.tfq(SingletonHolder3962.tfo()), MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}
			}
		}

		private void PositionStatusLabel(LabelX label)
		{
			this.isCompactLayout = true;
			SingletonHolder1022.siu(label, this.isCompactLayout);
			// The label's x position depends on statusLabel2: it sits at x 250 when the check is
			// true, otherwise at the left edge, x 6.
			if (SingletonHolder3992.tfu(this.statusLabel2))
			{
				SingletonHolder1162.sjw(label, new System.Drawing.Point(250, 6));
			}
			else
			{
				SingletonHolder1162.sjw(label, new System.Drawing.Point(6, 6));
			}
		}

		private void OnIconChooserClick(object sender, EventArgs e)
		{
			// The current image is stored before it is replaced, so OnIconSizeClick can put it
			// back later.
			this.buttonImage = SingletonHolder4002.tfw((System.Windows.Forms.Button)sender);
			// Only values 1 to 11 change the image; any other value leaves the button image as it
			// was.
			switch (SingletonHolder4022.tga(SingletonHolder0662.sfz(SingletonHolder4012.tfy((System.Windows.Forms.Button)sender))))
			{
				case 1:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4032.tgc());
					break;
				case 2:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4052.tgg());
					break;
				case 3:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4062.tgi());
					break;
				case 4:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4072.tgk());
					break;
				case 5:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4082.tgm());
					break;
				case 6:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4092.tgo());
					break;
				case 7:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4102.tgq());
					break;
				case 8:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4112.tgs());
					break;
				case 9:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4122.tgu());
					break;
				case 10:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4132.tgw());
					break;
				case 11:
					SingletonHolder4042.tge((System.Windows.Forms.Button)sender, SingletonHolder4142.tgy());
					break;
				default:
					break;
			}
			SingletonHolder1312.sla((System.Windows.Forms.Button)sender, SingletonHolder4152.tha());
			SingletonHolder0392.sdw((System.Windows.Forms.Button)sender, SingletonHolder4162.thc());
		}

		private void OnIconSizeClick(object sender, EventArgs e)
		{
			// This restores the image saved by OnIconChooserClick and resets the button to 32 by
			// 32.
			SingletonHolder4042.tge((System.Windows.Forms.Button)sender, this.buttonImage);
			SingletonHolder1312.sla((System.Windows.Forms.Button)sender, SingletonHolder1302.sky());
			SingletonHolder0392.sdw((System.Windows.Forms.Button)sender, SingletonHolder1302.sky());
			SingletonHolder1182.ska((System.Windows.Forms.Button)sender, new System.Drawing.Size(32, 32));
		}

		private void LayoutToolStripButtons()
		{
			// The strip is rebuilt in a fixed order: buttons and separators appear in the order
			// they are added here, so moving a call moves that item on the toolbar.
			SingletonHolder4182.thg(SingletonHolder4172.the(this.toolStrip));
			// Index 3 is passed here but CreateToolButton returns early for it, so this loop adds
			// only buttons 1 and 2 before the first separator.
			for (int i = 1; 4 > i; ++i)
			{
				SingletonHolder4192.thi(this, i);
			}

			SingletonHolder4202.thk(this, 1, 3);
			SingletonHolder4192.thi(this, 4);
			SingletonHolder4202.thk(this, 2, 3);
			for (int i = 5; 7 > i; ++i)
			{
				SingletonHolder4192.thi(this, i);
			}

			SingletonHolder4202.thk(this, 3, 3);
			// The fourth separator gets a left margin of 272 instead of 3, which opens a wide gap
			// between the groups on either side of it.
			SingletonHolder4202.thk(this, 4, 272);
			for (int i = 7; 9 > i; ++i)
			{
				SingletonHolder4192.thi(this, i);
			}

			SingletonHolder4202.thk(this, 5, 3);
			for (int i = 9; 12 > i; ++i)
			{
				SingletonHolder4192.thi(this, i);
			}
		}

		private void AddToolStripSeparator(int index, int leftMargin)
		{
			ToolStripSeparator separator = SingletonHolder4212.thm();
			SingletonHolder4222.tho(separator, new System.Windows.Forms.Padding(leftMargin, 0, 3, 0));
			// The separator name is built from its index, so each of the five separators from
			// LayoutToolStripButtons gets a distinct name.
			SingletonHolder4232.thq(separator, SingletonHolder0122.sbu(PayloadLoader.GetString(45961), (object)index));
			SingletonHolder4242.ths(separator, new System.Drawing.Size(6, 47));
			SingletonHolder4252.thu(SingletonHolder4172.the(this.toolStrip), separator);
		}

		private void CreateToolButton(int index)
		{
			// Index 3 has no button; the early return means no button and no host are created or
			// added for it.
			if (index == 3)
			{
				return;
			}

			System.Windows.Forms.Button newButton = SingletonHolder4262.thw();
			SingletonHolder4272.thy(newButton, (object)index);
			SingletonHolder1182.ska(newButton, new System.Drawing.Size(32, 32));
			SingletonHolder4282.tia(newButton, FlatStyle.Flat);
			SingletonHolder1312.sla(newButton, SingletonHolder1302.sky());
			SingletonHolder0392.sdw(newButton, SingletonHolder1302.sky());
			SingletonHolder4292.tic(newButton, new System.EventHandler(this.OnIconChooserClick));
			SingletonHolder430.tie(newButton, new System.EventHandler(this.OnIconSizeClick));
			SingletonHolder431.tig(this.helpProvider, newButton, HelpNavigator.TopicId);
			SingletonHolder432.tii(newButton, new System.Windows.Forms.Padding(0, 0, 2, 0));
			ToolStripControlHost host = SingletonHolder433.tik(newButton);

			// Index 11 has no case, so its button keeps only the shared settings above and gets no
			// image, help topic or handler.
			switch (index)
			{
				case 1:
					SingletonHolder4042.tge(newButton, SingletonHolder434.tim());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45890));
					SingletonHolder436.tir(host, new System.EventHandler(this.ConfirmNewProject));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45983));
					break;

				case 2:
					SingletonHolder4042.tge(newButton, SingletonHolder438.tiv());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45908));
					SingletonHolder436.tir(host, new System.EventHandler(this.OpenOptionsFile));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45913));
					break;

				case 4:
					SingletonHolder4042.tge(newButton, SingletonHolder441.tjb());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45845));
					SingletonHolder436.tir(host, new System.EventHandler(this.ValidateCredentials));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45781));
					break;

				case 5:
					SingletonHolder4042.tge(newButton, SingletonHolder442.tjd());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45679));
					SingletonHolder436.tir(host, new System.EventHandler(this.RunInstallerProcess));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45666));
					break;

				case 6:
					SingletonHolder4042.tge(newButton, SingletonHolder443.tjf());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45649));
					SingletonHolder436.tir(host, new System.EventHandler(this.OnCheckUpdatesClick));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45652));
					break;

				case 7:
					SingletonHolder4042.tge(newButton, SingletonHolder444.tjh());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45618));
					SingletonHolder436.tir(host, new System.EventHandler(this.OnApplyDefaultsClick));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45577));
					break;

				case 8:
					SingletonHolder4042.tge(newButton, SingletonHolder445.tjj());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(45593));
					SingletonHolder436.tir(host, new System.EventHandler(this.OnSaveSettingsClick));
					SingletonHolder437.tit(host, PayloadLoader.GetString(45596));
					break;

				case 9:
					SingletonHolder4042.tge(newButton, SingletonHolder446.tjl());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(46572));
					SingletonHolder436.tir(host, new System.EventHandler(this.OnActivateLicenseClick));
					SingletonHolder437.tit(host, PayloadLoader.GetString(46563));
					break;

				case 10:
					SingletonHolder4042.tge(newButton, SingletonHolder447.tjn());
					SingletonHolder435.tio(this.helpProvider, newButton, PayloadLoader.GetString(46585));
					SingletonHolder436.tir(host, new System.EventHandler(this.OpenHelpPage));
					SingletonHolder437.tit(host, PayloadLoader.GetString(46588));
					break;
			}
			// The host is added after the switch so it goes into the strip with its image, help
			// and handler already set.
			SingletonHolder4252.thu(SingletonHolder4172.the(this.toolStrip), host);
		}

		private void OnActivateLicenseClick(object sender, EventArgs e)
		{
			// The dialog result is not used; the licence state is checked afterwards instead.
			SingletonHolder0782.sgx(SingletonHolder449.tjr(this.license, this.systemSettings, this.dpsFilePath, this.optionsFilePath, SingletonHolder448.tjp(this.systemSettings), this, new SydaVan.NorneNia.License.LicenceTypeCallback(this.ApplyLicenceType)));
			// The null test comes first so the second check is only made when the value exists;
			// either a null value or a false check leads to the call below.
			if (SingletonHolder0202.sck(this.license) == null || !SingletonHolder0552.sfd(SingletonHolder0202.sck(this.license)))
			{
				SingletonHolder2522.sul(this.defineInputsControl);
			}
		}
	}
}
