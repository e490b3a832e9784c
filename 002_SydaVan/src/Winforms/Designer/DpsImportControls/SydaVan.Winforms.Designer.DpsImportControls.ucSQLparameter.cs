/*
 * A WinForms control for entering the value of one SQL Server parameter, labelled with the
 * parameter's name and SqlDbType. Reading DefinedSqlParameter writes the typed text back into the
 * held parameter before returning it, and assigning it swaps in a new parameter and shows its
 * current value.
 */
namespace SydaVan.Winforms.Designer.DpsImportControls
{
    public class ucSQLparameter
        : System.Windows.Forms.UserControl
    {
        public ucSQLparameter(System.Data.SqlClient.SqlParameter sqlParameter) {
            InitializeComponent();
            // Unlike the MySQL variant, the label uses SqlDbType rather than DbType.
            lblColumnInfo.Text = string.Format(PayloadLoader.GetString(70842), sqlParameter.ParameterName, sqlParameter.SqlDbType.ToString());
            parameter = sqlParameter;
        }

        public System.Data.SqlClient.SqlParameter DefinedSqlParameter {
            get {
                // Value becomes the raw text each time, so a number assigned earlier comes back as
                // its string form.
                parameter.Value = txtParameterValue.Text;
                return parameter;
            }
            set {
                parameter = value;
                // A null Value shows as an empty box.
                txtParameterValue.Text = System.Convert.ToString(parameter.Value);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Data.SqlClient.SqlParameter parameter;

        private System.ComponentModel.IContainer components;

        private DevComponents.DotNetBar.LabelX lblColumnInfo;

        private DevComponents.DotNetBar.Controls.TextBoxX txtParameterValue;

        /// <summary>
        /// Places the text box at the left and the label to its right inside a 376 by 38 control.
        /// </summary>
        private void InitializeComponent() {
            this.lblColumnInfo = new DevComponents.DotNetBar.LabelX();
            this.txtParameterValue = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            this.lblColumnInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblColumnInfo.Location = new System.Drawing.Point(203, 9);
            this.lblColumnInfo.Name = PayloadLoader.GetString(71546);
            this.lblColumnInfo.Size = new System.Drawing.Size(157, 23);
            this.lblColumnInfo.TabIndex = 0;
            this.lblColumnInfo.Text = PayloadLoader.GetString(71500);
            this.txtParameterValue.Border.Class = PayloadLoader.GetString(70778);
            this.txtParameterValue.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtParameterValue.Location = new System.Drawing.Point(12, 9);
            this.txtParameterValue.Name = PayloadLoader.GetString(71523);
            this.txtParameterValue.Size = new System.Drawing.Size(171, 20);
            this.txtParameterValue.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtParameterValue);
            this.Controls.Add(this.lblColumnInfo);
            this.Name = PayloadLoader.GetString(70765);
            this.Size = new System.Drawing.Size(376, 38);
            this.ResumeLayout(false);
        }
    }
}
