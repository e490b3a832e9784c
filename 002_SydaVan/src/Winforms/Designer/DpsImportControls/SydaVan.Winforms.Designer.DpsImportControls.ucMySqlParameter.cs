/*
 * A WinForms control that lets the user type a value for one MySQL parameter and shows that
 * parameter's name and type beside the text box. The constructor fills the label and keeps the
 * parameter. Each read of DefinedSqlParameter copies the box text into the parameter. Assigning it
 * replaces the parameter and shows its value.
 */
namespace SydaVan.Winforms.Designer.DpsImportControls
{
    public class ucMySqlParameter
        : System.Windows.Forms.UserControl
    {
        public ucMySqlParameter(MySql.Data.MySqlClient.MySqlParameter sqlParameter) {
            InitializeComponent();
            // The loaded format string gets the parameter name as argument 0 and the DbType name
            // as argument 1; the text box stays empty until the setter runs.
            lblColumnInfo.Text = string.Format(PayloadLoader.GetString(70390), sqlParameter.ParameterName, sqlParameter.DbType.ToString());
            parameter = sqlParameter;
        }

        public MySql.Data.MySqlClient.MySqlParameter DefinedSqlParameter {
            get {
                // Every read overwrites Value with the box text as a string, so an empty box
                // yields an empty string, not null.
                parameter.Value = txtParameterValue.Text;
                return parameter;
            }
            set {
                parameter = value;
                // Convert.ToString shows a null Value as an empty string.
                txtParameterValue.Text = System.Convert.ToString(parameter.Value);
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private MySql.Data.MySqlClient.MySqlParameter parameter;

        private System.ComponentModel.IContainer components;

        private DevComponents.DotNetBar.Controls.TextBoxX txtParameterValue;

        private DevComponents.DotNetBar.LabelX lblColumnInfo;

        private void InitializeComponent() {
            this.txtParameterValue = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblColumnInfo = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            this.txtParameterValue.Border.Class = PayloadLoader.GetString(71161);
            this.txtParameterValue.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtParameterValue.Location = new System.Drawing.Point(12, 9);
            this.txtParameterValue.Name = PayloadLoader.GetString(71116);
            this.txtParameterValue.Size = new System.Drawing.Size(171, 20);
            this.txtParameterValue.TabIndex = 3;
            this.lblColumnInfo.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblColumnInfo.Location = new System.Drawing.Point(203, 9);
            this.lblColumnInfo.Name = PayloadLoader.GetString(71049);
            this.lblColumnInfo.Size = new System.Drawing.Size(157, 24);
            this.lblColumnInfo.TabIndex = 2;
            this.lblColumnInfo.Text = PayloadLoader.GetString(71121);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtParameterValue);
            this.Controls.Add(this.lblColumnInfo);
            this.Name = PayloadLoader.GetString(71072);
            this.Size = new System.Drawing.Size(376, 38);
            this.ResumeLayout(false);
        }
    }
}
