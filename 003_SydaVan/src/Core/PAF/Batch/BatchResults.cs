/*
 * Tallies per-batch statistics about address records: each RecordStats call counts one record into
 * a set of int counters, and the + operator merges two tallies field by field. One overload reads
 * a DPSFinder and records only volume, eligibility and match level. The other reads a BurstFull
 * and also records change, postcode, reinsertion and inbound-postcode counts. All state lives in
 * the private counters, which start at zero and change only through RecordStats or the property
 * setters.
 */
using System;
using SydaVan.Core.PAF.Indexes;
using SydaVan.Core.PAF.Score;

namespace SydaVan.Core.PAF.Batch {
    public class BatchResults
    {
        /// <summary>
        /// Every counter, the ID included, is a non-public instance int field. Operator + relies on
        /// this by summing each such field through reflection, so a new field of another type would
        /// make its int cast fail.
        /// </summary>
        private int m_ID = 0;
        private int m_Volume = 0;
        private int m_Ineligible = 0;
        private int m_Eligible = 0;
        private int m_MatchFull = 0;
        private int m_MatchPartial = 0;
        private int m_MatchNone = 0;
        private int m_Changed = 0;
        private int m_Unchanged = 0;
        private int m_PostcodeAdded = 0;
        private int m_PostcodeModified = 0;
        private int m_PostcodePerfect = 0;
        private int m_AddressAlteredTop = 0;
        private int m_AddressMajorChange = 0;
        private int m_AddressMinorChange = 0;
        private int m_CompanyAdded = 0;
        private int m_CompanyUpdated = 0;
        private int m_CompanyRemoved = 0;
        private int m_PostcodeInboundFull = 0;
        private int m_PostcodeInboundOutcode = 0;
        private int m_PostcodeInboundNone = 0;
        private int m_ChangeTfareMajor = 0;
        private int m_ChangeHouseMajor = 0;
        private int m_changeBuildingMajor = 0;
        private int m_ChangeFlatMajor = 0;
        private int m_ChangeTownMajor = 0;
        private int m_ChangePOBoxMajor = 0;
        private int m_ChangeTfareMinor = 0;
        private int m_ChangeHouseMinor = 0;
        private int m_ChangeBuildingMinor = 0;
        private int m_ChangeFlatMinor = 0;
        private int m_ChangeTownMinor = 0;
        private int m_ChangePOBoxMinor = 0;
        private int m_ChangeTfareAdded = 0;
        private int m_ChangeHouseAdded = 0;
        private int m_ChangeBuildingAdded = 0;
        private int m_ChangeFlatAdded = 0;
        private int m_ChangeTownAdded = 0;
        private int m_ChangePOBoxAdded = 0;
        private int m_houseNameReInserted = 0;
        private int m_CountyReinserted = 0;

        /// <summary>
        /// Each property passes straight through to its field with no validation, so callers can
        /// store any value, negatives included.
        /// </summary>
        public int ID { get => m_ID; set => m_ID = value; }
        public int Volume { get => m_Volume; set => m_Volume = value; }
        public int Ineligible { get => m_Ineligible; set => m_Ineligible = value; }
        public int Eligible { get => m_Eligible; set => m_Eligible = value; }
        public int MatchFull { get => m_MatchFull; set => m_MatchFull = value; }
        public int MatchPartial { get => m_MatchPartial; set => m_MatchPartial = value; }
        public int MatchNone { get => m_MatchNone; set => m_MatchNone = value; }
        public int Changed { get => m_Changed; set => m_Changed = value; }
        public int Unchanged { get => m_Unchanged; set => m_Unchanged = value; }
        public int PostcodeAdded { get => m_PostcodeAdded; set => m_PostcodeAdded = value; }
        public int PostcodeModified { get => m_PostcodeModified; set => m_PostcodeModified = value; }
        public int PostcodePerfect { get => m_PostcodePerfect; set => m_PostcodePerfect = value; }
        public int AddressAlteredTop { get => m_AddressAlteredTop; set => m_AddressAlteredTop = value; }
        public int AddressMajorChange { get => m_AddressMajorChange; set => m_AddressMajorChange = value; }
        public int AddressMinorChange { get => m_AddressMinorChange; set => m_AddressMinorChange = value; }
        public int CompanyAdded { get => m_CompanyAdded; set => m_CompanyAdded = value; }
        public int CompanyUpdated { get => m_CompanyUpdated; set => m_CompanyUpdated = value; }
        public int CompanyRemoved { get => m_CompanyRemoved; set => m_CompanyRemoved = value; }
        public int PostcodeInboundFull { get => m_PostcodeInboundFull; set => m_PostcodeInboundFull = value; }
        public int PostcodeInboundOutcode { get => m_PostcodeInboundOutcode; set => m_PostcodeInboundOutcode = value; }
        public int PostcodeInboundNone { get => m_PostcodeInboundNone; set => m_PostcodeInboundNone = value; }
        public int ChangeTfareMajor { get => m_ChangeTfareMajor; set => m_ChangeTfareMajor = value; }
        public int ChangeHouseMajor { get => m_ChangeHouseMajor; set => m_ChangeHouseMajor = value; }
        public int changeBuildingMajor { get => m_changeBuildingMajor; set => m_changeBuildingMajor = value; }
        public int ChangeFlatMajor { get => m_ChangeFlatMajor; set => m_ChangeFlatMajor = value; }
        public int ChangeTownMajor { get => m_ChangeTownMajor; set => m_ChangeTownMajor = value; }
        public int ChangePOBoxMajor { get => m_ChangePOBoxMajor; set => m_ChangePOBoxMajor = value; }
        public int ChangeTfareMinor { get => m_ChangeTfareMinor; set => m_ChangeTfareMinor = value; }
        public int ChangeHouseMinor { get => m_ChangeHouseMinor; set => m_ChangeHouseMinor = value; }
        public int ChangeBuildingMinor { get => m_ChangeBuildingMinor; set => m_ChangeBuildingMinor = value; }
        public int ChangeFlatMinor { get => m_ChangeFlatMinor; set => m_ChangeFlatMinor = value; }
        public int ChangeTownMinor { get => m_ChangeTownMinor; set => m_ChangeTownMinor = value; }
        public int ChangePOBoxMinor { get => m_ChangePOBoxMinor; set => m_ChangePOBoxMinor = value; }
        public int ChangeTfareAdded { get => m_ChangeTfareAdded; set => m_ChangeTfareAdded = value; }
        public int ChangeHouseAdded { get => m_ChangeHouseAdded; set => m_ChangeHouseAdded = value; }
        public int ChangeBuildingAdded { get => m_ChangeBuildingAdded; set => m_ChangeBuildingAdded = value; }
        public int ChangeFlatAdded { get => m_ChangeFlatAdded; set => m_ChangeFlatAdded = value; }
        public int ChangeTownAdded { get => m_ChangeTownAdded; set => m_ChangeTownAdded = value; }
        public int ChangePOBoxAdded { get => m_ChangePOBoxAdded; set => m_ChangePOBoxAdded = value; }
        public int HouseNameReInserted { get => m_houseNameReInserted; set => m_houseNameReInserted = value; }
        public int CountyReinserted { get => m_CountyReinserted; set => m_CountyReinserted = value; }

