/*
 * Splits one address line into building, sub-building, floor, block and thoroughfare parts for UK
 * addresses, and can then compare or print them. The main constructor assembles a line from the
 * caller's pieces and parses it with a fresh UKCountry. It then pulls each element out with the
 * Styling and routes it into the fields. Most setters only accept a value while the current one
 * still passes the SingletonHolder459.tkl check, so the first value assigned tends to win.
 * ParseLine repeats that routing for a ready-made line, and CompareBuildings and Equals test this
 * instance against a BuildingInfo.
 */
using SydaVan.Core.Address;
using SydaVan.Core.Burst.Address;
using SydaVan.Core.Burst.Address.UK_Culture.UK;
using SydaVan.Core.Indexes.SQLLite;
using SydaVan.Core.PAF.Indexes;
using System.Text;
using static SydaVan.Core.Burst.Address.UK_Culture.UK.UKCountry;

namespace SydaVan.Core.PAF
{
	public class TopInfo
    {
		/// <summary>
		/// BuildingIdentif is kept by its setter once it is non-null, and BuildingNam is stored by
		/// the BuildingName setter only while it passes the SingletonHolder459.tkl check.
		/// </summary>
		private string BuildingNumbe,
			BuildingNam,
			BuildingIdentif,
			BuildingNumberRang;

		/// <summary>
		/// Set once in the constructor and passed to every zif and zvb element extraction, both in
		/// the constructor and in ParseLine.
		/// </summary>
		private Styling Styling;

		/// <summary>
		/// Holds the parse state of the latest line. The constructor and ParseLine each replace it
		/// with a new SelfHolder400.wtu() result before parsing, and ToString reads it.
		/// </summary>
		private UKCountry UKCountry;

		/// <summary>
		/// The thoroughfare fields are written directly by SetThroughfare with no check. The
		/// sub-building, floor and block fields go through guarded setters or SetSubBuilding.
		/// </summary>
		private string Floo=null,
			FloorIdenti=null,
			Bloc=null,
			BlockIdenti=null,
			SubBuildingNam=null,
			SubBuildingIdent=null,
			TFar=null,
			TFareIden=null,
			ThroughfareFul=null,
			QualTFar=null,
			QualTFareIden=null,
			QualTFareFul=null;

		public string Tfare{
            get{
				return TFar;
            }
            set{
				TFar=value;
            }
        }

		public string TfareIdent
		{
			get{
				return TFareIden;
            }
            set{
				TFareIden=value;
            }
        }

		public string ThroughfareFull
		{
			get{
				return ThroughfareFul;
            }
            set{
				ThroughfareFul=value;
            }
        }

		public string QualTfare{
            get{
				return QualTFar;
            }
            set{
				QualTFar=value;
            }
        }

		public string QualTfareIdent
		{
			get{
				return QualTFareIden;
            }
            set{
				QualTFareIden=value;
            }
        }

		public string QualTfareFull
		{
			get{
				return QualTFareFul;
            }
            set{
				QualTFareFul=value;
            }
        }

		public string BuildingNumber{
			get{
				return BuildingNumbe;
            }
            set{
				BuildingNumbe=value;
            }
        }

		/// <summary>
		/// The first non-null value sticks, and every later assignment is ignored, including one
		/// from a second ParseLine call.
		/// </summary>
		public string BuildingIdent
		{
			get{
				return BuildingIdentif;
            }
            set{
				if (BuildingIdentif==null)
				{
					BuildingIdentif=value;

				}
            }
        }

		public string BuildingNumberRange{
            get{
				return BuildingNumberRang;
            }
            set{
				BuildingNumberRang=value;
            }
        }

		/// <summary>
		/// While the current name passes the SingletonHolder459.tkl check the value is stored.
		/// Otherwise the value is handed to SingletonHolder258.abad with this instance and is not
		/// stored here.
		/// </summary>
		public string BuildingName{
			get{
				return BuildingNam;
            }
            set{
				if (SingletonHolder459.tkl(BuildingNam))
				{
					BuildingNam=value;

				} else
				{
					SingletonHolder258.abad(this,value);
				}
            }
        }

