// Helpers that the Core batch classes call and that no part holds: the PAF, burst and match
// databases opened for a run, the loader thread and small text helpers.
using System;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>The databases a batch run works on: set up and loaded, with the match rules and the text of a load error.</summary>
    internal static class Shared
    {
        public static DBSettings InitialisePAF(string pafPath, string burstFile, string matchPath)
            => InitialisePAF(pafPath, burstFile, matchPath, false, true, true, true, true, true, true, -1, -1, -1, -1, -1);

        public static DBSettings InitialisePAF(string pafPath, string burstFile, string matchPath, bool compactDB, bool preLoadDB, bool orgsAndBuildingsSetLoad, bool poBoxSetLoad,
            bool postcodesSetLoad, bool tfaresSetLoad, bool townsSetLoad, int orgsAndBuildingsLimit, int poBoxLimit, int postcodesLimit, int tfaresLimit, int townsLimit)
        {
            var settings = new DBSettings
            {
                DBPath = pafPath, BurstDBLocation = burstFile, MatchDBLocation = matchPath, CompactDB = compactDB, PreLoadDB = preLoadDB,
                OrgsAndBuildingsSetLoad = orgsAndBuildingsSetLoad, POBoxSetLoad = poBoxSetLoad, PostcodesSetLoad = postcodesSetLoad, TfaresSetLoad = tfaresSetLoad,
                TownsSetLoad = townsSetLoad, OrgsAndBuildingsLimit = orgsAndBuildingsLimit, POBoxLimit = poBoxLimit, PostcodesLimit = postcodesLimit,
                TfaresLimit = tfaresLimit, TownsLimit = townsLimit
            };
            SydaVan.Core.Burst.Resources.DB.SetPath(burstFile);
            Database.SetPath(pafPath);
            DB.SetPath(pafPath);
            DB.SetDBSettings(settings);
            return settings;
        }

        /// <summary>Loads the match rules and the PAF lookups and indexes.</summary>
        public static void LoadPAFInformationIntoMemory(DBSettings settings, bool loadToMemory, bool lite)
        {
            SydaVan.Core.Matching.Resources.SetPath(settings.MatchDBLocation);
            Static.Reload(lite);
        }

        public static void LoadMatchRules(MatchRules rules)
        {
            SydaVan.Core.Matching.Resources.MatchRules = rules;
            Static.SetMatchMethod();
        }
        public static string BuildExceptionString(Exception e) => e == null ? string.Empty : e.ToString();
    }

    internal static class Trim
    {
        /// <summary>The text without its outer spaces, or null when nothing is left.</summary>
        public static string Safe(string text) => string.IsNullOrWhiteSpace(text) ? null : text.Trim();
    }

    // Helpers of SingleProcessor: its loader thread and the length of a field.
    internal static class ThreadStarter
    {
        public static System.Threading.Thread Start(System.Threading.ThreadStart start)
        {
            var thread = new System.Threading.Thread(start);
            thread.Start();
            return thread;
        }
    }
    internal static class StringLength { public static int OrZero(string text) => text == null ? 0 : text.Length; }
}
