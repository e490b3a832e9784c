using System.Text;

namespace SydaVan.Core.PAF.Import
{
    /// <summary>
    /// The Double Metaphone phonetic keys of a word (primary and alternate, four characters at most),
    /// the sound-alike keys the import stores beside thoroughfares, localities and aliases.
    /// </summary>
    public class DoubleMetaphone
    {
        const int MaxLength = 4;
        readonly string word;
        readonly int last;
        readonly StringBuilder primary = new StringBuilder();
        readonly StringBuilder alternate = new StringBuilder();

        public string PrimaryKey { get; }
        public string AlternateKey { get; }

        public DoubleMetaphone(string text)
        {
            // The word is upper-cased so the letter cases match, and padded with five spaces so
            // lookahead past the end compares against spaces.
            word = (text ?? string.Empty).ToUpperInvariant() + "     ";
            // last indexes the final real character, ignoring the padding; it is -1 for null or
            // empty text.
            last = (text ?? string.Empty).Length - 1;
            Build();
            PrimaryKey = Cut(primary);
            AlternateKey = Cut(alternate);
        }

        public override string ToString() => PrimaryKey;

        /// <summary>
        /// Only the first four characters are kept, so a builder holding "ABCDEF" yields "ABCD".
        /// </summary>
        static string Cut(StringBuilder sb) => sb.Length > MaxLength ? sb.ToString(0, MaxLength) : sb.ToString();

        void Add(string main) { primary.Append(main); alternate.Append(main); }
        void Add(string main, string alt) { primary.Append(main); alternate.Append(alt); }

        /// <summary>
        /// Positions outside the padded word read as '\0', so lookbehind such as i - 2 near the
        /// start needs no bounds check.
        /// </summary>
        char At(int i) => i < 0 || i >= word.Length ? '\0' : word[i];
        /// <summary>
        /// Out-of-range positions are never vowels.
        /// </summary>
        bool IsVowel(int i) => "AEIOUY".IndexOf(At(i)) >= 0 && At(i) != '\0';

        bool Is(int start, int length, params string[] options)
        {
            // A window running off either end gives false rather than throwing, so callers may
            // pass negative starts.
            if (start < 0 || start + length > word.Length) return false;
            string part = word.Substring(start, length);
            foreach (string o in options) if (o == part) return true;
            return false;
        }

        /// <summary>
        /// This is checked against the whole padded word and recomputed on every access.
        /// </summary>
        bool SlavoGermanic => word.Contains("W") || word.Contains("K") || word.Contains("CZ") || word.Contains("WITZ");

