/*
 * Opens a SQLite index database built from PAF address data and holds the index objects that read
 * it. The constructor opens the database, then creates the postcode, PO box and organisation
 * indexes, each sharing this engine and the settings. Unless lite, it also creates the street
 * (TFares) and town indexes and registers them for settings changes. CreateIndex builds every part
 * in turn from a source database, with one filter clause appended to each query.
 */
using System;
using SydaVan.Core.Indexes.SQLLite;

namespace SydaVan.Core.PAF.Indexes.SQLLite {
	public class PAFEngine : Core.Indexes.SQLLite.Engine	{
		bool _lite;
		Postcodes _postCodes;
		public Object Tag { get; set; }
		public SydaVan.Core.Indexes.SQLLite.ImportInfo ImportInfo {
			get {
				// Created on first access from the engine's Connection, so this property never
				// returns null.
				if (_importInfo == null)_importInfo = new SydaVan.Core.Indexes.SQLLite.ImportInfo(Connection);
				return _importInfo;
			}
		}
		public bool Lite { get { return _lite; } }
		/// <summary>The edition and record count of each part of the PAF these indexes were built from.</summary>
		public System.Collections.Generic.Dictionary<string, InfoRecord> Info { get; } = new System.Collections.Generic.Dictionary<string, InfoRecord>();
		Towns _towns;
		TFares _tfares;
		Organisation _organisations;
		POBox _poBox;
		bool _obfuscate;
		IPAFSettings _settings;
		string _password;

		public IPAFSettings Settings { get { return _settings; } set { _settings=value; } }
		public Postcodes PostCodes { get { return _postCodes; } }
		public TFares TFares { get { return _tfares; } set { _tfares=value; } }
		public Towns Towns { get { return _towns; } set { _towns=value; } }
		public Organisation Organisations { get { return _organisations; } set { _organisations=value; } }
		public POBox POBox { get { return _poBox; } set { _poBox=value; } }

		/// <summary>The indexes that take new settings, by name.</summary>
		protected System.Collections.Generic.Dictionary<string, IPAFIndex> m_indexes = new System.Collections.Generic.Dictionary<string, IPAFIndex>();

		/// <summary>
		/// Opens without a password.
		/// </summary>
		public PAFEngine(string db,IPAFSettings settings,bool obfuscate=false,bool lite=false):this(db,null,settings,obfuscate,lite) { }
		SydaVan.Core.Indexes.SQLLite.ImportInfo _importInfo=null;
		public PAFEngine(string db,string pwd, IPAFSettings settings,bool obfuscate=false, bool lite=false,bool create=false,string desc=null,string buildDate=null,string copyrite=null,string extraInfo=null,string version=null):base(db,pwd) {
			_settings=settings;
			_obfuscate=obfuscate;
			_password=pwd;
			_lite=lite;
			Open(create,desc,buildDate,copyrite,extraInfo,version);
			_poBox=new POBox(this,settings,obfuscate);
			_organisations=new Organisation(this,settings,obfuscate);
			_postCodes=new Postcodes(this,settings,obfuscate);
			if(!_lite) {
				// A full (non-lite) engine needs a non-empty Path from the base engine and throws
				// before creating the street and town indexes otherwise.
				if(Path=="") throw new Exception("Can not find Streets File (db) or Localities File (sdb) "+Path+", "+GetType().Name+".");
				_tfares=new TFares(this,settings,obfuscate,false);
				_towns=new Towns(this,settings,obfuscate);
				// Only these three are registered, so ChangeSettings never reaches the Postcodes
				// or POBox objects, and a lite engine registers none and only stores the new
				// settings.
				m_indexes.Add("db",_tfares);
				m_indexes.Add("towns",_towns);
				m_indexes.Add("sdb",_organisations);
			}
		}
		public void ChangeSettings(IPAFSettings settings) {
			_settings=settings;
			foreach(IPAFIndex ii in m_indexes.Values) ii.ChangeSettings(settings);
		}

		public void CreateIndex(string source,string sourceDBPwd,bool obfuscate,bool CompactDB,bool incAlias,IndexBase.RecordNotificationHandler Update,bool lite=false,string filter=null) {
			// Appended to every source query, so a filter replaces it whole and must carry its own
			// WHERE and ORDER BY; the default skips rows whose Postcode is '0' and sorts by area,
			// district and sort order.
			string sDB=@"WHERE ""Postcode""<>'0' ORDER BY ""PCArea"",""PCDistrict"",""SortOrder"";";
			if(filter!=null) sDB=filter;

			Postcodes pc=new Postcodes(this,_settings,obfuscate);
			pc.CreatePostcode(source,sourceDBPwd,CompactDB,Update,_lite,incAlias,sDB);
			POBox po=new POBox(this,_settings,obfuscate);
			po.CreatePOBoxes(source,sourceDBPwd,Update,sDB);
			Organisation o=new Organisation(this,_settings,obfuscate);
			o.CreateOrg(source,sourceDBPwd,CompactDB,Update,_lite,sDB);
			// The early return uses the lite argument, while the create calls above pass the
			// engine's own lite flag.
			if(lite) return;

			TFares tfares=new TFares(this,_settings,obfuscate,incAlias);
			tfares.CreateTFare(source,sourceDBPwd,CompactDB,Update,sDB);
			// Street index data comes from StreetAliases when aliases are included, otherwise from
			// Streets.
			if(incAlias) tfares.CreateIndexData(source,sourceDBPwd,"SELECT * FROM StreetAliases "+sDB,"TF",Update,new string[]{"pcArea","pcDistrict"});
			else tfares.CreateIndexData(source,sourceDBPwd,"SELECT * FROM Streets "+sDB,"TF",Update,new string[]{"pcArea","pcDistrict"});

			Towns towns=new Towns(this,_settings,obfuscate);
			towns.CreateTown(source,sourceDBPwd,CompactDB,Update,sDB);
			string select=@"
SELECT
	Towns.pcarea as pcarea,
	Towns.pcDistrict as pcDistrict,
	Streets.townNumber,
	Towns.recordType,
	Towns.PostcodeNumber,
	Towns.TownName as TownName,
	'"+CommonSchema.TownSortOrder+@"' as StreetName,
	'0' as PO,
	'1' as Zone,
	'0' as KeyLine,'(0)' as Complete
	FROM Towns INNER JOIN Streets
	ON Towns.TownNumber= Streets.townNumber ";
			string alias=" UNION DISTINCT ";
			string sql=string.Format(select,incAlias ? alias : "",sDB);
			sql=string.Format(sql,null,sDB);
			// sDB follows the join directly, so with the default clause the query ends "ON
			// Towns.TownNumber= Streets.townNumber WHERE "Postcode"<>'0' ORDER BY ...".
			towns.CreateIndexData(source,sourceDBPwd,sql+sDB,"TS",Update,new string[]{"TownName"});
			// Counties are built only when aliases are included.
			if(!incAlias) return;

			County county=new County(this,_settings,obfuscate);
			county.CreateCounty(source,sourceDBPwd,CompactDB,Update,sDB);
		}
		public override string ToString() {
			// An ExtraInfo of null is shown as empty text.
			return $"{ImportInfo?.ToString()??string.Empty}, {databaseFile}, {(ExtraInfo!=null ? ExtraInfo : string.Empty)}";
		}
	}
}
