using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Threading;

namespace SydaVan.Core.Matching
{
    /// <summary>
    /// Holds the rule collection plus the state of the last comparison: its pattern, the active
    /// rule set and the rule that passed. Each call overwrites that state.
    /// </summary>
    public class Match
    {
        #region Private Properties

        private string firstAddress;
        private string secondAddress;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MatchRules.RuleLine pattern;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MatchRules.RuleSet ruleSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MatchRules matchRules;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MatchRules.RuleSet activeRuleSet;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private MatchRules.Rule passedRule;

        private ThreadPoolWait threadPoolWait = null;
        /// <summary>
        /// Null means no columns are ignored; the list is created lazily by AddIgnoredColumn.
        /// </summary>
        internal List<MatchElements> ignoredColumns = null;

        #endregion Private Properties

        #region Public Properties

        public MatchRules.RuleLine Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }

        public MatchRules.RuleSet RuleSet
        {
            get { return ruleSet; }
            set { ruleSet = value; }
        }

        public MatchRules MatchRules
        {
            get { return matchRules; }
            set { matchRules = value; }
        }

        public MatchRules.RuleSet ActiveRuleSet
        {
            get { return activeRuleSet; }
            set { activeRuleSet = value; }
        }

        public MatchRules.Rule PassedRule
        {
            get { return passedRule; }
            set { passedRule = value; }
        }

        #endregion Public Properties

        #region Constructor

        public Match(MatchRules matchRules)
        {
            this.MatchRules = matchRules;
            // One wait helper is shared by every call on this instance, so a single Match should
            // not run two string comparisons at once.
            threadPoolWait = new ThreadPoolWait(200);
        }

        #endregion Constructor

        #region Mismatched Address Methods

        /// <summary>
        /// Checks two addresses held as strings to see if they are a Mismatch.
        /// </summary>
        /// <param name="ad1">Address 1 to check as a string.</param>
        /// <param name="ad2">Address 2 to check as a string.</param>
        /// <param name="ruleName">Rule to run.</param>
        /// <param name="style">Style to decompose the address.</param>
        /// <returns>True if they are a mismatch, False if they are a match.</returns>
        public bool MisMatchedAddress(string ad1, string ad2, string ruleName = "MisMatch - Standard", Countrys country = Countrys.UK, Styling style = null)
        {
            // if no style is given then use the default one
            if (style == null)
            {
                style = Resources.DefaultStyle;
            }

            // now parse the two addresses in threaded jobs and pass them to the burst mismatch method
            this.firstAddress = ad1;
            this.secondAddress = ad2;
            // Each job owns its own result field, so the two parses running in parallel never
            // write to shared state.
            MatchJob job1 = new MatchJob(ad1, country, style);
            MatchJob job2 = new MatchJob(ad2, country, style);
            threadPoolWait.QueueUserWorkItem(new WaitCallback(job1.ParseAddress), null);
            threadPoolWait.QueueUserWorkItem(new WaitCallback(job2.ParseAddress), null);

            // Both parse jobs must finish before their ParsedAddress fields are read; without this
            // wait the comparison could see a null Burst.
            threadPoolWait.WaitOne();
            // return the result
            return MisMatchedAddress(job1.ParsedAddress, job2.ParsedAddress, ruleName);
        }

        /// <summary>
        /// Checks two MatchableAddresses to see if one is the same as the other
        /// </summary>
        /// <param name="ad1">address to check</param>
        /// <param name="ad2">Other address</param>
        /// <returns>True if they are a mismatch, False if they are a match.</returns>
        public bool MisMatchedAddress(MatchableAddress ad1, MatchableAddress ad2, string ruleName = "MisMatch - Standard")
        {
            AddressMatcher matcher = new AddressMatcher(this, ad1, ad2);
            // The pair is reduced to a byte pattern, one entry per compared element, which is what
            // the rule lines are matched against.
            byte[] p = matcher.BuildResultBytes();
            Pattern = new MatchRules.RuleLine(p);
            MatchRules.RuleSet ruleSet = default(MatchRules.RuleSet);
            // The rule set that supplied the passing rule comes back through the ref argument,
            // which is why it is stored as the active set after the call.
            MatchRules.Rule ruleSetRule = MatchRules.PassRule(Pattern, ruleName, MatchRules.RuleSetType.Mismatch, out ruleSet);
            ActiveRuleSet = ruleSet;
            PassedRule = ruleSetRule;

            // A passing mismatch rule means the addresses clearly differ, so a found rule returns
            // true (a mismatch) and a null rule returns false.
            return ruleSetRule != null;
        }

        /// <summary>
        /// Checks two burst addresses to ensure they are the same.
        /// </summary>
        /// <param name="ad1">address to check</param>
        /// <param name="ad2">Other address</param>
        /// <returns>True if they are a mismatch, False if they are a match.</returns>
        public bool MisMatchedAddress(Burst.Address.Burst ad1, Burst.Address.Burst ad2, string ruleName = "MisMatch - Standard")
        {
            // Cleared first so a failed conversion or lookup does not leave the rule from an
            // earlier comparison visible to callers.
            PassedRule = null;
            MatchableAddress aa1 = new MatchableAddress(ad1, false);
            MatchableAddress aa2 = new MatchableAddress(ad2, false);
            return MisMatchedAddress(aa1, aa2, ruleName);
        }

        #endregion Mismatched Address Methods

        #region Same Address Methods

