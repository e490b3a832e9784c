using System;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.Indexes.Sets;

namespace SydaVan.Core.PAF.Indexes.SQLLite
	{
	/// <summary>
	/// The Index which represents lookups with only the OutCode
	/// </summary>
	public class PostcodeO : IndexBase, IPAFIndex
		{

		#region Public
		/// <summary>Constructor</summary>
		/// <param name="engine">The database engine we are using</param>
		/// <param name="settings">The settings to use for this PAF index</param>
		/// <param name="obfuscate">Whether we should obfuscate the data we are reading</param>
		public PostcodeO(Engine engine, IPAFSettings settings, bool obfuscate = false)
			{
			// With a null engine nothing is set, so the set fields stay unassigned and a later Get
			// cannot resolve.
			if (engine != null)
				{
				m_engine = engine;
				m_useCompression = false;
				m_useObfuscation = obfuscate;
				// The settings argument is not used here; a fresh Settings(true) is applied
				// instead.
				ChangeSettings(new Settings(true));
				}
			}
		public IStructuredSet Get(string OutCode)
			{
			// -1 marks "not found", since a real index starts at 0.
			int Number = -1;	// Remember indexes are 0 based
			if (OutCode.IsNullOrEmpty())
				{
				return null;
				}
			// Any failure in the outward-code lookup is swallowed and leaves Number at -1, so an
			// unknown outward code returns null rather than throwing.
			try
				{
				Number = (int)PostcodeTable.Instance.GetFirst(OutCode);
				}
			catch
				{ }

			if (Number == -1)
				{
				return null;
				}
			return SetResolver.Resolve(this, m_outCodeSet, new object[] { Number });
			}
		public void ChangeSettings(IPAFSettings settings)
			{
			var Location = String.Empty;
			m_outCodeSet = SetFactory.Create(this,Indexes.PAF + Indexes.DATA + Indexes.DatabaseExtension,Indexes.LocationPath + Location,1, StructuredSetType.IntervalTree);
			}
		public void Create(string sourceSQLFile, string SQLPassword, bool CompactDB, RecordNotificationHandler eventHandler, bool lite = false, bool incAlias = false, string filter = null)
			{
			var Location = String.Empty;
			if (lite)
				{
				Location = Indexes.LiteLocation;
				}
			// A filter takes precedence over lite, so with both given the location is the filter
			// alone.
			if (filter != null)
				{
				Location = filter;
				}
			IndexBuilder.Build(this, sourceSQLFile, SQLPassword, Indexes.LocationPath + Location, Indexes.PAF + Indexes.NDX + Indexes.DatabaseExtension, eventHandler, new string[] { Indexes.ID });
			}
		#endregion

		#region Private
		#region Data members
		IndexBase.CommandAndSet m_outCodeSet;
		#endregion
		#endregion

		}
	}
