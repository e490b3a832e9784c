using System;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace SydaVan.Winforms.Designer.UpdateControls
{
   public partial class UcDpsUpdater
   {
      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components;
        private DevComponents.DotNetBar.Controls.DataGridViewX dataGridViewMerged;
      private System.Windows.Forms.Timer timerUpgradeCheck;
        private System.Windows.Forms.HelpProvider helpProvider1;
      private System.Windows.Forms.DataGridViewColumn FileSize;
      private System.Windows.Forms.DataGridViewColumn Items;
      private System.Windows.Forms.DataGridViewColumn OnlyNewItems;
      private DevComponents.DotNetBar.Controls.DataGridViewProgressBarXColumn DownloadStatus;
      private System.Drawing.Color colorDarkBlue;
      private System.Drawing.Color colorEBEBEB;
      private System.Drawing.Color colorGrey84;
      private ButtonX btnClose;
      private ButtonX buHelp;
      private ButtonX buListUpdates;
      private DevComponents.DotNetBar.Controls.CheckBoxX cbClose;
      private ButtonX buUpdate;
      private ButtonX buCancelAllUpdates;
      private ButtonX buDeleteTempFiles;
      private ButtonX buClearHistory;
      private ButtonX buHideCompleted;
      private ButtonX btnDirectoryInfo;
      
      #region Component Designer generated code
      /// <summary> 
      /// Required method for Designer support - do not modify 
      /// the contents of this method with the code editor.
      /// </summary>
      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
         System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
         this.dataGridViewMerged = new DevComponents.DotNetBar.Controls.DataGridViewX();
         this.timerUpgradeCheck = new System.Windows.Forms.Timer(this.components);
         this.helpProvider1 = new System.Windows.Forms.HelpProvider();
         this.buHelp = new DevComponents.DotNetBar.ButtonX();
         this.btnClose = new DevComponents.DotNetBar.ButtonX();
         this.buUpdate = new DevComponents.DotNetBar.ButtonX();
         this.buCancelAllUpdates = new DevComponents.DotNetBar.ButtonX();
         this.buDeleteTempFiles = new DevComponents.DotNetBar.ButtonX();
         this.buClearHistory = new DevComponents.DotNetBar.ButtonX();
         this.buHideCompleted = new DevComponents.DotNetBar.ButtonX();
         this.buListUpdates = new DevComponents.DotNetBar.ButtonX();
         this.cbClose = new DevComponents.DotNetBar.Controls.CheckBoxX();
         this.btnDirectoryInfo = new DevComponents.DotNetBar.ButtonX();
         ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMerged)).BeginInit();
         this.SuspendLayout();
         // 
         // dataGridViewMerged
         // 
         this.dataGridViewMerged.AllowUserToAddRows = false;
         this.dataGridViewMerged.AllowUserToDeleteRows = false;
         this.dataGridViewMerged.AllowUserToResizeColumns = false;
         this.dataGridViewMerged.AllowUserToResizeRows = false;
         this.dataGridViewMerged.BackgroundColor = System.Drawing.Color.White;
         dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
         dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
         dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.dataGridViewMerged.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
         this.dataGridViewMerged.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
         dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
         dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
         dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
         this.dataGridViewMerged.DefaultCellStyle = dataGridViewCellStyle2;
         this.dataGridViewMerged.EnableHeadersVisualStyles = false;
         this.dataGridViewMerged.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(208)))), ((int)(((byte)(215)))), ((int)(((byte)(229)))));
         this.dataGridViewMerged.Location = new System.Drawing.Point(12, 55);
         this.dataGridViewMerged.Name = "dataGridViewMerged";
         dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
         dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
         dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
         dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
         dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.ControlText;
         dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
         this.dataGridViewMerged.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
         this.dataGridViewMerged.RowHeadersVisible = false;
         this.dataGridViewMerged.Size = new System.Drawing.Size(917, 190);
         this.dataGridViewMerged.TabIndex = 40;
         this.dataGridViewMerged.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMerged_CellClick);
         this.dataGridViewMerged.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMerged_CellMouseEnter);
         this.dataGridViewMerged.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMerged_CellMouseLeave);
         this.dataGridViewMerged.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewMerged_CellValueChanged);
         this.dataGridViewMerged.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewMerged_CurrentCellDirtyStateChanged);
         // 
         // timerUpgradeCheck
         // 
         this.timerUpgradeCheck.Interval = 50;
         this.timerUpgradeCheck.Tick += new System.EventHandler(this.TimerUpgradeCheck_Tick);
         // 
         // helpProvider1
         // 
         this.helpProvider1.HelpNamespace = "Swift.chm";
         // 
         // buHelp
         // 
         this.buHelp.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buHelp.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.helpProvider1.SetHelpKeyword(this.buHelp, "79400");
         this.buHelp.Location = new System.Drawing.Point(723, 14);
         this.buHelp.Name = "buHelp";
         this.helpProvider1.SetShowHelp(this.buHelp, true);
         this.buHelp.Size = new System.Drawing.Size(100, 28);
         this.buHelp.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buHelp.TabIndex = 54;
         this.buHelp.Text = "Help";
         this.buHelp.Click += new System.EventHandler(this.btnHelp_Click);
         // 
         // btnClose
         // 
         this.btnClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnClose.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.helpProvider1.SetHelpKeyword(this.btnClose, "79400");
         this.btnClose.Location = new System.Drawing.Point(829, 14);
         this.btnClose.Name = "btnClose";
         this.helpProvider1.SetShowHelp(this.btnClose, true);
         this.btnClose.Size = new System.Drawing.Size(100, 28);
         this.btnClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.btnClose.TabIndex = 57;
         this.btnClose.Text = "Close";
         this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
         // 
         // buUpdate
         // 
         this.buUpdate.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buUpdate.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buUpdate.Location = new System.Drawing.Point(12, 14);
         this.buUpdate.Name = "buUpdate";
         this.buUpdate.Size = new System.Drawing.Size(100, 28);
         this.buUpdate.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buUpdate.TabIndex = 48;
         this.buUpdate.Text = "Update";
         this.buUpdate.Click += new System.EventHandler(this.buUpdate_Click);
         // 
         // buCancelAllUpdates
         // 
         this.buCancelAllUpdates.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buCancelAllUpdates.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buCancelAllUpdates.Enabled = false;
         this.buCancelAllUpdates.Location = new System.Drawing.Point(118, 14);
         this.buCancelAllUpdates.Name = "buCancelAllUpdates";
         this.buCancelAllUpdates.Size = new System.Drawing.Size(100, 28);
         this.buCancelAllUpdates.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buCancelAllUpdates.TabIndex = 49;
         this.buCancelAllUpdates.Text = "Cancel Update";
         this.buCancelAllUpdates.Click += new System.EventHandler(this.buCancelAllUpdates_Click);
         // 
         // buDeleteTempFiles
         // 
         this.buDeleteTempFiles.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buDeleteTempFiles.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buDeleteTempFiles.Location = new System.Drawing.Point(312, 14);
         this.buDeleteTempFiles.Name = "buDeleteTempFiles";
         this.buDeleteTempFiles.Size = new System.Drawing.Size(100, 28);
         this.buDeleteTempFiles.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buDeleteTempFiles.TabIndex = 50;
         this.buDeleteTempFiles.Text = "Delete Temp Files";
         this.buDeleteTempFiles.Click += new System.EventHandler(this.buDeleteTempFiles_Click);
         // 
         // buClearHistory
         // 
         this.buClearHistory.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buClearHistory.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buClearHistory.Location = new System.Drawing.Point(418, 14);
         this.buClearHistory.Name = "buClearHistory";
         this.buClearHistory.Size = new System.Drawing.Size(100, 28);
         this.buClearHistory.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buClearHistory.TabIndex = 51;
         this.buClearHistory.Text = "Clear History";
         this.buClearHistory.Click += new System.EventHandler(this.buClearHistory_Click);
         // 
         // buHideCompleted
         // 
         this.buHideCompleted.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buHideCompleted.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buHideCompleted.Location = new System.Drawing.Point(524, 14);
         this.buHideCompleted.Name = "buHideCompleted";
         this.buHideCompleted.Size = new System.Drawing.Size(100, 28);
         this.buHideCompleted.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buHideCompleted.TabIndex = 52;
         this.buHideCompleted.Text = "Hide Completed";
         this.buHideCompleted.Click += new System.EventHandler(this.buHideCompleted_Click);
         // 
         // buListUpdates
         // 
         this.buListUpdates.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.buListUpdates.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.buListUpdates.Location = new System.Drawing.Point(430, 251);
         this.buListUpdates.Name = "buListUpdates";
         this.buListUpdates.Size = new System.Drawing.Size(77, 29);
         this.buListUpdates.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.buListUpdates.TabIndex = 53;
         this.buListUpdates.Text = "List Updates";
         this.buListUpdates.Visible = false;
         this.buListUpdates.Click += new System.EventHandler(this.buListUpdates_Click);
         // 
         // cbClose
         // 
         this.cbClose.BackColor = System.Drawing.Color.Transparent;
         // 
         // 
         // 
         this.cbClose.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
         this.cbClose.Location = new System.Drawing.Point(533, 257);
         this.cbClose.Name = "cbClose";
         this.cbClose.Size = new System.Drawing.Size(263, 23);
         this.cbClose.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
         this.cbClose.TabIndex = 55;
         this.cbClose.Text = "Close Resource Updater when updating complete";
         // 
         // btnDirectoryInfo
         // 
         this.btnDirectoryInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
         this.btnDirectoryInfo.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
         this.btnDirectoryInfo.Location = new System.Drawing.Point(854, 257);
         this.btnDirectoryInfo.Name = "btnDirectoryInfo";
         this.btnDirectoryInfo.Size = new System.Drawing.Size(75, 23);
         this.btnDirectoryInfo.TabIndex = 56;
         this.btnDirectoryInfo.Text = "Paths";
         this.btnDirectoryInfo.Click += new System.EventHandler(this.btnDirectoryInfo_Click);
         // 
         // UcDpsUpdater
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.BackColor = System.Drawing.Color.Transparent;
         this.Controls.Add(this.btnClose);
         this.Controls.Add(this.btnDirectoryInfo);
         this.Controls.Add(this.cbClose);
         this.Controls.Add(this.buHelp);
         this.Controls.Add(this.buListUpdates);
         this.Controls.Add(this.buHideCompleted);
         this.Controls.Add(this.buClearHistory);
         this.Controls.Add(this.buDeleteTempFiles);
         this.Controls.Add(this.buCancelAllUpdates);
         this.Controls.Add(this.buUpdate);
         this.Controls.Add(this.dataGridViewMerged);
         this.Name = "UcDpsUpdater";
         this.Size = new System.Drawing.Size(943, 297);
         ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMerged)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
   }
}
