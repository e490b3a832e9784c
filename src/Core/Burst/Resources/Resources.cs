/*
 * Loads the shared lookup tables once from an SQLite store and exposes them through static
 * read-only properties, alongside fixed character sets. The static constructor runs on first use
 * of any member and reads the path and password from DB, so DB.SetPath and DB.DBPassword must be
 * set before then.
 */
using System;
using System.Data.SQLite;
using System.IO;

namespace SydaVan.Core.Burst.Resources
{
  public static class Resources
  {
    private static ResourceDictionary missSpell;
    private static ResourceDictionary noise;
    private static HazardsDictionary hazard;
    private static ResourceDictionary tld;
    private static ResourceDictionary domains;
    private static ResourceList tldList;
    private static Set numerics;
    private static Set numericsEquivalent;
    private static Set numericsFlats;
    private static Set alphas;
    private static StreamWriter dumper;
    /// <summary>
    /// Any exception thrown here leaves the type unusable, and every later access to Resources
    /// throws TypeInitializationException.
    /// </summary>
    static Resources() 
    {
      numerics = new Set("0123456789");
      numericsEquivalent = new Set("abcdefghijklmnopqrstuvwxyz");
      numericsFlats = new Set("чхцяе_ђ");
      alphas = new Set("кжгнооьйсстрлк");
      dumper = null;

      // The connection is disposed when this block ends, so each dictionary has it only while its
      // own constructor runs.
      using (var thdbBank = new SQLiteConnection(DB.GetDatasource(), true))
      {
        try
        {
          if(DB.password != null)
          {
            // The password is applied before Open, so the store is opened with it.
            thdbBank.SetPassword(DB.password);
          }
          thdbBank.Open();
        }
        catch (Exception ex)
        {
          throw new Exception(string.Format("Missing or bad data store {0}", DB.GetDatasource()), ex);
        }

        missSpell = new ResourceDictionary(thdbBank, "MissSpell", DictionaryType.MissSpell);
        noise = new ResourceDictionary(thdbBank, "Noise", DictionaryType.Noise);
        tld = new ResourceDictionary(thdbBank, "TLD", DictionaryType.TLD);
        // Built from tld, so it must come after the line above.
        tldList = new ResourceList(tld);
        domains = new ResourceDictionary(thdbBank, "Domain", DictionaryType.Domain);
        hazard = new HazardsDictionary(thdbBank, "Hazard");
      }
    }

    public static ResourceDictionary MissSpell => missSpell;

    public static ResourceDictionary Noise => noise;

    public static HazardsDictionary Hazard => hazard;

    public static ResourceDictionary TLD => tld;

    public static ResourceList TLDList => tldList;

    public static ResourceDictionary Domains => domains;

    public static Set Numerics => numerics;

    public static Set NumericsEquivalent => numericsEquivalent;

    public static Set NumericsFlats => numericsFlats;

    public static Set Alphas => alphas;

    public static void SetDumper(StreamWriter sr)
    {
      dumper = sr;
    }
  }
}
