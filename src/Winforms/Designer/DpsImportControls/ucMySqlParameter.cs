/*
 * Shows one MySqlParameter as a label with its name and DbType beside a text box for its value.
 * The caller passes the parameter to the constructor and later reads DefinedSqlParameter, whose
 * getter copies the box's text into that same parameter object before returning it. The setter
 * goes the other way: it replaces the held parameter and fills the box from its Value.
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
using MySql.Data.MySqlClient;
#endregion
namespace SydaVan.Winforms.Designer.DpsImportControls
{
    /// <summary>
    /// A UI to edit a MySql sql paramter object
    /// </summary>
    public class ucMySqlParameter : UserControl
    {
        private MySqlParameter _sqlParameter;
        private IContainer components;
        private TextBoxX txtParameterValue;
        private LabelX lblSQLParameter;
        public ucMySqlParameter(MySqlParameter sqlParameter)
        {
            this.InitializeComponent();
            // Update the controls from passed SQLParameter object
            _sqlParameter = sqlParameter;
            // The label reads, for example, "id - (Int32)". It is set only here, so a later
            // DefinedSqlParameter assignment leaves it showing the constructor's parameter.
            lblSQLParameter.Text = String.Format("{0} - ({1})", sqlParameter.ParameterName, sqlParameter.DbType);
        }
        public MySqlParameter DefinedSqlParameter
        {
            get
            {
                // Value always becomes the raw text string, not converted to DbType, and each read
                // changes the held parameter.
                _sqlParameter.Value = this.txtParameterValue.Text;
                return _sqlParameter;
            }
            set
            {
                _sqlParameter = value;
                // A null Value throws here.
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
            this.txtParameterValue = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.lblSQLParameter = new DevComponents.DotNetBar.LabelX();
            this.SuspendLayout();
            // 
            // txtParameterValue
            // 
            this.txtParameterValue.Border.Class = StringTable.Lookup(67973);
            this.txtParameterValue.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtParameterValue.Location = new System.Drawing.Point(12, 9);
            this.txtParameterValue.Name = StringTable.Lookup(67951);
            this.txtParameterValue.Size = new System.Drawing.Size(171, 20);
            this.txtParameterValue.TabIndex = 3;
            // 
            // lblSQLParameter
            // 
            this.lblSQLParameter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lblSQLParameter.Location = new System.Drawing.Point(203, 9);
            this.lblSQLParameter.Name = StringTable.Lookup(67909);
            this.lblSQLParameter.Size = new System.Drawing.Size(157, 24);
            this.lblSQLParameter.TabIndex = 2;
            this.lblSQLParameter.Text = StringTable.Lookup(67921);
            // 
            // ucMySqlParameter
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblSQLParameter);
            this.Controls.Add(this.txtParameterValue);
            this.Name = StringTable.Lookup(68013);
            this.Size = new System.Drawing.Size(376, 38);
            this.ResumeLayout(false);
        }
    }
}
