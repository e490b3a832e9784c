/*
 * Holds six on/off flags for styling addresses, extending the shared Base.Styling settings, and
 * can be XML-serialized and cloned. The parameterless constructor passes true to the base and then
 * applies this class's defaults, while passing false leaves every flag here at false. Clone gives
 * a member-by-member copy of the instance.
 */
using System;

using SydaVan.Core.Burst.Base;

namespace SydaVan.Core.Burst.Address
{
    /// <summary>
    /// XmlSerializer builds instances through the parameterless constructor, so defaults are
    /// applied first and then replaced by any values present in the XML.
    /// </summary>
    [Serializable]
    [System.Xml.Serialization.XmlRoot(Namespace = "SydaVan.Address")]
    public class Styling : Base.Styling, ICloneable
    {
        #region Fields (6) 

        private bool m_OfficialStyling;
        private bool m_RemoveMailingCountry;
        private bool m_JoinLines;
        private bool m_RemoveProvinceNoise;
        private bool m_SpiltLines;
        private bool m_UppercasePostalTowns;

        #endregion Fields 

        #region Constructors (2) 

        /// <summary>
        /// Public Constructor creates a new instance of the styling class with the defaults
        /// </summary>
        public Styling() : this(true) { }

        /// <summary>
        /// The same flag goes to the base constructor; when it is false, SetDefaults is skipped
        /// here and each flag in this class stays at false.
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode]
        public Styling(bool setDefaults)
            : base(setDefaults) {
            if (setDefaults) {
                SetDefaults();
            }
        }

        #endregion Constructors 

        #region Properties (6) 

        public bool OfficialStyling
        {
            get
            {
                return m_OfficialStyling;
            }
            set
            {
                m_OfficialStyling = value;
            }
        }

        public bool RemoveProvinceNoise
        {
            get
            {
                return m_RemoveProvinceNoise;
            }
            set
            {
                m_RemoveProvinceNoise = value;
            }
        }

        public bool UppercasePostalTowns
        {
            get
            {
                return m_UppercasePostalTowns;
            }
            set
            {
                m_UppercasePostalTowns = value;
            }
        }

        public bool RemoveMailingCountry
        {
            get
            {
                return m_RemoveMailingCountry;
            }
            set
            {
                m_RemoveMailingCountry = value;
            }
        }

        public bool SplitLines
        {
            get
            {
                return m_SpiltLines;
            }
            set
            {
                m_SpiltLines = value;
            }
        }

        public bool JoinLines
        {
            get
            {
                return m_JoinLines;
            }
            set
            {
                m_JoinLines = value;
            }
        }

        #endregion Properties 

        #region Methods (2) 

        // Public Methods (2) 
        [System.Diagnostics.DebuggerNonUserCode]
        public void SetDefaults()
        {
            // Four flags are turned on. JoinLines is never assigned here, so a fresh instance
            // keeps it false, and calling this again on an existing instance leaves its current
            // JoinLines value untouched.
            OfficialStyling = true;
            SplitLines = true;
            RemoveMailingCountry = true;
            UppercasePostalTowns = true;
            // Because this is assigned explicitly, a repeat call resets the flag to false even if
            // it had been turned on.
            RemoveProvinceNoise = false;
        }

        public object Clone()
        {
            // Every flag in this class is a bool, so the copy's flags can be changed without
            // touching the original.
            return this.MemberwiseClone();
        }

        #endregion Methods 
    }
}