		public string SubBuildingName{
			get{
				return SubBuildingNam;
            }
            set{
				// As with Floor, Block and the identifiers, an assignment only takes effect while
				// the current value passes the SingletonHolder459.tkl check, so earlier values are
				// not overwritten.
				if (SingletonHolder459.tkl(SubBuildingNam))
				{
					SubBuildingNam=value;

				}
            }
        }

		public string SubBuildingIdentifier{
			get{
				return SubBuildingIdent;
            }
            set{
				if (SingletonHolder459.tkl(SubBuildingIdent))
				{
					SubBuildingIdent=value;

				}
            }
        }

		public string SubBuildingWhole{get;set;}=null;

		public string Floor{
			get{
				return Floo;
            }
            set{
				if (SingletonHolder459.tkl(Floo))
				{
					Floo=value;

				}
            }
        }

		public string FloorIdent
		{
			get{
				return FloorIdenti;
            }
            set{
				if (SingletonHolder459.tkl(FloorIdenti))
				{
					FloorIdenti=value;

				}
            }
        }

		public string Block{
			get{
				return Bloc;
            }
            set{
				if (SingletonHolder459.tkl(Bloc))
				{
					Bloc=value;

				}
            }
        }

		public string BlockIdent
		{
			get{
				return BlockIdenti;
            }
            set{
				if (SingletonHolder459.tkl(BlockIdenti))
				{
					BlockIdenti=value;

				}
            }
        }

		public string Extras{get;set;}=null;

		public string Outcode{get;set;}=null;

		public string Incode{get;set;}=null;

		/// <summary>
		/// True when either the sub-building name or its identifier fails the
		/// SingletonHolder459.tkl check, so one of the two is enough.
		/// </summary>
		public bool SubBuildingInfoPresent
        {
			get{
				return !SingletonHolder459.tkl(SubBuildingName)||!SingletonHolder459.tkl(SubBuildingIdentifier);
            }
        }

		/// <summary>
		/// Derives seven parts from the FullAddress through StaticHolder412 to StaticHolder418, in
		/// the order of the other constructor's parameters, and passes them on with the style.
		/// </summary>
		public TopInfo(FullAddress addr,Styling style):this(
			StaticHolder412.zud(addr),
			StaticHolder413.zuf(addr),
			StaticHolder414.zuh(addr),
			StaticHolder415.zuj(addr),
			StaticHolder416.zul(addr),
			StaticHolder417.zun(addr),
			StaticHolder418.zup(addr),
			style
			)
        {
        }

