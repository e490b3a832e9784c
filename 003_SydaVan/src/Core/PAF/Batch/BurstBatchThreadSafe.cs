/*
 * Matches each input row from a SQLite data reader against a PAFEngine built from an index
 * database, and writes one result row per input through a single reused SQLite insert command.
 * Lite mode uses DPSFinder and writes through RecordResults; full mode uses BurstFull, counts
 * zero, single and multiple matches, looks up PostZone data for single matches, and writes through
 * RecordOutcome, WriteOutcome and WritePostZone. A constructor must run first, because it calls
 * Initialise to build the engine and the command. Go then runs the loop on the calling thread,
 * while Abort, Pause and Resume set flags that Go checks after each row. When the loop ends, Go
 * raises RecordStats with the batch totals and up to ten samples, disposes the command and sets
 * Finished.
 */
namespace SydaVan.Core.PAF.Batch {
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;
	using SydaVan.Core.PAF.Indexes;
	using SydaVan.Core.Burst;
	using SydaVan.Core.Burst.Address;
	using SydaVan.Core.PAF.Indexes.SQLLite;
	using SydaVan.Core.Debugging;

	/// <summary>
	/// (Thread safe) Record the results of the burst for proper customer address database use.
	/// </summary>
	public class BurstBatchThreadSafe {
		/// <summary>
		/// Raised by Go once the reader is exhausted or the run is aborted. It receives the job's
		/// BatchResults and at most ten before-and-after samples, taken only from full-mode rows
		/// whose best match has a ChangeState other than UnChanged.
		/// </summary>
		public delegate void RecordStatsHandler( BatchResults recordStatistics, List<beforeandafterdata> recordSamples );
		/// <summary>
		/// Invoked through ReportStats with a message, the job ID and the number of rows handled so
		/// far in this run. While the run is paused it is invoked once a second with null, -1 and
		/// -1.
		/// </summary>
		public delegate void HeartBeatHandler( string Message, int ThreadID, int count );

		/// <summary>
		/// Insert template for the DPS-only columns; {0} takes the output table name, which sits
		/// inside single quotes in the SQL.
		/// </summary>
		private const string ResultQuery_noFieldData = @"insert into '{0}' ([ImpRowID],[ID],[DPS],[ORGDEFAULTDPS],[ORGMATCHSTATE],[CBC], [DPSCHECKSUM]) values 
					(@ImpRowID,  @ID, @DPS,@ORGDEFAULTDPS,@ORGMATCHSTATE, @CBC, @DPSCHECKSUM)";
		
		private const string ResultQuery_withFieldData = @"insert into '{0}' 
							([ImpRowID],[ID],[Org],[Dept], [SubBuilding], [BuildingName], [BuildingNumber], [DeptTFare], 
							[DeptTFareDesc], [TFare], [TFareDesc], [DDLocality] , 
							[DLocality] , [Town] , [Outcode] , [Incode] , [POBox] , 
							[Households] , [DPS] , [ConcatType] , [SmallUser] ,
							PostCodeType , UDPRN, KeyStrokeScore , WeightedScore ,
							OrgScore , BuildingScore , TFareScore , TownScore , 
							PostCodeScore , topscore , bottomscore, 
							DeducedCountry, Overseas, IncomingPostcodeStatus, MatchStatus, TFareChanged, 
							AddressChanged, TownChanged, PostcodeChanged, HouseChanged, FlatChanged, BuildingChanged, OrganisationChanged,
							timems,[CBC], [DPSCHECKSUM], AliasUsed, FormerPostalCounty, TraditionalCounty, AdministrativeCounty, 
							PZIntroductionDate, PZGridN, PZGridE, PZGridStatus, PZGridStatusCode, PZCountryCode, PZCountyCode, PZDistrictCode, 
							PZNHSCode, PZNHSRegion, PZUserType, PZWardCode, PZWardStatus) values 
							(@ImpRowID,  @ID, @ORG,@Dept, @SubBuilding, @BuildingName, @BuildingNumber, @DeptTFare, 
							@DeptTFareDesc, @TFare, @TFareDesc, @DDLocality, 
							@DLocality,  @Town, @Outcode, @Incode, @POBox, 
							@Households, @DPS, @ConcatType, @SmallUser,
							@PostCodeType, @UDPRN, @KeyStrokeScore, @WeightedScore,
							@OrgScore, @BuildingScore, @TFareScore, @TownScore, 
							@PostCodeScore, @topscore, @bottomscore, 
							@DeducedCountry, @Overseas, @IncomingPostcodeStatus, @MatchStatus, @TFareChanged, 
							@AddressChanged, @TownChanged, @PostcodeChanged, @HouseChanged, @FlatChanged, @BuildingChanged, @OrganisationChanged,
							@timems,@CBC, @DPSCHECKSUM, @AliasUsed, @FormerPostalCounty, @TraditionalCounty, @AdministrativeCounty,
							@PZIntroductionDate, @PZGridN, @PZGridE, @PZGridStatus, @PZGridStatusCode, @PZCountryCode, @PZCountyCode, @PZDistrictCode, 
							@PZNHSCode, @PZNHSRegion, @PZUserType, @PZWardCode, @PZWardStatus)";

