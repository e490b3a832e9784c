using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
	public class fmDirectoryList : Office2007Form
	{
		#region Fields

		
		private DataGridViewColumn xDirectoryList = new DataGridViewColumn();


		private IContainer components;


		private ButtonX buttonExcel;


		private DataGridViewX dataGridViewX1;


		private DataGridViewTextBoxColumn clientIdDataGridViewTextBoxColumn;


		private DataGridViewTextBoxColumn UpdateDirDataGridViewTextBoxColumn;


		private DataGridViewImageColumn removalDirCBColumn;
		#endregion

	}
}
