/*
 * Static helpers around the PAF matching engine. One reads the database description after a batch
 * processor has been initialised. One folds several batch result sets into a single total. One
 * writes a fixed-shape DPSReport XML tree from a result set, header details and two version
 * strings. In that tree most elements are created empty or hold a literal "0"; only a few header
 * fields, the timestamps, the version strings and a subset of the batch counters carry data.
 */
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Batch;
using SydaVan.Engine.Dps.Api;
using System;
using System.Collections.Generic;
using System.Xml;

namespace SydaVan.Engine.Dps.Api
{
    /// <summary>
    /// Provides simple static methods for interaction with the PAF.
    /// </summary>
    public static class Paf
    {
        /// <summary>
        /// Returns a message detailing the PAF version information (version number, build date etc).
        /// </summary>
        /// <param name="pafIndexPath">The path to the directory in which the PAF applicable to the DPS file is compiled.</param>
        /// <returns>A message containing PAF version information.</returns>
        public static string PAFVersion(string pafIndexPath, string burstDatabase)
        {
            // Initialise runs first with the burst database and index path, and the processor
            // itself is then dropped. As a result the static GetDBInfo call below runs only after
            // that setup.
            new SydaVan.Core.PAF.Batch.BatchProcessor().Initialise(burstDatabase, pafIndexPath, "", true, true);
            Console.WriteLine("Retrieving PAF database information.");
            var dbInfo = SydaVan.Core.PAF.Resources.Database.GetDBInfo();
            // The \n separators give a four-line message: a fixed title line, then PAF
            // description, version number and build date lines filled from dbInfo.
            return string.Format("SydaVan SwiftSort Burst. DPS Interfacer.\nPAF: {0}\nVersion Number: {1}\nBuild Date: {2}", dbInfo.Desc, dbInfo.VersionNumber, dbInfo.BuildDate);
        }

        /// <summary>
        /// Merges multiple BatchResults into one.
        /// </summary>
        /// <param name="batchResults">The list of BatchResults to merge.</param>
        /// <returns>A single, aggregated BatchResults instance.</returns>
        public static BatchResults MergeBatchResults(List<BatchResults> batchResults)
        {
            // Starting from a fresh BatchResults means an empty list returns that default object,
            // never null. A null list throws as soon as the foreach begins.
            BatchResults responseResults = new BatchResults();

            // The + operator of BatchResults sums every counter of the two results.
            foreach (var br in batchResults)
            {
                // The sum is assigned back each time, so for batches b1, b2, b3 the result is
                // ((empty + b1) + b2) + b3.
                responseResults = responseResults + br;
            }

            return responseResults;
        }

