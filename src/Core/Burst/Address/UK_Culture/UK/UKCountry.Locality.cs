/*
 * Sorts an address into a premise rule number from 1 to 7, based on which of building name,
 * sub-building name and building number are present. Also exposes estate, locality, town, area,
 * county, postcode, province, country and extra address elements as lazily cached strings. Most
 * properties call GetFormattedItem or GetSubElementDescriptor with the shared RulePath, store the
 * result in their own field, and return that field on later reads. A result is kept only while it
 * is non-null, so a null result is asked for again on the next read. PostTown also applies
 * StripOut under a rule check, and CompleteRule is not cached at all.
 */
using System;

using SydaVan.Core.Burst.Address;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        /// <summary>
        /// Reads the three premise properties and turns each null or empty one into null before
        /// classifying. For example, BuildingName "Rose Cottage", SubBuildingName "" and
        /// BuildingNumber "12" become ("Rose Cottage", null, "12"), which gives rule 4.
        /// </summary>
        public int GetPremiseElemetRule()
        {
            // The locals stay null unless the matching property has text, so an empty string
            // counts as absent here.
            string sbniter = null;
            string niter = null;
            string bniter = null;
            if (!string.IsNullOrEmpty(BuildingName))
            {
                bniter = BuildingName;
            }
            if (!string.IsNullOrEmpty(SubBuildingName))
            {
                sbniter = SubBuildingName;
            }
            if (!string.IsNullOrEmpty(BuildingNumber))
            {
                niter = BuildingNumber;
            }
            // The arguments go in the order building name, sub-building name, building number,
            // matching the parameters BN, SBN, BNum of the string overload.
            return GetPremiseElemetRule(bniter, sbniter, niter);
        }
        /// <summary>
        /// A null chunk becomes null. A chunk whose Value is an empty string is passed through
        /// unchanged and counts as present, unlike in the parameterless overload.
        /// </summary>
        public int GetPremiseElemetRule(AddressChunk BN, AddressChunk SBN, AddressChunk BNum)
        {
            return GetPremiseElemetRule(BN == null ? null : BN.Value, SBN == null ? null : SBN.Value, BNum == null ? null : BNum.Value);
        }
        /// <summary>
        /// Only null counts as absent. Rules: 1 is none present, 2 is number only, 3 is building
        /// name only, 4 is name and number, 5 is sub-building and number, and 6 is sub-building and
        /// name.
        /// </summary>
        public int GetPremiseElemetRule(string BN, string SBN, string BNum)
        {
            // The starting value 7 is what the final branch returns. It covers the two
            // combinations not tested above: sub-building name alone, and all three present.
            int res = 7;
            if (SBN == null && BN == null && BNum == null)
            {
                res = 1;
                return res;
            }
            else if (SBN == null && BN == null && BNum != null)
            {
                res = 2;
                return res;
            }
            else if(SBN == null && BN != null && BNum == null)
            {
                res = 3;
                return res;
            }
            else if(SBN == null && BN != null && BNum != null)
            {
                res = 4;
                return res;
            }
            else if(SBN != null && BN == null && BNum != null)
            {
                res = 5;
                return res;
            }
            else if(SBN != null && BN != null && BNum == null)
            {
                res = 6;
                return res;
            }
            else
            {
                return res;
            }
        }
        /// <summary>
        /// Uses the Estate element with false as the third argument. Every GetFormattedItem call
        /// here passes -1 and false as the last two arguments; only the element and the third flag
        /// differ.
        /// </summary>
        public string EstateDerived
        {
            get
            {
                // The check is against null, not empty, so an empty string result stays cached,
                // while a null result is computed again on every read.
                if (estateDerivedCache == null)
                {
                    {
                        estateDerivedCache = GetFormattedItem(UKCountry.UKElement.Estate, RulePath, false, -1, false);
                    } 
                }
                return estateDerivedCache;
            }
        }
        /// <summary>
        /// Asks GetSubElementDescriptor for UKSubElement.IndEstateIdentifier, the same sub-element
        /// that IndEstateIdentifier requests. Each property keeps its own cache field, so each
        /// computes it separately.
        /// </summary>
        public string EstateIdentifier
        {
            get
            {
                if (estateIdentifierCache == null)
                {
                    {
                        estateIdentifierCache = GetSubElementDescriptor(UKCountry.UKSubElement.IndEstateIdentifier, RulePath);
                    } 
                }
            return estateIdentifierCache;
            }
        }
        
        /// <summary>
        /// IndEstateWhole and IndEstateDerived format the same IndEstate element and differ only in
        /// the third argument, true here and false there. Their results are cached in separate
        /// fields.
        /// </summary>
        public string IndEstateWhole
        {
            get
            {
                if (indEstateWholeCache == null)
                {
                    {
                        indEstateWholeCache = GetFormattedItem(UKCountry.UKElement.IndEstate, RulePath, true, -1, false);
                    } 
                }
            return indEstateWholeCache;
            }
        }
        
        public string IndEstateDerived
        {
            get
            {
                if (indEstateDerivedCache == null)
                {
                    {
                        indEstateDerivedCache = GetFormattedItem(UKCountry.UKElement.IndEstate, RulePath, false, -1, false);
                    } 
                }
            return indEstateDerivedCache;
             }
        }
        
        public string IndEstateIdentifier
        {
            get
            {
                if (indEstateIdentifierCache == null)
                {
                    {
                        indEstateIdentifierCache = GetSubElementDescriptor(UKCountry.UKSubElement.IndEstateIdentifier, RulePath);
                    } 
                }
            return indEstateIdentifierCache;
            }
        }
        
        /// <summary>
        /// Formats the DDLocality element with the third flag set to true, like all the remaining
        /// element properties below.
        /// </summary>
        public string DoubleDependantLocality
        {
            get
            {
                if (doubleDependantLocalityCache == null)
                {
                    {
                        doubleDependantLocalityCache = GetFormattedItem(UKCountry.UKElement.DDLocality, RulePath, true, -1, false);
                    } 
                }
            return doubleDependantLocalityCache;
            }
        }
        
        /// <summary>
        /// Each noise property reads its own noise element rather than deriving it from the
        /// matching main element, and has a separate cache.
        /// </summary>
        public string DDLocalityNoise
        {
            get
            {
                if (ddLocalityNoiseCache == null)
                {
                    {
                        ddLocalityNoiseCache = GetFormattedItem(UKCountry.UKElement.DDLocalityNoise, RulePath, true, -1, false);
                    } 
                }
            return ddLocalityNoiseCache;
            }
        }
        
        public string DependantLocality
        {
            get
            {
                if (dependantLocalityCache == null)
                {
                    {
                        dependantLocalityCache = GetFormattedItem(UKCountry.UKElement.DLocality, RulePath, true, -1, false);
                    } 
                }
            return dependantLocalityCache;
            }
        }
        
        public string DLocalityNoise
        {
            get
            {
                if (dLocalityNoiseCache == null)
                {
                    {
                        dLocalityNoiseCache = GetFormattedItem(UKCountry.UKElement.DLocalityNoise, RulePath, true, -1, false);
                    } 
                }
            return dLocalityNoiseCache;
            }
        }
        
        /// <summary>
        /// The formatted town is cached first and may then be replaced by its StripOut form. Later
        /// reads return whichever value was stored, and StripOut runs at most once per cached
        /// value.
        /// </summary>
        public string PostTown
        {
            get
            {
                if (postTownCache == null)
                {
                    {
                        postTownCache = GetFormattedItem(UKCountry.UKElement.Town, RulePath, true, -1, false);

                        // StripOut is applied only when HasRule reports a rule for RulePath.
                        // Otherwise the formatted town is returned as it is.
                        if (HasRule(RulePath))
                        {
                            // The prefix is cut to at most ten characters. Because the test below
                            // only looks at the first five characters, the cut does not change its
                            // outcome.
                            string sub = postTownCache;
                            if (sub.Length > 10)
                            {
                                sub = sub.Substring(0, 10);
                            }
                            // Text beginning with "(Post" is left unstripped. For example, "(Post
                            // Town) LONDON" is kept as is, while "LONDON" goes through StripOut.
                            if(sub.StartsWith("(Post") == false)
                            {
                                postTownCache = StripOut(postTownCache);
                            }
                        }
                    } 
                }
            return postTownCache;
            }
        }
        
        /// <summary>
        /// Cached in styleSlotText36 and formatted from the TownNoise element.
        /// </summary>
        public string TownNoise
        {
            get
            {
                if (styleSlotText36 == null)
                {
                    {
                        styleSlotText36 = GetFormattedItem(UKCountry.UKElement.TownNoise, RulePath, true, -1, false);
                    } 
                }
            return styleSlotText36;
            }
        }
        
        /// <summary>
        /// Formats the Area element once per non-null result.
        /// </summary>
        public string Area
        {
            get
            {
                if (areaCache == null)
                {
                    {
                        areaCache = GetFormattedItem(UKCountry.UKElement.Area, RulePath, true, -1, false);
                    } 
                }
            return areaCache;
            }
        }
        
        public string AreaNoise
        {
            get
            {
                if (areaNoiseCache == null)
                {
                    {
                        areaNoiseCache = GetFormattedItem(UKCountry.UKElement.AreaNoise, RulePath, true, -1, false);
                    } 
                }
            return areaNoiseCache;
            }
        }
        
        /// <summary>
        /// Formats the County element with the same caching pattern as the other properties.
        /// </summary>
        public string County
        {
            get
            {
                if (countyCache == null)
                {
                    {
                        countyCache = GetFormattedItem(UKCountry.UKElement.County, RulePath, true, -1, false);
                    } 
                }
            return countyCache;
            }
        }
        
        public string CountyNoise
        {
            get
            {
                if (countyNoiseCache == null)
                {
                    {
                        // Formats UKElement.CountyNoise, cached in its own field.
                        countyNoiseCache = GetFormattedItem(UKCountry.UKElement.CountyNoise, RulePath, true, -1, false);
                    } 
                }
            return countyNoiseCache;
            }
        }
        
        /// <summary>
        /// Reads postcode part one, the ZIP_Part1 element; Incode below reads ZIP_Part2 in the same
        /// way. The two halves are cached independently.
        /// </summary>
        public string Outcode
        {
            get
            {
                if (outcodeCache == null)
                {
                    {
                        outcodeCache = GetFormattedItem(UKCountry.UKElement.ZIP_Part1, RulePath, true, -1, false);
                    } 
                }
            return outcodeCache;
            }
        }
        
        public string Incode
        {
            get
            {
                if (incodeCache == null)
                {
                    {
                        incodeCache = GetFormattedItem(UKCountry.UKElement.ZIP_Part2, RulePath, true, -1, false);
                    } 
                }
            return incodeCache;
            }
        }
        
        /// <summary>
        /// Cached in styleSlotText43 and formatted from the ZIPNoise element.
        /// </summary>
        public string ZIPNoise
        {
            get
            {
                if (styleSlotText43 == null)
                {
                    {
                        styleSlotText43 = GetFormattedItem(UKCountry.UKElement.ZIPNoise, RulePath, true, -1, false);
                    } 
                }
            return styleSlotText43;
            }
        }
        
        /// <summary>
        /// Formats the Province element; ProvinceNoise below reads its own noise element.
        /// </summary>
        public string Province
        {
            get
            {
                if (provinceCache == null)
                {
                    {
                        provinceCache = GetFormattedItem(UKCountry.UKElement.Province, RulePath, true, -1, false);
                    } 
                }
            return provinceCache;
            }
        }
        
        public string ProvinceNoise
        {
            get
            {
                if (provinceNoiseCache == null)
                {
                    {
                        provinceNoiseCache = GetFormattedItem(UKCountry.UKElement.ProvinceNoise, RulePath, true, -1, false);
                    } 
                }
            return provinceNoiseCache;
            }
        }
        
        /// <summary>
        /// Formats the Country element, cached until a non-null value is stored.
        /// </summary>
        public string Country
        {
            get
            {
                if (countryCache == null)
                {
                    {
                        countryCache = GetFormattedItem(UKCountry.UKElement.Country, RulePath, true, -1, false);
                    } 
                }
            return countryCache;
            }
        }
        
        public string CountryNoise
        {
            get
            {
                if (countryNoiseCache == null)
                {
                    {
                        countryNoiseCache = GetFormattedItem(UKCountry.UKElement.CountryNoise, RulePath, true, -1, false);
                    } 
                }
            return countryNoiseCache;
            }
        }
        
        /// <summary>
        /// Extras and BottomExtras are separate elements with separate caches. Reading one does not
        /// fill the other.
        /// </summary>
        public string Extras
        {
            get
            {
                if (extrasCache == null)
                {
                    {
                        extrasCache = GetFormattedItem(UKCountry.UKElement.Extras, RulePath, true, -1, false);
                    } 
                }
            return extrasCache;
            }
        }
        
        public string BottomExtras
        {
            get
            {
                if (bottomExtrasCache == null)
                {
                    {
                        bottomExtrasCache = GetFormattedItem(UKCountry.UKElement.BottomExtras, RulePath, true, -1, false);
                    } 
                }
            return bottomExtrasCache;
            }
        }
        
        /// <summary>
        /// Formats the Drop element with the shared RulePath.
        /// </summary>
        public string Drop
        {
            get
            {
                if (dropCache == null)
                {
                    {
                        dropCache = GetFormattedItem(UKCountry.UKElement.Drop, RulePath, true, -1, false);
                    } 
                }
            return dropCache;
            }
        }
        
        /// <summary>
        /// Cached in styleSlotText51 and formatted from the Unknown element.
        /// </summary>
        public string Unknown
        {
            get
            {
                if (styleSlotText51 == null)
                {
                    {
                        styleSlotText51 = GetFormattedItem(UKCountry.UKElement.Unknown, RulePath, true, -1, false);
                    } 
                }
            return styleSlotText51;
            }
        }
        
        /// <summary>
        /// Has no cache, so ReturnRule is called on every read.
        /// </summary>
        public string CompleteRule
        {
            get
            {
                return ReturnRule();
            }
        }
    }

}
