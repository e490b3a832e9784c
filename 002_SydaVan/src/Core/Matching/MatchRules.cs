using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;

namespace SydaVan.Core.Matching
{
   public partial class MatchRules
   {
      public struct RuleSet
      {        
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         RuleSetType    type;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         string         name;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         string         ruleString;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         string         header;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         List< Rule >   rules;

         public RuleSetType Type { get => type; set => type = value; }
         public string Name { get => name; set => name = value; }
         public string RuleString { get => ruleString; set => ruleString = value; }
         public string Header { get => header; set => header = value; }
         public List<Rule> Rules { get => rules; set => rules = value; }

         /// <summary>
         /// Splits the rule string on ':' and drops empty pieces: the first piece becomes Header
         /// and each later piece is parsed into one Rule. For example "H:a:b" gives Header "H" and
         /// two rules, "H::a" gives Header "H" and one rule, and a lone "H" throws. A null or empty
         /// string leaves Header and Rules null, so such a set cannot be matched against.
         /// </summary>
         public RuleSet( RuleSetType type, string name, string ruleString ) : this()
         {
            Type = type;
            Name = name;
            RuleString = ruleString;
            if ( !string.IsNullOrEmpty( ruleString ) )
            {
               string[] parms = ruleString.Split( ":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries );
               if ( parms.Length < 2 )
                  throw new Exception( $"Invalid rule at { name }" );
               Header = parms[ 0 ];
               Rules = new List<Rule>( parms.Length - 1 );

               for ( int i = 1; i < parms.Length; i++ )
               {          // Pick up the rule parms               
                  Rules.Add( new MatchRules.Rule( parms[ i ] ) );
               }
            }
            else
            {
               Header = null;
               Rules = null;
            }
         }
         /// <summary>
         /// Builds a new set that keeps rs1's header and type and holds rs1's rules followed by
         /// rs2's rules; rs2's header is ignored. Both sets must have the same type and non-null
         /// Rules. The result's RuleString stays null because it was never parsed from text.
         /// </summary>
         public static RuleSet Combine( string Name, RuleSet rs1, RuleSet rs2 )
         {
            bool positive = rs1.Type == rs2.Type;
            if ( !positive )
               throw new Exception( "RuleSetType mismatch");

            RuleSet rs = new RuleSet( rs1.Type, Name, null );
            rs.Name = Name;
            rs.Header = rs1.Header;
            // Copying into a new list keeps later edits of the combined set from changing rs1's
            // list.
            rs.Rules = new List<Rule>( rs1.Rules );
            rs.Rules.AddRange( rs2.Rules );

            return rs;
         }
         /// <summary>
         /// Returns the first rule in list order that accepts the pattern, so rule order sets
         /// priority; returns null when no rule accepts it or the type is none of the three known
         /// values.
         /// </summary>
         public MatchRules.Rule PassMatchRule( RuleLine pattern )
         {
            if ( this.Type == RuleSetType.Match || this.Type == RuleSetType.MatchNegative )
            {
               // Match treats each rule byte as an upper bound on the pattern byte, and
               // MatchNegative treats it as a lower bound.
               bool enforceSurname = this.Type == RuleSetType.Match;

               foreach ( MatchRules.Rule rule in Rules )
               {
                  if ( rule.PassMatchPattern( pattern, enforceSurname ) )
                     return rule;
               }
            }
            else if ( this.Type == RuleSetType.Mismatch )
            {
               foreach ( MatchRules.Rule rule in Rules )
               {
                  // Solo rules in a mismatch set are still checked as upper bounds, like a Match
                  // rule.
                  if ( rule.Type == RuleType.Solo )
                  {
                     if ( rule.PassMatchPattern( pattern, true ) )
                        return rule;
                  }
                  else
                  {
                     // A Normal rule is taken when PassMissMatchPattern finds no position where
                     // the pattern exceeds the rule.
                     if ( !rule.PassMissMatchPattern( pattern, this.Type ) )
                        return rule;
                  }
               }
            }
            return null;
         }
         public override string ToString()
         {
            return $"{Name}:{RuleString}";
         }
      }
      public partial class Rule
      {
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         RuleType type;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         RuleLine ruleLine;
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         string explanation;

         public RuleType Type { get => type; set => type = value; }
         public RuleLine RuleLine { get => ruleLine; set => ruleLine = value; }
         public string Explanation { get => explanation; set => explanation = value; }

