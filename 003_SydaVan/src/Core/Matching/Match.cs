using SydaVan.Core.Burst.Address;
using static SydaVan.Core.Burst.Address.Country;
using SydaVan.Core.Threading;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace SydaVan.Core.Matching
{
	/// <summary>
	/// Encapsulates a matching engine, containing the ruleset to use and the patturn to match
	/// </summary>
	public class Match
	{
		private string fieldA;

		private string fieldB;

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

		private ThreadPoolWait threads = null;

		internal List<MatchElements> ignoredColumns = null;

		/// <summary>
		/// Matchable pattern
		/// </summary>
		public MatchRules.RuleLine Pattern
		{
			get
			{
				return pattern;
			}
			set
			{
				pattern = value;
			}
		}

		/// <summary>
		/// Active ruleset
		/// </summary>
		public MatchRules.RuleSet RuleSet
		{
			get
			{
				return ruleSet;
			}
			set
			{
				ruleSet = value;
			}
		}

		/// <summary>
		/// Matcher rules, used to match from
		/// </summary>
		public MatchRules MatchRules
		{
			get
			{
				return matchRules;
			}
			set
			{
				matchRules = value;
			}
		}

		/// <summary>
		/// Active active ruleset
		/// </summary>
		public MatchRules.RuleSet ActiveRuleSet
		{
			get
			{
				return activeRuleSet;
			}
			set
			{
				activeRuleSet = value;
			}
		}

		/// <summary>
		/// Passed / activated match rule
		/// </summary>
		public MatchRules.Rule PassedRule
		{
			get
			{
				return passedRule;
			}
			set
			{
				passedRule = value;
			}
		}

		/// <summary>
		/// Creates a matching engine
		/// </summary>
		/// <param name="matchRules"></param>
		public Match(MatchRules matchRules)
		{
			this.MatchRules = matchRules;

			// One pool wait object is created per engine and reused by every string overload to
			// parse the two addresses.
			threads = new ThreadPoolWait(200);
		}

		/// <summary>
		/// Is a 'Mismatch' between the following 2 address strings, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First address / string to match from</param>
		/// <param name="ad2">Second address / string to match from</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <param name="country">The country to use</param>
		/// <param name="style">The styling to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool MisMatchedAddress(string ad1, string ad2, string ruleName = "MisMatch - Standard", Countrys country = Countrys.UK, Styling style = null)
		{
			bool matched;

			// Fall back to the default styling..
			if (style == null)
				style = Resources.DefaultStyle;

			// Both raw strings are kept on the instance, replacing those from the previous string
			// call.
			this.fieldA = ad1;
			this.fieldB = ad2;

			AddressInput first = new AddressInput(ad1, country, style);
			AddressInput second = new AddressInput(ad2, country, style);

			// Parse both addresses on the thread pool and wait for them..
			threads.QueueUserWorkItem(new WaitCallback(first.Normalize), null);
			threads.QueueUserWorkItem(new WaitCallback(second.Normalize), null);
			// Blocks until both Normalize calls have run, so first.Address and second.Address are
			// filled before matching reads them. Both parse into separate AddressInput objects, so
			// the two work items share no state.
			threads.WaitOne();

			matched = MisMatchedAddress(first.Address, second.Address, ruleName);
			return matched;
		}

		/// <summary>
		/// Is a 'Mismatch' between the following 2 burst addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First burst address / string to match from</param>
		/// <param name="ad2">Second burst address / string to match from</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool MisMatchedAddress(MatchableAddress ad1, MatchableAddress ad2, string ruleName = "MisMatch - Standard")
		{
			// Filled by MatchRules.Match through the ref argument with the rule set it used, then
			// copied onto ActiveRuleSet so callers can see which set ran.
			MatchRules.RuleSet activeRuleSet = default(MatchRules.RuleSet);

			// Build the pattern from both addresses..
			AddressMatcher matcher = new AddressMatcher(this, ad1, ad2);
			// The byte pattern comes from both addresses together; AddressMatcher receives this
			// engine as well, so the ignored columns set here can shape the pattern.
			byte[] data = matcher.GetPattern();

			// Set the rule pattern..
			this.Pattern = new MatchRules.RuleLine(data);

			// Load a specific rule set for a "Mismatch" and test it against the pattern..
			MatchRules.Rule passedRule = this.MatchRules.Match(this.Pattern, ruleName, MatchRules.RuleSetType.Mismatch, ref activeRuleSet);
			this.ActiveRuleSet = activeRuleSet;
			this.PassedRule = passedRule;

			// No passed rule means no mismatch..
			return passedRule == null;
		}

		/// <summary>
		/// Is a 'Mismatch' between the following 2 burst addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First burst address / string to match from</param>
		/// <param name="ad2">Second burst address / string to match from</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool MisMatchedAddress(SydaVan.Core.Burst.Address.Burst ad1, SydaVan.Core.Burst.Address.Burst ad2, string ruleName = "MisMatch - Standard")
		{
			// Cleared first, so a failure while converting either burst address leaves no rule
			// from an earlier call in PassedRule.
			this.PassedRule = null;

			// Convert burst to a matchable address, as we don't care about templetisation...
			MatchableAddress a = new MatchableAddress(ad1, false);

			// Convert burst to a matchable address, as we don't care about templetisation...
			MatchableAddress b = new MatchableAddress(ad2, false);

			// Use the non-burst matching engine..
			return MisMatchedAddress(a, b, ruleName);
		}

		/// <summary>
		/// Is a 'Match' between the following string addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First address / string to match from</param>
		/// <param name="ad2">Second address / string to match from</param>
		/// <param name="positiveRules">Test against positive rules ( 'Match' type ) or negative rules ( by not ! )</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <param name="country">The country to use</param>
		/// <param name="style">The styling to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool SameAddress(string ad1, string ad2, bool positiveRules = true, string ruleName = "Match - Standard", Countrys country = Countrys.UK, Styling style = null)
		{
			bool matched;

			// Fall back to the default styling..
			if (style == null)
				style = Resources.DefaultStyle;

			this.fieldA = ad1;
			this.fieldB = ad2;

			AddressInput first = new AddressInput(ad1, country, style);
			AddressInput second = new AddressInput(ad2, country, style);

			// Parse both addresses on the thread pool and wait for them..
			threads.QueueUserWorkItem(new WaitCallback(first.Normalize), null);
			threads.QueueUserWorkItem(new WaitCallback(second.Normalize), null);
			threads.WaitOne();

			// Each call overwrites Pattern, ActiveRuleSet and PassedRule on this instance, so one
			// Match object can't serve overlapping calls from several threads.
			matched = SameAddress(first.Address, second.Address, positiveRules, ruleName);
			return matched;
		}

		/// <summary>
		/// Is a 'Match' between the following Matchable addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First burst address / string to match from</param>
		/// <param name="ad2">Second burst address / string to match from</param>
		/// <param name="activeRuleSet">The name of the rule set to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool SameAddress(MatchableAddress ad1, MatchableAddress ad2, MatchRules.RuleSet activeRuleSet)
		{
			// Build the pattern from both addresses..
			AddressMatcher matcher = new AddressMatcher(this, ad1, ad2);
			byte[] data = matcher.GetPattern();

			// Set the rule pattern..
			this.Pattern = new MatchRules.RuleLine(data);

			// Test the active rule set against the pattern..
			MatchRules.Rule passedRule = this.MatchRules.Match(this.Pattern, activeRuleSet);
			this.PassedRule = passedRule;
			// A Match-type set needs a fired rule to count as the same address; a Mismatch-type
			// set counts as the same address only when no rule fires, so the same call works with
			// either kind of set.
			return activeRuleSet.RuleType == MatchRules.RuleSetType.Match ? passedRule != null : passedRule == null;
		}

		/// <summary>
		/// Is a 'Match' between the following Matchable addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First address / string to match from</param>
		/// <param name="ad2">Second address / string to match from</param>
		/// <param name="postiveRules">Test against positive rules ( 'Match' type ) or negative rules ( by not ! )</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool SameAddress(MatchableAddress ad1, MatchableAddress ad2, bool postiveRules = true, string ruleName = "Match - Standard")
		{
			// Load a specific, active, rule set..
			this.ActiveRuleSet = this.MatchRules.Find(ruleName, postiveRules ? MatchRules.RuleSetType.Match : MatchRules.RuleSetType.Mismatch);

			return SameAddress(ad1, ad2, this.ActiveRuleSet);
		}

		/// <summary>
		/// Is a 'Match' between the following burst addresses, returns true if matched or false if mismatched
		/// </summary>
		/// <param name="ad1">First burst address / string to match from</param>
		/// <param name="ad2">Second burst address / string to match from</param>
		/// <param name="positiveRules">Test against positive rules ( 'Match' type ) or negative rules ( by not ! )</param>
		/// <param name="ruleName">The name of the rule set to use</param>
		/// <returns>Returns true if matched or false if mismatched</returns>
		public bool SameAddress(SydaVan.Core.Burst.Address.Burst ad1, SydaVan.Core.Burst.Address.Burst ad2, bool positiveRules = true, string ruleName = "Match - Standard")
		{
			// Cleared first, so a failure while converting either burst address leaves no rule
			// from an earlier call in PassedRule.
			this.PassedRule = null;

			// Convert burst to a matchable address, as we don't care about templetisation...
			MatchableAddress a = new MatchableAddress(ad1, false);

			// Convert burst to a matchable address, as we don't care about templetisation...
			MatchableAddress b = new MatchableAddress(ad2, false);

			// Match and return the result..
			return SameAddress(a, b, positiveRules, ruleName);
		}

		/// <summary>
		/// Add an ignored column that is not used during matching
		/// </summary>
		/// <param name="ignoredColumn">The column to ignore during matching</param>
		public void AddIgnoredColumn(MatchElements ignoredColumn)
		{
			// Check..
			if (ignoredColumns == null)
			{
				// Create..
				ignoredColumns = new List<MatchElements>();
			}
			// Process..
			ignoredColumns.Add(ignoredColumn);
		}

		/// <summary>
		/// Set the columns to ignore during matching
		/// </summary>
		/// <param name="ignoredColumns">The array of columns to ignore during matching</param>
		public void SetIgnoredColumns(MatchElements[] ignoredColumns)
		{
			// Process..
			this.ignoredColumns = new List<MatchElements>(ignoredColumns);
		}

		/// <summary>
		/// Set the columns to ignore during matching
		/// </summary>
		/// <param name="ignoredColumns">The list of columns to ignore during matching</param>
		public void SetIgnoredColumns(List<MatchElements> ignoredColumns)
		{
			// Process..
			this.ignoredColumns = new List<MatchElements>(ignoredColumns);
		}

		/// <summary>
		/// Reset the columns to ignore during matching
		/// </summary>
		public void ClearIgnoredColumns()
		{
			// Reset..
			ignoredColumns = null;
		}

		/// <summary>
		/// An address string waiting to be parsed into a burst address
		/// </summary>
		internal class AddressInput
		{
			public SydaVan.Core.Burst.Address.Burst Address;

			public string Text;

			public Countrys Country;

			public Styling Style;

			public AddressInput(string text, Countrys country, Styling style)
			{
				Text = text;
				Country = country;
				Style = style;
			}

			/// <summary>
			/// The object state is unused; the signature only has to fit WaitCallback so it can be
			/// queued on the pool. The result goes to Address and is read only after the wait
			/// returns.
			/// </summary>
			public void Normalize(object state)
			{
				Address = new SydaVan.Core.Burst.Address.Burst(Text, Country, Style);
			}
		}
	}
}
