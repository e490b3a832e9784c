/*
 * Reads each row of an SQLite file's data table once, at construction, and files a rule set built
 * from its type, state code and input under its state code in one of three dictionaries chosen by
 * type.
 */
using System.Collections.Generic;
using System.Data.SQLite;

namespace SydaVan.Core.Matching
{
    public class MatchRulesTree
    {
        private Dictionary<string, MatchRules.RuleSet> mMatchRuleSets;
        private Dictionary<string, MatchRules.RuleSet> mElementRuleSets;
        private Dictionary<string, MatchRules.RuleSet> mRelatedRuleSets;
        private string mPath;

        public string Path => mPath;

        public MatchRulesTree(string path)
        {
            mElementRuleSets = new Dictionary<string, MatchRules.RuleSet>();
            mMatchRuleSets = new Dictionary<string, MatchRules.RuleSet>();
            mRelatedRuleSets = new Dictionary<string, MatchRules.RuleSet>();

            mPath = path;

            // The connection string is a looked-up format filled with the path.
            using (SQLiteConnection conn = new SQLiteConnection(string.Format(StringTable.Lookup(19544), path)))
            {
                conn.Open();

                using (SQLiteCommand cmd = new SQLiteCommand("SELECT * FROM data", conn))
                {
                    SQLiteDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        // The first character of the type column is cast to the enum; an empty
                        // value throws.
                        MatchRules.RuleSetType type = ((MatchRules.RuleSetType)reader["type"].ToString()[0]);

                        string stateCode = reader["state_code"].ToString();
                        string input = reader["input"].ToString();

                        MatchRules.RuleSet ruleset = new MatchRules.RuleSet(type, stateCode, input);

                        // Add throws on a repeated state code within the same dictionary, which
                        // aborts the load.
                        if (type == MatchRules.RuleSetType.Match)
                            mMatchRuleSets.Add(stateCode, ruleset);
                        else
                        {
                            // MatchNegative rows go to the related sets; every other non-Match
                            // type goes to the element sets.
                            if (type == MatchRules.RuleSetType.MatchNegative)
                                mRelatedRuleSets.Add(stateCode, ruleset);
                            else mElementRuleSets.Add(stateCode, ruleset);
                        }
                    }
                }

                conn.Close();
            }
        }
    }
}
