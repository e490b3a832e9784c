/*
 * Tests a Word against dictionaries for parts of a UK address, and also classifies a postcode
 * string. Most matchers pass SelfHolder437.wwq(thisWord), the word and one dictionary object to a
 * shared matching helper, and return that helper's int count. The variants differ in which helper
 * they call, whether a whole-line flag is set, or which pre-process delegate rewrites the text
 * before lookup. Zip and GetPostcodeFormatState chain these lookups in a fixed order, and treat a
 * count above zero as a hit. FilterPcode, FilterLongPcode and FilterShortPcode are such delegates:
 * each maps characters to pattern strings using character-class lookups.
 */
using SydaVan.Core.Burst.Base;
using SydaVan.Core.Burst.Resources;
using System;

namespace SydaVan.Core.Burst.Address.UK_Culture.UK
{
    public static class Match
    {
        /// <summary>
        /// The word is passed by ref, so any change SelfHolder534.xed makes to it reaches the
        /// caller's variable.
        /// </summary>
        public static void AddPattern(ref Word thisWord, DictionaryType type) => SelfHolder534.xed(ref thisWord, type);

        /// <summary>
        /// Overwrites PatternTypeCode directly, with no check on the char supplied.
        /// </summary>
        public static void SetPattern(ref Word thisWord, char pattern) => thisWord.PatternTypeCode = pattern;

        /// <summary>
        /// Area and AreaWholeLine share the SharedInstanceHolder066.xmb dictionary and the
        /// punctuation set. The whole-line form goes through xmf with its flag set to true instead
        /// of xmd.
        /// </summary>
        public static int Area(Word thisWord) => SharedInstanceHolder067.xmd(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder066.xmb(), SydaVan.Core.Burst.Address.Resources.PunctuationsSet);

        public static int AreaWholeLine(Word thisWord) => SharedInstanceHolder068.xmf(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder066.xmb(), true, SydaVan.Core.Burst.Address.Resources.PunctuationsSet);

        /// <summary>
        /// BFPOWholeLine and BFPO differ only in the first bool passed to xmj. Both run the text
        /// through FilterShortPcode before lookup.
        /// </summary>
        public static int BFPOWholeLine(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder069.xmh(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterShortPcode), true, false);

        public static int BFPO(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder069.xmh(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterShortPcode), false, false);

        /// <summary>
        /// Block and the other single-dictionary matchers that use SelfHolder513.xcn take no
        /// pre-process delegate, whole-line flag or punctuation set. Only the dictionary object
        /// differs between them.
        /// </summary>
        public static int Block(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder049.xkt());

        public static int Building(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder052.xkz());

        public static int CareOf(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder071.xml());

