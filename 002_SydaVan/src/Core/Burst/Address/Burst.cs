/*
 * Burst holds one parsed address and the country object that interprets it. The text constructor
 * picks a country object from the enum and builds a Paragraph split by the character sets in
 * Resources. It indexes that paragraph, lets the country pre-process it with the optional forced
 * rule, then pushes the style and records the country. The PAF constructor skips the Paragraph and
 * loads a UK country's elements straight from the full address. The Style setter keeps the
 * country's style in step once a country exists. The first use of Resources runs its static
 * constructor, which reads the database.
 */
using System;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Burst.Indexing;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.PAF.Indexes;

namespace SydaVan.Core.Burst.Address
{
    public partial class Burst
    {
        public Country CountryObject
        {
            get { return m_CountryObject; }
        }
        /// <summary>
        /// Stays null until a constructor assigns a country, so callers of CountryObject must
        /// expect null on a default-constructed Burst.
        /// </summary>
        protected internal Country m_CountryObject = null;

        public Paragraph Address
        {
            get
            {
                return m_Address;
            }
            set
            {
                m_Address = value;
            }
        }
        protected internal Paragraph m_Address;

        public Styling Style
        {
            get { return m_Style; }
            set
            {
                m_Style = value;
                // Pushes the style to the burst's country only once a country
                // exists; before that it is just stored.
                if (m_CountryObject != null) { m_CountryObject.Style = m_Style; }
            }
        }
        protected internal Styling m_Style;

        /// <summary>
        /// Leaves address, style and country unset, so setting Style here only stores it.
        /// </summary>
        public Burst() { }

        /// <summary>
        /// Passing null as the forced rule leaves PreProcess to choose its own rule.
        /// </summary>
        public Burst(string txt, Country.Countrys defaultCountry, Styling style)
            : this(txt, defaultCountry, style, null) { }

        public Burst(string txt, Country.Countrys defaultCountry, Styling style, string forcedRule)
        {
            try
            {
                m_Style = style;

                Country country;
                Paragraph paragraph;
                switch (defaultCountry)
                {
                    case Country.Countrys.UK:
                        // Each Burst gets its own country object, so one address's elements and
                        // style never reach another Burst.
                        country = new UKCountry();
                        break;
                    case Country.Countrys.France:
                        country = new Western_Europe_Culture.France();
                        break;
                    default:
                        // The exception carries this partly built instance, whose Address and
                        // CountryObject are still unset.
                        throw new CountryException("Unknown country", defaultCountry.ToString(), this);
                }
                paragraph = new Paragraph(txt, "StandardBurrst", Resources.SplitKeep, Resources.SplitAttached, Resources.SecondarySplit, Resources.Punctuations, country);
                
                // The paragraph is indexed before the country pre-processes it, and the style is
                // applied only after pre-processing.
                Burst.IndexAddress(paragraph);
                paragraph.CountryObject.PreProcess(paragraph, forcedRule);
                paragraph.CountryObject.Style = m_Style;
                this.Address = paragraph;
                // The country is read back from the paragraph rather than the local variable.
                m_CountryObject = paragraph.CountryObject;
            }
            catch (Exception ex) { throw ex; }
        }

        /// <summary>
        /// This path never creates a Paragraph, so Address stays null and only CountryObject is
        /// filled.
        /// </summary>
        public Burst(PAF.Indexes.IFullAddress PAFaddress, Styling style)
        {
            m_Style = style;
            UKCountry country = new UKCountry();
            country.Style = style;
            country.ToElements(PAFaddress);
            m_CountryObject = country;
        }
    }
}