        public BatchResults()
        {
        }

        /// <summary>
        /// Chains to the parameterless constructor, then stores the ID; all counters stay zero.
        /// </summary>
        public BatchResults(int id) : this()
        {
            m_ID = id;
        }

        /// <summary>
        /// Counts one record from a finder. Volume always goes up by one, then exactly one of
        /// Ineligible or Eligible, and exactly one of MatchNone, MatchPartial or MatchFull. No
        /// change, postcode or reinsertion counter is touched here.
        /// </summary>
        public void RecordStats(DPSFinder dps)
        {
            BurstBase address = dps.CurrentAddress;
            m_Volume++;

            if (address.EPY())
                m_Ineligible++;
            else
                m_Eligible++;

            // The score is compared with the string table entry by ordinary ordinal string
            // inequality. Null or empty gives MatchNone, any other non-equal text gives
            // MatchPartial, and only an exact match gives MatchFull.
            try
            {
                string score = dps.Score;
                if (string.IsNullOrEmpty(score))
                    m_MatchNone++;
                else if (score != StringTable.Lookup(5683))
                    m_MatchPartial++;
                else
                    m_MatchFull++;
            }
            catch (DPSFinderException)
            {
                // A DPSFinderException while reading or comparing the score counts as no match, so
                // the record still lands in one match bucket. Other exception types propagate
                // after Volume and eligibility have already been incremented.
                m_MatchNone++;
                return;
            }
        }

