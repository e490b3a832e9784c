/*
 * Holds process-wide references to an address engine, address and UDPRN indexes, a PostZone index
 * and many in-memory lookup tables, and exposes them through static properties. Load reads option
 * flags from an INI file and builds a SerializerLoader. It hands a LoadWorker over that loader to
 * a new thread, opens the address and UDPRN indexes on the calling thread, and then copies the
 * loader's tables into the fields through ApplySerializers. Errors inside Load are stored in
 * InitException rather than thrown, so callers such as Initialise check that field afterwards.
 * ClearIndexes and CloseDBs drop lookups again, and CompileAddress builds a one-line address
 * string from its parts.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;

using SydaVan.Core.Indexes;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using static SydaVan.Core.Matching.MatchRules;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Indexes.File;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Core.Threading;

namespace SydaVan.Core.PAF.Resources
{
  using UDPRN = SydaVan.Core.PAF.Indexes.File.UDPRN;

  public static class Static
  {
    /// <summary>
    /// Only CloseDBs takes this lock; Load, ApplySerializers and ClearIndexes assign the same
    /// fields without it.
    /// </summary>
    private static object _lock = LockFactory.Create();
    private static IAddress _pafAddress;
    private static UDPRN _udprn;
    private static SydaVan.Core.PostZone.Indexes.SQLLite.PostZone _postZone;
    /// <summary>
    /// These option flags keep their defaults (true, except _showProgressDetail) until Load
    /// overwrites them from the INI file; if the INI block throws first, they keep their earlier
    /// values.
    /// </summary>
    private static bool _cacheMap = true;
    private static bool _primaryOption = true;
    private static bool _secondaryOption = true;
    private static bool _cacheIndexes = true;
    private static bool _showProgressDetail;
    private static bool _checkIndexes = true;
    private static PAFEngine _pafEngine;
    private static LocalityLookup _localityLookup;
    /// <summary>
    /// Filled from SerializerLoader.SortIndexes in ApplySerializers and stays null until that runs.
    /// </summary>
    private static int[] _validPostcodes;
    private static SizeBasedLookup _subBuildingNameLookup;
    private static SizeBasedLookup _buildingNameLookup;
    private static SizeBasedLookup _tfareLookup;
    private static SizeBasedLookup _tfareDescLookup;
    private static MemorySingleIndex<int, lstring> _dependantLocality;
    private static MemorySingleIndex<int, lstring> _postTownLookup;
    private static MemorySingleIndex<long, lstring> _outcodeIdLookup;
    private static MemorySingleIndex<long, lstring> _incodeIdLookup;
    private static OrganisationIDLUP _organisationLookup;
    private static SizeBasedLookup _dpsLookup;
    private static SizeBasedLookup _buildingNumberLookup;
    private static POBoxIDLUP _poBoxLookup;
    private static NumberOfHouseholdsIDLUP _householdsLookup;
    private static MemorySingleIndex<string, long> _outcodeStringLookup;
    private static MemorySingleIndex<string, long> _incodeStringLookup;
    private static MapLUPSSerializer _mapsLookup;
    private static AliasMapsLUPSerializer _aliasLookup;
    /// <summary>
    /// Set by Initialise from Holder286 and left unchanged when that call fails.
    /// </summary>
    public static string InitState;
    /// <summary>
    /// Cleared at the start of each Load and set by Load or Initialise; it is the only error signal
    /// from either method.
    /// </summary>
    public static Exception InitException;
    private static RuleSet _activePositiveRuleSet;
    private static RuleSet _activePositiveNOPCRuleSet;
    private static RuleSet _activePositiveMergedRuleSet;
    private static bool _newMatchMethod;
    private static string _positiveRuleSet;
    private static string _positiveRuleSetNOPC;
    private static bool _usePositiveRuleSet;

    /// <summary>
    /// LoadPAFFile also assigns this field. Load passes its current value to Holder354 and
    /// VerifyVersions reads it, so those calls see whatever was set here last.
    /// </summary>
    public static PAFEngine PAFEngine
    {
      get
      {
        return Static._pafEngine;
      }
      set
      {
        Static._pafEngine = value;
      }
    }
    
    /// <summary>
    /// Null until a Load gets past opening and checking the address index. Each later Load replaces
    /// it.
    /// </summary>
    public static IAddress PAFAddress
    {
      get
      {
        return Static._pafAddress;
      }
    }
    
    /// <summary>
    /// Stays at its previous value (null on the first load) when the UDPRN file is absent, because
    /// Load swallows FileBaseNotPresentException.
    /// </summary>
    public static UDPRN UDPRN
    {
      get
      {
        return Static._udprn;
      }
    }
    
    /// <summary>
    /// Null in lite mode, when opening it throws, or after ClearIndexes.
    /// </summary>
    public static SydaVan.Core.PostZone.Indexes.SQLLite.PostZone PostZone
    {
      get
      {
        return Static._postZone;
      }
    }
    
    public static MemorySingleIndex<int, lstring> PostTownIDLUP
    {
      get
      {
        return Static._postTownLookup;
      }
    }
    
    public static MemorySingleIndex<int, lstring> DependantLocality
    {
      get
      {
        return Static._dependantLocality;
      }
    }
    
    public static MemorySingleIndex<long, lstring> OutcodeIDLUP
    {
      get
      {
        return Static._outcodeIdLookup;
      }
    }
    
    public static MemorySingleIndex<long, lstring> IncodeIDLUP
    {
      get
      {
        return Static._incodeIdLookup;
      }
    }
    
    public static int[] ValidPCLUP
    {
      get
      {
        return Static._validPostcodes;
      }
    }
    
    public static MemorySingleIndex<string, long> OutcodeStringLUP
    {
      get
      {
        return Static._outcodeStringLookup;
      }
    }
    
    public static MemorySingleIndex<string, long> IncodeStringLUP
    {
      get
      {
        return Static._incodeStringLookup;
      }
    }
    
    public static POBoxIDLUP POBoxNumberIDLUP
    {
      get
      {
        return Static._poBoxLookup;
      }
    }
    
    public static NumberOfHouseholdsIDLUP NumberOfHouseholdsIDLUP
    {
      get
      {
        return Static._householdsLookup;
      }
    }
    
    public static LocalityLookup LocalityLUP
    {
      get
      {
        return Static._localityLookup;
      }
    }
    
    public static SizeBasedLookup BuildingNameIDLUP
    {
      get
      {
        return Static._buildingNameLookup;
      }
    }
    
    public static SizeBasedLookup SubBuildingNameIDLUP
    {
      get
      {
        return Static._subBuildingNameLookup;
      }
    }
    
    public static OrganisationIDLUP OrganisationLUP
    {
      get
      {
        return Static._organisationLookup;
      }
    }
    
    public static SizeBasedLookup DPSLUP
    {
      get
      {
        return Static._dpsLookup;
      }
    }
    
    public static SizeBasedLookup BNumLUPS
    {
      get
      {
        return Static._buildingNumberLookup;
      }
    }
    
    public static SizeBasedLookup TfareDescIDLUP
    {
      get
      {
        return Static._tfareDescLookup;
      }
    }
    
    public static SizeBasedLookup TfareIDLUP
    {
      get
      {
        return Static._tfareLookup;
      }
    }
    
    public static MapLUPSSerializer MapsLUP
    {
      get
      {
        return Static._mapsLookup;
      }
    }
    
    /// <summary>
    /// Assigned only when DB.IsLoaded is true at the time ApplySerializers runs; otherwise it keeps
    /// its earlier value.
    /// </summary>
    public static AliasMapsLUPSerializer Alias
    {
      get
      {
        return Static._aliasLookup;
      }
    }
    
    /// <summary>
    /// The rule-set properties below are plain storage; nothing in this class validates or reads
    /// them.
    /// </summary>
    public static RuleSet ActivePositiveRuleSet
    {
      get
      {
        return Static._activePositiveRuleSet;
      }
      set
      {
        Static._activePositiveRuleSet = value;
      }
    }

    public static RuleSet ActivePositiveNOPCRuleSet
    {
      get
      {
        return Static._activePositiveNOPCRuleSet;
      }
      set
      {
        Static._activePositiveNOPCRuleSet = value;
      }
    }

    public static RuleSet ActivePositiveMergedRuleSet
    {
      get
      {
        return Static._activePositiveMergedRuleSet;
      }
      set
      {
        Static._activePositiveMergedRuleSet = value;
      }
    }

    public static bool NewMatchMethod
    {
      get
      {
        return Static._newMatchMethod;
      }
      set
      {
        Static._newMatchMethod = value;
      }
    }

    public static string PositiveRuleSet
    {
      get
      {
        return Static._positiveRuleSet;
      }
      set
      {
        Static._positiveRuleSet = value;
      }
    }

    public static string PositiveRuleSetNOPC
    {
      get
      {
        return Static._positiveRuleSetNOPC;
      }
      set
      {
        Static._positiveRuleSetNOPC = value;
      }
    }

    public static bool UsePostiveRuleSet
    {
      get
      {
        return Static._usePositiveRuleSet;
      }
      set
      {
        Static._usePositiveRuleSet = value;
      }
    }

    /// <summary>
    /// Does nothing when no splash is registered, so it is safe to call during a headless load.
    /// </summary>
    private static void UpdateSplash(string message)
    {
      if (SmallStatic.Splash != null)
      {
        Holder335.Invoke(SmallStatic.Splash, message);
      }
    }
    
    /// <summary>
    /// The index gets a single column and has Init called before it is returned, so callers receive
    /// a ready index. T1 must be a value type.
    /// </summary>
    private static MemorySingleIndex<T0, T1> CreateIndex<T0, T1>(string name, string path, ThreadPoolWait wait, string keyName, string valueName, string column) where T1 : struct 
    {
      MemorySingleIndex<T0, T1> memorySingleIndex = new MemorySingleIndex<T0, T1>(name, path, keyName, valueName, new string[]
      {
          column
      });
      memorySingleIndex.Init();
      return memorySingleIndex;
    }
    
    /// <summary>
    /// Reuses the current DB.IsLite, so repeated Init calls keep the same lite or full mode.
    /// </summary>
    public static void Init()
    {
      Static.Load(DB.IsLite);
    }
    
    /// <summary>
    /// Returns at once when Holder332 reports true. Initialise and ClearIndexes test the same call
    /// with the opposite sense.
    /// </summary>
    private static void Load(bool lite)
    {
      if (Holder332.Invoke())
      {
        return;
      }
      try
      {
        // Reset so that a failure from an earlier load does not outlive a successful one.
        Static.InitException = null;
        LoadWorker worker = new LoadWorker();
        DB.IsInitialised = true;
        DB.IsLite = lite;
        string caption = StringTable.Lookup(24130);
        try
        {
          // The INI file must exist and be at least 10 bytes long. A 9-byte file fails the check
          // and is reported through the wrapping catch below.
          string iniPath = SingletonHolder503.Invoke(SingletonHolder542.Invoke(SingletonHolder541.Invoke()), StringTable.Lookup(24067));
          if (!FeatureGate.Exists(iniPath) || FileLengthReader.GetLength(PathEncoder.Create(iniPath)) < 10L)
          {
            throw ExceptionFactory3.Create(StringTable.Lookup(24534));
          }
          SydaVan.Core.File.IniParser iniParser = SingletonHolder543.Invoke(iniPath);
          // Each flag is true only when the normalised INI value equals the text of entry 20734; a
          // missing or different value gives false.
          Static._cacheMap = StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(20670))), StringTable.Lookup(20734));
          Static._primaryOption = StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(24504))), StringTable.Lookup(20734));
          Static._secondaryOption = StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(20731))), StringTable.Lookup(20734));
          Static._cacheIndexes = StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(20576))), StringTable.Lookup(20734));
          Static._showProgressDetail = StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(20629))), StringTable.Lookup(20734));
          // This flag works the other way round: index checking stays on unless the value equals
          // the text of entry 20570.
          Static._checkIndexes = !StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(24473), StringTable.Lookup(20558))), StringTable.Lookup(20570));
          Holder338.Invoke(StringComparer2.AreEqual(StringNormalizer.Normalize(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(20641), StringTable.Lookup(20655))), StringTable.Lookup(20734)));
          Holder339.Invoke(true);
          // Lite and full modes read different INI keys for the same two settings.
          if (lite)
          {
            Holder340.Invoke(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(20641), StringTable.Lookup(20932)));
            Holder341.Invoke(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(20641), StringTable.Lookup(20499)));
          }
          else
          {
            Holder340.Invoke(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(20641), StringTable.Lookup(20966)));
            Holder341.Invoke(SingletonHolder544.Invoke(iniParser, StringTable.Lookup(20641), StringTable.Lookup(20989)));
          }
          // Stops the load when Holder342 returns nothing while SingletonHolder275 reports true.
          if (SingletonHolder275.Invoke() && StringChecks.IsNullOrEmpty(Holder342.Invoke()))
          {
            throw ExceptionFactory3.Create(StringTable.Lookup(20856));
          }
        }
        catch (Exception ee)
        {
          // Every configuration error, including the explicit throws above, is wrapped with
          // message 20780 and then stored in InitException by the outer catch.
          throw ExceptionWrapper.WrapException(StringTable.Lookup(20780), ee);
        }
        string basePath = Holder058.Invoke();
        Holder343.Invoke(caption);
        Holder344.Invoke(StringTable.Lookup(21056));
        // Source must be set before the thread starts, because LoadWorker.Execute reads it on that
        // thread and ApplySerializers reads it afterwards.
        worker.Source = Holder345.Invoke(Holder058.Invoke(), DB.IsLite, DB.IsLoaded, basePath);
        Thread thread = ThreadStarter.Invoke(new ThreadStart(worker.Execute));
        ThreadJoiner.Invoke(thread);
        Holder344.Invoke(StringTable.Lookup(21155));
        Holder346.Invoke(Static._showProgressDetail, lite);
        Holder344.Invoke(StringTable.Lookup(21187));
        // The previous address index, if any, is passed to Holder347 before a new one is opened.
        if (Static._pafAddress != null)
        {
          Holder347.Invoke(Static._pafAddress);
        }
        // Passes the _cacheIndexes and _cacheMap flags read from the INI file.
        Address2 address = Holder348.Invoke(65536, DB.IsLite, SingletonHolder503.Invoke(Holder058.Invoke(), StringTable.Lookup(21103)), Static._cacheIndexes, false, Static._cacheMap);
        if (Static._checkIndexes)
        {
          Holder349.Invoke(address);
        }
        // Assigned only after the optional check returns; if the check throws, the field keeps the
        // earlier reference.
        Static._pafAddress = address;
        try
        {
          // Only a missing UDPRN file is tolerated here. Any other exception reaches the outer
          // catch and ends the load.
          Static._udprn = Holder350.Invoke(SingletonHolder503.Invoke(Holder058.Invoke(), StringTable.Lookup(21107)), Static._cacheIndexes, false);
          if (Static._checkIndexes)
          {
            Holder349.Invoke(Static._udprn);
          }
        }
        catch (SydaVan.Core.Indexes.File.FileBase.FileBaseNotPresentException)
        {
        }
        Holder351.Invoke(thread);
        // Must follow Holder351(thread): it copies tables out of the loader that the worker thread
        // was given.
        Static.ApplySerializers(worker.Source);
        try
        {
          // Uses the outcode and incode string lookups, so it has to run after ApplySerializers
          // has set them.
          if (!lite)
          {
            Static._postZone = Holder353.Invoke(SingletonHolder503.Invoke(Holder058.Invoke(), StringTable.Lookup(21010)), caption, Static._outcodeStringLookup, Static._incodeStringLookup);
          }
        }
        catch (Exception)
        {
          // Any failure leaves PostZone null instead of failing the whole load.
          Static._postZone = null;
        }
        Holder354.Invoke(Static._pafEngine, false, null, null, null, null, null);
        Holder355.Invoke();
        if (SingletonHolder275.Invoke())
        {
          Holder356.Invoke();
        }
        DB.IsInitialised = true;
      }
      catch (Exception exception)
      {
        // Fields assigned before the failure keep their new values, so a failed load can leave
        // some lookups set and others not.
        Static.InitException = exception;
      }
    }
    
    /// <summary>
    /// Looks up two rule sets of type Match from MatchRules, one named by Holder342 and one by
    /// Holder358, and passes each to its own setter.
    /// </summary>
    public static void SetMatchMethod()
    {
      Holder357.Invoke(SingletonHolder024.Invoke(SydaVan.Core.Matching.Resources.MatchRules, Holder342.Invoke(), RuleSetType.Match));
      Holder359.Invoke(SingletonHolder024.Invoke(SydaVan.Core.Matching.Resources.MatchRules, Holder358.Invoke(), RuleSetType.Match));
      Holder361.Invoke(Holder360.Invoke(StringTable.Lookup(21340), SingletonHolder282.Invoke(), SingletonHolder283.Invoke()));
    }
    
    /// <summary>
    /// Compares the engine's edition and count with the address index and, when a UDPRN index
    /// exists, with that index too. The &amp;= makes every comparison run before any error is
    /// raised.
    /// </summary>
    private static void VerifyVersions()
    {
      InfoRecord engineRecord = Holder364.Invoke(Holder363.Invoke(Holder362.Invoke(Static._pafEngine), StringTable.Lookup(21354)), Holder363.Invoke(Holder362.Invoke(Static._pafEngine), StringTable.Lookup(21374)));
      // The cast throws InvalidCastException if PAFAddress holds any IAddress other than Address2.
      InfoRecord addressRecord = new InfoRecord(StringTable.Lookup(21354), Holder365.Invoke((Address2)Static._pafAddress), Holder366.Invoke((Address2)Static._pafAddress));
      bool matches = true;
      matches &= Holder367.Invoke(engineRecord, addressRecord);
      // Placeholder with a count of 0, used in the error message when no UDPRN index is loaded.
      InfoRecord udprnRecord = new InfoRecord(StringTable.Lookup(21263), StringTable.Lookup(21269), 0L);
      if (Static._udprn != null)
      {
        udprnRecord = new InfoRecord(StringTable.Lookup(21354), Holder365.Invoke(Static._udprn), Holder366.Invoke(Static._udprn));
        matches &= Holder367.Invoke(Holder363.Invoke(Holder362.Invoke(Static._pafEngine), StringTable.Lookup(21354)), udprnRecord);
      }
      if (!matches)
      {
        // The message lists six values: edition and count for the engine, the address index and
        // the UDPRN record.
        throw Holder368.Invoke(FormatMessageBuilder.Format(StringTable.Lookup(21273), new object[]
        {
          engineRecord.Edition,
          engineRecord.Count,
          addressRecord.Edition,
          addressRecord.Count,
          udprnRecord.Edition,
          udprnRecord.Count
        }), Holder058.Invoke());
      }
    }
    
    /// <summary>
    /// The default is false, so Reload() with no argument loads in full mode whatever DB.IsLite
    /// held, unlike Init.
    /// </summary>
    public static void Reload(bool lite = false)
    {
      Static.Load(lite);
    }
    
    public static void LoadPAFFile(bool loadToMemory, bool lite)
    {
      string basePath = Holder058.Invoke();
      string path = SingletonHolder503.Invoke(basePath, StringTable.Lookup(21736));
      string httpAddress = null;
      // No HTTP address and default Settings are passed, so the file is read from the local path
      // built from Holder058.
      PAFLoader pafLoader = Holder369.Invoke(path, httpAddress, default(Settings), DB.Obfuscated, DB.IsLite);
      Holder370.Invoke(pafLoader);
      Static._pafEngine = pafLoader.m_PAF;
      // The non-short-circuit | evaluates the settings test even when loadToMemory is true. The
      // data is loaded into memory if either is true.
      bool inMemory = (DB.CurrentSettings != null && Holder371.Invoke(DB.CurrentSettings)) | loadToMemory;
      if (inMemory)
      {
        Holder372.Invoke(Static._pafEngine, null, null);
      }
      else
      {
        // Outside memory mode, one key is always written, and two more are written only in full
        // mode.
        Holder373.Invoke(StringTable.Lookup(21753), ValueConverter.Convert(SingletonHolder259.Invoke()));
        if (!lite)
        {
          Holder373.Invoke(StringTable.Lookup(21665), ValueConverter.Convert(SingletonHolder259.Invoke()));
          Holder373.Invoke(StringTable.Lookup(21693), ValueConverter.Convert(SingletonHolder259.Invoke()));
        }
      }
    }

    /// <summary>
    /// Maps each member of the loader's serializers onto a static field. The size-named lookups go
    /// to fields by position, for example LargeLookup to building names and ExtraLargeLookup to
    /// thoroughfares.
    /// </summary>
    private static void ApplySerializers(SerializerLoader loader)
    {
      MemLUPSSerializer memLUPSSerializer = loader.MemSerializer;
      MapLUPSSerializer mapSerializer = loader.MapSerializer;
      AliasMapsLUPSerializer aliasSerializer = loader.AliasSerializer;
      Static._buildingNameLookup = memLUPSSerializer.LargeLookup;
      // Called only for the building name lookup, with the argument 1.
      Holder374.Invoke(Static._buildingNameLookup, 1);
      Static._subBuildingNameLookup = memLUPSSerializer.MediumLookup;
      Static._postTownLookup = memLUPSSerializer.SecondIntIndex;
      Static._dependantLocality = memLUPSSerializer.FirstIntIndex;
      Static._tfareLookup = memLUPSSerializer.ExtraLargeLookup;
      Static._tfareDescLookup = memLUPSSerializer.SmallLookup;
      Static._outcodeIdLookup = memLUPSSerializer.FirstLongIndex;
      Static._incodeIdLookup = memLUPSSerializer.SecondLongIndex;
      Static._validPostcodes = loader.SortIndexes;
      Static._organisationLookup = memLUPSSerializer.OrganisationLookup;
      Static._dpsLookup = memLUPSSerializer.TinyLookup;
      Static._poBoxLookup = memLUPSSerializer.POBoxLookup;
      Static._buildingNumberLookup = memLUPSSerializer.ShortLookup;
      Static._householdsLookup = memLUPSSerializer.HouseholdCountLookup;
      Static._outcodeStringLookup = memLUPSSerializer.FirstStringIndex;
      Static._incodeStringLookup = memLUPSSerializer.SecondStringIndex;
      Static._localityLookup = memLUPSSerializer.Localities;
      Static._mapsLookup = mapSerializer;
      if (DB.IsLoaded)
      {
        Static._aliasLookup = aliasSerializer;
      }
    }

    /// <summary>
    /// Does nothing unless Holder332 reports true. It leaves _pafAddress, _udprn, _validPostcodes
    /// and _pafEngine untouched and resets DB.IsInitialised, which Load sets to true.
    /// </summary>
    internal static void ClearIndexes()
    {
      if (!Holder332.Invoke())
      {
        return;
      }
      Static._buildingNameLookup = null;
      Static._subBuildingNameLookup = null;
      Static._postTownLookup = null;
      Static._dependantLocality = null;
      Static._tfareLookup = null;
      Static._tfareDescLookup = null;
      Static._outcodeIdLookup = null;
      Static._incodeIdLookup = null;
      Static._organisationLookup = null;
      Static._dpsLookup = null;
      Static._poBoxLookup = null;
      Static._buildingNumberLookup = null;
      Static._householdsLookup = null;
      Static._outcodeStringLookup = null;
      Static._incodeStringLookup = null;
      Static._localityLookup = null;
      Static._postZone = null;
      Static._mapsLookup = null;
      // Mirrors ApplySerializers, which sets the alias lookup only under the same condition.
      if (DB.IsLoaded)
      {
        Static._aliasLookup = null;
      }
      DB.IsInitialised = false;
    }

    /// <summary>
    /// Loads only when Holder332 reports false. Because InitException persists, a failure from an
    /// earlier load also stops this method even when no new load runs.
    /// </summary>
    public static void Initialise()
    {
      if (!Holder332.Invoke())
      {
        Static.Load(DB.IsLite);
      }
      if (Static.InitException != null)
      {
        return;
      }
      try
      {
        // Reads entry 1 from the Holder285 source and stores Holder286's result as InitState.
        string state = Holder286.Invoke(Holder285.Invoke().Get(new long[] { 1L }));
        Static.InitState = state;
      }
      catch (Exception exception)
      {
        Static.InitException = exception;
      }
    }

    /// <summary>
    /// Only the building name lookup and the organisation lookup are released here; every other
    /// lookup stays set.
    /// </summary>
    public static void CloseDBs()
    {
      lock (Static._lock)
      {
        Holder375.Invoke(Static._buildingNameLookup);
        // The null-conditional passes null to Holder375 when the organisation lookup was never
        // loaded or was already closed.
        Holder375.Invoke(Static._organisationLookup?.SizeIndex);
        Static._buildingNameLookup = null;
        Static._organisationLookup = null;
      }
    }

    /// <summary>
    /// The three IsEmpty overloads treat null and a count of zero alike.
    /// </summary>
    public static bool IsEmpty(LDictionary<int, FullAddress> value)
    {
      return value == null || SingletonHolder379.Invoke(value) == 0;
    }

    public static bool IsEmpty(List<FullAddress> value)
    {
      return value == null || SingletonHolder255.Invoke(value) == 0;
    }

    public static bool IsEmpty(IStructuredSet value)
    {
      return value == null || KeySetCounter.Count(value) == 0;
    }

    /// <summary>
    /// Builds the address in a fixed order: organisation, building part, dependent thoroughfare,
    /// thoroughfare, post town, then outcode and incode. It then rewrites separator text and trims
    /// the ends. Example with number "12", thoroughfare "High" and "Street", town "Town", outcode
    /// "AB1", incode "2CD" and the rest empty: before the rewrites the builder holds "12 High
    /// Street,Town,AB1 2CD".
    /// </summary>
    public static string CompileAddress(string organisationName, string BuildingNumber, string BuildingName, string SubBuildingName, string TFareName, string TFareDesc, string DependantTFareName, string DependantTFareDesc, string PostTown, string Outcode, string Incode)
    {
      StringBuilder builder = StringBuilderFactory2.Create(200);
      if (!StringChecks.IsNullOrEmpty(organisationName))
      {
        StringBuilderAppender.Append(builder, MessageFormatter2.FormatMessage(organisationName, StringTable.Lookup(21549)));
      }
      // A building number stands alone only when there is no sub-building name and no building
      // name; otherwise the else branch writes all three.
      if (!StringChecks.IsNullOrEmpty(BuildingNumber) && StringChecks.IsNullOrEmpty(SubBuildingName) && StringChecks.IsNullOrEmpty(BuildingName))
      {
        StringBuilderAppender.Append(builder, BuildingNumber);
        CharAppender.Append(builder, ' ');
      }
      else
      {
        StringBuilderAppender.Append(builder, SubBuildingName);
        // The null test comes first, so StringLength never sees null. A null or one-letter name
        // like "A" gets the entry 21551 separator, and a four-letter name like "Flat" gets entry
        // 21957.
        if (SubBuildingName == null || StringLength.Get(SubBuildingName) < 4)
        {
          StringBuilderAppender.Append(builder, StringTable.Lookup(21551));
        }
        else
        {
          StringBuilderAppender.Append(builder, StringTable.Lookup(21957));
        }
        if (!StringChecks.IsNullOrEmpty(BuildingNumber))
        {
          StringBuilderAppender.Append(builder, BuildingNumber);
          CharAppender.Append(builder, ' ');
        }
        StringBuilderAppender.Append(builder, BuildingName);
        // A building name is followed by a comma, and an empty one by a space.
        if (StringChecks.IsNullOrEmpty(BuildingName))
        {
          CharAppender.Append(builder, ' ');
        }
        else
        {
          CharAppender.Append(builder, ',');
        }
      }
      // The dependent thoroughfare block is written when either part is present, so one empty part
      // still leaves its space and comma.
      if (!StringChecks.IsNullOrEmpty(DependantTFareName) || !StringChecks.IsNullOrEmpty(DependantTFareDesc))
      {
        StringBuilderAppender.Append(builder, DependantTFareName);
        CharAppender.Append(builder, ' ');
        StringBuilderAppender.Append(builder, DependantTFareDesc);
        CharAppender.Append(builder, ',');
      }
      StringBuilderAppender.Append(builder, TFareName);
      CharAppender.Append(builder, ' ');
      StringBuilderAppender.Append(builder, TFareDesc);
      CharAppender.Append(builder, ',');
      StringBuilderAppender.Append(builder, PostTown);
      CharAppender.Append(builder, ',');
      StringBuilderAppender.Append(builder, Outcode);
      CharAppender.Append(builder, ' ');
      StringBuilderAppender.Append(builder, Incode);
      // Five text replacements run in a fixed order. Entry 21957, appended above as a separator,
      // is among the patterns rewritten to entry 21549. Spaces are then trimmed from both ends,
      // and commas after that.
      string address = WordJoiner.Trim(WordJoiner.Trim(AddressTextNormaliser.Replace(AddressTextNormaliser.Replace(AddressTextNormaliser.Replace(AddressTextNormaliser.Replace(AddressTextNormaliser.Replace(BuilderText.GetText(builder), StringTable.Lookup(21952), StringTable.Lookup(21549)), StringTable.Lookup(21988), StringTable.Lookup(21551)), StringTable.Lookup(21994), StringTable.Lookup(21549)), StringTable.Lookup(22001), StringTable.Lookup(21549)), StringTable.Lookup(21957), StringTable.Lookup(21549)), new char[] { ' ' }), new char[] { ',' });
      return address;
    }

    /// <summary>
    /// Carries the loader to the worker thread. Source must be assigned before Execute runs.
    /// </summary>
    internal sealed class LoadWorker
    {
      public SerializerLoader Source;

      internal void Execute()
      {
        Holder376.Invoke(this.Source);
      }
    }
  }
}
