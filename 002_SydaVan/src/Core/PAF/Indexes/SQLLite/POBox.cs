using System;

using System.Data.SQLite;

using SydaVan.Core.Indexes.Comparers;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
    public sealed class POBox : IndexBase, IPAFIndex
    {
        /// <summary>
        /// The sets are built from a new Settings(true). The version option is applied only when
        /// the settings path is set, the file exists and its version verifies.
        /// </summary>
        public POBox(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
        {
            m_engine = engine;
            m_useCompression = false;
            m_useObfuscation = obfuscate;
            ChangeSettings(new Settings(true));

            if (PAF.Resources.Database.Settings != null
                && System.IO.File.Exists(PAF.Resources.Database.Settings)
                && semifiles.PAFDataVersion.verifyVersion(PAF.Resources.Database.Settings))
            {
                // A stored version of 3, for example, gives the code PAFVersion_3, while a version
                // of 0 or below leaves plain PAFVersion.
                string ConnCode = "PAFVersion";
                bool olderVersion = semifiles.PAFDataVersion.readVersion(PAF.Resources.Database.Settings) > 0;
                if (olderVersion == true)
                    ConnCode = ConnCode + "_" + semifiles.PAFDataVersion.readVersion(PAF.Resources.Database.Settings).ToString();

                setOption(ConnCode);

                ConnCode = "PAFVersion";
                olderVersion = semifiles.PAFDataVersion.readVersion(PAF.Resources.Database.Settings) > 0;
                if (olderVersion == true)
                    ConnCode = ConnCode + "_" + semifiles.PAFDataVersion.readVersion(PAF.Resources.Database.Settings).ToString();

                setOption(ConnCode);
            }
        }
        /// <summary>
        /// Rebuilds all four sets, so calling it again replaces the sets held in the fields. Each
        /// set gets a base name and a second name that carries the run-time suffix.
        /// </summary>
        public void ChangeSettings(IPAFSettings settings)
        {

            string PostCodes = "";
            // A RunTimeCreateOption of 2 makes the suffix "2", so the first set's second name
            // becomes PAFPOBoxesPC12. Zero or below leaves the suffix empty and both names equal.
            if (settings.RunTimeCreateOption() > 0)
                PostCodes = "" + settings.RunTimeCreateOption().ToString();

            if (
                m_useObfuscation == false
                )
            {
                // The key counts match GetPC and GetTown: 3 for out code, in code and box; 2 for
                // out code and box; 1 for the box alone; 2 for town and box.
                m_outInCodeSet = CreateSet("PAFPOBoxesPC" + "1", "PAFPOBoxesPC" + "1" + PostCodes, 3, StructuredSetType.Ordered);
                m_outCodeSet = CreateSet("PAFPOBoxesPC" + "2", "PAFPOBoxesPC" + "2" + PostCodes, 2, StructuredSetType.Ordered);
                m_poBoxOnlySet = CreateSet("PAFPOBoxesPC" + "3", "PAFPOBoxesPC" + "3" + PostCodes, 1, StructuredSetType.Ordered);
                m_townSet = CreateSet("PAFPOBoxesPC" + "4", "PAFPOBoxesPC" + "4" + PostCodes, 2, StructuredSetType.Ordered);
            }
            else
            {
                m_outInCodeSet = CreateSet("PAFIndexesPOBoxesPC" + "1", "PAFIndexesPOBoxesPC" + "1" + PostCodes, 3, StructuredSetType.Ordered);
                m_outCodeSet = CreateSet("PAFIndexesPOBoxesPC" + "2", "PAFIndexesPOBoxesPC" + "2" + PostCodes, 2, StructuredSetType.Ordered);
                m_poBoxOnlySet = CreateSet("PAFIndexesPOBoxesPC" + "3", "PAFIndexesPOBoxesPC" + "3" + PostCodes, 1, StructuredSetType.Ordered);
                m_townSet = CreateSet("PAFIndexesPOBoxesPC" + "4", "PAFIndexesPOBoxesPC" + "4" + PostCodes, 2, StructuredSetType.Ordered);
            }
        }
        /// <summary>
        /// The filter is appended verbatim after the table name, so it must be a complete clause
        /// that includes its own WHERE keyword. Null or empty reads every row.
        /// </summary>
        public void CreatePOBoxes(string sourceSQLFile, string SQLPassword, RecordNotificationHandler eventHandler, string filter = null)
        {
            // The connection, commands and readers are disposed on the way out, also after an
            // error, so the source file is released once indexing ends.
            using SQLiteConnection con = new SQLiteConnection(
                                    "Data Source=" + sourceSQLFile + ";Version=3;", true);

            // The password is set before Open, and a null or empty password skips it.
            if (!String.IsNullOrEmpty(SQLPassword))
                con.SetPassword(SQLPassword);

            con.Open();

            string whereClause = "";
            if (filter != null)
                whereClause = filter;

            SQLiteCommand cr;
            if (m_useObfuscation == false)
                cr = new SQLiteCommand("SELECT * FROM POBOXES " + whereClause, con);
            else
                cr = new SQLiteCommand("SELECT * FROM XPOBOXES " + whereClause, con);

            using (cr)
            using (SQLiteDataReader reader = cr.ExecuteReader())
            {
                // The handler is registered before any rows are added, so it is in place for the
                // whole load.
                SetNotificationHandler(eventHandler);

                // Both modes write the same table, columns and index; only the source table chosen
                // above differs.
                if (m_useObfuscation)
                {
                    AddProcessableItemsWithRows(reader, "PAFIndexesPOBoxes", new string[] { "PostCode", "POBox", "RecordID" });
                    CreateIndex("PAFIndexesPOBoxes", "PAFIndexesPOBoxesIdx", new string[] { "PostCode", "RecordID" });
                }
                else
                {
                    AddProcessableItemsWithRows(reader, "PAFIndexesPOBoxes", new string[] { "PostCode", "POBox", "RecordID" });
                    CreateIndex("PAFIndexesPOBoxes", "PAFIndexesPOBoxesIdx", new string[] { "PostCode", "RecordID" });
                }
            }

            // The count reads the table the rows came from: XPOBOXES in obscured mode.
            using (cr = new SQLiteCommand("SELECT COUNT(*) FROM " + (m_useObfuscation ? "XPOBOXES " : "POBOXES ") + whereClause + ";", con))
            using (SQLiteDataReader reader = cr.ExecuteReader())
                AddProcessableItemsWithRows(reader, "PAFIndexesPOBoxesCount", new string[] { "Count", "RecordID" });
        }
        /// <summary>
        /// Returns null when no box is given. Otherwise it picks the narrowest set the given
        /// postcode parts allow.
        /// </summary>
        public IStructuredSet GetPC(string OutCode, string InCode, string POBox)
        {
            IStructuredSet Result = null;
            if (String.IsNullOrEmpty(POBox))
                return null;

            if (this.m_useObfuscation == false) {
                // An in code with an empty out code still takes the last branch, with the empty
                // out code as the first key.
                if (String.IsNullOrEmpty(InCode) && String.IsNullOrEmpty(OutCode))
                    Result = this.GetPOBox(this.m_poBoxOnlySet, new string[] { POBox });
                else if (String.IsNullOrEmpty(InCode))
                    Result = this.GetPOBox(this.m_outCodeSet, new string[] { OutCode, POBox });
                else
                    Result = this.GetPOBox(this.m_outInCodeSet, new string[] { OutCode, InCode, POBox });
            }
            else {
                if (String.IsNullOrEmpty(InCode) && String.IsNullOrEmpty(OutCode)) {
                    Result = this.GetPOBox(this.m_poBoxOnlySet, new string[] { POBox });
                }
                else if (String.IsNullOrEmpty(InCode)) {
                    try {
                        // In obscured mode the out code is replaced by the first value GetFirst
                        // returns for it. Any exception in the translation or the lookup yields
                        // null instead of propagating.
                        var outCodeHashCode = SingletonHolder129.OutCodes().GetFirst(new string[] { OutCode });
                        Result = this.GetPOBox(this.m_outCodeSet, new object[] { outCodeHashCode, POBox });
                    }
                    catch {
                        Result = null;
                    }
                }
                else {
                    try {
                        var outCodeHashCode = SingletonHolder129.OutCodes().GetFirst(new string[] { OutCode });
                        // Both parts are translated before the three-part lookup. A failure on
                        // either one gives null.
                        var inCodeHashCode = SingletonHolder130.InCodes().GetFirst(new string[] { InCode });
                        Result = this.GetPOBox(this.m_outInCodeSet, new object[] { outCodeHashCode, inCodeHashCode, POBox });
                    }
                    catch {
                        Result = null;
                    }
                }
            }
            return Result;
        }

        /// <summary>
        /// Returns null unless both town and box are non-empty. The town is not translated in
        /// obscured mode.
        /// </summary>
        public IStructuredSet GetTown(string Town, string POBox)
        {
            IStructuredSet Result = null;
            if (!String.IsNullOrEmpty(POBox) && !String.IsNullOrEmpty(Town))
            {
                // "Hull" becomes "HULL" before meta characters are stripped, so the lookup ignores
                // the case of the input.
                string t = Generic.Misc.RemoveMetaChars(Town.ToUpper());

                Result = this.GetPOBox(this.m_townSet, new string[] { t, POBox });
            }

            return Result;
        }



        /// <summary>
        /// Each field pairs a command with a set. ChangeSettings assigns all four, and GetPC and
        /// GetTown read them.
        /// </summary>
        private SydaVan.Core.Indexes.SQLLite.IndexBase.CommandAndSet m_outInCodeSet;
        private SydaVan.Core.Indexes.SQLLite.IndexBase.CommandAndSet m_outCodeSet;
        private SydaVan.Core.Indexes.SQLLite.IndexBase.CommandAndSet m_poBoxOnlySet;
        private SydaVan.Core.Indexes.SQLLite.IndexBase.CommandAndSet m_townSet;
    }
}
