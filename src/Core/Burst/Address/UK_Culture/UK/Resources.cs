/*
 * Loads the UK address-parsing resources from a SQLite database into static fields and exposes
 * them through read-only properties. SetupResources has to run before any of those properties are
 * read; until then they return null. It opens the connection, reads one descriptive row through
 * LoadBasicResources, and then builds each dictionary and list from the same open connection. The
 * connection is disposed before the postcode character sets are built from the string table.
 * GetStyledFromResource is an extension that swaps a string for the value a given dictionary holds
 * for it.
 */
using SydaVan.Core;
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
  public static class Resources
  {
    #region Resource Sets
    /// <summary>
    /// Each dictionary field below is assigned exactly once, inside SetupResources, and stays null
    /// until that method reaches its assignment.
    /// </summary>
    private static ResourceDictionary _UKAreaDictionary;
    private static ResourceDictionary _UKBlockDictionary;
    private static ResourceDictionary _UKBuildingDictionary;
    private static ResourceDictionary _UKCompanyDictionary;
    private static ResourceDictionary _UKCompanyKnownDictionary;
    private static ResourceDictionary _UKCareOf;
    private static ResourceDictionary _UKCompassDictionary;
    private static ResourceDictionary _UKCountyDictionary;
    private static ResourceDictionary _UKDepartmentDictionary;
    private static ResourceDictionary _UKDirectionalDictionary;
    private static ResourceDictionary _UKEstateDictionary;
    private static ResourceDictionary _UKFlatDictionary;
    private static ResourceDictionary _UKRoomDictionary;
    private static ResourceDictionary _UKFloorDictionary;
    private static ResourceDictionary _UKHouseNumberDictionary;
    private static ResourceDictionary _UKIndustrialDictionary;
    private static ResourceDictionary _UKAndDictionary;
    private static ResourceDictionary _UKInstitutionalDictionary;
    private static ResourceDictionary _UKJobTitleDictionary;
    private static ResourceDictionary _UKJoinLinesDictionary;
    private static ResourceDictionary _UKLettingsDictionary;
    private static ResourceDictionary _UKPOBoxDictionary;
    private static ResourceDictionary _UKProvinceDictionary;
    private static ResourceDictionary _UKShireEndingsDictionary;
    private static ResourceDictionary _UKSplitLinesDictionary;
    private static ResourceDictionary _UKTFareJoinDictionary;
    private static ResourceDictionary _UKTFareKnownDictionary;
    private static ResourceDictionary _UKTFareLeftDictionary;
    private static ResourceDictionary _UKTFareRightDictionary;
    private static ResourceDictionary _UKTokenClashDictionary;
    private static ResourceDictionary _UKTownEndingJoinDictionary;
    private static ResourceDictionary _UKCompanyEndingJoinDictionary;
    private static ResourceDictionary _UKTraceElementDictionary;
    private static ResourceDictionary _UKZIPExceptionDictionary;
    private static ResourceDictionary _UKZIPFormatsDictionary;
    private static ResourceDictionary _UKBFPOFormatsDictionary;
    private static ResourceDictionary _UKZIPTokensDictionary;
    private static ResourceDictionary _UKTownDictionary;
    private static ResourceDictionary _UKLevel1;
    private static ResourceDictionary _UKRule;
    private static ResourceDictionary _UKNumericFormats;
    private static ResourceDictionary _UKNumericFormatsAddressEnd;
    private static ResourceDictionary _UKC4;
    private static ResourceDictionary _UKTownFinder;
    private static ResourceDictionary _UKOrgAliasDictionary;
    private static ResourceDictionary _UKBuildingAliasDictionary;
    #endregion
    /// <summary>
    /// These five strings are filled only by LoadBasicResources, from the single row it reads, and
    /// keep their previous value (null on first use) if that read throws.
    /// </summary>
    private static string _Desc;
    private static string _BuildDate;
    private static string _Notice;
    private static string _ExtraInfo;
    private static string _VersionNumber;
    /// <summary>
    /// Unlike the resource fields, this set is filled by a static initializer, so it can be used
    /// without calling SetupResources; HashSet gives constant-time Contains checks against a word
    /// type.
    /// </summary>
    public static HashSet<UKWordTypes> NumericTypes = new HashSet<UKWordTypes>(new UKWordTypes[]
    {
      UKWordTypes.LeadingNumber,
      UKWordTypes.TrailingNumber,
      UKWordTypes.HasNumbers,
      UKWordTypes.SingleAlpha,
      UKWordTypes.TwoAlpha,
      UKWordTypes.NumberWithEmbeddedHypen,
      UKWordTypes.NumberWithEmbeddedSlash,
      UKWordTypes.NumberWithTrailingAlpha
    });
    /// <summary>
    /// The properties return whatever the backing field holds at the moment of the call, so reading
    /// them before SetupResources yields null rather than throwing.
    /// </summary>
    public static string Desc => _Desc;
    public static string BuildDate => _BuildDate;
    public static string Notice => _Notice;
    public static string ExtraInfo => _ExtraInfo;
    public static string VersionNumber => _VersionNumber;
    public static ResourceDictionary UKAreaDictionary => _UKAreaDictionary;
    public static ResourceDictionary UKBlockDictionary => _UKBlockDictionary;
    public static ResourceDictionary UKBuildingDictionary => _UKBuildingDictionary;
    public static ResourceDictionary UKCompanyDictionary => _UKCompanyDictionary;
    public static ResourceDictionary UKCompanyKnownDictionary => _UKCompanyKnownDictionary;
    public static ResourceDictionary UKCompassDictionary => _UKCompassDictionary;
    public static ResourceDictionary UKCountyDictionary => _UKCountyDictionary;
    public static ResourceDictionary UKDepartmentDictionary => _UKDepartmentDictionary;
    public static ResourceDictionary UKDirectionalDictionary => _UKDirectionalDictionary;
    public static ResourceDictionary UKEstateDictionary => _UKEstateDictionary;
    public static ResourceDictionary UKFlatDictionary => _UKFlatDictionary;
    public static ResourceDictionary UKRoomDictionary => _UKRoomDictionary;
    public static ResourceDictionary UKFloorDictionary => _UKFloorDictionary;
    public static ResourceDictionary UKHouseNumberDictionary => _UKHouseNumberDictionary;
    public static ResourceDictionary UKIndustrialDictionary => _UKIndustrialDictionary;
    public static ResourceDictionary UKAndDictionary => _UKAndDictionary;
    public static ResourceDictionary UKInstitutionalDictionary => _UKInstitutionalDictionary;
    public static ResourceDictionary UKJobTitleDictionary => _UKJobTitleDictionary;
    public static ResourceDictionary UKJoinLinesDictionary => _UKJoinLinesDictionary;
    public static ResourceDictionary UKLettingsDictionary => _UKLettingsDictionary;
    public static ResourceDictionary UKPOBoxDictionary => _UKPOBoxDictionary;
    public static ResourceDictionary UKProvinceDictionary => _UKProvinceDictionary;
    public static ResourceDictionary UKShireEndingsDictionary => _UKShireEndingsDictionary;
    public static ResourceDictionary UKSplitLinesDictionary => _UKSplitLinesDictionary;
    public static ResourceDictionary UKTFareJoinDictionary => _UKTFareJoinDictionary;
    public static ResourceDictionary UKTFareKnownDictionary => _UKTFareKnownDictionary;
    public static ResourceDictionary UKTFareLeftDictionary => _UKTFareLeftDictionary;
    public static ResourceDictionary UKTFareRightDictionary => _UKTFareRightDictionary;
    public static ResourceDictionary UKTokenClashDictionary => _UKTokenClashDictionary;
    public static ResourceDictionary UKTownEndingJoinDictionary => _UKTownEndingJoinDictionary;
    public static ResourceDictionary UKCompanyEndingJoinDictionary => _UKCompanyEndingJoinDictionary;
    public static ResourceDictionary UKTraceElementDictionary => _UKTraceElementDictionary;
    public static ResourceDictionary UKZIPExceptionDictionary => _UKZIPExceptionDictionary;
    public static ResourceDictionary UKZIPFormatsDictionary => _UKZIPFormatsDictionary;
    public static ResourceDictionary UKBFPOFormatsDictionary => _UKBFPOFormatsDictionary;
    public static ResourceDictionary UKZIPTokensDictionary => _UKZIPTokensDictionary;
    public static ResourceDictionary UKTownDictionary => _UKTownDictionary;
    /// <summary>
    /// Public name and field name differ here: UKCareOfDictionary returns _UKCareOf.
    /// </summary>
    public static ResourceDictionary UKCareOfDictionary => _UKCareOf;
    public static ResourceDictionary UKLevel1 => _UKLevel1;
    public static ResourceDictionary UKRule => _UKRule;
    public static ResourceDictionary UKNumericFormats => _UKNumericFormats;
    public static ResourceDictionary UKNumericFormatsAddressEnd => _UKNumericFormatsAddressEnd;
    public static ResourceDictionary UKC4 => _UKC4;
    public static ResourceDictionary UKTownFinder => _UKTownFinder;
    public static ResourceDictionary UKOrgAliasDictionary => _UKOrgAliasDictionary;
    public static ResourceDictionary UKBuildingAliasDictionary => _UKBuildingAliasDictionary;
    #region Resource Lists
    /// <summary>
    /// Lists rather than dictionaries: each is sorted with CompareItemsByLength right after it is
    /// loaded, so callers can walk the entries in length order.
    /// </summary>
    private static ResourceList _UKRuleParts;
    private static ResourceList _UKJoinLines;
    private static ResourceList _UKSplitLines;
    #endregion
    public static ResourceList UKRuleParts => _UKRuleParts;
    public static ResourceList UKJoinLines => _UKJoinLines;
    public static ResourceList UKSplitLines => _UKSplitLines;
    #region Misc. Sets
    private static Set[] _PostCodeAlpha;
    private static Set _PostCodeNumeric;
    private static Set _BFPONumeric;
    /// <summary>
    /// PostCodeAlpha is an array of seven sets indexed by position; callers pick a set by index, so
    /// the order of assignment in SetupResources matters.
    /// </summary>
    public static Set[] PostCodeAlpha => _PostCodeAlpha;
    public static Set PostCodeNumeric => _PostCodeNumeric;
    public static Set BFPONumeric => _BFPONumeric;
    /// <summary>
    /// Unlike everything else here, this set is not loaded by this class; it forwards to the shared
    /// Address.Resources set, so it depends on that class having been set up.
    /// </summary>
    internal static Set PunctuationsSet => Address.Resources.PunctuationsSet;
    #endregion
    /// <summary>
    /// Builds every resource in a fixed order on one connection: the basic row first, then the
    /// dictionaries and lists, and finally the postcode sets once the connection is released. If
    /// anything in the database part throws, the method stops there and the later fields stay null.
    /// </summary>
    public static void SetupResources()
    {
      // The connection is created before the try, so the finally block below always has an object
      // to dispose, even when opening fails.
      SQLiteConnection db = new SQLiteConnection(DB.GetDatasource(), true);
      try
      {
        try
        {
          // The password is applied only when one is configured, and before Open, because the
          // password has to be in place when the connection opens.
          if (DB.password != null)
            db.SetPassword(DB.password);
          db.Open();
        }
        catch (Exception) { throw new ArgumentException(string.Concat(StringTable.Lookup(26103), DB.GetDatasource())); }
        // Read before the dictionaries, so a database without the descriptive row fails here,
        // before any dictionary is built; the exception leaves the method, but the finally block
        // still disposes the connection.
        LoadBasicResources(db);
        // Most dictionaries share this six-argument shape: the connection, a shared string-table
        // entry, the dictionary type, the shared auxiliary set, a per-dictionary entry, and
        // another shared entry. Only the fifth argument and the type change between them. Each
        // construction is followed by Gather with the argument shown.
        _UKAreaDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKAreaInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(26008), StringTable.Lookup(26021));
        _UKAreaDictionary.Gather(3);
        _UKBlockDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKBlockInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(26030), StringTable.Lookup(26021));
        _UKBlockDictionary.Gather(3);
        _UKBuildingDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKBuildingInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(26036), StringTable.Lookup(26021));
        _UKBuildingDictionary.Gather(3);
        _UKCareOf = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKCareOf, Address.Resources.AuxiliarySet, StringTable.Lookup(26045), StringTable.Lookup(26021));
        _UKCareOf.Gather(3);
        _UKCompanyDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKCompanyInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25924), StringTable.Lookup(26021));
        _UKCompanyDictionary.Gather(3);
        _UKCompassDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKCompassInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25973), StringTable.Lookup(26021));
        _UKCompassDictionary.Gather(3);
        _UKCountyDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKCountyInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25981), StringTable.Lookup(26021));
        _UKCountyDictionary.Gather(3);
        _UKDepartmentDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKDepartmentInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25860), StringTable.Lookup(26021));
        _UKDepartmentDictionary.Gather(3);
        _UKDirectionalDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKDirectionalInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25871), StringTable.Lookup(26021));
        _UKDirectionalDictionary.Gather(3);
        _UKEstateDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKEstateInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25875), StringTable.Lookup(26021));
        _UKEstateDictionary.Gather(3);
        _UKFlatDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKFlatInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25882), StringTable.Lookup(26021));
        _UKFlatDictionary.Gather(3);
        _UKRoomDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKRoomInformation, Address.Resources.AuxiliarySet, StringTable.Lookup(25895), StringTable.Lookup(26021));
        _UKRoomDictionary.Gather(3);
        _UKFloorDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKFloorInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25900), StringTable.Lookup(26021));
        _UKFloorDictionary.Gather(3);
        _UKHouseNumberDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKHouseNumberInfomation, Address.Resources.AuxiliarySet, StringTable.Lookup(25911), StringTable.Lookup(26021));
        _UKHouseNumberDictionary.Gather(3);
        _UKIndustrialDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKIndustrialDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26308), StringTable.Lookup(26021));
        _UKIndustrialDictionary.Gather(3);
        _UKInstitutionalDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKInstitutionalDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26314), StringTable.Lookup(26021));
        _UKInstitutionalDictionary.Gather(3);
        _UKJobTitleDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKJobTitleDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26337), StringTable.Lookup(26021));
        _UKJobTitleDictionary.Gather(3);
        _UKJoinLinesDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKJoinLinesDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26352), StringTable.Lookup(26021));
        _UKJoinLinesDictionary.Gather(3);
        _UKLettingsDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKLettingsDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26255), StringTable.Lookup(26021));
        _UKLettingsDictionary.Gather(3);
        _UKPOBoxDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKPOBoxDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26269), StringTable.Lookup(26021));
        _UKPOBoxDictionary.Gather(3);
        _UKProvinceDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKProvinceDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26297), StringTable.Lookup(26021));
        _UKProvinceDictionary.Gather(3);
        _UKShireEndingsDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKShireEndingsDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26178), StringTable.Lookup(26021));
        _UKShireEndingsDictionary.Gather(3);
        _UKSplitLinesDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKSplitLinesDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26199), StringTable.Lookup(26021));
        _UKSplitLinesDictionary.Gather(3);
        _UKTFareJoinDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTFareJoinDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26203), StringTable.Lookup(26021));
        _UKTFareJoinDictionary.Gather(3);
        _UKTFareKnownDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTFareKnownDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26222), StringTable.Lookup(26021));
        _UKTFareKnownDictionary.Gather(3);
        _UKTFareLeftDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTFareLeftDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26226), StringTable.Lookup(26021));
        _UKTFareLeftDictionary.Gather(3);
        _UKTFareRightDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTFareRightDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26117), StringTable.Lookup(26021));
        _UKTFareRightDictionary.Gather(3);
        _UKTokenClashDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTokenClashDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26121), StringTable.Lookup(26021));
        _UKTokenClashDictionary.Gather(3);
        _UKTownEndingJoinDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTownEndingJoinDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26141), StringTable.Lookup(26021));
        _UKCompanyEndingJoinDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKCompanyEndingDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26145), StringTable.Lookup(26021));
        _UKTraceElementDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKTraceElementDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26160), StringTable.Lookup(26021));
        _UKTraceElementDictionary.Gather(3);
        _UKZIPExceptionDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKZIPExceptionDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26599), StringTable.Lookup(26021));
        _UKZIPExceptionDictionary.Gather(3);
        _UKZIPFormatsDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKZIPFormatsDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26613), StringTable.Lookup(26021));
        _UKZIPFormatsDictionary.Gather(3);
        _UKBFPOFormatsDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKBFPO, Address.Resources.AuxiliarySet, StringTable.Lookup(26617), StringTable.Lookup(26021));
        _UKBFPOFormatsDictionary.Gather(3);
        _UKZIPTokensDictionary = new ResourceDictionary(db, StringTable.Lookup(26005), DictionaryType.UKZIPTokensDictionary, Address.Resources.AuxiliarySet, StringTable.Lookup(26543), StringTable.Lookup(26021));
        _UKZIPTokensDictionary.Gather(3);
        // The town dictionary uses a different string-table entry and passes null in the last slot
        // of the five-argument form, and it is gathered with 2 instead of 3.
        _UKTownDictionary = new ResourceDictionary(db, StringTable.Lookup(26546), DictionaryType.UKTown, Address.Resources.AuxiliarySet, null);
        _UKTownDictionary.Gather(2);
        // The three-argument constructor is used here with no Gather call; UKNumericFormats,
        // UKNumericFormatsAddressEnd, UKC4 and UKTownFinder below follow the same pattern.
        _UKLevel1 = new ResourceDictionary(db, StringTable.Lookup(26553), DictionaryType.UKLevel1);
        // This four-argument form passes true as its last argument, as UKRule does below;
        // UKAndDictionary at the end passes false.
        _UKCompanyKnownDictionary = new ResourceDictionary(db, StringTable.Lookup(25924), DictionaryType.UKCompanyKnown, true);
        _UKCompanyKnownDictionary.Gather(3);
        _UKRule = new ResourceDictionary(db, StringTable.Lookup(26434), DictionaryType.UKRule, true);
        // Rule parts are loaded as a list with the same dictionary type as UKRule, then sorted by
        // item length in place.
        _UKRuleParts = new ResourceList(db, StringTable.Lookup(26442), DictionaryType.UKRule);
        _UKRuleParts.Sort(SydaVan.Core.Burst.Base.Functions.CompareItemsByLength);
        // Built with the same arguments as UKJoinLinesDictionary above (and the split-lines list
        // with those of UKSplitLinesDictionary), so the same source is held both as a dictionary
        // and as a length-sorted list.
        _UKJoinLines = new ResourceList(db, StringTable.Lookup(26005), DictionaryType.UKJoinLinesDictionary, StringTable.Lookup(26352), StringTable.Lookup(26021));
        _UKJoinLines.Sort(SydaVan.Core.Burst.Base.Functions.CompareItemsByLength);
        _UKSplitLines = new ResourceList(db, StringTable.Lookup(26005), DictionaryType.UKSplitLinesDictionary, StringTable.Lookup(26199), StringTable.Lookup(26021));
        _UKSplitLines.Sort(SydaVan.Core.Burst.Base.Functions.CompareItemsByLength);
        // Both numeric-format dictionaries share the UKNumericFormats type and differ only in the
        // string-table entry they load from.
        _UKNumericFormats = new ResourceDictionary(db, StringTable.Lookup(26450), DictionaryType.UKNumericFormats);
        _UKNumericFormatsAddressEnd = new ResourceDictionary(db, StringTable.Lookup(26480), DictionaryType.UKNumericFormats);
        _UKC4 = new ResourceDictionary(db, StringTable.Lookup(30926), DictionaryType.UKC4);
        _UKTownFinder = new ResourceDictionary(db, StringTable.Lookup(30953), DictionaryType.UKTownFinder);
        // The two alias dictionaries share the same entry and UKAlias type and differ in their
        // fifth argument; the building one reuses the fifth argument of UKBuildingDictionary. Both
        // are gathered with 2.
        _UKOrgAliasDictionary = new ResourceDictionary(db, StringTable.Lookup(30975), DictionaryType.UKAlias, Address.Resources.AuxiliarySet, StringTable.Lookup(30869), StringTable.Lookup(26021));
        _UKOrgAliasDictionary.Gather(2);
        _UKBuildingAliasDictionary = new ResourceDictionary(db, StringTable.Lookup(30975), DictionaryType.UKAlias, Address.Resources.AuxiliarySet, StringTable.Lookup(26036), StringTable.Lookup(26021));
        _UKBuildingAliasDictionary.Gather(2);
        _UKAndDictionary = new ResourceDictionary(db, StringTable.Lookup(30791), DictionaryType.UKAnd, false);
      }
      finally
      {
        // Runs on success and on any exception, so the connection is released either way; anything
        // the constructors needed from the database must have been read before this point.
        if (db != null)
          db.Dispose();
      }
      // Built after the database is closed and only from string-table entries, so they are reached
      // only when every database step above completed without throwing.
      _PostCodeAlpha = new Set[7];
      _PostCodeAlpha[0] = new Set(StringTable.Lookup(30755));
      _PostCodeAlpha[1] = new Set(StringTable.Lookup(30779));
      _PostCodeAlpha[2] = new Set(StringTable.Lookup(31187));
      _PostCodeAlpha[3] = new Set(StringTable.Lookup(31202));
      _PostCodeAlpha[4] = new Set(StringTable.Lookup(31223));
      _PostCodeAlpha[5] = new Set(StringTable.Lookup(31223));
      _PostCodeAlpha[6] = new Set(StringTable.Lookup(31223));
      // Single sets for the numeric part of postcodes and BFPO numbers, each from its own
      // string-table entry.
      _PostCodeNumeric = new Set(StringTable.Lookup(31116));
      _BFPONumeric = new Set(StringTable.Lookup(31120));
    }

    /// <summary>
    /// Runs one query from the string table on the open connection and stores five text columns of
    /// the first returned row into the descriptive fields. The column names also come from the
    /// string table.
    /// </summary>
    private static void LoadBasicResources(SQLiteConnection db)
    {
      string sql = StringTable.Lookup(31131);
      SQLiteCommand c = new SQLiteCommand(sql, db);
      SQLiteDataReader reader = c.ExecuteReader();
      try
      {
        // The result of Read is not checked; if the query returns no row, the indexer access that
        // follows throws, and the catch below turns that into the same ArgumentException as any
        // other failure.
        reader.Read();
        // Every text value goes through NullSafeText.Trim before it is stored, so the public
        // properties expose the cleaned text.
        _Desc = NullSafeText.Trim(reader[StringTable.Lookup(31046)].ToString());
        _BuildDate = NullSafeText.Trim(reader[StringTable.Lookup(31093)].ToString());
        _Notice = NullSafeText.Trim(reader[StringTable.Lookup(31086)].ToString());
        _ExtraInfo = NullSafeText.Trim(reader[StringTable.Lookup(31076)].ToString());
        _VersionNumber = NullSafeText.Trim(reader[StringTable.Lookup(31158)].ToString());
      }
      catch
      {
        // Any failure, whether an empty result, a missing column or a conversion problem, becomes
        // an ArgumentException with one fixed string-table message. Fields assigned before the
        // failure keep their new values: if the fourth column is missing, _Desc, _BuildDate and
        // _Notice are already set while _ExtraInfo and _VersionNumber are not.
        throw new ArgumentException(StringTable.Lookup(31103));
      }
    }

    /// <summary>
    /// Extension method: null or empty text is returned as it is without touching rd. Otherwise the
    /// dictionary indexer is queried once; a non-null item yields its Value, and a null result
    /// returns the input unchanged. For example, if rd holds an item for "abc" whose Value is
    /// "xyz", "abc" becomes "xyz" while "abd" comes back as "abd". Neither loop runs more than
    /// once, since every path inside returns. A null rd throws when txt is non-empty.
    /// </summary>
    public static string GetStyledFromResource(this string txt, ResourceDictionary rd)
    {
      while (!string.IsNullOrEmpty(txt))
      {
        DictionaryDBItem item = rd[txt];
        while (item != null)
        {
          return item.Value;
        }
        return txt;
      }
      return txt;
    }
  }
  
}