		/// <summary>
		/// Connection on which Initialise creates the insert command; this class neither opens nor
		/// closes it.
		/// </summary>
		private SQLiteConnection SQLConn;
		/// <summary>
		/// Source rows for Go, which reads it to the end; column 0 must hold the integer record ID.
		/// </summary>
		private SQLiteDataReader SQLReader;
		private List<FieldInfo> fieldInfos;
		/// <summary>
		/// Columns that MakeConcatenatedString joins into one address string; when this is null,
		/// that string is null.
		/// </summary>
		private List<FieldInfo> addressInfos;
		private FieldInfo companyInformation;
		/// <summary>
		/// The one insert command for the whole run. Initialise creates it with text chosen by
		/// lite, each row clears and refills its parameters, and Go disposes it once the loop ends.
		/// </summary>
		private SQLiteCommand sQLCommand;
		private Settings PAFSettings;
		/// <summary>
		/// Set by Abort; Go checks it only between rows.
		/// </summary>
		private bool aborted;
		private bool halfLiteHalfFullAddressBurstMethod;
		private FieldInfo companyFieldInformation;
		private FieldInfo deptInformation;
		private FieldInfo buildingInformation;
		private FieldInfo BNumInformation;
		private FieldInfo SBuildingInformation;
		private FieldInfo FloorInformation;
		private FieldInfo FloorIdentInformation;
		private FieldInfo BlockInformation;
		private FieldInfo BlockIdentInformation;
		private FieldInfo DeptTFareInformation;
		private FieldInfo DeptTFareDescInformation;
		private FieldInfo TfareInformation;
		private FieldInfo TFareDescInformation;
		private FieldInfo DDLocalityInformation;
		private FieldInfo DLocalityInformation;
		private FieldInfo TownInformation;
		private FieldInfo OutcodeInformation;
		private FieldInfo IncodeInformation;
		private FieldInfo POboxInformation;
		private Styling styling;
		/// <summary>
		/// Built once in Initialise and shared by every DPSFinder and BurstFull that Go creates, so
		/// all rows of the job use one engine.
		/// </summary>
		private PAFEngine pafEngine;
		/// <summary>
		/// Table name placed in the command text by Initialise after QuotedOutputTable doubles any
		/// single quotes.
		/// </summary>
		private string outputTable;

		/// <summary>
		/// Rows read from the reader, including rows whose matching failed; reset to 0 by the
		/// constructors and by Initialise.
		/// </summary>
		int count = 0;
		public int Count {
			get { return this.count; }
			set { this.count = value; }
		}

		/// <summary>
		/// Becomes true only when Go reaches the end of its loop and disposes the command; it stays
		/// false if an exception escapes the loop.
		/// </summary>
		public bool Finished { get; set; }

		public event RecordStatsHandler RecordStats;
		public event HeartBeatHandler HeartBeat;

		/// <summary>
		/// Copied from the settings in Initialise; when true, WriteOutcome writes the UDPRN
		/// returned by UDPRNLookup.
		/// </summary>
		private bool useUDPRN = false;
		private bool usePostZone = false;
		private bool paused = false;
		private bool lite = false;
		/// <summary>
		/// These two flags decide whether Go matches rows from individual field columns, from the
		/// concatenated address string, or from fields with a retry on the string.
		/// </summary>
		private bool useFieldInformation = false;
		private bool fallbackToAddressString = false;

		/// <summary>
		/// Full-mode outcome counters that Go resets at the start of each run: None counts rows
		/// with zero results, no result list or an exception; Single counts rows with exactly one
		/// result; Multi counts rows with more than one. Lite rows do not change them.
		/// </summary>
		public int Single = 0;
		public int None = 0;
		public int Multi = 0;
		public int JobID = 0;

