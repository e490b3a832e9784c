using System;
using System.IO;

/// <summary>
/// One entry of the download history: an id, a file name, its size and when it was fetched.
/// </summary>
internal class UpdateRecord
{
    private Guid id;
    private string name;
    private DateTime timestamp;
    private int size;

    public DateTime Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    public Guid Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public int Size
    {
        get { return size; }
        set { size = value; }
    }

    /// <summary>
    /// A line of the history file: id, file name and size.
    /// </summary>
    public UpdateRecord(Guid id, string name, int size)
    {
        this.id = id;
        this.name = name;
        this.size = size;
    }

    /// <summary>
    /// A file just installed into <paramref name="folder"/> from <paramref name="source"/>.
    /// </summary>
    public UpdateRecord(string folder, string source, DateTime timestamp)
    {
        this.id = Guid.NewGuid();
        this.name = Path.Combine(folder, Path.GetFileName(source));
        this.timestamp = timestamp;
    }
}