		/// <summary>
		/// Rebuilds a single line from the given pieces and parses it, so the fields hold what the
		/// parse extracted rather than the arguments themselves. Only outcode and incode are stored
		/// exactly as given.
		/// </summary>
		public TopInfo(string buildingNumber,string buildingName,string subBuildingName,string TF,string TFI,string outcode,string incode,Styling style)
        {
			string
				ln=StaticHolder420.zut(null,buildingNumber,buildingName,subBuildingName,TF,TFI,null,null,null,null,null,null,true);

			Styling=style;

			UKCountry=SelfHolder400.wtu();

			// Elements are read only after wva, zuv and zux have all run against the same new
			// UKCountry.
			Paragraph paragraph=SelfHolder416.wva(ln,PayloadLoader.GetString(53206),SelfHolder412.wus(),SelfHolder413.wuu(),SelfHolder414.wuw(),SelfHolder415.wuy(),UKCountry);
			StaticHolder421.zuv(UKCountry,paragraph);
			StaticHolder422.zux(UKCountry,paragraph,false);

			#region Regular elements

			// Extras, building and the two full thoroughfares pass true as the fourth argument,
			// unlike the other elements. For example, tfare and tfareFull read the same
			// UKElement.TFare and differ only in that flag.
			string extras=StaticHolder257.zif(UKCountry,UKElement.Extras,Styling,true,-1,false);
			string flat=StaticHolder257.zif(UKCountry,UKElement.Flat,Styling,false,-1,false);
			string house=StaticHolder257.zif(UKCountry,UKElement.House,Styling,false,-1,false);
			string houseRange=StaticHolder257.zif(UKCountry,UKElement.HouseRange,Styling,false,-1,false);
			string flatIdent=StaticHolder424.zvb(UKCountry,UKSubElement.FlatIdentifier,Styling);
			string block=StaticHolder257.zif(UKCountry,UKElement.Block,Styling,false,-1,false);
			string blockIdent=StaticHolder424.zvb(UKCountry,UKSubElement.BlockIdentifier,Styling);
			string floor=StaticHolder257.zif(UKCountry,UKElement.Floor,Styling,false,-1,false);
			string floorIdent=StaticHolder424.zvb(UKCountry,UKSubElement.FloorIdentifier,Styling);
			string building=StaticHolder257.zif(UKCountry,UKElement.Building,Styling,true,-1,false);
			string buildingIdent=StaticHolder424.zvb(UKCountry,UKSubElement.BuildingIdentifier,Styling);
			string tfare=StaticHolder257.zif(UKCountry,UKElement.TFare,Styling,false,-1,false);
			string tfareIdent=StaticHolder424.zvb(UKCountry,UKSubElement.TFareIdentifier,Styling);
			string tfareFull=StaticHolder257.zif(UKCountry,UKElement.TFare,Styling,true,-1,false);
			string qualTfare=StaticHolder257.zif(UKCountry,UKElement.QualTFare,Styling,false,-1,false);
			string qualTfareIdent=StaticHolder424.zvb(UKCountry,UKSubElement.QualTFareIdentifier,Styling);
			string qualTfareFull=StaticHolder257.zif(UKCountry,UKElement.QualTFare,Styling,true,-1,false);

			Outcode=outcode;
			Incode=incode;

			// house and houseRange are only handed on when they fail the SingletonHolder459.tkl
			// check, while building and buildingIdent below are handed on unconditionally.
			if(!SingletonHolder459.tkl(house))
			{
				SingletonHolder264.abap(this,house);
			}

			if(!SingletonHolder459.tkl(houseRange))
			{
				SingletonHolder265.abar(this,houseRange);
			}

			SingletonHolder266.abat(this,building);
			SingletonHolder267.abav(this,buildingIdent);

			// SetSubBuilding only writes while both sub-building fields pass the check, so the
			// flat pair, tried first, takes precedence. The block pair is used only if the flat
			// pair left both fields passing.
			SetSubBuilding(flat,flatIdent);
			SetSubBuilding(block,blockIdent);

			// Flat is read a second time here with the flag true and given to
			// SingletonHolder269.abaz.
			SingletonHolder269.abaz(this,StaticHolder257.zif(UKCountry,UKElement.Flat,Styling,true,-1,false));

			// Order matters here. If tfare passes the check, the first call writes it into the
			// qualifying fields. A qualTfare that fails the check then lands in the main fields as
			// long as TFar still passes.
			SetThroughfare(tfare,tfareIdent,tfareFull);
			SetThroughfare(qualTfare,qualTfareIdent,qualTfareFull);

			// Block and floor go through their guarded setters, so values already set on this
			// instance are kept.
			SingletonHolder271.abbd(this,block);
			SingletonHolder272.abbf(this,blockIdent);
			SingletonHolder273.abbh(this,floor);
			SingletonHolder274.abbj(this,floorIdent);

			// Extras are stored only when the values returned by SingletonHolder275.abbl and
			// SingletonHolder276.abbn for this instance both pass the check.
			if(SingletonHolder459.tkl(SingletonHolder275.abbl(this))&&SingletonHolder459.tkl(SingletonHolder276.abbn(this)))
			{
				SingletonHolder277.abbp(this,extras);
			}

			#endregion
        }

