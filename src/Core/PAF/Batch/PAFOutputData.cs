/*
 * Exposes the result of matching one burst address against PAF as a flat set of fields, and writes
 * them out as one pipe-delimited text record. The constructor takes a BurstFull and keeps three
 * views of it: the burst itself, the address returned by GetPAFedAddress, and the first entry of
 * the burst's Results. The burst supplies country, overseas and status values. The returned
 * address supplies the address parts and the change flags. The first result supplies the scores
 * and the alias counties. Getters that read through these references fall back to null, -1, 1,
 * false or a fixed text when a reference or sub-object is missing, so even a null burst yields a
 * complete record. ToString writes every getter in a fixed column order, so caller-set values such
 * as UDPRN, CBC and the PZ properties must be assigned before it is called if they are to appear.
 */
using ProtoBuf;
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.PAF;
using SydaVan.Core.PAF.Batch;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>
    /// With ClassInterfaceType.None, COM generates no class interface for this type. COM clients
    /// therefore reach the object only through the interfaces it implements, such as
    /// IPAFOutputData.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class PAFOutputData : IPAFOutputData
    {
        /// <summary>
        /// Buffer used by ToString. It is created with room for 1024 characters on the first call
        /// and cleared on later calls, so one instance reuses a single builder for every record it
        /// writes.
        /// </summary>
        private StringBuilder valueBuilder;

        /// <summary>
        /// The burst passed to the constructor, and it may be null. When it is null,
        /// DeducedCountry, Overseas, IncomingPostcodeStatus and MatchStatus return null, false,
        /// null and "Not Submitted".
        /// </summary>
        private BurstFull burstAddress;

        /// <summary>
        /// Address chosen by the burst's GetPAFedAddress. It is the source of the address-part
        /// getters and of the change flags, and those flags read this address's own Score rather
        /// than the first result's.
        /// </summary>
        private ReturnAddress returnAddress;

        /// <summary>
        /// First entry of the burst's Results, or null when Results is null or empty. It is the
        /// source of every numeric score, of AliasUsed and of the three alias county getters.
        /// </summary>
        private FullAddress fullAddress;

        /// <summary>The output of one burst: its chosen PAF address and the address it was made from.</summary>
        public PAFOutputData(BurstFull burst)
        {
            // A null burst is accepted and leaves all three references null instead of throwing,
            // so every getter still has a defined fallback.
            this.burstAddress = burst;
            // GetPAFedAddress is called once here and its result is kept, so the getters never
            // call it again.
            this.returnAddress = burst == null ? null : burst.GetPAFedAddress();
            // Only index 0 is read. The Count check avoids an out-of-range index when the burst
            // has a Results list with no entries.
            this.fullAddress = burst != null && burst.Results != null && burst.Results.Count > 0 ? burst.Results[0] : null;
        }

        /// <summary>
        /// Constant 0. It is still written as the first column of the ToString record.
        /// </summary>
        public int ImpRowID
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// Also a constant 0, written as the second column.
        /// </summary>
        public int ID
        {
            get
            {
                return 0;
            }
        }

        public string Org
        {
            get
            {
                // The field is copied to a local before the null test. The same pattern repeats in
                // each pass-through getter below, each of which returns null when no PAF address
                // was returned.
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.OrganisationName;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string Dept
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DepartmentName;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string SubBuildingName
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.SubBuildingName;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string BuildingName
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.BuildingName;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string BuildingNumber
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.BuildingNumber;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Always null, so its ToString column is always empty.
        /// </summary>
        public string HouseName
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Passes the returned address's DependantThroughfare through unchanged, keeping the
        /// Throughfare spelling used by that type; null when there is no returned address.
        /// </summary>
        public string DependantThroughfare
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DependantThroughfare;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string DependantThroughfareDescriptor
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DependantThroughfareDescriptor;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string Throughfare
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.Throughfare;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string ThroughfareDescriptor
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.ThroughfareDescriptor;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string DoubleDependantLocality
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DoubleDependantLocality;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string DependantLocality
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DependantLocality;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// PostTown comes from the returned PAF address, not from the incoming burst, so it
        /// reflects the matched address.
        /// </summary>
        public string PostTown
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.PostTown;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Always null, so the County column is always empty; county text is only available through
        /// the alias county getters further down.
        /// </summary>
        public string County
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// Outcode and Incode are returned separately. buildAndEncryptEncryptedOutputString joins
        /// them without a space.
        /// </summary>
        public string Outcode
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.Outcode;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string Incode
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.Incode;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string POBoxNumber
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.POBoxNumber;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Falls back to 1, not 0, when there is no returned address. Otherwise the returned
        /// address's count is used as given.
        /// </summary>
        public int NumberOfHouseholds
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                int? num;
                if (concatenatedAddress != null)
                {
                    num = concatenatedAddress.NumberOfHouseholds;
                }
                else
                {
                    num = null;
                }
                // GetValueOrDefault is reached only when num has a value, so it returns that
                // value. The 1 applies only to the missing-address case.
                return (num != null) ? num.GetValueOrDefault() : 1;
            }
        }

        /// <summary>
        /// The delivery point suffix is both written as its own column and used by
        /// buildAndEncryptEncryptedOutputString to build CBC.
        /// </summary>
        public string DeliveryPointSuffix
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.DeliveryPointSuffix;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string ConcatenationType
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.ConcatenationType;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string SmallUserOrganisationIndicator
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    // The returned address's member is spelled SmallUSerOrganisationIndicator.
                    // This getter maps it to the interface's spelling.
                    result = concatenatedAddress.SmallUSerOrganisationIndicator;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string PostCodeType
        {
            get
            {
                ReturnAddress concatenatedAddress = this.returnAddress;
                string result;
                if (concatenatedAddress != null)
                {
                    result = concatenatedAddress.PostCodeType;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Not derived from the burst. A caller must set it, otherwise ToString writes an empty
        /// column.
        /// </summary>
        public string UDPRN
        {
            get;
            set;
        }

        /// <summary>
        /// Reports the scorer's TotalScore from the first result. Two levels can be missing, the
        /// result and its Score, and either one gives -1, so a caller can tell a missing score from
        /// a scored 0.
        /// </summary>
        public int KeyStrokeScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        // A result without a scorer is treated the same as no result at all.
                        num = default(int?);
                    }
                    else
                    {
                        int num2 = addressScorer.TotalScore;
                        num = new int?(num2);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        /// <summary>
        /// Same lookup as KeyStrokeScore but reads WeightedTotal. It gives -1 when there is no
        /// first result or no scorer.
        /// </summary>
        public int WeightedScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int weightedScore = addressScorer.WeightedTotal;
                        num = new int?(weightedScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        /// <summary>
        /// Organisation part of the first result's score, with the same -1 fallback.
        /// </summary>
        public int OrgScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int organisationScore = addressScorer.OrganisationScore;
                        num = new int?(organisationScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        public int BuildingScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int buildingScore = addressScorer.BuildingScore;
                        num = new int?(buildingScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        /// <summary>
        /// Reads the scorer's TFareScore. As with the other part scores, -1 means nothing was
        /// scored.
        /// </summary>
        public int TFareScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int thoroughfareScore = addressScorer.TFareScore;
                        num = new int?(thoroughfareScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        public int LocalityScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int localityScore = addressScorer.LocalityScore;
                        num = new int?(localityScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        public int PostCodeScore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int postcodeScore = addressScorer.PostCodeScore;
                        num = new int?(postcodeScore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        /// <summary>
        /// topscore and bottomscore keep their lower-case names as part of the interface. They read
        /// TopScore and BottomScore from the first result's scorer, or -1.
        /// </summary>
        public int topscore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int topscore = addressScorer.TopScore;
                        num = new int?(topscore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        public int bottomscore
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                int? num;
                if (fullAddress != null)
                {
                    IAddressScorer addressScorer = fullAddress.Score;
                    if (addressScorer == null)
                    {
                        num = default(int?);
                    }
                    else
                    {
                        int bottomscore = addressScorer.BottomScore;
                        num = new int?(bottomscore);
                    }
                }
                else
                {
                    num = default(int?);
                }
                return (num != null) ? num.GetValueOrDefault() : -1;
            }
        }

        /// <summary>
        /// Read from the burst, not from either address, so it is available even when no PAF
        /// address was chosen.
        /// </summary>
        public string DeducedCountry
        {
            get
            {
                BurstFull burstAddress = this.burstAddress;
                string result;
                if (burstAddress != null)
                {
                    result = burstAddress.DeducedCountry;
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// A null burst gives false, which ToString writes as 0.
        /// </summary>
        public bool Overseas
        {
            get
            {
                BurstFull burstAddress = this.burstAddress;
                bool result;
                if (burstAddress != null)
                {
                    result = burstAddress.Overseas;
                }
                else
                {
                    result = false;
                }
                return result;
            }
        }

        public string IncomingPostcodeStatus
        {
            get
            {
                BurstFull burstAddress = this.burstAddress;
                string result;
                if (burstAddress != null)
                {
                    BurstBase.IncomingPostcodeState incomingPostcodeState = burstAddress.IncomingPostcodeStatus;
                    // The enum value is written as its member name, so renaming an
                    // IncomingPostcodeState member changes the text in the output column.
                    result = incomingPostcodeState.ToString();
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string MatchStatus
        {
            get
            {
                BurstFull burstAddress = this.burstAddress;
                string result;
                if (burstAddress != null)
                {
                    BurstBase.MatchState matchState = burstAddress.MatchStatus;
                    // Same name-as-text rule for MatchState.
                    result = matchState.ToString();
                }
                else
                {
                    // A missing burst is reported with this fixed text instead of null, so the
                    // MatchStatus column always has a value.
                    result = "Not Submitted";
                }
                return result;
            }
        }

        /// <summary>
        /// Change flags come from the returned address's Score, not from the first result's. They
        /// are written as the ChangeState member name, and a null address or null scorer gives
        /// null.
        /// </summary>
        public string AddressChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.AddressChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string TFareChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.TFareChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string TownChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.TownChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string PostcodeChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        // PostcodeChanged uses PostcodeChangeState rather than ChangeState, so its
                        // text values come from that type's member names.
                        PostcodeChangeState postcodeChangeState = addressScorer.PostcodeChanged;
                        result = postcodeChangeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string HouseChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.HouseChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string FlatChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.FlatChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string BuildingChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.BuildingChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Last of the change flags, following the same rules as AddressChanged.
        /// </summary>
        public string OrganisationChanged
        {
            get
            {
                ReturnAddress returnAddress = this.returnAddress;
                string result;
                if (returnAddress != null)
                {
                    IAddressScorer addressScorer = returnAddress.Score;
                    if (addressScorer == null)
                    {
                        result = null;
                    }
                    else
                    {
                        ChangeState changeState = addressScorer.OrganisationChanged;
                        result = changeState.ToString();
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// Constant -1, written as "-1" in its column.
        /// </summary>
        public int timems
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// Set by buildAndEncryptEncryptedOutputString when a delivery point suffix and both
        /// postcode halves exist, or set by a caller. Otherwise it is null and written as an empty
        /// column.
        /// </summary>
        public string CBC
        {
            get;
            set;
        }

        /// <summary>
        /// Builds CBC from the matched postcode, the delivery point suffix and a check character,
        /// and stores the check character in DPSCHECKSUM. It returns early and leaves both
        /// properties unchanged when the suffix, outcode or incode is blank.
        /// </summary>
        private void buildAndEncryptEncryptedOutputString()
        {
            ReturnAddress returnAddress = this.returnAddress;
            string deliveryPointSuffix = (returnAddress != null) ? returnAddress.DeliveryPointSuffix : null;
            // IsNullOrWhiteSpace also covers a missing address, since the suffix is null in that
            // case.
            if (string.IsNullOrWhiteSpace(deliveryPointSuffix))
            {
                return;
            }
            // The matched postcode is the returned PAF address's, as the suffix is; returnAddress
            // is not null here because the suffix came from it.
            string matchedOutcode = returnAddress.Outcode;
            if (string.IsNullOrWhiteSpace(matchedOutcode) || string.IsNullOrWhiteSpace(returnAddress.Incode))
            {
                return;
            }
            // The barcode uses the matched outcode and incode joined with no space. For example,
            // "AB1" and "2CD" give "AB12CD".
            string text = returnAddress.Outcode + returnAddress.Incode;
            // The DeliveryPointSuffix property reads the same field of the same returned address
            // as the local checked above. The property is then read again when building the values
            // below.
            bool flag = !string.IsNullOrWhiteSpace(this.DeliveryPointSuffix);
            if (!flag)
            {
                return;
            }
            // The check character is computed over the postcode and suffix together. For example,
            // with "AB12CD" and suffix "1A", GetCheckDigit receives "AB12CD1A", and if it returns
            // c, CBC becomes "AB12CD1Ac".
            char checkCharacter = DPSFinder.GetCheckDigit(text + this.DeliveryPointSuffix);
            // DPSCHECKSUM is set before CBC, because CBC appends its text.
            this.DPSCHECKSUM = checkCharacter.ToString();
            this.CBC = text + this.DeliveryPointSuffix + this.DPSCHECKSUM;
        }

        /// <summary>
        /// Holds the check character as text after buildAndEncryptEncryptedOutputString has
        /// completed. Otherwise it is null unless a caller sets it.
        /// </summary>
        public string DPSCHECKSUM
        {
            get;
            set;
        }

        /// <summary>
        /// Read from the first result's scorer through the concrete AddressScorer type. No first
        /// result or a null scorer gives false.
        /// </summary>
        public bool AliasUsed
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                object obj;
                if (fullAddress == null)
                {
                    obj = null;
                }
                else
                {
                    IAddressScorer obj2 = fullAddress.Score;
                    obj = obj2;
                }
                // A null value passes through this cast. A non-null scorer must be an
                // AddressScorer for the cast to succeed.
                AddressScorer addressScorer = (AddressScorer)obj;
                bool result;
                if (addressScorer == null)
                {
                    result = false;
                }
                else
                {
                    bool value = addressScorer.AliasUsed;
                    result = value;
                }
                return result;
            }
        }

        /// <summary>
        /// Alias counties come from the first result's Alias info. A missing result or a missing
        /// alias gives null for all three county getters.
        /// </summary>
        public string FormerPostalCounty
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                string result;
                if (fullAddress != null)
                {
                    FullAddress.AliasInfo aliasInfo = fullAddress.Alias;
                    if (aliasInfo != null)
                    {
                        result = aliasInfo.FormerPostalCounty;
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string TraditionalCounty
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                string result;
                if (fullAddress != null)
                {
                    FullAddress.AliasInfo aliasInfo = fullAddress.Alias;
                    if (aliasInfo != null)
                    {
                        result = aliasInfo.TraditionalCounty;
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        public string AdministrativeCounty
        {
            get
            {
                FullAddress fullAddress = this.fullAddress;
                string result;
                if (fullAddress != null)
                {
                    FullAddress.AliasInfo aliasInfo = fullAddress.Alias;
                    if (aliasInfo != null)
                    {
                        result = aliasInfo.AdministrativeCounty;
                    }
                    else
                    {
                        result = null;
                    }
                }
                else
                {
                    result = null;
                }
                return result;
            }
        }

        /// <summary>
        /// The PZ properties are plain storage filled in by callers, and nothing in this type
        /// derives them. ToString writes them as the last thirteen columns, in the order declared
        /// here.
        /// </summary>
        public string PZIntroductionDate
        {
            get;
            set;
        }

        public string PZGridN
        {
            get;
            set;
        }

        public string PZGridE
        {
            get;
            set;
        }

        public string PZGridStatus
        {
            get;
            set;
        }

        public string PZGridStatusCode
        {
            get;
            set;
        }

        public string PZCountryCode
        {
            get;
            set;
        }

        public string PZCountyCode
        {
            get;
            set;
        }

        public string PZDistrictCode
        {
            get;
            set;
        }

        public string PZNHSCode
        {
            get;
            set;
        }

        public string PZNHSRegion
        {
            get;
            set;
        }

        public string PZUserType
        {
            get;
            set;
        }

        public string PZWardCode
        {
            get;
            set;
        }

        public string PZWardStatus
        {
            get;
            set;
        }

        /// <summary>
        /// Produces one record of 66 pipe-separated columns in the fixed order below. Adding,
        /// removing or reordering a call shifts every later column for whatever reads the record.
        /// </summary>
        public override string ToString()
        {
            // The builder is created on first use and cleared afterwards so repeated calls reuse
            // one buffer. The returned string is a separate copy, so clearing on the next call
            // does not alter earlier results.
            if (this.valueBuilder == null)
            {
                this.valueBuilder = new StringBuilder(1024);
            }
            else
            {
                this.valueBuilder.Clear();
            }
            // ImpRowID, ID and the score properties are ints, so they bind to the int? overload
            // and are written as digits.
            this.appendText(this.ImpRowID);
            this.appendText(this.ID);
            // String getters bind to the string overload, which handles null, quotes and embedded
            // pipes.
            this.appendText(this.Org);
            this.appendText(this.Dept);
            this.appendText(this.SubBuildingName);
            this.appendText(this.BuildingName);
            this.appendText(this.BuildingNumber);
            this.appendText(this.HouseName);
            this.appendText(this.DependantThroughfare);
            this.appendText(this.DependantThroughfareDescriptor);
            this.appendText(this.Throughfare);
            this.appendText(this.ThroughfareDescriptor);
            this.appendText(this.DoubleDependantLocality);
            this.appendText(this.DependantLocality);
            this.appendText(this.PostTown);
            this.appendText(this.County);
            this.appendText(this.Outcode);
            this.appendText(this.Incode);
            this.appendText(this.POBoxNumber);
            this.appendText(this.NumberOfHouseholds);
            this.appendText(this.DeliveryPointSuffix);
            this.appendText(this.ConcatenationType);
            this.appendText(this.SmallUserOrganisationIndicator);
            this.appendText(this.PostCodeType);
            this.appendText(this.UDPRN);
            this.appendText(this.KeyStrokeScore);
            this.appendText(this.WeightedScore);
            this.appendText(this.OrgScore);
            this.appendText(this.BuildingScore);
            this.appendText(this.TFareScore);
            this.appendText(this.LocalityScore);
            this.appendText(this.PostCodeScore);
            this.appendText(this.topscore);
            this.appendText(this.bottomscore);
            this.appendText(this.DeducedCountry);
            // Overseas and AliasUsed bind to the bool? overload and are written as 1 or 0.
            this.appendText(this.Overseas);
            this.appendText(this.IncomingPostcodeStatus);
            this.appendText(this.MatchStatus);
            this.appendText(this.AddressChanged);
            this.appendText(this.TFareChanged);
            this.appendText(this.TownChanged);
            this.appendText(this.PostcodeChanged);
            this.appendText(this.HouseChanged);
            this.appendText(this.FlatChanged);
            this.appendText(this.BuildingChanged);
            this.appendText(this.OrganisationChanged);
            this.appendText(this.timems);
            // CBC and DPSCHECKSUM appear only if they were set before this call; otherwise both
            // columns are empty.
            this.appendText(this.CBC);
            this.appendText(this.DPSCHECKSUM);
            this.appendText(this.AliasUsed);
            this.appendText(this.FormerPostalCounty);
            this.appendText(this.TraditionalCounty);
            this.appendText(this.AdministrativeCounty);
            this.appendText(this.PZIntroductionDate);
            this.appendText(this.PZGridN);
            this.appendText(this.PZGridE);
            this.appendText(this.PZGridStatus);
            this.appendText(this.PZGridStatusCode);
            this.appendText(this.PZCountryCode);
            this.appendText(this.PZCountyCode);
            this.appendText(this.PZDistrictCode);
            this.appendText(this.PZNHSCode);
            this.appendText(this.PZNHSRegion);
            this.appendText(this.PZUserType);
            this.appendText(this.PZWardCode);
            this.appendText(this.PZWardStatus);
            // Every appendText ends with a pipe, so the last one is a trailing separator, and
            // dropping it leaves pipes only between columns. The builder always has 66 entries
            // here, so Length - 1 is valid. For example, a null burst starts the record with
            // "0|0||".
            this.valueBuilder.Remove(this.valueBuilder.Length - 1, 1);
            return this.valueBuilder.ToString();
        }

        /// <summary>
        /// Writes one text column followed by a pipe, and null gives only the pipe. Double quotes
        /// are doubled first, and the value is wrapped in quotes only when it contains a pipe. For
        /// example, X|Y becomes "X|Y"| and 5"A becomes 5""A| with no surrounding quotes.
        /// </summary>
        private void appendText(string text)
        {
            if (text != null)
            {
                if (text.Contains("\""))
                {
                    // Doubling happens before the pipe check, so a value containing both ends up
                    // with doubled quotes inside the surrounding pair.
                    text = text.Replace("\"", "\"\"");
                }
                if (text.Contains("|"))
                {
                    this.valueBuilder.Append("\"");
                    this.valueBuilder.Append(text);
                    this.valueBuilder.Append("\"");
                }
                else
                {
                    this.valueBuilder.Append(text);
                }
            }
            this.valueBuilder.Append("|");
        }

        private void appendText(bool? value)
        {
            // Null gives an empty column; true gives 1 and false gives 0, each followed by a pipe.
            if (value == null)
            {
                this.valueBuilder.Append("|");
            }
            else
            {
                this.valueBuilder.Append((value == true) ? "1|" : "0|");
            }
        }

        private void appendText(int? value)
        {
            // int.ToString uses the current culture, so the minus sign in a -1 fallback follows
            // that setting. A null value gives an empty column.
            this.valueBuilder.Append((value == null) ? "" : value.ToString());
            this.valueBuilder.Append("|");
        }
    }
}
