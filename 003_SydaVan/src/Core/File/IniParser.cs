using System;
using System.Collections.Generic;
using System.IO;

namespace SydaVan.Core.File
{
    /// <summary>
    /// Reads the settings of an ini file ([section] and key=value lines) that the PAF loader keeps
    /// beside the program (Memory.ini). Only PAF.Resources.Static and the PAF settings control read it.
    /// </summary>
    public class IniParser
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);

        public IniParser(string path)
        {
            string section = string.Empty;
            foreach (string raw in System.IO.File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                if (line[0] == '[' && line[line.Length - 1] == ']') { section = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                if (eq > 0) values[section + "\0" + line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }

        /// <summary>The value of a key in a section, or an empty text when the file has none.</summary>
        public string GetSetting(string section, string key)
        {
            return values.TryGetValue(section + "\0" + key, out string value) ? value : string.Empty;
        }
    }
}
