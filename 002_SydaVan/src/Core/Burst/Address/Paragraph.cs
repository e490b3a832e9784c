/*
 * An address paragraph that works out which country the address belongs to, records whether
 * hazardous postcodes appear in it, and tidies its words and lines. SelectCountry tries a fixed
 * order of tests against the default country given to the constructor and against several country
 * dictionaries, storing the first hit and the tier that produced it. The tests use getCountry and
 * LastMatch for dictionary lookups and GetCountry to map a dictionary entry back to a Country.
 * CheckHazards, ProcessSentences, RemoveFilteredWords and SplitWordsOn each act on the lines
 * independently of country selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SydaVan.Core.Burst.Address
{
    public class Paragraph : Base.Paragraph
    {
        /// <summary>
        /// Members are listed in the order SelectCountry tries the tests; Undefined, as the zero
        /// value, is what CountrySelectionReason holds before SelectCountry runs.
        /// </summary>
        public enum CountrySelectionTier
        {
            Undefined,
            Level1Credentials,
            CountryInLastLine,
            Level2Credentials,
            CountryInPenultimateLine,
            Level3Credentials,
            DependencyLastLine,
            DependencyPenultimateLine,
            TraceElement,
            EmbeddedCountry,
            DefaultCountry
        }
        public CountrySelectionTier CountrySelectionReason { get; set; }

        /// <summary>
        /// Reads countryItem directly, so it relies on SelectCountry having filled that field.
        /// </summary>
        public string CountryName
        {
            get
            {
                return countryItem.Value ;
            }
        }

        public Country CountryObject
        {
            get
            {
                return countryObject;
            }

        }
        /// <summary>
        /// The default country passed to the constructor, used by the credential levels, by the
        /// fallback tier and by GetCountry.
        /// </summary>
        Country country;
        /// <summary>
        /// The chosen country when a credential level or the default tier wins; otherwise derived
        /// from countryItem at the end of SelectCountry.
        /// </summary>
        Country countryObject;
        Burst.Resources.CountryItem countryItem;

        SydaVan.Core.Burst.Base.Sentence.HazardStatuses hazardStatus = Base.Sentence.HazardStatuses.NotChecked;
        public SydaVan.Core.Burst.Base.Sentence.HazardStatuses HazardStatus
        {
            get
            {
                return hazardStatus;
            }
        }
        /// <summary>
        /// Hazard status starts as NotChecked and only changes when CheckHazards runs.
        /// </summary>
        public Paragraph(
            string paragraph, 
            string LineSplit,
            Burst.Resources.Set secondarySplit,
            Burst.Resources.Set split, 
            Burst.Resources.Set keep,
            Burst.Resources.Set attached,
            Country defaultCountry ) : base(paragraph,LineSplit,secondarySplit,split,keep,attached,Base.Paragraph.ParagraphType.Address )
        {
            country = defaultCountry;
            hazardStatus = Base.Sentence.HazardStatuses.NotChecked;
        }

        public int SplitWordsOn( Predicate<Word> pred, int maxLines = 2, int startLine = 0, int minLength = 5 )
        {
            int found = 0;
            int number = 0;

            for ( int i = startLine; i < Lines.Count; i++ )
            {
                Sentence line = this[ i ];
                Word w = line.LastWord;

                while ( w != null )
                {
                    if ( w.Length > minLength && pred( w ) )
                    {
                        int pos;

                        number++;

                        pos = w.Characters.FirstMatchPosition( true );

                        w.Split<Word>( pos );
                    }

                    w = w.PreviousWord;
                }

                found++;

                if ( found >= maxLines )
                {
                    break;
                }

            }

            return number;
        }

        Burst.Resources.CountryItem LastMatch( Base.Paragraph p )
        {
            for ( int i = p.LastLineIndex; i >= 0; i-- )
            {
                Burst.Resources.CountryItem found = null;

                found = getCountry( p, i, Burst.Resources.Get().CountryTraceElementDictionary, false );

                if ( found != null )
                {
                    return found;
                }
            }

            for ( int j = p.LastLineIndex; j >= 0 && j >= p.LastLineIndex - 2; j-- )
            {
                Burst.Resources.CountryItem found = null;

                found = getCountry( p, j, Burst.Resources.Get().CountryTracePostcodeDictionary, false );

                if ( found != null )
                {
                    return found;
                }
            }

            return null;

        }

        /// <summary>
        /// With lastLine false, the first word's match must reach the line's word count or null is
        /// returned, so in effect the whole line has to match. With lastLine true, words whose
        /// match returns position 0 are skipped, and the first word that returns a nonzero position
        /// wins. A negative line index or an empty paragraph gives null.
        /// </summary>
        Burst.Resources.CountryItem getCountry(Base.Paragraph p, int line, Burst.Resources.ResourceDictionary dict, bool lastLine)
        {
            Burst.Resources.DictionaryDBItem result = null;
            int pos = 0;

            if ( line < 0 || p.Lines.Count == 0 )
            {
                return null;
            }

            Base.Sentence.GetMatchPreProcess preProcess;

            // Postcode lookups filter numeric patterns before matching; other dictionaries match
            // the words as they are.
            if (dict.DictionaryType == Burst.Resources.DictionaryType.UKCountryTracePostcode)
            {
                preProcess = Base.Functions.FilterNumericPatterns;
            }
            else
            {
                preProcess = Base.Functions.DoNothing;
            }

            foreach (Base.Word w in p[line])
            {
                pos = p[line].GetMatch( w, dict, out result, null, preProcess );

                if (lastLine == false && pos != p[line].Count)
                {
                    return null;
                }

                if (lastLine == true && pos == 0)
                {
                    continue;
                }

                // Trace entries carry a CountryIndex rather than being country items, so they are
                // resolved through the main country dictionary by database ID.
                if( dict.DictionaryType == Burst.Resources.DictionaryType.UKCountryTraceElement || dict.DictionaryType == Burst.Resources.DictionaryType.UKCountryTracePostcode)
                {
                    return ( Burst.Resources.CountryItem ) Burst.Resources.Get().CountryDictionary.GetItemFromDatabaseID( ( ( Burst.Resources.CountryTraceElementItem ) result ).CountryIndex);
                }

                return ( Burst.Resources.CountryItem ) result;
            }

            return null;
        }

        /// <summary>
        /// When the entry's Value equals the default country's Index, the default country object
        /// itself is returned. Otherwise only two constant names map to known countries, and
        /// anything else becomes Country.Unknown.
        /// </summary>
        Country GetCountry( Burst.Resources.CountryItem c )
        {
            if ( c.Value == country.Index )
            {
                return country;
            }

            string name = c.Name;

            if ( name == Constants.UKStringA )
            {
                return Country.UnitedKingdom;
            }

            if ( name == Constants.NIStringA )
            {
                return Country.NorthernIreland;
            }

            return Country.Unknown;
        }

        /// <summary>
        /// Each tier either sets countryObject (credential and default tiers) or countryItem
        /// (dictionary tiers) and jumps to done, so the first success stops the search.
        /// </summary>
        internal void SelectCountry()
        {
            Burst.Resources.CountryItem c = null;

            // Level 1
            if( GetCounty( country, 1, this ) )
            {
                countryObject = country;
                CountrySelectionReason = CountrySelectionTier.Level1Credentials;
                goto done;
            }

            // Country in address but not credentials

            c = getCountry( this, this.LastLineIndex, Burst.Resources.Get().CountryDictionary, true );

            if ( c != null )
            {
                countryItem = c;
                CountrySelectionReason = CountrySelectionTier.CountryInLastLine;
                goto done;
            }

            // Level 2

            if ( GetCounty( country, 2, this ) )
            {
                countryObject = country;
                CountrySelectionReason = CountrySelectionTier.Level2Credentials;
                goto done;
            }

            c = getCountry( this, this.LastLineIndex - 1, Burst.Resources.Get().CountryDictionary, true );

            // When LastLineIndex is 1 the penultimate line is the first line, and a country found
            // there is not accepted at this tier.
            if ( c != null && this.LastLineIndex != 1 )
            {
                countryItem = c;
                CountrySelectionReason = CountrySelectionTier.CountryInPenultimateLine;
                goto done;
            }
            
            // Level3 

            if ( GetCounty( country, 3, this ) )
            {
                countryObject = country;
                CountrySelectionReason = CountrySelectionTier.Level3Credentials;
                goto done;
            }

            // Dependency lookups pass lastLine false, so the whole line must match, not just one
            // word in it.
            c = getCountry( this, this.LastLineIndex, Burst.Resources.Get().CountryDependencyDictionary, false );

            if ( c != null )
            {
                countryItem = c;
                CountrySelectionReason = CountrySelectionTier.DependencyLastLine;
                goto done;
            }

            c = getCountry( this, this.LastLineIndex - 1, Burst.Resources.Get().CountryDependencyDictionary, false );

            if ( c != null )
            {
                countryItem = c;
                CountrySelectionReason = CountrySelectionTier.DependencyPenultimateLine;
                goto done;
            }

            c = LastMatch( this );

            if( c != null )
            {
                countryItem = c;
                CountrySelectionReason = CountrySelectionTier.TraceElement;
                goto done;                
            }

            // Searches the remaining lines above the last two, bottom up, for a country named
            // anywhere in a line.
            for ( int i = this.LastLineIndex - 2; i >= 0; i-- )
            {
                c = getCountry( this, i, Burst.Resources.Get().CountryDictionary, true );

                if( c != null )
                {
                    countryItem = c;
                    CountrySelectionReason = CountrySelectionTier.EmbeddedCountry;
                    goto done;
                }
            }

            // The default tier is reached only when every earlier test failed.
            countryObject = country;
            CountrySelectionReason = CountrySelectionTier.DefaultCountry;

            // Fills whichever of countryItem and countryObject is still empty from the other, so
            // both reflect the chosen country where a mapping exists.
            done:

            if ( countryItem == null && countryObject != null )
            {
                countryItem = ( Burst.Resources.CountryItem ) Burst.Resources.Get().CountryDictionary.GetItemFromDatabaseID( countryObject.Index );
            }

            if ( countryObject == null && countryItem != null )
            {
                countryObject = GetCountry( countryItem );
            }
        }

        /// <summary>
        /// Sums the hazardous postcode count over all lines; any nonzero total marks the paragraph
        /// Found, and zero marks it NoneFound.
        /// </summary>
        internal int CheckHazards()

        {
            int number = 0;

            foreach ( Sentence s in this )
            {
                number += s.CheckHazardousPostCodes( null );
            }

            if ( number > 0 )
            {
                hazardStatus = Base.Sentence.HazardStatuses.Found;
            }
            else
            {
                hazardStatus = Base.Sentence.HazardStatuses.NoneFound;
            }

            return number;
        }

        /// <summary>
        /// Applies each line's preferred casing.
        /// </summary>
        internal void ProcessSentences()
        {
            foreach ( Sentence s in this )
            {
                s.SetPreferredCase( null );
            }
        }

        /// <summary>
        /// A word is removed when its expanded value is empty after punctuation is stripped, that
        /// is, when it is made only of punctuation. Single-character words are always kept. A line
        /// left with no words is removed as well.
        /// </summary>
        internal void RemoveFilteredWords()
        {
            foreach (Sentence s in this )
            {
                foreach ( Word w in s )
                {
                    if ( w.Length > 1 && w.ExpandedPreferredValue().RemoveCharacters( Resources.PunctuationsSet, null ) == "" )
                    {
                        w.Remove();
                    }
                }

                if( s.Count == 0 )
                {
                    s.Remove();
                }
            }
        }
    }
}
