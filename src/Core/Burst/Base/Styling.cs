namespace SydaVan.Core.Burst.Base
{
    using System;
    using System.Xml.Serialization;

    /// <summary>
    /// This object is used to control the casing of fields within our output.
    /// </summary>
    [Serializable]
    [XmlRoot(Namespace = "SydaVan.Base")]
    public class Styling
    {
        /// <summary>
        /// Controls that default casing of the address output.
        /// </summary>
        public CasingType Casing;

        /// <summary>
        /// Initializes a new instance of the <see cref="Styling"/> class.
        /// </summary>
        public Styling() : this(true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Styling" /> class.
        /// </summary>
        /// <param name="setDefaults">If true then set all defaults.</param>
        public Styling(bool setDefaults)
        {
            // When false, Casing keeps the enum's zero value, CleansedUpper, not CleansedNatural.
            // Callers that skip defaults must set Casing themselves.
            if (setDefaults)
            {
                // XmlSerializer builds objects through the parameterless constructor, so defaults
                // are applied first. A document without a Casing element therefore loads as
                // CleansedNatural.
                this.SetDefaults();
            }
        }

        /// <summary>
        /// All fields that are setup as styles will have there default casings applied.
        /// </summary>
        public void SetDefaults()
        {
            // This is the only place the natural-case default is set.
            Casing = CasingType.CleansedNatural;
        }

        /// <summary>
        /// XmlSerializer writes these members by name, so renaming one stops saved settings from
        /// loading.
        /// </summary>
        [Serializable]
        public enum CasingType
        {
            /// <summary>
            /// This is usually parsed information and therefore most information will be in upper case anyway. 
            /// </summary>
            CleansedUpper,

            /// <summary>
            /// This converts parsed information into a semi-natural form using defined rules.
            /// </summary>
            CleansedNatural,

            /// <summary>
            /// Output as it was written in the PAF or the users original address input.
            /// </summary>
            AsSupplied
        }
    }
}