		/// <summary>
		/// Text that ParseNumber cannot read becomes a missing bound rather than an error.
		/// </summary>
		private bool RangesOverlap(string firstStart,string firstEnd,string secondStart,string secondEnd)
        {
			int? ba=ParseNumber(firstStart),
				 bb=ParseNumber(firstEnd),
				 bc=ParseNumber(secondStart),
				 bd=ParseNumber(secondEnd);

			return NumberRangesOverlap(ba,bb,bc,bd);
		}

		/// <summary>
		/// Returns the number written by StaticHolder441.zwj when it reports success, otherwise
		/// null.
		/// </summary>
		private int? ParseNumber(string text)
        {
			int b = 0;

			if(StaticHolder441.zwj(text,ref b))
            {
				return b;
			}

			return null;
        }

		/// <summary>
		/// Each missing bound takes the other bound of its own range, so a lone 7 acts as 7 to 7.
		/// The ranges overlap when the larger start does not exceed the smaller end. For example,
		/// 10–20 against 15–30 gives start 15, end 20, true; 1–5 against 7–9 gives start 7, end 5,
		/// false; 5–7 against 7–9 gives true.
		/// </summary>
		private bool NumberRangesOverlap(int? firstStart, int? firstEnd, int? secondStart, int? secondEnd)
        {
			if (!firstStart.HasValue)
				firstStart=firstEnd;

			if (!firstEnd.HasValue)
				firstEnd=firstStart;

			if (!secondStart.HasValue)
				secondStart=secondEnd;

			if (!secondEnd.HasValue)
				secondEnd=secondStart;

			// If a start is still null, the lifted comparison is false and the second range's
			// start is chosen; the end works the same way. A null in the final comparison makes
			// the method return true.
			int? start=firstStart>secondStart?firstStart:secondStart;

			int? end=firstEnd<secondEnd?firstEnd:secondEnd;

			return !(start>end);
		}

		/// <summary>
		/// Runs a sequence of tests and returns true at the first one that holds. First it checks
		/// equal abbn and zwn values under svv, then this range against the other's when abbv is
		/// non-null, then the reverse when the other's zwr is non-null. Last comes a cross match
		/// against each side's non-numeric sub-building identifier.
		/// </summary>
		public bool CompareBuildings(BuildingInfo other)
        {
			bool ret=false;

			int s=0,
				slave=0;

			if (SingletonHolder2702.svv(SingletonHolder276.abbn(this),StaticHolder443.zwn(other)))
			{
				return true;
			}

			if (SingletonHolder280.abbv(this)!=null)
			{
				ret=RangesOverlap(SingletonHolder276.abbn(this),SingletonHolder280.abbv(this),StaticHolder443.zwn(other),StaticHolder445.zwr(other));
			}

			if (ret)
			{
				return true;
			}

			if (StaticHolder445.zwr(other)!=null)
			{
				ret=RangesOverlap(StaticHolder443.zwn(other),StaticHolder445.zwr(other),SingletonHolder276.abbn(this),SingletonHolder280.abbv(this));
			}

			if (ret)
			{
				return true;
			}

			// s and slave become -1 when the identifier does not parse, which marks it as
			// non-numeric for the cross check below.
			if (!StaticHolder441.zwj(SubBuildingIdentifier,ref s))
				s=-1;

			if (!StaticHolder441.zwj(StaticHolder447.zwv(other),ref slave))
				slave=-1;

			// && binds tighter than ||, so each half pairs one side's non-numeric identifier with
			// its own svv comparison.
			if (s==-1&&SingletonHolder2702.svv(SingletonHolder276.abbn(this),StaticHolder447.zwv(other))||
				slave==-1&&SingletonHolder2702.svv(StaticHolder443.zwn(other),SubBuildingIdentifier))
			{
				return true;
			}

			// The final fallback is true exactly when one side's value is null and the other's is
			// not.
			return (SingletonHolder276.abbn(this)==null)!=(StaticHolder443.zwn(other)==null);
        }