        /// <summary>
        /// Appends a set of <see cref="BatchResults"/> to the provided <see cref="XmlDocument"/>.
        /// </summary>
        /// <param name="doc">The XmlDocument to add the BatchResults to.</param>
        /// <param name="batchResults">The results to append.</param>
        /// <param name="burstVersion">The version of the Burst core engine.</param>
        /// <param name="pafVersion">The version of the matching engine and static database (PAF).</param>
        /// <returns>The <see cref="XmlElement"/> representing the batch results.</returns>
        public static XmlElement CommitBatchResultsToXmlDocument(XmlDocument doc, BatchResults batchResults, string burstVersion, string pafVersion, ReportHeaderDetails headerDetails)
        {
            // AppendChild on the XmlDocument makes DPSReport the document root. The document must
            // not already have a root element, because XmlDocument allows only one and throws
            // InvalidOperationException otherwise. A null headerDetails fails at the Version
            // attribute just below.
            XmlElement ndReport = (XmlElement)doc.AppendChild(doc.CreateElement("DPSReport"));
            // Of the three root attributes only Version varies; it is read through
            // ReportHeaderDetails.Version, which consults the executable's file version on each
            // call.
            ndReport.SetAttribute("SwiftSortDPS", "latestbuild");
            ndReport.SetAttribute("Version", headerDetails.Version);
            ndReport.SetAttribute("Status", "completed");

            // Header gathers the job and user values. JobFile, JobFileLocation and Telephone are
            // created here as elements with no text.
            XmlElement ndHeader = (XmlElement)ndReport.AppendChild(doc.CreateElement("Header"));

            XmlElement ndHeaderVersion = (XmlElement)ndHeader.AppendChild(doc.CreateElement("Version"));
            ndHeaderVersion.InnerText = headerDetails.Job;

            ndHeader.AppendChild(doc.CreateElement("JobFile"));
            ndHeader.AppendChild(doc.CreateElement("JobFileLocation"));

            // User is taken straight from the header details, which leave it null unless a caller
            // set it.
            XmlElement ndUser = (XmlElement)ndHeader.AppendChild(doc.CreateElement("User"));
            ndUser.InnerText = headerDetails.User;

            ndHeader.AppendChild(doc.CreateElement("Telephone"));

            // Application and its Version, Client and Job children are created without any text.
            XmlElement ndApplication = (XmlElement)ndHeader.AppendChild(doc.CreateElement("Application"));
            ndApplication.AppendChild(doc.CreateElement("Version"));
            ndApplication.AppendChild(doc.CreateElement("Client"));
            ndApplication.AppendChild(doc.CreateElement("Job"));

            // A second element, also named DPSReport, sits inside the root and holds the
            // timestamps and engine versions.
            XmlElement ndDate = (XmlElement)ndReport.AppendChild(doc.CreateElement("DPSReport"));
            XmlElement ndStart = (XmlElement)ndDate.AppendChild(doc.CreateElement("Start"));
            // Start and Finish are both read from the clock while this method runs, a moment
            // apart, so they record when the report was written. DateTime.ToString uses the
            // current culture's date format, so the text differs between machines.
            var time = System.DateTime.Now;
            ndStart.InnerText = time.ToString();

            XmlElement ndFinish = (XmlElement)ndDate.AppendChild(doc.CreateElement("Finish"));
            time = System.DateTime.Now;
            ndFinish.InnerText = time.ToString();

            // burstVersion and pafVersion are written exactly as passed, with no trimming or
            // formatting.
            XmlElement ndBurstVersion = (XmlElement)ndDate.AppendChild(doc.CreateElement("BurstVersion"));
            ndBurstVersion.InnerText = burstVersion;

            XmlElement ndPafVersion = (XmlElement)ndDate.AppendChild(doc.CreateElement("PafVersion"));
            ndPafVersion.InnerText = pafVersion;

            // MailShot takes the mail cell reference, client and version from the header details;
            // its JobID child is written as an empty string.
            XmlElement ndMailShot = (XmlElement)ndReport.AppendChild(doc.CreateElement("MailShot"));

            XmlElement ndMultiCompanyJob = (XmlElement)ndMailShot.AppendChild(doc.CreateElement("MultiCompanyJob"));
            ndMultiCompanyJob.InnerText = headerDetails.MailCellRef;

            XmlElement ndMailShotVersion = (XmlElement)ndMailShot.AppendChild(doc.CreateElement("Version"));
            ndMailShotVersion.InnerText = headerDetails.Client;

            XmlElement ndJobNo = (XmlElement)ndMailShot.AppendChild(doc.CreateElement("JobNo"));
            ndJobNo.InnerText = headerDetails.Version;

            XmlElement ndJobID = (XmlElement)ndMailShot.AppendChild(doc.CreateElement("JobID"));
            ndJobID.InnerText = "";

            // The header's telephone value is written here, under AppUser/Company/Tel.
            XmlElement ndAppUser = (XmlElement)ndReport.AppendChild(doc.CreateElement("AppUser"));
            XmlElement ndCompany = (XmlElement)ndAppUser.AppendChild(doc.CreateElement("Company"));
            XmlElement ndTel = (XmlElement)ndCompany.AppendChild(doc.CreateElement("Tel"));
            ndTel.InnerText = headerDetails.Telephone;

            // Each Settings child holds an empty string. SortplanFilename does not hold text of
            // its own; it wraps a nested PostcodeFilename element instead.
            XmlElement ndSettings = (XmlElement)ndReport.AppendChild(doc.CreateElement("Settings"));

            XmlElement ndInputFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("InputFilename"));
            ndInputFilename.InnerText = "";

            XmlElement ndRetailReferenceDetailsFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("RetailReferenceDetailsFilename"));
            ndRetailReferenceDetailsFilename.InnerText = "";

