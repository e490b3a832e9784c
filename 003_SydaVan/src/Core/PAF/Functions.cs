/*
 * Static helpers for postcode and address handling. IsPostcodeValid turns an outward and inward
 * code into one integer key through two lookup tables and searches PcodeCache for it, so that
 * cache must be loaded before the method is called. Other helpers test a string's first character
 * against a fixed set of marker characters and convert database field objects to strings or ints.
 * Some pack and unpack integers as bytes, and two build one-line addresses, one through the burst
 * Formatter and one by hand with StringBuilder. The rest change a SQLite database's page size and
 * remove characters from strings.
 */
using SydaVan.Core.Address.Burst.Formatter;
using SydaVan.Core.Extentions;
using System;
using System.Data.SQLite;
using System.Linq;
using System.Text;

namespace SydaVan.Core.PAF
{
    public static partial class Functions
    {
        /// <summary>
        /// Shared by every CompileAddress call. The field is static and not readonly, so replacing
        /// it changes the output of all later calls.
        /// </summary>
        internal static Core.Address.Burst.Formatter.Formatter.Settings DefaultAddressSettings = new Core.Address.Burst.Formatter.Formatter.Settings(false, false, false, true, true, true, true, true);
        /// <summary>
        /// The outward code's lookup value goes into the upper 16 bits and the inward code's value
        /// into the lower 16. For example, 3 and 5 give (3 &lt;&lt; 16) + 5 = 196613. The postcode
        /// counts as valid when MyBinarySearch returns a non-negative value for that key. If
        /// PcodeCache is null, the method throws with code 20402 and does no lookup.
        /// </summary>
        public static Boolean IsPostcodeValid(String OutCode, String InCode)
        {
            Int32 surt2;
            Int32 key;
            Int32 surt;
            Boolean found;

            if (PcodeCache == null)
                throw new Core.Exceptions.PAF.PostcodeAutocompleteFileException(20402.ToString());

            // Take the outer code as a prefix to look up the real key value
            surt2 = (Int32)Resources.MemLUPSSerializer.SydaVanLUPS.POSTCODES__PRIMARY.lups.GetFirst(OutCode); // first two postcode segments code

            // Concatenate both to form the key.
            key = (surt2 << 16) + (Int32)Resources.MemLUPSSerializer.SydaVanLUPS.POSTCODES__SECONDARY.lups.GetFirst(InCode); // third postcode seg.

            surt = PcodeCache.MyBinarySearch(key);
            found = (surt >= 0);

            return found;
        }
        /// <summary>
        /// Returns true only when the first character is one of ! # % @ ^ ~. An empty string yields
        /// the default char from FirstOrDefault and so returns false, and input that IsNull reports
        /// as null also returns false.
        /// </summary>
        public static bool IsNumeric(this String input)
        {
            if (input.IsNull())
                return false;

            bool isNumeric;

            char c = input.ToCharArray().FirstOrDefault();
            if (c == '!' || c == '#' || c == '%' || c == '@' || c == '^' || c == '~')
            {
                isNumeric = true;
            }
            else
            {
                isNumeric = false;
            }
            return isNumeric;
        }
        /// <summary>
        /// Only a leading '~' counts. The method has no null check, so it expects a non-null
        /// string. Empty input gives the default char and returns false.
        /// </summary>
        public static bool IsRange(this String input)
        {
            bool response;

            if (input.ToCharArray().FirstOrDefault() == '~')
                response = true;
            else
                response = false;

            return response;
        }
        /// <summary>
        /// Returns the first character as it is. Null input gives a space and empty input gives the
        /// default char '\0'.
        /// </summary>
        public static char GetNumericPattern(this String input)
        {
            if (input.IsNull())
                return ' ';

            char echr = input.ToCharArray().FirstOrDefault();

            return echr;
        }
        /// <summary>
        /// Splits at the first space into at most two parts and tests only the first part. For
        /// example, "#12 High St" gives "#12" and returns true, while "#12" alone has no space and
        /// returns false even though it starts with a marker.
        /// </summary>
        public static bool IsNumericStart(this String input)
        {
            bool isNumeric = true;

            if (input.IsNull())
                return false;

            String[] splits = input.Split(new char[] { ' ' }, 2);

            if (splits.Length == 1) // no space in data
            {
                isNumeric = false;
            }
            else
            {
                char c = splits[0].ToCharArray().FirstOrDefault();
                if (c == '!' || c == '#' || c == '%' || c == '@' || c == '^' || c == '~')
                {
                    isNumeric = true;
                }
                else
                {
                    isNumeric = false;
                }
            }
            return isNumeric;
        }
        /// <summary>
        /// Two nulls are equal, and a null never equals a non-null. Otherwise string.Equals applies
        /// the given comparison, which defaults to the current culture.
        /// </summary>
        public static Boolean AreEqual(this String a, String b, StringComparison sc = StringComparison.CurrentCulture)
        {
            if (a.IsNull())
                return b.IsNull();

            return a.Equals(b, sc);
        }
        /// <summary>
        /// Maps both DBNull and an empty string to null, so callers see a single "no value" result.
        /// </summary>
        public static String GetFieldString(Object o)
        {
            String ext = null;

            String value;

            if (o != DBNull.Value)
            {
                value = o.ToString();

                if (String.IsNullOrEmpty(value))
                    ext = null;
                else // Value is not empty
                    ext = value.ToString();
            }
            else
                ext = null;

            return ext;
        }
        /// <summary>
        /// The object must be a boxed Int64; unboxing any other type throws InvalidCastException.
        /// The value is then narrowed to Int32. DBNull gives 0.
        /// </summary>
        public static int GetFieldInt(Object o)
        {
            int val;

            if (o != DBNull.Value)
                val = (Int32)(Int64)(o);
            else
                val = 0;

            return val;
        }
        /// <summary>
        /// The object must be a boxed Int16, which is then widened to int. DBNull gives 0.
        /// </summary>
        public static int GetFieldShort(Object o)
        {
            int val;

            if (o != DBNull.Value)
                val = (Int32)(Int16)(o);
            else
                val = 0;

            return val;
        }
        public static byte[] GetBytes(uint i, Int16 length)
        {
            byte[] return_value = new byte[length];

            // Rejects values that do not fit in length bytes. For example, with length 2 the limit
            // is 2^16 = 65536, so 70000 throws. With length 0 the limit is 1, so only 0 passes and
            // it yields an empty array.
            if (i >= Math.Pow(2, length * 8))
                throw new ArgumentException(SwiftLib.Resources.Strings.Strings1[239] + i + SwiftLib.Resources.Strings.Strings1[108] + length);

            // Copies only the first length bytes of the array that the BIT_MASK lookup returns for
            // i.
            byte[] vBytes = Resources.MemLUPSSerializer.SydaVanLUPS.BIT_MASK.lups.GetBytesFromValue(i);

            for (int j = 0; j < length; j++)
            {
                return_value[j] = vBytes[j];
            }
            return return_value;
        }
        /// <summary>
        /// Reads bytes as little-endian: each byte is weighted 256 times more than the one before.
        /// For example, {0x34, 0x12} at offset 0 with length 2 gives 52 + 18 * 256 = 4660. In the
        /// default unchecked context, base_ wraps to 0 after four bytes, so bytes beyond the fourth
        /// add nothing.
        /// </summary>
        public static int GetNumberFromBytes(byte[] bytes, int offset, int length)
        {
            int sum;
            int base_;
            int byteOffset;

            sum = 0;
            base_ = 1;

            byteOffset = offset;

            while (byteOffset < offset + length)
            {
                sum = sum + (bytes[byteOffset] * (base_));
                base_ = base_ * 256;
                byteOffset += 1;
            }

            return sum;
        }
        /// <summary>
        /// Null passes through instead of throwing.
        /// </summary>
        public static String Trim(String i)
        {
            return i is null ? null : i.Trim();
        }
        /// <summary>
        /// Null passes through, and other input is uppercased with the current culture.
        /// </summary>
        public static String ToUpper(String i)
        {
            return i is null ? null : i.ToUpper();
        }
        /// <summary>
        /// Each name and description pair is joined with a single space and trimmed, so a missing
        /// half leaves no stray space. For example, "High" plus null becomes "High", and two nulls
        /// become "". The parsed parts then go to a Formatter using DefaultAddressSettings, and
        /// ReturnAddress(topOnly) produces the text.
        /// </summary>
        public static String CompileAddress(String organisationName, String BuildingNumber, String BuildingName, String SubBuildingName, String TFareName, String TFareDesc, String DependantTFareName, String DependantTFareDesc, String PostTown, String POBoxNumber, String Outcode, String Incode, Boolean topOnly)
        {
            Core.Address.Burst.Formatter.StringReformattable input;
            Core.Address.Burst.Formatter.Formatter formatter;
            String result;

            input = Core.Address.Burst.Formatter.Formatter.Parse(organisationName, null, null, SubBuildingName, BuildingName, BuildingNumber, $"{DependantTFareName}{(Char)32}{DependantTFareDesc}".Trim(),
                              $"{TFareName}{(Char)32}{TFareDesc}".Trim(), null, null, PostTown, Outcode, Incode);

            formatter = new Core.Address.Burst.Formatter.Formatter(input, DefaultAddressSettings);

            result = formatter.ReturnAddress(topOnly);

            return result;
        }
        /// <summary>
        /// Skips null, empty and whitespace-only lines, and keeps the other lines unchanged,
        /// including their inner spaces. For example, ("1 High St", null, " ", "Town") gives "1
        /// High St, Town".
        /// </summary>
        public static String CompileAddressLabel(params String[] lines)
        {
            System.Text.StringBuilder sb;
            String[] inLines;
            Int32 ndx;
            String line;
            String result;

            sb = new System.Text.StringBuilder(300);

            inLines = lines;
            ndx = 0;

            while (ndx < inLines.Length)
            {
                line = inLines[ndx];
                if (line != null && String.IsNullOrWhiteSpace(line.ToString()) == false)
                {
                    // Kept lines are separated by ", "; the final trim only strips CR and LF.
                    if (sb.Length > 0)
                        sb.Append(", ");
                    sb.Append(line.ToString());
                }
                ndx += 1;
            }
            result = sb.ToString().Trim(new char[] { '\r', '\n' });
            return result;
        }
        /// <summary>
        /// Builds a comma-separated address by hand with StringTable separators, then runs a chain
        /// of StringTable replacements over the whole text. The text ends with town, outward code,
        /// space and inward code.
        /// </summary>
        public static String CompileAddressOLD(String organisationName, String BuildingNumber, String BuildingName, String SubBuildingName, String TFareName, String TFareDesc, String DependantTFareName, String DependantTFareDesc, String PostTown, String POBoxNumber, String Outcode, String Incode, Boolean ignore)
        {
            System.Text.StringBuilder sb;
            String stmp;
            Int32 res;
            Boolean addTailComma;

            String result;

            sb = new System.Text.StringBuilder(200);

            if (!String.IsNullOrEmpty(organisationName))
                sb.Append(organisationName + StringTable.Lookup(20238));

            // The building number stands alone only when there is neither a sub-building nor a
            // building name. Otherwise, a sub-building name of at most four characters is followed
            // by a space, and a longer or null one by a comma.
            if (!String.IsNullOrEmpty(BuildingNumber) && String.IsNullOrEmpty(SubBuildingName) && String.IsNullOrEmpty(BuildingName))
            {
                sb.Append(BuildingNumber);
                sb.Append(' ');
            }
            else
            {
                sb.Append(SubBuildingName);

                if (SubBuildingName != null && SubBuildingName.Length <= 4)
                    sb.Append(' ');
                else
                    sb.Append(',');

                if (!String.IsNullOrEmpty(BuildingNumber))
                {
                    sb.Append(BuildingNumber);
                    sb.Append(' ');
                }

                sb.Append(BuildingName);

                if (String.IsNullOrEmpty(BuildingName))
                    sb.Append(' ');
                else
                    sb.Append(',');
            }

            // A PO box number takes the place of both thoroughfare parts.
            if (!String.IsNullOrEmpty(POBoxNumber))
                sb.Append(POBoxNumber + StringTable.Lookup(20238));
            else
            {
                // res records the length before the dependant parts are added. The separator space
                // always adds 1, so a length above res + 1 means a dependant name or description
                // was written. For example, if both are null, the length is res + 1 and a space is
                // appended instead of a comma.
                res = sb.Length;

                sb.Append(DependantTFareName);
                sb.Append(' ');
                sb.Append(DependantTFareDesc);

                addTailComma = sb.Length > res + 1;

                if (addTailComma)
                    sb.Append(',');
                else
                    sb.Append(' ');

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

            // Spaces are trimmed from both ends before commas, so a comma left exposed by that
            // first trim is also removed.
            stmp = sb.ToString()
                .Replace(StringTable.Lookup(20247), StringTable.Lookup(20238))
                .Replace(StringTable.Lookup(20243), StringTable.Lookup(20254))
                .Replace(StringTable.Lookup(20248), StringTable.Lookup(20238))
                .Replace(StringTable.Lookup(20251), StringTable.Lookup(20238))
                .Replace(StringTable.Lookup(20257), StringTable.Lookup(20238))
                .Trim(new char[] { ' ' })
                .Trim(new char[] { ',' });

            result = stmp;

            return result;
        }
        public static void ChangeDBPageSize(String filename, Int32 PageSize)
        {
            SQLiteConnection connection;
            SQLiteCommand cmd;

            connection = new SQLiteConnection($@"Data Source = {filename}", true);
            connection.Open();
            // SQLite applies a new page_size to an existing database only when VACUUM rebuilds it,
            // so both statements run in one command.
            cmd = new SQLiteCommand($@"PRAGMA page_size = {PageSize}; VACUUM;", connection);

            cmd.ExecuteNonQuery();
            connection.Close();
            cmd.Dispose();
            connection.Dispose();
            return;
        }
        /// <summary>
        /// Strips leading '0' characters. When nothing remains, it returns c as a string, so "0042"
        /// gives "42" and "000" gives "0" with the default c. Null and empty strings come back
        /// unchanged.
        /// </summary>
        public static String RemoveLeading(String s, Char c = '0')
        {
            String wrk;

            if (String.IsNullOrEmpty(s))
                return s;

            wrk = s.TrimStart(new Char[] { '0' });

            return wrk.Length == 0 ? c.ToString() : wrk;
        }
        public static String NullIfEmpty(String s)
        {
            return String.IsNullOrEmpty(s) ? null : s;
        }
        public static String EmptyIfNull(String s)
        {
            return (s is null) ? "" : s;
        }
        /// <summary>
        /// Splitting on each drop character and concatenating the pieces removes every occurrence;
        /// for example, "A-B C" with '-' and ' ' gives "ABC". With no drop characters, String.Split
        /// treats whitespace as the separator, so whitespace is removed instead.
        /// </summary>
        public static String DropChars(this String str, params Char[] drops)
        {
            return str is null ? str : String.Concat(str.Split(drops, StringSplitOptions.None));
        }
        /// <summary>
        /// The string's characters become the drop set. An empty string therefore removes
        /// whitespace, as in the char-array overload.
        /// </summary>
        public static String DropChars(this String str, String drops)
        {
            return str is null ? str : str.DropChars(drops.ToCharArray());
        }
        /// <summary>
        /// For each character, the drop set is scanned and retain becomes true on a match. Only
        /// characters where it stays false are copied into a buffer the size of the input, and o_p
        /// counts how many were copied, so new String takes exactly that many. Unlike DropChars, an
        /// empty drop set removes nothing.
        /// </summary>
        public static String DropChars2(this String str, Char[] drops)
        {
            Char[] chars_ = default;
            int o_p, l = default;
            Char char_ = default;
            Char[] loc_drops = default;
            int ioffs = default;
            Char chr = default;
            Boolean retain = default;

            if (str.IsNull())
                return str;

            o_p = 0;
            chars_ = new char[str.Length];
            l = 0;
            loc_drops = drops;

            while (l < str.Length)
            {
                char_ = str[l];
                ioffs = 0;
                retain = false;

                while (ioffs < loc_drops.Length)
                {
                    chr = loc_drops[ioffs];
                    retain = (char_ == chr) ? true : false;
                    if (retain)
                        break;
                    ioffs += 1;
                }

                if (retain is false)
                    chars_[o_p++] = char_;

                l += 1;
            }

            return new String(chars_, 0, o_p);
        }
        /// <summary>
        /// Uses the same per-character scan as DropChars2, but appends kept characters to a
        /// StringBuilder instead of a fixed buffer.
        /// </summary>
        public static String DropChars3(this String str, Char[] drops)
        {
            String rc = default;
            int l, outp = default;
            char char_ = default;
            Char[] loc_drops = default;
            int offs = default;
            Char chr = default;
            bool retain = default;

            if (str.IsNull())
                return str;

            System.Text.StringBuilder chrs = new System.Text.StringBuilder(str.Length);
            outp = 0;
            loc_drops = drops;

            while (outp < str.Length)
            {
                char_ = str[outp];
                offs = 0;
                retain = false;
                while (offs < loc_drops.Length)
                {
                    chr = loc_drops[offs];
                    retain = (char_ == chr) ? true : false;
                    if (retain == true)
                        break;
                    offs += 1;
                }

                if (retain is false)
                    chrs.Append(char_);
                outp += 1;
            }

            rc = chrs.ToString();

            return rc;
        }
        /// <summary>
        /// Returns true only when the strings differ under ordinal equality and both are non-empty.
        /// For example, ("A", "B") gives true, while ("A", "") and (null, null) give false.
        /// </summary>
        public static Boolean NotEqualAndNotEmpty(this String str1, String str2)
        {
            return String.Equals(str1, str2) ? false : String.IsNullOrEmpty(str1) ? false : String.IsNullOrEmpty(str2) ? false : true;
        }
    }
}
