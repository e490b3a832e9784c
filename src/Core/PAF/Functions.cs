/*
 * Static helpers for postcode and address data. IsPostcodeValid packs table indexes for the two
 * halves of a postcode into one integer and binary-searches a sorted table of valid pairs; it
 * throws if that table is not loaded. CompileAddress hands address parts to a formatter that uses
 * the shared DefaultFormatSettings, while CompileAddressOLD and CompileAddressLabel build text by
 * hand. The other members test strings for leading symbol characters, convert database field
 * values, pack integers into bytes and unpack them, set an SQLite page size, normalise null and
 * empty strings and strip characters.
 */
using System.Linq;
using SydaVan.Core.Address.Burst.Formatter;

namespace SydaVan.Core.PAF
{
    public static class Functions
    {
        /// <summary>
        /// Looks up each half of the postcode in its own string table, packs the two indexes into
        /// one int and searches for it in ValidPCLUP.
        /// </summary>
        public static bool IsPostcodeValid(string OutCode, string InCode)
        {
            // The lookup table must be loaded before any call; without it the method throws
            // instead of reporting the postcode as invalid.
            if (Resources.Static.ValidPCLUP == null)
            {
                throw new System.ArgumentOutOfRangeException(PayloadLoader.GetString(53059));
            }

            int outnum = (int)Resources.Static.OutcodeStringLUP.GetFirst(new string[] { OutCode });

            int innum = (int)Resources.Static.IncodeStringLUP.GetFirst(new string[] { InCode });

            // The outward index goes in the high 16 bits and the inward index in the low bits. For
            // example, outnum 3 and innum 5 give 3 * 65536 + 5 = 196613.
            var hashcode = (outnum << 16) + innum;

            // A binary search, so ValidPCLUP must be sorted ascending by this packed value; a
            // non-negative result means the pair was found.
            return SydaVan.Core.Extentions.ArrayExtentions.MyBinarySearch<int, int>(Resources.Static.ValidPCLUP, hashcode, -1, -1) >= 0;
        }

