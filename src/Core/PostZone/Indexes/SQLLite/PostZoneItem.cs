/*
 * Reads the RAW blob column in SetReader, converts it to a Base64 string, and exposes fixed-width
 * slices of that string as record fields. The raw grid easting and northing slices are cached on
 * first read. GridN may swap its first character using PostZone.ReplacementPairs, keyed on the
 * first northing and first easting characters. Call SetReader before reading any property, because
 * every getter slices raw.
 */
using System;
using System.Data.SQLite;

namespace SydaVan.Core.PostZone.Indexes.SQLLite
{
    public class PostZoneItem : SydaVan.Core.Indexes.Indexes.SQLLite.LookupBaseItem
    {
        /// <summary>
        /// Values match the single digit read from offset 23 by GridStatusCode.
        /// </summary>
        public enum GridStatuses
        {
            StatusNotSuppliedByOS = 0,
            WithinTheBuilding = 1,
            GROSAlocated = 2,
            Approx50m = 3,
            PostcodeUnitMean = 4,
            PoscodeOND1m = 5,
            PostcodeSectorMean = 6,
            NoCoordsAvailable = 7
        }

        /// <summary>
        /// Base64 text of the RAW column. All offsets below index this text, and NHSRegion needs at
        /// least 34 characters or Substring throws ArgumentOutOfRangeException.
        /// </summary>
        private string raw;
        /// <summary>
        /// A null value here means the slice has not been taken yet.
        /// </summary>
        private string gridERaw = null;
        private string gridNRaw = null;
        private string gridN = null;

        public string IntroductionDate
        {
            get
            {
                return raw.Substring(0, 6);
            }
        }
        public string GridERAW
        {
            get
            {
                if (gridERaw == null)
                    gridERaw = raw.Substring(6, 5);

                return gridERaw;
            }
        }
        public string GridNRAW
        {
            get
            {
                if (gridNRaw == null)
                    gridNRaw = raw.Substring(11, 5);

                return gridNRaw;
            }
        }
        public string GridN
        {
            get
            {
                var nRaw = GridNRAW;

                if (nRaw == null)
                    return null;

                var eRaw = GridERAW;

                if (gridN == null)
                {
                    // Example: with nRaw "A1234" and eRaw "B5678" the key is "AB". If that key
                    // maps to "X", gridN becomes "X1234"; otherwise nRaw is used unchanged.
                    string key = nRaw[0].ToString() + eRaw[0].ToString();

                    if (PostZone.ReplacementPairs.ContainsKey(key))
                        gridN = PostZone.ReplacementPairs[key] + nRaw.Substring(1);
                    else
                        gridN = nRaw;
                }

                return gridN;
            }
        }
        public string GridE
        {
            get
            {
                return GridERAW;
            }
        }
        public string CountyCode
        {
            get
            {
                return raw.Substring(16, 2);
            }
        }

        public string DistrictCode
        {
            get
            {
                return raw.Substring(18, 2);
            }
        }

        public string WardCode
        {
            get
            {
                return raw.Substring(20, 2);
            }
        }

        public string UserType
        {
            get
            {
                return raw.Substring(22, 1);
            }
        }

        public string GridStatusCode
        {
            get
            {
                return raw.Substring(23, 1);
            }
        }
        public GridStatuses GridStatus
        {
            get
            {
                bool noStatus = string.IsNullOrEmpty(GridStatusCode);

                if (noStatus)
                    return GridStatuses.NoCoordsAvailable;
                else
                    return (GridStatuses)Convert.ToInt32(GridStatusCode);
            }
        }
        public string CountryCode
        {
            get
            {
                return raw.Substring(24, 3);
            }
        }

        public string WardStatus
        {
            get
            {
                return raw.Substring(27, 1);
            }
        }

        public string NHSCode
        {
            get
            {
                return raw.Substring(28, 3);
            }
        }

        public string NHSRegion
        {
            get
            {
                return raw.Substring(31, 3);
            }
        }

        public override void SetReader(SQLiteDataReader r)
        {
            base.SetReader(r);
            // Casting the column to byte[] throws InvalidCastException if RAW holds DBNull. Each 3
            // bytes become 4 Base64 characters.
            raw = Convert.ToBase64String(((byte[])(r["RAW"])));
        }
    }
}
