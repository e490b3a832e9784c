/*
 * Holds an application user's name and company details as an expandable property-grid object.
 */
namespace SydaVan.Engine.Dps.Params
{
    using System.ComponentModel;

    [System.Serializable]
    [TypeConverterAttribute(typeof(AppUser))]
    [DescriptionAttribute("Expand to change the user settings for the application.")]
    [Browsable(true)]
    public class AppUser : ExpandableObjectConverter
    {
        #region Public Properties

        public string Name { get; set; }

        public Company Company
        {
            get { return _company; }
            set { _company = value; }
        }

        #endregion Public Properties

        #region Private Fields

        /// <summary>
        /// Initialised inline, so Company is non-null on a new AppUser, while Name starts null.
        /// </summary>
        private Company _company = new Company();

        #endregion Private Fields
    }
}
