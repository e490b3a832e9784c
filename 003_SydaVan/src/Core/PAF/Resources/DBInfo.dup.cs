using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;

// Moved from POBoxIDLUP.cs: a second DBInfo beside the one in 002 Database.cs, which is built. Not built.
namespace SydaVan.Core.PAF.Resources
{
    /// <summary>
    /// This is a value type, so assignment copies all six fields, and a default instance has every
    /// field null.
    /// </summary>
    public struct DBInfo
    {
        public string Desc, BuildDate, Notice, ExtraInfo, VersionNumber, Path;
        public DBInfo(string desc, string buildDate, string notice, string extraInfo, string versionNumber, string path)
        {
            this.Desc = desc; this.BuildDate = buildDate; this.Notice = notice;
            this.ExtraInfo = extraInfo; this.VersionNumber = versionNumber; this.Path = path;
        }

        public override string ToString()
        {
            // Concat turns a null field into an empty string, so a default DBInfo still formats.
            // One string-table entry separates the first five fields and a different one comes
            // before Path.
            string ret = string.Concat(Desc, StringTable.Lookup(23818), BuildDate, StringTable.Lookup(23818), Notice, StringTable.Lookup(23818), ExtraInfo, StringTable.Lookup(23818), VersionNumber, StringTable.Lookup(23855), Path);
            return ret;
        }
    }
}