        /// <summary>
        /// Company and CompanyKnown use the same xmj call with Functions.DoNothing as the
        /// pre-process, and differ only in the dictionary.
        /// </summary>
        public static int Company(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder059.xln(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(Functions.DoNothing), false, false);

        public static int CompanyKnown(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder060.xlp(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(Functions.DoNothing), false, false);

        public static int Compass(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder072.xmn());

        public static int Country(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SelfHolder391.wtc());

        /// <summary>
        /// Same dictionary as Country, but matched through xmp with the whole-line flag set.
        /// TokenClashWholeLine and TownWholeLine follow the same pairing.
        /// </summary>
        public static int CountryWholeLine(Word thisWord) => SharedInstanceHolder073.xmp(SelfHolder437.wwq(thisWord), thisWord, SelfHolder391.wtc(), true);

        /// <summary>
        /// County, like Area and TFareRight, goes through xmd with the punctuation set rather than
        /// through xcn.
        /// </summary>
        public static int County(Word thisWord) => SharedInstanceHolder067.xmd(SelfHolder437.wwq(thisWord), thisWord, SelfHolder522.xdf(), SydaVan.Core.Burst.Address.Resources.PunctuationsSet);

        public static int CountyWholeLine(Word thisWord) => SharedInstanceHolder068.xmf(SelfHolder437.wwq(thisWord), thisWord, SelfHolder522.xdf(), true, SydaVan.Core.Burst.Address.Resources.PunctuationsSet);

        public static int Department(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder061.xlr());

        public static int Directional(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder074.xmr());

        public static int Estate(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder075.xmt());

        public static int Flat(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder050.xkv());

        public static int Room(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder076.xmv());

        public static int Floor(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder077.xmx());

        public static int HouseNumber(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder058.xll());

        public static int Industrial(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder078.xmz());

        public static int And(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder079.xnb());

        public static int Institution(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder080.xnd());

        public static int JobTitle(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder081.xnf());

        public static int Lettings(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder082.xnh());

        /// <summary>
        /// Numerics and NumericsAddressEnd both rewrite text with Functions.FilterNumericPatterns
        /// and differ only in the dictionary.
        /// </summary>
        public static int Numerics(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SelfHolder328.wog(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(Functions.FilterNumericPatterns), false, false);

        public static int NumericsAddressEnd(Word thisWord) => SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder083.xnj(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(Functions.FilterNumericPatterns), false, false);

        public static int POBox(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder084.xnl());

        public static int Province(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SelfHolder523.xdh());

        public static int TFareKnown(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder053.xlb());

        public static int TFareLeft(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder054.xld());

        public static int TFareRight(Word thisWord) => SharedInstanceHolder067.xmd(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder055.xlf(), SydaVan.Core.Burst.Address.Resources.PunctuationsSet);

        public static int TokenClash(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder085.xnn());

        public static int TokenClashWholeLine(Word thisWord) => SharedInstanceHolder073.xmp(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder085.xnn(), true);

        public static int Town(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder056.xlh());

        public static int TownWholeLine(Word thisWord) => SharedInstanceHolder073.xmp(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder056.xlh(), true);

        public static int TraceElement(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder086.xnp());

        public static int OrgAlias(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder087.xnr());

        public static int BuildingAlias(Word thisWord) => SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder088.xnt());

        /// <summary>
        /// These two overloads call SelfHolder521.xdd rather than the three-parameter Zip. They
        /// differ only in the whole-line flag, and both pass false as the last argument.
        /// </summary>
        public static bool Zip(Word thisWord) => SelfHolder521.xdd(thisWord, false, false);

        public static bool ZipWholeLine(Word thisWord) => SelfHolder521.xdd(thisWord, true, false);

        /// <summary>
        /// Works in two phases. It first probes in order: the postcode dictionary on FilterPcode
        /// text (state 1), the same dictionary on raw text as a whole line (state 2), then the
        /// SharedInstanceHolder089.xnv dictionary the same two ways (states 3 and 4). It stops at
        /// the first hit. A hit is rejected if the word also matches the xnx dictionary. Otherwise
        /// the winning lookup is run again through xmj or xmp, and only that second call uses
        /// wholeLineOnly.
        /// </summary>
        public static bool Zip(Word thisWord, bool wholeLineOnly, bool noTokens = false)
        {
            bool isZip = false;
            // dbItem is passed by ref to every probe, and this method never reads it afterwards.
            DictionaryDBItem dbItem = default(DictionaryDBItem);
            int zipResultState = 0;
            // Probe for state 1: filtered text, with vmo's final flag false.
            bool hasPCode = InstanceHolder556.vmo(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder057.xlj(), ref dbItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), false) > 0;
            if (hasPCode)
            {
                zipResultState = 1;
            }
            else
            {
                // Probe for state 2: text left unchanged by NoPreProcess, with vmo's final flag
                // true.
                bool flag2 = InstanceHolder556.vmo(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder057.xlj(), ref dbItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(NoPreProcess), true) > 0;
                if (flag2)
                {
                    zipResultState = 2;
                }
                else
                {
                    // When noTokens is true the && short-circuits before vmo runs, so states 3 and
                    // 4 can never be reached.
                    bool flag3 = !noTokens && InstanceHolder556.vmo(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder089.xnv(), ref dbItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), false) > 0;
                    if (flag3)
                    {
                        zipResultState = 3;
                    }
                    else
                    {
                        bool flag4 = !noTokens && InstanceHolder556.vmo(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder089.xnv(), ref dbItem, null, new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(NoPreProcess), true) > 0;
                        if (flag4)
                        {
                            zipResultState = 4;
                        }
                    }
                }
            }
            // The exclusion check runs only after some probe succeeded. A word that matches no
            // probe skips it and falls through the switch with isZip still false.
            bool flag5 = zipResultState > 0;
            if (flag5)
            {
                // A count above zero from the xnx dictionary vetoes the whole match: the method
                // returns false before any second call is made.
                bool flag6 = SelfHolder513.xcn(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder090.xnx()) > 0;
                if (flag6)
                {
                    return false;
                }
            }
            // isZip is set by the probe alone; the count returned by the repeat call is not
            // checked. Example: noTokens true and the text matches only the xnv dictionary, so the
            // state stays 0, no case runs, and the result is false.
            switch (zipResultState)
            {
                case 1:
                    SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder057.xlj(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), wholeLineOnly, false);
                    isZip = true;
                    break;
                case 2:
                    SharedInstanceHolder073.xmp(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder057.xlj(), wholeLineOnly);
                    isZip = true;
                    break;
                case 3:
                    SharedInstanceHolder070.xmj(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder089.xnv(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), wholeLineOnly, false);
                    isZip = true;
                    break;
                case 4:
                    SharedInstanceHolder073.xmp(SelfHolder437.wwq(thisWord), thisWord, SharedInstanceHolder089.xnv(), wholeLineOnly);
                    isZip = true;
                    break;
            }
            return isZip;
        }

