/*
 * Builds, once per process in the static constructor, the character sets and database-backed
 * dictionaries that the name code reads through this class's getters. The sets come from string
 * table entries. One SQLite connection is opened, with a password when one is configured, and each
 * dictionary is loaded from it with its own table key and dictionary type. The connection is then
 * disposed, and two title records are read from the loaded title dictionary. Any exception thrown
 * here reaches callers as a TypeInitializationException, and the class stays unusable for the rest
 * of the app domain.
 */
using System;
using System.Linq;
using SydaVan.Core.Burst.Resources;
using System.Data.SQLite;

namespace SydaVan.Core.Burst.Name
{
  public static class Resources
  {

    private static ResourceDictionary forenameDictionary;

    private static ResourceDictionary affixDictionary;

    private static ResourceDictionary missSpellDictionary;

    private static ResourceDictionary noiseDictionary;

    private static ResourceDictionary andDictionary;

    private static ResourceDictionary prepositionDictionary;

    private static ResourceDictionary contentiousDictionary;

    private static ResourceDictionary territoryDictionary;

    private static ResourceDictionary surnameDictionary;

    private static ResourceDictionary nameBaseDictionary;

    /// <summary>
    /// Internal with no public getter, so code in this assembly reads these three fields directly.
    /// </summary>
    internal static ResourceDictionary socialStatusDictionary;

    internal static ResourceDictionary stylingDictionary;

    internal static ResourceDictionary salutRulesDictionary;

    private static TitlesDictionary titleDictionary;

    /// <summary>
    /// Filled after the database work, from the DBItem of one entry in the title dictionary;
    /// alternateTitleInformation is filled the same way from a second entry.
    /// </summary>
    internal static TitleInformationItem titleInformation;

    internal static TitleInformationItem alternateTitleInformation;

    private static Set vowels;

    private static Set punctuations;

    private static Set removePunctuations;

    private static Set smallRomanNumerals;

    private static Set phoneticVowels;

    private static Set split;

    private static Set splitKeep;

    private static Set splitAttached;

    private static Set noSpaceWordBoundaries;


    /// <summary>
    /// Each getter returns its field with no null check or lazy load, because the static
    /// constructor has finished before any getter can run.
    /// </summary>
    public static ResourceDictionary Forename
    {
      get
      {
        return forenameDictionary;
      }
    }

    public static ResourceDictionary Affix
    {
      get
      {
        return affixDictionary;
      }
    }

    public static ResourceDictionary MissSpell
    {
      get
      {
        return missSpellDictionary;
      }
    }

    public static ResourceDictionary Noise
    {
      get
      {
        return noiseDictionary;
      }
    }
    
    public static ResourceDictionary And
    {
      get
      {
        return andDictionary;
      }
    }

    public static TitlesDictionary Title
    {
      get
      {
        return titleDictionary;
      }
    }

    public static ResourceDictionary Preposition
    {
      get
      {
        return prepositionDictionary;
      }
    }

    public static ResourceDictionary Contentious
    {
      get
      {
        return contentiousDictionary;
      }
    }

    public static ResourceDictionary Terrirory
    {
      get
      {
        return territoryDictionary;
      }
    }

    public static ResourceDictionary Surname
    {
      get
      {
        return surnameDictionary;
      }
    }

    public static ResourceDictionary NameBase
    {
      get
      {
        return nameBaseDictionary;
      }
    }

    public static ResourceDictionary SalutRules
    {
      get
      {
        return salutRulesDictionary;
      }
    }

    public static Set Vowels
    {
      get
      {
        return vowels;
      }
    }

    public static Set PhoneticVowels
    {
      get
      {
        return phoneticVowels;
      }
    }

    public static Set Punctuations
    {
      get
      {
        return punctuations;
      }
    }

    public static Set RemovePunctuations
    {
      get
      {
        return removePunctuations;
      }
    }

    public static Set SmallRomanNumerals
    {
      get
      {
        return smallRomanNumerals;
      }
    }

    public static Set Split
    {
      get
      {
        return split;
      }
    }

    public static Set SplitKeep
    {
      get
      {
        return splitKeep;
      }
    }

