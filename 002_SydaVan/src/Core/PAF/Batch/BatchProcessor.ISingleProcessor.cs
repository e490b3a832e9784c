using System;
using System.Runtime.InteropServices;
namespace SydaVan.Core.PAF.Batch
{
	/// <summary>
	/// This is an IDispatch-only COM interface, so late-bound clients call members by name and
	/// dispatch id. Renaming or reordering members can break COM callers that are already built.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface ISingleProcessor
	{
        /// <summary>
        /// The optional parameters are visible to COM callers as default values. Changing the
        /// defaults changes behaviour for callers that leave them out.
        /// </summary>
        void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false);
		
		/// <summary>
		/// The nine free-form address lines and the company and department are passed as separate
		/// strings so that fixed-arity COM clients can call this.
		/// </summary>
		PAFOutputData GetPAF(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9, Settings PAFsettings);
		
		PAFOutputData GetPAFUsingDefaults(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9);

        /// <summary>
        /// This is the string form of GetPAFUsingDefaults, with input and output packed in one
        /// string.
        /// </summary>
        string GetPAFUsingDefaultsS(string data);

        string GetPAFS(string data, Settings PAFsettings);
		
		string GetVersion();
		
		Settings GetDefaultSettings();
		
		/// <summary>
		/// The parameter order must stay the same as in SetSettings and in the IBatchProcessor
		/// copies, because COM callers pass these arguments by position. Weights are bytes, so each
		/// lies between 0 and 255.
		/// </summary>
		Settings GetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuilding, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless);
		
		void SetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless);

		void AddHandler(BatchProcessor.HeartBeatHandler updateEvent);
	}
}