        /// <summary>
        /// Returns Full when the postcode dictionary matches, either filtered or raw. Failing that,
        /// it returns Outcode when the xnv dictionary matches the same two ways, and None
        /// otherwise. Unlike Zip, there is no xnx veto and no noTokens switch, and every lookup
        /// passes false for the whole-line argument.
        /// </summary>
        public static PostCodeStatus GetPostcodeFormatState(string pc)
        {
            bool flag = false;
            Word word = default(Word);
            // Whitespace-only input such as "   " trims to length 0 and returns None without
            // building a sentence.
            bool flag2 = pc == null || pc.Trim().Length == 0;
            PostCodeStatus result;
            if (flag2)
            {
                result = PostCodeStatus.None;
            }
            else
            {
                // Builds a sentence from the raw string and three resource objects, then takes the
                // Word that SelfHolder103.vwy returns from it. Every later lookup works on that
                // Word.
                var sentence = SelfHolder225.wgi(pc, SelfHolder413.wuu(), SelfHolder414.wuw(), SelfHolder415.wuy());
                // The cast goes through object, so it compiles whatever static type vwy returns,
                // and is checked only at run time.
                word = (Word)(object)SelfHolder103.vwy(sentence);
                flag = SharedInstanceHolder070.xmj(SelfHolder437.wwq(word), word, SharedInstanceHolder057.xlj(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), false, false) > 0;
                bool flag5 = !flag;
                if (flag5)
                {
                    // The raw-text fallback uses xmp directly; Zip's second probe uses vmo with
                    // its flag set to true.
                    bool flag6 = SharedInstanceHolder073.xmp(SelfHolder437.wwq(word), word, SharedInstanceHolder057.xlj(), false) > 0;
                    if (flag6)
                    {
                        flag = true;
                    }
                }
                bool flag7 = flag;
                if (flag7)
                {
                    result = PostCodeStatus.Full;
                }
                else
                {
                    // Reached only when both postcode-dictionary lookups failed, so a string
                    // matching both dictionaries is reported as Full.
                    bool flag8 = SharedInstanceHolder070.xmj(SelfHolder437.wwq(word), word, SharedInstanceHolder089.xnv(), new SydaVan.Core.Burst.Base.Sentence.GetMatchPreProcess(FilterPcode), false, false) > 0;
                    if (flag8)
                    {
                        flag = true;
                    }
                    else
                    {
                        bool flag9 = SharedInstanceHolder073.xmp(SelfHolder437.wwq(word), word, SharedInstanceHolder089.xnv(), false) > 0;
                        if (flag9)
                        {
                            flag = true;
                        }
                    }
                    bool flag10 = flag;
                    if (flag10)
                    {
                        result = PostCodeStatus.Outcode;
                    }
                    else
                    {
                        result = PostCodeStatus.None;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Maps each character to a pattern string, or returns the fixed string with id 54960 when
        /// the input is too long or any character is rejected. Character i is first tested against
        /// entry num + num2 of the xnz() class table. From position 3 on, except at position 6, it
        /// is also tested against the next entry. Any other character must belong to the xob()
        /// class.
        /// </summary>
        public static string FilterPcode(string inStr, int length)
        {
            // Inputs over 7 characters never reach the loop. With at most 7 characters, the
            // highest index read from xnz() is 6, so that table needs at least seven entries.
            bool flag = inStr.Length > 7;
            string result;
            if (flag)
            {
                result = PayloadLoader.GetString(54960);
            }
            else
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(inStr.Length);
                int num = 0;
                int num2 = 0;
                for (int i = 0; i < inStr.Length; i++)
                {
                    char c = inStr[i];
                    bool flag2 = InstanceHolder536.vla(SharedInstanceHolder091.xnz()[num + num2], c);
                    if (flag2)
                    {
                        stringBuilder.Append(PayloadLoader.GetString(54962));
                    }
                    else
                    {
                        // Position 6 is excluded so the look-ahead at num + num2 + 1 never reads
                        // entry 7.
                        bool flag3 = num > 2 && num != 6 && InstanceHolder536.vla(SharedInstanceHolder091.xnz()[num + num2 + 1], c);
                        if (flag3)
                        {
                            stringBuilder.Append(PayloadLoader.GetString(54962));
                        }
                        else
                        {
                            bool flag4 = InstanceHolder536.vla(SharedInstanceHolder092.xob(), c);
                            if (!flag4)
                            {
                                return PayloadLoader.GetString(54960);
                            }
                            stringBuilder.Append(PayloadLoader.GetString(54964));
                            // Trace for a 3-character input whose first character falls to the
                            // xob() branch: num2 becomes 4. Characters 1 and 2 are then tested
                            // against entries 5 and 6, with no look-ahead, because num stays below
                            // 3.
                            bool flag5 = (num == 0) && inStr.Length == 3;
                            if (flag5)
                            {
                                num2 = 4;
                            }
                        }
                    }
                    // num counts positions and advances for every accepted character, whichever
                    // branch matched it.
                    num++;
                }
                result = stringBuilder.ToString();
            }
            return result;
        }

        /// <summary>
        /// Pass-through delegate used where a lookup must see the text unchanged, as in Zip's
        /// state-2 and state-4 probes.
        /// </summary>
        internal static string NoPreProcess(string inStr, int length)
        {
            return inStr;
        }

        /// <summary>
        /// Accepts up to 10 characters. num2 is never changed, so every position is tested against
        /// entry 0 of xnz(). Any other character must be in xob(), or the whole input is replaced
        /// by the string with id 54966.
        /// </summary>
        internal static string FilterLongPcode(string inStr, int length)
        {
            bool flag = inStr.Length > 10;
            string result;
            if (flag)
            {
                result = PayloadLoader.GetString(54966);
            }
            else
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(inStr.Length);
                int num2 = 0;
                for (int i = 0; i < inStr.Length; i++)
                {
                    char c = inStr[i];
                    bool flag2 = InstanceHolder536.vla(SharedInstanceHolder091.xnz()[num2], c);
                    if (flag2)
                    {
                        stringBuilder.Append(PayloadLoader.GetString(54920));
                    }
                    else
                    {
                        bool flag3 = InstanceHolder536.vla(SharedInstanceHolder092.xob(), c);
                        if (!flag3)
                        {
                            return PayloadLoader.GetString(54966);
                        }
                        stringBuilder.Append(PayloadLoader.GetString(54922));
                    }
                }
                result = stringBuilder.ToString();
            }
            return result;
        }

        /// <summary>
        /// Inputs of more than 4 characters are returned unchanged. Shorter ones have each
        /// character in the xod() class replaced by the string with id 54924, and all other
        /// characters copied as they are. An empty input yields an empty string.
        /// </summary>
        internal static string FilterShortPcode(string inStr, int length)
        {
            bool flag = inStr.Length > 4;
            string result;
            if (!flag)
            {
                System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(inStr.Length);
                for (int i = 0; i < inStr.Length; i++)
                {
                    char c = inStr[i];
                    bool flag2 = InstanceHolder536.vla(SharedInstanceHolder093.xod(), c);
                    if (flag2)
                    {
                        stringBuilder.Append(PayloadLoader.GetString(54924));
                    }
                    else
                    {
                        stringBuilder.Append(c);
                    }
                }
                result = stringBuilder.ToString();
            }
            else
            {
                result = inStr;
            }
            return result;
        }

        /// <summary>
        /// The members have explicit numeric values. Any code that stores or compares the raw
        /// numbers depends on those exact values, not on declaration order.
        /// </summary>
        public enum PostCodeStatus
        {
            Full = 80,
            Outcode = 79,
            None = 88
        }
    }
}
