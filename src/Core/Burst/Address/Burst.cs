/*
 * Builds a parsed address from free text or from an IFullAddress record, and holds the resulting
 * paragraph, country object and output styling. The text constructor picks a starting country from
 * the default-country choice and parses the text into a Paragraph against that country and the
 * split sets from Resources. It then moves extra items into the country's element bag, runs
 * database matching, and keeps both the paragraph and the country the paragraph ends up holding.
 * The record constructor skips parsing and matches straight against a UK base country. The Style
 * setter keeps the stored style and the country's style in step.
 */
using System;
using System.Linq;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.Burst.Address.UK_Culture.UK;

namespace SydaVan.Core.Burst.Address
{
    public class Burst
    {
        protected internal Styling m_Style;
        protected internal Paragraph m_Address;
        /// <summary>
        /// Stays null after the parameterless constructor, so the Style setter and CountryObject
        /// must cope with no country being present.
        /// </summary>
        protected internal Country m_CountryObject = null;

        public Country CountryObject
        {
            get
            {
                return m_CountryObject;
            }
        }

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

        public Styling Style
        {
            get
            {
                return m_Style;
            }
            set
            {
                m_Style = value;
                // Pushes the new style onto the burst's country so output changes without
                // reparsing; with no country yet only the stored value changes.
                if (m_CountryObject != null)
                {
                    m_CountryObject.Style = m_Style;
                }
            }
        }

        public Burst()
        {
        }

        /// <summary>
        /// Creates a Burst Address object.
        /// </summary>
        /// <param name="txt">The free-format address</param>
        /// <param name="defaultCountry">For formats without a country name, the default country choice</param>
        /// <param name="style">The preferred output styling</param>
        /// <param name="forcedRule">Forced rule id for address extraction</param>
        public Burst(string txt, Country.Countrys defaultCountry, Styling style, string forcedRule)
        {
            Country.Countrys countryKind;
            Paragraph para;
            Country ctryObject;

            m_Style = style;
            countryKind = defaultCountry;
            switch (countryKind)
            {
                case Country.Countrys.UK:
                    ctryObject = UKCountry.GetBaseCountry();
                    break;
                case Country.Countrys.France:
                    ctryObject = new Western_Europe_Culture.France();
                    break;
                default:
                    // Only UK and France have a starting country here; any other value throws
                    // before parsing, carrying the country's name as text and this partly built
                    // object.
                    throw new CountryException(StringTable.Lookup(25429), defaultCountry.ToString(), this);
            }

            try
            {
                para = AddressParser.ParseParagraph(txt, StringTable.Lookup(25462), Resources.Split, Resources.SplitKeep, Resources.SplitAttached,
                    Resources.SecondarySplit, ctryObject);
                para.TransferAdditionalItemsToCountryElementBag();
                para.CountryObject.FindDBMatches(para, forcedRule);
                para.CountryObject.Style = m_Style;
                this.Address = para;
                // Read back from the paragraph rather than from ctryObject, so whatever country
                // the paragraph holds after matching is the one kept.
                m_CountryObject = para.CountryObject;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public Burst(string txt, Country.Countrys defaultCountry, Styling style)
            : this(txt, defaultCountry, style, null)
        {
        }

        public Burst(IFullAddress PAFaddress, Styling style)
        {
            UKCountry baseCountry;

            m_Style = style;

            baseCountry = UKCountry.GetBaseCountry();
            baseCountry.Style = style;

            baseCountry.FindDBMatches(PAFaddress);

            // Address is never set on this path, so callers get the match only through
            // CountryObject.
            m_CountryObject = baseCountry;
        }
    }
}
