/*
 * Holds a company's address lines and telephone number for editing in a property grid.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace SydaVan.Engine.Dps.Params
{
    [System.Serializable]
    [TypeConverterAttribute(typeof(Company))]
    [Browsable(true)]
    public class Company : ExpandableObjectConverter
    {
        #region Public Properties

        /// <summary>
        /// The Editor attribute asks the property grid for the Windows Forms string collection
        /// editor. The list starts empty rather than null.
        /// </summary>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a",
            typeof(UITypeEditor))]
        public List<string> Address { get; set; } = new List<string>();

        public string Tel { get; set; }

        #endregion Public Properties       

    }
}
