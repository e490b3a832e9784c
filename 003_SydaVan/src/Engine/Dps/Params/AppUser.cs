using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Provides a definition of the user details to include in the DPS report.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(AppUser))]         // Tells the property grid how to handle this class, when sited in another class
    [Browsable(true)]
    [Description("Expand to change the user settings for the application.")]
    public class AppUser : ExpandableObjectConverter     // For parameters that are not in list
    {
        private string _name;
        /// <summary>
        /// Gets or sets the name of the user.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name  = value; }
        }

        /// <summary>
        /// Starts with an empty Company, so nested properties show in the grid without a null
        /// check; the setter can still assign null.
        /// </summary>
        private Company _company = new Company();
        /// <summary>
        /// Gets or sets the name of the company
        /// </summary>
        public Company Company
        {
            get { return _company; }
            set { _company = value; }
        }
    }
}
