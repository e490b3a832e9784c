namespace SydaVan.Core.PAF.Indexes
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Linq;
    using SydaVan.Core.PAF.Resources;
    using SydaVan.Core.PAF.Score;

    /// <summary>
    /// FullAddress for the primary database.
    /// </summary>
    public partial class FullAddress : IAddressScorable, IFullAddress
    {
        private string ExtractCleanedValue(string value)
        {
            // Null and empty input both give an empty string, so the formatter never sees a null.
            if (value == null || value.Length == 0)
            {
                return "";
            }

            return string.Concat(value, StringTable.Lookup(21496));
        }

        private void AddNumericField(FieldCategory category, FieldType type, int? value)
        {
            // A null number adds no field at all, rather than an empty one.
            if (value != null)
            {
                // Numbers are stored as their string form, as neither alternative nor optional.
                AddCategorizedField(category, type, value.ToString(), null, false, false);
            }
        }

        private void AddField(FieldCategory category, FieldType type, string value, bool isAlternative = false, bool isOptional = false)
        {
            AddCategorizedField(category, type, value, null, isAlternative, isOptional);
        }

        private void AddCategorizedField(FieldCategory category, FieldType type, string value, string alternativeValue, bool isAlternative = false, bool isOptional = false)
        {
            switch (category)
            {
                case FieldCategory.Top:
                    {
                        int added = Holder235.xxm(m_topFields, false, type, category, value, null, isAlternative, false);
                        // Only primary, required top fields raise m_RMTopFieldCount; alternative
                        // or optional ones are kept in the list but not counted.
                        bool counts = isAlternative == false && isOptional == false;
                        if (counts)
                        {
                            // The helper's return value is added, not 1, so a call that stores
                            // nothing adds 0 to the count.
                            m_RMTopFieldCount += added;
                        }
                    }

                    break;
                case FieldCategory.Town:
                    // Town and county entries are never counted, and the optional flag is not
                    // passed to the helper for any category.
                    Holder235.xxm(m_townFields, false, type, category, value, null, isAlternative, false);
                    break;
                case FieldCategory.County:
                    Holder235.xxm(m_countyFields, false, type, category, value, null, isAlternative, false);
                    break;
                // Only Top, Town and County are accepted; any other category throws.
                default:
                    throw new Exception(StringTable.Lookup(21498));
            }
        }

        /// <summary>
        /// Returns SubBuildingFields
        /// </summary>
        public List<IField> SubBuildingFields
        {
            get
            {
                // Built once and cached; later reads reuse the same list and only reset each
                // field's state instead of rebuilding it.
                bool isNew = m_subBuildingFields == null;
                if (isNew)
                {
                    m_subBuildingFields = SingletonHolder409.wsp();
                    Holder235.xxm(m_subBuildingFields, false, FieldType.SubBuildingName, FieldCategory.Top, SingletonHolder233.wfb(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_subBuildingFields, false, FieldType.SubBuildingIdent, FieldCategory.Top, SingletonHolder264.whl(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_subBuildingFields, false, FieldType.Floor, FieldCategory.Top, Holder190.xua(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_subBuildingFields, false, FieldType.FloorIdent, FieldCategory.Top, Holder468.ypk(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_subBuildingFields, false, FieldType.Block, FieldCategory.Top, Holder191.xuc(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_subBuildingFields, false, FieldType.BlockIdent, FieldCategory.Top, Holder469.ypm(Holder406.ykq(this)), null, false, false);
                    // BlockIdent is added twice from two different sources, so either form can
                    // match during scoring.
                    Holder235.xxm(m_subBuildingFields, false, FieldType.BlockIdent, FieldCategory.Top, Holder470.ypo(Holder406.ykq(this)), null, false, false);
                }
                else
                {
                    // Cached fields are reset rather than recreated, so any state left from
                    // scoring a previous candidate is cleared before reuse.
                    foreach (IField @field in m_subBuildingFields)
                    {
                        SingletonHolder419.wtj(@field, false);
                    }
                }

                return m_subBuildingFields;
            }
        }

        /// <summary>
        /// Returns BnameOrgFields
        /// </summary>
        public List<IField> BnameOrgFields
        {
            get
            {
                // The range test below is repeated in BnumFields; if one copy changes, the other
                // must change with it, or a range value could be listed twice or not at all.
                bool isRange = default(bool);
                bool isNew = m_bnameOrgFields == null;
                if (isNew)
                {
                    bool hasRangeMarker, addName;
                    m_bnameOrgFields = SingletonHolder409.wsp();
                    isRange = false;
                    // A range is detected only when the value is non-empty, contains a hyphen and
                    // the helper returns '~' for it; all three must hold.
                    hasRangeMarker = !string.IsNullOrEmpty(Holder465.ype(this))
                        && Holder465.ype(this).Contains('-')
                        && SingletonHolder193.wbz(Holder465.ype(this)) == '~';
                    if (hasRangeMarker)
                    {
                        isRange = true;
                    }

                    // When the building value is a range, the plain building name entry is
                    // skipped, because BnumFields adds the raw range as a building number instead.
                    addName = !isRange;
                    if (addName)
                    {
                        Holder235.xxm(m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, SingletonHolder411.wst(SingletonHolder262.whh(Holder406.ykq(this))), null, false, false);
                    }

                    Holder235.xxm(m_bnameOrgFields, false, FieldType.BuildingName, FieldCategory.Top, Holder471.ypq(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_bnameOrgFields, false, FieldType.BuildingIdent, FieldCategory.Top, Holder472.yps(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_bnameOrgFields, false, FieldType.Organisation, FieldCategory.Top, SingletonHolder366.wph(Holder391.yjm(this)), null, false, false);
                    Holder235.xxm(m_bnameOrgFields, false, FieldType.Department, FieldCategory.Top, SingletonHolder366.wph(Holder407.yks(this)), null, false, false);
                }
                else
                {
                    foreach (IField @field in m_bnameOrgFields)
                    {
                        SingletonHolder419.wtj(@field, false);
                    }
                }

                return m_bnameOrgFields;
            }
        }

        /// <summary>
        /// Returns Bnum fields
        /// </summary>
        public List<IField> BnumFields
        {
            get
            {
                bool isRange = default(bool);
                bool isNew = m_bnumFields == null;
                if (isNew)
                {
                    bool hasRangeMarker, addRaw;
                    m_bnumFields = SingletonHolder409.wsp();
                    isRange = false;
                    hasRangeMarker = !string.IsNullOrEmpty(Holder465.ype(this))
                        && Holder465.ype(this).Contains('-')
                        && SingletonHolder193.wbz(Holder465.ype(this)) == '~';
                    if (hasRangeMarker)
                    {
                        isRange = true;
                    }

                    // This is the complement of the name check in BnameOrgFields: a range value
                    // goes into the number list as it stands, so it is listed exactly once between
                    // the two lists.
                    addRaw = isRange;
                    if (addRaw)
                    {
                        Holder235.xxm(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, Holder465.ype(this), null, false, false);
                    }

                    // These two number entries are always added, whether or not a range was found.
                    Holder235.xxm(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, SingletonHolder229.wet(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_bnumFields, false, FieldType.BuildingNumber, FieldCategory.Top, SingletonHolder237.wfj(Holder406.ykq(this)), null, false, false);
                }
                else
                {
                    foreach (IField @field in m_bnumFields)
                    {
                        SingletonHolder419.wtj(@field, false);
                    }
                }

                return m_bnumFields;
            }
        }

        /// <summary>
        /// Returns Tfare fields
        /// </summary>
        public List<IField> TfareFields
        {
            get
            {
                bool hasIntervals = default(bool);
                TfareInterval[] intervals = default(TfareInterval[]);
                int index = default(int);
                TfareInterval interval = default(TfareInterval);
                bool isNew = m_tfareFields == null;
                if (isNew)
                {
                    m_tfareFields = SingletonHolder409.wsp();
                    Holder235.xxm(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, SingletonHolder374.wpx(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, SingletonHolder375.wpz(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_tfareFields, false, FieldType.DepTFare, FieldCategory.Top, Holder401.ykg(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_tfareFields, false, FieldType.DepTFareIdent, FieldCategory.Top, Holder402.yki(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, Holder473.ypu(Holder406.ykq(this)), null, false, false);
                    Holder235.xxm(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, Holder474.ypw(Holder406.ykq(this)), null, false, false);
                    // The interval entries are only added when the interval source is non-null; an
                    // empty array adds nothing.
                    hasIntervals = Holder475.ypy(this) != null;
                    if (true == hasIntervals)
                    {
                        intervals = Holder476.yqa(Holder475.ypy(this));
                        for (index = 0; index < intervals.Length; index++)
                        {
                            interval = intervals[index];
                            // Interval entries are passed as alternatives, so under the Top
                            // counting rule below they would not raise the top field count.
                            Holder235.xxm(m_tfareFields, false, FieldType.TFare, FieldCategory.Top, Holder477.yqc(interval), null, true, false);
                            Holder235.xxm(m_tfareFields, false, FieldType.TfareIdent, FieldCategory.Top, Holder478.yqe(interval), null, true, false);
                        }
                    }
                }
                else
                {
                    foreach (IField @field in m_tfareFields)
                    {
                        SingletonHolder419.wtj(@field, false);
                    }
                }

                return m_tfareFields;
            }
        }
    }
}