		/// <summary>
		/// Follows the same steps as the tail of CompareBuildings, but on plain strings. It checks
		/// equal numbers, then a number against the other side's non-numeric identifier, then
		/// returns true when exactly one number is null.
		/// </summary>
		private static bool MatchesBuilding(string firstNumber,string firstRange,string firstIdent,string secondNumber,string secondRange,string secondIdent)
        {
			int s=0,s2=0;

			if (SingletonHolder2702.svv(firstNumber,secondNumber))
			{
				return true;
			}

			if(!StaticHolder441.zwj(firstIdent,ref s))
				s=-1;

			if(!StaticHolder441.zwj(secondIdent,ref s2))
				s2=-1;

			if(s==-1&&
				SingletonHolder2702.svv(firstNumber,secondIdent)||
				s2==-1&&
				SingletonHolder2702.svv(secondNumber,firstIdent)
				)
            {
				return true;
			}

			return (firstNumber==null)!=(secondNumber==null);
        }

		/// <summary>
		/// Produces one of two layouts. When the number is positive and both names pass the
		/// SingletonHolder459.tkl check, the result is just the number and a space, so 12 gives "12
		/// ". Otherwise it writes the sub-building name, the number and the building name in that
		/// order, each with a trailing separator.
		/// </summary>
		public static string CompileBuilding(int? BuildingNumber,string BuildingName,string SubBuildingName)
        {
			StringBuilder
				ba=InstanceHolder228.une(20);

			if(BuildingNumber>0&&SingletonHolder459.tkl(SubBuildingName)&&SingletonHolder459.tkl(BuildingName))
            {
				InstanceHolder221.umq(ba,BuildingNumber.ToString());
				InstanceHolder252.upa(ba,' ');

				return SingletonHolder0662.sfz(ba);
			}

			// A sub-building name that fails the check gets a space when InstanceHolder076.ubm of
			// it is below 4, and a comma otherwise.
			InstanceHolder221.umq(ba,SubBuildingName);
			// A null or empty sub-building name gets no separator.
			if (!SingletonHolder459.tkl(SubBuildingName)&&InstanceHolder076.ubm(SubBuildingName)<4)
			{
				InstanceHolder252.upa(ba,' ');

			} else if (!SingletonHolder459.tkl(SubBuildingName))
			{
				InstanceHolder252.upa(ba,',');
			}

			// Any non-zero number is written here, including a negative one.
			if (BuildingNumber!=0)
			{
				InstanceHolder221.umq(ba,BuildingNumber.ToString());
				InstanceHolder252.upa(ba,' ');
			}

			InstanceHolder221.umq(ba,BuildingName);

			// In this path the result always ends with a space or a comma: a space when the
			// building name passes the check, and a comma otherwise.
			if(SingletonHolder459.tkl(BuildingName))
            {
				InstanceHolder252.upa(ba,' ');
            } else
            {
				InstanceHolder252.upa(ba,',');

			}

			return SingletonHolder0662.sfz(ba);
        }

