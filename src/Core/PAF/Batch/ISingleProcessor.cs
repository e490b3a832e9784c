/*
 * Declares a COM-visible contract for matching one address record at a time. Callers pass database
 * paths to Initialise and submit a record as separate fields or as a single string, with either an
 * explicit Settings object or the defaults. GetSettings, GetDefaultSettings and SetSettings cover
 * the weights, thresholds and flags, and AddHandler accepts a heartbeat callback.
 */
using System;
using System.Collections.Concurrent;
using System.Runtime.InteropServices;

using NLog;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>
    /// Dispatch-only exposure means COM clients bind to these members by name at run time rather
    /// than through a vtable.
    /// </summary>
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ISingleProcessor
    {
        /// <summary>
        /// Both flags default to false, so a caller passing only the three paths gets the non-lite
        /// setup.
        /// </summary>
        void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false);
        /// <summary>
        /// The record arrives as company, department and nine separate address lines, matched under
        /// the given Settings.
        /// </summary>
        PAFOutputData GetPAF(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9, Settings PAFsettings);
        PAFOutputData GetPAFUsingDefaults(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9);
        /// <summary>
        /// The string variants take and return the whole record as one string instead of separate
        /// fields and an output object.
        /// </summary>
        string GetPAFUsingDefaultsS(string data);
        string GetPAFS(string data, Settings PAFsettings);
        string GetVersion();
        Settings GetDefaultSettings();
        /// <summary>
        /// Takes 26 values: six lookup weights, six disregard flags, six score weights, a score
        /// threshold, and seven matching and output options.
        /// </summary>
        Settings GetSettings(Byte postcodeLUPWeight, Byte tfareLUPWeight, Byte townLUPWeight, Byte organisationLUPWeight, Byte phraseLUPWeight, Byte buildingNumberLUPWeight,
                     Boolean postcodeDisregard, Boolean tfareDisregard, Boolean townDisregard, Boolean organisationDisregard, Boolean phraseDisregard, Boolean buildinNumberDisregard,
                     Byte outcodeScoreWeight, Byte incodeScoreWeight, Byte tfareScoreWeight, Byte townScoreWeight, Byte organisationScoreWeight, Byte buildingScoreNumberWeight, Int32 weightScoreThreshold,
                     Boolean adjustPostcode, Boolean retryOutBoundOnly, Settings.MatchBuildings matchBuilding, Int32 timeoutInMilliSeconds, Boolean includeUDPRN, Boolean matchFlatsOnlyOnMR, Boolean matchFlatsRegardless);


        /// <summary>
        /// Takes the same 26 values as GetSettings but returns nothing.
        /// </summary>
        void SetSettings(Byte postcodeLUPWeight, Byte tfareLUPWeight, Byte townLUPWeight, Byte organisationLUPWeight, Byte phraseLUPWeight, Byte buildingNumberLUPWeight,
                     Boolean postcodeDisregard, Boolean tfareDisregard, Boolean townDisregard, Boolean organisationDisregard, Boolean phraseDisregard, Boolean buildinNumberDisregard,
                     Byte outcodeScoreWeight, Byte incodeScoreWeight, Byte tfareScoreWeight, Byte townScoreWeight, Byte organisationScoreWeight, Byte buildingScoreNumberWeight, Int32 weightScoreThreshold,
                     Boolean adjustPostcode, Boolean retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod, Int32 timeoutInMilliSeconds, Boolean includeUDPRN, Boolean matchFlatsOnlyOnMR, Boolean matchFlatsRegardless);
        /// <summary>
        /// Takes a BatchProcessor.HeartBeatHandler delegate as the callback.
        /// </summary>
        void AddHandler(BatchProcessor.HeartBeatHandler updateEvent);
    }
}
