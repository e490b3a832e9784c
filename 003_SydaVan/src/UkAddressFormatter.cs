/// <summary>
/// Adapts one wrapped IFullAddress record to the UK reformatting interface by exposing each address
/// element as a read-only property. Properties that carry data read from the record on every access
/// through helper calls, so nothing is cached and results follow the record's current state. Many
/// properties return null whatever the record holds, and CompleteRule throws, so this adapter
/// supplies only part of the interface. The three GetPremiseElemetRule overloads turn building,
/// flat and building-number values into an integer rule code, with the string overload holding the
/// mapping of which values are present.
/// </summary>
internal class UkAddressFormatter : SydaVan.Core.Burst.Address.UK_Culture.UK.IUKAddressRefomattable
{
    /// <summary>
    /// Set by the constructor and only read afterwards; the constructor does not check for null.
    /// </summary>
    private SydaVan.Core.PAF.Indexes.IFullAddress fullAddress = (SydaVan.Core.PAF.Indexes.IFullAddress)null;

    public UkAddressFormatter(
      SydaVan.Core.PAF.Indexes.IFullAddress address)
    {
      this.fullAddress = address;
    }

    public bool ConcatIndicator
    {
      get
      {
        // Compares a value taken from the record with a fixed table entry; the boolean result is
        // returned directly.
        bool flag = StringComparer2.rby(qu.rbw(this.fullAddress), StringTable.Lookup(27760));
        return flag;
      }
    }

    public int GetPremiseElemetRule()
    {
      // Each value is passed through the StringChecks test and replaced by null when it returns
      // true; the getter runs twice here, once for the test and once for the result.
      string first = StringChecks.qno(qw.rca(this)) ? (string) null : qw.rca(this);
      string second = StringChecks.qno(qx.rcc(this)) ? (string) null : qx.rcc(this);
      string third = StringChecks.qno(qy.rce(this)) ? (string) null : qy.rce(this);
      // The arguments go in the order second, first, third, so the qx value comes before the qw
      // value.
      int rule = qz.rcg(this, second, first, third);
      return rule;
    }

    public int GetPremiseElemetRule(
      SydaVan.Core.Burst.Address.UK_Culture.UK.AddressChunk building,
      SydaVan.Core.Burst.Address.UK_Culture.UK.AddressChunk flat,
      SydaVan.Core.Burst.Address.UK_Culture.UK.AddressChunk buildingNumber)
    {
      UkAddressFormatter formatter = this;
      // Null chunks become null strings and are not read; other chunks supply their text, passed
      // in the order building, flat, building number.
      string building1 = building != null ? ChunkText.raa(building) : (string) null;
      string flat1 = flat != null ? ChunkText.raa(flat) : (string) null;
      int rule = qz.rcg(formatter, building1, flat1, buildingNumber != null ? ChunkText.raa(buildingNumber) : (string) null);
      return rule;
    }

    public int GetPremiseElemetRule(string building, string flat, string buildingNumber)
    {
      // Only null counts as absent, so an empty string counts as present. Flat absent: building
      // absent gives 1 with no number and 2 with one; building present gives 3 or 4.
      if (flat == null)
      {
        if (building == null)
          return buildingNumber == null ? 1 : 2;
        return buildingNumber == null ? 3 : 4;
      }
      // Flat present and building absent: a number gives 5, no number gives 7.
      if (building == null)
        return buildingNumber != null ? 5 : 7;
      // Flat and building both present: no number gives 6 and a number gives 7, so code 7 covers
      // two different combinations.
      return buildingNumber == null ? 6 : 7;
    }

    /// <summary>
    /// Always null; the record is not read, so this formatter never supplies a job title.
    /// </summary>
    public string JobTitle
    {
      get
      {
        string jobTitle = (string) null;
        return jobTitle;
      }
    }

    public string Department
    {
      get
      {
        string department = ra.rci(this.fullAddress);
        return department;
      }
    }

    public string Company
    {
      get
      {
        string company = rb.rck(this.fullAddress);
        return company;
      }
    }

    public string POBox
    {
      get
      {
        string str = rc.rcm(this.fullAddress);
        return str;
      }
    }

    /// <summary>
    /// Block, Floor, HouseRange and QualifyingHouse all return null regardless of the record.
    /// </summary>
    public string Block
    {
      get
      {
        string block = (string) null;
        return block;
      }
    }

    public string Flat
    {
      get
      {
        string flat = re.rco(this.fullAddress);
        return flat;
      }
    }

    public string Floor
    {
      get
      {
        string floor = (string) null;
        return floor;
      }
    }

