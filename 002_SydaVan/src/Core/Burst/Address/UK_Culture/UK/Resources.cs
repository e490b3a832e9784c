/*
 * Loads and holds the UK address lookup data that the rest of the program reads through static
 * getters: 46 ResourceDictionary lookups, three sorted ResourceList collections, a group of
 * character Sets and five descriptive strings, all read from one SQLite resource file. The static
 * constructor fills only NumericTypes, so every other getter returns null until SetupResources has
 * run. SetupResources opens the connection, checks the file's version, reads the descriptive
 * strings through SetupResourceDetails, loads each lookup, closes the connection and then builds
 * the character Sets, which need no database. Calling SetupResources again replaces every loaded
 * field with new objects, while callers that kept an earlier reference still hold the old one.
 * GetStyledFromResource is a string extension that swaps text for its styled form taken from any
 * one of these dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UKCountry;
using SydaVan.Core.Burst;
using SydaVan.Core.Burst.Globals;
using SydaVan.Core.Burst.Resources;
using SydaVan.Core.Burst.Base;
using System.Data.SQLite;
using SydaVan.Core.Burst.Logging;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Burst.Configuration;
using SydaVan.Core.Burst.String;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK {
    /// <summary>
    /// Resources for the Tokeniser UK
    /// </summary>
    public static class Resources {
        /// <summary>
        /// Runs once, before the first use of any member of this class, so NumericTypes is usable
        /// even before SetupResources is called.
        /// </summary>
        static Resources() {

            // Holds eight word types, and membership tests are hashed lookups on the enum value.
            // The field is public and not read-only, so any code that adds or removes a type
            // changes the result for every later caller.
            NumericTypes = new HashSet<UKWordTypes>(new UKWordTypes[] {    UKWordTypes.LeadingNumber, 
                                                                           UKWordTypes.TrailingNumber,
                                                                           UKWordTypes.HasNumbers,
                                                                           UKWordTypes.SingleAlpha,
                                                                           UKWordTypes.TwoAlpha,
                                                                           UKWordTypes.NumberWithEmbeddedHypen,
                                                                           UKWordTypes.NumberWithEmbeddedSlash,
                                                                           UKWordTypes.NumberWithTrailingAlpha });

        }

        /// <summary>
        /// Word types that are treated as numeric
        /// </summary>
        public static HashSet<UKWordTypes> NumericTypes;

        #region Stats

        /// <summary>
        /// These five strings are written only by SetupResourceDetails. If the SystemValues table
        /// has no row for a field, that field becomes an empty string rather than null, because
        /// Convert.ToString turns DBNull into an empty string.
        /// </summary>
        private static string desc;
        private static string buildDate;
        private static string notice;
        private static string extraInfo;
        private static string version;

        /// <summary>
        /// Description of the dictionaries 
        /// </summary>
        public static string Desc { get { return desc; } }

        /// <summary>
        /// Desc
        /// </summary>
        public static string BuildDate { get { return buildDate; } }

        /// <summary>
        /// Desc
        /// </summary>
        public static string Notice { get { return notice; } }

        /// <summary>
        /// Desc
        /// </summary>
        public static string ExtraInfo { get { return extraInfo; } }


        /// <summary>
        /// Desc
        /// </summary>
        public static string VersionNumber { get { return version; } }

        #endregion

        #region Field Declarations

        /// <summary>
        /// Every dictionary field is private and is assigned only inside SetupResources, so it
        /// stays null until that method has run. Each field is replaced by a new object on every
        /// later call.
        /// </summary>
        private static ResourceDictionary ukAreaDictionary;
        private static ResourceDictionary ukBlockDictionary;
        private static ResourceDictionary ukBuildingDictionary;
        private static ResourceDictionary ukCompanyDictionary;
        private static ResourceDictionary ukCompanyKnownDictionary;
        private static ResourceDictionary ukCompassDictionary;
        private static ResourceDictionary ukCountyDictionary;
        private static ResourceDictionary ukDepartmentDictionary;
        private static ResourceDictionary ukDirectionalDictionary;
        private static ResourceDictionary ukEstateDictionary;
        private static ResourceDictionary ukFlatDictionary;
        private static ResourceDictionary ukRoomDictionary;
        private static ResourceDictionary ukFloorDictionary;
        private static ResourceDictionary ukHouseNumberDictionary;
        private static ResourceDictionary ukIndustrialDictionary;
        private static ResourceDictionary ukAndDictionary;
        private static ResourceDictionary ukInstitutionalDictionary;
        private static ResourceDictionary ukJobTitleDictionary;
        private static ResourceDictionary ukJoinLinesDictionary;
        private static ResourceDictionary ukLettingsDictionary;
        private static ResourceDictionary ukPOBoxDictionary;
        private static ResourceDictionary ukProvinceDictionary;
        private static ResourceDictionary ukShireEndingsDictionary;
        private static ResourceDictionary ukSplitLinesDictionary;
        private static ResourceDictionary ukTFareJoinDictionary;
        private static ResourceDictionary ukTFareKnownDictionary;
        private static ResourceDictionary ukTFareLeftDictionary;
        private static ResourceDictionary ukTFareRightDictionary;
        private static ResourceDictionary ukTokenClashDictionary;
        private static ResourceDictionary ukTownEndingJoinDictionary;
        private static ResourceDictionary ukCompanyEndingJoinDictionary;
        private static ResourceDictionary ukTraceElementDictionary;
        private static ResourceDictionary ukZIPExceptionDictionary;
        private static ResourceDictionary ukZIPFormatsDictionary;
        private static ResourceDictionary ukBFPOFormatsDictionary;
        private static ResourceDictionary ukZIPTokensDictionary;
        private static ResourceDictionary ukTownDictionary;
        private static ResourceDictionary ukCareOfDictionary;
        /// <summary>
        /// This field, ukRule, ukNumericFormats, ukNumericFormatsAddressEnd, ukC4 and ukTownFinder
        /// are loaded through shorter FromSQLiteQuery overloads, and SetupResources sets no
        /// ReplacementBehaviour on any of them.
        /// </summary>
        private static ResourceDictionary ukLevel1;
        private static ResourceDictionary ukRule;
        private static ResourceDictionary ukNumericFormats;
        private static ResourceDictionary ukNumericFormatsAddressEnd;
        private static ResourceDictionary ukC4;
        private static ResourceDictionary ukTownFinder;
        private static ResourceDictionary ukOrgAliasDictionary;
        private static ResourceDictionary ukBuildingAliasDictionary;

        /// <summary>
        /// These three lists are sorted with Functions.CompareItemsByLength as soon as they are
        /// loaded, so readers see them in that order and not in query order.
        /// </summary>
        private static ResourceList ukRuleParts;
        private static ResourceList ukJoinLines;
        private static ResourceList ukSplitLines;        

        /// <summary>
        /// Seven Sets, indexed 0 to 6, built in SetupResources after the connection has closed.
        /// Indexes 3 to 6 are built from the same letter string but are separate Set objects.
        /// </summary>
        private static Set[] postCodeAlpha;
        /// <summary>
        /// Built from a fixed string of letters, not digits, whatever the field name suggests.
        /// </summary>
        private static Set postCodeNumeric;
        /// <summary>
        /// Built from the ten digits plus a space, so the space counts as a member of the Set.
        /// </summary>
        private static Set bfpoNumeric;

        #endregion

        #region Getters

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKAreaDictionary { get { return ukAreaDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKBlockDictionary { get { return ukBlockDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKBuildingDictionary { get { return ukBuildingDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCompanyDictionary { get { return ukCompanyDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCompanyKnownDictionary { get { return ukCompanyKnownDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCompassDictionary { get { return ukCompassDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCountyDictionary { get { return ukCountyDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKDepartmentDictionary { get { return ukDepartmentDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKDirectionalDictionary { get { return ukDirectionalDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKEstateDictionary { get { return ukEstateDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKFlatDictionary { get { return ukFlatDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKRoomDictionary { get { return ukRoomDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKFloorDictionary { get { return ukFloorDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKHouseNumberDictionary { get { return ukHouseNumberDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKIndustrialDictionary { get { return ukIndustrialDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKAndDictionary { get { return ukAndDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKInstitutionalDictionary { get { return ukInstitutionalDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKJobTitleDictionary { get { return ukJobTitleDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKJoinLinesDictionary { get { return ukJoinLinesDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKLettingsDictionary { get { return ukLettingsDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKPOBoxDictionary { get { return ukPOBoxDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKProvinceDictionary { get { return ukProvinceDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKShireEndingsDictionary { get { return ukShireEndingsDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKSplitLinesDictionary { get { return ukSplitLinesDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTFareJoinDictionary { get { return ukTFareJoinDictionary; } }


        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTFareKnownDictionary { get { return ukTFareKnownDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTFareLeftDictionary { get { return ukTFareLeftDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTFareRightDictionary { get { return ukTFareRightDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTokenClashDictionary { get { return ukTokenClashDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTownEndingJoinDictionary { get { return ukTownEndingJoinDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCompanyEndingJoinDictionary { get { return ukCompanyEndingJoinDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTraceElementDictionary { get { return ukTraceElementDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKZIPExceptionDictionary { get { return ukZIPExceptionDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKZIPFormatsDictionary { get { return ukZIPFormatsDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKBFPOFormatsDictionary { get { return ukBFPOFormatsDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKZIPTokensDictionary { get { return ukZIPTokensDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTownDictionary { get { return ukTownDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKCareOfDictionary { get { return ukCareOfDictionary; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKLevel1 { get { return ukLevel1; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKRule { get { return ukRule; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKNumericFormats { get { return ukNumericFormats; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKNumericFormatsAddressEnd { get { return ukNumericFormatsAddressEnd; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKC4 { get { return ukC4; } }

        /// <summary>
        /// The ResourceDictionary for UK
        /// </summary>
        public static ResourceDictionary UKTownFinder { get { return ukTownFinder; } }

        /// <summary>
        /// Org alias lookup
        /// </summary>
        public static ResourceDictionary UKOrgAliasDictionary { get { return ukOrgAliasDictionary; } }

        /// <summary>
        /// Building alias lookup
        /// </summary>
        public static ResourceDictionary UKBuildingAliasDictionary { get { return ukBuildingAliasDictionary; } }


        /// <summary>
        /// Type Rules
        /// </summary>
        public static ResourceList UKRuleParts { get { return ukRuleParts; } }

        /// <summary>
        /// The ResourceList for UK
        /// </summary>
        public static ResourceList UKJoinLines { get { return ukJoinLines; } }

        /// <summary>
        /// The ResourceList for UK
        /// </summary>
        public static ResourceList UKSplitLines { get { return ukSplitLines; } }

		/// <summary>
		/// Alphabetic parts of postcode
		/// </summary>
		public static Set[] PostCodeAlpha { get { return postCodeAlpha; } }

		/// <summary>
		/// Numeric Set for postcodes
		/// </summary>
		public static Set PostCodeNumeric { get { return postCodeNumeric; } }

		/// <summary>
		/// Numeric Set for BFPO
		/// </summary>
		public static Set BFPONumeric { get { return bfpoNumeric; } }

		#endregion

		/// <summary>
		/// Must complete before any getter other than NumericTypes returns a value. If the attach
		/// or version checks fail, it throws a configuration exception before any lookup is loaded.
		/// A failure part way through the loads leaves the fields assigned so far in place and the
		/// rest unchanged.
		/// </summary>
		public static void SetupResources()   {

            // The using block disposes the connection when the block ends, so every load that
            // needs the database sits inside it. The file detail comes from the global
            // configuration, keyed by GlobalResourceName.UKAddress.
            using (SQLiteConnection cn = SqLiteHelper.NewConAndAttachResourceFile(Globals.Globals.Config.DBFile.GetFileDetail(GlobalResourceName.UKAddress), true)) {
                try {
                    // The attach version check runs only when a database password is configured.
                    // The dictionary version assertion below it runs in every case.
                    if (DB.DatabasePassword != null) {
                        SqLiteHelper.AttachVersionCheck(cn, DB.DatabasePassword);
                    }
                    // Any exception thrown by either check is caught here, so a bad or unreadable
                    // file stops setup before any data is read.
                    SqLiteHelper.AssertDictionaryVer(cn);
                } catch (Exception) {
                    // The original exception is replaced by a configuration exception whose
                    // message includes the file detail, so the cause shown to the caller is only
                    // this message.
                    throw ExceptionFactory.ConfigurationExceptionCreate(string.Format("xxx{0}", Globals.Globals.Config.DBFile.GetFileDetail(GlobalResourceName.UKAddress)));
                }
                // Reads the descriptive strings before the lookups load. An unreadable details row
                // therefore stops setup with all dictionaries still unloaded.
                SetupResourceDetails(cn);
                
                // Most lookups follow one pattern: a load from the ALLENGLISH_ADDRESSING table,
                // filtered by DictionaryType, with Address.Resources.AuxiliarySet, a name string
                // and a version string, and then ReplacementBehaviour.LevelTwo. Any new lookup of
                // the same kind should copy both lines.
                ukAreaDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKAreaInfomation, Address.Resources.AuxiliarySet, "UKAreaDictionary", "1.0");
                // The behaviour is set straight after each load, and before SetupResources
                // returns, so no caller can see a freshly loaded dictionary with its default
                // behaviour.
                ukAreaDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukBlockDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKBlockInfomation, Address.Resources.AuxiliarySet, "UKBlockDictionary", "1.0");
                ukBlockDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukBuildingDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKBuildingInfomation, Address.Resources.AuxiliarySet, "UKBuildingDictionary", "1.0");
                ukBuildingDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukCareOfDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKCareOf, Address.Resources.AuxiliarySet, "UKCompanyDictionary", "1.0");
                ukCareOfDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukCompanyDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKCompanyInfomation, Address.Resources.AuxiliarySet, "UKCompanyDictionary", "1.0");
                ukCompanyDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukCompassDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKCompassInfomation, Address.Resources.AuxiliarySet, "UKCompassDictionary", "1.0");
                ukCompassDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukCountyDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKCountyInfomation, Address.Resources.AuxiliarySet, "UKCountyDictionary", "1.0");
                ukCountyDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukDepartmentDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKDepartmentInfomation, Address.Resources.AuxiliarySet, "UKDepartmentDictionary", "1.0");
                ukDepartmentDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukDirectionalDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKDirectionalInfomation, Address.Resources.AuxiliarySet, "UKDirectionalDictionary", "1.0");
                ukDirectionalDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukEstateDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKEstateInfomation, Address.Resources.AuxiliarySet, "UKEstateDictionary", "1.0");
                ukEstateDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukFlatDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKFlatInfomation, Address.Resources.AuxiliarySet, "UKFlatDictionary", "1.0");
                ukFlatDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukRoomDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKRoomInformation, Address.Resources.AuxiliarySet, "UKRoomDictionary", "1.0");
                ukRoomDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukFloorDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKFloorInfomation, Address.Resources.AuxiliarySet, "UKFloorDictionary", "1.0");
                ukFloorDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukHouseNumberDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKHouseNumberInfomation, Address.Resources.AuxiliarySet, "UKHouseNumberDictionary", "1.0");
                ukHouseNumberDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukIndustrialDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKIndustrialDictionary, Address.Resources.AuxiliarySet, "UKIndustrialDictionary", "1.0");
                ukIndustrialDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukInstitutionalDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKInstitutionalDictionary, Address.Resources.AuxiliarySet, "UKInstitutionalDictionary", "1.0");
                ukInstitutionalDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukJobTitleDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKJobTitleDictionary, Address.Resources.AuxiliarySet, "UKJobTitleDictionary", "1.0");
                ukJobTitleDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukJoinLinesDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKJoinLinesDictionary, Address.Resources.AuxiliarySet, "UKJoinLinesDictionary", "1.0");
                ukJoinLinesDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukLettingsDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKLettingsDictionary, Address.Resources.AuxiliarySet, "UKLettingsDictionary", "1.0");
                ukLettingsDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukPOBoxDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKPOBoxDictionary, Address.Resources.AuxiliarySet, "UKPOBoxDictionary", "1.0");
                ukPOBoxDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukProvinceDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKProvinceDictionary, Address.Resources.AuxiliarySet, "UKProvinceDictionary", "1.0");
                ukProvinceDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukShireEndingsDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKShireEndingsDictionary, Address.Resources.AuxiliarySet, "UKShireEndingsDictionary", "1.0");
                ukShireEndingsDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukSplitLinesDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKSplitLinesDictionary, Address.Resources.AuxiliarySet, "UKSplitLinesDictionary", "1.0");
                ukSplitLinesDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukTFareJoinDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTFareJoinDictionary, Address.Resources.AuxiliarySet, "UKTFareJoinDictionary", "1.0");
                ukTFareJoinDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukTFareKnownDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTFareKnownDictionary, Address.Resources.AuxiliarySet, "UKTFareKnownDictionary", "1.0");
                ukTFareKnownDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukTFareLeftDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTFareLeftDictionary, Address.Resources.AuxiliarySet, "UKTFareLeftDictionary", "1.0");
                ukTFareLeftDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukTFareRightDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTFareRightDictionary, Address.Resources.AuxiliarySet, "UKTFareRightDictionary", "1.0");
                ukTFareRightDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukTokenClashDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTokenClashDictionary, Address.Resources.AuxiliarySet, "UKTokenClashDictionary", "1.0");
                ukTokenClashDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                // This load and the next one are not followed by a ReplacementBehaviour
                // assignment. Both keep whatever FromSQLiteQuery gives them.
                ukTownEndingJoinDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTownEndingJoinDictionary, Address.Resources.AuxiliarySet, "UKCompanyJoinDictionary", "1.0");
                ukCompanyEndingJoinDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKCompanyEndingDictionary, Address.Resources.AuxiliarySet, "UKCompanyJoinDictionary", "1.0");
                ukTraceElementDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTraceElementDictionary, Address.Resources.AuxiliarySet, "UKTraceElementDictionary", "1.0");
                ukTraceElementDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukZIPExceptionDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKZIPExceptionDictionary, Address.Resources.AuxiliarySet, "xzxz", "1.0");
                ukZIPExceptionDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukZIPFormatsDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKZIPFormatsDictionary, Address.Resources.AuxiliarySet, "xzxz", "1.0");
                ukZIPFormatsDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukBFPOFormatsDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKBFPO, Address.Resources.AuxiliarySet, "xzxz", "1.0");
                ukBFPOFormatsDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                ukZIPTokensDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKZIPTokensDictionary, Address.Resources.AuxiliarySet, "xzxz", "1.0");
                ukZIPTokensDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                // The town lookup uses the overload that takes a null name and no version string.
                // Unlike the LevelTwo dictionaries above, it is set to
                // ReplacementBehaviour.LevelOne.
                ukTownDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTown, Address.Resources.AuxiliarySet, null);
                ukTownDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelOne;

                // Uses the three-argument overload, with no AuxiliarySet, name or version, and no
                // ReplacementBehaviour is set here.
                ukLevel1 = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKLevel1);

                // Reads from its own table instead of ALLENGLISH_ADDRESSING and passes true as the
                // overload's last argument. ukAndDictionary further down passes false.
                ukCompanyKnownDictionary = ResourceDictionary.FromSQLiteQuery(cn, "UKCompanyDictionary", DictionaryType.UKCompanyKnown, true);
                ukCompanyKnownDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelTwo;
                // Also reads its own table with true, and no ReplacementBehaviour is assigned
                // afterwards.
                ukRule = ResourceDictionary.FromSQLiteQuery(cn, "UKRule", DictionaryType.UKRule, true);

                // Loads the same DictionaryType as ukRule, but as a ResourceList from the shared
                // table rather than as a dictionary from the UKRule table.
                ukRuleParts = ResourceList.FromSQLITEQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKRule);
                // The sort runs in place right after the load. Code that walks UKRuleParts
                // therefore depends on this ordering, and removing the sort would hand it items in
                // query order.
                ukRuleParts.Sort(Functions.CompareItemsByLength);

                // The join-lines and split-lines data exist both as dictionaries, loaded above,
                // and as these sorted lists. The list forms are ordered by CompareItemsByLength
                // after loading, just as the rule parts are.
                ukJoinLines      = ResourceList.FromSQLITEQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKJoinLinesDictionary, "UKJoinLinesDictionary", "1.0");
                ukJoinLines.Sort(Functions.CompareItemsByLength);
                ukSplitLines     = ResourceList.FromSQLITEQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKSplitLinesDictionary, "UKSplitLinesDictionary", "1.0");
                ukSplitLines.Sort(Functions.CompareItemsByLength);

                // Both numeric-format fields are filled by separate loads with the same arguments,
                // so they are distinct objects built from the same query.
                ukNumericFormats = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKNumericFormats);
                ukNumericFormatsAddressEnd = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKNumericFormats);
                ukC4 = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKC4);
                ukTownFinder = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKTownFinder);

                // The organisation and building alias lookups both load DictionaryType.UKAlias and
                // differ only in the name string passed in. Both use
                // ReplacementBehaviour.LevelOne.
                ukOrgAliasDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKAlias, Address.Resources.AuxiliarySet, "UKOrgAliasDictionary", "1.0");
                ukOrgAliasDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelOne;
                ukBuildingAliasDictionary = ResourceDictionary.FromSQLiteQuery(cn, "ALLENGLISH_ADDRESSING", DictionaryType.UKAlias, Address.Resources.AuxiliarySet, "UKBuildingDictionary", "1.0");
                ukBuildingAliasDictionary.ReplacementBehaviour = ReplacementBehaviour.LevelOne;

                // The last load reads from its own table with false as the final argument. After
                // this line the using block closes the connection.
                ukAndDictionary = ResourceDictionary.FromSQLiteQuery(cn, "UKAndDictionary", DictionaryType.UKAnd, false);
            }

            // Built after the connection is disposed because Set.FromString needs only the literal
            // strings. Each Set is rebuilt on every call to SetupResources.
            postCodeAlpha = new Set[7];
            // Index 0 holds all 26 uppercase letters. Lowercase letters are not in the string.
            postCodeAlpha[0] = Set.FromString("ABCDEFGHIJKLMNOPQRSTUVWXYZ");
            // Index 1 holds the ten digits 0 to 9.
            postCodeAlpha[1] = Set.FromString("0123456789");
            // Index 2 mixes digits and letters in one string. Membership depends only on which
            // characters appear, not on their order.
            postCodeAlpha[2] = Set.FromString("2456790BLTJCPAEHMKWGDNSXYRZIQVUF");
            // Indexes 3 to 6 each get an identical 19-letter string, so a check against any of
            // them gives the same result.
            postCodeAlpha[3] = Set.FromString("ABDEFGHJKMNPRTUVWXY");
            postCodeAlpha[4] = Set.FromString("ABDEFGHJKMNPRTUVWXY");
            postCodeAlpha[5] = Set.FromString("ABDEFGHJKMNPRTUVWXY");
            postCodeAlpha[6] = Set.FromString("ABDEFGHJKMNPRTUVWXY");
            // Sixteen letters, with no digits.
            postCodeNumeric = Set.FromString("BDEHJLNPRSTUWXYZ");
            // The trailing space makes a blank a member. A value such as "12 34" therefore passes
            // a per-character test against this Set.
            bfpoNumeric     = Set.FromString("0123456789 ");
        }

        /// <summary>
        /// Fills the five descriptive string fields from one pivoted query and needs the open
        /// connection that SetupResources passes in. The command and reader are created here and
        /// not wrapped in using blocks.
        /// </summary>
        static void SetupResourceDetails(SQLiteConnection cn) {
            string sql;
            SQLiteCommand cm;
            SQLiteDataReader dr;

            // Each MAX(CASE ...) column picks the SystemValue whose SystemField matches and yields
            // NULL for the other rows. This folds several key/value rows for table UKAddress and
            // key 0 into one row of five columns. As an aggregate with no GROUP BY, the query
            // returns exactly one row even when nothing matches, and then all five columns are
            // NULL.
            sql = @"
                    SELECT  MAX(CASE WHEN SystemField = 'ResourceDescription' THEN SystemValue END) AS ResourceDescription,
                            MAX(CASE WHEN SystemField = 'ResourceBuilt'       THEN SystemValue END) AS ResourceBuilt,
                            MAX(CASE WHEN SystemField = 'ResourceNotice'      THEN SystemValue END) AS ResourceNotice,
                            MAX(CASE WHEN SystemField = 'ResourceSubVersion'  THEN SystemValue END) AS ResourceSubVersion,
                            MAX(CASE WHEN SystemField = 'ResourceVersion'     THEN SystemValue END) AS ResourceVersion
                    FROM    SystemValues
                    WHERE   SystemTable = 'UKAddress'
                    AND     SystemKey   = 0;
                    ";
            // Command creation and ExecuteReader sit outside the try, so a SQL error here reaches
            // the caller as the original SQLite exception and is not turned into a configuration
            // exception.
            cm = new SQLiteCommand(sql, cn);
            dr = cm.ExecuteReader();
            // Any failure while reading the five columns becomes the same configuration exception,
            // and the original exception is not passed on.
            try {
                // Because the aggregate always yields one row, this read normally succeeds. If the
                // values are missing, the row simply holds NULLs.
                dr.Read();
                // Convert.ToString on a DBNull column returns an empty string. For example, with
                // no ResourceDescription row, desc becomes "" and Desc returns "".
                desc = Convert.ToString(dr["ResourceDescription"]);
                buildDate = Convert.ToString(dr["ResourceBuilt"]);
                notice = Convert.ToString(dr["ResourceNotice"]);
                extraInfo = Convert.ToString(dr["ResourceSubVersion"]);
                version = Convert.ToString(dr["ResourceVersion"]);
            } catch {
                // The message does not name the failing column, so a configuration error here can
                // come from any of the five assignments.
                throw ExceptionFactory.ConfigurationExceptionCreate("Unable to read the UK resource details");
            }
        }

        #region Utility replacement functions

        /// <summary>
        /// Return a string from a resource if it exists or simply the original string if not
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="rd"></param>
        /// <returns></returns>
        public static string GetStyledFromResource(this string txt, ResourceDictionary rd) {
            // Null, empty or whitespace text is returned exactly as given, for example null stays
            // null and "  " stays "  ", and the dictionary is never consulted for it.
            if (!string.IsNullOrWhiteSpace(txt)) {
                // The lookup key is the text exactly as passed, with no trimming or case change
                // applied here. Whether "rd" and "RD" match the same entry is therefore up to
                // GetItemFromDictionary.
                DictionaryDBItem tmpStyled = rd.GetItemFromDictionary(txt);
                // A found item yields its Styled value instead of the input. For example, if an
                // entry for "RD" exists, its Styled string is returned. If no entry matches, "RD"
                // comes back unchanged.
                if (tmpStyled != null) {
                    return tmpStyled.Styled;
                } else {
                    return txt;
                }
            } else {
                // The blank case returns the same reference it was given, so callers can chain
                // this method without first checking the text for null.
                return txt;
            }
        }

        #endregion

    }

}
