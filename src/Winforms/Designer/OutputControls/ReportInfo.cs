/*
 * Copies a Project to and from three text boxes in both directions: Id to the filename box,
 * Description to the title box and Client to the time stamp box. ObjectToDisplay clears all three
 * boxes when given null. DisplayToObject overwrites all three properties with the current box
 * text. DefaultFilename joins the non-empty box texts with single spaces, in filename, title, time
 * stamp order.
 */
using System.ComponentModel;
using System.Windows.Forms;

using SydaVan.LL.Swift.Options.OutputOptions;

namespace SydaVan.Winforms.Designer.OutputControls
{
    public partial class ReportInfo : UserControl
    {
        public ReportInfo()
        {
            InitializeComponent();
        }

        public void DisplayToObject(Project project)
        {            
            // There is no null check here, so callers must pass a project.
            project.Id = tboxOutputFilename.Text;
            project.Description = txtReportTitle.Text;
            project.Client = txtTimeStamp.Text;
        }

        public void ObjectToDisplay(Project project)
        {
            if (project != null)
            {
                tboxOutputFilename.Text = project.Id;
                txtReportTitle.Text = project.Description;
                txtTimeStamp.Text = project.Client;
            }
            else
            {
                tboxOutputFilename.Text = "";
                txtReportTitle.Text = "";
                txtTimeStamp.Text = "";
            }
        }

        public string DefaultFilename()
        {
            // If both title and time stamp are empty, the result is "", even when the filename box
            // has text.
            if (txtReportTitle.Text == "" && txtTimeStamp.Text == "")
                return "";

            string strOptionFilename = "";
            if (tboxOutputFilename.Text != "")
                strOptionFilename = tboxOutputFilename.Text;

            if (txtReportTitle.Text != "")
            {
                if (strOptionFilename == "")
                    strOptionFilename = txtReportTitle.Text;
                else
                    strOptionFilename = strOptionFilename + " " + txtReportTitle.Text;
            }

            // For example, filename "Q3", an empty title and time stamp "T1" give "Q3 T1".
            if (txtTimeStamp.Text != "")
            {
                if (strOptionFilename == "")
                    strOptionFilename = txtTimeStamp.Text;
                else
                    strOptionFilename = strOptionFilename + " " + txtTimeStamp.Text;
            }

            return strOptionFilename;
        }
    }
}