		/// <summary>
		/// Parses onto this instance without clearing earlier values, so guarded fields keep what
		/// they already held. It returns at once, leaving UKCountry unchanged, when the line passes
		/// the SingletonHolder459.tkl check.
		/// </summary>
		private void ParseLine(string line,bool rawRequest=false)
        {
			if(SingletonHolder459.tkl(line))
				return;

			UKCountry=SelfHolder400.wtu();

			Paragraph paragraph=SelfHolder416.wva(line,PayloadLoader.GetString(52896),SelfHolder412.wus(),SelfHolder413.wuu(),SelfHolder414.wuw(),SelfHolder415.wuy(),UKCountry);
			StaticHolder421.zuv(UKCountry,paragraph);
			StaticHolder422.zux(UKCountry,paragraph,false);

			string extras=StaticHolder257.zif(UKCountry,UKElement.Extras,Styling,true,-1,false);
			string flat=StaticHolder257.zif(UKCountry,UKElement.Flat,Styling,false,-1,false);
			string house=StaticHolder257.zif(UKCountry,UKElement.House,Styling,false,-1,false);
			string houseRange=StaticHolder257.zif(UKCountry,UKElement.HouseRange,Styling,false,-1,false);
			string flatIdent=StaticHolder424.zvb(UKCountry,UKSubElement.FlatIdentifier,Styling);
			string block=StaticHolder257.zif(UKCountry,UKElement.Block,Styling,false,-1,false);
			string blockIdent=StaticHolder424.zvb(UKCountry,UKSubElement.BlockIdentifier,Styling);
			string floor=StaticHolder257.zif(UKCountry,UKElement.Floor,Styling,false,-1,false);
			string floorIdent=StaticHolder424.zvb(UKCountry,UKSubElement.FloorIdentifier,Styling);
			string building=StaticHolder257.zif(UKCountry,UKElement.Building,Styling,true,-1,false);
			string buildingIdent=StaticHolder424.zvb(UKCountry,UKSubElement.BuildingIdentifier,Styling);
			string tfare=StaticHolder257.zif(UKCountry,UKElement.TFare,Styling,false,-1,false);
			string tfareIdent=StaticHolder424.zvb(UKCountry,UKSubElement.TFareIdentifier,Styling);
			string tfareFull=StaticHolder257.zif(UKCountry,UKElement.TFare,Styling,true,-1,false);
			string qualTfare=StaticHolder257.zif(UKCountry,UKElement.QualTFare,Styling,false,-1,false);
			string qualTfareIdent=StaticHolder424.zvb(UKCountry,UKSubElement.QualTFareIdentifier,Styling);
			string qualTfareFull=StaticHolder257.zif(UKCountry,UKElement.QualTFare,Styling,true,-1,false);
			string incode=StaticHolder257.zif(UKCountry,UKElement.ZIP_Part2,Styling,true,-1,false);

			// With rawRequest, a house value moves to the flat slot when neither a flat nor a flat
			// identifier was found. Extras get the same move afterwards, which only applies if no
			// house was moved, since flat then holds the house value that failed the check.
			if(rawRequest)
            {
				if(!SingletonHolder459.tkl(house)&&SingletonHolder459.tkl(flat)&&SingletonHolder459.tkl(flatIdent))
                {
					flat=house;
					house=null;
                }

				if(!SingletonHolder459.tkl(extras)&&SingletonHolder459.tkl(flat)&&SingletonHolder459.tkl(flatIdent))
				{
					flat=extras;
					extras=null;
				}
			}

			if(!SingletonHolder459.tkl(house))
			{
				SingletonHolder264.abap(this,house);
			}

			if(!SingletonHolder459.tkl(houseRange))
			{
				SingletonHolder265.abar(this,houseRange);
			}

			SingletonHolder266.abat(this,building);
			SingletonHolder267.abav(this,buildingIdent);

			SetSubBuilding(flat,flatIdent);
			SetSubBuilding(block,blockIdent);

			SingletonHolder269.abaz(this,StaticHolder257.zif(UKCountry,UKElement.Flat,Styling,true,-1,false));

			SetThroughfare(tfare,tfareIdent,tfareFull);
			SetThroughfare(qualTfare,qualTfareIdent,qualTfareFull);

			SingletonHolder271.abbd(this,block);
			SingletonHolder272.abbf(this,blockIdent);
			SingletonHolder273.abbh(this,floor);
			SingletonHolder274.abbj(this,floorIdent);

			// Unlike the constructor, incode comes from the parsed ZIP_Part2 element, and outcode
			// comes from SingletonHolder282.abbz once the building parts are set.
			Incode=incode;
			Outcode=SingletonHolder282.abbz(this);

			if(SingletonHolder459.tkl(SingletonHolder275.abbl(this))&&SingletonHolder459.tkl(SingletonHolder276.abbn(this)))
			{
				SingletonHolder277.abbp(this,extras);
			}
		}