		/// <summary>
		/// Initializes a new instance of the <see cref="BurstBatchThreadSafe"/> class.
		/// </summary>
		public BurstBatchThreadSafe(
				 int jobID,
				 SQLiteDataReader reader,
				 String indexDBPath,
				 List<FieldInfo> fieldInfoList, List<FieldInfo> addressInfoList,
				 FieldInfo companyInformation, FieldInfo deptInformation,
				 FieldInfo buildingInformation, FieldInfo BNumInformation, FieldInfo SBuildingInformation,
				 FieldInfo FloorInformation, FieldInfo FloorIdentInformation, FieldInfo BlockInformation, FieldInfo BlockIdentInformation,
				 FieldInfo DeptTFareInformation, FieldInfo DeptTFareDescInformation,
				 FieldInfo TfareInformation, FieldInfo TFareDescInformation,
				FieldInfo DDLocalityInformation, FieldInfo DLocalityInformation,
				FieldInfo TownInformation, FieldInfo OutcodeInformation, FieldInfo IncodeInformation,
				FieldInfo POboxInformation,
				SQLiteConnection SQLConn, Settings PAFsettings,
				HeartBeatHandler heartBeat,
				bool lite = false,
				bool liteUseFullAddressBurstMethod = false,
				string outputTable = "Results") {
			// Flags and counters are set here, and Initialise sets them again.
			this.aborted = false;
			this.paused = false;
			this.lite = lite;
			this.halfLiteHalfFullAddressBurstMethod = liteUseFullAddressBurstMethod;
			this.HeartBeat = heartBeat;
			this.SQLConn = SQLConn;
			this.companyInformation = companyInformation;
			this.SQLReader = reader;
			this.JobID = jobID;
			this.styling = new Styling( true );
			this.Count = 0;
			this.PAFSettings = PAFsettings;
			this.Finished = false;

			// When both lists are null, rows are matched from their field columns alone. Otherwise
			// fallbackToAddressString is set and useFieldInformation stays false. Lite rows then
			// go straight to the address string, while full rows try fields first and retry with
			// the string.
			bool noLists = fieldInfoList == null && addressInfoList == null;

			if( noLists ) {
				this.useFieldInformation = true;
			}
			else {
				this.fallbackToAddressString = true;
			}

			this.companyFieldInformation = companyInformation;
			this.deptInformation = deptInformation;
			this.buildingInformation = buildingInformation;
			this.BNumInformation = BNumInformation;
			this.SBuildingInformation = SBuildingInformation;
			this.FloorInformation = FloorInformation;
			this.FloorIdentInformation = FloorIdentInformation;
			this.BlockInformation = BlockInformation;
			this.BlockIdentInformation = BlockIdentInformation;
			this.DeptTFareInformation = DeptTFareInformation;
			this.DeptTFareDescInformation = DeptTFareDescInformation;
			this.TfareInformation = TfareInformation;
			this.TFareDescInformation = TFareDescInformation;
			this.DDLocalityInformation = DDLocalityInformation;
			this.DLocalityInformation = DLocalityInformation;
			this.TownInformation = TownInformation;
			this.OutcodeInformation = OutcodeInformation;
			this.IncodeInformation = IncodeInformation;
			this.POboxInformation = POboxInformation;
			this.addressInfos = addressInfoList;
			this.outputTable = outputTable;

			// Must be called last, because Initialise reads PAFSettings, lite, JobID, SQLConn and
			// outputTable, which are all assigned above.
			this.Initialise( indexDBPath );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BurstBatchThreadSafe"/> class.
		/// </summary>
		public BurstBatchThreadSafe(
				int jobID,
				SQLiteDataReader reader,
				String indexDBPath,
				FieldInfo companyInformation, FieldInfo deptInformation,
				FieldInfo buildingInformation, FieldInfo BNumInformation, FieldInfo SBuildingInformation,
				FieldInfo DeptTFareInformation, FieldInfo DeptTFareDescInformation,
				FieldInfo TfareInformation, FieldInfo TFareDescInformation,
			   FieldInfo DDLocalityInformation, FieldInfo DLocalityInformation,
			   FieldInfo TownInformation, FieldInfo OutcodeInformation, FieldInfo IncodeInformation,
			   FieldInfo POboxInformation,
			   SQLiteConnection SQLConn,
				Settings PAFSettings,
				HeartBeatHandler heartBeat,
				bool lite = false,
				bool liteUseFullAddressBurstMethod = false,
				string outputTable = "Results") {
			this.aborted = false;
			this.paused = false;
			this.lite = lite;
			this.halfLiteHalfFullAddressBurstMethod = liteUseFullAddressBurstMethod;
			this.HeartBeat = heartBeat;
			this.SQLConn = SQLConn;
			this.companyInformation = companyInformation;
			this.SQLReader = reader;
			this.JobID = jobID;
			this.styling = new Styling( true );
			this.Count = 0;
			this.PAFSettings = PAFSettings;
			this.Finished = false;
			// Field columns are always used and there is no fallback. addressInfos stays null, so
			// the concatenated address is null. The floor and block fields are never assigned, so
			// GetFieldValue returns null for them.
			this.useFieldInformation = true;
			this.companyFieldInformation = companyInformation;
			this.deptInformation = deptInformation;
			this.buildingInformation = buildingInformation;
			this.BNumInformation = BNumInformation;
			this.SBuildingInformation = SBuildingInformation;
			this.DeptTFareInformation = DeptTFareInformation;
			this.DeptTFareDescInformation = DeptTFareDescInformation;
			this.TfareInformation = TfareInformation;
			this.TFareDescInformation = TFareDescInformation;
			this.DDLocalityInformation = DDLocalityInformation;
			this.DLocalityInformation = DLocalityInformation;
			this.TownInformation = TownInformation;
			this.OutcodeInformation = OutcodeInformation;
			this.IncodeInformation = IncodeInformation;
			this.POboxInformation = POboxInformation;
			this.outputTable = outputTable;

			this.Initialise( indexDBPath );
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="BurstBatchThreadSafe"/> class.
		/// </summary>
		public BurstBatchThreadSafe(
				 int jobID,
				 SQLiteDataReader reader,
				 String indexDBPath,
				 List<FieldInfo> fieldInfoList, List<FieldInfo> addressInfoList,
				 FieldInfo companyInformation,
				 SQLiteConnection SQLConn,
				Settings PAFSettings,
				HeartBeatHandler heartBeat,
				bool lite = false,
				bool liteUseFullAddressBurstMethod = false,
				string outputTable = "Results") {
			// No per-field infos are given, so useFieldInformation and fallbackToAddressString
			// both stay false. Every row is then matched from the concatenated address string,
			// with companyInformation still supplying the organisation.
			this.aborted = false;
			this.paused = false;
			this.lite = lite;
			this.HeartBeat = heartBeat;
			this.SQLConn = SQLConn;
			this.fieldInfos = fieldInfoList;
			this.addressInfos = addressInfoList;
			this.companyInformation = companyInformation;
			this.SQLReader = reader;
			this.JobID = jobID;
			this.styling = new Styling( true );
			this.Count = 0;
			this.PAFSettings = PAFSettings;
			this.Finished = false;
			this.halfLiteHalfFullAddressBurstMethod = liteUseFullAddressBurstMethod;
			this.outputTable = outputTable;

			this.Initialise( indexDBPath );
		}

		/// <summary>
		/// Reads every remaining row, matches it, writes one output row and updates the shared job
		/// results. An exception raised inside a row is logged and counted, and the loop moves on.
		/// An exception that reaches the outer catch ends the run without raising RecordStats or
		/// setting Finished.
		/// </summary>
		public void Go() {
			try {
				// Results are collected on the object BatchManager holds for this JobID, not on a
				// local copy created here.
				BatchResults batchResults = BatchManager.RequestJobResults( this.JobID );
				// Capacity 10 matches the cap on samples applied below.
				List<beforeandafterdata> recordSamples = new List<beforeandafterdata>( 10 );

				DPSFinder dpsFinder = null;

				NanoStopwatch nsw = new NanoStopwatch();

				Single = 0;
				None = 0;
				Multi = 0;

				// Counter local to this run, used for heartbeat messages; Count keeps its value
				// across calls and is not reset here.
				int cnt = 0;

				nsw.Start();
				while( this.SQLReader.Read() ) {
					this.Count = this.Count + 1;

					// These reads sit outside the per-row try, so a failure here ends the whole
					// run rather than only this row.
					string address = this.MakeConcatenatedString( this.SQLReader );
					string organisation = this.GetOrganisation( this.SQLReader );
					// The ID is read as Int32 and later cast back to int for the output row; it is
					// widened to long only in this local.
					long recordIDAsLong = (long) this.SQLReader.GetInt32( 0 );

					try {
						// Timing is in NanoStopwatch units and is written only by the full-mode
						// path.
						long startTime = nsw.Nano;

						BurstFull result = null;
						SydaVan.Core.PostZone.Indexes.SQLLite.PostZoneItem pzItem = null;

						if( this.lite ) {
							if( this.useFieldInformation ) {
								dpsFinder = new DPSFinder(
									this.GetFieldValue( this.SQLReader, this.companyInformation ),
									this.GetFieldValue( this.SQLReader, this.BNumInformation ),
									this.GetFieldValue( this.SQLReader, this.buildingInformation ),
									this.GetFieldValue( this.SQLReader, this.SBuildingInformation ),
									this.GetFieldValue( this.SQLReader, this.OutcodeInformation ),
									this.GetFieldValue( this.SQLReader, this.IncodeInformation ),
									this.GetFieldValue( this.SQLReader, this.POboxInformation ),
									PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ),
									this.styling,
									this.pafEngine );

								// A field-based lookup that finds no DPS (null or empty) is
								// repeated on the concatenated address string when
								// fallbackToAddressString is set.
								bool retryWithAddress = this.fallbackToAddressString && string.IsNullOrEmpty( dpsFinder.DPS );

								if( retryWithAddress ) {
									dpsFinder = new DPSFinder( address, organisation,
										PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ), this.styling, this.pafEngine, false );
								}
							}
							else {
								dpsFinder = new DPSFinder( address, organisation,
									PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ), this.styling, this.pafEngine, false );
							}

							// Lite rows are counted and written at once. If DPSFinder throws, the
							// outer per-row catch counts the row as None and no output row is
							// written.
							batchResults.AddResult( dpsFinder );
							this.RecordResults( (int) recordIDAsLong, dpsFinder );
						}
						else {
							string error = null;

							// An exception while matching is counted as both an error and a soft
							// job error, and its description is kept so the output row carries it.
							// If the retry throws, result keeps the first attempt; if the first
							// construction throws, result stays null.
							try {
								if( this.useFieldInformation || this.fallbackToAddressString ) {
									string buildingNumber = this.GetFieldValue( this.SQLReader, this.BNumInformation );

									result = new BurstFull(
										this.GetFieldValue( this.SQLReader, this.companyInformation ),
										this.GetFieldValue( this.SQLReader, this.deptInformation ),
										this.GetFieldValue( this.SQLReader, this.SBuildingInformation ),
										this.GetFieldValue( this.SQLReader, this.buildingInformation ),
										buildingNumber,
										this.GetFieldValue( this.SQLReader, this.FloorInformation ),
										this.GetFieldValue( this.SQLReader, this.FloorIdentInformation ),
										this.GetFieldValue( this.SQLReader, this.BlockInformation ),
										this.GetFieldValue( this.SQLReader, this.BlockIdentInformation ),
										this.GetFieldValue( this.SQLReader, this.DeptTFareInformation ),
										this.GetFieldValue( this.SQLReader, this.DeptTFareDescInformation ),
										this.GetFieldValue( this.SQLReader, this.TfareInformation ),
										this.GetFieldValue( this.SQLReader, this.TFareDescInformation ),
										this.GetFieldValue( this.SQLReader, this.DDLocalityInformation ),
										this.GetFieldValue( this.SQLReader, this.DLocalityInformation ),
										this.GetFieldValue( this.SQLReader, this.TownInformation ),
										null,
										this.GetFieldValue( this.SQLReader, this.OutcodeInformation ),
										this.GetFieldValue( this.SQLReader, this.IncodeInformation ),
										this.GetFieldValue( this.SQLReader, this.POboxInformation ),
										10000,
										PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ),
										null,
										false,
										true,
										this.pafEngine );

									// The field-based match is replaced by an address-string match
									// when fallback is allowed and IsMatched(-1, null) reports no
									// match.
									bool retryWithAddress = this.fallbackToAddressString && !result.IsMatched( -1, null );

									if( retryWithAddress ) {
										result = new BurstFull( organisation, address, 10000,
											PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ), null, false, this.pafEngine );
									}
								}
								else {
									result = new BurstFull( organisation, address, 10000,
										PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings ), null, false, this.pafEngine );
								}
							} catch( Exception e ) {
								batchResults.Errors = batchResults.Errors + 1;
								batchResults.SoftJobError = batchResults.SoftJobError + 1;
								error = e.Describe();
							}

							// End time is taken after any exception is handled, so the recorded
							// time includes failed attempts.
							long endTime = nsw.Nano;

							List<FullAddress> resultsList = result == null ? null : result.ResultsList;
							if( resultsList != null ) {
								pzItem = null;

								// Example: with 3 results the row counts as Multi, pzItem stays
								// null, and WriteOutcome writes BestResult with empty PostZone
								// columns. Only an exact single match gets a PostZone lookup,
								// keyed on that result's outcode and incode, and only when
								// PostZoneLookup.Instance exists.
								switch( resultsList.Count ) {
								case 0:
									this.None++;
									break;
								case 1:
									this.Single++;

									if( PostZoneLookup.Instance != null ) {
										pzItem = PostZoneLookup.Instance.Find( new string[] {
											result.ResultsList[ 0 ].Outcode,
											result.ResultsList[ 0 ].Incode } );
									}
									break;
								default:
									this.Multi++;
									break;
								}

								this.RecordOutcome( (int) recordIDAsLong, result, endTime - startTime, error, pzItem );
							}
							else {
								// A null result or result list, for example after a matching
								// exception, counts as None and is still written, carrying the
								// error text.
								this.None++;

								this.RecordOutcome( (int) recordIDAsLong, result, endTime - startTime, error, null );
							}

							// Added even when result is null, so BatchResults sees every full-mode
							// row.
							batchResults.AddResult( result );

							// Samples are kept only while fewer than ten are held and a best
							// result exists. The cast assumes the score is an AddressScorer, and
							// the sample is taken only if that score reports a change.
							if( recordSamples.Count < 10 && result != null && result.ResultsList != null &&
								result.ResultsList.Count > 0 ) {
								ReturnAddress exampleAddress = result.BestResult;
								if( exampleAddress != null ) {
									SydaVan.Core.PAF.Score.AddressScorer scoreObject = (SydaVan.Core.PAF.Score.AddressScorer) exampleAddress.Score;

									if( scoreObject.ChangeState !=
										SydaVan.Core.PAF.Score.ChangeState.UnChanged ) {
										recordSamples.Add( new beforeandafterdata( result, (int) recordIDAsLong ) );
									}
								}
							}
						}
					} catch( Exception ex ) {
						System.Diagnostics.Debug.WriteLine( ex.Describe() );
						this.None++;
					}

