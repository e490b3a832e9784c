/*
 * Builds and queries a postcode-keyed lookup over an SQLite engine. The constructor stores the
 * engine, then ChangeSettings registers two basic indexes: one keyed on outcode plus incode order,
 * one on outcode order alone. Get turns blank address parts into null, looks each remaining part
 * up through GetB, and merges the results with QueryClasses.Processing. GetB turns the outcode and
 * incode text into order numbers from other indexes and then picks which of the two indexes to
 * query. Create reads a source SQLite file, copies rows into the engine, and loads the index table
 * from one of two queries.
 */
using System;
using System.Data.SQLite;
using SydaVan.Core.Indexes.Sets;
using SydaVan.Core.Address.Burst;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Address.Burst.Students;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public class PostcodeMain : IndexBaseTiny, IPAFIndex
    {
        /// <summary>
        /// Handle keyed on both outcode and incode order (key count 2); GetB uses it only when the
        /// incode lookup succeeded.
        /// </summary>
        IndexBase.CommandAndSet m_fullPostcodeIndex;
        /// <summary>
        /// Handle keyed on outcode order alone (key count 1); GetB falls back to it when no incode
        /// order is available.
        /// </summary>
        IndexBase.CommandAndSet m_outcodeIndex;
        public PostcodeMain(Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            // With a null engine the constructor sets nothing, so both index handles stay
            // unassigned.
            if (engine != null)
            {
                m_engine = engine;
                m_useCompression = false;
                m_useObfuscation = obfuscate;
                // Registers both index handles; this has to run before any lookup because GetB
                // reads the handles it assigns.
                this.ChangeSettings(new Settings(true));

                // The shared registration below happens only when the database settings exist and
                // both flags checked here are true.
                if (PAF.Resources.Database.Settings != null && PAF.Resources.Database.Settings.isObfuscated && PAF.Resources.Database.Settings.isCompressed)
                {
                    // PostcodeDictSets is static shared state, so only the first instance built
                    // under these settings registers; later instances reuse the existing set.
                    if (PAFEngineDictSets.PostcodeDictSets == null)
                    {
                        PAFEngineDictSets.PostcodeDictSets = new EngineDictSets();
                        string preText = PayloadLoader.GetString(1829);
                        // An expansion above zero appends a separator string and the number, so
                        // expansion 3 ends preText with that string and "3"; zero or a negative
                        // value leaves preText unchanged.
                        if (PAF.Resources.Database.Settings.indexExpansion > 0)
                        {
                            preText = preText + PayloadLoader.GetString(1635) + PAF.Resources.Database.Settings.indexExpansion;
                        }
                        EngineDictSets.AddIndex(this, preText, ref PAFEngineDictSets.PostcodeDictSets);
                    }
                }
            }
        }
       

        public IStructuredSet GetB(string Building, string OutCode, string InCode, bool subBuilding = false)
        {
            // -1 means "not found"; a lookup that throws leaves its value at -1 because the catch
            // blocks are empty.
            int incodeOrder = -1;
            int outcodeOrder = -1;
            try
            {
               outcodeOrder = (int) Core.PAF.With.Indexes.SQLLite.PostCodeOutsAndNames.Main().GetFirst(OutCode);
            }
            catch 
            {}
            try
            {
                // A null incode skips the lookup, so incodeOrder stays -1 and the outcode-only
                // index is used.
                if (InCode != null)
                {
                    incodeOrder = (int)Core.PAF.With.Indexes.SQLLite.PostCodeInsAndNames.Main().GetFirst(
                        InCode);
                }
            }
            catch 
            {}

            IStructuredSet s;

            // The subBuilding flag picks the GetIndex overloads that take a leading 2 and an extra
            // string, and the incode order picks the index. Example: outcode order 12 with a null
            // InCode gives GetIndex(m_outcodeIndex, 12, Building). An outcode that failed its
            // lookup is still passed on as -1.
            if (subBuilding)
            {
                if (incodeOrder != -1)
                {
                    s = GetIndex(2, m_fullPostcodeIndex, outcodeOrder, incodeOrder, Building, PayloadLoader.GetString(2506));
                }
                else
                {
                    s = GetIndex(2, m_outcodeIndex, outcodeOrder, Building, PayloadLoader.GetString(2506));
                }
            }
            else
            {
                if (incodeOrder != -1)
                {
                    s = GetIndex(m_fullPostcodeIndex, outcodeOrder, incodeOrder, Building);
                }
                else
                {
                    s = GetIndex(m_outcodeIndex, outcodeOrder, Building);
                }
            }

            return s;
        }


        /// <summary>
        /// Returns null when OutCode is blank. Otherwise each blank field becomes null, so the
        /// checks below only need to test for null.
        /// </summary>
        public IStructuredSet Get(string OutCode, string Incode, string BuildingNumber, string BuildingName, string SubBuildingName)
        {
            IStructuredSet bNum = null;
            IStructuredSet bName = null;
            IStructuredSet subName = null;

            if (!string.IsNullOrWhiteSpace(OutCode))
            {
                bool missingNum = string.IsNullOrWhiteSpace(BuildingNumber);
                if (missingNum)
                {
                    BuildingNumber = null;
                }
                bool missingBname = string.IsNullOrWhiteSpace(BuildingName);
                if (missingBname)
                {
                    BuildingName = null;
                }
                bool missingSname = string.IsNullOrWhiteSpace(SubBuildingName);
                if (missingSname)
                {
                    SubBuildingName = null;
                }
                bool missingIn = string.IsNullOrWhiteSpace(Incode);
                if (missingIn)
                {
                    Incode = null;
                }
                IStructuredSet ss = null;

                // After the normalisation above, this is true exactly when BuildingNumber or
                // BuildingName is non-null.
                if (!string.IsNullOrWhiteSpace(BuildingNumber) || !string.IsNullOrWhiteSpace(BuildingName))
                {
                    if (BuildingNumber != null)
                    {
                        // Each value goes through StringUtils.dcc and then CapParser.CheckACP
                        // before the lookup, so the number, the name and the sub building are all
                        // searched in the same transformed form.
                        bNum = this.GetB(SydaVan.Core.PAF.Sanitisation.CapParser.CheckACP(SydaVan.Core.IO.StringUtils.dcc(BuildingNumber)), OutCode, Incode, false);
                    }
                    if (BuildingName != null)
                    {
                        bName = this.GetB(SydaVan.Core.PAF.Sanitisation.CapParser.CheckACP(SydaVan.Core.IO.StringUtils.dcc(BuildingName)), OutCode, Incode, false);
                    }
                    if (SubBuildingName != null)
                    {
                        // In this branch the sub building name is looked up with subBuilding true,
                        // which sends it through the GetIndex overloads that take the extra
                        // arguments.
                        subName = this.GetB(SydaVan.Core.PAF.Sanitisation.CapParser.CheckACP(SydaVan.Core.IO.StringUtils.dcc(SubBuildingName)), OutCode, Incode, true);
                    }

                    // Merges up to three sets, any of which may be null, through
                    // QueryClasses.Processing, with true as the first argument.
                    ss = QueryClasses.Processing(true, bNum, bName, subName);
                }
                else
                {
                    // With neither a number nor a name, a sub building name alone is looked up as
                    // an ordinary building (subBuilding false) and returned directly. If all three
                    // are missing, ss stays null.
                    if (SubBuildingName != null)
                    {
                        ss = this.GetB(SydaVan.Core.PAF.Sanitisation.CapParser.CheckACP(SydaVan.Core.IO.StringUtils.dcc(SubBuildingName)), OutCode, Incode, false);
                    }
                }
                return ss;
            }
            return null;
        }


        /// <summary>
        /// Builds a set of the same kind as s (Ordered gives an OrderedSet, anything else an
        /// IntervalTreeSets). It keeps each key from FilterYetterSetOrderKey for which selector
        /// returns false, then trims the result. Returns null when s already has filters.
        /// </summary>
        private IStructuredSet SubBuildingFilter(IStructuredSet s, Func<int, bool> selector)
        {
            var o = s.HasFilters();
            if (o == false)
            {
                var outSet = s.Type == StructuredSetType.Ordered ? new OrderedSet() as IStructuredSet : new IntervalTreeSets() as IStructuredSet;

                foreach (int i in s.FilterYetterSetOrderKey())
                {
                    if (selector(i) == false)
                    {
                        outSet.Add(i);
                    }
                }
                outSet.Trim();
                return outSet;
            }
            return null;
        }


        public void ChangeSettings(IPAFSettings settings)
        {
            // Without expansion the suffix stays empty. With expansion n, both index definitions
            // get the same separator string plus n appended.
            string extraSettings = "";
            if (settings.indexExpansion > 0)
            {
                extraSettings = PayloadLoader.GetString(2423) + settings.indexExpansion;
            }

            // Both handles are reassigned on every call, so calling this again replaces the
            // indexes that GetB queries.
            m_fullPostcodeIndex = this.AddBasicIndex(PayloadLoader.GetString(2361),
                   PayloadLoader.GetString(2271) + extraSettings, 2, StructuredSetType.Ordered);
            m_outcodeIndex = this.AddBasicIndex(PayloadLoader.GetString(2199),
                    PayloadLoader.GetString(2170) + extraSettings, 1, StructuredSetType.Ordered);
        }

        public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, IndexBase.RecordNotificationHandler eventHandler, bool lite = false, bool incAlias = false, string filter = null)
        {
            SQLiteConnection con;
            // The query starts as the default, becomes the lite query when lite is true, and
            // becomes filter when filter is non-null, so filter takes precedence over lite.
            string sql = PayloadLoader.GetString(2062);

            if (lite)
            {
                sql = PayloadLoader.GetString(2065);
            }
            if (filter != null)
            {
                sql = filter;
            }

            // The finally block disposes this source connection on every exit path, including
            // exceptions.
            con = SydaVan.Core.Indexes.SQLLite.Engine.GetConnection(PayloadLoader.GetString(2110) + sourceSQLFile + PayloadLoader.GetString(2060), true);
            try
            {

            // A null or blank password skips ChangePassword; VacuumDB runs on the source
            // connection in both cases.
            if (!string.IsNullOrWhiteSpace(SQLPassword))
            {
                SydaVan.Core.Indexes.SQLLite.Engine.ChangePassword(con, SQLPassword);
            }
            SydaVan.Core.Indexes.SQLLite.Engine.VacuumDB(con);

            using (var cmdSelect = Core.Indexes.SQLLite.Engine.GetCommand(PayloadLoader.GetString(3070), con))
            {
                // This fixed statement runs on the engine before the insert command is created, so
                // it comes before every row copied below.
                this.m_engine.ExecuteNonQuery(PayloadLoader.GetString(2970));
                using (var cmdInsert = Core.Indexes.SQLLite.Engine.GetCommand(PayloadLoader.GetString(2855), this.m_engine))
                {
                    using (var reader = Core.Indexes.SQLLite.Engine.ExecuteReader(cmdSelect))
                    {
                        while (reader.Read())
                        {
                            // Parameters are cleared and added again on every row while the same
                            // command is reused for each insert.
                            cmdInsert.Parameters.Clear();
                            // Copies the first three columns as Int32. A column that can't be read
                            // as an int makes GetInt32 throw, which ends Create after the
                            // connection is disposed.
                            cmdInsert.Parameters.AddWithValue(PayloadLoader.GetString(2837), reader.GetInt32(0));
                            cmdInsert.Parameters.AddWithValue(PayloadLoader.GetString(2838), reader.GetInt32(1));
                            cmdInsert.Parameters.AddWithValue(PayloadLoader.GetString(2832), reader.GetInt32(2));
                            cmdInsert.ExecuteNonQuery();
                        }
                    }
                }
            }

            // CompactDB loads from a fixed query into two columns and builds two indexes.
            // Otherwise the query is built from sql, loaded into three columns, and given one
            // index.
            if (CompactDB)
            {
                using (var cmdInsert = Core.Indexes.SQLLite.Engine.GetCommand(PayloadLoader.GetString(2795), con))
                {
                    using (var reader1 = Core.Indexes.SQLLite.Engine.ExecuteReader(cmdInsert))
                    {
                        // The handler is set before base.Create so it is already in place for
                        // notifications raised while rows load.
                        this.SetNotificationHandler(eventHandler);
                        base.Create(reader1, PayloadLoader.GetString(2749), new string[] { PayloadLoader.GetString(2698), PayloadLoader.GetString(2706) });
                        this.CreateIndex(PayloadLoader.GetString(2749), PayloadLoader.GetString(2671), new string[] { PayloadLoader.GetString(2698) });
                        this.CreateIndex(PayloadLoader.GetString(2749), PayloadLoader.GetString(2740), new string[] { PayloadLoader.GetString(2698), PayloadLoader.GetString(2706) });
                    }
                }
            }
            else
            {
                // With incAlias true the command text is a prefix, then sql, then a joining
                // string, then sql again; with incAlias false it is just the prefix and sql.
                using (var cmdInsert = Core.Indexes.SQLLite.Engine.GetCommand(PayloadLoader.GetString(2656) + sql + (incAlias ? PayloadLoader.GetString(3660) + sql : ""), con))
                {
                    using (var reader2 = Core.Indexes.SQLLite.Engine.ExecuteReader(cmdInsert))
                    {
                        this.SetNotificationHandler(eventHandler);
                        base.Create(reader2, PayloadLoader.GetString(2749), new string[] { PayloadLoader.GetString(2698), PayloadLoader.GetString(2706), PayloadLoader.GetString(14692) });
                        this.CreateIndex(PayloadLoader.GetString(2749), PayloadLoader.GetString(2671), new string[] { PayloadLoader.GetString(2698) });
                    }
                }
            }
            }
            finally
            {
                con.Dispose();
            }
        }
    }
}
