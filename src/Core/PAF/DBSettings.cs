/*
 * Holds the settings for a database setup: three location strings, two flags (CompactDB,
 * PreLoadDB), and a load flag with a numeric limit for each of five named sets. Each value lives
 * in a private backing field, and the matching public property reads or writes it with no checks.
 * The parameterless constructor passes null locations to the three-string constructor, which sets
 * every limit to 1000 and every flag to false. The full constructor takes every stored value from
 * its caller. HasTables is computed on each read from DBPath and the file system rather than
 * stored.
 */
using System.Diagnostics;

namespace SydaVan.Core.PAF;

public class DBSettings
{
    /// <summary>
    /// DebuggerBrowsableState.Never hides each backing field from debugger variable windows, so
    /// only the public properties show there.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string dbPath;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string burstDBLocation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private string matchDBLocation;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool compactDB;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool preLoadDB;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool orgsAndBuildingsSetLoad;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool poBoxSetLoad;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool postcodesSetLoad;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool tfaresSetLoad;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private bool townsSetLoad;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int orgsAndBuildingsLimit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int poBoxLimit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int postcodesLimit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int tfaresLimit;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private int townsLimit;

    /// <summary>The PAF database exists and so holds its index tables.</summary>
    public bool HasTables => !string.IsNullOrEmpty(DBPath) && System.IO.File.Exists(DBPath);
    /// <summary>The PAF edition the index tables carry as their suffix; 0 for none.</summary>
    public int PAFVersion { get; set; }

    /// <summary>
    /// Stores whatever it is given, with no existence check. HasTables reads this on every access,
    /// so a null or empty value makes HasTables false without touching the disk.
    /// </summary>
    public string DBPath
    {
        get
        {
            return dbPath;
        }
        set
        {
            dbPath = value;
        }
    }

    public string BurstDBLocation
    {
        get
        {
            return burstDBLocation;
        }
        set
        {
            burstDBLocation = value;
        }
    }

    public string MatchDBLocation
    {
        get
        {
            return matchDBLocation;
        }
        set
        {
            matchDBLocation = value;
        }
    }

    public bool CompactDB
    {
        get
        {
            return compactDB;
        }
        set
        {
            compactDB = value;
        }
    }

    public bool PreLoadDB
    {
        get
        {
            return preLoadDB;
        }
        set
        {
            preLoadDB = value;
        }
    }

    /// <summary>
    /// Each SetLoad flag has a Limit property with the same prefix further down. This class only
    /// stores them side by side and does not link them.
    /// </summary>
    public bool OrgsAndBuildingsSetLoad
    {
        get
        {
            return orgsAndBuildingsSetLoad;
        }
        set
        {
            orgsAndBuildingsSetLoad = value;
        }
    }

    public bool POBoxSetLoad
    {
        get
        {
            return poBoxSetLoad;
        }
        set
        {
            poBoxSetLoad = value;
        }
    }

    public bool PostcodesSetLoad
    {
        get
        {
            return postcodesSetLoad;
        }
        set
        {
            postcodesSetLoad = value;
        }
    }

    public bool TfaresSetLoad
    {
        get
        {
            return tfaresSetLoad;
        }
        set
        {
            tfaresSetLoad = value;
        }
    }

    public bool TownsSetLoad
    {
        get
        {
            return townsSetLoad;
        }
        set
        {
            townsSetLoad = value;
        }
    }

    /// <summary>
    /// Any int is accepted here, including zero or a negative number; no range is enforced. The two
    /// shorter constructors start each limit at 1000.
    /// </summary>
    public int OrgsAndBuildingsLimit
    {
        get
        {
            return orgsAndBuildingsLimit;
        }
        set
        {
            orgsAndBuildingsLimit = value;
        }
    }

    public int POBoxLimit
    {
        get
        {
            return poBoxLimit;
        }
        set
        {
            poBoxLimit = value;
        }
    }

    public int PostcodesLimit
    {
        get
        {
            return postcodesLimit;
        }
        set
        {
            postcodesLimit = value;
        }
    }

    public int TfaresLimit
    {
        get
        {
            return tfaresLimit;
        }
        set
        {
            tfaresLimit = value;
        }
    }

    public int TownsLimit
    {
        get
        {
            return townsLimit;
        }
        set
        {
            townsLimit = value;
        }
    }

    /// <summary>
    /// Passes null for all three locations, so DBPath is null and HasTables is false until a path
    /// is set. PAFVersion is set by no constructor and stays at its default of 0.
    /// </summary>
    public DBSettings()
        : this((string)null, (string)null, (string)null)
    {
    }

    /// <summary>
    /// The assignment order does not matter, because each setter only stores its own field. Every
    /// flag starts false and every limit starts at 1000.
    /// </summary>
    public DBSettings(string dBPAth, string burstDBLocation, string matchDBLocation)
    {
        this.TownsLimit = 1000;
        this.PostcodesLimit = 1000;
        this.POBoxLimit = 1000;
        this.OrgsAndBuildingsLimit = 1000;
        this.TfaresLimit = 1000;
        this.DBPath = dBPAth;
        this.BurstDBLocation = burstDBLocation;
        this.MatchDBLocation = matchDBLocation;
        this.CompactDB = false;
        this.PreLoadDB = false;
        this.OrgsAndBuildingsSetLoad = false;
        this.PostcodesSetLoad = false;
        this.TownsSetLoad = false;
        this.POBoxSetLoad = false;
        this.TfaresSetLoad = false;
    }

    /// <summary>
    /// The limit parameters come in the order orgs-and-buildings, PO box, postcodes, tfares, towns,
    /// while the body assigns them in a different order. Callers must follow the parameter list.
    /// For example, passing true for orgsAndBuildingsSetLoad, 200 for orgsAndBuildingsLimit and 0
    /// for the other limits gives those other limits 0, not the 1000 that the shorter constructors
    /// use.
    /// </summary>
    public DBSettings(string dBPath, string burstDBLocation, string matchDBPath, bool compactDB, bool preLoadDB, bool orgsAndBuildingsSetLoad, bool pOBoxSetLoad, bool postcodesSetLoad, bool tfaresSetLoad, bool townsSetLoad, int orgsAndBuildingsLimit, int pOBoxLimit, int postcodesLimit, int tfaresLimit, int townsLimit)
    {
        this.DBPath = dBPath;
        this.BurstDBLocation = burstDBLocation;
        this.MatchDBLocation = matchDBPath;
        this.CompactDB = compactDB;
        this.PreLoadDB = preLoadDB;
        this.OrgsAndBuildingsSetLoad = orgsAndBuildingsSetLoad;
        this.PostcodesSetLoad = postcodesSetLoad;
        this.TownsSetLoad = townsSetLoad;
        this.POBoxSetLoad = pOBoxSetLoad;
        this.TfaresSetLoad = tfaresSetLoad;
        this.OrgsAndBuildingsLimit = orgsAndBuildingsLimit;
        this.PostcodesLimit = postcodesLimit;
        this.TownsLimit = townsLimit;
        this.POBoxLimit = pOBoxLimit;
        this.TfaresLimit = tfaresLimit;
    }
}