        /// <summary>
        /// Returns true only when the first character is one of the six listed symbols. Null and
        /// empty strings return false.
        /// </summary>
        public static bool IsNumeric(this string input)
        {
            if (string.IsNullOrEmpty(input)) { return false; }

            switch (input.First())
            {
                case '!':
                case '#':
                case '%':
                case '@':
                case '^':
                case '~':
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Has no null or empty check, so Enumerable.Last throws on an empty string. Callers must
        /// pass a non-empty string.
        /// </summary>
        public static bool IsRange(this string input)
        {
            return input.Last() == '~';
        }

        /// <summary>
        /// Returns the same leading character that IsNumeric tests, or a space for null or empty
        /// input.
        /// </summary>
        public static char GetNumericPattern(this string input)
        {

            if (string.IsNullOrEmpty(input))
            {
                return ' ';
            }

            return input.First();
        }

        /// <summary>
        /// Looks only at the first word. Input with no space returns false even if it starts with a
        /// symbol, so "#12 High" gives true but "#12" gives false.
        /// </summary>
        public static bool IsNumericStart(this string input)
        {
            char last;

            if (string.IsNullOrEmpty(input))
            {
                return false;
            }

            string[] split = input.Split(new char[] { ' ' }, 2);

            if (split.Length == 1)
            {
                return false;
            }

            last = split[0].First();

            switch (last)
            {
                case '!':
                case '#':
                case '%':
                case '@':
                case '^':
                case '~':
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Treats null and empty as equal to each other. A non-empty a against a null or empty b
        /// compares as unequal. The default comparison is culture-sensitive, not ordinal.
        /// </summary>
        public static bool AreEqual(this string a, string b, System.StringComparison sc = System.StringComparison.CurrentCulture)
        {
            if (string.IsNullOrEmpty(a))
            {
                return string.IsNullOrEmpty(b);
            }

            return string.Compare(a, b, sc) == 0;
        }

        /// <summary>
        /// Both DBNull and text that converts to an empty string come back as null, so callers test
        /// only for null.
        /// </summary>
        public static string GetFieldString(object o)
        {
            if (o != System.DBNull.Value)
            {
                string so = o.ToString();

                if (!string.IsNullOrEmpty(so))
                {
                    return so;
                }
            }

            return null;
        }

        /// <summary>
        /// The boxed value must be a long, such as an SQLite INTEGER column. Any other boxed type
        /// makes the unboxing cast throw. DBNull gives 0.
        /// </summary>
        public static int GetFieldInt(object o)
        {
            int output;

            if (o != System.DBNull.Value)
            {
                output = (int)((long)o);

                if (output != 0)
                {
                    return output;
                }
            }

            return 0;
        }

        /// <summary>
        /// Unboxes as short exactly, so the column value must be boxed as short. It is then widened
        /// to int, and DBNull gives 0.
        /// </summary>
        public static int GetFieldShort(object o)
        {
            int output;

            if (o != System.DBNull.Value)
            {
                output = (short)o;

                if (output != 0)
                {
                    return output;
                }
            }

            return 0;
        }

        /// <summary>
        /// Copies the low `length` bytes of BitConverter's output for i, which are lowest byte
        /// first on little-endian machines. For length 2 and i 300 the result is [44, 1]. A value
        /// of 65536 or more throws, and bytes beyond four stay zero.
        /// </summary>
        public static byte[] GetBytes(uint i, short length)
        {
            byte[] b;
            int scan;
            byte[] output;

            {
                output = new byte[length];
            }

            if (i >= System.Math.Pow(2, (length * 8)))
            {
                throw new System.ArgumentOutOfRangeException(string.Format(PAFBase.Strings.OutOfBoundsFormat, i, length));
            }

            { b = System.BitConverter.GetBytes(i); }

            for (scan = 0; scan < b.Length && scan < length; scan++)
            {
                output[scan] = b[scan];
            }

            return output;
        }

        /// <summary>
        /// Reads `length` bytes from `offset`, lowest first, each weighted by a further factor of
        /// 256. [44, 1] gives 44 + 1 * 256 = 300, which reverses GetBytes.
        /// </summary>
        public static int GetNumberFromBytes(byte[] bytes, int offset, int length)
        {
            int output;
            int i;

            int multi;

            output = 0;

            multi = 1;

            for (i = offset; i < offset + length; i++)
            {
                output += bytes[i] * multi;
                multi *= 256;
            }

            return output;
        }

        /// <summary>
        /// Passes null through unchanged rather than throwing.
        /// </summary>
        public static string Trim(string i)
        {
            return i is null ? null : i.Trim();
        }

        /// <summary>
        /// Passes null through unchanged. The upper-casing is culture-sensitive.
        /// </summary>
        public static string ToUpper(string i)
        {
            return i is null ? null : i.ToUpper();
        }

        /// <summary>
        /// Passes the parts to StringReformattable by position: organisation, sub-building,
        /// building name, number, dependent street, street, town and the two postcode halves. It
        /// then returns the formatter's output, with topOnly passed to Reformatted.
        /// </summary>
        public static string CompileAddress(string organisationName, string BuildingNumber, string BuildingName, string SubBuildingName, string TFareName, string TFareDesc, string DependantTFareName, string DependantTFareDesc, string PostTown, string POBoxNumber, string Outcode, string Incode, bool topOnly)
        {
            // Street name and description are joined with a space and then trimmed, so when both
            // parts are null the street is empty and no line is made for it.
            SydaVan.Core.Address.Burst.Formatter.StringReformattable f = new SydaVan.Core.Address.Burst.Formatter.StringReformattable(organisationName, null, null, SubBuildingName, BuildingName, BuildingNumber, $"{DependantTFareName} {DependantTFareDesc}".Trim(), $"{TFareName} {TFareDesc}".Trim(), null, null, PostTown, Outcode, Incode);

            // Every call shares the one static DefaultFormatSettings instance.
            SydaVan.Core.Address.Burst.Formatter.Formatter fo = new SydaVan.Core.Address.Burst.Formatter.Formatter(f, DefaultFormatSettings);

            return fo.Reformatted(topOnly);

        }

        #region Old

        /// <summary>
        /// Skips lines that are null or only whitespace. Kept lines go in untrimmed, each followed
        /// by a separator string. Only trailing CR and LF characters are removed at the end, so a
        /// separator of other characters would stay after the last line.
        /// </summary>
        public static string CompileAddressLabel(params string[] lines)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(300);
            string[] splits = lines;
            int I;
            string split;

            for (I = 0; I < splits.Length; I++)
            {
                split = splits[I];

                if (!string.IsNullOrEmpty(split?.Trim()))
                {
                    sb.Append(split);
                    sb.Append(PayloadLoader.GetString(52874));
                }
            }

            return sb.ToString().TrimEnd(new char[] { '\r', '\n' });
        }

        /// <summary>
        /// Builds one line in fixed order: organisation, building part, then either the PO box or
        /// the dependent street and street, then town, outcode and incode. Fixed substrings are
        /// then replaced and the ends trimmed.
        /// </summary>
        public static string CompileAddressOLD(string organisationName, string BuildingNumber, string BuildingName, string SubBuildingName, string TFareName, string TFareDesc, string DependantTFareName, string DependantTFareDesc, string PostTown, string POBoxNumber, string Outcode, string Incode, bool ignore)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder(200);
            bool organisation;
            bool long_tfaredesc;

            string output;

            int dlen;

            organisation = !string.IsNullOrEmpty(organisationName);

            if (organisation)
            {
                sb.Append(organisationName + PayloadLoader.GetString(52859));
            }

            // A number alone, with no sub-building or building name, is written as "10 ".
            if (!string.IsNullOrEmpty(BuildingNumber) && string.IsNullOrEmpty(SubBuildingName) && string.IsNullOrEmpty(BuildingName))
            {
                sb.Append(BuildingNumber);
                sb.Append(' ');
            }
            else
            {
                sb.Append(SubBuildingName);

                // A sub-building of up to four characters, such as "1A", is followed by a space so
                // it runs into what follows. A longer or null one, such as "Flat 1", is followed
                // by a comma.
                if (SubBuildingName != null && !(SubBuildingName.Length > 4))
                {
                    sb.Append(' ');
                }
                else
                {
                    sb.Append(',');
                }

                if (!string.IsNullOrEmpty(BuildingNumber))
                {
                    sb.Append(BuildingNumber);
                    sb.Append(' ');
                }

                sb.Append(BuildingName);

                // An empty building name leaves only a space, while a present one ends with a
                // comma.
                if (string.IsNullOrEmpty(BuildingName))
                {
                    sb.Append(' ');
                }
                else
                {
                    sb.Append(',');
                }
            }

            if (!string.IsNullOrEmpty(POBoxNumber))
            {
                sb.Append(POBoxNumber + PayloadLoader.GetString(52859));
            }
            else
            {
                // The length is recorded before the dependent street so a non-empty one can be
                // detected. If both parts are null only the space is added, the length is dlen +
                // 1, and a space is written instead of a comma.
                dlen = sb.Length;

                sb.Append(DependantTFareName);
                sb.Append(' ');
                sb.Append(DependantTFareDesc);

                long_tfaredesc = sb.Length > dlen + 1;

                if (long_tfaredesc)
                {
                    sb.Append(',');
                }
                else
                {
                    sb.Append(' ');
                }

                // The street and its trailing comma are written even when both parts are empty.
                // The empty separators this leaves are what the later Replace calls act on.
                sb.Append(TFareName);
                sb.Append(' ');
                sb.Append(TFareDesc);
                sb.Append(',');
            }

            sb.Append(PostTown);
            sb.Append(',');
            sb.Append(Outcode);
            sb.Append(' ');
            sb.Append(Incode);

            // Each Replace works on the result of the one before, so the order matters. Spaces are
            // trimmed from both ends first, then commas.
            output = sb.ToString()
                .Replace(PayloadLoader.GetString(52861), PayloadLoader.GetString(52859))
                .Replace(PayloadLoader.GetString(52849), PayloadLoader.GetString(52850))
                .Replace(PayloadLoader.GetString(52852), PayloadLoader.GetString(52859))
                .Replace(PayloadLoader.GetString(52809), PayloadLoader.GetString(52859))
                .Replace(PayloadLoader.GetString(52810), PayloadLoader.GetString(52859))
                .Trim(new char[] { ' ' }).Trim(new char[] { ',' });

            return output;
        }

        #endregion

        /// <summary>
        /// Eight positional flags passed to Formatter.Settings. The field is static and not
        /// readonly, so assigning a new instance changes every later CompileAddress call.
        /// </summary>
        internal static SydaVan.Core.Address.Burst.Formatter.Formatter.Settings DefaultFormatSettings = new SydaVan.Core.Address.Burst.Formatter.Formatter.Settings
        (
             false
            ,
             false
            ,
             false
            ,
             true
            ,
             true
            ,
             true
            ,
             true
            ,
             true
        );

        public static void ChangeDBPageSize(string filename, int PageSize)
        {
            System.Data.SQLite.SQLiteConnection cn;
            System.Data.SQLite.SQLiteCommand cm;

            cn = new System.Data.SQLite.SQLiteConnection(PAFBase.Strings.DataSource + filename, true);

            cn.Open();

            cm = new System.Data.SQLite.SQLiteCommand($"PRAGMA page_size = {PageSize}{PayloadLoader.GetString(61836)}", cn);

            cm.ExecuteNonQuery();

            cn.Close();

            cm.Dispose();

            cn.Dispose();
        }
      
        #region RemoveLeading

        /// <summary>
        /// Strips leading '0' characters whatever c is. c is used only when nothing is left, so
        /// "007" gives "7", and "000" gives "0" by default or "X" with c = 'X'. Null and empty are
        /// returned unchanged.
        /// </summary>
        public static string RemoveLeading(string s, char c = '0')
        {
            return !string.IsNullOrEmpty(s) ? (s.TrimStart(new char[] { '0' }).Length == 0) ? c.ToString() : s.TrimStart(new char[] { '0' }) : s;
        }

        #endregion

        /// <summary>
        /// The reverse of EmptyIfNull: empty becomes null.
        /// </summary>
        public static string NullIfEmpty(string s)
        {
            return string.IsNullOrEmpty(s) ? null : s;
        }

        public static string EmptyIfNull(string s)
        {
            return s == null ? string.Empty : s;
        }

        #region DropChars

        #region Overload0
        /// <summary>
        /// Splits on every drop character and joins the pieces, removing each occurrence, so
        /// "a-b-c" with '-' gives "abc". With an empty drops array, Split treats whitespace as the
        /// separator, so whitespace is removed instead.
        /// </summary>
        public static string DropChars(this string str, params char[] drops)
        {
            return string.IsNullOrEmpty(str) ? str : string.Concat(str.Split(drops, System.StringSplitOptions.None));
        }

        #endregion

        #region Overload1

        /// <summary>
        /// Converts the drop string to characters, so an empty drops string also removes whitespace
        /// through the other overload.
        /// </summary>
        public static string DropChars(this string str, string drops)
        {
            return string.IsNullOrEmpty(str) ? str : str.DropChars(drops.ToCharArray());
        }

        #endregion

        #region A Couple of Test Methods

        /// <summary>
        /// Copies each character not found by a linear scan of drops into a buffer the length of
        /// str, counting the kept characters in le. Unlike DropChars, an empty drops array keeps
        /// every character.
        /// </summary>
        public static string DropChars2(this string str, char[] drops)
        {
            char[] b;
            int le, scan, dscan;
            char l, last;
            char[] d;
            int len;

            bool pass;

            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            {
                le = 0;
            }

            {
                b = new char[str.Length];
            }

            len = str.Length;

            for (scan = 0; scan < len; scan++)
            {
                last = str[scan];

                d = drops;

                pass = false;

                for (dscan = 0; dscan < d.Length; dscan++)
                {
                    l = d[dscan];

                    if (last == l)
                    {
                        pass = true;
                        break;
                    }
                }

                if (!pass)
                {
                    b[le++] = last;
                }
            }

            return new string(b, 0, le);
        }

        /// <summary>
        /// Uses the same per-character scan as DropChars2 but appends kept characters to a
        /// StringBuilder sized to the input.
        /// </summary>
        public static string DropChars3(this string str, char[] drops)
        {
            int len;
            int length;
            System.Text.StringBuilder sb;
            char last, loop;
            char[] dropset;
            int dropscan;
            bool found;

            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            {
                sb = new System.Text.StringBuilder(str.Length);
            }

            {
                length = str.Length;
            }

            for (len = 0; len < length; len++)
            {
                last = str[len];

                dropset = drops;

                found = false;

                for (dropscan = 0; dropscan < dropset.Length; dropscan++)
                {
                    loop = dropset[dropscan];

                    if (last == loop)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    sb.Append(last);
                }
            }

            return sb.ToString();
        }

        #endregion

        #endregion

        /// <summary>
        /// True only when both strings are non-empty and differ under the ordinal string !=
        /// operator, so "A" and "a" give true.
        /// </summary>
        public static bool NotEqualAndNotEmpty(this string str1, string str2)
        {
            return (str1 != str2 && !string.IsNullOrEmpty(str1)) && !string.IsNullOrEmpty(str2);
        }
    }
}