        /// <summary>
        /// Checks two addresses held as strings to see if they are a Match.
        /// </summary>
        /// <param name="ad1">Address 1 to check as a string.</param>
        /// <param name="ad2">Address 2 to check as a string.</param>
        /// <param name="ruleName">Rule to run.</param>
        /// <param name="style">Style to decompose the address.</param>
        /// <returns>True if they are a match, False if they do not match.</returns>
        public bool SameAddress(string ad1, string ad2, bool positiveRules = true, string ruleName = "Match - Standard", Countrys country = Countrys.UK, Styling style = null)
        {
			// if no style is given then use the default one
            bool useFullStyle = style == null;

			if (useFullStyle)
				style = Resources.DefaultStyle;

            // now parse the two addresses in threaded jobs and pass them to the burst match method
            this.firstAddress = ad1;
            this.secondAddress = ad2;
            // Each job owns its own result field, so the two parses running in parallel never
            // write to shared state.
            MatchJob job1 = new MatchJob(ad1, country, style);
            MatchJob job2 = new MatchJob(ad2, country, style);
            threadPoolWait.QueueUserWorkItem(new WaitCallback(job1.ParseAddress), null);
            threadPoolWait.QueueUserWorkItem(new WaitCallback(job2.ParseAddress), null);

            threadPoolWait.WaitOne();
            
            return SameAddress(job1.ParsedAddress, job2.ParsedAddress, positiveRules, ruleName);
        }
        /// <summary>
        /// Checks two MatchableAddresses to see if one is the same as the other
        /// </summary>
        /// <param name="ad1">First Matchable Address</param>
        /// <param name="ad2">Second Matchable Address</param>
        /// <param name="activeRuleSet">Ruleset to check addresses against</param>
        /// <returns>Returns true if addresses match, will return false if they do not match</returns>
        public bool SameAddress(MatchableAddress ad1, MatchableAddress ad2, MatchRules.RuleSet activeRuleSet)
        {
            AddressMatcher matcher = new AddressMatcher(this, ad1, ad2);
            byte[] p = matcher.BuildResultBytes();
            Pattern = new MatchRules.RuleLine(p);
            MatchRules.Rule ruleSetRule = MatchRules.PassRule(Pattern, activeRuleSet);
            PassedRule = ruleSetRule;
            // For a Match set the pair is the same when a rule passed; for a Mismatch set the
            // result is inverted, so the same pair is reported as the same only when no mismatch
            // rule fired.
            return (activeRuleSet.Type == MatchRules.RuleSetType.Match) ? ruleSetRule != null : ruleSetRule == null;
        }

        /// <summary>
        /// Checks two MatchableAddresses to see if one is the same as the other
        /// </summary>
        /// <param name="ad1">First Matchable Address</param>
        /// <param name="ad2">Second Matchable Address</param>
        /// <param name="postiveRules">True returns addresses that match, False returns addresses that don't match</param>
        /// <param name="ruleName">Name of rule set to check with default of "Match - Standard"</param>
        /// <returns>Boolean, True/False - Match/No Match</returns>
        public bool SameAddress(MatchableAddress ad1, MatchableAddress ad2, bool postiveRules = true, string ruleName = "Match - Standard")
        {
            // The flag picks which kind of rule set is looked up under the same name, so "Match -
            // Standard" with false asks for a Mismatch set of that name.
            ActiveRuleSet = MatchRules.GetRuleSet(ruleName, postiveRules ? MatchRules.RuleSetType.Match : MatchRules.RuleSetType.Mismatch);
            return SameAddress(ad1, ad2, ActiveRuleSet);
        }

        /// <summary>
        /// Checks two burst addresses to ensure they are the same.
        /// </summary>
        /// <param name="ad1">address to check</param>
        /// <param name="ad2">Other address</param>
        /// <returns>Returns if the address is the same or not.</returns>
        public bool SameAddress(Burst.Address.Burst ad1, Burst.Address.Burst ad2, bool positiveRules = true, string ruleName = "Match - Standard")
        {
            // Cleared first so a failed conversion or lookup does not leave the rule from an
            // earlier comparison visible to callers.
            PassedRule = null;
            MatchableAddress aa1 = new MatchableAddress(ad1, false);
            MatchableAddress aa2 = new MatchableAddress(ad2, false);
            return SameAddress(aa1, aa2, positiveRules, ruleName);
        }

        #endregion Same Address Methods

        #region Ignored Column Methods

        public void AddIgnoredColumn(MatchElements ignoredColumn)
        {
            // If our list is null we need to create it.
            if (ignoredColumns == null)
                ignoredColumns = new List<MatchElements>();

            ignoredColumns.Add(ignoredColumn);
        }

        public void SetIgnoredColumns(MatchElements[] ignoredColumns)
        {
            // ToList copies the caller's array, so later changes to it do not affect matching. A
            // null argument throws.
            this.ignoredColumns = ignoredColumns.ToList();
        }

        public void SetIgnoredColumns(List<MatchElements> ignoredColumns)
        {
            // ToList copies the caller's list, so later changes to it do not affect matching. A
            // null argument throws.
            this.ignoredColumns = ignoredColumns.ToList();
        }

        public void ClearIgnoredColumns()
        {
            // Reset to null rather than emptied, the same state as before any column was added.
            ignoredColumns = null;
        }

        #endregion Ignored Column Methods

        #region Match Job

        internal class MatchJob
        {
            public Burst.Address.Burst ParsedAddress;
            public string AddressText;
            public Countrys CountryCode;
            public Styling Style;

            public MatchJob(string addressText, Countrys countryCode, Styling style)
            {
                AddressText = addressText;
                CountryCode = countryCode;
                Style = style;
            }

            /// <summary>
            /// The state argument is unused; it exists only to fit the WaitCallback signature.
            /// </summary>
            public void ParseAddress(object state)
            {
                ParsedAddress = new Burst.Address.Burst(AddressText, CountryCode, Style);
            }
        }

        #endregion Match Job
    }
}
