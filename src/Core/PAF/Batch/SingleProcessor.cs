using System;
using System.Diagnostics;
using System.Threading;
using SydaVan.Core.Indexes;
using NLog;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>
    /// Provides methods to run the processor on a single thread/task/job
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class SingleProcessor : SydaVan.Core.PAF.Batch.ISingleProcessor
    {
        #region private variables

        private string pafDBPath;

        private bool isLite;

        private bool useFullAddressBurstMethod;

        private System.Threading.Thread loaderThread;

        private Settings savedSettings;

        /// <summary>
        /// Starts false and is set to true under lock once the background load finishes. Update can
        /// later reset it to null, so code reading it must handle three states, not two.
        /// </summary>
        private System.Nullable<System.Boolean> dataLoaded = new System.Nullable<System.Boolean>(false);

        /// <summary>
        /// Compiled once per instance and reused by every GetPAFS call to split the comma-separated
        /// input into fields.
        /// </summary>
        private System.Text.RegularExpressions.Regex splitRegex = new System.Text.RegularExpressions.Regex(StringTable.Lookup(64118));

        #endregion
        public event SingleProcessor.HeartBeatHandler HeartBeat;

        /// <summary>
        /// Loads the databases into memory
        /// </summary>
        /// <param name="BurstDBFile">The path and name of the Burst file (Burst.db)</param>
        /// <param name="PAFDBPath">The path of the PAF database files (not including the file name)</param>
        /// <param name="MatchDBPath">The path of the match database file (not including the file name)</param>
        /// <param name="lite">When set to true then no data is loaded but instead all the code handling data is setup. This is best used for testing.</param>
        public void Initialise(string BurstDBFile, string PAFDBPath, string MatchDBPath, bool lite = false, bool liteUseFullAddressBurstMethod = false)
        {
            // These values are stored before the loader thread is created, so they are already in
            // place when LoadInBackground runs.
            this.pafDBPath = PAFDBPath;
            this.isLite = lite;
            this.useFullAddressBurstMethod = liteUseFullAddressBurstMethod;
            // The three paths are combined into one database settings object before anything is
            // loaded. The lite flag is passed on here as well.
            DBSettings dbserts = Shared.InitialisePAF(PAFDBPath, BurstDBFile, MatchDBPath);
            Shared.LoadPAFInformationIntoMemory(dbserts, true, lite);
            Debug.WriteLine(StringTable.Lookup(60476));
            Console.WriteLine(StringTable.Lookup(60476));
            // The thread handle is kept in loaderThread. This call and the one after it both act
            // on that same thread object.
            this.loaderThread = ThreadStarter.Start(LoadInBackground);
            loaderThread.Join();
        }

        /// <summary>
        /// Gets the PAF output using default values and settings
        /// </summary>
        /// <param name="Company">First line of address</param>
        /// <param name="Department">Second line of address</param>
        /// <param name="Add1">Third line of address</param>
        /// <param name="Add2">Fourth line of address</param>
        /// <param name="Add3">Fifth line of address</param>
        /// <param name="Add4">Sixth line of address</param>
        /// <param name="Add5">Seventh line of address</param>
        /// <param name="Add6">Eighth line of address</param>
        /// <param name="Add7">Ninth line of address</param>
        /// <param name="Add8">Tenth line of address</param>
        /// <param name="Add9">Eleventh line/Posttown line of address</param>
        /// <returns></returns>
        public PAFOutputData GetPAFUsingDefaults(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9)
        {
            // Fresh default settings are built on every call here, not shared between calls.
            return this.GetPAF(Company, Department, Add1, Add2, Add3, Add4, Add5, Add6, Add7, Add8, Add9, new Settings(true));
        }

        /// <summary>
        /// Gets the PAF outuput with the option to change the settings from default values
        /// </summary>
        /// <param name="Company">First line of address</param>
        /// <param name="Department">Second line of address</param>
        /// <param name="Add1">Third line of address</param>
        /// <param name="Add2">Fourth line of address</param>
        /// <param name="Add3">Fifth line of address</param>
        /// <param name="Add4">Sixth line of address</param>
        /// <param name="Add5">Seventh line of address</param>
        /// <param name="Add6">Eighth line of address</param>
        /// <param name="Add7">Ninth line of address</param>
        /// <param name="Add8">Tenth line of address</param>
        /// <param name="Add9">Eleventh line/Posttown line of address</param>
        /// <param name="PAFsettings">Sets the default settings. To change settings use the 
        /// <see cref="SydaVan.Core.PAF.Batch.SingleProcessor.GetDefaultSettings">GetDefaultSettings</see> method and
        /// <see cref="SydaVan.Core.PAF.Batch.SingleProcessor.SetSettings">SetSettings</see> method.</param>
        /// <remarks>Adress 11 is included to associate Posttown with outbound data.</remarks>
        /// <returns></returns>
        public PAFOutputData GetPAF(string Company, string Department, string Add1, string Add2, string Add3, string Add4, string Add5, string Add6, string Add7, string Add8, string Add9, Settings PAFsettings)
        {
            Settings settings;
            string outbound;
            BurstFull burst;

            // Runs before the settings are resolved and the lines are combined, the same as in
            // GetPAFS, so both entry points do the same preliminary step on this instance.
            this.Update(string.Empty, 0);

            settings = PAFsettings;

            // Department and Add1 to Add9 are combined into one outbound value. Company is not
            // part of it and is passed on its own to the matcher.
            outbound = string.Join(", ", Array.FindAll(new[] {
						Department,
						Add1,
						Add2,
						Add3,
						Add4,
						Add5,
						Add6,
						Add7,
						Add8,
						Add9
					}, l => !string.IsNullOrWhiteSpace(l)));

            // -1 is passed the same way in GetPAFS. Changing it in one place and not the other
            // would make the two entry points behave differently.
            burst = new BurstFull(Company, outbound, -1, settings, null, false, null);

            return new PAFOutputData(burst);
        }

        /// <summary>
        /// Gets the PAF output using default values and settings when using a CSV input string. The data is expected to be
        /// in the following order.Burst,Department,Add1,Add2,Add3,Add4,Add5,Add6,Add7,Add8,Add9. You must manually change
        /// settings as only the defaults are used here.
        /// </summary>
        /// <param name="data">Sets the input data. Input data is not case sensitive.</param>
        public string GetPAFUsingDefaultsS(string data)
        {
            return this.GetPAFS(data, new Settings(true));
        }

        /// <summary>
        /// Gets the PAF output wiht the option to change settings and when using a CSV input string. The data is expected to be
        /// in the following order.Burst,Department,Add1,Add2,Add3,Add4,Add5,Add6,Add7,Add8,Add9. You must change
        /// settings using the <see cref="SetSettings">SetSettings</see> method.
        /// </summary>
        /// <param name="data">Sets the input data. Input data is not case sensitive.</param>
        /// <param name="PAFsettings">Sets the default settings. To change settings use the
        /// <see cref="SydaVan.Core.PAF.Batch.SingleProcessor.GetDefaultSettings">GetDefaultSettings</see> method and
        /// <see cref="SydaVan.Core.PAF.Batch.SingleProcessor.SetSettings">SetSettings</see> method.</param>
        /// <returns></returns>
        public string GetPAFS(string data, Settings PAFsettings)
        {
            Settings settings;
            string[] bits;
            BurstFull burst;
            PAFOutputData output;
            bool hasElevenFields;

            this.Update(string.Empty, 0);

            settings = PAFsettings;

            bits = this.splitRegex.Split(data);

            // The split must give exactly 11 fields, or the call throws before any matching runs.
            // Fewer or extra commas in the input, for example a 10-field line, are rejected here
            // rather than padded or truncated.
            hasElevenFields = bits.Length == 11;
            if (!(hasElevenFields))
            {
                throw new Exception(StringTable.Lookup(63952));
            }


            // Removes at most one leading and one trailing double quote per field, so "High
            // Street" becomes High Street. Inner quotes and doubled quotes are left as they are.
            // Null fields, and fields for which StringLength.OrZero does not return above zero, are skipped.
            for (int i = 0; i < bits.Length; i++)
            {
                string curVal = bits[i];
                bool hasText;
                if (curVal == null)
                {
                    hasText = false;
                }
                else { hasText = StringLength.OrZero(curVal) > 0; }
                if (hasText)
                {
                    if (bits[i][0] == '"') { bits[i] = bits[i].Remove(0, 1); }
                    // The length is checked again because stripping the leading quote can empty
                    // the field. A field holding just one quote character becomes empty after the
                    // first strip, so the trailing check must not index position -1.
                    if (StringLength.OrZero(bits[i]) > 0 && bits[i][StringLength.OrZero(bits[i]) - 1] == '"') { bits[i] = bits[i].Remove(StringLength.OrZero(bits[i]) - 1, 1); }
                }
            }

            // Ten fields, bits[1] to bits[10], form the outbound lines. bits[0] goes separately
            // as the first argument below. This field layout matches GetPAF, which sends Company
            // separately and ten lines as outbound. Keep the two in step when changing either.
            var outbound = string.Join(", ", Array.FindAll(new[] {bits[1],
						bits[2],
						bits[3],
						bits[4],
						bits[5],
						bits[6],
						bits[7],
						bits[8],
						bits[9],
						bits[10]
					}, l => !string.IsNullOrWhiteSpace(l)));

            // The same -1, null, false and null trailing arguments are used as in GetPAF, so both
            // entry points match the same way apart from how the input is split.
            burst = new BurstFull(bits[0], outbound, -1, settings, null, false, null);

            output = new PAFOutputData(burst);
            // A null match result gives a null string back to the caller rather than an empty one.
            return output != null ? NullSafeText.ToText(output) : null;
        }

        /// <summary>
        /// Gets a Settings object with the system defaults applied. Used for changing individual settings. 
        /// Systems defaults should work well in most cases.
        /// </summary>
        /// <returns></returns>
        public Settings GetDefaultSettings()
        {
            // Each call returns a new object built with the same argument as GetPAFUsingDefaults,
            // so callers can change it without affecting other calls.
            return new Settings(true);
        }

        /// <summary>
        /// Gets a settings object.
        /// </summary>
        /// <param name="postcodeLUPWeight">The weight for Post LUP's, this is typically 4 for postcode</param>
        /// <param name="tfareLUPWeight">The weight for Tfare LUP's, This is typically 3 for organisation</param>
        /// <param name="townLUPWeight">The weight for Post Town LUP's, this is typcally 3 for post town</param>
        /// <param name="organisationLUPWeight">The weight for Organisation LUP's, this is typically 2 for organisation and 1 for thoroughfare</param>
        /// <param name="phraseLUPWeight">The weight for Phrase LUP's</param>
        /// <param name="buildingNumberLUPWeight">The weight for Building Number LUP's</param>
        /// <param name="postcodeDisregard">True or false for the postcode to be searched for</param>
        /// <param name="tfareDisregard">True or false for the tfare to be searched for</param>
        /// <param name="townDisregard">True or false for the post town to be searched for</param>
        /// <param name="organisationDisregard">True or false for the organisation to be searched for</param>
        /// <param name="phraseDisregard">True or false for the phrase to be searched for</param>
        /// <param name="buildinNumberDisregard">True or false for the buiding number to be searched for</param>
        /// <param name="outcodeScoreWeight" >Sets the outcode Score Weight. Score weight affect the sorting of the output when scoring and normalising the</param>
        /// <param name="incodeScoreWeight">Sets incode Score Weight. Score weight affect the sorting of the output when scoring and normalising </param>
        /// <param name="tfareScoreWeight">Sets tfare Score Weight. Score weight affect the sorting of the output when scoring and normalising </param>
        /// <param name="townScoreWeight">Sets town Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="organisationScoreWeight">Sets organisation Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="buildingScoreNumberWeight">Sets building Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="weightScoreThreshold">The weightScoreThreshold is used to reduce the risk of recursion. It prevents any LUP match where one of the component LUP's has a weigh greater than the WeightScoreThreshold, is matched in isolation</param>
        /// <param name="adjustPostcode">True False toggle to allow the postcode to be adjusted faulty to identify alternative possible addresses</param>
        /// <param name="retryOutBoundOnly">True False toggle to only retry outbound if adjust postcode is true</param>
        /// <param name="matchBuilding">Boolean to set matching the building a standard or old MK</param>
        /// <param name="timeoutInMilliSeconds">The number of millisends to timeout a thread</param>
        /// <returns></returns>
        public Settings GetSettings(byte postcodeLUPWeight,
                byte tfareLUPWeight,
                byte townLUPWeight,
                byte organisationLUPWeight,
                byte phraseLUPWeight,
                byte buildingNumberLUPWeight,
                bool postcodeDisregard,
                bool tfareDisregard,
                bool townDisregard,
                bool organisationDisregard,
                bool phraseDisregard,
                bool buildinNumberDisregard,
                byte outcodeScoreWeight,
                byte incodeScoreWeight,
                byte tfareScoreWeight,
                byte townScoreWeight,
                byte organisationScoreWeight,
                byte buildingScoreNumberWeight,
                int weightScoreThreshold,
                bool adjustPostcode,
                bool retryOutBoundOnly,
                SydaVan.Core.PAF.Batch.Settings.MatchBuildings matchBuilding,
                int timeoutInMilliSeconds,
            bool includeUDPRN,
            bool matchFlatsOnlyOnMR,
            bool matchFlatsRegardless
            )
        {
            // The trailing literal arguments are fixed for every caller. The three options that
            // callers can set (UDPRN, flats on MR, flats regardless) are applied afterwards
            // through their own setters. The same sequence appears in SetSettings, so keep both in
            // step.
            Settings nss1 = new Settings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildingNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuilding, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);

            nss1.IncludeUDPRN = includeUDPRN;

            nss1.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;

            nss1.MatchFlatsRegardless = matchFlatsRegardless;

            return nss1;
        }

        /// <summary>
        /// Sets the settings object. Use this method if you want to change individual settings and it will save those
        /// settings as the new defaults that can be used for GetPAF and GetPAFS methods.
        /// </summary>
        /// <param name="postcodeLUPWeight">The weight for Post LUP's</param>
        /// <param name="tfareLUPWeight">The weight for tfare LUP's</param>
        /// <param name="townLUPWeight">The weight for Post Town LUP's</param>
        /// <param name="organisationLUPWeight">The weight for organisation LUP's</param>
        /// <param name="phraseLUPWeight">The weight for Phrase LUP's</param>
        /// <param name="buildinNumberLUPWeight">The weight for Building Number LUP's</param>
        /// <param name="postcodeDisregard">True or false for the postcode to be searched for</param>
        /// <param name="tfareDisregard">True or false for the tfare to be searched for</param>
        /// <param name="townDisregard">True or false for the post town to be searched for</param>
        /// <param name="organisationDisregard">True or false for the organisation to be searched for</param>
        /// <param name="phraseDisregard">True or false for the phrase to be searched for</param>
        /// <param name="buildinNumberDisregard">True or false for the buiding number to be searched for</param>
        /// <param name="outcodeScoreWeight">Sets the outcode Score Weight. Score weight affect the sorting of the output when scoring and normalising the</param>
        /// <param name="incodeScoreWeight">Sets incode Score Weight. Score weight affect the sorting of the output when scoring and normalising </param>
        /// <param name="tfareScoreWeight">Sets tfare Score Weight. Score weight affect the sorting of the output when scoring and normalising </param>
        /// <param name="townScoreWeight">Sets town Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="organisationScoreWeight">Sets organisation Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="buildingScoreNumberWeight">Sets building Score Weight. Score weight affect the sorting of the output when scoring and normalising</param>
        /// <param name="weightScoreThreshold">The weightScoreThreshold is used to reduce the risk of recursion. It prevents any LUP match where one of the component LUP's has a weigh greater than the WeightScoreThreshold, is matched in isolation</param>
        /// <param name="adjustPostcode">True False toggle to allow the postcode to be adjusted faulty to identify alternative possible addresses</param>
        /// <param name="retryOutBoundOnly">True False toggle to only retry outbound if adjust postcode is true</param>
        /// <param name="matchBuildingMethod">Boolean to set matching the building a standard or old MK</param>
        /// <param name="timeoutInMilliSeconds">The number of millisends to timeout a thread</param>
        public void SetSettings(byte postcodeLUPWeight,
                byte tfareLUPWeight,
                byte townLUPWeight,
                byte organisationLUPWeight,
                byte phraseLUPWeight,
                byte buildinNumberLUPWeight,
                bool postcodeDisregard,
                bool tfareDisregard,
                bool townDisregard,
                bool organisationDisregard,
                bool phraseDisregard,
                bool buildinNumberDisregard,
                byte outcodeScoreWeight,
                byte incodeScoreWeight,
                byte tfareScoreWeight,
                byte townScoreWeight,
                byte organisationScoreWeight,
                byte buildingScoreNumberWeight,
                int weightScoreThreshold,
                bool adjustPostcode,
                bool retryOutBoundOnly,
                SydaVan.Core.PAF.Batch.Settings.MatchBuildings matchBuildingMethod,
                int timeoutInMilliSeconds,
                bool includeUDPRN,
            bool matchFlatsOnlyOnMR,
            bool matchFlatsRegardless
            )
        {
            // Same construction as GetSettings, but the result replaces savedSettings instead of
            // being returned. Each call rebuilds the whole object, so every option must be passed
            // again, not just the one being changed.
            savedSettings = new Settings(postcodeLUPWeight, tfareLUPWeight, townLUPWeight, organisationLUPWeight, phraseLUPWeight, buildinNumberLUPWeight, postcodeDisregard, tfareDisregard, townDisregard, organisationDisregard, phraseDisregard, buildinNumberDisregard, outcodeScoreWeight, incodeScoreWeight, tfareScoreWeight, townScoreWeight, organisationScoreWeight, buildingScoreNumberWeight, weightScoreThreshold, adjustPostcode, retryOutBoundOnly, matchBuildingMethod, timeoutInMilliSeconds, false, false, false, true, false, false, true, false, false);
            savedSettings.IncludeUDPRN = includeUDPRN;
            savedSettings.MatchFlatsOnlyOnMR = matchFlatsOnlyOnMR;
            savedSettings.MatchFlatsRegardless = matchFlatsRegardless;
        }

        /// <summary>
        /// Not supported. The given handler is ignored; subscribe to the
        /// <see cref="HeartBeat">HeartBeat</see> event instead.
        /// </summary>
        /// <param name="updateEvent"></param>
        public void AddHandler(BatchProcessor.HeartBeatHandler updateEvent)
        {
        }

        /// <summary>
        /// Marked visible to COM so the host can call this overload directly.
        /// </summary>
        [System.Runtime.InteropServices.ComVisibleAttribute(true)]
        public void Update(string msg, int JobID, int c)
        {
            bool iss;
            // Event forwarding happens only when a subscriber is attached. The load-state check
            // below runs whether or not anyone is listening.
            if (HeartBeat != null)
            {
                // Messages with job id -1 that compare equal to this one looked-up string are not
                // forwarded to subscribers. Any other message, or this text under a different job
                // id, is passed through.
                iss = JobID == -1 && string.Equals(msg, StringTable.Lookup(63814), StringComparison.OrdinalIgnoreCase);
                if (!iss) { HeartBeat?.Invoke(msg, JobID, c); }
            }
            // dataLoaded is copied to a local before testing, so the check works on one consistent
            // value even if the loader thread writes the field meanwhile.
            System.Nullable<bool> loaded = dataLoaded;
            bool isLoaded = loaded.HasValue == true ? loaded.Value : false;
            if (isLoaded)
            {
                // The write is taken under the same lock LoadInBackground uses when setting the
                // flag to true, so the two writers cannot interleave.
                lock (this) { dataLoaded = null; }
            }
        }

        /// <summary>
        /// Always sends job id 0, so the -1 filter in the other overload never applies to these
        /// messages.
        /// </summary>
        public void Update(string msg, int c)
        {
            this.HeartBeat?.Invoke(msg, 0, c);
        }

        public string GetVersion()
        {
            return StringTable.Lookup(64171);
        }

        private void LoadInBackground()
        {
            SydaVan.Core.PAF.Resources.Static.SetMatchMethod();
            // This lock pairs with the one in Update. The flag becomes true only after
            // Static.SetMatchMethod has returned.
            lock (this)
            {
                dataLoaded = true;
            }
            // Sent with job id -1 and count -1 after the flag has been set.
            this.Update(StringTable.Lookup(64184), -1, -1);
        }

        /// <summary>
        /// Hidden from COM because the delegate type cannot be exposed as a COM interface. COM
        /// clients get the event through the class's interface instead.
        /// </summary>
        [System.Runtime.InteropServices.ComVisible(false)]
        public delegate void HeartBeatHandler(string Message, int ThreadID, int count);
    }
}
