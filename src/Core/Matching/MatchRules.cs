/*
 * Loads named rule sets from a SQLite database at a given path and tests byte patterns against
 * them. The constructor reads every row once, parses its rule text into a RuleSet of Rule objects,
 * and files it by type into one of three name-keyed dictionaries; after that the object only reads
 * them. Callers fetch a set with GetRuleSet or PassRule, then PassMatchRule walks the set's rules
 * in order and returns the first Rule whose per-position byte limits the pattern meets, or null.
 * Rule text becomes bytes through Encoding.Default, so the comparisons are on encoded character
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using SqlDataReader = System.Data.SQLite.SQLiteDataReader;
using SqlConnection = System.Data.SQLite.SQLiteConnection;
using SqlCommand = System.Data.SQLite.SQLiteCommand;

namespace SydaVan.Core.Matching
{
    public partial class MatchRules
    {
        /// <summary>
        /// Rule sets keyed by name, one dictionary per RuleSetType; the constructor is the only
        /// code that fills them.
        /// </summary>
        private Dictionary<string, RuleSet> mismatchRuleSets;
        private Dictionary<string, RuleSet> matchRuleSets;
        private Dictionary<string, RuleSet> matchNegativeRuleSets;
        private string path;

        public string Path
        {
            get { return this.path; }
        }

        public MatchRules(string path)
        {
            this.path = path;
            this.mismatchRuleSets = new Dictionary<string, RuleSet>();
            this.matchNegativeRuleSets = new Dictionary<string, RuleSet>();
            this.matchRuleSets = new Dictionary<string, RuleSet>();

            // The connection string and query come from StringTable, with the path formatted into
            // the connection string; the using block disposes the connection even if reading
            // throws.
            using (SqlConnection connection = new SqlConnection(string.Format(StringTable.Lookup(19503), path)))
            {
                connection.Open();
                using (SqlCommand command = new SqlCommand(StringTable.Lookup(19518), connection))
                {
                    SqlDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // The type column's first character is cast straight to the enum, whose
                        // values are character codes, so 'M' gives Match and 'N' gives
                        // MatchNegative; the cast does not check the value, and any other
                        // character lands in the mismatch dictionary below.
                        RuleSetType type = (RuleSetType)Convert.ToString(reader[StringTable.Lookup(19958)])[0];
                        string name = Convert.ToString(reader[StringTable.Lookup(19929)]);
                        string ruleString = Convert.ToString(reader[StringTable.Lookup(19960)]);
                        RuleSet ruleSet = new RuleSet(type, name, ruleString);

                        // Dictionary.Add throws ArgumentException on a second row with the same
                        // name and type, which aborts the whole load.
                        if (type == RuleSetType.Match)
                        {
                            this.matchRuleSets.Add(name, ruleSet);
                        }
                        else if (type == RuleSetType.MatchNegative)
                        {
                            this.matchNegativeRuleSets.Add(name, ruleSet);
                        }
                        else
                        {
                            this.mismatchRuleSets.Add(name, ruleSet);
                        }
                    }
                }

                connection.Close();
            }
        }

        /// <summary>
        /// Hands the looked-up set back through ActiveRuleSet so later calls can use the second
        /// overload and skip the dictionary lookup.
        /// </summary>
        public Rule PassRule(RuleLine pattern, string ruleName, RuleSetType match, out RuleSet ActiveRuleSet)
        {
            ActiveRuleSet = this.GetRuleSet(ruleName, match);
            return ActiveRuleSet.PassMatchRule(pattern);
        }

        public Rule PassRule(RuleLine pattern, RuleSet ActiveRuleSet)
        {
            return ActiveRuleSet.PassMatchRule(pattern);
        }

        /// <summary>
        /// Match reads the match dictionary, Mismatch the mismatch one, and every other value,
        /// MatchNegative included, the negative one. A missing name raises KeyNotFoundException,
        /// which is rewrapped with the name in the message and the original as inner exception.
        /// </summary>
        public RuleSet GetRuleSet(string ruleName, RuleSetType match)
        {
            try
            {
                if (match == RuleSetType.Match)
                {
                    return this.matchRuleSets[ruleName];
                }

                if (match != RuleSetType.Mismatch)
                {
                    return this.matchNegativeRuleSets[ruleName];
                }

                return this.mismatchRuleSets[ruleName];
            }
            catch (Exception ex)
            {
                throw new Exception(StringTable.Lookup(19473) + ruleName + StringTable.Lookup(19492), ex);
            }
        }

        public override string ToString()
        {
            return this.path;
        }

        /// <summary>
        /// Values are the character codes used in the database's type column.
        /// </summary>
        public enum RuleSetType
        {
            Match = (int)'M',

            Mismatch = (int)'X',

            MatchNegative = (int)'N'
        }

        /// <summary>
        /// A value type, so copies share the same Rules list and Rule objects.
        /// </summary>
        public struct RuleSet
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private RuleSetType type;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string name;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string ruleString;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string header;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private List<Rule> rules;

            public RuleSetType Type
            {
                get { return this.type; }
                set { this.type = value; }
            }

            public string Name
            {
                get { return this.name; }
                set { this.name = value; }
            }

            public string RuleString
            {
                get { return this.ruleString; }
                set { this.ruleString = value; }
            }

            public string Header
            {
                get { return this.header; }
                set { this.header = value; }
            }

            public List<Rule> Rules
            {
                get { return this.rules; }
                set { this.rules = value; }
            }

            public RuleSet(RuleSetType type, string name, string ruleString)
            {
                this = new RuleSet();
                this.Type = type;
                this.Name = name;
                this.RuleString = ruleString;

                // The text is split on separator characters from StringTable with empty pieces
                // dropped; the first piece is the header and each later piece becomes one Rule, in
                // order. For pieces H, A, B the header is H and Rules holds A then B; a single
                // piece throws, naming the set.
                if (!string.IsNullOrEmpty(ruleString))
                {
                    string[] buffer = ruleString.Split(StringTable.Lookup(19588).ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    if (buffer.Length < 2)
                    {
                        throw new ArgumentException(string.Format(StringTable.Lookup(19591), name));
                    }

                    this.Header = buffer[0];
                    this.Rules = new List<Rule>(buffer.Length - 1);
                    for (int j = 1; j < buffer.Length; j++)
                    {
                        this.Rules.Add(new Rule(buffer[j]));
                    }
                }
                else
                {
                    // Combine passes null text here and then sets Rules itself.
                    this.Header = null;
                    this.Rules = null;
                }
            }

            public static RuleSet Combine(string Name, RuleSet rs1, RuleSet rs2)
            {
                // Both sets must share a type and have non-null Rules; the result holds rs1's
                // rules then rs2's in a new list, with Header and RuleString null.
                if (rs1.Type != rs2.Type)
                {
                    throw new ArgumentException(StringTable.Lookup(19613));
                }

                RuleSet set = new RuleSet(rs1.Type, Name, null);
                set.Rules = new List<Rule>(rs1.Rules);
                set.Rules.AddRange(rs2.Rules);
                return set;
            }

            public Rule PassMatchRule(RuleLine pattern)
            {
                // For Match every checked pattern byte must be at or below the rule's limit, for
                // MatchNegative at or above it; the first rule that passes wins, so rule order
                // decides the result.
                if (this.Type == RuleSetType.Match || this.Type == RuleSetType.MatchNegative)
                {
                    bool mainRule = this.Type == RuleSetType.Match;
                    foreach (Rule rule in this.Rules)
                    {
                        if (rule.PassMatchPattern(pattern, mainRule))
                        {
                            return rule;
                        }
                    }
                }
                else if (this.Type == RuleSetType.Mismatch)
                {
                    // A Solo rule passes by the positive test, and any other rule passes when
                    // PassMissMatchPattern finds no position over its limit, which is the same
                    // condition; the first passing rule is returned.
                    foreach (Rule rule in this.Rules)
                    {
                        if (rule.Type == RuleType.Solo)
                        {
                            if (rule.PassMatchPattern(pattern, true))
                            {
                                return rule;
                            }
                        }
                        else if (!rule.PassMissMatchPattern(pattern, this.Type))
                        {
                            return rule;
                        }
                    }
                }

                // Null means no rule passed, or the type is none of the three.
                return null;
            }

            public override string ToString()
            {
                // Joins the name, a StringTable separator and the raw rule text.
                return this.Name + StringTable.Lookup(19538) + this.RuleString;
            }
        }

        public partial class Rule
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private RuleType type;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private RuleLine ruleLine;
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private string explanation;

            public MatchRules.RuleType Type
            {
                get { return this.type; }
                set { this.type = value; }
            }

            /// <summary>
            /// A rule as the rule text gives it: a leading '*' or 's' names its type, the rest is
            /// the pattern.
            /// </summary>
            public Rule(string rule)
            {
                // Text without a leading type character keeps all its characters and defaults to
                // Normal. So "s123" is Solo with pattern "123", and "123" is Normal with pattern
                // "123".
                bool typed = rule.Length > 0 && (rule[0] == (char)RuleType.Normal || rule[0] == (char)RuleType.Solo);
                this.type = typed ? (RuleType)rule[0] : RuleType.Normal;
                this.ruleLine = new RuleLine(typed ? rule.Substring(1) : rule);
            }

            public MatchRules.RuleLine RuleLine
            {
                get { return this.ruleLine; }
                set { this.ruleLine = value; }
            }

            public string Explanation
            {
                get { return this.explanation; }
                set { this.explanation = value; }
            }

            /// <summary>
            /// Byte at the given position of the rule's pattern.
            /// </summary>
            public byte this[int index]
            {
                get
                {
                    RuleLine line = this.RuleLine;
                    return line.TheRule[index];
                }
            }

            public bool PassMatchPattern(RuleLine pattern, bool positive = true)
            {
                byte[] values = pattern.TheRule;
                // The loop runs over the pattern's length and indexes the rule at the same
                // positions, so the rule line must be at least that long or an
                // IndexOutOfRangeException follows. A rule byte of 255 skips its position.
                // Example: rule bytes 50, 255, 52 and pattern 49, 99, 52 pass the positive test
                // (49≤50, skip, 52≤52) but fail the negative one at 49<50.
                for (int i = 0; i < values.Length; i++)
                {
                    byte value = values[i];
                    byte limit = this.RuleLine[i];
                    if (limit != 255)
                    {
                        if (positive && value > limit)
                        {
                            return false;
                        }

                        if (!positive && value < limit)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            public bool PassMissMatchPattern(RuleLine pattern, RuleSetType t)
            {
                byte[] values = pattern.TheRule;
                for (int i = 0; i < values.Length; i++)
                {
                    byte value = values[i];
                    byte limit = this.RuleLine[i];
                    // Returns true at the first checked position where the pattern exceeds the
                    // rule's limit, with 255 again skipping; false means every checked byte is
                    // within limits.
                    if (limit != 255 && value > limit)
                    {
                        return true;
                    }
                }

                return false;
            }

            public override string ToString()
            {
                RuleLine line = this.RuleLine;
                return line.ToString();
            }
        }

        public enum RuleType
        {
            Normal = (int)'*',

            Solo = (int)'s'
        }

        /// <summary>
        /// Holds the raw bytes of a rule or pattern; copies share the array.
        /// </summary>
        public struct RuleLine
        {
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            private byte[] theRule;

            public byte[] TheRule
            {
                get { return this.theRule; }
                set { this.theRule = value; }
            }

            public RuleLine(byte[] pattern)
            {
                this.theRule = pattern;
            }

            public RuleLine(string pattern)
            {
                // Encoding.Default gives one byte per character for ASCII text, so the digit '5'
                // becomes 53 and byte order follows character order.
                this.theRule = Encoding.Default.GetBytes(pattern);
            }

            public byte this[int index]
            {
                get { return this.TheRule[index]; }
            }

            public override string ToString()
            {
                // Decodes with the same encoding, so text built by the string constructor reads
                // back as it went in.
                return Encoding.Default.GetString(this.TheRule);
            }

            public static implicit operator string(RuleLine r)
            {
                return r.ToString();
            }
        }
    }
}
