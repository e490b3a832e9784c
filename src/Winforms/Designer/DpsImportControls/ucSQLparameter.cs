/*
 * Shows one SqlClient SqlParameter as a label with its name and SqlDbType beside a text box for
 * its value. The getter of DefinedSqlParameter copies the box's text into that same parameter
 * before returning it. The setter replaces the parameter and fills the box from its Value.
 */
#pragma warning disable 1591, 0108, 0114
#region Using directives
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
#endregion
namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// A UI to edit a SQL sql paramter object
    /// </summary>
    public class ucSQLparameter : UserControl
    {
        private System.Data.SqlClient.SqlParameter _sqlParameter;
        private IContainer components;
        private LabelX lblSQLParameter;
        private TextBoxX txtParameterValue;
        public ucSQLparameter(System.Data.SqlClient.SqlParameter sqlParameter)
        {
            this.InitializeComponent();
            // Update the controls from passed SQLParameter object
            _sqlParameter = sqlParameter;
            // The label reads, for example, "id - (Int)". Only the constructor sets it, so
            // assigning DefinedSqlParameter later does not relabel the control.
            lblSQLParameter.Text = String.Format("{0} - ({1})", sqlParameter.ParameterName, sqlParameter.SqlDbType);
        }
        public System.Data.SqlClient.SqlParameter DefinedSqlParameter
        {
            get
            {
                // Every read overwrites Value with the text as a string, whatever SqlDbType says.
                // An empty box gives an empty string, not DBNull.
                _sqlParameter.Value = this.txtParameterValue.Text;
                return _sqlParameter;
            }
            set
            {
                _sqlParameter = value;
                // Calling ToString on a null Value throws, so the assigned parameter needs a
                // non-null Value.
                this.txtParameterValue.Text = _sqlParameter.Value.ToString();
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.lblSQLParameter = new DevComponents.DotNetBar.LabelX();
            this.txtParameterValue = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.SuspendLayout();
            // 
            // lblSQLParameter
            // 
            this.lblSQLParameter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSQLParameter.Location = new System.Drawing.Point(203, 9);
            this.lblSQLParameter.Name = StringTable.Lookup(68308);
            this.lblSQLParameter.Size = new System.Drawing.Size(157, 23);
            this.lblSQLParameter.TabIndex = 0;
            this.lblSQLParameter.Text = StringTable.Lookup(68313);
            // 
            // txtParameterValue
            // 
            this.txtParameterValue.Border.Class = StringTable.Lookup(68252);
            this.txtParameterValue.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtParameterValue.Location = new System.Drawing.Point(12, 9);
            this.txtParameterValue.Name = StringTable.Lookup(68235);
            this.txtParameterValue.Size = new System.Drawing.Size(171, 20);
            this.txtParameterValue.TabIndex = 1;
            // 
            // ucSQLparameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.txtParameterValue);
            this.Controls.Add(this.lblSQLParameter);
            this.Name = StringTable.Lookup(67891);
            this.Size = new System.Drawing.Size(376, 38);
            this.ResumeLayout(false);
        }
    }
}
