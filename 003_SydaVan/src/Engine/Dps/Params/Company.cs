using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace SydaVan.Engine.Dps.Params
{
    /// <summary>
    /// Provides a definition of the company details to include in the DPS report.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(Company))]         // Tells the property grid how to handle this class, when sited in another class
    [Browsable(true)]
    public class Company : ExpandableObjectConverter     // For parameters that are not in list
    {
        /// <summary>
        /// Gets or sets the telephone number of the client sending the mailing.
        /// </summary>
        public string Tel
        {
            // Tel starts as null.
            get;set;
        }
       

        /// <summary>
        /// Gets or sets the address of the client.
        /// </summary>
        [Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public List<string> Address
        {
            // The string collection editor edits this list in place; it starts empty rather than
            // null.
            get;set;
        } = new List<string>();
    }
}