        void Build()
        {
            // Null or empty text leaves both keys empty.
            if (last < 0) return;
            int i = 0;
            // The first letter of these initial pairs is silent and is skipped.
            if (Is(0, 2, "GN", "KN", "PN", "WR", "PS")) i = 1;
            // An initial X is coded as S.
            if (At(0) == 'X') { Add("S"); i = 1; }

            // Encoding continues until both keys hold four characters, so the shorter key can keep
            // growing while the other passes MaxLength. Cut trims the excess.
            while (primary.Length < MaxLength || alternate.Length < MaxLength)
            {
                // Stopping at last keeps the padding spaces from being encoded, although lookahead
                // still reads them.
                if (i > last) break;
                char c = At(i);
                switch (c)
                {
                    // Vowels are coded only at the start of the word, always as "A".
                    case 'A': case 'E': case 'I': case 'O': case 'U': case 'Y':
                        if (i == 0) Add("A");
                        i++; break;
                    case 'B':
                        // A doubled letter moves past both positions so it is coded once: "BB"
                        // gives a single "P".
                        Add("P"); i += At(i + 1) == 'B' ? 2 : 1; break;
                    case 'Ç':
                        Add("S"); i++; break;
                    case 'C':
                        i = DoC(i); break;
                    case 'D':
                        if (Is(i, 2, "DG"))
                        {
                            if (Is(i + 2, 1, "I", "E", "Y")) { Add("J"); i += 3; }
                            else { Add("TK"); i += 2; }
                        }
                        else { Add("T"); i += Is(i, 2, "DT", "DD") ? 2 : 1; }
                        break;
                    case 'F':
                        Add("F"); i += At(i + 1) == 'F' ? 2 : 1; break;
                    case 'G':
                        i = DoG(i); break;
                    case 'H':
                        // H is coded only at the start or after a vowel, and only when a vowel
                        // follows. Skipping that vowel loses nothing, since later vowels are never
                        // coded.
                        if ((i == 0 || IsVowel(i - 1)) && IsVowel(i + 1)) { Add("H"); i += 2; }
                        else i++;
                        break;
                    case 'J':
                        if (Is(i, 4, "JOSE") || Is(0, 4, "SAN ")) { Add(i == 0 && At(i + 4) == ' ' || Is(0, 4, "SAN ") ? "H" : "J", "H"); i++; break; }
                        if (i == 0) Add("J", "A");
                        else if (IsVowel(i - 1) && !SlavoGermanic && (At(i + 1) == 'A' || At(i + 1) == 'O')) Add("J", "H");
                        else if (i == last) Add("J", "");
                        else if (!Is(i + 1, 1, "L", "T", "K", "S", "N", "M", "B", "Z") && !Is(i - 1, 1, "S", "K", "L")) Add("J");
                        i += At(i + 1) == 'J' ? 2 : 1; break;
                    case 'K':
                        Add("K"); i += At(i + 1) == 'K' ? 2 : 1; break;
                    case 'L':
                        if (At(i + 1) == 'L')
                        {
                            if ((i == last - 2 && Is(i - 1, 4, "ILLO", "ILLA", "ALLE")) ||
                                ((Is(last - 1, 2, "AS", "OS") || Is(last, 1, "A", "O")) && Is(i - 1, 4, "ALLE"))) { Add("L", ""); i += 2; break; }
                            i += 2;
                        }
                        else i++;
                        Add("L"); break;
                    case 'M':
                        Add("M");
                        i += (Is(i - 1, 3, "UMB") && (i + 1 == last || Is(i + 2, 2, "ER"))) || At(i + 1) == 'M' ? 2 : 1; break;
                    case 'N':
                        Add("N"); i += At(i + 1) == 'N' ? 2 : 1; break;
                    case 'Ñ':
                        Add("N"); i++; break;
                    case 'P':
                        if (At(i + 1) == 'H') { Add("F"); i += 2; }
                        else { Add("P"); i += Is(i + 1, 1, "P", "B") ? 2 : 1; }
                        break;
                    case 'Q':
                        Add("K"); i += At(i + 1) == 'Q' ? 2 : 1; break;
                    case 'R':
                        // A final R after "IE" adds nothing to the primary key but "R" to the
                        // alternate.
                        if (i == last && !SlavoGermanic && Is(i - 2, 2, "IE") && !Is(i - 4, 2, "ME", "MA")) Add("", "R");
                        else Add("R");
                        i += At(i + 1) == 'R' ? 2 : 1; break;
                    case 'S':
                        i = DoS(i); break;
                    case 'T':
                        if (Is(i, 4, "TION") || Is(i, 3, "TIA", "TCH")) { Add(Is(i, 3, "TCH") ? "X" : "X"); i += 3; break; }
                        if (Is(i, 2, "TH") || Is(i, 3, "TTH"))
                        {
                            if (Is(i + 2, 2, "OM", "AM") || Is(0, 4, "VAN ", "VON ") || Is(0, 3, "SCH")) Add("T");
                            else Add("0", "T");
                            i += 2; break;
                        }
                        Add("T"); i += Is(i + 1, 1, "T", "D") ? 2 : 1; break;
                    case 'V':
                        Add("F"); i += At(i + 1) == 'V' ? 2 : 1; break;
                    case 'W':
                        if (Is(i, 2, "WR")) { Add("R"); i += 2; break; }
                        if (i == 0 && (IsVowel(i + 1) || Is(i, 2, "WH")))
                            Add(IsVowel(i + 1) ? "A" : "A", IsVowel(i + 1) ? "F" : "A");
                        // In these cases W adds nothing to the primary key and "F" to the
                        // alternate.
                        if ((i == last && IsVowel(i - 1)) || Is(i - 1, 5, "EWSKI", "EWSKY", "OWSKI", "OWSKY") || Is(0, 3, "SCH")) { Add("", "F"); i++; break; }
                        if (Is(i, 4, "WICZ", "WITZ")) { Add("TS", "FX"); i += 4; break; }
                        i++; break;
                    case 'X':
                        if (!(i == last && (Is(i - 3, 3, "IAU", "EAU") || Is(i - 2, 2, "AU", "OU")))) Add("KS");
                        i += Is(i + 1, 1, "C", "X") ? 2 : 1; break;
                    case 'Z':
                        if (At(i + 1) == 'H') { Add("J"); i += 2; break; }
                        if (Is(i + 1, 2, "ZO", "ZI", "ZA") || (SlavoGermanic && i > 0 && At(i - 1) != 'T')) Add("S", "TS");
                        else Add("S");
                        i += At(i + 1) == 'Z' ? 2 : 1; break;
                    default:
                        i++; break;
                }
            }
        }

