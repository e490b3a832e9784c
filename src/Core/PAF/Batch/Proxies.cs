// Helpers that the Core batch classes call and that no part holds: the PAF, burst and match
// databases opened for a run, and small text helpers.
using System;
using SydaVan.Core.Matching;
using SydaVan.Core.PAF.Resources;

namespace SydaVan.Core.PAF.Batch
{
    /// <summary>The databases a batch run works on: set up, loaded, closed and reopened.</summary>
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

        public static void LoadBackgroundData() => Static.SetMatchMethod();
        public static void CloseDatabases() => Static.CloseDBs();
        public static void ReopenDatabases() => Static.Reload(Database.LiteMode);
        public static MatchRules ReadMatchRules(MatchRules rules) => rules;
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

    // SingleProcessor: one address at a time, on the databases loaded by Initialise.
    internal static class PatternCompiler { public static System.Text.RegularExpressions.Regex txm(string pattern) => new System.Text.RegularExpressions.Regex(pattern); }
    internal static class PatternMatcher { public static string[] txx(System.Text.RegularExpressions.Regex splitter, string text) => splitter.Split(text); }
    internal static class SelfHolder388 { public static DBSettings aaba(string pafPath, string burstFile, string matchPath) => Shared.InitialisePAF(pafPath, burstFile, matchPath); }
    internal static class SelfHolder389 { public static void aabc(DBSettings settings, bool loadToMemory, bool lite) => Shared.LoadPAFInformationIntoMemory(settings, loadToMemory, lite); }
    internal static class SelfHolder390 { public static void aabe(string message) => Console.WriteLine(message); }
    internal static class ThreadStarter
    {
        public static System.Threading.Thread uld(System.Threading.ThreadStart start)
        {
            var thread = new System.Threading.Thread(start);
            thread.Start();
            return thread;
        }
    }
    internal static class ThreadJoiner { public static void ulf(System.Threading.Thread thread) => thread.Join(); }
    internal static class eqn
    {
        public static PAFOutputData abao(SingleProcessor processor, string company, string department, string add1, string add2, string add3, string add4, string add5, string add6,
            string add7, string add8, string add9, Settings settings) => processor.GetPAF(company, department, add1, add2, add3, add4, add5, add6, add7, add8, add9, settings);
    }
    internal static class eqo { public static void abaq(SingleProcessor processor) => processor.Update(string.Empty, 0); }
    internal static class SelfHolder547 { public static Settings aang(Settings settings) => settings; }
    internal static class eqp { public static string abas(string[] lines) => string.Join(", ", Array.FindAll(lines, l => !string.IsNullOrWhiteSpace(l))); }
    internal static class SelfHolder554 { public static BurstFull aanu(string company, string address, int maxResults, Settings settings, SydaVan.Core.Debugging.NanoStopwatch sw, bool timeBreakDown, SydaVan.Core.PAF.Indexes.SQLLite.PAFEngine engine) => new BurstFull(company, address, maxResults, settings, sw, timeBreakDown, engine); }
    internal static class eqq { public static PAFOutputData abau(BurstFull burst) => new PAFOutputData(burst); }
    internal static class eqr { public static string abaw(SingleProcessor processor, string data, Settings settings) => processor.GetPAFS(data, settings); }
    internal static class eqs { public static int abay(string value) => value == null ? 0 : value.Length; }
    internal static class CharAccessor { public static char qom(string text, int index) => text[index]; }
    internal static class TextSlicer { public static string txz(string text, int start, int length) => text.Remove(start, length); }
    internal static class StringLength { public static int qoq(string text) => text == null ? 0 : text.Length; }
    internal static class SelfHolder417 { public static void aadg(Settings settings, bool value) => settings.IncludeUDPRN = value; }
    internal static class SelfHolder418 { public static void aadi(Settings settings, bool value) => settings.MatchFlatsOnlyOnMR = value; }
    internal static class SelfHolder419 { public static void aadk(Settings settings, bool value) => settings.MatchFlatsRegardless = value; }
    internal static class eqt { public static void abba(SingleProcessor.HeartBeatHandler handler, string message, int id, int count) => handler?.Invoke(message, id, count); }
    internal static class SelfHolder420 { public static bool aadm(ref bool? loaded) => loaded.HasValue; }
    internal static class aub { public static bool thx(ref bool? loaded) => loaded.Value; }
    internal static class SelfHolder480 { public static void aaic() => Shared.LoadBackgroundData(); }
    internal static class equ { public static void abbc(SingleProcessor processor, string message, int id, int count) => processor.Update(message, id, count); }
}
