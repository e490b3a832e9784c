/*
 * Exposes parts of a UK address as string properties that are computed lazily and cached, and
 * sorts the premise parts into a numbered case. On first read, each property calls the rule lookup
 * (GetElemetRule or Idx) with the current RuleIndex and stores the result in its own backing
 * field, which later reads return. PostTown also blanks a LONDON town whose postcode is not a
 * London one. The premise methods feed chunks or strings into one string overload, which maps the
 * pattern of present and absent SBN, BN and BNum values to a code from 1 to 7.
 */
using SydaVan.Core.Address.Burst.Formatter.Rule;
using SydaVan.Core.Errors;
using SydaVan.Core.Extentions.StringEx;
using SydaVan.Core.Interfaces;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public partial class UKCountry : UK_Style, IUKAddressRefomattable
    {
        public string EstateIdentifier
        {
            get {
                // This uses the same lookup arguments as IndEstateIdentifier but stores the result
                // in the separate field lib, so the two properties are filled independently. The
                // value reflects RuleIndex at the first read, because this getter never recomputes
                // once the field is non-null.
                return this.lib ?? (this.lib = this.Idx(UKSubElement.IndEstateIdentifier, this.RuleIndex));
            }
        }
        public string IndEstateWhole
        {
            get
            {
                // The cache test checks for null, so a lookup that returns null is repeated on
                // every read, while an empty string is kept. The true flag is the only difference
                // from IndEstateDerived, which passes false for the same element.
                return this.CachedText28 ?? (this.CachedText28 = (this.GetElemetRule(UKElement.IndEstate, this.RuleIndex, true)));
            }
        }
        public string IndEstateDerived
        {
            get
            {
                return this.CachedText29 ?? (this.CachedText29 = (this.GetElemetRule(UKElement.IndEstate, this.RuleIndex, false)));
            }
        }
        public string IndEstateIdentifier
        {
            get
            {
                return this.CachedText30 ?? (this.CachedText30 = this.Idx(UKSubElement.IndEstateIdentifier, this.RuleIndex));
            }
        }
        public string DoubleDependantLocality
        {
            get
            {
                return this.CachedText31 ?? (this.CachedText31 = this.GetElemetRule(UKElement.DDLocality, this.RuleIndex, true));
            }
        }
        public string DDLocalityNoise
        {
            get
            {
                return this.CachedText32 ?? (this.CachedText32 = this.GetElemetRule(UKElement.DDLocalityNoise, this.RuleIndex, true));
            }
        }
        public string DependantLocality
        {
            get
            {
                return this.CachedText33 ?? (this.CachedText33 = this.GetElemetRule(UKElement.DLocality, this.RuleIndex, true));
            }
        }
        public string DLocalityNoise
        {
            get
            {
                return this.CachedText34 ?? (this.CachedText34 = this.GetElemetRule(UKElement.DLocalityNoise, this.RuleIndex, true));
            }
        }
        public string PostTown
        {
            get
            {
                // The field is filled once, so the London check below runs only on that first
                // read.
                if (this.CachedText35 == null)
                {
                    this.CachedText35 = this.GetElemetRule(UKElement.Town, this.RuleIndex, true);
                    // The town text goes through ReduceLengthTo(10) before the EqualsMini100
                    // comparison with LONDON. A match while RuleIndex is not a London postcode
                    // clears the town.
                    if (!this.RuleIndex.IsLondonPostcode() && "LONDON".EqualsMini100(this.CachedText35.ReduceLengthTo(10)))
                    {
                        // Storing an empty string rather than null keeps the cleared value cached,
                        // so neither the lookup nor the check is repeated.
                        this.CachedText35 = "";
                    }
                }
                return this.CachedText35;
            }
        }
        public string TownNoise
        {
            get
            {
                return this.CachedText36 ?? (this.CachedText36 = this.GetElemetRule(UKElement.TownNoise, this.RuleIndex, true));
            }
        }
        public string Area
        {
            get
            {
                return this.CachedText37 ?? (this.CachedText37 = this.GetElemetRule(UKElement.Area, this.RuleIndex, true));
            }
        }
        public string AreaNoise
        {
            get
            {
                return this.CachedText38 ?? (this.CachedText38 = this.GetElemetRule(UKElement.AreaNoise, this.RuleIndex, true));
            }
        }
        public string County
        {
            get
            {
                return this.CachedText39 ?? (this.CachedText39 = this.GetElemetRule(UKElement.County, this.RuleIndex, true));
            }
        }
        public string CountyNoise
        {
            get
            {
                return this.CachedText40 ?? (this.CachedText40 = this.GetElemetRule(UKElement.CountyNoise, this.RuleIndex, true));
            }
        }
        public string Outcode
        {
            get
            {
                return this.CachedText41 ?? (this.CachedText41 = this.GetElemetRule(UKElement.ZIP_Part1, this.RuleIndex, true));
            }
        }
        public string Incode
        {
            get
            {
                return this.CachedText42 ?? (this.CachedText42 = this.GetElemetRule(UKElement.ZIP_Part2, this.RuleIndex, true));
            }
        }
        public string ZIPNoise
        {
            get
            {
                return this.CachedText43 ?? (this.CachedText43 = this.GetElemetRule(UKElement.ZIPNoise, this.RuleIndex, true));
            }
        }
        public string Province
        {
            get
            {
                return this.CachedText44 ?? (this.CachedText44 = this.GetElemetRule(UKElement.Province, this.RuleIndex, true));
            }
        }
        public string ProvinceNoise
        {
            get
            {
                return this.CachedText45 ?? (this.CachedText45 = this.GetElemetRule(UKElement.ProvinceNoise, this.RuleIndex, true));
            }
        }
        public string Country
        {
            get
            {
                return this.CachedText46 ?? (this.CachedText46 = this.GetElemetRule(UKElement.Country, this.RuleIndex, true));
            }
        }
        public string CountryNoise
        {
            get
            {
                return this.CachedText47 ?? (this.CachedText47 = this.GetElemetRule(UKElement.CountryNoise, this.RuleIndex, true));
            }
        }
        public string Extras
        {
            get
            {
                return this.CachedText48 ?? (this.CachedText48 = this.GetElemetRule(UKElement.Extras, this.RuleIndex, true));
            }
        }
        public string BottomExtras
        {
            get
            {
                return this.CachedText49 ?? (this.CachedText49 = this.GetElemetRule(UKElement.BottomExtras, this.RuleIndex, true));
            }
        }
        public string Drop
        {
            get
            {
                return this.CachedText50 ?? (this.CachedText50 = this.GetElemetRule(UKElement.Drop, this.RuleIndex, true));
            }
        }
        public string Unknown
        {
            get
            {
                return this.CachedText51 ?? (this.CachedText51 = this.GetElemetRule(UKElement.Unknown, this.RuleIndex, true));
            }
        }
        public string CompleteRule
        {
            // No cache is used here, unlike the properties above, so RI() runs on every read.
            get { return this.RI(); }
        }

        public int GetPremiseElemetRule()
        {
            AddressChunk SBNChunk = this.ChuckNR(BurstEnums.AddressChunk.SubBuildingNR);
            // A chunk becomes null when it is missing or when its text is empty, so the string
            // overload treats an empty chunk as absent.
            string SBN = SBNChunk != null && !string.IsNullOrEmpty(SBNChunk.ToString()) ? SBNChunk.ToString() : null;
            AddressChunk BNChunk = this.ChuckNR(BurstEnums.AddressChunk.BuildingNR);
            string BN = BNChunk != null && !string.IsNullOrEmpty(BNChunk.ToString()) ? BNChunk.ToString() : null;
            AddressChunk BNumChunk = this.ChuckNR(BurstEnums.AddressChunk.BuildingNumRange);
            string BNum = BNumChunk != null && !string.IsNullOrEmpty(BNumChunk.ToString()) ? BNumChunk.ToString() : null;
            // The arguments are passed in the string overload's order of BN, SBN, BNum, not in the
            // order they were fetched.
            return this.GetPremiseElemetRule(BN, SBN, BNum);
        }
        public int GetPremiseElemetRule(AddressChunk BN, AddressChunk SBN, AddressChunk BNum)
        {
            var thisInstance = this;
            // Only a null chunk becomes null here. A chunk whose ToString is empty passes an empty
            // string, which the string overload counts as present, unlike in the parameterless
            // overload.
            return thisInstance.GetPremiseElemetRule(BN != null ? BN.ToString() : null, SBN != null ? SBN.ToString() : null, BNum != null ? BNum.ToString() : null);
        }
        public int GetPremiseElemetRule(string BN, string SBN, string BNum)
        {
            // Presence is tested by null alone. Each check fixes all three values, so the patterns
            // are disjoint and the order of the checks does not change the result.
            if (SBN == null && BN == null && BNum == null)
            {
                return 1;
            }
            // For example, SBN "Flat 2", BN null and BNum "14" matches this case and gives 5.
            if (SBN != null && BN == null && BNum != null)
            {
                return 5;
            }
            if (SBN != null && BN != null && BNum == null)
            {
                return 6;
            }
            if (SBN == null && BN != null && BNum != null)
            {
                return 4;
            }
            if (SBN == null && BN != null && BNum == null)
            {
                return 3;
            }
            if (SBN == null && BN == null && BNum != null)
            {
                return 2;
            }
            // This is reached only when SBN is present alone or when all three values are present.
            return 7;
        }
    }
}