        /// <summary>
        /// Writes name and identifier together, and only while both current fields pass the check.
        /// The first call that stores a failing value therefore blocks the later calls.
        /// </summary>
        private void SetSubBuilding(string name,string identifier)
        {
			if (SingletonHolder459.tkl(SubBuildingNam) && SingletonHolder459.tkl(SubBuildingIdent))
			{
				SubBuildingNam = name;
				SubBuildingIdent = identifier;
			}
		}

        /// <summary>
        /// An empty name, or any name once the main thoroughfare is filled, goes to the qualifying
        /// thoroughfare; otherwise it goes to the main thoroughfare.
        /// </summary>
        private void SetThroughfare(string name,string identifier,string full)
        {
			if (SingletonHolder459.tkl(name) || !SingletonHolder459.tkl(TFar))
			{
				QualTFar = name;
				QualTFareIden = identifier;
				QualTFareFul = full;
			}
			else
			{
				TFar = name;
				TFareIden = identifier;
				ThroughfareFul = full;
			}
		}

		/// <summary>
		/// Appends a part for each group present, in a fixed order. Each part is built by
		/// SingletonHolder0332.sdk from a payload string and a value, followed by the payload 52817
		/// separator. Payload 61888 is always appended, and the country summary follows only when
		/// UKCountry is set.
		/// </summary>
		public override string ToString()
        {
			StringBuilder
				ba=InstanceHolder228.une(200);

			// This group is tested only for null, while the later groups use the
			// SingletonHolder459.tkl check.
			if (SingletonHolder276.abbn(this)!=null)
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52815),SingletonHolder276.abbn(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
			}

			if (!SingletonHolder459.tkl(SingletonHolder275.abbl(this)))
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52818),SingletonHolder275.abbl(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52771),SingletonHolder283.abcb(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
			}

			if (!SingletonHolder459.tkl(SubBuildingIdentifier))
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52787),SubBuildingIdentifier));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52741),SubBuildingName));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
			}

			if (!SingletonHolder459.tkl(SingletonHolder284.abcd(this)))
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(52758),SingletonHolder284.abcd(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(61934),SingletonHolder285.abcf(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
			}

			if (!SingletonHolder459.tkl(SingletonHolder286.abch(this)))
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(61949),SingletonHolder286.abch(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(61941),SingletonHolder287.abcj(this)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(52817));
			}

			InstanceHolder221.umq(ba,PayloadLoader.GetString(61888));

			if (UKCountry!=null)
			{
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(61913),StaticHolder455.zxl(UKCountry)));
				InstanceHolder221.umq(ba,PayloadLoader.GetString(61918));
				InstanceHolder221.umq(ba,SingletonHolder0332.sdk(PayloadLoader.GetString(61904),StaticHolder464.zyd(UKCountry)));
			}

            string
				q=SingletonHolder0662.sfz(ba);
			return q;
		}

		/// <summary>
		/// This is an overload taking a BuildingInfo, not an override of object.Equals. All three
		/// pairs must match under SingletonHolder2702.svv, and evaluation stops at the first
		/// mismatch.
		/// </summary>
		public bool Equals(BuildingInfo other)
        {
			bool ret;

			ret=SingletonHolder2702.svv(SingletonHolder276.abbn(this),StaticHolder443.zwn(other))&&
				SingletonHolder2702.svv(SingletonHolder282.abbz(this),StaticHolder465.zyf(other))&&
				SingletonHolder2702.svv(SingletonHolder288.abcl(this),StaticHolder467.zyj(other));

			return ret;
		}
	  }
}
