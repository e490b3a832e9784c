/*
 * Looks up postcode records by outcode and incode. Each code string is turned into a numeric index
 * through the shared PostcodeTable and InCodeTable instances, and those indexes are passed as
 * parameters to sets prepared in ChangeSettings. Get resolves an interval-tree set keyed on both
 * indexes, and Contains runs an exists query. ChangeSettings must have run, as the constructor
 * does when given an engine, before either lookup is used.
 */
using System;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
	{
	/// <summary>
	/// The Index which represents lookups with only the OutCode or InCode
	/// </summary>
	public class PostcodeOI : IndexBase, IPAFIndex
		{

		#region Public
		/// <summary>Constructor</summary>
		/// <param name="engine">The database engine we are using</param>
		/// <param name="settings">The settings to use for this PAF index</param>
		/// <param name="obfuscate">Whether we should obfuscate the data we are reading</param>
		public PostcodeOI(Engine engine, IPAFSettings settings, bool obfuscate = false)
			{
			// With a null engine nothing is assigned and no sets are prepared.
			if (engine != null)
				{
				m_engine = engine;
				m_useCompression = false;
				m_useObfuscation = obfuscate;
				ChangeSettings(new Settings(true));
				}
			}
		public IStructuredSet Get(string OutCode, string InCode)
			{
			int OutCodeIndex = -1;	// Remember indexes are 0 based
			int InCodeIndex = -1;	// Remember indexes are 0 based
			try
				{
				OutCodeIndex = (int)PostcodeTable.Instance.GetFirst(OutCode);
				}
			catch 
				{ }
			// A failed incode lookup leaves InCodeIndex at -1, and that value is still passed on
			// below.
			try
				{
				InCodeIndex = (int)InCodeTable.Instance.GetFirst(InCode);
				}
			catch 
				{ }

			// Only an unknown outcode ends the lookup; an unknown incode is resolved as -1.
			if (OutCodeIndex == -1)
				{
				return null;
				}
			return SetResolver.Resolve(this,m_postcodeSet, new object[] { OutCodeIndex, InCodeIndex });
			}
		public bool Contains(string OutCode, string InCode)
			{
			if (!OutCode.IsNullOrEmpty() && !InCode.IsNullOrEmpty())
				{
				int OutCodeIndex = -1;	// Remember indexes are 0 based
				int InCodeIndex = -1;	// Remember indexes are 0 based
				try
					{
					OutCodeIndex = (int)PostcodeTable.Instance.GetFirst(OutCode);
					}
				catch
					{
					return false;
					}
				try
					{
					InCodeIndex = (int)InCodeTable.Instance.GetFirst(InCode);
					}
				catch
					{
					return false;
					}

				long Result = 0;
				// The exists command is one shared object, so the lock keeps another thread from
				// replacing its parameters between assignment and execution.
				lock (thisLock)
					{
					m_existsSet.Command.Parameters[0].Value = OutCodeIndex;
					m_existsSet.Command.Parameters[1].Value = InCodeIndex;
					Result = Convert.ToInt64(m_existsSet.Command.ExecuteScalar());
					}
				// When no row matches, the query returns no value, which Convert.ToInt64 turns
				// into 0, giving false.
				return Result == 1;
				}
			return false;
			}
		public void ChangeSettings(IPAFSettings settings)
			{
			var c = SettingsCounter.Count(settings);
			var Location = String.Empty;
			// For example, a count of 3 gives the path suffix "_3", while a count of 0 uses
			// LocationPath alone.
			if (c > 0)
				{
				Location = "_" + c;
				}
			m_postcodeSet = SetFactory.Create(this, Indexes.PAF + Indexes.DATA + Indexes.DatabaseExtension, Indexes.LocationPath + Location, 2, StructuredSetType.IntervalTree);
			m_existsSet = SetFactory.Create(this, Indexes.PAF + Indexes.NDX + Indexes.DatabaseExtension, "SELECT 1 WHERE EXISTS (select 1 from PostcodeData where PostcodeIndex = ? and InCodeIndex = ?)", 2, StructuredSetType.Ordered);
			}
		public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, bool lite = false, bool incAlias = false, string filter = null)
			{
			var Location = String.Empty;
			if (lite)
				{
				Location = Indexes.LiteLocation;
				}
			// A filter replaces the lite location when both are given.
			if (filter != null)
				{
				Location = filter;
				}
			IndexBuilder.Build(this, sourceSQLFile, SQLPassword, Indexes.LocationPath + Location, Indexes.PAF + Indexes.NDX + Indexes.DatabaseExtension, eventHandler, new string[] { "PostcodeIndex", "InCodeIndex" });
			}
		#endregion

		#region Private
		#region Data members
		IndexBase.CommandAndSet m_postcodeSet;
		IndexBase.CommandAndSet m_existsSet;
		#endregion
		#endregion
		}
	}