            XmlElement ndSortplanFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("SortplanFilename"));
            XmlElement ndPostcodeFilename = (XmlElement)ndSortplanFilename.AppendChild(doc.CreateElement("PostcodeFilename"));
            ndPostcodeFilename.InnerText = "";

            XmlElement ndTelephoneFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("TelephoneFilename"));
            ndTelephoneFilename.InnerText = "";

            XmlElement ndOutputFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("OutputFilename"));
            ndOutputFilename.InnerText = "";

            XmlElement ndRetailOutputFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("RetailOutputFilename"));
            ndRetailOutputFilename.InnerText = "";

            XmlElement ndBurstReportFilename = (XmlElement)ndSettings.AppendChild(doc.CreateElement("BurstReportFilename"));
            ndBurstReportFilename.InnerText = "";

            // Selection and Configuration are skeleton sections whose children all lack text.
            // Configuration's option elements sit under a child named PostcodeFilename, with Notes
            // placed beside that child.
            XmlElement ndSelection = (XmlElement)ndReport.AppendChild(doc.CreateElement("Selection"));
            ndSelection.AppendChild(doc.CreateElement("SelectionFile"));
            ndSelection.AppendChild(doc.CreateElement("WorkingDir"));

            XmlElement ndConfiguration = (XmlElement)ndReport.AppendChild(doc.CreateElement("Configuration"));
            XmlElement ndConfigurationFiles = (XmlElement)ndConfiguration.AppendChild(doc.CreateElement("PostcodeFilename"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("BurstDatabase"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("BurstConfigFile"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("Threads"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("InputFiletype"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("InputFileMapping"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("TelephoneFileMapping"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("RetailReferenceDetailsMapping"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("ModifiedMapping"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("InputEncoding"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("Age"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("HyphenSplit"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("InputLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("OutputLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("TelephoneLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("RetailOutputLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("SelectionLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("RetailReferenceDetailsLayout"));
            ndConfigurationFiles.AppendChild(doc.CreateElement("PostcodeActivityFilename"));
            ndConfiguration.AppendChild(doc.CreateElement("Notes"));

            // Batch carries the counters. Each int is written through ToString, so 1250 matched
            // records give <MailingData>1250</MailingData> and a zero count gives "0".
            XmlElement ndBatch = (XmlElement)ndReport.AppendChild(doc.CreateElement("Batch"));

            XmlElement ndMailingData = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MailingData"));
            int matchedCount = batchResults.Matched;
            ndMailingData.InnerText = matchedCount.ToString();

            // The NameLinkConfidence elements take the A, C, K, U and Z counters in that order,
            // one element per counter.
            XmlElement ndNameLinkConfidenceA = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NameLinkConfidenceA"));
            int matchedACount = batchResults.NameLinkConfidenceA;
            ndNameLinkConfidenceA.InnerText = matchedACount.ToString();

            XmlElement ndNameLinkConfidenceC = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NameLinkConfidenceC"));
            int matchedCCount = batchResults.NameLinkConfidenceC;
            ndNameLinkConfidenceC.InnerText = matchedCCount.ToString();

            XmlElement ndNameLinkConfidenceK = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NameLinkConfidenceK"));
            int matchedKCount = batchResults.NameLinkConfidenceK;
            ndNameLinkConfidenceK.InnerText = matchedKCount.ToString();

            XmlElement ndNameLinkConfidenceU = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NameLinkConfidenceU"));
            int matchedUCount = batchResults.NameLinkConfidenceU;
            ndNameLinkConfidenceU.InnerText = matchedUCount.ToString();

            XmlElement ndNameLinkConfidenceZ = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NameLinkConfidenceZ"));
            int matchedZCount = batchResults.NameLinkConfidenceZ;
            ndNameLinkConfidenceZ.InnerText = matchedZCount.ToString();

            // PafMatched is filled from MatchedAddress, while PafMatchedSingle is always the
            // literal "0".
            XmlElement ndPafMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafMatched"));
            int pafCount = batchResults.MatchedAddress;
            ndPafMatched.InnerText = pafCount.ToString();

            XmlElement ndPafMatchedSingle = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafMatchedSingle"));
            ndPafMatchedSingle.InnerText = "0";

            // x is scratch storage reused for the counters that follow. It is overwritten before
            // every write, so no value carries over from one element to the next.
            int x;
            XmlElement ndPafMatchedDual = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafMatchedDual"));
            x = batchResults.MatchedDual;
            ndPafMatchedDual.InnerText = x.ToString();

            XmlElement ndPafMatchedDualHigh = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafMatchedDualHigh"));
            x = batchResults.MatchedDualHigh;
            ndPafMatchedDualHigh.InnerText = x.ToString();

            // PafMatchedDualUndecided is filled from BestMatchOnUnmatchedAddress.
            XmlElement ndPafMatchedDualUndecided = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafMatchedDualUndecided"));
            x = batchResults.BestMatchOnUnmatchedAddress;
            ndPafMatchedDualUndecided.InnerText = x.ToString();

            // These four elements always read "0", whatever the batch results hold.
            XmlElement ndPafBestMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafBestMatched"));
            ndPafBestMatched.InnerText = "0";
            XmlElement ndPafBestMatchedUnmatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafBestMatchedUnmatched"));
            ndPafBestMatchedUnmatched.InnerText = "0";
            XmlElement ndPafParsedMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafParsedMatched"));
            ndPafParsedMatched.InnerText = "0";
            XmlElement ndPafParsedMatchedFailure = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafParsedMatchedFailure"));
            ndPafParsedMatchedFailure.InnerText = "0";

            // PafPartialMatched takes ParsedAddress and PafFullMatched takes OtherFullAddress.
            XmlElement ndPafPartialMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafPartialMatched"));
            x = batchResults.ParsedAddress;
            ndPafPartialMatched.InnerText = x.ToString();

            XmlElement ndPafFullMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PafFullMatched"));
            x = batchResults.OtherFullAddress;
            ndPafFullMatched.InnerText = x.ToString();

            // NotPafMatched and NoAddress copy the NoMatch and NoAddress counters one to one.
            XmlElement ndNotPafMatched = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NotPafMatched"));
            x = batchResults.NoMatch;
            ndNotPafMatched.InnerText = x.ToString();

            XmlElement ndNoAddress = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NoAddress"));
            x = batchResults.NoAddress;
            ndNoAddress.InnerText = x.ToString();

            // PostcodeActivity is filled from ParsedAddressPafCount and Delivered from
            // TwoTierPafDelivered.
            XmlElement ndPostcodeActivity = (XmlElement)ndBatch.AppendChild(doc.CreateElement("PostcodeActivity"));
            int postcodeCount = batchResults.ParsedAddressPafCount;
            ndPostcodeActivity.InnerText = postcodeCount.ToString();

            XmlElement ndDelivered = (XmlElement)ndBatch.AppendChild(doc.CreateElement("Delivered"));
            int deliveredCount = batchResults.TwoTierPafDelivered;
            ndDelivered.InnerText = deliveredCount.ToString();

            // Undeliverable takes NoMailingData, and Vacant after it takes NameLinkConfidenceB.
            XmlElement ndUndeliverable = (XmlElement)ndBatch.AppendChild(doc.CreateElement("Undeliverable"));
            x = batchResults.NoMailingData;
            ndUndeliverable.InnerText = x.ToString();

            XmlElement ndVacant = (XmlElement)ndBatch.AppendChild(doc.CreateElement("Vacant"));
            x = batchResults.NameLinkConfidenceB;
            ndVacant.InnerText = x.ToString();

            // Every element from RetailOutputFilename through Matching holds a literal "0", so
            // these totals never change with the input.
            XmlElement ndBatchRetailOutputFilename = (XmlElement)ndBatch.AppendChild(doc.CreateElement("RetailOutputFilename"));
            ndBatchRetailOutputFilename.InnerText = "0";

            XmlElement ndNorthernIreland = (XmlElement)ndBatch.AppendChild(doc.CreateElement("NorthernIreland"));
            ndNorthernIreland.InnerText = "0";

            XmlElement ndScotland = (XmlElement)ndBatch.AppendChild(doc.CreateElement("Scotland"));
            ndScotland.InnerText = "0";

            XmlElement ndGbAddresses = (XmlElement)ndBatch.AppendChild(doc.CreateElement("GbAddresses"));
            ndGbAddresses.InnerText = "0";

            XmlElement ndMatching = (XmlElement)ndBatch.AppendChild(doc.CreateElement("Matching"));
            ndMatching.InnerText = "0";

            // MatchedDual is written a second time here, so MatchingSingleName and PafMatchedDual
            // always show the same number.
            XmlElement ndMatchingSingleName = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingSingleName"));
            x = batchResults.MatchedDual;
            ndMatchingSingleName.InnerText = x.ToString();

            // The remaining Matching elements hold either empty text or a literal "0", and none of
            // them reads from batchResults.
            XmlElement ndMatchingTwentyNames = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingTwentyNames"));
            ndMatchingTwentyNames.InnerText = "";

            XmlElement ndMatchingTwentyOneNames = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingTwentyOneNames"));
            ndMatchingTwentyOneNames.InnerText = "0";

            XmlElement ndMatchingFullNamesAddress = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingFullNamesAddress"));
            ndMatchingFullNamesAddress.InnerText = "";

            XmlElement ndMatchingPartNamesAddress = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingPartNamesAddress"));
            ndMatchingPartNamesAddress.InnerText = "";

            XmlElement ndMatchingBestMatch = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingBestMatch"));
            ndMatchingBestMatch.InnerText = "";

            XmlElement ndMatchingBestMatchRelaxed = (XmlElement)ndBatch.AppendChild(doc.CreateElement("MatchingBestMatchRelaxed"));
            ndMatchingBestMatchRelaxed.InnerText = "0";

            // Only the root element is returned. The caller keeps doc and decides when to save it.
            return ndReport;
        }
    }
}
