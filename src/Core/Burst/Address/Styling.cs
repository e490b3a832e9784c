/*
 * Holds the options for styling addresses and can be serialized to XML under the namespace
 * "SydaVan.Address". Construction passes the setDefaults flag to the base styling and then applies
 * this class's own defaults. Two shared static instances give ready-made uppercase and
 * natural-case stylings, and Clone gives an independent copy.
 */
namespace SydaVan.Core.Burst.Address
{
  using System;
  using System.Xml.Serialization;

  [Serializable()]
  [XmlRoot(Namespace = "SydaVan.Address")]
  public class Styling : SydaVan.Core.Burst.Base.Styling, System.ICloneable
  {
    private bool m_OfficialStyling;
    public bool OfficialStyling
    {
      get
      {
        return this.m_OfficialStyling;
      }
      set
      {
        this.m_OfficialStyling = value;
      }
    }
    private bool m_RemoveProvinceNoise;
    public bool RemoveProvinceNoise
    {
      get
      {
        return this.m_RemoveProvinceNoise;
      }
      set
      {
        this.m_RemoveProvinceNoise = value;
      }
    }
    private bool m_UppercasePostalTowns;
    public bool UppercasePostalTowns
    {
      get
      {
        return this.m_UppercasePostalTowns;
      }
      set
      {
        this.m_UppercasePostalTowns = value;
      }
    }
    private bool m_RemoveMailingCountry;
    public bool RemoveMailingCountry
    {
      get
      {
        return this.m_RemoveMailingCountry;
      }
      set
      {
        this.m_RemoveMailingCountry = value;
      }
    }
    private bool m_SpiltLines;
    public bool SplitLines
    {
      get
      {
        return this.m_SpiltLines;
      }
      set
      {
        this.m_SpiltLines = value;
      }
    }
    private bool m_JoinLines;
    public bool JoinLines
    {
      get
      {
        return this.m_JoinLines;
      }
      set
      {
        this.m_JoinLines = value;
      }
    }
    /// <summary>
    /// Chains with true, so both the base defaults and SetDefaults are applied.
    /// </summary>
    public Styling() : this(true)
    {
    }

    [System.Diagnostics.DebuggerNonUserCode()]
    public Styling(bool setDefaults) :
              base(setDefaults)
    {
      // With false, the flags set by SetDefaults stay false, but UseDictionaryCasing is still true
      // because of its initializer.
      if (setDefaults)
      {
        this.SetDefaults();
      }
    }
    [System.Diagnostics.DebuggerNonUserCode()]
    public void SetDefaults()
    {
      {
        // JoinLines and the auto-properties are not touched, so calling this later on an existing
        // instance leaves them as they were.
        this.OfficialStyling = true;
        this.RemoveProvinceNoise = true;
        this.UppercasePostalTowns = false;
        this.RemoveMailingCountry = true;
        this.SplitLines = true;
        return;
      }
    }
    public bool SuppressVersions { get; set; }
    public bool SuppressCountry { get; set; }
    /// <summary>
    /// The initializer runs before any constructor body, so this is true for both constructor
    /// paths.
    /// </summary>
    public bool UseDictionaryCasing { get; set; } = true;
    public bool NoSplitCJKCounty { get; set; }
    public bool NoCC { get; set; }
    public bool WelshLanguage { get; set; }
    public bool CJK { get; set; }
    public bool IsWelshLanguage() => WelshLanguage;
    public bool IsCJK() => CJK;

    /// <summary>
    /// The upper- and lower-case stylings the formatter tells apart.
    /// </summary>
    public static readonly Styling Uppercase = new Styling { Casing = CasingType.CleansedUpper };
    /// <summary>
    /// Each instance runs the default constructor and gets every default, then the object
    /// initializer changes only Casing.
    /// </summary>
    public static readonly Styling Lowercase = new Styling { Casing = CasingType.CleansedNatural };

    public object Clone()
    {
      // MemberwiseClone makes a shallow copy, so any reference-typed fields end up shared with the
      // original.
      return (Styling)this.MemberwiseClone();
    }
  }

}