    public static Set SplitAttached
    {
      get
      {
        return splitAttached;
      }
    }

    public static Set NoSpaceWordBoundaries
    {
      get
      {
        return noSpaceWordBoundaries;
      }
    }


    /// <summary>
    /// The order of steps matters: the sets are built first, the dictionaries are loaded while the
    /// connection is open, and the title lookups come last, after the connection is closed.
    /// </summary>
    static Resources()
    {
      // Used only by the forename dictionary constructor, so it is kept local rather than stored
      // in a field.
      Set forenameSet;
      vowels = new Set(StringTable.Lookup(24677));
      phoneticVowels = new Set(StringTable.Lookup(24677));
      punctuations = new Set(StringTable.Lookup(24767));
      removePunctuations = new Set(StringTable.Lookup(24823));
      smallRomanNumerals = new Set(StringTable.Lookup(24659));
      split = new Set(StringTable.Lookup(24682));
      forenameSet = new Set(StringTable.Lookup(24657));
      // splitKeep must be assigned before the forename dictionary is built, because that
      // constructor receives it together with forenameSet.
      splitKeep = new Set(StringTable.Lookup(24756));
      splitAttached = new Set(StringTable.Lookup(24666));
      noSpaceWordBoundaries = new Set(StringTable.Lookup(24693));
      System.Diagnostics.Trace.WriteLine(StringTable.Lookup(24653));
      SQLiteConnection sQLiteConnection = new SQLiteConnection(DB.GetDatasource(), true);
      try
      {
        try
        {
          // The password is applied before Open and only when DB.password is non-null; otherwise
          // the connection opens without one.
          if (SydaVan.Core.Burst.Resources.DB.password != null)
          {
            sQLiteConnection.SetPassword(SydaVan.Core.Burst.Resources.DB.password);
          }
          sQLiteConnection.Open();
        }
        catch (Exception inner)
        {
          // Any failure from SetPassword or Open is rethrown with the data source added to the
          // message, and the original exception is kept as the inner exception.
          throw new Exception(string.Concat(StringTable.Lookup(24690), DB.GetDatasource()), inner);
        }
        // All the dictionaries share this one open connection. It is disposed in the finally block
        // right after them, so each constructor has only this chance to read from it.
        stylingDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25026), DictionaryType.Styling);
        socialStatusDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(24901), DictionaryType.SocStat);
        forenameDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25020), DictionaryType.Forename, forenameSet, splitKeep);
        affixDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(24973), DictionaryType.Affix);
        missSpellDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25034), DictionaryType.MissSpell);
        noiseDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25079), DictionaryType.Noise);
        andDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25013), DictionaryType.And);
        prepositionDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25083), DictionaryType.Preposition);
        contentiousDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(24993), DictionaryType.Contentious);
        // Unlike the others, the titles dictionary gets two table keys and no DictionaryType.
        titleDictionary = new TitlesDictionary(sQLiteConnection, StringTable.Lookup(24971), StringTable.Lookup(24978));
        territoryDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(24960), DictionaryType.Territory);
        surnameDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25043), DictionaryType.Surname);
        nameBaseDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25070), DictionaryType.NameBase);
        salutRulesDictionary = new ResourceDictionary(sQLiteConnection, StringTable.Lookup(25051), DictionaryType.SalutRules);
      }
      finally
      {
        // The finally block disposes the connection whether loading succeeds or fails, so a failed
        // open or load does not leave it open.
        if (sQLiteConnection != null)
        {
          sQLiteConnection.Dispose();
        }
      }
      try
      {
        // The title dictionary's indexer and cast run against data already loaded into memory. A
        // missing entry, a null DBItem or a DBItem that is not a TitleItem throws here, and the
        // catch below wraps it in a single exception with its own message.
        titleInformation = ((TitleItem)titleDictionary[StringTable.Lookup(24909)].DBItem).Information;
        alternateTitleInformation = ((TitleItem)titleDictionary[StringTable.Lookup(24918)].DBItem).Information;
      }
      catch (Exception innerException)
      {
        throw new Exception(StringTable.Lookup(24913), innerException);
      }
    }
  }
}
