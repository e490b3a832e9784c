/*
 * Looks up indexed sets by an outward and inward postcode pair, and tests whether a pair exists.
 * Both code strings are mapped to integer ids through shared lookup tables. Get binds the two ids
 * to an interval-tree command, and Contains binds them to a counting command that runs under a
 * lock. ChangeSettings builds both commands and can append a sort level to the Get query; the
 * constructor calls it, so both lookups work right after construction.
 */
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using System.Data.SQLite;
using System.Linq;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public class PostcodeOI : IndexBase, IPAFIndex
    {
        /// <summary>
        /// Two-parameter query used by Get; it is rebuilt with the current sort order on every
        /// ChangeSettings call.
        /// </summary>
        private IndexBase.CommandAndSet m_postcodeCommand;
        /// <summary>
        /// Counting query used by Contains; it never takes the sort order.
        /// </summary>
        private IndexBase.CommandAndSet m_containsCommand;

        #region PostcodeOI
        public PostcodeOI(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            // With no engine the constructor returns before any command is prepared.
            if (engine == null) return;

            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            this.ChangeSettings(new Settings(true));
        }
        #endregion

        #region Get
        public IStructuredSet Get(string OutCode, string InCode)
        {
            int outCodeId = -1, inCodeId = -1;

            try
            {
                outCodeId = (int)Static.OutcodeStringLUP.GetFirst(OutCode);
            }
            catch { }

            try
            {
                // If the inward lookup fails, inCodeId stays at -1 and the query below still runs
                // with that value.
                inCodeId = (int)Static.IncodeStringLUP.GetFirst(InCode);
            }
            catch { }

            // Only a failed outward lookup gives null, so a null or unknown inward code still
            // reaches the query.
            if (outCodeId == -1)
            {
                return null;
            }

            return this.Get(m_postcodeCommand, outCodeId, inCodeId);
        }
        #endregion

        #region Contains
        public bool Contains(string OutCode, string InCode)
        {
            // Unlike Get, empty input is rejected at once, and any lookup exception below also
            // counts as not found.
            if (string.IsNullOrEmpty(OutCode) || string.IsNullOrEmpty(InCode))
            {
                return false;
            }

            int outCodeId = -1;
            int inCodeId = -1;

            try
            {
                outCodeId = (int)Static.OutcodeStringLUP.GetFirst(OutCode);
            }
            catch
            {
                return false;
            }

            try
            {
                inCodeId = (int)Static.IncodeStringLUP.GetFirst(InCode);
            }
            catch
            {
                return false;
            }

            long count = 0;

            // The command object is shared, so binding both ids and executing must happen as one
            // step; without the lock another thread could overwrite the ids in between.
            lock (thisLock)
            {
                m_containsCommand.Command.Parameters[0].Value = outCodeId;
                m_containsCommand.Command.Parameters[1].Value = inCodeId;

                // SQLite returns integer scalars as Int64, hence the cast to long.
                count = (long)m_containsCommand.Command.ExecuteScalar();
            }

            // Exactly one matching row counts as present, so a count of zero or of two gives
            // false.
            return count == 1;
        }
        #endregion

        #region ChangeSettings
        public void ChangeSettings(IPAFSettings settings)
        {
            string orderBy = "";

            // A sort level of 3 appends the looked-up text followed by "3"; a level of 0 or below
            // leaves orderBy empty.
            if (IndexSettings.GetSortLevel(settings) > 0)
            {
                int sortLevel = IndexSettings.GetSortLevel(settings);
                orderBy = string.Concat(StringTable.Lookup(12616), sortLevel.ToString());
            }

            this.m_postcodeCommand = this.AddCommand(StringTable.Lookup(12624), StringTable.Lookup(12643) + orderBy, 2, StructuredSetType.IntervalTree);
            this.m_containsCommand = this.AddCommand(StringTable.Lookup(12599), StringTable.Lookup(13001), 2, StructuredSetType.Ordered);
        }
        #endregion

        #region Create
        public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, PostcodeOI.RecordNotificationHandler eventHandler, bool lite = false, bool incAlias = false, string filter = null)
        {
            // Same precedence as in PostcodeO: a non-null filter wins over the lite select, which
            // wins over the default.
            string select = StringTable.Lookup(12970);

            if (lite)
            {
                select = StringTable.Lookup(12987);
            }

            if (filter != null)
            {
                select = filter;
            }

            this.CreateIndexData(sourceSQLFile, SQLPassword, StringTable.Lookup(12890) + select, StringTable.Lookup(13257), eventHandler, new string[] { StringTable.Lookup(13280), StringTable.Lookup(13290) });
        }
        #endregion
    }
}
