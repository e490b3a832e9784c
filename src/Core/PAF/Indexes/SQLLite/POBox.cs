using System;
using System.Data.SQLite;

using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Compression;
using SydaVan.Core.Indexes.Sets;

using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
	/// <summary>
	/// Implements PAF POBox indexing capabilities (as distinct from postcodes, addresses and/or tradingpostcodes)
	/// </summary>
	public sealed class POBox : IndexBase, IPAFIndex
	{
		/// <summary>
		/// Each pair holds a prepared query and its result set type; the parameter counts given in
		/// ChangeSettings (3, 1, 2, 2) must match the number of values GetPC and GetTown pass to
		/// each.
		/// </summary>
		private IndexBase.CommandAndSet PrecodeAndInCodePOBoxCommand, PrecodePOBoxCommand;
		private IndexBase.CommandAndSet TownAndPOBoxCommand, TradingPrecodePOBoxCommand;

		public POBox(SydaVan.Core.Indexes.SQLLite.Engine engine, IPAFSettings settings, bool obfuscate = false)
			: base()
		{
			m_engine = engine;
			m_useCompression = false;
			m_useObfuscation = obfuscate;

			this.ChangeSettings(new Settings(true));

			// If these checks fail, nothing is loaded, but the commands prepared above still
			// exist, so lookups run against whatever the database holds.
			if ((DB.CurrentSettings != null) && DatabaseSettingsCheck.IsValidDatabase(DB.CurrentSettings) && DB.CurrentSettings.HasTables)
			{
				string Query = StringTable.Lookup(11085);
				// A version of 0 or less adds nothing; a version such as 3 appends the
				// Lookup(11043) text followed by "3".
				if (DB.CurrentSettings.PAFVersion > 0)
					Query = string.Concat(Query, StringTable.Lookup(11043), DB.CurrentSettings.PAFVersion.ToString());

				Load(Query);

				Query = StringTable.Lookup(11050);
				if (DB.CurrentSettings.PAFVersion > 0)
					Query = string.Concat(Query, StringTable.Lookup(11043), DB.CurrentSettings.PAFVersion.ToString());

				Load(Query);
			}
		}

		/// <summary>
		/// Changes the settings
		/// </summary>
		/// <param name="settings">Settings for this index</param>
		public void ChangeSettings(IPAFSettings settings)
		{
			string dbSuffix = string.Empty;

			// dbSuffix stays empty for versions of 0 or less; otherwise the version number is
			// passed to every query builder so the commands target version-specific tables.
			if (settings.PAFVersion > 0)
				dbSuffix = settings.PAFVersion.ToString();

			if (!m_useObfuscation)
			{
				PrecodeAndInCodePOBoxCommand = CreateCommand("PrecodeAndInCodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_PRECODEANDINCODEPOBOX(dbSuffix), 3, StructuredSetType.Ordered);
				PrecodePOBoxCommand = CreateCommand("PrecodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_PRECODEPOBOX(dbSuffix), 1, StructuredSetType.Ordered);
				TownAndPOBoxCommand = CreateCommand("TownAndPOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_TOWNANDPCOBOX(dbSuffix), 2, StructuredSetType.Ordered);
				TradingPrecodePOBoxCommand = CreateCommand("TradingPrecodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_TRADINGPRECODEPOBOX(dbSuffix), 2, StructuredSetType.Ordered);
			}
			else
			{
				PrecodeAndInCodePOBoxCommand = CreateCommand("PrecodeAndInCodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_PRECODEANDINCODEPOBOX_OBFUSCATED(dbSuffix), 3, StructuredSetType.Ordered);
				// In this branch only the precode-and-incode and trading commands switch to
				// alternate queries; the precode-only and town commands are built exactly as in
				// the other branch.
				PrecodePOBoxCommand = CreateCommand("PrecodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_PRECODEPOBOX(dbSuffix), 1, StructuredSetType.Ordered);
				TownAndPOBoxCommand = CreateCommand("TownAndPOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_TOWNANDPCOBOX(dbSuffix), 2, StructuredSetType.Ordered);
				TradingPrecodePOBoxCommand = CreateCommand("TradingPrecodePOBoxCommand", PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.COMMAND_TRADINGPRECODEPOBOX_OBFUSCATED(dbSuffix), 2, StructuredSetType.Ordered);
			}
		}

		/// <summary>
		/// Creates indexes internally
		/// </summary>
		/// <param name="sourceSQLFile"></param>
		/// <param name="SQLPassword"></param>
		/// <param name="eventHandler"></param>
		/// <param name="filter"></param>
		public void CreatePOBoxes(string sourceSQLFile, string SQLPassword, RecordNotificationHandler eventHandler, string filter = null)
		{
			// The connection, commands and readers are disposed on the way out, also after an error,
			// so the source file is released once indexing ends.
			using SQLiteConnection connection = new SQLiteConnection(string.Concat(StringTable.Lookup(12250), sourceSQLFile, StringTable.Lookup(12264)), true);

			// The password must be set before Open so that the connection can read a protected
			// file.
			if (!string.IsNullOrEmpty(SQLPassword))
				connection.SetPassword(SQLPassword);

			connection.Open();

			// A non-null filter replaces the default row selection entirely rather than narrowing
			// it; an empty string still counts as a filter. The same text is reused in the second
			// query below.
			string SQLQuery = PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.SELECT_ROW;
			if (filter != null)
				SQLQuery = filter;

			SQLiteCommand command;
			if (!m_useObfuscation)
				command = new SQLiteCommand(PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.SELECT_ROW_PAF + SQLQuery, connection);
			else
				command = new SQLiteCommand(PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.SELECT_ROW_PAF_OBFUSCATED + SQLQuery, connection);
			using (command)
			using (SQLiteDataReader reader = command.ExecuteReader())
			{
				// The handler is attached before BuildIndex so that per-record notifications
				// raised while building reach the caller.
				base.recordNotificationHandler += eventHandler;

				if (!m_useObfuscation)
				{
					// Fills table Lookup(8200) with three columns read from the reader, then
					// indexes two of those columns; the column names differ between the two
					// branches.
					this.BuildIndex(reader, StringTable.Lookup(8200),
						new string[] { StringTable.Lookup(8641), StringTable.Lookup(8649), StringTable.Lookup(8247) });

					this.CreateIndex(StringTable.Lookup(8200), StringTable.Lookup(8251),
						new string[] { StringTable.Lookup(8641), StringTable.Lookup(8247) });
				}
				else
				{
					this.BuildIndex(reader, StringTable.Lookup(8200),
						new string[] { StringTable.Lookup(8228), StringTable.Lookup(8238), StringTable.Lookup(8247) });

					this.CreateIndex(StringTable.Lookup(8200), StringTable.Lookup(8251),
						new string[] { StringTable.Lookup(8228), StringTable.Lookup(8247) });
				}
			}

			// This second pass wraps the same filter text in a different query and builds a
			// separate two-column table from its result.
			using (command = new SQLiteCommand(string.Concat(StringTable.Lookup(8656), SQLQuery, StringTable.Lookup(8619)), connection))
			using (SQLiteDataReader reader = command.ExecuteReader())
				this.BuildIndex(reader, StringTable.Lookup(8566),
					new string[] { StringTable.Lookup(8462), StringTable.Lookup(8247) });
		}

		/// <summary>
		/// Lookup a POBox instance for a structure set containing all address in a particular IP code set AND POBox number
		/// Search using only PRECODE AND INCODE AND POBOX number
		/// </summary>
		/// <param name="OutCode">Outcode number</param>
		/// <param name="InCode">Incode number</param>
		/// <param name="POBox">A set containing the POBox number</param>
		/// <returns>Set of all POBox matches</returns>
		public IStructuredSet GetPC(string OutCode, string InCode, string POBox)
		{
			IStructuredSet set = null;

			// An empty PO box returns null without querying anything.
			if (string.IsNullOrEmpty(POBox))
				set = null;
			else if (!m_useObfuscation)
			{
				// If both codes are empty, only the PO box is searched; if just InCode is empty,
				// OutCode and the PO box are searched. Otherwise all three values are used, even
				// when OutCode alone is empty.
				if (string.IsNullOrEmpty(InCode) && string.IsNullOrEmpty(OutCode))
					set = ExecuteStructuredSetCommand(PrecodePOBoxCommand, POBox);
				else if (string.IsNullOrEmpty(InCode))
					set = ExecuteStructuredSetCommand(TradingPrecodePOBoxCommand, new string[] { OutCode, POBox });
				else
					set = ExecuteStructuredSetCommand(PrecodeAndInCodePOBoxCommand, new string[] { OutCode, InCode, POBox });
			}
			else if (string.IsNullOrEmpty(InCode) && string.IsNullOrEmpty(OutCode))
				set = ExecuteStructuredSetCommand(PrecodePOBoxCommand, POBox);
			else if (string.IsNullOrEmpty(InCode))
			{
				try
				{
					// Here the outcode text is translated to its integer key first. Any exception
					// from the lookup or the cast is swallowed and gives a null set.
					int OC = (int)Static.OutcodeStringLUP.GetFirst(OutCode);
					set = ExecuteStructuredSetCommand(TradingPrecodePOBoxCommand, new object[] { OC, POBox });
				}
				catch { set = null; }
			}
			else
			{
				try
				{
					int OC = (int)Static.OutcodeStringLUP.GetFirst(OutCode);
					int IC = (int)Static.IncodeStringLUP.GetFirst(InCode);
					set = ExecuteStructuredSetCommand(PrecodeAndInCodePOBoxCommand, new object[] { OC, IC, POBox });
				}
				catch { set = null; }
			}
	
			// Null covers both an empty PO box and a failed code conversion, so callers cannot
			// tell the two apart.
			return set;
		}

		/// <summary>
		/// Lookup a POBox instance for a structure set containing all address relating to AN Town AND a POBox
		/// Search using only TOWN and POBOX
		/// </summary>
		/// <param name="Town">String</param>
		/// <param name="POBox">String</param>
		/// <returns>Set of all POBox matches</returns>
		public IStructuredSet GetTown(string Town, string POBox)
		{
			IStructuredSet set = null;
			if (string.IsNullOrEmpty(POBox) || string.IsNullOrEmpty(Town))
				set = null;
			else
			{
				// The town is normalised by SEARCH_GENERAL and then trimmed and upper-cased. If
				// SEARCH_GENERAL returns null, the ?. operator passes null to the command as the
				// town value.
				string town = PAFFramework.PAFIndexes.Indexes.SQLLite.Queries.SEARCH_GENERAL(Town)?.Trim().ToUpperInvariant();
				set = ExecuteStructuredSetCommand(this.TownAndPOBoxCommand, new string[] { town, POBox });
			}

			return set;
		}
	}
}
