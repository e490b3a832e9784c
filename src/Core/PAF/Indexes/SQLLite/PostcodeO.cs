/*
 * Looks up indexed sets by postcode outward code. The code string is mapped to an integer id
 * through a shared lookup table, and that id is bound to a prepared command that ChangeSettings
 * builds. The constructor calls ChangeSettings, so Get can be used right after construction, while
 * Create builds the index data from a source SQLite file.
 */
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Resources;
using System.Data.SQLite;
using System.Linq;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public class PostcodeO : IndexBase, IPAFIndex
    {
        /// <summary>
        /// Prepared command and its interval-tree set for the outward-code query, replaced on every
        /// ChangeSettings call.
        /// </summary>
        private IndexBase.CommandAndSet m_outCodeCommand;

        #region PostcodeO
        public PostcodeO(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            // With no engine the constructor stops here, so no command is prepared.
            if (engine == null) return;

            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            this.ChangeSettings(new Settings(true));
       }
        #endregion

        #region Get
        public IStructuredSet Get(string OutCode)
        {
            if (string.IsNullOrEmpty(OutCode))
            {
                return null;
            }

            int outCodeId = -1;

            try
            {
                // GetFirst can throw for an unknown code; the empty catch keeps the id at -1,
                // which the check below turns into a null result.
                outCodeId = (int)Static.OutcodeStringLUP.GetFirst(OutCode);
            }
            catch { }

            if (outCodeId == -1)
            {
                return null;
            }

            return this.Get(this.m_outCodeCommand, outCodeId);
        }
        #endregion

        #region ChangeSettings
        public void ChangeSettings(IPAFSettings settings)
        {
            string orderBy = "";

            // orderBy stays empty here, so the query text is used as stored; the count of 1
            // matches the single id that Get supplies.
            this.m_outCodeCommand = this.AddCommand(StringTable.Lookup(12390), StringTable.Lookup(12395) + orderBy, 1, StructuredSetType.IntervalTree);
        }
        #endregion

        #region Create
        /// <summary>
        /// Create a new PAF SQLLite INDEX file.
        /// </summary>
        /// <param name="sourceSQLFile">The SQLLite file to index</param>
        /// <param name="SQLPassword">Password to sql file</param>
        /// <param name="CompactDB">Whether to compact the file</param>
        /// <param name="incAlias">Whether to include the alias</param>
        /// <param name="filter">Select to use instead of the default one</param>
        public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, PostcodeO.RecordNotificationHandler eventHandler, bool lite = false, bool incAlias = false, string filter = null)
        {
            string select = StringTable.Lookup(12322);

            // Precedence of the query: the default select, replaced by the lite one, and a
            // non-null filter overrides both, so lite true plus a filter still uses the filter.
            if (lite)
            {
                select = StringTable.Lookup(12339);
            }

            if (filter != null)
            {
                select = filter;
            }

            // The chosen select is appended to a fixed prefix before CreateIndexData runs it
            // against sourceSQLFile; the array passed here has one entry, where PostcodeOI passes
            // two.
            this.CreateIndexData(sourceSQLFile, SQLPassword, StringTable.Lookup(12754) + select, StringTable.Lookup(12725), eventHandler, new string[] { StringTable.Lookup(12614) });
        }
        #endregion
    }
}
