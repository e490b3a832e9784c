/*
 * Loads named rule sets from a SQLite database into three in-memory dictionaries. The constructor
 * opens the database at the given path and reads every row of the MatchRulesTree table. It builds
 * a RuleSet from each row's Name, Type and Seed columns and files it by type: Match,
 * MatchNegative, or any other type into scores. All loading happens once, at construction.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using SydaVan.Core.Matching.MatchRules;

namespace SydaVan.Core.Matching
{
    public class MatchRulesTree
    {
        /// <summary>
        /// Returns the same string that was passed to the constructor.
        /// </summary>
        public string Path
        {
            get
            {
                return path;
            }
        }

        public MatchRulesTree(string path)
        {
            matches = new Dictionary<string, RuleSet>();
            mismatches = new Dictionary<string, RuleSet>();
            scores = new Dictionary<string, RuleSet>();
            this.path = path;
            // The path goes into a FullUri connection string, so it must be in a form SQLite
            // accepts as a URI.
            using (SQLiteConnection sConn = new SQLiteConnection($@"FullUri={path}"))
            {
                sConn.Open();
                using (SQLiteCommand sCmd = new SQLiteCommand("SELECT * FROM [MatchRulesTree]", sConn))
                {
                    SQLiteDataReader reader = sCmd.ExecuteReader();
                    while (reader.Read())
                    {
                        string name = reader.XSafeGetString("Name");
                        // The integer is cast without a check, so a value with no named
                        // RuleSetType member is not rejected.
                        RuleSetType type = (RuleSetType)reader.XSafeGetInt32("Type");
                        string seed = reader.XSafeGetString("Seed");
                        RuleSet rs = new RuleSet(type, name, seed);
                        bool mpmr = type == RuleSetType.Match;
                        if (mpmr)
                        {
                            matches.xAdd(name, rs);
                        }
                        else
                        {
                            bool mpmn = type == RuleSetType.MatchNegative;
                            if (mpmn)
                            {
                                mismatches.xAdd(name, rs);
                            }
                            else
                            {
                                // Types other than Match and MatchNegative land here.
                                scores.xAdd(name, rs);
                            }
                        }
                    }
                }
                sConn.Close();
            }
        }


        private Dictionary<string, RuleSet> scores;
        private Dictionary<string, RuleSet> matches;
        private Dictionary<string, RuleSet> mismatches;
        private string path;
    }
}
