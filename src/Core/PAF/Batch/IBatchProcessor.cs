using System;
using System.Runtime.InteropServices;
namespace SydaVan.Core.PAF.Batch
{
	
	/// <summary>
	/// Each value is a character code: 'L' = 76, 'P' = 80, 'F' = 70, 'A' = 65. COM callers see
	/// these numbers, not letters, so the codes must stay the same.
	/// </summary>
	[ComVisible(true)]
	public enum BurstMethod
	{
		Label = 'L',
		Parts = 'P',
		FullBurst = 'F',
		All = 'A'
	}
	
	/// <summary>
	/// IDispatch COM interface for batch runs over CSV files. The same stability rules for member
	/// names and order apply here as for ISingleProcessor.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IBatchProcessor
	{
		int ThreadsUsed();
        void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false);
        /// <summary>
        /// A longer form of Initialise that controls database compaction, preloading, and which
        /// sets are loaded, each with its own limit.
        /// </summary>
        void InitialiseFullOptions(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool CompactDB, bool PreLoadDB, bool OrgsandBuildingsSetLoad, bool POBoxSetLoad, bool PostCodesSetLoad, bool TFaresSetLoad, bool TownsSetLoad, int OrgsAndBuildingsLimit, int POBoxLimit, int PostCodesLimit, int TfaresLimit, int TownsLimit);
		void Finalise();
		int Version();
		/// <summary>
		/// The three Execute methods differ only in where Settings comes from: passed in, set
		/// earlier through SetSettings, or defaults.
		/// </summary>
		void Execute(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, Settings PAFsettings, BurstMethod burstMethod);
		void ExecuteWithPresetSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod);
		void ExecuteWithDefaultSettings(string csvFileName, string csvOutFileName, string DBFile, int amount, int threads, int threadPriority, BurstMethod burstMethod);
		void AddHandler(BatchProcessor.HeartBeatHandler updateEvent);
		Settings GetDefaultSettings();
		Settings GetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuilding, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless);
		void SetSettings(byte postcodeLUPWeight, byte tfareLUPWeight, byte townLUPWeight, byte organisationLUPWeight, byte phraseLUPWeight, byte buildingNumberLUPWeight, bool postcodeDisregard, bool tfareDisregard, bool townDisregard, bool organisationDisregard, bool phraseDisregard, bool buildinNumberDisregard, byte outcodeScoreWeight, byte incodeScoreWeight, byte tfareScoreWeight, byte townScoreWeight, byte organisationScoreWeight, byte buildingScoreNumberWeight, int weightScoreThreshold, bool adjustPostcode, bool retryOutBoundOnly, Settings.MatchBuildings matchBuildingMethod, int timeoutInMilliSeconds, bool includeUDPRN, bool matchFlatsOnlyOnMR, bool matchFlatsRegardless);
		void ProduceReport(string xmlRepData, string xslfile, string pdfOutput, string version, string jobClientName, string jobName, string contactName, string contactCompanyName, string contactTelephone, string contactFax, string contactWWW, string contactAddress);
		/// <summary>
		/// AbortThreads, Pause and Resume act on the worker threads that Execute starts.
		/// </summary>
		void AbortThreads();
		void Pause();
		void Resume();
		void ReloadDatabases();
	}
	
	/// <summary>
	/// Event interface for progress, with a message, a thread id and a count.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IBatchProcessorEvents
	{
		void HeartBeat(string Message, int ThreadID, int count);
	}
	
	/// <summary>
	/// Read-only COM view of one matched output record. The PZ-prefixed members are the only ones
	/// that can be written.
	/// </summary>
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface IPAFOutputData
	{
		int ImpRowID { get; }
		int ID { get;  }
		string Org { get; }
		string Dept { get;  }
		string SubBuildingName { get; }
		string BuildingName { get;  }
		string BuildingNumber { get; }
		
		string HouseName { get; }
		
		string DependantThroughfare { get; }
		string DependantThroughfareDescriptor { get; }
		string Throughfare { get; }
		string ThroughfareDescriptor { get; }
		string DoubleDependantLocality { get; }
		string DependantLocality { get; }
		string PostTown { get; }
		string County { get; }
		string Outcode { get; }
		
		string Incode { get; }
		
		string POBoxNumber { get; }
		
		int NumberOfHouseholds { get; }
		
		string DeliveryPointSuffix { get; }
		
		string ConcatenationType { get; }
		
		string SmallUserOrganisationIndicator { get; }
		
		string PostCodeType { get; }
		
		string UDPRN { get; }
		
		int KeyStrokeScore { get; }
		
		int WeightedScore { get; }
		
		int OrgScore { get; }
		
		int BuildingScore { get; }
		
		int TFareScore { get; }
		
		int LocalityScore { get; }
		
		int PostCodeScore { get; }
		
		/// <summary>
		/// These lower-case names form part of the COM surface, so renaming them breaks clients
		/// that call by name.
		/// </summary>
		int topscore { get; }
		
		int bottomscore { get; }
		
		string DeducedCountry { get; }
		
		bool Overseas { get; }
		
		string IncomingPostcodeStatus { get; }
		
		string MatchStatus { get; }
		
		string AddressChanged { get; }
		
		string TFareChanged { get; }
		
		string TownChanged { get; }
		
		string PostcodeChanged { get; }
		
		string HouseChanged { get; }
		
		string FlatChanged { get; }
		
		string BuildingChanged { get; }
		
		string OrganisationChanged { get; }
		
		int timems { get; }
		
		string CBC { get; }
		
		string DPSCHECKSUM { get; }
		
		bool AliasUsed { get; }
		
		string FormerPostalCounty { get; }

        string TraditionalCounty { get; }
        string AdministrativeCounty { get; }

        /// <summary>
        /// Unlike the other members, the PZ fields have setters, so they can be filled in after the
        /// rest of the record.
        /// </summary>
        string PZIntroductionDate { get; set; }

        string PZGridN { get; set; }

        string PZGridE { get; set; }

        string PZGridStatus { get; set; }

        string PZGridStatusCode { get; set; }

        string PZCountryCode { get; set; }

        string PZCountyCode { get; set; }

        string PZDistrictCode { get; set; }

        string PZNHSCode { get; set; }

        string PZNHSRegion { get; set; }

        string PZUserType { get; set; }

        string PZWardCode { get; set; }

        string PZWardStatus { get; set; }
    }
}