        /// <summary>
        /// Returns the next index to examine. Every branch advances by at least one, so the loop in
        /// Build always ends.
        /// </summary>
        int DoC(int i)
        {
            if (i > 1 && !IsVowel(i - 2) && Is(i - 1, 3, "ACH") && At(i + 2) != 'I' && (At(i + 2) != 'E' || Is(i - 2, 6, "BACHER", "MACHER"))) { Add("K"); return i + 2; }
            if (i == 0 && Is(i, 6, "CAESAR")) { Add("S"); return i + 2; }
            if (Is(i, 4, "CHIA")) { Add("K"); return i + 2; }
            if (Is(i, 2, "CH"))
            {
                if (i > 0 && Is(i, 4, "CHAE")) { Add("K", "X"); return i + 2; }
                if (i == 0 && (Is(i + 1, 5, "HARAC", "HARIS") || Is(i + 1, 3, "HOR", "HYM", "HIA", "HEM")) && !Is(0, 5, "CHORE")) { Add("K"); return i + 2; }
                if (Is(0, 4, "VAN ", "VON ") || Is(0, 3, "SCH") || Is(i - 2, 6, "ORCHES", "ARCHIT", "ORCHID") || Is(i + 2, 1, "T", "S") ||
                    ((Is(i - 1, 1, "A", "O", "U", "E") || i == 0) && Is(i + 2, 1, "L", "R", "N", "M", "B", "H", "F", "V", "W", " "))) Add("K");
                else if (i > 0) Add(Is(0, 2, "MC") ? "K" : "X", "K");
                else Add("X");
                return i + 2;
            }
            if (Is(i, 2, "CZ") && !Is(i - 2, 4, "WICZ")) { Add("S", "X"); return i + 2; }
            if (Is(i + 1, 3, "CIA")) { Add("X"); return i + 3; }
            if (Is(i, 2, "CC") && !(i == 1 && At(0) == 'M'))
            {
                if (Is(i + 2, 1, "I", "E", "H") && !Is(i + 2, 2, "HU"))
                {
                    if ((i == 1 && At(i - 1) == 'A') || Is(i - 1, 5, "UCCEE", "UCCES")) Add("KS"); else Add("X");
                    return i + 3;
                }
                Add("K"); return i + 2;
            }
            if (Is(i, 2, "CK", "CG", "CQ")) { Add("K"); return i + 2; }
            if (Is(i, 2, "CI", "CE", "CY")) { Add("S", Is(i, 3, "CIO", "CIE", "CIA") ? "X" : "S"); return i + 2; }
            Add("K");
            // A C before a space and then C, Q or G also consumes that following letter, so it is
            // not coded again.
            if (Is(i + 1, 2, " C", " Q", " G")) return i + 3;
            return i + (Is(i + 1, 1, "C", "K", "Q") && !Is(i + 1, 2, "CE", "CI") ? 2 : 1);
        }

