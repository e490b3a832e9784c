using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace SydaVan.Winforms.Designer.UpdateControls
{
	public class fmInfo : Office2007Form
	{
		#region Fields
		
		private DataGridViewRow drTest = new DataGridViewRow();

		
		private static readonly string SolutionsServer = "www.updates-portal.example";

		
		private static readonly string DownloadOptions = "licences.aspx?action=download";

		
		private static readonly string ResourcesDirectory = "dacserver/userservices/resources";

		
		private static readonly string ResourcesFile = "resources.xml";

		
		private static readonly string ResourcesCategory = "resources";

		
		private static readonly string HomeFile = "sblive.xml";

		
		private static readonly string HomeCategory = "home";

		
		private static readonly string HelpFile = "Training Facilities.htm";

		
		private static readonly string HelpCategory = "help";

		
		private IContainer components = null;

		
		private RichTextBoxEx TestString;


		private ButtonX buttonClose;
		#endregion


	}
}
