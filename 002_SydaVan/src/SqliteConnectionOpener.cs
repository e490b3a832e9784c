/*
 * Opens a SQLite connection through ConnectionFactory, using a stored path, data-source list and
 * extension list, then passes the connection with a name to whoever subscribed to Opened. Handlers
 * can be attached through the second constructor or later through the event.
 */
using System.Data.SQLite;

internal class SqliteConnectionOpener
{
    internal SqliteConnectionOpener(string databasePath, string[] dataSources = null, string[] extensions = null)
    {
        this.databasePath = databasePath;
        this.dataSources = dataSources;
        this.extensions = extensions;
    }

    internal SqliteConnectionOpener(string databasePath, ConnectionOpenedHandler handler, string[] dataSources = null, string[] extensions = null)
    {
        this.databasePath = databasePath;
        Opened += handler;
        this.dataSources = dataSources;
        this.extensions = extensions;
    }

    internal event ConnectionOpenedHandler Opened;

    internal void OpenConnection()
    {
        SQLiteConnection connection = ConnectionFactory.Create(databasePath, dataSources, extensions);
        // Copying the event into a local means the null check and the call use the same delegate
        // list.
        ConnectionOpenedHandler handler = Opened;
        if (handler != null)
            handler(PayloadLoader.GetString(49159), connection);
    }

    private string databasePath;

    internal string[] dataSources;

    internal string[] extensions;

    internal delegate void ConnectionOpenedHandler(string name, SQLiteConnection connection);
}