        int DoG(int i)
        {
            if (At(i + 1) == 'H')
            {
                if (i > 0 && !IsVowel(i - 1)) { Add("K"); return i + 2; }
                if (i == 0) { Add(At(i + 2) == 'I' ? "J" : "K"); return i + 2; }
                // GH within a few letters after B, H or D is silent and adds nothing to either
                // key.
                if ((i > 1 && Is(i - 2, 1, "B", "H", "D")) || (i > 2 && Is(i - 3, 1, "B", "H", "D")) || (i > 3 && Is(i - 4, 1, "B", "H"))) return i + 2;
                if (i > 2 && At(i - 1) == 'U' && Is(i - 3, 1, "C", "G", "L", "R", "T")) Add("F");
                else if (i > 0 && At(i - 1) != 'I') Add("K");
                return i + 2;
            }
            if (At(i + 1) == 'N')
            {
                if (i == 1 && IsVowel(0) && !SlavoGermanic) Add("KN", "N");
                else if (!Is(i + 2, 2, "EY") && At(i + 1) != 'Y' && !SlavoGermanic) Add("N", "KN");
                else Add("KN");
                return i + 2;
            }
            if (Is(i + 1, 2, "LI") && !SlavoGermanic) { Add("KL", "L"); return i + 2; }
            if (i == 0 && (At(i + 1) == 'Y' || Is(i + 1, 2, "ES", "EP", "EB", "EL", "EY", "IB", "IL", "IN", "IE", "EI", "ER"))) { Add("K", "J"); return i + 2; }
            if ((Is(i + 1, 2, "ER") || At(i + 1) == 'Y') && !Is(0, 6, "DANGER", "RANGER", "MANGER") && !Is(i - 1, 1, "E", "I") && !Is(i - 1, 3, "RGY", "OGY")) { Add("K", "J"); return i + 2; }
            if (Is(i + 1, 1, "E", "I", "Y") || Is(i - 1, 4, "AGGI", "OGGI"))
            {
                if (Is(0, 4, "VAN ", "VON ") || Is(0, 3, "SCH") || Is(i + 1, 2, "ET")) Add("K");
                else if (Is(i + 1, 4, "IER ")) Add("J");
                else Add("J", "K");
                return i + 2;
            }
            Add("K");
            return i + (At(i + 1) == 'G' ? 2 : 1);
        }

        int DoS(int i)
        {
            // The S in "ISL" or "YSL" is silent.
            if (Is(i - 1, 3, "ISL", "YSL")) return i + 1;
            if (i == 0 && Is(i, 5, "SUGAR")) { Add("X", "S"); return i + 1; }
            if (Is(i, 2, "SH")) { Add(Is(i + 1, 4, "HEIM", "HOEK", "HOLM", "HOLZ") ? "S" : "X"); return i + 2; }
            if (Is(i, 3, "SIO", "SIA") || Is(i, 4, "SIAN")) { Add(SlavoGermanic ? "S" : "S", SlavoGermanic ? "S" : "X"); return i + 3; }
            if ((i == 0 && Is(i + 1, 1, "M", "N", "L", "W")) || Is(i + 1, 1, "Z")) { Add("S", "X"); return i + (Is(i + 1, 1, "Z") ? 2 : 1); }
            if (Is(i, 2, "SC"))
            {
                if (At(i + 2) == 'H')
                {
                    if (Is(i + 3, 2, "OO", "ER", "EN", "UY", "ED", "EM")) Add(Is(i + 3, 2, "ER", "EN") ? "X" : "SK", Is(i + 3, 2, "ER", "EN") ? "SK" : "SK");
                    else if (i == 0 && !IsVowel(3) && At(3) != 'W') Add("X", "S");
                    else Add("X");
                    return i + 3;
                }
                Add(Is(i + 2, 1, "I", "E", "Y") ? "S" : "SK");
                return i + 3;
            }
            // A final S after "AI" or "OI" is silent in the primary key and kept in the alternate.
            if (i == last && Is(i - 2, 2, "AI", "OI")) Add("", "S"); else Add("S");
            return i + (Is(i + 1, 1, "S", "Z") ? 2 : 1);
        }
    }
}