         /// <summary>
         /// Compares the pattern with this rule's line byte by byte at equal positions; a rule byte
         /// of 0xff is skipped as a wildcard. The rule line must be at least as long as the
         /// pattern. For example, rule {2, 0xff, 1} with pattern {1, 7, 1} passes when positive,
         /// but pattern {3, 0, 0} fails at the first byte.
         /// </summary>
         public bool PassMatchPattern( RuleLine pattern, bool positive = true )
         {
            int iRule = 0;
            byte[] bPattern = pattern.TheRule;
            int i = 0;
            RuleLine line;
            byte lvl, rl;
            while ( i < bPattern.Length )
            {
               lvl = bPattern[ i ];
               line = RuleLine;
               rl = line[ iRule++ ];
               if ( rl != 0xff )
               {
                  // With positive, a pattern byte above its rule byte fails; otherwise a pattern
                  // byte below its rule byte fails.
                  if ( positive && lvl > rl )
                     return false;
                  if ( !positive && lvl < rl )
                     return false;
               }
               i++;
            }
            return true;
         }
         /// <summary>
         /// Reports true as soon as any non-wildcard position has a pattern byte greater than its
         /// rule byte. For example, rule {1, 0xff} with pattern {2, 9} returns true at the first
         /// byte, and pattern {1, 9} returns false.
         /// </summary>
         public bool PassMissMatchPattern( RuleLine pattern, RuleSetType t )
         {
            int iRule = 0;
            byte[] bPattern = pattern.TheRule;
            int i = 0;
            RuleLine line;
            byte lvl, rl;
            while ( i < bPattern.Length )
            {
               lvl = bPattern[ i ];
               line = RuleLine;
               rl = line[ iRule++ ];
               if ( rl != 0xff && lvl > rl )
                  return true;
               i++;
            }
            return false;
         }
         public override string ToString()
         {
            RuleLine line = RuleLine;
            return line.ToString();
         }
         /// <summary>
         /// Reads one byte of this rule's line.
         /// </summary>
         public byte this[ int index ]
         {
            get
            {
               RuleLine line;
               return ( line = RuleLine ).TheRule[ index ];
            }
         }
      }
      /// <summary>
      /// Each value is the character stored as the first letter of a rule row's Type column, so the
      /// loader can cast that character straight to this enum.
      /// </summary>
      public enum RuleSetType
      {
         Match = 'M',
         Mismatch = 'X',
         MatchNegative = 'N'
      }
      public enum RuleType
      {
         Solo = 's',
         Normal = '*'
      }
      /// <summary>
      /// Wraps the byte array that both rules and patterns are compared as; a default instance has
      /// a null array.
      /// </summary>
      public struct RuleLine
      {
         [DebuggerBrowsable( DebuggerBrowsableState.Never )]
         byte[] theRule;
         public byte[] TheRule { get => theRule; set => theRule = value; }

         public RuleLine( byte[] pattern ) : this() { TheRule = pattern; }
         public RuleLine( string pattern ) : this()
         {
            TheRule = pattern.ToRuleLine();
         }
         public override string ToString()
         {
            return TheRule.RuleLineToString();
         }
         /// <summary>
         /// Lets a RuleLine be passed wherever a string is expected, using its text form.
         /// </summary>
         public static implicit operator string( RuleLine r )
         {
            return r.ToString();
         }
         public byte this[ int index ] { get => TheRule[ index ]; }
      }
      /// <summary>
      /// Rule sets keyed by name, one dictionary per RuleSetType, all filled by the constructor.
      /// </summary>
      Dictionary< string, RuleSet > lsm,           // A list of match rules
                                    lsx,           // A list of mismatch rules
                                    lsn;           // A list of negative match rules, i.e is not etc
      string ruleFilename;

      /// <summary>
      /// Match reads lsm and Mismatch reads lsx; any other type reads lsn.
      /// </summary>
      public RuleSet GetRuleSet( string ruleName, RuleSetType match )
      {
         try
         {
            switch ( match )
            {
               case RuleSetType.Match:
                  return lsm.ValueOrDefault( ruleName );
               case RuleSetType.Mismatch:
                  return lsx.ValueOrDefault( ruleName );
               default:
                  return lsn.ValueOrDefault( ruleName );
            }            
         }
         catch ( Exception e )
         {
            // Any lookup failure is passed to IsRethrow with a message naming the rule, and its
            // result is thrown.
            throw e.IsRethrow( $"GetRuleSet( {ruleName} ) failed" );
         }
      }

      /// <summary>
      /// Looks the set up by name and type, then tests the pattern. The set is handed back so a
      /// caller can reuse it with the overload below and skip the lookup.
      /// </summary>
      public MatchRules.Rule PassRule( RuleLine pattern, string ruleName, RuleSetType match, out RuleSet ActiveRuleSet )
      {
         ActiveRuleSet = GetRuleSet( ruleName, match );
         return ActiveRuleSet.PassMatchRule( pattern );
      }

      public MatchRules.Rule PassRule( RuleLine pattern, RuleSet ActiveRuleSet )
      {
         return ActiveRuleSet.PassMatchRule( pattern );
      }
      /// <summary>
      /// Loads every row of the rules table in the SQLite file at path and parses each expression
      /// at once, so a malformed expression makes construction throw.
      /// </summary>
      public MatchRules( string path )
      {
         ruleFilename = path;
         lsm = new Dictionary<string, RuleSet>();
         lsx = new Dictionary<string, RuleSet>();
         lsn = new Dictionary<string, RuleSet>();
         using ( SQLiteConnection cn = Database.GetSQLConnection( $"Data Source={path}" ) )
         {
            cn.CheckConnect();
            using ( SQLiteCommand cm = Updater.GetCommand( "select Name,Expression,Type from rules where true", cn ) )
            {
               SQLiteDataReader rd = Updater.GetReader( cm );
               while ( rd.Reader_Read() )
               {
                  string name = rd.ReadString( 0 );
                  string expr = rd.ReadString( 1 );
                  // Only the first character of Type is used, and an empty Type throws here.
                  RuleSetType rt = ( RuleSetType ) rd.ReadString( 2 )[ 0 ];
                  RuleSet rs = new RuleSet( rt, name, expr );
                  // Rows typed M go to lsm and rows typed N go to lsn; every other type, including
                  // unknown characters, goes to lsx.
                  bool isMatch = rt == RuleSetType.Match;
                  if ( isMatch )
                     lsm.Put( name, rs );
                  else if ( rt == RuleSetType.MatchNegative )
                     lsn.Put( name, rs );
                  else
                     lsx.Put( name, rs );
               }
            }
            cn.Close();
         }
      }
      /// <summary>
      /// Identifies the rule set collection by the file it was loaded from.
      /// </summary>
      public override string ToString()
      {
         return ruleFilename;
      }

      public string Path { get => ruleFilename; }
   }

}
