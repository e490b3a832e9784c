/*
 * Decodes a blob read from a SQLite row into a fixed-width text record and exposes slices of that
 * record as properties. SetReader must run before any property is read, because every getter
 * slices rawRecord. The grid values are cached on first read. GridN can swap its leading digit for
 * text from PostZone.Abbreviations, looked up by the leading characters of the north and east
 * values.
 */
using System;
using System.IO.Compression;
using System.Data.SQLite;
using System.Data;
using SydaVan.Core.Indexes.Indexes.SQLLite;

namespace SydaVan.Core.PostZone.Indexes.SQLLite
{
	public class PostZoneItem: LookupBaseItem
    {
        /// <summary>
        /// Values mirror the single digit at record offset 23, because GridStatus casts the parsed
        /// digit straight to this enum.
        /// </summary>
        public enum GridStatuses
        {
               StatusNotSuppliedByOS=0,

               WithinTheBuilding=1,

               GROSAlocated=2,

               Approx50m = 3,

               PostcodeUnitMean=4,

               PoscodeOND1m=5,

               PostcodeSectorMean=6,

               NoCoordsAvailable=7,

        }

        /// <summary>
        /// Set only by SetReader. Every property reads a fixed offset from it, so the record must
        /// hold at least 34 characters or the later getters throw ArgumentOutOfRangeException.
        /// </summary>
        private String rawRecord;

        #region properties...


        public String IntroductionDate
        {
            get
            {
                return rawRecord.Substring(0, 6);
            }
        }


         //GridE
        private String gridERaw=null;

        /// <summary>
        /// Characters 6 to 10 of the record, kept in gridERaw after the first read.
        /// </summary>
        public String GridERAW
        {
            get
            {
                if (gridERaw == null)
                    gridERaw=rawRecord.Substring(6, 5);

                return gridERaw;
            }
        }


        //GridN
        private String gridNRaw=null;

        /// <summary>
        /// Characters 11 to 15, cached the same way as GridERAW.
        /// </summary>
        public String GridNRAW
        {
            get
            {
                if (gridNRaw==null)
                     gridNRaw = rawRecord.Substring(11, 5);

                return gridNRaw;
            }
        }

        private String gridN=null;

        /// <summary>
        /// The result is cached in gridN after the first lookup.
        /// </summary>
        public String GridN
        {
            get
            {
                var n = this.GridNRAW;

                if (n == null)
                    return null;

                var e = this.GridERAW;

                if (gridN == null)
                {
                    // The key is the first north character followed by the first east character;
                    // for north "12345" and east "45678" the key is "14". If "14" is present, the
                    // result is its mapped text followed by "2345"; otherwise "12345" is returned
                    // unchanged.
                    var key = n[0].ToString() + e[0].ToString();

                    if (PostZone.Abbreviations.ContainsKey(key))

                        gridN = PostZone.Abbreviations[key] + n.Substring(1);

                    else

                        gridN = n;
                }


                return gridN;
            }
        }

               

        public String GridE
        {
            get
            {
                return this.GridERAW;
            }
        }



        /// <summary>
        /// Fixed-width layout from here on: county 16-17, district 18-19, ward 20-21, user type 22,
        /// grid status 23, country 24-26, ward status 27, NHS code 28-30, NHS region 31-33.
        /// </summary>
        public String CountyCode
        {

             get
             {
                 return rawRecord.Substring(16,2 );
             }
              
        }


        /// <summary>
        ///ED92 - NB This is NOT A UNIQUE CODE!! This needs to be combined with CountyCode/CED96
        /// </summary>
        public String DistrictCode
        {

            get
            {
                return rawRecord.Substring(18, 2);
            }

        }



        /// <summary>
        /// CEN96
        /// </summary>
        public String WardCode
        {
            get
            {
                return rawRecord.Substring(20, 2);
            }
        }

        /// <summary>
        /// UPRN1
        /// </summary>
        public String UserType
        {
            get
            {
                return rawRecord.Substring(22, 1);
            }
        }

        /// <summary>
        /// GRID_STATUS
        /// </summary>
        public String GridStatusCode
        {
             get
             {
                   return rawRecord.Substring(23, 1);
             }
        }


        public PostZoneItem.GridStatuses GridStatus
        {
            get
            {
                // A blank status character is treated as having no coordinates.
                if (String.IsNullOrWhiteSpace(this.GridStatusCode))
                    return PostZoneItem.GridStatuses.NoCoordsAvailable;

                // Any other non-digit character makes int.Parse throw FormatException. Digits 8
                // and 9 give enum values that have no name.
                return (PostZoneItem.GridStatuses) int.Parse( this.GridStatusCode);
            }
             
        }



        /// <summary>
        /// CD92
        /// </summary>
        public String CountryCode
        {
            get
            {
                return rawRecord.Substring(24, 3);
            }
        }


        /// <summary>
        /// CEN92
        /// </summary>
         public String WardStatus
        {
            get
            {
                return rawRecord.Substring(27, 1);
            }
        }

        /// <summary>
        /// HEA01
        /// </summary>
         public String NHSCode
         {
             get
             {
                 return rawRecord.Substring(28, 3);
             }
         }






        /// <summary>
        /// RGN09
        /// </summary>
        public String NHSRegion
        {
            get
            {
                return rawRecord.Substring(31, 3);
            }
        }


         
        #endregion



        #region public methods

        public override void SetReader(SQLiteDataReader r)
        {
            // The blob comes from the column named by the inherited aMatchCodeField, and the
            // decoded text replaces rawRecord.
            rawRecord = bjz.unx(bjy.unv((byte[])r[aMatchCodeField], 6));

            // Counter takes the FOUNDIN column of the same row.
            Counter = r.GetInt32(r.GetOrdinal("FOUNDIN"));
           
        }
        #endregion
 
    }
}