					cnt++;
					// Heartbeat every 100 rows, for example at 100, 200 and 300.
					if( cnt % 100 == 0 ) {
						this.ReportStats( StringTable.Lookup( 54066 ), this.JobID, cnt );
					}

					// Abort is checked only after the current row has been written. The loop then
					// breaks after one heartbeat, and RecordStats and the command disposal below
					// still run.
					if( this.aborted ) {
						this.ReportStats( StringTable.Lookup( 54459 ), this.JobID, cnt );
						break;
					}

					// Sends one heartbeat on pausing, then a null heartbeat each second until
					// Resume clears the flag, then one more heartbeat before the next row is read.
					if( this.paused ) {
						this.ReportStats( StringTable.Lookup( 54383 ), this.JobID, cnt );
						while( this.paused ) {
							this.ReportStats( null, -1, -1 );
							System.Threading.Thread.Sleep( 1000 );
						}
						this.ReportStats( StringTable.Lookup( 54589 ), this.JobID, cnt );
					}
				}

				if( this.RecordStats != null ) {
					this.RecordStats( batchResults, recordSamples );
				}

				// Disposed only on this normal path; the outer catch does not dispose it.
				this.sQLCommand.Dispose();
				this.Finished = true;
			} catch( Exception ex ) {
				System.Diagnostics.Debug.WriteLine( ex.Describe() );
			}
		}


		/// <summary>
		/// See BatchManager Abort for additional comments.
		/// </summary>
		public void Abort() {
			lock( this ) {
				this.aborted = true;
			}
		}

		/// <summary>
		/// See BatchManager Pause for details. This just sets a variable.
		/// </summary>
		public void Pause() {
			lock( this ) {
				this.paused = true;
			}
		}


		/// <summary>
		/// See BatchManager Resume for details. This just sets a variable.
		/// </summary>
		public void Resume() {
			lock( this ) {
				this.paused = false;
			}
		}

		#region Private Methods
		/// <summary>
		/// Copies the UDPRN and PostZone switches from the settings, resets run state, and then
		/// builds the engine and the insert command. Both depend on fields the constructor must
		/// already have set.
		/// </summary>
		private void Initialise( string indexDBPath ) {
			this.useUDPRN = this.PAFSettings.UseUDPRN;
			this.usePostZone = this.PAFSettings.UsePostZone;
			this.aborted = false;
			this.paused = false;
			this.styling = new Styling( true );
			this.Count = 0;
			this.Finished = false;

			SydaVan.Core.PAF.Settings pafModuleSettings = PAFhost.ConvertSettingsToPAFModuleSettings( this.PAFSettings );

			// The engine receives this.lite, so lite mode must be assigned before this call. Its
			// Tag is set to the job ID.
			this.pafEngine = new PAFEngine( indexDBPath, null, (IPAFSettings) pafModuleSettings, true, this.lite, false, null, null, null, null, null );
			this.pafEngine.Tag = this.JobID;

			if( this.lite ) {
				// Lite and full rows use different command texts from StringTable. The parameter
				// names added later by RecordResults, RecordOutcome and WriteOutcome must match
				// the text chosen here.
				this.sQLCommand = new SQLiteCommand( string.Format( StringTable.Lookup( 55142 ), this.QuotedOutputTable() ), this.SQLConn );
			}
			else {
				this.sQLCommand = new SQLiteCommand( string.Format( StringTable.Lookup( 43131 ), this.QuotedOutputTable() ), this.SQLConn );
			}
		}

		/// <summary>
		/// Doubles single quotes so the name can sit inside a single-quoted SQL identifier; for
		/// example, O'Hara becomes O''Hara. A null name stays null.
		/// </summary>
		private string QuotedOutputTable() {
			return this.outputTable == null ? null : this.outputTable.Replace( "'", "''" );
		}

		/// <summary>
		/// Appends each non-empty column value followed by a separator from StringTable. Example:
		/// "1 High St", "", "Leeds" gives "1 High St", separator, "Leeds", separator, so the result
		/// always ends with a separator unless it is empty. Values are not trimmed here, and DBNull
		/// values are skipped because their text is empty.
		/// </summary>
		private string MakeConcatenatedString( SQLiteDataReader reader ) {
			if( this.addressInfos == null ) {
				return null;
			}

			System.Text.StringBuilder sb = new System.Text.StringBuilder( 150 );

			foreach( FieldInfo fieldInfo in this.addressInfos ) {
				string fieldVal = reader.GetValue( fieldInfo.ItemIndex ).ToString();

				bool flag = fieldVal.Length > 0;

				if( flag ) {
					sb.Append( reader.GetValue( fieldInfo.ItemIndex ) );
					sb.Append( StringTable.Lookup( 41023 ) );
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// The organisation is the trimmed company column, or null when no company column is
		/// configured.
		/// </summary>
		private string GetOrganisation( SQLiteDataReader reader ) {
			string organisation = null;

			organisation = this.GetFieldValue( reader, this.companyInformation );

			return organisation;
		}

		/// <summary>
		/// Returns null only when no FieldInfo is configured. A configured column holding DBNull
		/// gives an empty string, since DBNull's text is empty; otherwise the value's text is
		/// returned with surrounding whitespace trimmed.
		/// </summary>
		private string GetFieldValue( SQLiteDataReader reader, FieldInfo fieldInfo ) {
			bool flag = fieldInfo == null;

			if( !flag ) {
				return reader.GetValue( fieldInfo.ItemIndex ).ToString().Trim();
			}

			return null;
		}

		/// <summary>
		/// Does nothing when no HeartBeat handler is attached.
		/// </summary>
		private void ReportStats( string msg, int thread, int cnt ) {
			if( this.HeartBeat != null ) {
				this.HeartBeat( msg, thread, cnt );
			}
		}

		/// <summary>
		/// Writes one lite-mode row from a DPSFinder. If reading its results throws
		/// DPSFinderException, the parameters are rebuilt as a NoMatch row with null DPS, barcode
		/// and checksum, so the insert still runs. Any other exception reaches Go's per-row catch
		/// with nothing written. The second parameter is always null.
		/// </summary>
		private void RecordResults( int recordID, DPSFinder dpsFinder ) {
			try {
				this.sQLCommand.Parameters.Clear();
				string dps = dpsFinder.DPS;

				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42010 ), recordID );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42014 ), null );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42028 ), dps );
				// The flag and the status enum are stored as their text, for example "True" or a
				// MatchState name.
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41245 ), dpsFinder.IsOrganisationDefault.ToString() );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41925 ), dpsFinder.Status.ToString() );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42109 ), dpsFinder.CustomerBarcode );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41782 ), dpsFinder.Checksum );
			}
			catch( DPSFinderException ) {
				this.sQLCommand.Parameters.Clear();
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42010 ), recordID );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42014 ), null );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42028 ), null );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41245 ), false.ToString() );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41925 ), DPSFinder.MatchState.NoMatch.ToString() );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42109 ), null );
				this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 41782 ), null );
			}

			this.sQLCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Writes one row from a BurstBase. A null result, a null result list or an empty list
		/// counts as no results. The shared command's parameters are cleared first, so values from
		/// the previous row cannot carry over.
		/// </summary>
		private void RecordOutcome( int recordID, BurstBase result, long timeTaken, string error, SydaVan.Core.PostZone.Indexes.SQLLite.PostZoneItem pzItem = null ) {
			bool noResults = result == null || result.ResultsList == null || result.ResultsList.Count == 0;

			this.sQLCommand.Parameters.Clear();

			if( noResults ) {
				if( this.lite ) {
					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42466 ), recordID );
					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42389 ), null );
					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42490 ), null );
				}
				else {
					this.WriteOutcome( result, null, recordID, timeTaken, this.sQLCommand, error, null );
				}
			}
			else {
				if( this.lite ) {
					// The lite path takes the UDPRN and DPS from the first result, not the
					// best-scored one.
					FullAddress firstResult = result.ResultsList[ 0 ];

					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42466 ), recordID );
					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42389 ), firstResult.UDPRN );
					this.sQLCommand.Parameters.AddWithValue( StringTable.Lookup( 42490 ), firstResult.DPS );
				}
				else {
					// The full path needs a BurstFull for BestResult; Go only passes BurstFull
					// objects here.
					ReturnAddress returnAddress = ( (BurstFull) result ).BestResult;

					this.WriteOutcome( result, returnAddress, recordID, timeTaken, this.sQLCommand, error, pzItem );
				}
			}

			this.sQLCommand.ExecuteNonQuery();
		}

		/// <summary>
		/// Adds the full-mode parameters in one of two shapes: a row with no address (burst or
		/// address is null) or a matched address. Both shapes end with WritePostZone, so the
		/// PostZone parameters are always present.
		/// </summary>
		private void WriteOutcome( BurstBase burst, ReturnAddress address, int recordID, long timeTaken, SQLiteCommand command, string error, SydaVan.Core.PostZone.Indexes.SQLLite.PostZoneItem pzItem = null ) {
			if( burst == null || address == null ) {
				command.Parameters.AddWithValue( StringTable.Lookup( 42560 ), recordID );
				command.Parameters.AddWithValue( StringTable.Lookup( 42502 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42539 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42544 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42558 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42947 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42961 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42977 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 43006 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42899 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 42848 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47273 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47195 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47164 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47373 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47382 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47396 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47395 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47415 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47419 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47822 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47836 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47835 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47851 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47805 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47730 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47639 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47662 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 47665 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 48442 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 48878 ), null );
				// Timing is written even when there is no address, so failed and unmatched rows
				// still record how long they took.
				command.Parameters.AddWithValue( StringTable.Lookup( 48891 ), timeTaken );
				command.Parameters.AddWithValue( StringTable.Lookup( 48787 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 48816 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 48735 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 48642 ), null );

				// With no burst at all, the parameter that otherwise holds the timed-out text or
				// MatchIndicator holds the exception description, or a fixed looked-up string when
				// there was no error.
				if( burst == null ) {
					command.Parameters.AddWithValue( StringTable.Lookup( 48686 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49091 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49126 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49146 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49049 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49059 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49083 ), error == null ? StringTable.Lookup( 48968 ) : error );
					command.Parameters.AddWithValue( StringTable.Lookup( 48977 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48993 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49015 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48900 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48917 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48923 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48957 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 45278 ), null );
				}
				else {
					string dps = null;
					string barcode = null;
					char? checksum = null;

					// A DPS, checksum and barcode are built only when both outcode and incode are
					// present and DeducedDPS is not empty. Example: outcode "AB1", incode "2CD"
					// and DPS "1A" give a checksum over "AB12CD1A"; the barcode is then built from
					// "AB12CD", "1A" and that checksum.
					if( !string.IsNullOrEmpty( burst.Outcode ) && !string.IsNullOrEmpty( burst.Incode ) ) {
						string postcode = string.Concat( burst.Outcode, burst.Incode );
						dps = burst.DeducedDPS;

						if( !string.IsNullOrEmpty( dps ) ) {
							checksum = new char?( DPSChecksum.Calculate( string.Concat( postcode, dps ) ) );
							barcode = CustomerBarcode.Create( postcode, dps, checksum.ToString() );
						}
					}

					command.Parameters.AddWithValue( StringTable.Lookup( 48686 ), dps );
					command.Parameters.AddWithValue( StringTable.Lookup( 49091 ), barcode );
					// Stored as a nullable char, so it is null whenever no DPS was deduced.
					command.Parameters.AddWithValue( StringTable.Lookup( 49126 ), checksum );
					command.Parameters.AddWithValue( StringTable.Lookup( 49146 ), burst.DeducedCountry );
					command.Parameters.AddWithValue( StringTable.Lookup( 49049 ), burst.Overseas.ToString() );
					command.Parameters.AddWithValue( StringTable.Lookup( 49059 ), burst.IncomingPostcodeStatus.ToString() );

					// A timed-out burst writes a fixed looked-up string in place of its
					// MatchIndicator.
					if( burst.TimedOut ) {
						command.Parameters.AddWithValue( StringTable.Lookup( 49083 ), StringTable.Lookup( 45206 ) );
					}
					else {
						command.Parameters.AddWithValue( StringTable.Lookup( 49083 ), burst.MatchIndicator.ToString() );
					}

					command.Parameters.AddWithValue( StringTable.Lookup( 48993 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48977 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 49015 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48900 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48917 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48923 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 48957 ), null );
					command.Parameters.AddWithValue( StringTable.Lookup( 45278 ), null );
				}

				// Rows without an address never get PostZone data.
				this.WritePostZone( command, null );
			}
			else {
				command.Parameters.AddWithValue( StringTable.Lookup( 42560 ), recordID );
				command.Parameters.AddWithValue( StringTable.Lookup( 42502 ), address.UDPRN );
				command.Parameters.AddWithValue( StringTable.Lookup( 42539 ), address.Organisation );
				command.Parameters.AddWithValue( StringTable.Lookup( 42544 ), address.Department );
				command.Parameters.AddWithValue( StringTable.Lookup( 45135 ), address.Premises );
				command.Parameters.AddWithValue( StringTable.Lookup( 42558 ), address.SubBuildingName );
				command.Parameters.AddWithValue( StringTable.Lookup( 42947 ), address.BuildingName );
				command.Parameters.AddWithValue( StringTable.Lookup( 42961 ), address.BuildingNumber );
				command.Parameters.AddWithValue( StringTable.Lookup( 42977 ), address.DependentThoroughfare );
				command.Parameters.AddWithValue( StringTable.Lookup( 43006 ), address.DependentThoroughfareDescriptor );
				command.Parameters.AddWithValue( StringTable.Lookup( 42899 ), address.Thoroughfare );
				command.Parameters.AddWithValue( StringTable.Lookup( 42848 ), address.ThoroughfareDescriptor );
				command.Parameters.AddWithValue( StringTable.Lookup( 47273 ), address.DoubleDependentLocality );
				command.Parameters.AddWithValue( StringTable.Lookup( 47195 ), address.DependentLocality );
				command.Parameters.AddWithValue( StringTable.Lookup( 47164 ), address.PostTown );
				command.Parameters.AddWithValue( StringTable.Lookup( 45069 ), address.County );
				command.Parameters.AddWithValue( StringTable.Lookup( 47373 ), address.Outcode );
				command.Parameters.AddWithValue( StringTable.Lookup( 47382 ), address.Incode );
				command.Parameters.AddWithValue( StringTable.Lookup( 47396 ), address.POBox );
				command.Parameters.AddWithValue( StringTable.Lookup( 47395 ), address.Households );
				command.Parameters.AddWithValue( StringTable.Lookup( 48686 ), address.DPS );
				command.Parameters.AddWithValue( StringTable.Lookup( 47415 ), address.ConcatenationIndicator );
				command.Parameters.AddWithValue( StringTable.Lookup( 47419 ), address.SmallUser );
				command.Parameters.AddWithValue( StringTable.Lookup( 47822 ), address.PostcodeType );

				// When UDPRN output is on, the address's UDPRN is looked up in UDPRNLookup and the
				// UDPRN found there is written. This assumes the lookup returns an item.
				if( this.useUDPRN ) {
					SydaVan.Core.PAF.Indexes.File.UDPRNItem udprnItem = UDPRNLookup.Instance.Find( address.UDPRN );
					command.Parameters.AddWithValue( StringTable.Lookup( 47836 ), udprnItem.UDPRN );
				}
				else {
					command.Parameters.AddWithValue( StringTable.Lookup( 47836 ), null );
				}

				command.Parameters.AddWithValue( StringTable.Lookup( 47835 ), address.Score.KeyStrokeScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47851 ), address.Score.WeightedScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47805 ), address.Score.OrganisationScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47730 ), address.Score.BuildingScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47639 ), address.Score.ThoroughfareScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47662 ), address.Score.TownScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 47665 ), address.Score.PostcodeScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 48442 ), address.Score.TopScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 48878 ), address.Score.BottomScore );
				command.Parameters.AddWithValue( StringTable.Lookup( 48891 ), timeTaken );
				command.Parameters.AddWithValue( StringTable.Lookup( 49146 ), burst.DeducedCountry );
				command.Parameters.AddWithValue( StringTable.Lookup( 49049 ), burst.Overseas.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 49059 ), burst.IncomingPostcodeStatus.ToString() );

				if( burst.TimedOut ) {
					command.Parameters.AddWithValue( StringTable.Lookup( 49083 ), StringTable.Lookup( 45206 ) );
				}
				else {
					command.Parameters.AddWithValue( StringTable.Lookup( 49083 ), burst.MatchIndicator.ToString() );
				}

				command.Parameters.AddWithValue( StringTable.Lookup( 48977 ), address.Score.ThoroughfareChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48993 ), address.Score.AddressChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 49015 ), address.Score.TownChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48900 ), address.Score.PostcodeChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48917 ), address.Score.HouseChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48923 ), address.Score.FlatChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48957 ), address.Score.BuildingChanged.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 45278 ), address.Score.OrganisationChanged.ToString() );

				string dps = address.DPS;
				string postcode = string.Concat( address.Outcode, address.Incode );
				// Unlike the no-address path, the checksum and barcode here are always computed,
				// from the matched address's own postcode and DPS.
				char checksum = DPSChecksum.Calculate( string.Concat( postcode, dps ) );

				command.Parameters.AddWithValue( StringTable.Lookup( 49091 ), CustomerBarcode.Create( postcode, dps, checksum.ToString() ) );
				command.Parameters.AddWithValue( StringTable.Lookup( 49126 ), checksum );

				// The alias flag exists only on AddressScorer, so the score is cast, which assumes
				// that concrete type; the county names come from the address's Counties.
				SydaVan.Core.PAF.Score.AddressScorer scorer = (SydaVan.Core.PAF.Score.AddressScorer) address.Score;
				FullAddress fullAddress = address;

				command.Parameters.AddWithValue( StringTable.Lookup( 48787 ), scorer.AliasUsed.ToString() );
				command.Parameters.AddWithValue( StringTable.Lookup( 48816 ), fullAddress.Counties.FormerPostalCounty );
				command.Parameters.AddWithValue( StringTable.Lookup( 48735 ), fullAddress.Counties.TraditionalCounty );
				command.Parameters.AddWithValue( StringTable.Lookup( 48642 ), fullAddress.Counties.AdministrativeCounty );

				// pzItem is non-null only when Go found exactly one result and a PostZone record
				// for its postcode.
				this.WritePostZone( command, pzItem );
			}
		}

		/// <summary>
		/// Always adds the same 13 parameter names: with null values when there is no item, or with
		/// the item's fields otherwise. This way the command carries a complete parameter set
		/// either way.
		/// </summary>
		private void WritePostZone( SQLiteCommand command, SydaVan.Core.PostZone.Indexes.SQLLite.PostZoneItem pzItem = null ) {
			if( pzItem == null ) {
				command.Parameters.AddWithValue( StringTable.Lookup( 46068 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 46049 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45633 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45742 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 46017 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45568 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45642 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45656 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45758 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45591 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45672 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 45692 ), null );
				command.Parameters.AddWithValue( StringTable.Lookup( 46035 ), null );
			}
			else {
				command.Parameters.AddWithValue( StringTable.Lookup( 46068 ), pzItem.IntroductionDate );
				command.Parameters.AddWithValue( StringTable.Lookup( 46049 ), pzItem.GridN );
				command.Parameters.AddWithValue( StringTable.Lookup( 45633 ), pzItem.GridE );
				command.Parameters.AddWithValue( StringTable.Lookup( 45742 ), pzItem.GridStatus );
				command.Parameters.AddWithValue( StringTable.Lookup( 46017 ), pzItem.GridStatusCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 45568 ), pzItem.CountryCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 45642 ), pzItem.CountyCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 45656 ), pzItem.DistrictCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 45758 ), pzItem.NhsCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 45591 ), pzItem.NhsRegion );
				command.Parameters.AddWithValue( StringTable.Lookup( 45672 ), pzItem.UserType );
				command.Parameters.AddWithValue( StringTable.Lookup( 45692 ), pzItem.WardCode );
				command.Parameters.AddWithValue( StringTable.Lookup( 46035 ), pzItem.WardStatus );
			}
		}
		#endregion
	}
}
