/*
 * Provides static helpers for a PAF batch run. PAFVersion loads the address indexes and
 * organisation lookups, then reports the header of the loaded address index. MergeBatchResults
 * sums per-batch counters into one BatchResults. CommitBatchResultsToXmlDocument writes a cass4
 * report tree into an XmlDocument from a BatchResults, two version strings and a
 * ReportHeaderDetails. The merged result has the shape the report writer takes, and the PAFVersion
 * text can be passed as its pafVersion argument. The class keeps no state of its own; PAFVersion
 * works through the shared static SydaVan.Indexes and OrganisationLookups.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using SydaVan.Core.PAF.Batch;
using SydaVan.Core.PAF.Indexes.SQLLite;
using SydaVan.Engine.Dps;
using SydaVan.Engine.Dps.Params;
using SydaVan.Engine.Dps.Settings;

namespace SydaVan.Engine.Dps.Api
{
    public static class Paf
    {
        #region Public Methods

        /// <summary>
        /// Opens the index set at pafIndexPath with the burst database and loads it with both flags
        /// true. It then starts organisation lookups with OrganisationLookups.log as the log name
        /// and reads the header of the address index. The load has to come first because Header()
        /// is read from SydaVan.Indexes.Address. Both the indexes and the lookups are static, so
        /// this call changes state that any other code using them also sees.
        /// </summary>
        public static string PAFVersion(string pafIndexPath, string burstDatabase)
        {
            SydaVan.Indexes.Load(SydaVan.Indexes.Open(pafIndexPath, burstDatabase, ""), true, true);
            OrganisationLookups.Initialise("OrganisationLookups.log");
            SydaVan.Core.PAF.Resources.DBInfo info = SydaVan.Indexes.Address.Header();
            // Builds three lines joined by Environment.NewLine. Each line but the last ends with a
            // space before the break, and the third line starts with a space. For example, Desc
            // "X", version "1.2" and build date "B" give "Description: X ", "Version: 1.2 " and "
            // Build Date: B".
            return $"Description: {info.Desc} {Environment.NewLine}Version: {info.VersionNumber} {Environment.NewLine} Build Date: {info.BuildDate}";
        }

        /// <summary>
        /// A method to merge a List of <see cref="BatchResults"/> into a single result
        /// </summary>
        /// <param name="batchResults">A list of results to merge</param>
        /// <returns></returns>
        public static BatchResults MergeBatchResults(List<BatchResults> batchResults)
        {
            // Starts from a fresh BatchResults, so the input items are never changed. An empty
            // list returns an object whose counters hold whatever BatchResults sets by default. A
            // null list, or a null item in it, makes the loop throw NullReferenceException.
            BatchResults allBatchResults = new BatchResults();

            // Adds eighteen counters field by field; for example, two batches with
            // CountOrgAlnsSuccess 3 and 4 give 7. A counter not listed here keeps its default in
            // the merged result, so any counter that should be carried through needs its own line
            // in this loop.
            foreach (var item in batchResults)
            {
                allBatchResults.CountOrgAlnsPlacing += item.CountOrgAlnsPlacing;
                allBatchResults.CountOrgAlnsNoded += item.CountOrgAlnsNoded;
                allBatchResults.CountOrgAlnsPlace += item.CountOrgAlnsPlace;
                allBatchResults.CountOrgAlnsFlatten += item.CountOrgAlnsFlatten;
                allBatchResults.CountOrgAlnsNoLou += item.CountOrgAlnsNoLou;
                allBatchResults.CountOrgAlnsSelect += item.CountOrgAlnsSelect;
                allBatchResults.CountOrgAlnsHasLou += item.CountOrgAlnsHasLou;
                allBatchResults.CountOrgAlnsPlaceNotNode += item.CountOrgAlnsPlaceNotNode;
                allBatchResults.CountOrgAlnsPlaceSubBldg += item.CountOrgAlnsPlaceSubBldg;
                allBatchResults.CountOrgAlnsPlaceMainBldg += item.CountOrgAlnsPlaceMainBldg;
                allBatchResults.CountOrgAlnsLouFlat += item.CountOrgAlnsLouFlat;
                allBatchResults.CountOrgAlnsLouAnyFlag += item.CountOrgAlnsLouAnyFlag;
                allBatchResults.CountOrgAlnsLouNoAfNoCp += item.CountOrgAlnsLouNoAfNoCp;
                allBatchResults.CountOrgAlnsLouAt += item.CountOrgAlnsLouAt;
                allBatchResults.CountOrgAlnsLouMulti += item.CountOrgAlnsLouMulti;
                allBatchResults.CountOrgAlnsLouSingle += item.CountOrgAlnsLouSingle;
                allBatchResults.CountOrgAlnsEmpty += item.CountOrgAlnsEmpty;
                allBatchResults.CountOrgAlnsSuccess += item.CountOrgAlnsSuccess;
            }

            return allBatchResults;
        }

        /// <summary>
        /// Builds the report as one cass4 element holding sections in a fixed order: header, a
        /// nested creation block, softwareInfo, signoff, clientSettings, processing,
        /// organisationData and orgAlnsData. Only some values come from the arguments; many
        /// elements carry fixed text or are left empty as slots. The returned element is already
        /// attached to doc, so saving doc keeps the result.
        /// </summary>
        public static XmlElement CommitBatchResultsToXmlDocument(XmlDocument doc, BatchResults batchResults,
            string burstVersion, string pafVersion, ReportHeaderDetails headerDetails)
        {
            // Appends cass4 as the document element. XmlDocument allows only one, so doc must not
            // already have a root element or this call throws InvalidOperationException.
            XmlElement cass4 = (XmlElement) doc.AppendChild(doc.CreateElement("cass4"));

            // Sets xmlns:xsd as an attribute, which declares the xsd prefix in the output. The
            // name attribute takes the job name from headerDetails.
            cass4.SetAttribute("xmlns:xsd", "http://www.w3.org/2001/XMLSchema");
            cass4.SetAttribute("name", headerDetails.Job);
            cass4.SetAttribute("title", "DPS-Engine Official Report");

            XmlElement header = (XmlElement) cass4.AppendChild(doc.CreateElement("header"));
            // Only name and telephone receive text here. The job, jobID and email elements and the
            // three pafFileUsed children are created empty, so the header shape is the same
            // whatever headerDetails holds.
            XmlElement clientName = (XmlElement) header.AppendChild(doc.CreateElement("name"));
            clientName.InnerText = headerDetails.Client;
            header.AppendChild(doc.CreateElement("job"));
            header.AppendChild(doc.CreateElement("jobID"));
            XmlElement telephone = (XmlElement) header.AppendChild(doc.CreateElement("telephone"));
            telephone.InnerText = headerDetails.Telephone;
            header.AppendChild(doc.CreateElement("email"));
            XmlElement pafFileUsed = (XmlElement) header.AppendChild(doc.CreateElement("pafFileUsed"));
            pafFileUsed.AppendChild(doc.CreateElement("fileName"));
            pafFileUsed.AppendChild(doc.CreateElement("fileDate"));
            pafFileUsed.AppendChild(doc.CreateElement("fileSize"));

            // This block is also named cass4, nested inside the root cass4, and holds the creation
            // time and the two version strings passed in.
            XmlElement creationDetails = (XmlElement) cass4.AppendChild(doc.CreateElement("cass4"));
            XmlElement createdDate = (XmlElement) creationDetails.AppendChild(doc.CreateElement("createdDate"));
            // DateTime.Now is read twice, once per element, and each is written with the current
            // culture's default ToString. Both elements therefore hold a full date and time, and
            // they can differ slightly if the clock moves between the reads.
            DateTime timeStamp = DateTime.Now;
            createdDate.InnerText = timeStamp.ToString();
            XmlElement createdTime = (XmlElement) creationDetails.AppendChild(doc.CreateElement("createdTime"));
            timeStamp = DateTime.Now;
            createdTime.InnerText = timeStamp.ToString();
            XmlElement ddsServerVersion =
                (XmlElement) creationDetails.AppendChild(doc.CreateElement("ddsServerVersion"));
            // burstVersion goes into ddsServerVersion, and pafVersion (for example the text from
            // PAFVersion) goes into the pafVersion element.
            ddsServerVersion.InnerText = burstVersion;
            XmlElement pafVersionUsed = (XmlElement) creationDetails.AppendChild(doc.CreateElement("pafVersion"));
            pafVersionUsed.InnerText = pafVersion;

            XmlElement software = (XmlElement) cass4.AppendChild(doc.CreateElement("softwareInfo"));
            XmlElement softwareVersion = (XmlElement) software.AppendChild(doc.CreateElement("softwareVersion"));
            // Version reads the assembly version of the assembly containing ReportHeaderDetails,
            // so this reports that build's number rather than a value stored on headerDetails.
            softwareVersion.InnerText = headerDetails.Version;
            XmlElement userName = (XmlElement) software.AppendChild(doc.CreateElement("name"));
            userName.InnerText = headerDetails.User;
            XmlElement jobName = (XmlElement) software.AppendChild(doc.CreateElement("jobName"));
            jobName.InnerText = headerDetails.Job;
            XmlElement userRef = (XmlElement) software.AppendChild(doc.CreateElement("userRef"));
            userRef.InnerText = "n/a";

            XmlElement signOff = (XmlElement) cass4.AppendChild(doc.CreateElement("signoff"));
            XmlElement signature = (XmlElement) signOff.AppendChild(doc.CreateElement("signature"));
            XmlElement cellRef = (XmlElement) signature.AppendChild(doc.CreateElement("mailcellRef"));
            // ReportHeaderDetails turns a null MailCellRef passed to its constructor into an empty
            // string, so this element gets text even when no reference was given.
            cellRef.InnerText = headerDetails.MailCellRef;

            // Everything in clientSettings and processing is fixed text, the same on every call;
            // none of it comes from batchResults or headerDetails.
            XmlElement clientSettings = (XmlElement) cass4.AppendChild(doc.CreateElement("clientSettings"));
            XmlElement popMissingPostcode =
                (XmlElement) clientSettings.AppendChild(doc.CreateElement("missingPostcode"));
            popMissingPostcode.InnerText = "No";
            XmlElement popTownEntry = (XmlElement) clientSettings.AppendChild(doc.CreateElement("townEntry"));
            popTownEntry.InnerText = "No";
            XmlElement deliveryPoints = (XmlElement) clientSettings.AppendChild(doc.CreateElement("deliveryPoints"));
            XmlElement deliveryPointsDetails = (XmlElement) deliveryPoints.AppendChild(doc.CreateElement("details"));
            deliveryPointsDetails.InnerText = "Pop and Kill";
            XmlElement popUndecidedReplacements =
                (XmlElement) clientSettings.AppendChild(doc.CreateElement("undecidedReplacements"));
            popUndecidedReplacements.InnerText = "No";
            XmlElement fullLocAdd = (XmlElement) clientSettings.AppendChild(doc.CreateElement("fullLocAdd"));
            fullLocAdd.InnerText = "No";
            XmlElement lolVersion = (XmlElement) clientSettings.AppendChild(doc.CreateElement("lolVersion"));
            lolVersion.InnerText = "No";
            XmlElement bfpd = (XmlElement) clientSettings.AppendChild(doc.CreateElement("bfpd"));
            bfpd.InnerText = "No";

            XmlElement processing = (XmlElement) cass4.AppendChild(doc.CreateElement("processing"));
            XmlElement liveRunning = (XmlElement) processing.AppendChild(doc.CreateElement("live"));
            liveRunning.InnerText = "No";
            XmlElement simulationRunning = (XmlElement) processing.AppendChild(doc.CreateElement("simulation"));
            simulationRunning.InnerText = "No";

            // The organisationDetails children and summary are appended empty; the counts that get
            // values are written under orgAlnsData below.
            XmlElement organisationData = (XmlElement) cass4.AppendChild(doc.CreateElement("organisationData"));
            XmlElement organisationDetails =
                (XmlElement) organisationData.AppendChild(doc.CreateElement("details"));
            organisationDetails.AppendChild(doc.CreateElement("countOfOrganisationSuccess"));
            organisationDetails.AppendChild(doc.CreateElement("countOfOrganisationCreated"));
            organisationDetails.AppendChild(doc.CreateElement("countOfOrganisationUpdated"));
            organisationDetails.AppendChild(doc.CreateElement("countOfOrganisationSkipped"));
            organisationDetails.AppendChild(doc.CreateElement("countOfOrganisationFailed"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsSelect"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsFlatten"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsNoded"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsNoLou"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsPlace"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouFlat"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouAnyFlag"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouNoAfNoCp"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouAt"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouMulti"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsLouSingle"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsEmpty"));
            organisationDetails.AppendChild(doc.CreateElement("countOrgAlnsSuccess"));
            organisationData.AppendChild(doc.CreateElement("summary"));

            // Each counter is copied into its own element through the shared count variable as a
            // decimal string; for example, CountOrgAlnsNoded 12 gives orgAlnsNoded with text 12.
            // Elements appear in the order they are appended here, not the order MergeBatchResults
            // uses.
            XmlElement orgAlnsData = (XmlElement) cass4.AppendChild(doc.CreateElement("orgAlnsData"));

            XmlElement orgAlnsNoded = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsNoded"));
            int count = batchResults.CountOrgAlnsNoded;
            orgAlnsNoded.InnerText = count.ToString();

            XmlElement orgAlnsPlace = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlace"));
            count = batchResults.CountOrgAlnsPlace;
            orgAlnsPlace.InnerText = count.ToString();

            XmlElement orgAlnsNoLou = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsNoLou"));
            count = batchResults.CountOrgAlnsNoLou;
            orgAlnsNoLou.InnerText = count.ToString();

            XmlElement orgAlnsSelect = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsSelect"));
            count = batchResults.CountOrgAlnsSelect;
            orgAlnsSelect.InnerText = count.ToString();

            XmlElement orgAlnsHasLou = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsHasLou"));
            count = batchResults.CountOrgAlnsHasLou;
            orgAlnsHasLou.InnerText = count.ToString();

            XmlElement orgAlnsPlaceNotNode =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlaceNotNode"));
            count = batchResults.CountOrgAlnsPlaceNotNode;
            orgAlnsPlaceNotNode.InnerText = count.ToString();

            XmlElement orgAlnsPlaceSubBldg =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlaceSubBldg"));
            count = batchResults.CountOrgAlnsPlaceSubBldg;
            orgAlnsPlaceSubBldg.InnerText = count.ToString();

            XmlElement orgAlnsPlaceFailed =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlaceFailed"));
            // The elements orgAlnsPlaceFailed, orgAlnsLouSkipped, orgAlnsLouFailed,
            // orgAlnsNodeSkipped and orgAlnsNodeFailed get the literal text 0 and do not read
            // batchResults.
            orgAlnsPlaceFailed.InnerText = "0";

            XmlElement orgAlnsPlaceMainBldg =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlaceMainBldg"));
            count = batchResults.CountOrgAlnsPlaceMainBldg;
            orgAlnsPlaceMainBldg.InnerText = count.ToString();

            XmlElement orgAlnsPlacing = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsPlacing"));
            count = batchResults.CountOrgAlnsPlacing;
            orgAlnsPlacing.InnerText = count.ToString();

            XmlElement orgAlnsLouFlat = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouFlat"));
            count = batchResults.CountOrgAlnsLouFlat;
            orgAlnsLouFlat.InnerText = count.ToString();

            XmlElement orgAlnsLouSkipped =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouSkipped"));
            orgAlnsLouSkipped.InnerText = "0";

            XmlElement orgAlnsLouFailed =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouFailed"));
            orgAlnsLouFailed.InnerText = "0";

            XmlElement orgAlnsNodeSkipped =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsNodeSkipped"));
            orgAlnsNodeSkipped.InnerText = "0";

            XmlElement orgAlnsNodeFailed =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsNodeFailed"));
            orgAlnsNodeFailed.InnerText = "0";

            XmlElement orgAlnsLouAnyFlag =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouAnyFlag"));
            count = batchResults.CountOrgAlnsLouAnyFlag;
            orgAlnsLouAnyFlag.InnerText = count.ToString();

            XmlElement orgAlnsLouNoAfNoCp =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouNoAfNoCp"));
            count = batchResults.CountOrgAlnsLouNoAfNoCp;
            orgAlnsLouNoAfNoCp.InnerText = count.ToString();

            XmlElement orgAlnsLouAt = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouAt"));
            count = batchResults.CountOrgAlnsLouAt;
            orgAlnsLouAt.InnerText = count.ToString();

            XmlElement orgAlnsLouMulti = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouMulti"));
            count = batchResults.CountOrgAlnsLouMulti;
            orgAlnsLouMulti.InnerText = count.ToString();

            XmlElement orgAlnsLouSingle =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsLouSingle"));
            count = batchResults.CountOrgAlnsLouSingle;
            orgAlnsLouSingle.InnerText = count.ToString();

            XmlElement orgAlnsEmpty = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsEmpty"));
            count = batchResults.CountOrgAlnsEmpty;
            orgAlnsEmpty.InnerText = count.ToString();

            XmlElement orgAlnsSuccess = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsSuccess"));
            count = batchResults.CountOrgAlnsSuccess;
            orgAlnsSuccess.InnerText = count.ToString();

            XmlElement orgAlnsFlatten = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsFlatten"));
            count = batchResults.CountOrgAlnsFlatten;
            orgAlnsFlatten.InnerText = count.ToString();

            // From here the lolVersion, dpv, elot and version-detail elements carry fixed text or
            // empty strings; orgAlnsMainBldg is the one exception that reads a counter.
            XmlElement lolVersionUsed = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("lolVersion"));
            lolVersionUsed.InnerText = "Not available";

            XmlElement pafVersionSettings =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("pafVersionSettings"));
            pafVersionSettings.InnerText = "Full";

            XmlElement dpvFileLength = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("dpvFileLength"));
            dpvFileLength.InnerText = "No files are available which contain version details";

            XmlElement creationDate = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("creationDate"));
            creationDate.InnerText = "No files are available which contain version details";

            XmlElement expiresOn = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("expiresOn"));
            expiresOn.InnerText = "No files are available which contain version details";

            // Reads the same counter as orgAlnsPlaceMainBldg, so the two elements always show the
            // same number.
            XmlElement orgAlnsMainBldg = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("orgAlnsMainBldg"));
            count = batchResults.CountOrgAlnsPlaceMainBldg;
            orgAlnsMainBldg.InnerText = count.ToString();

            XmlElement dpvVersion = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("dpvVersion"));
            dpvVersion.InnerText = "";

            XmlElement lolValidUpto = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("lolValidUpto"));
            lolValidUpto.InnerText = "No files are available which contain version details";

            XmlElement elotVersion = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("elotVersion"));
            elotVersion.InnerText = "";

            XmlElement elotFileLength = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("elotFileLength"));
            elotFileLength.InnerText = "";

            XmlElement elotCreationDate =
                (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("elotCreationDate"));
            elotCreationDate.InnerText = "";

            XmlElement elotExpiresOn = (XmlElement) orgAlnsData.AppendChild(doc.CreateElement("elotExpiresOn"));
            elotExpiresOn.InnerText = "No files are available which contain version details";

            return cass4;
        }

        #endregion Public Methods
    }
}
