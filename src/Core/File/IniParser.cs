using System;
using System.Collections.Generic;
using System.IO;

namespace SydaVan.Core.File
{
    /// <summary>
    /// Reads the settings of an ini file ([section] and key=value lines) that the PAF loader keeps
    /// beside the program (Memory.ini). PAF.Resources.Static reads it; the PAF settings control reads and
    /// writes it (a missing file reads as empty and is made on save).
    /// </summary>
    public class IniParser
    {
        private readonly Dictionary<string, string> values = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
        private readonly List<string> order = new List<string>();
        private readonly string path;

        public IniParser(string path)
        {
            this.path = path;
            string section = string.Empty;
            if (!System.IO.File.Exists(path)) return;
            foreach (string raw in System.IO.File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#') continue;
                if (line[0] == '[' && line[line.Length - 1] == ']') { section = line.Substring(1, line.Length - 2).Trim(); continue; }
                int eq = line.IndexOf('=');
                if (eq > 0) AddSetting(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }

        /// <summary>The value of a key in a section, or an empty text when the file has none.</summary>
        public string GetSetting(string section, string key)
        {
            return values.TryGetValue(section + "\0" + key, out string value) ? value : string.Empty;
        }

        /// <summary>Sets a key of a section, kept until SaveSettings writes the file.</summary>
        public void AddSetting(string section, string key, string value)
        {
            string id = section + "\0" + key;
            if (!values.ContainsKey(id)) order.Add(id);
            values[id] = value;
        }

        /// <summary>Writes every section and key back to the file, in the order first read or added.</summary>
        public void SaveSettings()
        {
            var lines = new List<string>();
            foreach (var group in System.Linq.Enumerable.GroupBy(order, id => id.Substring(0, id.IndexOf('\0'))))
            {
                if (group.Key.Length > 0) lines.Add("[" + group.Key + "]");
                foreach (string id in group) lines.Add(id.Substring(id.IndexOf('\0') + 1) + "=" + values[id]);
            }
            System.IO.File.WriteAllLines(path, lines);
        }
    }
}
