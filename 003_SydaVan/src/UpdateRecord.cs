using System;

/// <summary>
/// Holds an id, a name and a timestamp; each can be set after construction.
/// </summary>
internal class UpdateRecord
{
    private long id;
    private string name;
    private DateTime timestamp;

    public DateTime Timestamp
    {
        get { return timestamp; }
        set { timestamp = value; }
    }

    public long Id
    {
        get { return id; }
        set { id = value; }
    }

    public string Name
    {
        get { return name; }
        set { name = value; }
    }

    public UpdateRecord(long id, string name, DateTime timestamp)
    {
        this.id = id;
        this.name = name;
        this.timestamp = timestamp;
    }
}