        /// <summary>
        /// Counts one burst record. Volume always rises, and a record whose EPY() is true is
        /// counted as Ineligible and returns at once. All later counters therefore cover eligible
        /// records only, and Changed plus Unchanged equals Eligible for records counted here,
        /// unless the Undefined postcode case throws.
        /// </summary>
        public void RecordStats(BurstFull burstAddress)
        {
            m_Volume++;
            if ((burstAddress is BurstFull) && !burstAddress.EPY())
                m_Eligible++;
            else
            {
                m_Ineligible++;
                return;
            }

            // A match state other than Full, Partial or Unmatched is counted in none of the three
            // match counters.
            BurstBase.MatchState matchResult = burstAddress.EPx();
            if (matchResult == BurstBase.MatchState.Full)
                m_MatchFull++;
            else if (matchResult == BurstBase.MatchState.Partial)
                m_MatchPartial++;
            else if (matchResult == BurstBase.MatchState.Unmatched)
                m_MatchNone++;

            // Only the first element of EKO() is used, cast to AddressScorer. A null or empty
            // result leaves scores null, which skips the postcode and per-part change counts below
            // and makes the record count as Unchanged.
            AddressScorer scores = null;
            if ((burstAddress.EKO() != null) && (burstAddress.EKO().Length > 0))
            {
                scores = (AddressScorer)burstAddress.EKO()[0];
                // The overall change state feeds only AddressMajorChange or AddressMinorChange.
                // Whether the record counts as Changed is decided separately, from the postcode
                // and per-part states.
                bool majChange = scores.oPr() == ChangeState.Major;
                if (majChange)
                    m_AddressMajorChange++;
                else if (scores.oPr() == ChangeState.Minor)
                    m_AddressMinorChange++;
            }

            // The reinsertion counters do not depend on scores, and both can rise for the same
            // record.
            ReturnAddress returnAddress = burstAddress.EPr();
            if (returnAddress != null)
            {
                if (returnAddress.EhL())
                    m_houseNameReInserted++;
                if (returnAddress.EhN())
                    m_CountyReinserted++;
            }

            // addressChanged becomes true when the postcode was Added or Modifed, or when any of
            // the six address parts reports a change. A Perfect postcode on its own leaves it
            // false.
            bool addressChanged = false;
            if (scores != null)
            {
                switch (scores.oPW())
                {
                    case PostcodeChangeState.Added:
                        m_PostcodeAdded++;
                        addressChanged |= true;
                        break;

                    case PostcodeChangeState.Modifed:
                        m_PostcodeModified++;
                        addressChanged |= true;
                        break;

                    case PostcodeChangeState.Perfect:
                        m_PostcodePerfect++;
                        break;

                    case PostcodeChangeState.Undefined:
                        // Undefined throws, but this record's Volume, Eligible, match,
                        // change-level and reinsertion counters have already been incremented and
                        // stay that way.
                        throw new Exception("Unexpected Postcode outcome");
                }

                // Non-short-circuit |= makes all six CountChange calls run, so every part's
                // counters are updated even after an earlier part has reported a change; with ||
                // the later calls would be skipped. Example: postcode Perfect, town Minor and the
                // rest unchanged gives ChangeTownMinor+1, addressChanged true, and so Changed+1.
                addressChanged |= CountChange(scores.oPB(), ref m_ChangeTfareAdded, ref m_ChangeTfareMajor, ref m_ChangeTfareMinor);
                addressChanged |= CountChange(scores.oPO(), ref m_ChangeBuildingAdded, ref m_changeBuildingMajor, ref m_ChangeBuildingMinor);
                addressChanged |= CountChange(scores.oPh(), ref m_ChangeTownAdded, ref m_ChangeTownMajor, ref m_ChangeTownMinor);
                addressChanged |= CountChange(scores.oPg(), ref m_ChangeFlatAdded, ref m_ChangeFlatMajor, ref m_ChangeFlatMinor);
                addressChanged |= CountChange(scores.oPc(), ref m_ChangeHouseAdded, ref m_ChangeHouseMajor, ref m_ChangeHouseMinor);
                addressChanged |= CountChange(scores.oPj(), ref m_ChangePOBoxAdded, ref m_ChangePOBoxMajor, ref m_ChangePOBoxMinor);
            }

            if (addressChanged)
                m_Changed++;
            else
                m_Unchanged++;

            // Inbound postcode states other than Full, None and OutboundOnly fall through the
            // switch uncounted.
            BurstBase.IncomingPostcodeState pcInbound = burstAddress.EPo();
            switch (pcInbound)
            {
                // only one of these can be true, so switch
                case BurstBase.IncomingPostcodeState.Full:
                    m_PostcodeInboundFull++;
                    break;

                case BurstBase.IncomingPostcodeState.None:
                    m_PostcodeInboundNone++;
                    break;

                case BurstBase.IncomingPostcodeState.OutboundOnly:
                    m_PostcodeInboundOutcode++;
                    break;
            }
        }

        /// <summary>
        /// Increments exactly one of the three ref counters for Added, Major or Minor and returns
        /// true; any other state changes nothing and returns false. The ref parameters write
        /// straight into this instance's fields.
        /// </summary>
        private bool CountChange(ChangeState state, ref int added, ref int major, ref int minor)
        {
            bool flag;
            switch (state)
            {
                case ChangeState.Added:
                    added = added + 1;
                    flag = true;
                    break;
                case ChangeState.Major:
                    major = major + 1;
                    flag = true;
                    break;
                case ChangeState.Minor:
                    minor = minor + 1;
                    flag = true;
                    break;
                default:
                    flag = false;
                    break;
            }
            return flag;
        }

        /// <summary>
        /// Add all values together.
        /// </summary>
        public static BatchResults operator +(BatchResults brs1, BatchResults brs2)
        {
            // Starts from ID -1, but m_ID is itself a non-public instance field, so the loop
            // overwrites it with the sum of the two IDs.
            BatchResults result = new BatchResults(-1);
            // Fields are taken from brs1's runtime type and read from both operands, so neither
            // operand may be null. The sum goes into a new object and both inputs are left
            // unchanged; for example, Volume 3 and 5 gives 8.
            var fnames = brs1.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            foreach (System.Reflection.FieldInfo f in fnames)
            {
                int value1 = (int)f.GetValue(brs1);
                int value2 = (int)f.GetValue(brs2);
                f.SetValue(result, value1 + value2);
            }
            return result;
        }
    }
}