    public string BuildingNumber
    {
      get
      {
        string buildingNumber = rf.rcq(this.fullAddress);
        return buildingNumber;
      }
    }

    public string HouseRange
    {
      get
      {
        string houseRange = (string) null;
        return houseRange;
      }
    }

    public string QualifyingHouse
    {
      get
      {
        string qualifyingHouse = (string) null;
        return qualifyingHouse;
      }
    }

    public string Building
    {
      get
      {
        string building = rg.rcs(this.fullAddress);
        return building;
      }
    }

    public string ThroughfareWhole
    {
      get
      {
        // Joins the two record values with a separator from the string table, then passes the
        // joined text through FieldValueReader before returning it.
        string throughfareWhole = FieldValueReader.qqa(StringJoiner.qzq(StringTable.Lookup(27666), new string[]
        {
          rh.rcu(this.fullAddress),
          ri.rcw(this.fullAddress)
        }));
        return throughfareWhole;
      }
    }

    public string DependantThroughfareWhole
    {
      get
      {
        // Built the same way as ThroughfareWhole, but from the two dependant values and with a
        // different table separator.
        string dependThroughfareWhole = FieldValueReader.qqa(StringJoiner.qzq(StringTable.Lookup(28132), new string[]
        {
          rj.rcy(this.fullAddress),
          rk.rda(this.fullAddress)
        }));
        return dependThroughfareWhole;
      }
    }

    /// <summary>
    /// The estate and noise properties below return null and never read the record.
    /// </summary>
    public string EstateWhole
    {
      get
      {
        string estateWhole = (string) null;
        return estateWhole;
      }
    }

    public string IndEstateWhole
    {
      get
      {
        string indEstateWhole = (string) null;
        return indEstateWhole;
      }
    }

    public string DoubleDependantLocality
    {
      get
      {
        string dependantLocality = rl.rdc(this.fullAddress);
        return dependantLocality;
      }
    }

    public string DDLocalityNoise
    {
      get
      {
        string ddLocalityNoise = (string) null;
        return ddLocalityNoise;
      }
    }

    public string DependantLocality
    {
      get
      {
        string dependantLocality = rm.rde(this.fullAddress);
        return dependantLocality;
      }
    }

    public string DLocalityNoise
    {
      get
      {
        string dLocalityNoise = (string) null;
        return dLocalityNoise;
      }
    }

    public string PostTown
    {
      get
      {
        string postTown = rn.rdg(this.fullAddress);
        return postTown;
      }
    }

    public string TownNoise
    {
      get
      {
        string townNoise = (string) null;
        return townNoise;
      }
    }

    public string Area
    {
      get
      {
        string area = (string) null;
        return area;
      }
    }

    public string AreaNoise
    {
      get
      {
        string areaNoise = (string) null;
        return areaNoise;
      }
    }

    public string County
    {
      get
      {
        string county = (string) null;
        return county;
      }
    }

    public string CountyNoise
    {
      get
      {
        string countyNoise = (string) null;
        return countyNoise;
      }
    }

    /// <summary>
    /// Outcode and Incode are read separately from the record and are not combined here.
    /// </summary>
    public string Outcode
    {
      get
      {
        string outcode = ro.rdi(this.fullAddress);
        return outcode;
      }
    }

    public string Incode
    {
      get
      {
        string incode = rp.rdk(this.fullAddress);
        return incode;
      }
    }

    public string ZIPNoise
    {
      get
      {
        string zipNoise = (string) null;
        return zipNoise;
      }
    }

    /// <summary>
    /// Province, Country and their noise values are always null.
    /// </summary>
    public string Province
    {
      get
      {
        string province = (string) null;
        return province;
      }
    }

    public string ProvinceNoise
    {
      get
      {
        string provinceNoise = (string) null;
        return provinceNoise;
      }
    }

    public string Country
    {
      get
      {
        string country = (string) null;
        return country;
      }
    }

    public string CountryNoise
    {
      get
      {
        string countryNoise = (string) null;
        return countryNoise;
      }
    }

    /// <summary>
    /// Extras, Drop and Unknown also return null unconditionally.
    /// </summary>
    public string Extras
    {
      get
      {
        string extras = (string) null;
        return extras;
      }
    }

    public string Drop
    {
      get
      {
        string drop = (string) null;
        return drop;
      }
    }

    public string Unknown
    {
      get
      {
        string unknown = (string) null;
        return unknown;
      }
    }

    public string CompleteRule
    {
      get
      {
        // Any read of this property raises the exception built by the factory, so callers must not
        // depend on CompleteRule from this formatter.
        throw NotSupportedExceptionFactory.rdm();
      }
    }
}
