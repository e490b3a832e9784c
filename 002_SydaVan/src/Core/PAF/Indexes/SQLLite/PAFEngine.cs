using System;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.SQLLite
{
	/// <summary>
	/// Represents the PAF engine used to create and add to indexes.
	/// </summary>
	public class PAFEngine : SydaVan.Core.Indexes.SQLLite.Engine
	{
		private bool _lite;
		private Postcodes postcodes;
		private Towns towns;
		private TFares tFares;
		private Organisation Org;
		private POBox POBx;
		private bool _Obfuscate;
		private IPAFSettings _Settings;
		private object _tag;
		private string _PWD;

		/// <summary>
		/// Gets an object that can be used to attach small amounts of data to the engine.
		/// </summary>
		public object Tag
		{
			get { return _tag; }
			set { _tag = value; }
		}

		private ImportInfo _impInfo = null;

		/// <summary>
		/// Returns the date information about the type of import.
		/// </summary>
		public ImportInfo ImportInfo
		{
			get
			{
				if (_impInfo == null)
				{
					// Read once on first access and cached, so later changes to the import data
					// are not reflected on this engine.
					_impInfo = ImportInfoReader.Read(PAFOLD.GetConnection(this));
				}
				return _impInfo;
			}
		}

		/// <summary>
		/// Returns true if this APF Engine was created in "Lite" mode
		/// </summary>
		public bool Lite
		{
			get
			{
				return this._lite;
			}
		}

		/// <summary>
		/// Gets the index settings.
		/// </summary>
		public IPAFSettings Settings { get { return this._Settings; } set { this._Settings = value; } }

		/// <summary>
		/// Gets the PostCodes index.
		/// </summary>
		public Postcodes PostCodes { get { return this.postcodes; } }

		/// <summary>
		/// Gets the TFares index.
		/// </summary>
		public TFares TFares { get { return this.tFares; } set { this.tFares = value; } }

		/// <summary>
		/// Gets the Towns index.
		/// </summary>
		public Towns Towns { get { return this.towns; } set { this.towns = value; } }

		/// <summary>
		/// Gets the Organisation index.
		/// </summary>
		public Organisation Organisations { get { return this.Org; } set { this.Org = value; } }

		/// <summary>
		/// Gets the POBox index.
		/// </summary>
		public POBox POBox { get { return this.POBx; } set { this.POBx = value; } }

		/// <summary>
		/// Creates a new engine to create/use a PAF engine.
		/// </summary>
		/// <param name="db">Database path to create/edit.</param>
		/// <param name="settings">Settings to use for the database.</param>
		/// <param name="obfuscate">Obfuscate results?</param>
		public PAFEngine(string db, IPAFSettings settings, bool obfuscate = false, bool lite = false) : this(db, null, settings, obfuscate, lite)
		{
		}

		/// <summary>
		/// Creates a new engine to create/use a PAF engine.
		/// </summary>
		/// <param name="db">Database path to create/edit.</param>
		/// <param name="pwd">Password.</param>
		/// <param name="settings">Settings to use for the database.</param>
		/// <param name="obfuscate">Obfuscate results?</param>
		public PAFEngine(string db, string pwd, IPAFSettings settings, bool obfuscate = false, bool lite = false, bool create = false,
			string desc = null, string buildDate = null, string copyrite = null, string extraInfo = null, string version = null) : base(db, pwd)
		{
			this.Settings = settings;
			this._Obfuscate = obfuscate;
			this._PWD = pwd;
			this._lite = lite;
			PAFOLD.InitMeta(this, create, desc, buildDate, copyrite, extraInfo, version);
			this.POBx = PAFOLD.InitPOBox(this, settings, obfuscate);
			this.Org = PAFOLD.InitOrg(this, settings, obfuscate);
			this.postcodes = PAFOLD.InitPostcodes(this, settings, obfuscate);

			// Construction fails when the engine's version is "remote", before the TFares and
			// Towns indexes are created.
			if (this.Version == "remote")
			{
				throw new Exception("No TFares remote index found at '" + this.Version + "' in '" + this.GetFullDatabasePath() + "'.");
			}

			// Opened without alias data; CreateIndex decides alias use separately when it builds
			// this index.
			this.tFares = PAFOLD.CreateTFares(this, settings, obfuscate, false);
			this.towns = PAFOLD.InitTowns(this, settings, obfuscate);

			// Only TFares, Towns and Organisation are registered here, so ChangeSettings reaches
			// those three; postcodes and PO boxes keep the settings they were built with.
			this.m_indexes.Add("TFares", this.tFares);
			this.m_indexes.Add("Towns", this.towns);
			this.m_indexes.Add("Organisation", this.Org);
		}

		/// <summary>
		/// Changes the index settings.
		/// </summary>
		public void ChangeSettings(IPAFSettings settings)
		{
			this.Settings = settings;
			// Settings apply only to indexes registered in m_indexes, in that collection's order.
			foreach (IPAFIndex i in this.m_indexes.Values)
			{
				PAFOLD.ChangeIndex(i, settings);
			}
		}

		/// <summary>
		/// Creates an index for this engine.
		/// </summary>
		/// <param name="source">Source to use to create this index.</param>
		/// <param name="obfuscate">Obfuscate results?</param>
		/// <param name="lite">Create a lite (subset version) index.</param>
		/// <param name="filter">Filter for extra filtering on the source.</param>
		/// <param name="CompactDB">Should we compact the DB?</param>
		/// <param name="incAlias">Include Address Aliases</param>
		public void CreateIndex(string source, string sourceDBPwd, bool obfuscate, bool CompactDB, bool incAlias, IndexBase.RecordNotificationHandler Update, bool lite = false, string filter = null)
		{
			PAFEngine t = this;
			// A null filter becomes empty so the query names below stay bare, e.g. "Postcode_TF" +
			// "" gives "Postcode_TF".
			string filt = "";
			if (filter != null)
			{
				filt = filter;
			}

			// Postcodes, PO boxes and organisations are always built, in this order, whatever the
			// lite argument is.
			Postcodes postCodeIndex = PAFOLD.InitPostcodes(t, this._Settings, obfuscate);
			// The subset build of addresses and organisations follows the engine's own lite flag,
			// not the lite argument.
			PAFOLD.CreateAddresses(postCodeIndex, source, sourceDBPwd, CompactDB, Update, this._lite, incAlias, filt);

			POBox poBoxIndex = PAFOLD.InitPOBox(t, this._Settings, obfuscate);
			PAFOLD.CreatePOBox(poBoxIndex, source, sourceDBPwd, Update, filt);

			Organisation orgIndex = PAFOLD.InitOrg(t, this._Settings, obfuscate);
			PAFOLD.CreateOrg(orgIndex, source, sourceDBPwd, CompactDB, Update, this._lite, filt);

			// The lite argument only stops the build here, so a lite build has no TFares, Towns or
			// County index.
			if (lite)
			{
				return;
			}

			TFares tFares = PAFOLD.CreateTFares(t, this._Settings, obfuscate, incAlias);
			PAFOLD.CreateTF(tFares, source, sourceDBPwd, CompactDB, Update, filt);
			// The alias flag picks the source query; both queries feed the same TFares index with
			// the same columns.
			if (incAlias)
			{
				PAFOLD.CreateIndex(tFares, source, sourceDBPwd, "Alias_Postcode_TF" + filt, "TFares", Update, new string[] { "Tab", "Add_Postcode_TF" });
			}
			else
			{
				PAFOLD.CreateIndex(tFares, source, sourceDBPwd, "Postcode_TF" + filt, "TFares", Update, new string[] { "Tab", "Add_Postcode_TF" });
			}

			Towns townIndex = PAFOLD.InitTowns(t, this._Settings, obfuscate);
			PAFOLD.CreateTowns(townIndex, source, sourceDBPwd, CompactDB, Update, filt);
			string townSql = "Town" + (incAlias ? "_Alias" : "");
			townSql = townSql + filt;
			PAFOLD.CreateIndex(townIndex, source, sourceDBPwd, townSql, "Towns", Update, new string[] { "Add_Town" });

			if (incAlias)
			{
				// Counties are built only when alias data is included.
				County countyIndex = PAFOLD.InitCounty(t, this._Settings, obfuscate);
				PAFOLD.CreateCounties(countyIndex, source, sourceDBPwd, CompactDB, Update, filt);
			}
		}

		/// <summary>
		/// Returns a friendly string for this engine.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			MetaInfo info = this.GetMetaData();
			// Reads the meta data each time it is called.
			return this.GetType() + " in database '" + this.m_db + "' created: " + info.ToString();
		}
	}
}
